/*
 * Runs the options screen. Once per frame, ProcessKeyboard reads the gamepad and mouse, moves a
 * selection over items 0 to 6, steps the mouse speed on item 0 and hands presses to PushButton,
 * which flips settings in g.id or leaves the screen. Draw shows the background, an icon for each
 * setting that is on, the speed bar, this frame's arrow highlights and the cursor. Raising
 * Game1.initFlag makes the next ProcessKeyboard load the texture and reset the selection, and Draw
 * does nothing until then. Draw recomputes the scale factors that the input hit boxes also use.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace XNAseries2
{
    public class ClassOption
    {
        Game1 g;
        float mouseX;
        float mouseY;
        /// <summary>
        /// Set by ProcessKeyboard when the speed went down or up this frame and read by Draw to
        /// light the matching arrow; both are cleared at the start of each input pass.
        /// </summary>
        bool mainasuFlag;
        bool plusFlag;
        /// <summary>
        /// Selected item: 0 is the speed slider and 1 to 6 are the buttons. Whenever it differs
        /// from oldSelect, the cursor is moved onto that item.
        /// </summary>
        int select = 0;
        int oldSelect = 0;
        /// <summary>
        /// Latches that let a held stick move the selection only one step until the stick comes
        /// back inside the threshold.
        /// </summary>
        bool keyFlag1 = false;
        bool keyFlag2 = false;

        /// <summary>
        /// Plays and stops this screen's own sound; the constructor gives it the game reference.
        /// </summary>
        public ClassParts soundParts = new ClassParts();

        public Texture2D optionTexture;

        public ClassOption(Game1 g, ContentManager content)
        {
            this.g = g;
            soundParts.g = g;
        }

        /// <summary>
        /// Items 1 to 5 play the chime and flip one setting. Item 6 stops the screen sound, raises
        /// Game1.initFlag again and goes to Main or Menu depending on g.newFlag; dropping
        /// optionTexture makes Draw skip until the next setup. Any other value, including 0, does
        /// nothing.
        /// </summary>
        public void PushButton(int select)
        {
            switch (select)
            {
                case 1:
                    g.Sound("chaim");
                    g.id.automaticCompensation = !g.id.automaticCompensation;
                    break;
                case 2:
                    g.Sound("chaim");
                    g.id.automaticShield = !g.id.automaticShield;
                    break;
                case 3:
                    g.Sound("chaim");
                    g.id.sound = !g.id.sound;
                    break;
                case 4:
                    g.Sound("chaim");
                    g.ToggleFullScreen();
                    break;
                case 5:
                    g.Sound("chaim");
                    g.id.reverse = !g.id.reverse;
                    break;
                case 6:
                    soundParts.SoundStop();
                    g.Sound("chaim");
                    Game1.initFlag = true;
                    optionTexture = null;
                    if (g.newFlag == true)
                        Game1.menu = Menu.Main;
                    else
                        Game1.menu = Menu.Menu;
                    break;
            }
        }

        public void ProcessKeyboard()
        {
            //変数
            KeyboardState newState = Keyboard.GetState();

            // One-time setup on entry: oldSelect 1 and select 0 differ on purpose, so the block
            // below runs in this same call, puts the cursor on the slider and plays the switch
            // sound.
            if (Game1.initFlag == true)
            {
                Game1.initFlag = false;
                oldSelect = 1;
                select = 0;
                soundParts.Sound("soft-c01");
                optionTexture = Game1.content.Load<Texture2D>("image/option");
            }
            GamePadState gamePad = GamePad.GetState(g.nowPlayer.controllingPlayer);
            MouseState mouseState = Mouse.GetState();
            mouseX = mouseState.X;
            mouseY = mouseState.Y;
            // Each target lies inside that item's hit box, 20 right and 20 down of its center.
            // Item 1's box starts at (300,400) with its center at (350,450), so the cursor goes to
            // (370,470); item 0 lands on the slider between the two arrows.
            if (select != oldSelect)
            {
                switch (select)
                {
                    case 0: Mouse.SetPosition((int)(300 * Game1.reWidth), (int)(300 * Game1.reHeight)); break;
                    case 1: Mouse.SetPosition((int)(370 * Game1.reWidth), (int)(470 * Game1.reHeight)); break;
                    case 2: Mouse.SetPosition((int)(570 * Game1.reWidth), (int)(470 * Game1.reHeight)); break;
                    case 3: Mouse.SetPosition((int)(270 * Game1.reWidth), (int)(570 * Game1.reHeight)); break;
                    case 4: Mouse.SetPosition((int)(470 * Game1.reWidth), (int)(570 * Game1.reHeight)); break;
                    case 5: Mouse.SetPosition((int)(670 * Game1.reWidth), (int)(570 * Game1.reHeight)); break;
                    case 6: Mouse.SetPosition((int)(870 * Game1.reWidth), (int)(570 * Game1.reHeight)); break;
                }
                g.Sound("tm2_switch000");
                oldSelect = select;
            }
            //パッド
            mainasuFlag = false;
            plusFlag = false;
            Rectangle rect;
            // On the slider, any sideways push beyond 0.1 moves the speed by 1 on every frame it
            // is held, clamped to 0..100, so a full sweep takes 100 frames.
            if (select == 0)
            {
                if (gamePad.ThumbSticks.Left.X < -0.1f)
                {
                    g.id.mouseSpeed--;
                    if (g.id.mouseSpeed < 0) g.id.mouseSpeed = 0;
                    mainasuFlag = true;
                }
                if (gamePad.ThumbSticks.Left.X > 0.1f)
                {
                    g.id.mouseSpeed++;
                    if (g.id.mouseSpeed >= 100) g.id.mouseSpeed = 100;
                    plusFlag = true;
                }
            }
            // Up, or left when not on the slider, steps back and wraps from 0 to 6; on the slider,
            // left belongs to the speed instead.
            if (gamePad.ThumbSticks.Left.Y > 0.3f || ((select != 0) && (gamePad.ThumbSticks.Left.X < -0.3f)))
            {
                if (keyFlag1 == false)
                {
                    select--;
                    if (select < 0) select = 6;
                }
                keyFlag1 = true;
            }
            else
            {
                keyFlag1 = false;
            }
            // Down, or right when off the slider, steps forward and wraps from 6 to 0.
            if (gamePad.ThumbSticks.Left.Y < -0.3f || ((select != 0) && (gamePad.ThumbSticks.Left.X > 0.3f)))
            {
                if (keyFlag2 == false)
                {
                    select++;
                    if (select > 6) select = 0;
                }
                keyFlag2 = true;
            }
            else
            {
                keyFlag2 = false;
            }
            // Start leaves the screen from any item, unless the A latch is still set.
            if (gamePad.Buttons.Start == ButtonState.Pressed)
            {
                if (!ClassMenu.AButtonFlag)
                    PushButton(6);
            }
            // The latch is static in ClassMenu, so it carries across screens: a press still
            // latched when this screen starts does not fire here, and a fresh press fires only
            // once, on its first frame.
            if (gamePad.Buttons.A == ButtonState.Pressed)
            {
                if (!ClassMenu.AButtonFlag)
                    PushButton(select);
                ClassMenu.AButtonFlag = true;
            }
            else
            {
                ClassMenu.AButtonFlag = false;
            }

            //マウス
            // Hit boxes are 100x100 squares in the 1024x768 layout, scaled to the window, in the
            // same places Draw puts the icons. The slider arrows repeat on every held frame. The
            // buttons fire only on the first frame of a press, through the shared leftButtonFlag.
            if (mouseState.LeftButton == ButtonState.Pressed)
            {
                rect = new Rectangle((int)(200 * Game1.reWidth), (int)(300 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight));
                if (rect.Contains((int)mouseX, (int)mouseY))
                {
                    g.id.mouseSpeed--;
                    if (g.id.mouseSpeed < 0) g.id.mouseSpeed = 0;
                    mainasuFlag = true;
                }
                rect = new Rectangle((int)(700 * Game1.reWidth), (int)(300 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight));
                if (rect.Contains((int)mouseX, (int)mouseY))
                {
                    g.id.mouseSpeed++;
                    if (g.id.mouseSpeed >= 100) g.id.mouseSpeed = 100;
                    plusFlag = true;
                }
                rect = new Rectangle((int)(300 * Game1.reWidth), (int)(400 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight));
                if (rect.Contains((int)mouseX, (int)mouseY) && !ClassMenu.leftButtonFlag)
                    PushButton(1);
                rect = new Rectangle((int)(500 * Game1.reWidth), (int)(400 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight));
                if (rect.Contains((int)mouseX, (int)mouseY) && !ClassMenu.leftButtonFlag)
                    PushButton(2);
                rect = new Rectangle((int)(200 * Game1.reWidth), (int)(500 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight));
                if (rect.Contains((int)mouseX, (int)mouseY) && !ClassMenu.leftButtonFlag)
                    PushButton(3);
                rect = new Rectangle((int)(400 * Game1.reWidth), (int)(500 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight));
                if (rect.Contains((int)mouseX, (int)mouseY) && !ClassMenu.leftButtonFlag)
                    PushButton(4);
                rect = new Rectangle((int)(600 * Game1.reWidth), (int)(500 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight));
                if (rect.Contains((int)mouseX, (int)mouseY) && !ClassMenu.leftButtonFlag)
                    PushButton(5);
                rect = new Rectangle((int)(800 * Game1.reWidth), (int)(500 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight));
                if (rect.Contains((int)mouseX, (int)mouseY) && !ClassMenu.leftButtonFlag)
                    PushButton(6);
                // The latch is set on the first pressed frame wherever the cursor is, so a press
                // begun outside a box and dragged onto one never fires.
                ClassMenu.leftButtonFlag = true;
            }
            else
            {
                ClassMenu.leftButtonFlag = false;
            }
        }

        public void Draw()
        {
            if (optionTexture == null) return;

            g.spBatch.Begin(SpriteBlendMode.AlphaBlend);
            // These factors also drive the input hit boxes. For example, a preferred width of 1280
            // over a window width of 1024 gives 1.25, so the 100-unit icon at x 200 is drawn 125
            // wide at 250.
            Game1.reWidth = (float)Game1.preferredWindowWidth / Game1.windowWidth;
            Game1.reHeight = (float)Game1.preferredWindowHeight / Game1.windowHeight;

            g.spBatch.Draw(optionTexture,
                new Rectangle(0, 0, Game1.preferredWindowWidth, Game1.preferredWindowHeight), Color.White);
            // Each option's icon appears only while that option is on, drawn over the same box its
            // click area uses and taken from its own 100 by 100 cell of optionItemTexture.
            if (g.id.sound == true)
            {
                g.spBatch.Draw(g.optionItemTexture,
                    new Rectangle((int)(200 * Game1.reWidth), (int)(500 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight)),
                    new Rectangle(0, 0, 100, 100), Color.White);
            }

            if (g.id.reverse == true)
            {
                g.spBatch.Draw(g.optionItemTexture,
                    new Rectangle((int)(600 * Game1.reWidth), (int)(500 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight)),
                    new Rectangle(100, 300, 100, 100), Color.White);
            }
            if (g.id.automaticCompensation == true)
            {
                g.spBatch.Draw(g.optionItemTexture,
                    new Rectangle((int)(300 * Game1.reWidth), (int)(400 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight)),
                    new Rectangle(300, 0, 100, 100), Color.White);
            }

            if (g.id.automaticShield == true)
            {
                g.spBatch.Draw(g.optionItemTexture,
                    new Rectangle((int)(500 * Game1.reWidth), (int)(400 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight)),
                    new Rectangle(0, 300, 100, 100), Color.White);
            }

            // Bar width comes from integer math before scaling: speed 37 gives 400 * 37 / 100 =
            // 148 source pixels, then 148 * reWidth on screen. The 48 added to y is not scaled.
            g.spBatch.Draw(g.optionItemTexture,
                new Rectangle((int)(300 * Game1.reWidth), (int)(300 * Game1.reHeight + 48), (int)(400 * (int)g.id.mouseSpeed / 100 * Game1.reWidth), (int)(2 * Game1.reHeight)),
                new Rectangle(0, 100, 400 * (int)g.id.mouseSpeed / 100, 2), Color.White);
            // Highlights reflect only the latest ProcessKeyboard pass, so they show just while the
            // speed is actually changing.
            if (mainasuFlag == true)
            {
                g.spBatch.Draw(g.optionItemTexture,
                    new Rectangle((int)(200 * Game1.reWidth), (int)(300 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight)),
                    new Rectangle(100, 0, 100, 100), Color.White);
            }
            if (plusFlag == true)
            {
                g.spBatch.Draw(g.optionItemTexture,
                    new Rectangle((int)(700 * Game1.reWidth), (int)(300 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight)),
                    new Rectangle(200, 0, 100, 100), Color.White);
            }

            // The cursor uses the position stored by the latest ProcessKeyboard and is drawn 2
            // pixels up and left of it, 64 units square scaled.
            g.spBatch.Draw(g.classMake.mousetexture, new Rectangle((int)mouseX - 2, (int)mouseY - 2, (int)(64 * Game1.reWidth), (int)(64 * Game1.reHeight)),
                Color.White);

            g.spBatch.End();

        }

    }
}
