/*
 * Runs a grid map editor. The first Update after Game1.initFlag is raised sets up three buttons,
 * loads my.dat and lines every part in g.enemy up near the cursor as a palette. After that, each
 * Update reads keyboard, gamepad and mouse in ProcessKeyboard: it steps the grid cursor, cycles
 * the selected part and toggles the cell under the cursor through ButtonNext. ButtonNext keeps
 * g.objList and g.mapData in step. A placement adds a clone and writes its character, and a
 * removal deletes the part and writes a space. Draw renders an opaque pass and several blended
 * passes, then the mouse pointer and the buttons.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace XNAseries2
{
    /// <summary>
    /// Map-editing screen. g.space is the grid cursor, select indexes g.enemy as the part to place,
    /// and leftFlag/rightFlag/enterFlag make Left, Right and Enter fire once per press.
    /// </summary>
    public class ClassMap
    {
        /// <summary>
        /// Marker part that is tied to g.space, never collides and is moved onto the cursor every
        /// frame.
        /// </summary>
        ClassParts point;
        public Game1 g;
        float mouseAddRotX;
        float mouseAddRotY;
        float mouseOldX;
        float mouseOldY;
        /// <summary>
        /// Kept in 0..Count-1 by the wrap-around in ButtonNext.
        /// </summary>
        int select;
        /// <summary>
        /// The part at index select, found again after every ButtonNext call; Enter places clones
        /// of it.
        /// </summary>
        ClassParts selectCore;
        bool leftFlag;
        bool rightFlag;
        bool enterFlag;
        /// <summary>
        /// Mouse position in screen pixels, where Draw puts the pointer sprite.
        /// </summary>
        float mouseX;
        float mouseY;
        float mouseRotX;
        float mouseRotY;
        /// <summary>
        /// Frames since the cursor last stepped; a held WASD key moves the cursor only when this
        /// exceeds 4.
        /// </summary>
        int keyCount;
        public ClassMap(Game1 g,Microsoft.Xna.Framework.Content.ContentManager content)
        {
            this.g = g;
        }

        /// <summary>
        /// Opaque geometry is drawn first with depth writes on. The translucent passes then keep
        /// depth testing but turn depth writes off, so solid surfaces hide them but they do not
        /// hide one another. The blended passes use g.projectionMatrix and g.nowPlayer.viewMatrix
        /// rather than the arguments.
        /// </summary>
        public void Draw(Matrix projectionMatrix,Matrix viewMatrix)
        {
 
            Game1.device.Clear(ClearOptions.Target|ClearOptions.DepthBuffer, Color.Black, 1.0f, 0);
            g.sky.Draw(viewMatrix, projectionMatrix);

            Game1.device.RenderState.AlphaBlendEnable = false;
            Game1.device.RenderState.DepthBufferEnable = true;
            Game1.device.RenderState.DepthBufferWriteEnable = true;
            Game1.device.RenderState.AlphaTestEnable = false;
            foreach (ClassCore core in g.targetlist)
            {
                core.Draw(projectionMatrix, viewMatrix, DrawType.Noraml);
            }
            foreach (ClassParts parts in g.objList)
            {
                parts.Draw(projectionMatrix, viewMatrix, DrawType.Noraml);
            }

            Game1.device.RenderState.DepthBufferWriteEnable = false;
            Game1.device.RenderState.AlphaBlendEnable = true;
            Game1.device.RenderState.AlphaTestEnable = true;

            Game1.device.RenderState.DepthBufferEnable = true;

            // With Add, each pixel becomes source × (1 − source color) + destination × destination
            // color.
            Game1.device.RenderState.BlendFunction = BlendFunction.Add;
            Game1.device.RenderState.AlphaSourceBlend = Blend.One;
            Game1.device.RenderState.AlphaDestinationBlend = Blend.One;
            Game1.device.RenderState.DestinationBlend = Blend.DestinationColor;
            Game1.device.RenderState.SourceBlend = Blend.InverseSourceColor;

            //半透明テクスチャー描画(やや暗い)
            foreach (ClassCore core in g.targetlist)
            {
                core.Draw(g.projectionMatrix, g.nowPlayer.viewMatrix, DrawType.Color);
            }
            foreach (ClassParts parts in g.objList)
            {
                parts.Draw(g.projectionMatrix, g.nowPlayer.viewMatrix, DrawType.Color);
            }

            //半透明テクスチャー描画(通常)
            Game1.device.RenderState.SourceBlend = Blend.SourceAlpha;
            // Source × alpha + destination × (1 − alpha).
            Game1.device.RenderState.DestinationBlend = Blend.InverseSourceAlpha;
            foreach (ClassCore core in g.targetlist)
            {
                core.Draw(g.projectionMatrix, g.nowPlayer.viewMatrix, DrawType.Alpha);
            }
            foreach (ClassParts parts in g.objList)
            {
                parts.Draw(g.projectionMatrix, g.nowPlayer.viewMatrix, DrawType.Alpha);
            }

            //半透明テクスチャー描画(加算)
            Game1.device.RenderState.SourceBlend = Blend.One;
            // Source and destination are summed, so these surfaces only brighten what lies behind
            // them.
            Game1.device.RenderState.DestinationBlend = Blend.One;
            foreach (ClassCore core in g.targetlist)
            {
                core.Draw(g.projectionMatrix, g.nowPlayer.viewMatrix, DrawType.Plus);
            }
            foreach (ClassParts parts in g.objList)
            {
                parts.Draw(g.projectionMatrix, g.nowPlayer.viewMatrix, DrawType.Plus);
            }

            //半透明テクスチャー描画(明)
            Game1.device.RenderState.SourceBlend = Blend.SourceColor;
            // Only targetlist cores get this last pass: their Noraml geometry is drawn again as
            // source × source color + destination × destination color.
            Game1.device.RenderState.DestinationBlend = Blend.DestinationColor;
            foreach (ClassCore core in g.targetlist)
            {
                core.Draw(g.projectionMatrix, g.nowPlayer.viewMatrix, DrawType.Noraml);
            }


            // Puts back the opaque depth and blend settings of the first pass.
            Game1.device.RenderState.AlphaBlendEnable = false;
            Game1.device.RenderState.DepthBufferEnable = true;
            Game1.device.RenderState.DepthBufferWriteEnable = true;
            Game1.device.RenderState.AlphaTestEnable = false;


            foreach (ClassParts parts in g.enemy)
            {
            }

            // SaveStateMode.None leaves the state set by this batch in place after End.
            g.spBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.Texture, SaveStateMode.None);
            g.spBatch.Draw(g.classMake.mousetexture, new Vector2(mouseX, mouseY), Color.White);

            ClassTool.DrawButton(g, true);
            g.spBatch.End();
        }

        /// <summary>
        /// Index 0 selects the next part and 1 the previous, both wrapping, while 2 toggles the
        /// cell under the cursor. Any other index, such as the 4 used in setup, only runs the final
        /// loop, which sets selectCore to the select-th entry of g.enemy. If g.enemy is empty,
        /// selectCore keeps its old value.
        /// </summary>
        private void ButtonNext(int index)
        {
            int count = 0;
            switch (index)
            {
                case 0:
                    {
                        // With 9 parts, select 8 wraps to 0 here, and below select 0 wraps to 8.
                        select++;
                        if (select > g.enemy.Count - 1)
                        {
                            select = 0;
                        }
                        break;
                    }
                case 1:
                    {
                        select--;
                        if (select < 0)
                        {
                            select = g.enemy.Count - 1;
                        }
                        break;
                    }
                case 2:
                    {
                        // Each cell is 0.4 units wide. Columns count down from 24 at the -WIDTH
                        // edge as X grows. Rows count up from 3 (after the title, width and
                        // height lines) at the -HEIGHT edge as Y grows.
                        // Example: 0.8 past -WIDTH is 2 cells, giving column 22. (int) truncates,
                        // so a quotient just under a whole number lands one cell short.
                        int x = 24 - (int)((g.space.position.X + Game1.WIDTH) / 0.4f);
                        int y = (int)((g.space.position.Y + Game1.HEIGHT) / 0.4f)+3;
                        if (y >= 0 && x >= 0)
                        {
                            // A space marks an empty cell, so a clone of the selected part is
                            // placed there and the cell takes LoadMap's character for that part
                            // (g.enemy order: tyuur, neko, minitank, miss, bunbun, houdai, tank, q,
                            // fuyou). Any other character counts as occupied, so the part at the
                            // cursor is removed.
                            if (((string)g.mapData[y]).Substring(x, 1) == " ")
                            {
                                // The clone sits at the cursor's X and Y with depth 0, the exact
                                // position the removal branch compares against, and goes to the
                                // front of g.objList.
                                ClassParts addParts = selectCore.Clone();
                                addParts.position = new Vector3(g.space.position.X, g.space.position.Y, 0);
                                g.objList.AddFirst(addParts);
                                // Row y is rebuilt with the selected part's character at column x
                                // and the rest of the row kept.
                                g.mapData[y] = ((string)g.mapData[y]).Substring(0, x) + "335721860".Substring(select, 1) + ((string)g.mapData[y]).Substring(x + 1);
                            }
                            else
                            {
                                // Removes only the first part at exactly the cursor position and
                                // then stops at once, since the list has just changed under the
                                // enumeration. The cell is cleared even when no part matches.
                                foreach (ClassParts parts in g.objList)
                                {
                                    if (parts.position == new Vector3(g.space.position.X, g.space.position.Y, 0))
                                    {
                                        g.objList.Remove(parts);
                                        break;
                                    }
                                }
                                g.mapData[y] = ((string)g.mapData[y]).Substring(0, x) + " " + ((string)g.mapData[y]).Substring(x + 1);
                            }
                        }
                        break;
                    }
            }

            foreach (ClassParts parts in g.enemy)
            {
                if (count == select)
                {
                    selectCore = parts;
                }
                count++;
            }
            
        }

        /// <summary>
        /// Setup runs once each time Game1.initFlag is raised and lowers it at once.
        /// ProcessKeyboard runs on every call.
        /// </summary>
        public void Update()
        {
            if (Game1.initFlag)
            {
                Game1.initFlag = false;
                select = 0;
                g.bloom.Visible = true;
                ClassTool.buttonTexture = g.classMake.customizeTexture;

                ClassTool.ClearButton();
                ClassTool.AddButton(384, 480, 128, 32, ButtonNext, 0, 0, 0);
                ClassTool.AddButton(512, 480, 128, 32, ButtonNext, 0, 32, 1);
                ClassTool.AddButton(672, 480, 128, 32, ButtonNext, 0, 64, 2);

                // Index 4 matches no case, so this only sets selectCore to the part at select 0.
                ButtonNext(4);
                g.targetlist.Clear();
                g.LoadMap("my.dat");

                // The marker is reused from ClassMake's wind part and set up to follow g.space
                // with no collision and no action.
                point = g.classMake.partsWind;
                point.core = g.space;
                point.g = g;
                point.size = 0.4f;
                point.hitFlag = false;
                point.action = null;
                g.objList.AddFirst(point);

                
                foreach (ClassParts parts in g.enemy)
                {
                    parts.CreateAnm(g, parts.model);
                    parts.g = g;
                    parts.core = g.space;
                    // Scales each part by the radius of its bounding sphere. Radius 0.2 gives 0.6
                    // + 0.1 × 5 = 1.1, radius 0.3 gives 0.6, and a radius of 0.42 or more gives 0
                    // or less.
                    parts.size = 0.6f + ((0.3f - parts.bs.Radius) * 5f);

                    // Starts at the origin; ProcessKeyboard then eases each part toward its slot
                    // beside the cursor.
                    parts.position = new Vector3(0, 0, 0);
                    parts.SetAction();
                    g.objList.AddFirst(parts);
                }
            }

              ProcessKeyboard();
        }

        /// <summary>
        /// Each frame it eases the palette toward the cursor and spins the selected part. It turns
        /// Enter or A, Left and Right into one ButtonNext call per press, steps the cursor with
        /// WASD, then reads the mouse.
        /// </summary>
        public void ProcessKeyboard()
        {
            int count = 0;
            float offset = (select) * 0.02f;
            foreach (ClassParts parts in g.enemy)
            {
                // Moves 1/10 of the remaining distance per frame toward an offset from the cursor.
                // offset starts at select × 0.02 and drops 0.02 per part, so the selected part
                // always gets the offset (-0.01, 0.21, -0.02). With select = 2, part 0 gets
                // (-0.17, 0.21, 0.02).
                parts.position += (new Vector3(-0.01f - (offset * 4) , 0.21f, -0.02f + offset) - (parts.position - g.space.position)) / 10;
                offset -= 0.02f;
                parts.rotation = Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationX(parts.rotX) * Matrix.CreateRotationY(parts.rotY) * Matrix.CreateRotationZ(parts.rotZ));

                // Only the selected part spins, 0.02 radians per frame about Z. Its quaternion is
                // built before this increment, so it shows the previous frame's angle.
                if (count == select)
                {
                    parts.rotZ += 0.02f;
                }
                count++;
            }
            GamePadState pad = GamePad.GetState(PlayerIndex.One);
            KeyboardState keys = Keyboard.GetState();
            // enterFlag blocks repeats until Enter and A are released.
            if ((keys.IsKeyDown(Keys.Enter) || pad.Buttons.A == ButtonState.Pressed) == false)
            {
                enterFlag = false;
            }
            else if (enterFlag == false)
            {
                ButtonNext(2);
                enterFlag = true;
            }

            // A held arrow key, D-pad or stick past -0.1 fires once, and fires again only after
            // all of them are released.
            if ((keys.IsKeyDown(Keys.Left) || pad.DPad.Left == ButtonState.Pressed || pad.ThumbSticks.Left.X < -0.1f) == false)
            {
                leftFlag = false;
            }
            else if (leftFlag == false)
            {
                ButtonNext(1);
                leftFlag = true;
            }

            // Written differently from Left, but with the same effect: one ButtonNext(0) per
            // press.
            if ((keys.IsKeyDown(Keys.Right) || pad.DPad.Right == ButtonState.Pressed || pad.ThumbSticks.Left.X > 0.1f))
            {
                if (rightFlag == false)
                {
                    ButtonNext(0);
                }
                rightFlag = true;
            }
            else
            {
                rightFlag = false;
            }


            if (keys.IsKeyDown(Keys.Space))
            {
            }

            // A held key steps once every fifth frame. After a step keyCount restarts at 0 and is
            // 1 by the end of that frame, so the test passes again five frames later. The checks
            // run in the order A, D, W, S and a step resets the counter, so with two keys held
            // only the earlier one moves.
            if (keys.IsKeyDown(Keys.A) && keyCount > 4)
            {
                // A raises X and D lowers it, each clamped 0.4 inside ±Game1.WIDTH. W lowers Y and
                // S raises it, clamped 0.4 inside ±Game1.HEIGHT. Steps of 0.4 match the cell width
                // used by ButtonNext.
                g.space.position.X += 0.4f;
                keyCount = 0;
                if (Game1.WIDTH - 0.4f < g.space.position.X)
                {
                    g.space.position.X = Game1.WIDTH - 0.4f;
                }
            }

            if (keys.IsKeyDown(Keys.D) && keyCount > 4)
            {
                g.space.position.X -= 0.4f;
                keyCount = 0;
                if (-Game1.WIDTH + 0.4f > g.space.position.X)
                {
                    g.space.position.X = -Game1.WIDTH + 0.4f;
                }
            }

          if (keys.IsKeyDown(Keys.W) && keyCount > 4)
            {
                g.space.position.Y -= 0.4f;
                keyCount = 0;
                if (-Game1.HEIGHT + 0.4f > g.space.position.Y)
                {
                    g.space.position.Y = -Game1.HEIGHT + 0.4f;
                }
            }

            if (keys.IsKeyDown(Keys.S) && keyCount > 4)
            {
                g.space.position.Y += 0.4f;
                keyCount = 0;
                if (Game1.HEIGHT - 0.4f < g.space.position.Y)
                {
                    g.space.position.Y = Game1.HEIGHT - 0.4f;
                }
            }
            keyCount++;

            // Z is forced to 0.01 every frame, and the marker copies the whole cursor position.
            g.space.position.Z = 0.01f;
            point.position = g.space.position;

                MouseState mouseState = Mouse.GetState();
                mouseX = (float)mouseState.X;
                mouseY = (float)mouseState.Y;
                if (mouseState.RightButton == ButtonState.Pressed)
                {

                }
                mouseRotX += mouseAddRotX;
                mouseRotY += mouseAddRotY;
                // The added rotation loses 1/50 of itself each frame, so 1.0 becomes 0.98 and then
                // 0.9604, while it still adds to mouseRotX and mouseRotY.
                mouseAddRotX -= mouseAddRotX / 50.0f;
                mouseAddRotY -= mouseAddRotY / 50.0f;
                mouseOldX = mouseX;
                mouseOldY = mouseY;

        }


    }
}
