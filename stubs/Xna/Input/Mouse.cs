// Stand-in for the XNA Framework 3.1 (not the real library): the mouse, read from the game window.
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState { Released, Pressed }

    public struct MouseState
    {
        public MouseState(int x, int y, int scrollWheel, ButtonState leftButton, ButtonState middleButton,
            ButtonState rightButton, ButtonState xButton1, ButtonState xButton2)
        {
            X = x; Y = y; ScrollWheelValue = scrollWheel;
            LeftButton = leftButton; MiddleButton = middleButton; RightButton = rightButton;
            XButton1 = xButton1; XButton2 = xButton2;
        }

        public int X { get; }
        public int Y { get; }
        public int ScrollWheelValue { get; }
        public ButtonState LeftButton { get; }
        public ButtonState MiddleButton { get; }
        public ButtonState RightButton { get; }
        public ButtonState XButton1 { get; }
        public ButtonState XButton2 { get; }
    }

    public static class Mouse
    {
        static readonly MouseButtons[] order = { MouseButtons.Left, MouseButtons.Middle, MouseButtons.Right };
        // Buttons held, and buttons pressed since the last Update (a quick click is still seen once).
        static MouseButtons held, hit;
        internal static int Wheel;
        internal static Control Window;

        // When set (tests), GetState returns it (and SetPosition moves it) instead of reading the window.
        internal static MouseState? State;

        // Position in the window's client area, buttons, and the wheel accumulated (120 a notch).
        public static MouseState GetState()
        {
            if (State != null) return State.Value;
            if (Window == null || Window.IsDisposed) return default;
            System.Drawing.Point p = Window.PointToClient(Control.MousePosition);
            ButtonState B(int i) => ((held | hit) & order[i]) != 0 ? ButtonState.Pressed : ButtonState.Released;
            return new MouseState(p.X, p.Y, Wheel, B(0), B(1), B(2), ButtonState.Released, ButtonState.Released);
        }

        public static void SetPosition(int x, int y)
        {
            if (State is MouseState s)
                State = new MouseState(x, y, s.ScrollWheelValue, s.LeftButton, s.MiddleButton, s.RightButton, s.XButton1, s.XButton2);
            else if (Window != null && !Window.IsDisposed)
                Cursor.Position = Window.PointToScreen(new System.Drawing.Point(x, y));
        }

        internal static void EndFrame() => hit = 0;

        internal static void Receive(MouseButtons buttons, bool down)
        {
            if (down) { hit |= buttons & ~held; held |= buttons; }
            else held &= ~buttons;
        }
    }
}
