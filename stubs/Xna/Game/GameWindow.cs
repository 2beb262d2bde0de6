// Stand-in for the XNA Framework 3.1 (not the real library): the game window, a Windows Forms form.
using System;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class GameWindow
    {
        string title = "";
        int width = 800, height = 600;
        bool fullScreen;
        internal GameForm Form;

        public string Title
        {
            get => title;
            set { title = value; if (Form != null) Form.Text = value; }
        }

        /// <summary>
        /// Until Run opens the form, Handle is IntPtr.Zero and ClientBounds sits at the origin with
        /// the stored size. XNA creates its window with the Game, so both values are real from the
        /// start.
        /// </summary>
        public IntPtr Handle => Form?.Handle ?? IntPtr.Zero;

        public Rectangle ClientBounds
        {
            get
            {
                if (Form == null) return new Rectangle(0, 0, width, height);
                System.Drawing.Point p = Form.PointToScreen(System.Drawing.Point.Empty);
                return new Rectangle(p.X, p.Y, Form.ClientSize.Width, Form.ClientSize.Height);
            }
        }

        internal void Open(Game game)
        {
            Form = new GameForm(game) { Text = title };
            Mouse.Window = Form;
            Resize(width, height, fullScreen);
        }

        // Windowed: a fixed-size framed window; full screen: borderless at the screen's corner.
        internal void Resize(int w, int h, bool full)
        {
            width = w; height = h; fullScreen = full;
            if (Form == null) return;
            Form.FormBorderStyle = full ? FormBorderStyle.None : FormBorderStyle.FixedSingle;
            Form.ClientSize = new System.Drawing.Size(w, h);
            if (full) Form.Location = System.Drawing.Point.Empty;
        }
    }

    // Feeds what the window receives to Keyboard and Mouse, and Game.IsActive from its focus.
    sealed class GameForm : Form
    {
        readonly Game game;

        internal GameForm(Game game)
        {
            this.game = game;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x100 || m.Msg == 0x101 || m.Msg == 0x104 || m.Msg == 0x105) // WM_(SYS)KEYDOWN/UP
                Keyboard.Receive((int)m.WParam.ToInt64(), m.LParam.ToInt64(), m.Msg == 0x100 || m.Msg == 0x104);
            base.WndProc(ref m);
        }

        protected override void OnMouseDown(MouseEventArgs e) { Mouse.Receive(e.Button, true); base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { Mouse.Receive(e.Button, false); base.OnMouseUp(e); }
        protected override void OnMouseWheel(MouseEventArgs e) { Mouse.Wheel += e.Delta; base.OnMouseWheel(e); }
        protected override void OnActivated(EventArgs e) { game.IsActive = true; base.OnActivated(e); }
        protected override void OnGotFocus(EventArgs e) { game.IsActive = true; base.OnGotFocus(e); }
        protected override void OnDeactivate(EventArgs e) { Lost(); base.OnDeactivate(e); }
        protected override void OnLostFocus(EventArgs e) { Lost(); base.OnLostFocus(e); }

        void Lost()
        {
            game.IsActive = false;
            Keyboard.Clear();
            Mouse.Receive(MouseButtons.Left | MouseButtons.Right | MouseButtons.Middle, false);
        }
    }
}
