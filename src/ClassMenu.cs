/*
 * Runs the title menu through ProcessKeyboard and Draw. Each ProcessKeyboard call first redoes its
 * setup if Game1.initFlag is raised. It then reads the keyboard, an active gamepad and the mouse
 * to move a five-entry selection or a two-entry sub-selection, and to confirm it. Confirms go to
 * Action for main entries or to ButtonDammy for the sub-menu, and both write shared Game1 state
 * such as stage, menu, webFlag, vsFlag and hiritu. Most paths raise initFlag again and release the
 * title textures, so Draw stays blank until the next setup reloads them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Linq;
using Xclna.Xna.Animation;
namespace XNAseries2
{
#region menu
	class ClassMenu
	{
	    private Game1 g;
	    private float mouseX;
	    private float mouseY;
	    private byte alpha;
	    private float count;
	    /// <summary>
	    /// Main entry 0 to 4, matching Action's cases and the five mouse areas; oldSelect holds the
	    /// entry the cursor was last warped to.
	    /// </summary>
	    private int select;
	    private int oldSelect;
	    private int vsSelect;
	    /// <summary>
	    /// False only on the first call after setup, so that call neither warps the mouse nor plays
	    /// the switch sound.
	    /// </summary>
	    private bool key;
	    private bool trialOne;
	    /// <summary>
	    /// keyFlag1 and keyFlag2 record that the stick is already past the up or down threshold, so
	    /// holding it moves one step, not one per call.
	    /// </summary>
	    private bool keyFlag1;
	    private bool keyFlag2;
	    private bool exitFlag;
	    private bool trialFlag;
	    public bool subMenuFlag;
	    public Texture2D trialTexture;
	    public Texture2D titolTexture;
	    public Texture2D titolTexture2;
	    /// <summary>
	    /// Static edge flags, true while confirm or the left mouse button is held, so only a press
	    /// that finds them false acts.
	    /// </summary>
	    public static bool AButtonFlag;
	    public static bool leftButtonFlag;
        private ClassParts soundParts = new ClassParts();
	    public ClassMenu(Game1 g, ContentManager content)
	    {
	        this.g = g;
            soundParts.g = g;
	    }
	    /// <summary>
	    /// Confirms the sub-menu choice: both ClassTool buttons call it, as do pad and mouse
	    /// confirms while subMenuFlag is set. A nonzero index sets vsFlag and halves the height in
	    /// hiritu; a 1280x720 window gives 1280 / 360 ≈ 3.56, against the 1.78 Action uses.
	    /// </summary>
	    public void ButtonDammy(int index)
	    {
	        vsSelect = index;
	        if(vsSelect != 0)
	        {
	            Game1.vsFlag = true;
                g.hiritu = (float)g.Window.ClientBounds.Width / ((float)g.Window.ClientBounds.Height/2.0f);
	        }
            soundParts.SoundStop();
	        // Raising initFlag makes the next ProcessKeyboard redo setup; nulling the textures
	        // makes Draw return early until then.
	        Game1.initFlag = true;
	        g.stage = 0;
            Game1.menu = Menu.Main;
            Game1.webFlag = true;
	        g.UpdateStage(0);
	        titolTexture = null;
	        titolTexture2 = null;
	        trialTexture = null;

	     }
	    public void ProcessKeyboard()
	    {
            // Setup runs once per raised initFlag: selection resets to entry 1, g.classOption and
            // g.classMake sounds stop, this menu's music starts and the title textures reload.
            if (Game1.initFlag)
            {
                Game1.initFlag = false;
                oldSelect = 0;
                vsSelect = 0;

                select = 1;
                g.nowPlayer = g.pd[0];
                subMenuFlag = false;
                g.classOption.soundParts.SoundStop();
                g.classMake.soundParts.SoundStop();
                soundParts.Sound("bgm0041SFX");
                key = false;
                g.StopVibration();
                titolTexture = Game1.content.Load<Texture2D>("image/titol");
                titolTexture2 = Game1.content.Load<Texture2D>("image/titol2");
                // Culture 0 loads the trial image without a suffix; any other value loads the _en
                // variant.
                if (Game1.culture == 0)
                {
                    trialTexture = Game1.content.Load<Texture2D>("image/trial");
                }
                else
                {
                    trialTexture = Game1.content.Load<Texture2D>("image/trial_en");
                }
                g.windowFlag = false;
                g.windowCount = 0;
                g.leftButtonFlag = true;
                g.centerMessage = 0;
                g.centerMessageCount = 0;
                g.nextStageTime = 0;
                g.stageTime = 0;
                // Old buttons are cleared first; the two added ones both call ButtonDammy and
                // differ only in y (352 or 416) and last argument (0 or 1).
                ClassTool.buttonTexture = g.menuTexture;
                // ボタンのクリア
                ClassTool.ClearButton();
                // ボタンの追加
                ClassTool.AddButton(400 + 240, 352, 128, 32, ButtonDammy, 0, 512 - 64, 0);
                ClassTool.AddButton(400 + 240, 416, 128, 32, ButtonDammy, 0, 512 - 32, 1);

            }
	        // Setup still runs in an inactive window, but input, cursor warping and the alpha
	        // pulse wait until it is active.
	        if(!g.IsActive)return;
	        // Nowの状態を決める
		    var keyboardstate = Keyboard.GetState();
	        // The loop always overwrites this. The first pad from One to Four showing Start, A or
	        // any stick movement becomes the controlling player, and gamePad keeps that pad's
	        // state, or pad Four's when none qualifies.
	        GamePadState gamePad = GamePad.GetState(g.pd[0].controllingPlayer);
	        for (PlayerIndex p = PlayerIndex.One; p <= PlayerIndex.Four; p++)
	        {
                gamePad = GamePad.GetState(p);
	            if (gamePad.Buttons.Start == ButtonState.Pressed
                    || gamePad.ThumbSticks.Left.X != 0
	                || gamePad.ThumbSticks.Left.Y != 0
	                || gamePad.Buttons.A == ButtonState.Pressed)
	            {
	                g.pd[0].controllingPlayer = p;
	                break;
	            }
	        }
            MouseState mouse = Mouse.GetState();
	        if(subMenuFlag)
	        {
	            oldSelect = vsSelect;
	        }
	        else
	        {
                // オプションの移動
                if ((select != oldSelect) && key)
                    {
                        // Warps the cursor onto the entry's hit area: odd entries at x 920, even
                        // at 820, y = 270 + 100 * select, all scaled. Entry 1 lands at (920, 370),
                        // inside the 850-950 by 300-400 area tested below.
                        if (select % 2 == 1)
                        {
                            Mouse.SetPosition((int)(920 * Game1.reWidth), (int)((270 + 100 * select) * Game1.reHeight));
                        }
                        else
                        {
                            Mouse.SetPosition((int)(820 * Game1.reWidth), (int)((270 + 100 * select) * Game1.reHeight));
                        }
                            oldSelect = select;
                        g.Sound("tm2_switch000");
                    }
	        }
	        key = true;
	        mouseX = mouse.X;
	        mouseY = mouse.Y;
	        if (trialFlag)
	        {
	            if ((keyboardstate.IsKeyDown(Keys.Space))
                    || gamePad.Buttons.Start == ButtonState.Pressed
                    || gamePad.Buttons.A == ButtonState.Pressed)
	            {
	                if (!AButtonFlag)trialFlag = false;
	                AButtonFlag = true;
	            }
	            else AButtonFlag = false;
	        }
	        else
	        {
	            if (subMenuFlag)
	            {
	                // Stick up past 0.1 steps back, down steps forward, both wrapping: entry 0 up
	                // becomes 4, sub-entry 1 down becomes 0.
	                if (gamePad.ThumbSticks.Left.Y > 0.1f)
	                {
	                    if (!keyFlag1)
	                    {
	                        vsSelect--;
	                        if (vsSelect < 0) vsSelect = 1;
	                    }
	                    keyFlag1 = true;
	                }
	                else keyFlag1 = false;

	                if (gamePad.ThumbSticks.Left.Y < -0.1f)
	                {
	                    if (!keyFlag2)
	                    {
	                        vsSelect++;
	                        if (vsSelect > 1) vsSelect = 0;
	                    }
	                    keyFlag2 = true;
	                }
	                else keyFlag2 = false;
	            }
	            else
	            {
	                if (gamePad.ThumbSticks.Left.Y > 0.1f)
	                {
	                    if (!keyFlag1)
	                    {
	                        select--;
	                        if (select < 0) select = 4;
	                    }
	                    keyFlag1 = true;
	                }
	                else keyFlag1 = false;

	                if (gamePad.ThumbSticks.Left.Y < -0.1f)
	                {
	                    if (!keyFlag2)
	                    {
	                        select++;
	                        if (select > 4) select = 0;
	                    }
	                    keyFlag2 = true;
	                }
	                else keyFlag2 = false;
	            }

	            if ((keyboardstate.IsKeyDown(Keys.Space))
                        || gamePad.Buttons.Start == ButtonState.Pressed
                        || gamePad.Buttons.A == ButtonState.Pressed
                        )
	            {
	                // Acts only on the first call of a press; AButtonFlag stays true until
	                // release.
	                if (!AButtonFlag)
	                {
	                    if(subMenuFlag)
	                    {
                            ButtonDammy(vsSelect);
	                    }
	                    else
	                    {
                            this.Action();
	                    }
	                }
	                AButtonFlag = true;
	            }
	            else AButtonFlag = false;
	        }

	        // While the button is down, the web and versus flags, stage timers and windowFlag are
	        // cleared on every call, hit or not.
	        if (mouse.LeftButton == ButtonState.Pressed)
	        {
                Game1.webFlag = false;
                Game1.vsFlag = false;
                g.nextStageTime = 0;
                g.stageTime = 0;

	            g.windowFlag = false;
	            //タイトル画面
	            Rectangle rect;
	            // Five 100-by-100 areas, scaled like the warp targets, alternate between x 750 and
	            // 850 with y from 200 to 600 in steps of 100; area n selects entry n.
	            rect = new Rectangle((int)(750 * Game1.reWidth), (int)(200 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight));
	            if (rect.Contains((int)mouseX, (int)mouseY))
	            {
	                if (!leftButtonFlag)
	                {
	                    select = 0;
	                    this.Action();
	                }
	            }

                rect = new Rectangle((int)(850 * Game1.reWidth), (int)(300 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight));
	            if (rect.Contains((int)mouseX, (int)mouseY))
	            {
	                if (!leftButtonFlag)
	                {
	                    select = 1;
	                    this.Action();
	                }
	            }

                rect = new Rectangle((int)(750 * Game1.reWidth), (int)(400 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight));
	            if (rect.Contains((int)mouseX, (int)mouseY))
	            {
	                if (!leftButtonFlag)
	                {
	                    select = 2;
	                    // The third area also confirms the sub-menu, passing vsSelect instead of
	                    // the entry.
	                    if (subMenuFlag)
	                    {
                            ButtonDammy(vsSelect);
	                    }
	                    else
	                    {
                            this.Action();
	                    }
	                }
	            }

                rect = new Rectangle((int)(850 * Game1.reWidth), (int)(500 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight));
	            if (rect.Contains((int)mouseX, (int)mouseY))
	            {
	                if (!leftButtonFlag)
	                {
	                    select = 3;
	                    this.Action();
	                }
	            }

                rect = new Rectangle((int)(750 * Game1.reWidth), (int)(600 * Game1.reHeight), (int)(100 * Game1.reWidth), (int)(100 * Game1.reHeight));
	            if (rect.Contains((int)mouseX, (int)mouseY))
	            {
	                if (!leftButtonFlag)
	                {
	                    select = 4;
	                    this.Action();
	                }
	            }

	            leftButtonFlag = true;
	        }
	        else
	        {
	            leftButtonFlag = false;
	        }
	        // The exit waits until InitialData.stotageFlag is false, checked on each active call.
	        if (exitFlag)
	        {
	            if (!InitialData.stotageFlag)
	            {
	                titolTexture = null;
	                titolTexture2 = null;
	                trialTexture = null;
	                g.Exit();
	            }
	        }
	        // Enter is not gated by AButtonFlag, so it runs Action for entry 0 on every call while
	        // held.
	        if (keyboardstate.IsKeyDown(Keys.Enter))
	        {
	            select = 0;
	            this.Action();
	        }

	        count += 0.05f;

	        // count gains 0.05 per call, so one pulse takes about 2π / 0.05 ≈ 126 calls; sin 0
	        // gives 127 and sin 1 gives 255.
	        alpha = ((byte)((Math.Sin(count) * 128) + 127));
	    }

	    /// <summary>
	    /// Runs the entry in select after resetting newFlag, webFlag, vsFlag, the stage timers and
	    /// hiritu to plain width/height. Entries 0 to 3 stop the music, raise initFlag and release
	    /// the textures.
	    /// </summary>
	    public void Action()
	    {
	        g.Sound("chaim");
	        g.newFlag = false;
            Game1.webFlag = false;
            Game1.vsFlag = false;
            g.hiritu = (float)g.Window.ClientBounds.Width / (float)g.Window.ClientBounds.Height;
            g.nextStageTime = 0;
            g.stageTime = 0;
	        switch (select)
	        {
	            // Entry 0 opens stage 0 behind the info window with newFlag set, and unlike
	            // entries 1 and 2 does not call UpdateStage.
	            case 0:
                    soundParts.SoundStop();
	                Game1.initFlag = true;
	                g.stageTitle = "";
	                g.SetWindow("image/info");
	                g.newFlag = true;
	                Game1.menu = Menu.Main;
	                g.stage = 0;
	                titolTexture = null;
	                titolTexture2 = null;
	                trialTexture = null;
	                break;
	            case 1:
                    soundParts.SoundStop();
	                Game1.initFlag = true;
	                Game1.menu = Menu.Main;
	                // Resumes one stage before the saved g.id.stage, clamped at 0: saved 3 gives
	                // 2, saved 0 gives 0.
	                g.stage = g.id.stage - 1;
	                if (g.stage < 0) g.stage = 0;
	                g.UpdateStage(0);
	                titolTexture = null;
	                titolTexture2 = null;
	                trialTexture = null;
	                break;
	            case 2:
                    soundParts.SoundStop();
	                Game1.initFlag = true;
	                g.stage = 0;
                    Game1.menu = Menu.Main;
                    Game1.webFlag = true;
	                g.UpdateStage(0);
	                titolTexture = null;
	                titolTexture2 = null;
	                trialTexture = null;
	                break;
	            case 3:
                    soundParts.SoundStop();
	                Game1.initFlag = true;
                    Game1.menu = Menu.Option;
	                titolTexture = null;
	                titolTexture2 = null;
	                trialTexture = null;
	                break;
	            case 4:
	                titolTexture = null;
	                titolTexture2 = null;
	                trialTexture = null;
	                // Entry 4 saves and raises exitFlag, leaving initFlag and the music alone;
	                // ProcessKeyboard performs the exit.
	                g.id.SaveInitialData(g.id);
	                exitFlag = true;
	                break;
	        }

	    }
	    public void Draw()
	    {
	        // Nothing draws while the textures are released, between leaving the menu and the next
	        // setup.
	        if (titolTexture == null || titolTexture.IsDisposed ||
	            trialTexture == null || trialTexture.IsDisposed)
	        {
	            return;
	        }
	        g.spBatch.Begin(SpriteBlendMode.AlphaBlend);
	        if (trialFlag)
	        {
	            g.spBatch.Draw(trialTexture, new Rectangle(0, 0, Game1.preferredWindowWidth, Game1.preferredWindowHeight), Color.White);
	        }
	        else
	        {
	            if (subMenuFlag)
	            {
	                g.spBatch.Draw(titolTexture2, new Rectangle(0, 0, Game1.preferredWindowWidth, Game1.preferredWindowHeight), new Color(155, 155, 155, 255));
	                ClassTool.DrawButton(g, true);
	            }
	            else
	            {
	                g.spBatch.Draw(titolTexture, new Rectangle(0, 0, Game1.preferredWindowWidth, Game1.preferredWindowHeight), Color.White);
	                g.spBatch.Draw(titolTexture2, new Rectangle(0, 0, Game1.preferredWindowWidth, Game1.preferredWindowHeight), new Color(255, 255, 255, alpha));
	            }
	            // Red stays 255 while green and blue follow alpha's sine, so the cursor cycles
	            // between red and white.
	            g.spBatch.Draw(g.classMake.mousetexture, new Vector2((int)mouseX, (int)mouseY),
	                                                new Color(255, (byte)((Math.Sin(count) * 128) + 127), (byte)((Math.Sin(count) * 128) + 127), 255));
	        }
	        g.spBatch.End();
	    }
	}
#endregion
}
