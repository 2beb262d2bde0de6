// Stand-in for the XNA Framework 3.1 (not the real library): game components, their collection, the service container.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public interface IGameComponent { void Initialize(); }

    public interface IUpdateable
    {
        bool Enabled { get; }
        int UpdateOrder { get; }
        void Update(GameTime gameTime);
    }

    public interface IDrawable
    {
        bool Visible { get; }
        int DrawOrder { get; }
        void Draw(GameTime gameTime);
    }

    public class GameComponent : IGameComponent, IUpdateable, IDisposable
    {
        public GameComponent(Game game) { Game = game; }

        public Game Game { get; }
        public bool Enabled { get; set; } = true;
        public int UpdateOrder { get; set; }
        public virtual void Initialize() { }
        public virtual void Update(GameTime gameTime) { }
        public void Dispose() => Dispose(true);

        // Leaves the game's components.
        protected virtual void Dispose(bool disposing)
        {
            if (disposing) Game?.Components.Remove(this);
        }
    }

    public class DrawableGameComponent : GameComponent, IDrawable
    {
        bool loaded;

        public DrawableGameComponent(Game game) : base(game) { }

        public GraphicsDevice GraphicsDevice => Game.GraphicsDevice;
        public bool Visible { get; set; } = true;
        public int DrawOrder { get; set; }

        public override void Initialize()
        {
            base.Initialize();
            // If no device exists yet, LoadContent is not called later. XNA's
            // DrawableGameComponent also loads when the device is created.
            if (!loaded && GraphicsDevice != null)
            {
                loaded = true;
                LoadContent();
            }
        }

        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }
        public virtual void Draw(GameTime gameTime) { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && loaded)
            {
                loaded = false;
                UnloadContent();
            }
            base.Dispose(disposing);
        }
    }

    public class GameComponentCollectionEventArgs : EventArgs
    {
        public GameComponentCollectionEventArgs(IGameComponent gameComponent) { GameComponent = gameComponent; }
        public IGameComponent GameComponent { get; }
    }

    public sealed class GameComponentCollection : Collection<IGameComponent>
    {
        public event EventHandler<GameComponentCollectionEventArgs> ComponentAdded;

        protected override void InsertItem(int index, IGameComponent item)
        {
            if (IndexOf(item) >= 0) throw new ArgumentException("Cannot add the same component twice.");
            base.InsertItem(index, item);
            ComponentAdded?.Invoke(this, new GameComponentCollectionEventArgs(item));
        }
    }

    public class GameServiceContainer : IServiceProvider
    {
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        /// <summary>
        /// Any provider is stored here, even null or one not of the given type; XNA rejects both
        /// with an exception.
        /// </summary>
        public void AddService(Type type, object provider) => services.Add(type, provider);
        public object GetService(Type type) => services.TryGetValue(type, out object s) ? s : null;
    }
}
