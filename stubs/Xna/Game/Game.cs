// Stand-in for the XNA Framework 3.1 (not the real library): Game, the fixed-step loop on a Windows Forms window.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class Game : IDisposable
    {
        List<IGameComponent> notYetInitialized = new List<IGameComponent>();
        bool exitRequested;

        public Game()
        {
            Services = new GameServiceContainer();
            Components = new GameComponentCollection();
            Components.ComponentAdded += (s, e) =>
            {
                if (notYetInitialized != null) notYetInitialized.Add(e.GameComponent);
                else e.GameComponent.Initialize();
            };
            Content = new ContentManager(Services);
            Window = new GameWindow();
        }

        public GameServiceContainer Services { get; }
        public GameComponentCollection Components { get; }
        public ContentManager Content { get; set; }
        public GameWindow Window { get; }
        public GraphicsDevice GraphicsDevice =>
            (Services.GetService(typeof(IGraphicsDeviceService)) as IGraphicsDeviceService)?.GraphicsDevice;
        // Follows the window's focus; tests may set it.
        public bool IsActive { get; internal set; }
        public bool IsFixedTimeStep { get; set; } = true;
        public TimeSpan TargetElapsedTime { get; set; } = TimeSpan.FromTicks(166667);

        // Opens the window, creates the device, initialises, then runs Update and Draw at the fixed
        // step until Exit or the window closes; then UnloadContent.
        public void Run()
        {
            Window.Open(this);
            (Services.GetService(typeof(IGraphicsDeviceManager)) as IGraphicsDeviceManager)?.CreateDevice();
            Window.Form.Show();
            Initialize();
            Stopwatch clock = Stopwatch.StartNew();
            TimeSpan next = TimeSpan.Zero, last = TimeSpan.Zero;
            for (int skipped = 0; ; )
            {
                Application.DoEvents();
                if (exitRequested || Window.Form.IsDisposed) break;
                TimeSpan now = clock.Elapsed;
                if (IsFixedTimeStep && now < next)
                {
                    Thread.Sleep(Math.Max(1, (int)(next - now).TotalMilliseconds));
                    continue;
                }
                TimeSpan step = IsFixedTimeStep ? TargetElapsedTime : now - last;
                // More than a step behind: catch up with Updates only, dropping the backlog past ten steps.
                bool slow = IsFixedTimeStep && now - next > step;
                next = slow && now - next > TimeSpan.FromTicks(step.Ticks * 10) ? now : next + step;
                // Only the fixed or measured step reaches the game here, so this GameTime has no
                // total time and no running-slowly flag, unlike XNA 3.1's, which carries both.
                GameTime gameTime = new GameTime(step);
                last = now;
                Update(gameTime);
                Keyboard.EndFrame();
                Mouse.EndFrame();
                if (exitRequested) break;
                if (!slow || ++skipped > 5)
                {
                    skipped = 0;
                    Draw(gameTime);
                }
            }
            UnloadContent();
        }

        public void Exit() => exitRequested = true;

        protected virtual void Initialize()
        {
            for (int i = 0; i < notYetInitialized.Count; i++) notYetInitialized[i].Initialize();
            notYetInitialized = null;
            if (GraphicsDevice != null) LoadContent();
        }

        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }

        protected virtual void Update(GameTime gameTime)
        {
            foreach (IUpdateable c in Components.OfType<IUpdateable>().OrderBy(c => c.UpdateOrder).ToArray())
                if (c.Enabled) c.Update(gameTime);
        }

        protected virtual void Draw(GameTime gameTime)
        {
            foreach (IDrawable c in Components.OfType<IDrawable>().OrderBy(c => c.DrawOrder).ToArray())
                if (c.Visible) c.Draw(gameTime);
        }

        public void Dispose()
        {
            foreach (IDisposable c in Components.OfType<IDisposable>().ToArray()) c.Dispose();
            Content.Dispose();
            GraphicsDevice?.Dispose();
            Window.Form?.Dispose();
        }
    }
}
