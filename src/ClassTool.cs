/*
 * Static helpers for an XNA 3D game, plus a settings class that is saved as XML. ClassTool gives
 * random numbers and angle maths: wrapped angle differences, yaw and pitch between two points, and
 * turns clamped per step. It also moves points along a rotated axis, predicts where a target will
 * be so shots can lead it, tests line of sight by stepping a probe or by casting a ray, and
 * projects points to the screen. The static button list and selected button are shared by
 * AddButton, ClearButton and DrawButton, so buttons must be added before DrawButton runs each
 * frame. InitialData reads and writes user.xml through the asynchronous storage selector and keeps
 * stotageFlag true while that work is pending.
 */
using System;
using Microsoft.Xna.Framework;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace XNAseries2
{
    class ClassTool
    {
        public const float pi = 3.1415926535f;
        public const float wPi = (2.0f * 3.1415926535f);
        /// <summary>
        /// Button that was pressed on an earlier frame; DrawButton checks it so a held press fires
        /// the delegate only once.
        /// </summary>
        static ButtonData selectButton = null;
        //ボタンの作成時に登録しておく
        static ArrayList buttonList = new ArrayList();
        /// <summary>
        /// One shared generator; both Rnd overloads draw from it.
        /// </summary>
        static Random random = new Random();
        /// <summary>
        /// Sprite sheet for buttons; each button's frames sit side by side, starting at its (tx,
        /// ty).
        /// </summary>
        public static Texture2D buttonTexture;

        public static void Draw(Game1 g)
        {
        }

        /// <summary>
        /// Returns 0 to r-1; r = 0 returns 0, and a negative r makes Random.Next throw.
        /// </summary>
        public static int Rnd(int r)
        {
            return random.Next(r);
        }

        /// <summary>
        /// Returns a value in [0, r).
        /// </summary>
        public static float Rnd(float r)
        {
            return (float)random.NextDouble() * r;
        }

        /// <summary>
        /// Builds a basis whose forward axis is the normalized camera direction, with right = dir ×
        /// Up and up = right × dir, then returns its inverse. A direction parallel to Vector3.Up
        /// gives a zero Right vector, and a zero direction normalizes to NaN.
        /// </summary>
        public static Matrix LockAtMdl(
        Vector3 cameraDir)
        {
            cameraDir.Normalize();
            Vector3 up = Vector3.Up;
            Matrix world = Matrix.Identity; //カメラ方向→オブジェクト方向のマトリックス
            world.Right = Vector3.Cross(cameraDir, up);
            world.Up = Vector3.Cross(world.Right, cameraDir);
            world.Forward = cameraDir;

            return Matrix.Invert(world);
        }

        /// <summary>
        /// mdl.Tag must hold a float[] with at least one element, or the cast or the index throws.
        /// X and Y are both taken from element 0 scaled by size, and Z stays 0.
        /// </summary>
        public static Vector3 GetBox(Model mdl,float size)
        {
            Vector3 pos = new Vector3();
            float[] posL = (float[])mdl.Tag;
            pos.X =posL[0] * size;
            pos.Y = posL[0] * size;
            return pos;

        }
        //２つの角度の差を求める
        public static float Sabun(float r, float al)
        {
            float a;
            a = al - r;
            for (; a < (-pi); a = a + (2 * pi)) ;
            for (; a > pi; a = a - (2f * pi)) ;
            return a;
        }




        //物体を移動させるメソッド回転させて移動
        public static void UpdatePosition(ref Vector3 position, Quaternion rotationquat, float speed)
        {
            Vector3 moveVector = new Vector3(0.0f, 1.0f, 0);//移動用のベクトルを作成

            //回転させる
            moveVector = Vector3.Transform(moveVector, Matrix.CreateFromQuaternion(rotationquat));
            // Rotation keeps the length, so this normalize only matters when the quaternion is not
            // unit length.
            moveVector.Normalize();

            position = position + moveVector * speed;//ベクトルを使用して移動
	
        }

        /// <summary>
        /// Gives a random offset centred on zero on each axis. For example, x1 = 4 gives X in [-2,
        /// 2).
        /// </summary>
        public static Vector3 VectorPlus(float x1, float y1, float z1)
        {
            return new Vector3(Rnd(x1) - x1 / 2, Rnd(y1) - y1 / 2, Rnd(z1) - z1 / 2);
        }
        /// <summary>
        /// Returns aim angles (pitch, 0, yaw) from `from` toward a predicted target position.
        /// </summary>
        public static Vector3 FCS(ClassCore core, ClassCore taget,float speed,float trun,Vector3 from)
        {
            Vector3 pos = from;
            UpdatePosition(ref pos, core.body.rotation, 0.2f);
            LookAt(from, pos);

            Vector3 tagetpos=taget.position;
            // The lead time is distance / shot speed. With l = 10 and speed = 0.2, that is 50
            // steps, so a target with spacemoveadd 0.1 is aimed 5 units ahead.
            float l = PositionLength(tagetpos - core.position);
            // A zero speed would divide by zero, so it is replaced by 0.2.
            if(speed==0)speed=0.2f;
            UpdatePosition(ref tagetpos,taget.body.rotation,taget.spacemoveadd*l/speed);
            // A rotation of +π/2 about Z turns the target's forward axis sideways, so this adds
            // its strafe motion over the same lead time.
            UpdatePosition(ref tagetpos,taget.body.rotation*Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationZ(ClassTool.pi/2)),taget.sidemoveadd*l/speed);

            // When the shooter is the space object, the predicted point is checked against walls.
            // The target body is moved there for a moment, CheckWallHit adjusts it, the result is
            // read back, and the body is put back where it was.
            if (core == core.g.space)
            {
            Vector3 t=taget.body.position;
            taget.body.position = tagetpos;
            taget.body.CheckWallHit();
            tagetpos=taget.body.position;
            if (taget.body.CheckHit(Type.Wall) != null)
            {
                tagetpos = taget.body.position;
            }
            // Restores the real position so that the prediction never moves the actual target.
            taget.body.position = t;	
            }
            return LookAt(from, tagetpos);
        }

        /// <summary>
        /// Returns the predicted position itself rather than angles. It uses a fixed shot speed of
        /// 0.02 measured from `position`, so at distance 1 the target's motion is scaled by 50.
        /// </summary>
        public static Vector3 FCS(Vector3 position, ClassCore taget)
        {
            float speed=0.02f;
            Vector3 tagetpos=taget.position;
            float l = PositionLength(tagetpos - position);
            UpdatePosition(ref tagetpos,taget.body.rotation,taget.spacemoveadd*l/speed);
            UpdatePosition(ref tagetpos,taget.body.rotation*Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationZ(ClassTool.pi/2)),taget.sidemoveadd*l/speed);
            return tagetpos;
        }

        public static int ViewCheck(Vector3 position, Vector3 taget, out Vector3 hit,ClassCore my)
        {
            // Forwards with flag = false.
            return ViewCheck(position, taget, out hit, my, false);
        }


        //視線:taget方向にposition位置から弾を飛ばしてでぶつからなければtaget、ぶつかったらぶつかった場所、ぶつからなければ遠すぎる場所
        public static int ViewCheck(Vector3 position, Vector3 taget, out Vector3 hit,ClassCore my,bool flag)
        {
            ClassParts test = new ClassParts();
            hit = taget;
            Vector3 d;
            // The probe gets its own core that copies my.amy, so it carries the shooter's side
            // without being the shooter.
            ClassCore core = new ClassCore(my.g);
            core.amy = my.amy;
            test.g = my.g;
            test.actionFlag =  Action.Shot;
            test.addPosition = taget - position;
            float lt = test.addPosition.Length();
            test.addPosition.Normalize();
            test.core = core;
            d=test.addPosition;
            test.position = position;
            test.lighting = 1;
            test.alpha = 0.5f;
            test.drawType = DrawType.Alpha;
            test.hitFlag = false;
            test.Model = my.g.classMake.kyumodel;

            // Each pass makes 25 coarse steps of 0.10 and then 100 fine steps of 0.02, and
            // position carries over between them. A pass covers up to 4.5 units, so three passes
            // reach 13.5 units. Example: an open target 3 units away gives coarse 2.5, then fine
            // step 26 reaches 3.02, so the method returns 2.
            for (int j = 0; j < 3; j++)
            {
                test.addPosition = d * 0.10f;
                test.bs.Radius = 0.05f;//ボックスサイズ
                test.size = test.bs.Radius;//ビジュアルサイズ


                //まずは雑に見る
                for (int i = 0; i < 25; i++)
                {


                    test.position = test.position + test.addPosition;
                    // Walls, sky and shields all block the line of sight.
                    ClassParts t = test.CheckHit(Type.Wall | Type.Sky | Type.Shield, true);
                    if (t != null)
                    {
                        // Steps back one coarse step so the fine search starts just before the
                        // obstacle.
                        test.position = test.position - test.addPosition;
                        break;
                    }

                    Vector3 v = test.position - position;
                    if (lt < v.Length())
                    {
                        // After the coarse loop overruns, the first fine step is also past the
                        // target, so the fine loop returns 2.
                        hit = taget;
                        break;
                    }
                }

                //続いて細かく見る
                test.addPosition = d * 0.02f;
                test.bs.Radius = 0.01f;//ボックスサイズ
                test.size = test.bs.Radius;//ビジュアルサイズ

                for (int i = 0; i < 100; i++)
                {

                    test.position = test.position + test.addPosition;
                    ClassParts t = test.CheckHit(Type.Wall | Type.Sky | Type.Shield, true);
                    if (t != null)
                    {
                        hit = test.position;
                        return 1;
                    }

                    Vector3 v = test.position - position;
                    if (lt < v.Length())
                    {
                        hit = taget;
                        return 2;
                    }
                }


            }


            hit = taget;
            return 0;
        }

        /// <summary>
        /// 視線チェック２（壁のみを探知します）
        /// </summary>
        public static int ViewCheck2(Vector3 position, Vector3 taget, out Vector3 hit, ClassCore my, bool flag)
        {
            // Casts one ray instead of stepping a probe. It keeps the nearest hit closer than the
            // target, first against the ground plane and then against wall boxes.
            Ray ray = new Ray(position,Vector3.Normalize(taget-position));
            float l=PositionLength(taget-position);

            hit = Vector3.Zero;
            float? f;
            // A normal of +Z with D = 0 is the plane z = 0.
            Plane pl = new Plane(new Vector3(0.0f,0.0f,1.0f),0.0f);
            f=ray.Intersects(pl);

            // An intersection counts only when it lies before the target along the ray.
            if (f != null && l > f)
            {
                l = (float)f;
                hit = Vector3.Normalize(taget - position) * l + position;
            }

            foreach (ClassParts c in my.g.objList)
            {
                // Only objects whose hb value casts to 0 are tested.
                if ((int)c.hb == 0)
                {

                if (c.hitFlag == false) continue;

                 // Skips any object whose type has a flag other than Wall, so mixed types such as
                 // Wall|Shield are ignored.
                 if ((c.type & Type.Wall) != c.type) continue;

                f = ray.Intersects(c.box);
                // Keeps the nearest intersection along the ray.
                if (f != null && l > f)
                {
                    l = (float)f;
                    hit = Vector3.Normalize(taget - position) * (float)f + position;
                }

                }
            }
            // Returns 1 if any intersection was kept; otherwise hit stays Vector3.Zero.
            if (hit != Vector3.Zero) return 1;

            return 0;
        }




        public static bool IsInFrontOfCamera(Vector3 point, Matrix projectionMatrix, Matrix viewMatrix)
        {
            // 行列を掛ける。
            Vector4 transformedPoint = Vector4.Transform(new Vector4(point.X, point.Y, point.Z, 1), viewMatrix * projectionMatrix);
            // 本来はZ/Wが0より大きいかどうかで調べる
            // が、カメラの位置付近に球があると、
            // カメラの前にあるにも関わらず球を描いてしまう。
            // そこで、ちょっと値をいじっている。
            return transformedPoint.Z > transformedPoint.W - 0.01f;
        }


        /// <summary>
        /// The result holds pitch in X and yaw in Z, with Y always 0. Both come from GetArrow, so a
        /// level target gives pitch π and a target 45° above gives 3π/4.
        /// </summary>
        public static Vector3 LookAt(Vector3 from, Vector3 to)
        {
            float yaw, pitch;
            // The last argument is the horizontal distance, √(dx² + dy²).
            pitch = GetArrow(0, 0, to.Z - from.Z, (float)Math.Pow(Math.Pow(to.X - from.X, 2) + Math.Pow(to.Y - from.Y, 2), 0.5));
            yaw = GetArrow(from.X, from.Y, to.X, to.Y);
            return new Vector3(pitch, 0, yaw);
        }
        /// <summary>
        /// Turns org toward the direction from `from` to `to` by at most trun on yaw (Z) and pitch
        /// (X). Example: org.Z = 0.1, target yaw 6.2 and trun 0.05 give Sabun ≈ -0.183, which is
        /// clamped to -0.05, so Z becomes 0.05. The result is not wrapped again.
        /// </summary>
        public static Vector3 Homing(Vector3 org, Vector3 from, Vector3 to, float trun)
        {
            Vector3 t = LookAt(from, to);
            float s = Sabun(org.Z, t.Z);
            if (s < -trun) s = -trun;
            if (s > trun) s = trun;
            t.Z = org.Z + s;

            s = Sabun(org.X, t.X);
            if (s < -trun) s = -trun;
            if (s > trun) s = trun;
            t.X = org.X + s;

            return t;
        }
        /// <summary>
        /// Call this before rebuilding a screen's buttons so the old selection cannot suppress the
        /// first click.
        /// </summary>
        public static void ClearButton()
        {
            buttonList.Clear();
            selectButton = null;
        }


        //ボタンを作成
        public static void AddButton(float x, float y, float width, float height, delegateButton button, int tx, int ty, int index)
        {
            ButtonData buttonData = new ButtonData();
            buttonData.index = index;
            buttonData.x = x;
            buttonData.y = y;
            buttonData.width = width;
            buttonData.height = height;
            buttonData.button = button;
            buttonData.tx = tx;
            buttonData.ty = ty;

            if (index == 0) buttonData.push = true;
            buttonList.Add(buttonData);
        }
        //ボタンを表示（前もって作成しておく）
        public static void DrawButton(Game1 g,bool mouseFlag)
        {
            KeyboardState key = Keyboard.GetState();
            MouseState state = Mouse.GetState();
            int x = state.X;
            int y = state.Y;
            // When the mouse is off, a fixed point is used in place of the cursor.
            if (!mouseFlag)
            {
                x = 0;
                y = 600;
            }
            Rectangle r;
            int frame;
            // A delegate that clears or adds buttons changes buttonList during the foreach. The
            // enumerator's InvalidOperationException then ends drawing for this frame.
            try
            {
                foreach (ButtonData button in buttonList)
                {
                    frame = 0;
                    r = new Rectangle((int)(button.x * Game1.reWidth), (int)(button.y * Game1.reHeight),
            (int)(button.width * Game1.reWidth), (int)(button.height * Game1.reHeight));

                    if (r.Contains(x, y))
                    {
                        frame = 1;
                        if (state.LeftButton == ButtonState.Pressed)
                        {
                            foreach (ButtonData b in buttonList)
                            {
                                // All buttons that share the same delegate are unpushed, so they
                                // act as one radio group.
                                if (b.button == button.button) b.push = false;
                            }
                            button.push = true;
                            frame = 2;
                            // The delegate fires only on the first frame of a press on this
                            // button; holding the button does not repeat it.
                            if (selectButton != button)
                            {
                                button.button(button.index);
                            }
                            selectButton = button;
                        }
                        else
                        {
                            if (selectButton == button)
                            {
                                // Releasing while over the button clears the selection, so the
                                // next press fires again.
                                selectButton = null;
                            }
                        }
                    }


                    g.spBatch.Draw(buttonTexture, new Rectangle((int)(button.x * Game1.reWidth), (int)(button.y * Game1.reHeight),
            (int)(button.width * Game1.reWidth), (int)(button.height * Game1.reHeight)), new Rectangle((int)button.tx + (int)button.width * frame, (int)button.ty, (int)button.width, (int)button.height), Color.White);




                }
            }
            catch (InvalidOperationException)
            {
            }

        }

        // 画面上の表示位置を取得する
        public static Vector3 GetDisp(Vector3 position, Matrix projectionMatrix, Matrix viewMatrix)
        {
            Vector3 disp;
            disp = new Vector3();

            // 見えないときは0,0 とする。
            if (IsInFrontOfCamera(position,projectionMatrix,viewMatrix) == false)
            {
                disp.X = 0;
                disp.Y = 0;
                return disp;
            }

            // 行列を掛ける。
            Vector4 transformedPoint = Vector4.Transform(position, viewMatrix * projectionMatrix);

            // 変換した値が0ならダミー値を代入
            if (transformedPoint.W == 0) { transformedPoint.W = 0.000001f; }
            // 画面の座標に変換する。
            Vector3 viewportPoint =
                new Vector3((transformedPoint.X / transformedPoint.W),
                            (transformedPoint.Y / transformedPoint.W),
                            (transformedPoint.Z / transformedPoint.W));
            // 画面の座標からビューポートの座標に変換する。
            disp.X = (int)(Math.Round(viewportPoint.X * (Game1.preferredWindowWidth / 2)) + Game1.preferredWindowWidth / 2);
            // Y is flipped because clip space points up. Example: NDC (0.5, 0.5) with width 800
            // and dispHeight 600 gives X = 200 + 400 = 600 and Y = -150 + 300 = 150.
            disp.Y = (int)(Math.Round(-viewportPoint.Y * (Game1.dispHeight / 2)) + Game1.dispHeight / 2);
            return disp;
        }


        //点と線分の関係
        public static float GetB(float ax, float ay, float bx, float by, float px, float py)
        {
            float abx = bx - ax;
            float aby = by - ay;

            /*求める法線ベクトルを(n_x, n_y)(単位ベクトル)とした時
	        (-n_y,n_x)はn_xを90度回転したベクトル
	        (n_y, -n_x)はn_xを-90度回転したベクトル
	        の2通りが答えとして上げられます*/


            float temp = abx;
            abx = -aby;
            aby = temp;
            //abxとabyをtempを使って入れ替える

	        // ここまでで「Aを通りMに垂直な直線が通る点のベクトル」が求まりました
            //求めたa、bベクトルとapから内積を求める
            float apx = px - ax;
	        float apy = py - ay;
            return abx*apx+aby*apy;
        }

        /// <summary>
        /// Returns atan(dx / (y1 - y2)), plus π when y2 &gt; y1. From the origin, a point toward -Y
        /// gives 0, toward +X about π/2, and toward +Y gives π. The range is (-π/2, 3π/2).
        /// </summary>
        public static float GetArrow(float x1,float y1,float x2,float y2)
        {
            double width,height;
            bool flag = false;
            width=x2-x1;
            height=y1-y2;
            if (height < 0) flag = true;
            // A zero denominator is replaced by a tiny value, so a point straight along X gives
            // about ±π/2 instead of dividing by zero.
            if(height==0)height=0.00001;
            float yaw = (float)Math.Atan(width / height);
            if(flag)yaw+=pi;

            return yaw;
	}
        //vec3関係
        public static float PositionLength(Vector3 position)
        {
            return position.Length();
        }

        public static float GetLong(float x1,float y1,float x2,float y2)
        {
            return (float)(Math.Sqrt(Math.Pow(x1-x2,2)+Math.Pow(y1-y2,2)));
        }

        #region Effect Replacement

        /// <summary>
        /// Loads the model and gives each mesh part its own clone of replacementEffect. The clone
        /// receives the part's texture as "BasicTexture" and the given texture as "EnvironmentMap".
        /// Every part's current effect must be a BasicPaletteEffect or the cast throws, and the
        /// replacement must declare both parameters.
        /// </summary>
        public static Model ChangeEffectUsedByModelAnm( string asset, Effect replacementEffect ,ContentManager content, Texture2D texture )
        {
            Model model = content.Load<Model>( asset );

            Dictionary<Effect, Effect> effectMapping = new Dictionary<Effect,Effect>();

            foreach ( ModelMesh mesh in model.Meshes )
            {
                foreach ( ModelMeshPart part in mesh.MeshParts )
                {
                    Xclna.Xna.Animation.BasicPaletteEffect effect = (Xclna.Xna.Animation.BasicPaletteEffect)part.Effect;
                
                   
                    Effect newEffect = replacementEffect.Clone(replacementEffect.GraphicsDevice);
                    
                    newEffect.Parameters["BasicTexture"].SetValue(effect.Texture);
                    newEffect.Parameters["EnvironmentMap"].SetValue(texture);
                    part.Effect = newEffect;
                }


            }

            return model;
        }



        /// <summary>
        /// Loads a model without initializing
        /// </summary>
        public static Model ChangeEffectUsedByModel( string asset, Effect replacementEffect
            , ContentManager content)
        {

            Model model = content.Load<Model>( asset );
            
            return model;
        }
        #endregion
    }





    /// <summary>
    /// XmlSerializer writes the public instance fields to user.xml in the "ShiningBlood" container.
    /// Static fields are not written, and the serializer needs the parameterless constructor.
    /// </summary>
    public class InitialData
    {
        public bool automaticCompensation;
        public string rightFile;
        public string netName;
        public string userId;
        public bool screenMode;
        public bool sound;
        public float mouseSpeed;
        public int ore;
        public int version;
        public int stage;
        public int winLost;
        public bool helpNet;
        public bool vs;
        public bool voiceOff;
        public bool senddata;
        public int[] secondary;
        public int[] option;
        public bool[] setlist;
        public bool automaticShield;
        public bool reverse;
        public bool[] useFrame;
        /// <summary>
        /// Static, so it is shared by all instances and not saved. It stays true while a load or
        /// save is pending, so callers can poll it.
        /// </summary>
        public static bool stotageFlag=false;

        private static string filePath;
        /// <summary>
        /// Kept from loading so that SaveInitialData can write without showing the selector again.
        /// </summary>
        StorageDevice storageDevice;
        /// <summary>
        /// Sizes the arrays so that loading can CopyTo into secondary and option.
        /// </summary>
        public InitialData()
        {
            secondary = new int[9];
            option = new int[9];
            setlist = new bool[20];
            useFrame = new bool[9];
        }

        /// <summary>
        /// Shows the selector asynchronously, and GetStorageDeviceRead finishes the load. If the
        /// selector cannot be shown, the flag is cleared at once and the fields keep their values.
        /// </summary>
        public void LoadInitialData()
        {
            stotageFlag = true;
            try
            {
                Guide.BeginShowStorageDeviceSelector(GetStorageDeviceRead, null);
            }
            catch (System.Exception)
            {
                stotageFlag = false;
            }
        }

        /// <summary>
        /// Completion callback of the storage selector; it may run off the game thread, so
        /// stotageFlag stays true until the read or the defaults are finished, or the read has
        /// failed. A missing or disconnected device leaves every field unchanged.
        /// </summary>
        public void GetStorageDeviceRead(IAsyncResult result)
        {
            try
            {
                storageDevice = Guide.EndShowStorageDeviceSelector(result);

                if ((storageDevice != null) && storageDevice.IsConnected)
                {
                    using (StorageContainer container = storageDevice.OpenContainer("ShiningBlood"))
                    {
                        filePath = System.IO.Path.Combine(container.Path, "user.xml");

                        if (System.IO.File.Exists(filePath))
                        {
                            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(InitialData));
                            // The reader is closed even when Deserialize throws; stotageFlag is then
                            // cleared by the finally below.
                            InitialData readData;
                            using (System.IO.TextReader textReader = new System.IO.StreamReader(filePath))
                                readData = (InitialData)serializer.Deserialize(textReader);
                           
                            this.automaticCompensation = readData.automaticCompensation;
                            this.rightFile = readData.rightFile;
                            this.netName = readData.netName;
                            this.userId = readData.userId;
                            this.screenMode = readData.screenMode;
                            this.sound = readData.sound;
                            this.mouseSpeed = readData.mouseSpeed;
                            this.ore = readData.ore;
                            this.winLost = readData.winLost;
                            this.helpNet = readData.helpNet;
                            this.senddata = readData.senddata;
                            // These arrays are copied into the existing nine slots, so a longer
                            // stored array makes CopyTo throw. setlist and useFrame below are
                            // replaced by reference and take the file's length.
                            readData.secondary.CopyTo(this.secondary, 0);
                            readData.option.CopyTo(this.option, 0);

                            this.setlist = readData.setlist;
                            this.vs = readData.vs;
                            this.stage = readData.stage;
                            this.automaticShield = readData.automaticShield;

                            this.reverse = readData.reverse;

                            this.useFrame = readData.useFrame;

                            this.version = readData.version;

                            if (this.version == 0)
                            {
                                if (Game1.culture == 0)
                                {
                                    this.voiceOff = false;
                                }
                                else
                                {
                                    this.voiceOff = true;
                                }
                            }
                            else
                            {
                                this.voiceOff = readData.voiceOff;
                            }

                            // A file from version 0 takes the culture-based default once; it is
                            // saved as version 1 from then on.
                            this.version = 1;
                        }
                        else
                        {
                            // With no file, defaults are set and version 0 is kept, so voiceOff
                            // follows the culture.
                            this.automaticCompensation = true;
                            this.netName = "";
                            this.userId = "";
                            this.screenMode = true;
                            this.sound = true;
                            this.mouseSpeed = 50;
                            this.stage = 0;
                            this.ore = 0;
                            this.version = 0;

                            if (Game1.culture == 0)
                            {
                                this.voiceOff = false;
                            }
                            else
                            {
                                this.voiceOff = true;
                            }
                            this.winLost = 0;
                            this.secondary = new int[9];
                            this.option = new int[9];
                            this.setlist = new bool[20];
                            this.useFrame = new bool[9];

                            this.senddata = false;
                            this.vs = false;
                            this.automaticShield = true;
                            this.reverse = false;
                        }
                    }

                }
            }
            finally
            {
                stotageFlag = false;
            }
        }

        /// <summary>
        /// Writes this instance, not the argument, to user.xml. Without a connected device it opens
        /// the selector and GetStorageDevice saves later; stotageFlag then stays true until that
        /// callback runs, or is cleared here if the selector could not be shown.
        /// </summary>
        public void SaveInitialData(InitialData initialdata)
        {
            stotageFlag = true;
            if (storageDevice != null && storageDevice.IsConnected)
            {

                // Uses the same container and file name as loading.
                using (StorageContainer container = storageDevice.OpenContainer("ShiningBlood"))
                {
                    // Get the path of the save game
                    filePath = System.IO.Path.Combine(container.Path, "user.xml");

                    // Open the file, creating it if necessary
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(InitialData));
                    // Serializes the whole instance, including storage-free fields only;
                    // storageDevice is private and is not written.
                    System.IO.TextWriter textWriter = new System.IO.StreamWriter(filePath);
                    serializer.Serialize(textWriter, this);
                    textWriter.Close();
                }
                stotageFlag = false;

            }
            else
            {
                try
                {
                    Guide.BeginShowStorageDeviceSelector(GetStorageDevice, null);
                }
                catch (System.Exception)
                {
                    stotageFlag = false;
                }
            }
        }

        /// <summary>
        /// Writes this instance to the device chosen in the selector. The device is not stored in
        /// storageDevice, so the next save shows the selector again. The flag is cleared whether or
        /// not anything was written.
        /// </summary>
        public void GetStorageDevice(IAsyncResult result)
        {

            StorageDevice device = Guide.EndShowStorageDeviceSelector(result);

            if ((device != null) && device.IsConnected)
            {

                using (StorageContainer container = device.OpenContainer("ShiningBlood"))
                {
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(InitialData));
                    string savePath = System.IO.Path.Combine(container.Path, "user.xml");
                    System.IO.TextWriter textWriter = new System.IO.StreamWriter(savePath);
                    serializer.Serialize(textWriter, this);
                    textWriter.Close();
                }

            }
            stotageFlag = false;
        }

    }
}
