/*
 * Holds one player's input, aiming and charge state across frames, in two phases. On the make
 * screen, MakeInit resets it, MakeProcessKeyboard eases and animates each g.classMake.useFrame
 * entry and turns edge-detected presses into ButtonNext or ButtonWeapon calls, and MakeDraw places
 * the entries at their eased slots. In play, Init clears combat counters and Input runs each frame
 * for the controlled core. Input picks a lock-on target by screen distance, passes the lock to
 * space.k, turns mouse and right-stick deltas into rotation, and maps buttons to movement,
 * attacks, view changes and two charge moves. Flags and counters kept here carry press edges,
 * tap-versus-hold timing and charge release timers between calls, and keyboard and mouse are read
 * only while mouseInput is set.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace XNAseries2
{
    public class PlayerData
    {
        /// <summary>
        /// count is the make-screen frame counter: MakeProcessKeyboard raises it each call and uses
        /// its parity to step the colour. Enter/A and B act only once it exceeds 50, and any
        /// accepted button resets it to 0.
        /// </summary>
        public int winCount,count;
        public bool winFlag;
        public ClassCore core;
        /// <summary>
        /// With space.keyType set, giya is a throttle level kept between -1 and 3: negative calls
        /// Back, positive calls Forward and zero calls Wait. giyaCount is the repeat delay for W/S
        /// steps, which only land while it is below 0.
        /// </summary>
        public int giya, giyaCount;
        /// <summary>
        /// When false, Input and MakeProcessKeyboard use default MouseState and KeyboardState
        /// values, which report no key or button down and a zero scroll wheel, so only the gamepad
        /// acts and addMouse is zeroed each frame.
        /// </summary>
        public bool mouseInput;
        public bool shieldReload;
        /// <summary>
        /// dashCount is a charge built by scroll-down or left-trigger pulses that wraps to 0 past
        /// 20. While it is positive the core holds DiveIn, and idle frames release it as Dive; it
        /// and megaCount block each other, so only one charge builds at a time.
        /// </summary>
        public int dashCount;
        /// <summary>
        /// megaCount is a charge built by scroll-up or A pulses that wraps to 0 past 20; when idle
        /// frames release it above 2 it is copied to space.megaCount and pushed as attack 6.
        /// </summary>
        public int megaCount;
        /// <summary>
        /// Lowered once per gated Input frame with no lower bound; Init sets it back to 0.
        /// </summary>
        public int lockonWarning;
        public float circleX, circleY, circleR;
        /// <summary>
        /// overHeatCount is a countdown: each gated Input frame lowers it, and on the frame it
        /// reaches exactly 0 the weapon animation is set to Run. heatCount drops by 1 every fourth
        /// g.CommonCount while positive, and warningCount only counts down here.
        /// </summary>
        public int overHeatCount, heatCount, warningCount;
        /// <summary>
        /// In view 2 the turn divisor base rises from 200 to 300, which slows turning; primary-fire
        /// zoom saves this value into viewStack.
        /// </summary>
        public int cameraView;
        /// <summary>
        /// Look delta for this frame in pixels: reticle position minus cursor for the mouse, plus
        /// the cubed right stick, plus any auto-aim nudge. Positive X means the cursor sat left of
        /// the reticle.
        /// </summary>
        public Vector2 addMouse;
        public bool rightButtonFlag;
        /// <summary>
        /// leftCount counts frames the primary button is held and separates a tap (1 to 30 frames)
        /// from a hold (over 30); leftRrCount counts frames since it was released.
        /// </summary>
        public int leftRrCount, leftCount;
        /// <summary>
        /// leftShoulderPress is true for one frame both on the press and on the release of gamepad
        /// A; leftShoulderFlag holds last frame's A state for that edge test.
        /// </summary>
        public bool leftShoulderPress, leftShoulderFlag;
        /// <summary>
        /// Same one-frame press-and-release pulse as the pair above, driven by the left trigger
        /// passing 0.5.
        /// </summary>
        public bool rightShoulderPress, rightShoulderFlag;
        /// <summary>
        /// Frames the secondary button has been held; above 10 a primary press switches to the zoom
        /// view instead of firing.
        /// </summary>
        public int rightCount;
        public Vector3 chaseCampos;

        /// <summary>
        /// Aim point handed to space.k and also used on the make screen. Input copies it to space.k
        /// before rebuilding it, so space.k gets the value from an earlier frame.
        /// </summary>
        public Vector3 lockonposition = new Vector3(8f, 2f, 1f);
        /// <summary>
        /// Aim orientation: space.rotation combined with mouseRotY about the X axis and mouseRotX
        /// about the Z axis.
        /// </summary>
        public Quaternion lockonrotation = Quaternion.Identity;
        /// <summary>
        /// Distance along the aim, used to build the aim point and passed to every PushAttack.
        /// Input starts it at 30 each frame and replaces it with a lock's body.range or the
        /// distance ViewCheck2 reports.
        /// </summary>
        public float targetrange = 1f;
        /// <summary>
        /// Accumulated aim angles in radians, nudged by 1/2000 per pixel of gap and wrapped at plus
        /// or minus ClassTool.wPi.
        /// </summary>
        private float mouseRotX, mouseRotY;
        /// <summary>
        /// Index into g.player cycled by F or gamepad X, wrapping to 0 after the last player.
        /// </summary>
        public int ScrollCount;
        /// <summary>
        /// Double-tap counter for forward: it rises on the first frame of each W or stick-up press
        /// and is cleared once dbTime passes 20 released frames.
        /// </summary>
        private int clickCount;
        /// <summary>
        /// Last frame's stick-click states, so each click toggles rightStickPress or leftStickPress
        /// once, however long it is held.
        /// </summary>
        private bool leftStickFlag, rightStickFlag;
        public bool rightStickPress, leftStickPress;
        /// <summary>
        /// Last frame's F / X state; the player switch fires only on the press edge.
        /// </summary>
        private bool changeKeyFlag;
        private int dbTime;
        /// <summary>
        /// Scroll value from the previous gated frame; the sign of the current value minus this one
        /// gives the scroll direction.
        /// </summary>
        private int ScrollWheel;
        /// <summary>
        /// Frames since the last dash input (wheelTime) and the last mega input (wheelTime2); each
        /// charge is released once its counter exceeds 16.
        /// </summary>
        private int wheelTime, wheelTime2;
        /// <summary>
        /// Frames the jump input has been held: 0 on the first frame picks the ground action, and
        /// above 0 allows Fly or Wing.
        /// </summary>
        private int spaceCount;
        /// <summary>
        /// Half the old value plus half of addMouse each frame, so a steady delta of 10 gives 5,
        /// 7.5, 8.75 and so on toward 10.
        /// </summary>
        private Vector2 addSmooth;
        /// <summary>
        /// Frames forward has been held; 0 marks the first frame of a press.
        /// </summary>
        public int forwardCount;
        /// <summary>
        /// Gamepad read by MakeProcessKeyboard and used for vibration; Input reads its buttons from
        /// g.currentState instead.
        /// </summary>
        public PlayerIndex controllingPlayer;
        /// <summary>
        /// Camera view matrix used to project targets and the aim point into screen space.
        /// </summary>
        public Matrix viewMatrix;
        /// <summary>
        /// Vibration timer: Input lowers it each frame and stops vibration on the frame it hits
        /// exactly 0. Dashing starts vibration only while it is below 0 and refreshes it to 7.
        /// </summary>
        public int vibrationCount;
        /// <summary>
        /// MakeInit sets these to 6 and 250. MakeProcessKeyboard lowers centerMessageCount each
        /// frame while centerMessage is positive, with no lower bound; Input's auto-aim checks
        /// g.centerMessageCount, not these.
        /// </summary>
        public int centerMessage, centerMessageCount;

        /// <summary>
        /// Eased each frame toward a target value chosen by space.attack.
        /// </summary>
        public float cameraSpan = 0.1f;
        public ClassCore lockonCore;
        /// <summary>
        /// Extra x shift for make-screen entries, multiplied by 4 in the placement target. It eases
        /// toward 0 normally and toward 0.02 in weapon select, so entries drift by up to about
        /// 0.08.
        /// </summary>
        private float b;
        /// <summary>
        /// When Game1.vsFlag is also set, MakeProcessKeyboard skips input after animating.
        /// </summary>
        public bool selectedFlag;
        /// <summary>
        /// weaponSelect chooses which control set MakeProcessKeyboard reads: entry browsing or
        /// weapon choice.
        /// </summary>
        public bool weaponSelect, weaponNoUse;
        /// <summary>
        /// select is the useFrame index of the highlighted entry; it spins, and the stagger of the
        /// others is measured from it.
        /// </summary>
        public int secondary, option, select;
        /// <summary>
        /// -1 means no saved view; otherwise this is the cameraView restored when primary fire is
        /// released after a zoom.
        /// </summary>
        private int viewStack = -1;
        /// <summary>
        /// One eased position per useFrame entry, indexed in loop order, so at most nine entries
        /// can be placed.
        /// </summary>
        public Vector3[] makePosition = new Vector3[9];
        /// <summary>
        /// Read and written on every loop pass of MakeDraw and MakeProcessKeyboard, so it must be
        /// set before either runs. Each pass leaves it holding the entry's position from before
        /// that entry is moved.
        /// </summary>
        public ClassCore selectCore;
        /// <summary>
        /// Flipped by each fresh up or down press in weapon select.
        /// </summary>
        public bool secSelectFlag;
        /// <summary>
        /// Last frame's button states on the make screen; an action fires only when its button is
        /// down and its flag was false.
        /// </summary>
        public bool bFlag, enterFlag, leftFlag, rightFlag, enterDFlag, leftDFlag, rightDFlag, upDFlag, downDFlag;
        /// <summary>
        /// Frames T has been held on the make screen; past 200 the Core parts of g.team[3] receive
        /// g.classMake.tatikomaModel.
        /// </summary>
        public int hideKeyCount;
        /// <summary>
        /// Resets the lock-on, camera and make-screen fields to their starting values; selectCore
        /// and lockonCore start null.
        /// </summary>
        public PlayerData()
        {
            this.selectCore = null;
            this.makePosition = new Vector3[9];
            this.viewStack = -1;
            this.cameraSpan = 0.1f;
            this.targetrange = 1f;
            this.lockonrotation = Quaternion.Identity;
            this.lockonposition = new Vector3(8f, 2f, 1f);
            this.lockonCore = null;
            this.chaseCampos = new Vector3();
            this.addMouse = new Vector2();
            this.addSmooth = new Vector2();
        }
        ~PlayerData()
        {

        }
        /// <summary>
        /// enterFlag starts true, so an Enter or A still held from the previous screen must be
        /// released before it counts, and resetting count adds the 50-frame wait.
        /// </summary>
        public void MakeInit()
        {
            this.centerMessage = 6;
            this.centerMessageCount = 250;
            this.count = 0;
            this.select = 0;
            this.b = 0f;
            this.selectedFlag = false;
            this.weaponSelect = false;
            this.secSelectFlag = false;
            this.enterFlag = true;
        }
        /// <summary>
        /// Places each useFrame entry at its makePosition slot without easing, rebuilds its
        /// rotation from rotX, rotY and rotZ, and refits the weapon when both weapon and animator
        /// exist. Slots keep whatever MakeProcessKeyboard last computed.
        /// </summary>
        public void MakeDraw(Game1 g)
        {
            int index = 0;
            foreach (ClassCore core in g.classMake.useFrame)
            {
                // selectCore takes the entry's position from before the entry is moved to its
                // slot.
                this.lockonposition = this.selectCore.position;
                g.UpdatePosition(ref this.lockonposition, core.body.rotation, 10f);
                this.selectCore.position = core.body.position;
                core.body.range = 0f;
                core.body.position = this.makePosition[index];
                core.position = core.body.position;
                // The rotation is rebuilt from the stored angles on every call, X first, then Y,
                // then Z.
                core.body.rotation = Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationX(core.body.rotX) * Matrix.CreateRotationY(core.body.rotY) * Matrix.CreateRotationZ(core.body.rotZ));
                if ((core.weapon != null) && (core.body.animator != null))
                {
                    core.weapon.Fit();
                    core.weapon.LookAt3();
                }
                index++;
            }
        }
        /// <summary>
        /// Runs once per frame on the make screen. It animates and eases every entry and cycles the
        /// highlight colour; then, unless selectedFlag is set in versus play, it turns
        /// edge-detected keyboard and gamepad input into classMake.ButtonNext or ButtonWeapon
        /// calls.
        /// </summary>
        public void MakeProcessKeyboard(Game1 g)
        {
            int index = 0;
            // offset is (select - index) × 0.02 for each entry, so entries are staggered around the
            // selected one.
            float offset = this.select * 0.02f;
            foreach (ClassCore core in g.classMake.useFrame)
            {
                this.lockonposition = this.selectCore.position;
                g.UpdatePosition(ref this.lockonposition, core.body.rotation, 10f);
                System.Collections.IEnumerator enumerator = core.list.GetEnumerator();
                Vector3 position = core.body.position;
                while (enumerator.MoveNext())
                {
                    ClassParts parts = (ClassParts)enumerator.Current;
                    // Only non-removed Body parts are updated, and only when the entry has an
                    // animator.
                    if (!parts.remove && ((parts.type == Type.Body) && (core.body.animator != null)))
                    {
                        parts.Update();
                    }
                }
                // A part update may move the body, so its position is saved before the loop and
                // restored after it.
                core.body.position = position;
                this.selectCore.position = core.body.position;
                core.body.range = 0f;
                // Each slot moves a tenth of the way to its target per frame. With select 1 and b
                // 0, entry 0 aims at x -0.09, z 0; entry 1 at x -0.01, z -0.02; entry 2 at x 0.07,
                // z -0.04. y always aims at 0.21, so from 0 it moves 0.021 on the first frame.
                this.makePosition[index] = this.makePosition[index] + ((new Vector3(((-0.01f - (offset * 4f)) + (this.b * 4f)), 0.21f, -0.02f + offset) - this.makePosition[index]) / 10f);
                core.body.position = this.makePosition[index];
                core.position = core.body.position;
                offset -= 0.02f;
                // The rotation is built before the spin below, so the highlighted entry's extra
                // 0.02 radians shows on the next frame.
                core.body.rotation = Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationX(core.body.rotX) * Matrix.CreateRotationY(core.body.rotY) * Matrix.CreateRotationZ(core.body.rotZ));
                if (index == this.select)
                {
                    core.body.rotZ += 0.02f;
                }
                index++;
            }
            // Every second frame the colour steps down from 0x84 to 0x7c and then back to 0x84,
            // two frames per value.
            if ((this.count % 2) == 0)
            {
                g.classMake.color--;
                if (g.classMake.color < 0x7c)
                {
                    g.classMake.color = 0x84;
                }
            }
            this.count++;
            if (this.centerMessage > 0)
            {
                this.centerMessageCount--;
            }
            // In versus play a confirmed selection freezes input here, while the entries keep
            // animating and count keeps rising.
            if (this.selectedFlag && Game1.vsFlag)
            {
                return;
            }
            GamePadState gamePad = GamePad.GetState(this.controllingPlayer);
            // Without mouseInput this default state reports no key down, so only the gamepad
            // works.
            KeyboardState keyboardState = new KeyboardState();
            if (this.mouseInput)
            {
                keyboardState = Keyboard.GetState();
            }
            if (!this.weaponSelect)
            {
                // b eases toward 0 by 1% of the gap per frame.
                this.b += (0f - this.b) / 100f;
                if (keyboardState.IsKeyDown(Keys.Enter) || (gamePad.Buttons.A == ButtonState.Pressed))
                {
                    // Confirm needs a fresh press and more than 50 frames since count was last
                    // reset. Moving the selection also resets count, so a confirm right after a
                    // move has to wait.
                    if (!this.enterFlag && (this.count > 50))
                    {
                        g.classMake.ButtonNext(2);
                        this.count = 0;
                    }
                    this.enterFlag = true;
                }
                else
                {
                    this.enterFlag = false;
                }
                // B is read from the gamepad only and is ignored in versus play.
                if ((gamePad.Buttons.B == ButtonState.Pressed) && !Game1.vsFlag)
                {
                    if (!this.bFlag && (this.count > 50))
                    {
                        g.classMake.ButtonNext(3);
                        this.count = 0;
                    }
                    this.bFlag = true;
                }
                else
                {
                    this.bFlag = false;
                }
                // The two direction branches fire on each fresh press with no frame wait, and both
                // can fire in one frame if inputs for both are down.
                if (keyboardState.IsKeyDown(Keys.A) || ((gamePad.ThumbSticks.Left.X > 0.1f) || (gamePad.DPad.Left == ButtonState.Pressed)))
                {
                    if (!this.leftFlag)
                    {
                        g.classMake.ButtonNext(1);
                        this.count = 0;
                    }
                    this.leftFlag = true;
                }
                else
                {
                    this.leftFlag = false;
                }
                if (keyboardState.IsKeyDown(Keys.D) || ((gamePad.ThumbSticks.Left.X < -0.1f) || (gamePad.DPad.Right == ButtonState.Pressed)))
                {
                    if (!this.rightFlag)
                    {
                        g.classMake.ButtonNext(0);
                        this.count = 0;
                    }
                    this.rightFlag = true;
                }
                else
                {
                    this.rightFlag = false;
                }
            }
            else
            {
                // In weapon select b eases toward 0.02, and confirm is gamepad A only.
                this.b += (0.02f - this.b) / 100f;
                if (gamePad.Buttons.A == ButtonState.Pressed)
                {
                    if (!this.enterDFlag && (this.count > 50))
                    {
                        this.count = 0;
                        g.classMake.ButtonNext(4);
                    }
                    this.enterDFlag = true;
                }
                else
                {
                    this.enterDFlag = false;
                }
                // The test is written for the released case: upDFlag clears only when W, stick up
                // and d-pad up are all idle. Up and down both flip secSelectFlag.
                if (!keyboardState.IsKeyDown(Keys.W) && ((gamePad.ThumbSticks.Left.Y >= -0.1f) && (gamePad.DPad.Up != ButtonState.Pressed)))
                {
                    this.upDFlag = false;
                }
                else
                {
                    if (!this.upDFlag)
                    {
                        this.secSelectFlag = !this.secSelectFlag;
                        g.classMake.ButtonWeapon(3);
                    }
                    this.upDFlag = true;
                }
                if (!keyboardState.IsKeyDown(Keys.S) && ((gamePad.ThumbSticks.Left.Y <= 0.1f) && (gamePad.DPad.Down != ButtonState.Pressed)))
                {
                    this.downDFlag = false;
                }
                else
                {
                    if (!this.downDFlag)
                    {
                        this.secSelectFlag = !this.secSelectFlag;
                        g.classMake.ButtonWeapon(3);
                    }
                    this.downDFlag = true;
                }
                // Left uses the A key, stick X below -0.1 or d-pad right and calls
                // ButtonWeapon(1); right uses D, stick X above 0.1 or d-pad left and calls
                // ButtonWeapon(0).
                if (!keyboardState.IsKeyDown(Keys.A) && ((gamePad.ThumbSticks.Left.X >= -0.1f) && (gamePad.DPad.Right != ButtonState.Pressed)))
                {
                    this.leftDFlag = false;
                }
                else
                {
                    if (!this.leftDFlag)
                    {
                        g.classMake.ButtonWeapon(1);
                    }
                    this.leftDFlag = true;
                }
                if (keyboardState.IsKeyDown(Keys.D) || ((gamePad.ThumbSticks.Left.X > 0.1f) || (gamePad.DPad.Left == ButtonState.Pressed)))
                {
                    if (!this.rightDFlag)
                    {
                        g.classMake.ButtonWeapon(0);
                    }
                    this.rightDFlag = true;
                }
                else
                {
                    this.rightDFlag = false;
                }
            }
            // T counts only with mouseInput set, and releasing it resets the count, so it must be
            // held 201 frames in a row.
            if (keyboardState.IsKeyDown(Keys.T))
            {
                this.hideKeyCount++;
            }
            else
            {
                this.hideKeyCount = 0;
            }
            if (this.hideKeyCount > 200)
            {
                this.hideKeyCount = 0;
                // The first Core part of team 3 whose new model is non-null gets its animations
                // created, is set to Wait, and ends the method.
                foreach (ClassParts parts in g.team[3].list)
                {
                    if (parts.type == Type.Core)
                    {
                        parts.model = g.classMake.tatikomaModel;
                        if (parts.model != null)
                        {
                            parts.CreateAnm(g, parts.model);
                            parts.SetAnm(Attack.Wait);
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Clears the combat counters and the lock before play; other state, such as mouseRotX and
        /// cameraSpan, carries over.
        /// </summary>
        public void Init()
        {
            this.giya = 0;
            this.shieldReload = false;
            this.dashCount = 0;
            this.megaCount = 0;
            this.lockonWarning = 0;
            this.overHeatCount = 0;
            this.heatCount = 0;
            this.leftCount = 0;
            this.spaceCount = 0;
            this.lockonCore = null;
        }
        /// <summary>
        /// Runs once per frame for the controlled core space, and its steps depend on their order.
        /// It projects targets and picks a lock, copies lock state to space.k, gathers look deltas,
        /// rebuilds the aim, turns the core and eases the camera span. Once g.keyLockCount reaches
        /// 50 it also maps buttons to actions and ticks the counters.
        /// </summary>
        public void Input(ClassCore space, Game1 g)
        {
            // Lock-on radius in screen pixels; each closer target shrinks it, so the nearest
            // target wins.
            float nearestDistance = 64f;
            float x = 0f, y = 0f, z = 0f;
            bool mouseMove = false;
            // Screen row of the reticle: half the display height, or a quarter in versus split
            // screen. With 720 rows that is 360, or 180 in versus.
            int dispy = Game1.dispHeight / (Game1.vsFlag? 4 : 2);
            // The timer keeps going negative after it reaches 0, so the stop call happens once per
            // run.
            this.vibrationCount--;
            if (this.vibrationCount == 0)
            {
                GamePad.SetVibration(this.controllingPlayer, 0f, 0f);
            }
            MouseState mouseState = new MouseState();
            KeyboardState keyboardState = new KeyboardState();
            if (this.mouseInput)
            {
                mouseState = Mouse.GetState();
                keyboardState = Keyboard.GetState();
            }
            Vector3 vector;
            vector = new Vector3();
            // Every target is projected with this player's viewMatrix; in versus its Y is halved
            // to match the scale of dispy.
            foreach (ClassCore core in g.targetlist)
            {
                core.GetDisp(g.projectionMatrix, this.viewMatrix);
                if (Game1.vsFlag)
                    core.disp.Y /= 2;
            }
            // targetrange and lockonCore are reset first, so each frame picks afresh. An
            // InvalidOperationException from the loop ends the search and keeps whatever lock was
            // already found.
            try
            {
                this.targetrange = 30f;
                this.lockonCore = null;
                foreach (ClassCore target in g.targetlist)
                {
                    // Only targets with a different amy and a positive projected X are measured.
                    if ((target.amy != space.amy) && (target.disp.X > 0f))
                    {
                        // Screen distance in pixels from the target to this view's reticle, after
                        // scaling disp by reWidth and reHeight. nearestDistance starts at 64, so only targets
                        // within 64 pixels qualify and the nearest one wins. For example, a target
                        // 20 pixels right of centre locks, and one 70 pixels away does not.
                        x = (float) Math.Sqrt(Math.Pow((double) ((target.disp.X * Game1.reWidth) - (Game1.preferredWindowWidth/2)), 2.0) + Math.Pow((double)((target.disp.Y * Game1.reHeight) - dispy), 2.0));
                        if (x < nearestDistance)
                        {
                            nearestDistance = x;
                            this.lockonCore = target;
                            vector = this.lockonCore.body.position;
                            // A target whose body.range is 0 leaves targetrange as it was.
                            if (target.body.range != 0f)
                            {
                                this.targetrange = target.body.range;
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException)
            {
            }
            try
            {
                // Without a lock, vector starts at the body, is passed with lockonrotation and 30
                // to g.UpdatePosition, and is then passed to ViewCheck2, which writes it back. A
                // result of 0 keeps range 30; any other result uses the distance from the body to
                // the returned point.
                if (this.lockonCore == null)
                {
                    vector = space.body.position;
                    g.UpdatePosition(ref vector, this.lockonrotation, 30f);
                    if (ClassTool.ViewCheck2(space.body.position, vector, out vector, space, true) == 0)
                    {
                        this.targetrange = 30f;
                    }
                    else
                    {
                        this.targetrange = (vector - space.body.position).Length();
                    }
                }
                // A lock whose ViewCheck2 result is 1 is dropped, and targetrange becomes the
                // distance to the returned point.
                if (this.lockonCore != null)
                {
                    vector = this.lockonCore.body.position;
                    if (ClassTool.ViewCheck2(space.body.position, vector, out vector, space, true) == 1)
                    {
                        this.targetrange = (vector - space.body.position).Length();
                        this.lockonCore = null;
                    }
                }
            }
            catch (InvalidOperationException)
            {
            }
            // space.k gets this frame's lock but the rotation and position from before the rebuild
            // below.
            space.k.rotation = this.lockonrotation;
            space.k.position = this.lockonposition;
            space.k.core = this.lockonCore;
            if (this.mouseInput)
            {
                // The cursor's offset from the reticle is this frame's look delta, and the cursor
                // is then put back. With a 1280-wide window and cursor X 650, addMouse.X is -10.
                if (!g.mouseLockFlag)
                {
                    this.addMouse.X = (Game1.preferredWindowWidth / 2) - mouseState.X;
                    this.addMouse.Y = (dispy) - mouseState.Y;
                    Mouse.SetPosition(Game1.preferredWindowWidth / 2, dispy);
                }
            }
            else
            {
                // Without mouse input the delta starts at 0 and comes only from the right stick.
                this.addMouse.X = 0f;
                this.addMouse.Y = 0f;
            }
            x = this.addMouse.X;
            y = this.addMouse.Y;
            // Stick X times the square of its absolute value keeps its sign and gives a cubic
            // curve: X 0.5 subtracts 0.125 × 4 = 0.5, full tilt 4, or 12 during BoostJamp. Y uses
            // a factor of 2, and g.id.reverse flips its sign.
            this.addMouse.X -= (g.currentState.ThumbSticks.Right.X * Math.Abs(g.currentState.ThumbSticks.Right.X)) * Math.Abs(g.currentState.ThumbSticks.Right.X) * ((space.attack == Attack.BoostJamp) ? 12 : 4);
            if (g.id.reverse)
            {
                this.addMouse.Y -= (g.currentState.ThumbSticks.Right.Y * Math.Abs(g.currentState.ThumbSticks.Right.Y)) * Math.Abs(g.currentState.ThumbSticks.Right.Y) * 2f;
            }
            else
            {
                this.addMouse.Y += (g.currentState.ThumbSticks.Right.Y * Math.Abs(g.currentState.ThumbSticks.Right.Y)) * Math.Abs(g.currentState.ThumbSticks.Right.Y) * 2f;
            }
            // mouseMove records whether the stick or the cursor changed the view this frame; any
            // such change suppresses auto-aim.
            if ((x != this.addMouse.X) || (y != this.addMouse.Y))
            {
                mouseMove = true;
            }
            x = this.addMouse.X;
            y = this.addMouse.Y;
            if (this.mouseInput)
            {
                // After a mouse lock ends, the cursor is recentred once without a new delta, and
                // the flag is then cleared, so the return below applies only without mouseInput.
                if (g.mouseLockFlag)
                {
                    Mouse.SetPosition(Game1.preferredWindowWidth / 2, dispy);
                }
                g.mouseLockFlag = false;
                // g.mouseX and g.mouseY hold the cursor position read on the previous frame.
                if ((g.mouseX != mouseState.X) || (g.mouseY != mouseState.Y))
                {
                    mouseMove = true;
                }
                g.mouseX = mouseState.X;
                g.mouseY = mouseState.Y;
            }
            if (g.mouseLockFlag)
            {
                return;
            }
            // The Y-axis factor has angle 0 and so is the identity; mouseRotY turns about X and
            // mouseRotX about Z, both relative to space.rotation.
            this.lockonrotation = space.rotation * (Quaternion.CreateFromAxisAngle(new Vector3(0f, 1f, 0f), 0f) * (Quaternion.CreateFromAxisAngle(new Vector3(1f, 0f, 0f), this.mouseRotY) * Quaternion.CreateFromAxisAngle(new Vector3(0f, 0f, 1f), this.mouseRotX)));
            this.lockonposition = space.position;
            // The aim point starts at space.position, is moved by g.UpdatePosition with the new
            // rotation and targetrange, and is then projected with a translation to space.position
            // as the parent.
            Matrix parent = Matrix.CreateTranslation(this.lockonposition);
            g.UpdatePosition(ref this.lockonposition, this.lockonrotation, this.targetrange);
            Vector2 aimDisp = g.GetDisp(Game1.device, this.lockonposition, g.projectionMatrix, this.viewMatrix, parent);
            if (Game1.vsFlag)
                aimDisp.Y /= 2;
            if (!g.mouseLockFlag)
            {
                if (this.mouseInput)
                {
                    // The angles creep so that the projected aim point follows the cursor, or the
                    // reticle on a gamepad, at 1/2000 radian per pixel of gap. An aim point 60
                    // pixels right of it adds 0.03 to mouseRotX.
                    this.mouseRotX += (aimDisp.X - g.mouseX) / 2000f;
                    this.mouseRotY += (aimDisp.Y - g.mouseY) / 2000f;
                }
                else
                {
                    this.mouseRotX += (aimDisp.X - (Game1.preferredWindowWidth / 2f)) / 2000f;
                    this.mouseRotY += (aimDisp.Y - dispy) / 2000f;
                }
                // Auto-aim needs no look input this frame, a lock projected positive on both axes,
                // g.centerMessageCount and g.tecInfo at or below 0, and g.id.automaticCompensation
                // switched on.
                if (((((!mouseMove && (this.lockonCore != null)) && ((g.centerMessageCount <= 0) && (g.tecInfo <= 0))) && ((this.lockonCore.disp.X > 0f) && (this.lockonCore.disp.Y > 0f)))) && g.id.automaticCompensation)
                {
                    // The gap to the target is divided by 15, clamped to plus or minus 0.8, and
                    // taken from addMouse, which has the same sign as moving the cursor toward the
                    // target. A target 6 pixels right nudges by 0.4; one 30 pixels right is capped
                    // at 0.8.
                    x = (this.lockonCore.disp.X - (Game1.preferredWindowWidth / 2f)) / 15f;
                    y = (this.lockonCore.disp.Y - dispy) / 15f;
                    z = 0.8f;
                    if (x < -z)
                    {
                        x = -z;
                    }
                    if (x > z)
                    {
                        x = z;
                    }
                    if (y < -z)
                    {
                        y = -z;
                    }
                    if (y > z)
                    {
                        y = z;
                    }
                    this.addMouse.X -= x;
                    this.addMouse.Y -= y;
                }
            }
            // An angle that passes -ClassTool.wPi jumps to +wPi and the other way round, keeping
            // both angles in that range.
            if (this.mouseRotX < -ClassTool.wPi)
            {
                this.mouseRotX = ClassTool.wPi;
            }
            if (this.mouseRotX > ClassTool.wPi)
            {
                this.mouseRotX = -ClassTool.wPi;
            }
            if (this.mouseRotY < -ClassTool.wPi)
            {
                this.mouseRotY = ClassTool.wPi;
            }
            if (this.mouseRotY > ClassTool.wPi)
            {
                this.mouseRotY = -ClassTool.wPi;
            }
            this.addSmooth.X = (this.addSmooth.X / 2f) + (this.addMouse.X / 2f);
            this.addSmooth.Y = (this.addSmooth.Y / 2f) + (this.addMouse.Y / 2f);
            // Turn divisor: 200 minus 1.7 × g.id.mouseSpeed, or 300 minus that in view 2, with 0
            // replaced by 1 so the division below never divides by zero. With mouseSpeed 50 and
            // addSmooth.X 10 the turn is 10 / 115 ≈ 0.087.
            x = 200f - (g.id.mouseSpeed * 1.7f);
            if (this.cameraView == 2)
            {
                x = 300f - (g.id.mouseSpeed * 1.7f);
            }
            if (x == 0f)
            {
                x = 1f;
            }
            // While climbing, horizontal deflection goes to spaceRotY with the opposite sign;
            // otherwise it goes to spaceRotZ. Vertical deflection always goes to spaceRotX.
            if (space.climbFlag)
            {
                space.spaceRotY -= this.addSmooth.X / x;
                space.spaceRotX += this.addSmooth.Y / x;
            }
            else
            {
                space.spaceRotZ += this.addSmooth.X / x;
                space.spaceRotX += this.addSmooth.Y / x;
            }
            // cameraSpan moves a tenth of the gap per frame toward 0.25 in FrontLeave or 0.2 in
            // the climb and wing states, and a twentieth toward 0.14 in fly, dive and back or 0.12
            // otherwise. From 0.12 in FrontLeave the first step is 0.013.
            switch (space.attack)
            {
                case Attack.FrontLeave:
                    this.cameraSpan += (0.25f - this.cameraSpan) / 10f;
                    break;

                case Attack.Climb:
                case Attack.WaitClimb:
                case Attack.Wing:
                    this.cameraSpan += (0.2f - this.cameraSpan) / 10f;
                    break;

                case Attack.Fly:
                case Attack.Dive:
                case Attack.Back:
                    this.cameraSpan += (0.14f - this.cameraSpan) / 20f;
                    break;

                default:
                    this.cameraSpan += (0.12f - this.cameraSpan) / 20f;
                    break;
            }
            // All button handling and the counter updates at the end, including the stored scroll
            // value, wait until g.keyLockCount reaches 50.
            g.keyLockCount++;
            if (g.keyLockCount >= 50)
            {
                // On each fresh F or X press, unless Game1.webFlag is set, ScrollCount moves to
                // the next g.player index and wraps: with three players, 2 goes to 0. ButtonTeam
                // and ButtonView(0) follow.
                if ((keyboardState.IsKeyDown(Keys.F) || (g.currentState.Buttons.X == ButtonState.Pressed)) && !Game1.webFlag)
                {
                    if (!this.changeKeyFlag)
                    {
                        this.ScrollCount++;
                        if (this.ScrollCount > (g.player.Count - 1))
                        {
                            this.ScrollCount = 0;
                        }
                        g.ButtonTeam(this.ScrollCount);
                        g.ButtonView(0);
                    }
                    this.changeKeyFlag = true;
                }
                else
                {
                    this.changeKeyFlag = false;
                }
                // While secondary has been held over 10 frames, a primary press saves cameraView
                // once and switches to view 2. Otherwise each held frame counts, and from the 31st
                // frame attacks 2 and 1 are pushed every frame.
                if (((mouseState.LeftButton == ButtonState.Pressed) || (g.currentState.Buttons.RightShoulder == ButtonState.Pressed)) && !g.mouseLockFlag)
                {
                    if (this.rightCount > 10)
                    {
                        if (this.viewStack == -1)
                        {
                            this.viewStack = this.cameraView;
                            g.ButtonView(2);
                        }
                    }
                    else
                    {
                        this.leftCount++;
                        if (this.leftCount > 30)
                        {
                            space.PushAttack(this.targetrange, this.lockonCore, 2);
                            space.PushAttack(this.targetrange, this.lockonCore, 1);
                        }
                    }
                    this.leftRrCount = 0;
                }
                else
                {
                    // On release the saved view comes back. A hold of 1 to 30 frames pushes attack
                    // 0 as a tap, and a longer hold pushes attack 3: held 12 frames gives attack
                    // 0, while held 45 gives attacks 2 and 1 on frames 31 to 45 and then attack 3.
                    if (this.viewStack != -1)
                    {
                        g.ButtonView(this.viewStack);
                        this.viewStack = -1;
                    }
                    if (this.leftCount > 0 && this.leftCount <= 30)
                    {
                        space.PushAttack(this.targetrange, this.lockonCore, 0);
                    }
                    if (this.leftCount > 30)
                    {
                        space.PushAttack(this.targetrange, this.lockonCore, 3);
                    }
                    this.leftRrCount++;
                    this.leftCount = 0;
                }
                // Secondary fire pushes attack 7 on every held frame.
                if ((mouseState.RightButton == ButtonState.Pressed) || (g.currentState.Buttons.LeftShoulder == ButtonState.Pressed))
                {
                    space.PushAttack(this.targetrange, this.lockonCore, 7);
                    this.rightCount++;
                }
                else
                {
                    this.rightCount = 0;
                }
                // Strafe: the left test wins when both directions are down, Faint blocks both, and
                // with neither down sidemoveadd is cleared.
                if (keyboardState.IsKeyDown(Keys.A) || (g.currentState.ThumbSticks.Left.X < -0.1f))
                {
                    if (space.attack != Attack.Faint)
                    {
                        space.Left();
                    }
                }
                else if (keyboardState.IsKeyDown(Keys.D) || (g.currentState.ThumbSticks.Left.X > 0.1f))
                {
                    if (space.attack != Attack.Faint)
                    {
                        space.Right();
                    }
                }
                else
                {
                    space.sidemoveadd = 0f;
                }
                // With keyType set, the scroll wheel moves giya one step per frame of scrolling,
                // W/S step it with a repeat delay, and giya then picks Back, Forward or Wait.
                if (space.keyType)
                {
                    if ((mouseState.ScrollWheelValue - this.ScrollWheel) > 0)
                    {
                        this.giya++;
                        if (this.giya > 3)
                        {
                            this.giya = 3;
                        }
                    }
                    else if ((mouseState.ScrollWheelValue - this.ScrollWheel) < 0)
                    {
                        this.giya--;
                        if (this.giya < -1)
                        {
                            this.giya = -1;
                        }
                    }
                    // A step needs giyaCount below 0; it is then set to 20 for up or 10 for down
                    // and lowered each frame after the check, so held W steps every 21 frames and
                    // held S every 11.
                    if (keyboardState.IsKeyDown(Keys.W) || (g.currentState.ThumbSticks.Left.Y > 0.1f))
                    {
                        if (this.giyaCount < 0)
                        {
                            this.giya++;
                            if (this.giya > 3)
                            {
                                this.giya = 3;
                            }
                            this.giyaCount = 20;
                        }
                    }
                    else if (keyboardState.IsKeyDown(Keys.S) || (g.currentState.ThumbSticks.Left.Y < -0.1f))
                    {
                        if (this.giyaCount < 0)
                        {
                            this.giya--;
                            if (this.giya < -1)
                            {
                                this.giya = -1;
                            }
                            this.giyaCount = 10;
                        }
                    }
                    this.giyaCount--;
                    if (space.attack != Attack.Faint)
                    {
                        if (this.giya < 0)
                        {
                            space.Back();
                        }
                        else if (this.giya > 0)
                        {
                            space.Forward();
                        }
                        else
                        {
                            space.AttackAction(Attack.Wait);
                        }
                    }
                }
                else
                {
                    // Without keyType, S walks back and W runs forward, with a double tap that is
                    // tracked by clickCount.
                    if (keyboardState.IsKeyDown(Keys.S) || (g.currentState.ThumbSticks.Left.Y < -0.1f))
                    {
                        space.Back();
                    }
                    else if (keyboardState.IsKeyDown(Keys.W) || (g.currentState.ThumbSticks.Left.Y > 0.1f))
                    {
                        // A second press within 21 released frames brings clickCount to 2. Then a
                        // grounded, climbing core gets Climb, a grounded core with stamina at or
                        // below 0 gets Forward, and other cases reset the count. A first press
                        // gives RunForward.
                        if (this.forwardCount == 0)
                        {
                            this.clickCount++;
                        }
                        this.dbTime = 0;
                        if (this.clickCount >= 2)
                        {
                            if (!space.flyFlag)
                            {
                                if (space.climbFlag)
                                {
                                    space.AttackAction(Attack.Climb);
                                }
                                else if (space.stamina <= 0)
                                {
                                    space.Forward();
                                }
                                else
                                {
                                    this.clickCount = 0;
                                }
                            }
                            else
                            {
                                this.clickCount = 0;
                            }
                        }
                        else
                        {
                            space.RunForward();
                        }
                        this.forwardCount++;
                    }
                    else
                    {
                        // dbTime counts released frames, and once it passes 20 the tap sequence
                        // resets; a core that is not flying waits, or holds its climb.
                        if (this.dbTime > 20)
                        {
                            this.clickCount = 0;
                        }
                        this.dbTime++;
                        this.forwardCount = 0;
                        if (!space.flyFlag)
                        {
                            if (space.climbFlag)
                            {
                                space.AttackAction(Attack.WaitClimb);
                            }
                            else
                            {
                                space.AttackAction(Attack.Wait);
                            }
                        }
                    }
                    // Faint forces view 0 on every frame.
                    if (space.attack == Attack.Faint)
                    {
                        g.ButtonView(0);
                    }
                    // Each fresh right-stick click toggles rightStickPress and switches between
                    // views 2 and 0; versus play skips it.
                    if ((g.currentState.Buttons.RightStick == ButtonState.Pressed) && !Game1.vsFlag)
                    {
                        if (!this.rightStickFlag)
                        {
                            this.rightStickPress = !this.rightStickPress;
                            if (this.rightStickPress)
                            {
                                g.ButtonView(2);
                            }
                            else
                            {
                                g.ButtonView(0);
                            }
                        }
                        this.rightStickFlag = true;
                    }
                    else
                    {
                        this.rightStickFlag = false;
                    }
                    // A left-stick click toggles leftStickPress, which then acts as a held jump
                    // until it is clicked again or the left shoulder clears it.
                    if (g.currentState.Buttons.LeftStick == ButtonState.Pressed)
                    {
                        if (!this.leftStickFlag)
                        {
                            this.leftStickPress = !this.leftStickPress;
                        }
                        this.leftStickFlag = true;
                    }
                    else
                    {
                        this.leftStickFlag = false;
                    }
                    if (g.currentState.Buttons.LeftShoulder == ButtonState.Pressed)
                    {
                        this.leftStickPress = false;
                    }
                    // On the ground only the first held frame acts: it leaves a climb, or with
                    // stamina it gives Fang when W or stick Y above 0.7 is down and BoostJamp
                    // otherwise. If flyFlag becomes set while the input is still held, spaceCount
                    // is already above 0, so Fly or Wing follow each frame the core has that
                    // faculty and stamina.
                    if (keyboardState.IsKeyDown(Keys.Space) || ((g.currentState.Triggers.Right > 0f) || this.leftStickPress))
                    {
                        if (space.flyFlag)
                        {
                            if (this.spaceCount > 0)
                            {
                                if (((space.faculty & Faculty.Fly) == Faculty.Fly) && (space.stamina > 0))
                                {
                                    space.AttackAction(Attack.Fly);
                                }
                                if (((space.faculty & Faculty.Wing) == Faculty.Wing) && (space.stamina > 0))
                                {
                                    space.AttackAction(Attack.Wing);
                                }
                                this.rightButtonFlag = true;
                            }
                        }
                        else
                        {
                            if (this.spaceCount == 0)
                            {
                                if (space.climbFlag)
                                {
                                    space.AttackAction(Attack.FrontLeave);
                                }
                                else if (space.stamina > 0)
                                {
                                    if (keyboardState.IsKeyDown(Keys.W) || (g.currentState.ThumbSticks.Left.Y > 0.7f))
                                    {
                                        space.AttackAction(Attack.Fang);
                                    }
                                    else
                                    {
                                        space.AttackAction(Attack.BoostJamp);
                                    }
                                }
                            }
                        }
                        this.spaceCount++;
                    }
                    else
                    {
                        // Releasing drops a flying core into Fall and resets the hold count.
                        this.rightButtonFlag = false;
                        if (space.flyFlag)
                        {
                            space.AttackAction(Attack.Fall);
                        }
                        this.spaceCount = 0;
                    }
                    // An A press pulses on its first frame and again on release, so one tap can
                    // add two to megaCount.
                    this.leftShoulderPress = false;
                    if (g.currentState.Buttons.A == ButtonState.Pressed)
                    {
                        if (!this.leftShoulderFlag)
                        {
                            this.leftShoulderPress = true;
                        }
                        this.leftShoulderFlag = true;
                    }
                    else
                    {
                        if (this.leftShoulderFlag)
                        {
                            this.leftShoulderPress = true;
                        }
                        this.leftShoulderFlag = false;
                    }
                    // The mega charge builds only with stamina, no lockCount and no dash charge,
                    // and outside Faint, Flash, DiveIn, Fire and Dive; on any other frame it is
                    // cleared.
                    if ((((space.stamina > 0) && (space.attack != Attack.Faint)) && ((space.attack != Attack.Flash) && (space.attack != Attack.DiveIn))) && (((space.attack != Attack.Fire) && (space.attack != Attack.Dive)) && ((space.lockCount <= 0) && (this.dashCount <= 0))))
                    {
                        // Scroll up or a pulse adds one, wrapping past 20 to 0, and restarts the
                        // idle timer.
                        if ((mouseState.ScrollWheelValue - this.ScrollWheel) > 0 || leftShoulderPress)
                        {
                            this.megaCount++;
                            if (this.megaCount > 20)
                            {
                                this.megaCount = 0;
                            }
                            this.wheelTime2 = 0;
                            g.guruParticles.AddParticle(space.body.position, Vector3.Zero);
                        }
                        else
                        {
                            // On the 18th idle frame the charge is spent: above 2 it is copied to
                            // space.megaCount and pushed as attack 6, and it is cleared either
                            // way.
                            if (this.wheelTime2 > 16)
                            {
                                switch (space.attack)
                                {
                                    case Attack.Fire:
                                    case Attack.Dive:
                                    case Attack.Faint:
                                    case Attack.Flash:
                                        this.megaCount = 0;
                                        break;

                                    default:
                                        if ((this.megaCount != 0) && (this.megaCount > 2))
                                        {
                                            space.megaCount = this.megaCount;
                                            space.PushAttack(this.targetrange, this.lockonCore, 6);
                                        }
                                        this.megaCount = 0;
                                        break;
                                }
                            }
                            this.wheelTime2++;
                        }
                        // Above 3, a partsSp clone running Expl5 spawns when g.CommonCount is a
                        // multiple of 12 - megaCount / 2 in integer division: 10 at megaCount 4
                        // and 2 at 20. The wrap at 20 keeps this divisor at 2 or more, and Sound
                        // is called only when CommonCount / 4 is also a multiple of it.
                        if ((this.megaCount > 3) && ((g.CommonCount % (12 - (this.megaCount / 2))) == 0))
                        {
                            ClassParts prototype = g.classMake.partsSp.Clone();
                            prototype.position = space.body.position;
                            prototype.core = space;
                            prototype.g = g;
                            prototype.size = 0.1f;
                            prototype.hitFlag = false;
                            prototype.action = new delegateAction(prototype.Expl5);
                            if ((g.CommonCount / 4) % (12 - (this.megaCount / 2)) == 0)
                            {
                                prototype.Sound("power02", ((float)this.megaCount / 5f));
                            }
                            g.objList.AddLast(prototype);
                        }
                    }
                    else
                    {
                        this.megaCount = 0;
                    }
                    this.rightShoulderPress = false;
                    // The dash pulse comes from the left trigger passing 0.5, on both press and
                    // release.
                    if (g.currentState.Triggers.Left > 0.5f)
                    {
                        if (!this.rightShoulderFlag)
                        {
                            this.rightShoulderPress = true;
                        }
                        this.rightShoulderFlag = true;
                    }
                    else
                    {
                        if (this.rightShoulderFlag)
                        {
                            this.rightShoulderPress = true;
                        }
                        this.rightShoulderFlag = false;
                    }
                    // The dash charge builds only with stamina and no mega charge, and outside
                    // Faint, Flash, Fire and Dive. DiveIn is allowed, so the DiveIn set below does
                    // not stop it.
                    if (((space.stamina > 0) && (space.attack != Attack.Faint)) && ((((space.attack != Attack.Flash) && (space.attack != Attack.Fire)) && (space.attack != Attack.Dive)) && (this.megaCount <= 0)))
                    {
                        if ((mouseState.ScrollWheelValue - this.ScrollWheel) < 0 || rightShoulderPress)
                        {
                            this.dashCount++;
                            if (this.dashCount > 20)
                            {
                                this.dashCount = 0;
                            }
                            this.wheelTime = 0;
                            g.guruParticles.AddParticle(space.body.position, Vector3.Zero);
                        }
                        else
                        {
                            // On the 18th idle frame a positive charge clears lockCount and fires
                            // Dive, and the charge then resets.
                            if (this.wheelTime > 16)
                            {
                                if (this.dashCount > 0)
                                {
                                    switch (space.attack)
                                    {
                                        case Attack.Fire:
                                        case Attack.Dive:
                                        case Attack.Faint:
                                        case Attack.Flash:
                                            break;

                                        default:
                                            space.lockCount = 0;
                                            space.AttackAction(Attack.Dive);
                                            break;
                                    }
                                }
                                this.dashCount = 0;
                            }
                            this.wheelTime++;
                        }
                        // While charged, the core holds DiveIn and spawns partsWind clones
                        // carrying the body's joint and rotation, at the same frame spacing as the
                        // mega charge.
                        if (this.dashCount > 0)
                        {
                            space.AttackAction(Attack.DiveIn);
                            if ((g.CommonCount % (12 - (this.dashCount / 2))) == 0)
                            {
                                ClassParts parts2 = g.classMake.partsWind.Clone();
                                parts2.position = space.body.position;
                                parts2.core = space;
                                parts2.g = g;
                                parts2.size = 0.1f;
                                parts2.hitFlag = false;
                                parts2.action = new delegateAction(parts2.DiveIn);
                                parts2.joint = space.body.joint;
                                parts2.rotation = space.rotation;
                                if ((g.CommonCount / 4) % (12 - (this.dashCount / 2)) == 0)
                                {
                                    parts2.Sound("tm2_mecha000_dashst", ((float)this.dashCount / 5f));
                                }
                                g.objList.AddLast(parts2);
                            }
                            // Rumble starts only when no timer is running; refreshing the timer to
                            // 7 each frame keeps it on until seven frames after the dash ends.
                            if (this.vibrationCount < 0)
                            {
                                GamePad.SetVibration(this.controllingPlayer, 0.4f, 0.4f);
                            }
                            this.vibrationCount = 7;
                        }
                    }
                    else
                    {
                        this.dashCount = 0;
                    }
                }
                // Saved for the next gated frame's scroll direction; frames before the gate leave
                // it unchanged, so the first gated frame sees all scrolling since.
                this.ScrollWheel = mouseState.ScrollWheelValue;
                if (((g.CommonCount % 4) == 0) && (this.heatCount > 0))
                {
                    this.heatCount--;
                }
                // space.weapon is used only on the frame overHeatCount reaches 0.
                this.overHeatCount--;
                if (this.overHeatCount == 0)
                {
                    space.weapon.SetAnm(Attack.Run);
                }
                this.lockonWarning--;
                this.warningCount--;
            }
        }
    }
}
