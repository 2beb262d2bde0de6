// Stand-in for the XNA Framework 3.1 (not the real library): GraphicsDeviceManager, which makes the game's device.
using System;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// Builds the device from the preferred sizes after PreparingDeviceSettings may edit the
    /// settings, and ApplyChanges only resizes the window and updates the back buffer values and
    /// viewport, unlike XNA, which resets the device and raises its reset events.
    /// </summary>
    public interface IGraphicsDeviceManager { void CreateDevice(); }

    public class GraphicsDeviceInformation
    {
        public GraphicsAdapter Adapter { get; set; }
        public DeviceType DeviceType { get; set; }
        public PresentationParameters PresentationParameters { get; set; }
    }

    public class PreparingDeviceSettingsEventArgs : EventArgs
    {
        public PreparingDeviceSettingsEventArgs(GraphicsDeviceInformation information) { GraphicsDeviceInformation = information; }
        public GraphicsDeviceInformation GraphicsDeviceInformation { get; }
    }

    public class GraphicsDeviceManager : IGraphicsDeviceService, IGraphicsDeviceManager
    {
        readonly Game game;

        public GraphicsDeviceManager(Game game)
        {
            this.game = game;
            game.Services.AddService(typeof(IGraphicsDeviceService), this);
            game.Services.AddService(typeof(IGraphicsDeviceManager), this);
        }

        public GraphicsDevice GraphicsDevice { get; private set; }
        public int PreferredBackBufferWidth { get; set; } = 800;
        public int PreferredBackBufferHeight { get; set; } = 600;
        public bool IsFullScreen { get; set; }
        public bool SynchronizeWithVerticalRetrace { get; set; } = true;
        /// <summary>
        /// SynchronizeWithVerticalRetrace and this profile are kept but never read, unlike XNA,
        /// which uses them when it picks the device.
        /// </summary>
        public ShaderProfile MinimumPixelShaderProfile { get; set; }
        public event EventHandler<PreparingDeviceSettingsEventArgs> PreparingDeviceSettings;

        // Called by Game.Run once the window exists.
        void IGraphicsDeviceManager.CreateDevice()
        {
            GraphicsDeviceInformation info = new GraphicsDeviceInformation
            {
                Adapter = GraphicsAdapter.DefaultAdapter,
                DeviceType = DeviceType.Hardware,
                PresentationParameters = new PresentationParameters
                {
                    BackBufferWidth = PreferredBackBufferWidth,
                    BackBufferHeight = PreferredBackBufferHeight,
                    IsFullScreen = IsFullScreen,
                },
            };
            PreparingDeviceSettings?.Invoke(this, new PreparingDeviceSettingsEventArgs(info));
            GraphicsDevice = new GraphicsDevice(info.Adapter, info.DeviceType, game.Window.Handle, info.PresentationParameters);
            ApplyChanges();
        }

        // Sizes the window's client area, and the device's back buffer and viewport once it exists.
        public void ApplyChanges()
        {
            game.Window.Resize(PreferredBackBufferWidth, PreferredBackBufferHeight, IsFullScreen);
            if (GraphicsDevice == null) return;
            PresentationParameters pp = GraphicsDevice.PresentationParameters;
            pp.BackBufferWidth = PreferredBackBufferWidth;
            pp.BackBufferHeight = PreferredBackBufferHeight;
            pp.IsFullScreen = IsFullScreen;
            GraphicsDevice.Viewport = new Viewport { Width = PreferredBackBufferWidth, Height = PreferredBackBufferHeight };
        }

        public void ToggleFullScreen()
        {
            IsFullScreen = !IsFullScreen;
            ApplyChanges();
        }
    }
}
