// Stand-in for the XNA Framework 3.1 (not the real library): game pads; none is connected.
namespace Microsoft.Xna.Framework.Input
{
    public static class GamePad
    {
        /// <summary>
        /// Always the default state, whatever the player index; XNA's GamePadState also reports
        /// IsConnected, which this struct lacks.
        /// </summary>
        public static GamePadState GetState(PlayerIndex playerIndex) => default;
        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor) => false;
    }

    public struct GamePadState
    {
        public GamePadButtons Buttons { get; }
        public GamePadThumbSticks ThumbSticks { get; }
        public GamePadTriggers Triggers { get; }
        public GamePadDPad DPad { get; }
    }

    public struct GamePadButtons
    {
        public ButtonState A { get; }
        public ButtonState B { get; }
        public ButtonState X { get; }
        public ButtonState Back { get; }
        public ButtonState Start { get; }
        public ButtonState LeftShoulder { get; }
        public ButtonState RightShoulder { get; }
        public ButtonState LeftStick { get; }
        public ButtonState RightStick { get; }
    }

    public struct GamePadThumbSticks
    {
        public Vector2 Left { get; }
        public Vector2 Right { get; }
    }

    public struct GamePadTriggers
    {
        public float Left { get; }
        public float Right { get; }
    }

    public struct GamePadDPad
    {
        public ButtonState Up { get; }
        public ButtonState Down { get; }
        public ButtonState Left { get; }
        public ButtonState Right { get; }
    }
}
