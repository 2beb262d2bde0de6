using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace XNAseries2
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        public BloomComponent bloom;
        int bloomSettingsIndex = 3;
        public SpriteBatch spBatch;
        public const float pi = 3.1415927f;
        public const float FieldOfView = pi / 180 * 100;
        public const float NearPlane = 0.01f;
        public const float FarPlane = 1000.0f;
        public const int CenterMessageX = 544;
        public const int CenterMessageY = 448;
        public const int MaxPlayer = 2;
        public const float listenerScale = 385.0f;//ポジション微調整用。マジックナンバー。
        public const int windowWidth = 1024;
        public const int windowHeight = 768;

        public static bool vsFlag = true;
        public static bool initFlag = true;
        public static int preferredWindowWidth = windowWidth;
        public static int preferredWindowHeight = windowHeight;
        public static int dispHeight = preferredWindowHeight;
        public static float reWidth = 1;
        public static float reHeight = 1;
        
        #region XNA stuff

        public TextureCache TextureCache;
        public static GraphicsDeviceManager graphics;
        public static ContentManager content;
        public static GraphicsDevice device;
        public ClassCore enetarget;
        public Sky sky;
        Effect effect2;
        public Matrix projectionMatrix;
        public float hiritu;
        public ClassCore space;
        public PlayerData[] pd = new PlayerData[MaxPlayer];
        public int hideKeyCount;
        public static int culture;
        public PlayerData nowPlayer;
        public int tecInfo;
        public ClassCore cheese;
        public float pitchCount;
        public int combo;
        public int ThreadCount;
        public int comboCount;

        public ClassMake classMake;
        public ClassMap classMap;
        public AudioEngine audioEngine;
        public WaveBank waveBank;
        public SoundBank soundBank;

        public ParticleSystem explosionParticles;
        public ParticleSystem explosionSmokeParticles;
        public ParticleSystem projectileTrailParticles;
        public ParticleSystem projectileTrailParticles2;
        public ParticleSystem projectileTrailParticles3;
        public ParticleSystem smokePlumeParticles;
        public ParticleSystem fireParticles;
        public ParticleSystem gaoParticles;
        public ParticleSystem rayParticles;
        public ParticleSystem blackParticles;
        public ParticleSystem guruParticles;
        public ParticleSystem eatParticles;

        public ClassCore[] team = new ClassCore[7];
        int[] bit = new int[] { 0, 10, 1, 3, 2, 5, 1, 3, 2, 5 };
        public LinkedList<ClassCore> targetlist = new LinkedList<ClassCore>();
        public LinkedList<ClassCore> removeTarget = new LinkedList<ClassCore>();
        public LinkedList<ClassParts> objList = new LinkedList<ClassParts>();
        public LinkedList<ClassParts> removeStock = new LinkedList<ClassParts>();
        public LinkedList<ClassParts> dedStock = new LinkedList<ClassParts>();
        public ArrayList player = new ArrayList();
        public ArrayList enemy = new ArrayList();

        public Font Font = new Font();
        public InitialData id = new InitialData();

        public static bool webFlag;
        public static bool mapFlag;
        public static bool menuFlag;
        public AudioListener listener = new AudioListener();
        public int fieldChange;
        public static Menu menu = Menu.Start;

        public int centerMessage;
        public int centerMessageCount;
        public int CommonCount;
        public int getOre;
        public int warpCount;

        public int ec;
        public int field;
        public int lastField;

        public Vector3[] startPositon = new Vector3[2];
        public static float WIDTH;
        public static float HEIGHT;
        static float cameraX = 0;
        static float cameraZ = 0;

        public float sinCount;
        public int staminaLostCount;

        public string stageTitle;

        public int damegeCount;
        public float damegeRot;
        public Texture2D openTexture;
        public Texture2D infoTexture, lockontexture, ladertexture, menuTexture, optionItemTexture, worpTexture, destTexture, tecTexture;
        public GamePadState currentState;
        public int eattedCount;
        public float mouseX;
        public float mouseY;
        public ClassCore dammy;

        public int stage;
        public int enemyCount;
        public int stageTime;
        public int stressX;
        public int stressY;
        public int stressCount;
        public int refCount;
        public GameTime gameTime;
        public int nextStageTime;
        public int faintCount;

        public bool otonaFlag;
        public bool newFlag;
        public static bool senddata;

        public bool tec1;
        public bool tec2;
        public bool tec3;
        public bool tec4;

        public float windowCount;
        int windowMode;
        public int keyLockCount;
        int timelimit;
        public bool windowFlag;

        ClassMenu classMenu;
        ClassStart classStart;
        public ClassOption classOption;

        public bool leftButtonFlag;
        public bool debugFlag;
        public bool escapeFlag;
        public bool hudFlag;
        bool hudKeyFlag;
        public bool slowFlag;
        public int slowCount;
        public int voiceCount;
        public int voiceType;
        public ArrayList mapData = new ArrayList();
        public bool mouseLockFlag;
        bool screenFlag;

        public Effect postprocessEffect;
        RenderTarget2D sceneRenderTarget;
        RenderTarget2D normalDepthRenderTarget;

        #endregion

        int infoMsgCount;
        string[] infoMsg = new string[]{
        "MOUSE LEFT : SHOT",
        "MOUSE LEFT LONG : HOMING",
        "MOUSE RIGHT : SHIELD",
        "SPACE : JUMP",
        "WHEEL : BOOST"};

        public LinkedList<string> strCol = new LinkedList<string>();
        int messageCount;

        Vector3 addvector;

        public static int Width
        {
            get { return graphics.GraphicsDevice.Viewport.Width; }
        }

        public static int Height
        {
            get { return graphics.GraphicsDevice.Viewport.Height; }
        }

        Viewport topViewport, bottomViewport, defaultViewport;

        public string message
        {
            set
            {
                if (strCol.Count == 0 || strCol.First.Value != value)
                {
                    strCol.AddFirst(value);
                    messageCount = 250;
                    if (strCol.Count > 3)
                    {
                        strCol.RemoveLast();
                    }
                }
            }
        }

        public Thread RunningThread;
        bool threadEnd = true;

        public Game1()
        {
            try
            {
                graphics = new GraphicsDeviceManager(this);
                content = new ContentManager(Services);
#if true
                graphics.MinimumPixelShaderProfile = ShaderProfile.PS_2_0;

                SetUpXNADevice();

                bloom = new BloomComponent(this);

                explosionParticles = new ExplosionParticleSystem(this, content);
                explosionSmokeParticles = new ExplosionSmokeParticleSystem(this, content);
                projectileTrailParticles = new ProjectileTrailParticleSystem(this, content);
                projectileTrailParticles2 = new ProjectileTrailParticleSystem2(this, content);
                projectileTrailParticles3 = new ProjectileTrailParticleSystem3(this, content);
                blackParticles = new BlackParticleSystem(this, content);
                smokePlumeParticles = new SmokePlumeParticleSystem(this, content);
                fireParticles = new FireParticleSystem(this, content);
                gaoParticles = new GaoParticleSystem(this, content);
                rayParticles = new RayParticleSystem(this, content);
                guruParticles = new GuruParticleSystem(this, content);
                eatParticles = new EatParticleSystem(this, content);

                smokePlumeParticles.DrawOrder = 100;
                explosionSmokeParticles.DrawOrder = 100;
                projectileTrailParticles.DrawOrder = 100;
                projectileTrailParticles2.DrawOrder = 100;
                projectileTrailParticles3.DrawOrder = 100;
                blackParticles.DrawOrder = 100;
                explosionParticles.DrawOrder = 100;
                fireParticles.DrawOrder = 100;
                gaoParticles.DrawOrder = 100;
                rayParticles.DrawOrder = 100;
                
                Components.Add(explosionParticles);
                Components.Add(explosionSmokeParticles);
                Components.Add(projectileTrailParticles);
                Components.Add(projectileTrailParticles2);
                Components.Add(projectileTrailParticles3);
                Components.Add(blackParticles);
                Components.Add(smokePlumeParticles);
                Components.Add(fireParticles);
                Components.Add(gaoParticles);
                Components.Add(rayParticles);
                Components.Add(guruParticles);
                Components.Add(eatParticles);

                Components.Add(bloom);

                bloom.Settings = BloomSettings.PresetSettings[bloomSettingsIndex];
                bloom.Visible = false;
#endif
                pd[0] = new PlayerData();
                pd[1] = new PlayerData();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Sets the device properties for our preferred graphics setup.
        /// </summary>
        void SetUpXNADevice()
        {
            try
            {
                graphics.PreferredBackBufferWidth = preferredWindowWidth;
                graphics.PreferredBackBufferHeight = preferredWindowHeight;
                graphics.SynchronizeWithVerticalRetrace = true;
                graphics.ApplyChanges();
                Window.Title = "シャイニング\u3000ブラッド shining blood";
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        void SetToReference(object sender, PreparingDeviceSettingsEventArgs e)
        {
            e.GraphicsDeviceInformation.DeviceType = DeviceType.Reference;
            e.GraphicsDeviceInformation.PresentationParameters.MultiSampleType = MultiSampleType.None;
        }

        void LoadEffect()
        {
            effect2 = content.Load<Effect>("OurHLSLfile");
            effect2.Parameters["xMaxDepth"].SetValue(60);

            hiritu = (float)Window.ClientBounds.Width / Window.ClientBounds.Height;

            projectionMatrix = Matrix.CreatePerspectiveFieldOfView(
                MathHelper.ToRadians(45.0f),
                hiritu, NearPlane, 500.0f);
        }

        protected override void LoadContent()
        {
            
            base.LoadContent();
            
            if (System.Globalization.CultureInfo.CurrentCulture.LCID != 1041)
            {
                culture = 1;
            }

            // Create a new SpriteBatch, which can be used to draw textures.
            device = graphics.GraphicsDevice;
            spBatch = new SpriteBatch(graphics.GraphicsDevice);

            this.TextureCache = new TextureCache(this);
            this.Font.Init(this);
            
            defaultViewport = graphics.GraphicsDevice.Viewport;

            topViewport = graphics.GraphicsDevice.Viewport;
            bottomViewport = graphics.GraphicsDevice.Viewport;

            topViewport.Height = topViewport.Height / 2;
            bottomViewport.Y = topViewport.Height + 1;
            bottomViewport.Height = bottomViewport.Height / 2 - 1;

#if true
            LoadEffect();
#endif
            lockontexture = content.Load<Texture2D>("image/lockon");
            ladertexture = content.Load<Texture2D>("image/lader");
            optionItemTexture = content.Load<Texture2D>("image/optionitem");
            worpTexture = content.Load<Texture2D>("image/worp");
            destTexture = content.Load<Texture2D>("image/dest");
            tecTexture = content.Load<Texture2D>("image/tec");
            menuTexture = content.Load<Texture2D>("image/menu");
            openTexture = content.Load<Texture2D>("image/open");

            classMenu = new ClassMenu(this, content);
            classStart = new ClassStart(this, content);
            classOption = new ClassOption(this, content);
            classMap = new ClassMap(this, content);

            PresentationParameters pp = graphics.GraphicsDevice.PresentationParameters;
            sceneRenderTarget = new RenderTarget2D(
                graphics.GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, 1,
                                     pp.BackBufferFormat, pp.MultiSampleType,
                                     pp.MultiSampleQuality);
            normalDepthRenderTarget = new RenderTarget2D(
                graphics.GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, 1,
                                     pp.BackBufferFormat, pp.MultiSampleType,
                                     pp.MultiSampleQuality);
        }

        public void LoadModels()
        {
            try
            {
                WIDTH = 3.011f;
                HEIGHT = 2.776f;
                WIDTH = 20.0f;
                HEIGHT = WIDTH;

                dammy = new ClassCore(this);

                team[0] = new ClassCore(this);
                team[0].Duende0(classMake.partsList);
                team[0].body.position = new Vector3(1, 1, 0.06f);
                team[0].amy = Amy.Blue;

                team[1] = new ClassCore(this);
                team[1].Duende1(classMake.partsList);
                team[1].body.position = new Vector3(WIDTH - classMake.partsTray.boxSize.X * classMake.partsTray.size, 0, 0.23f);
                team[1].amy = Amy.Blue;

                team[2] = new ClassCore(this);
                team[2].Duende2(classMake.partsList);
                team[2].body.position = new Vector3(WIDTH - classMake.partsTray.boxSize.X * classMake.partsTray.size, 0, 0.23f);
                team[2].amy = Amy.Blue;

                team[3] = new ClassCore(this);
                team[3].Duende3(classMake.partsList);
                team[3].body.position = new Vector3(WIDTH - classMake.partsTray.boxSize.X * classMake.partsTray.size, 0, 0.23f);
                team[3].amy = Amy.Blue;

                cheese = new ClassCore(this);
                cheese.Cheese(classMake.partsList);
                cheese.amy = Amy.Blue;
                team[4] = cheese;

                //漁船
                team[5] = new ClassCore(this);
                team[5].Ship2(classMake.partsList);
                team[5].amy = Amy.Blue;

                team[6] = new ClassCore(this);
                team[6].Glutathione(classMake.partsList);
                team[6].amy = Amy.Blue;

                space = team[0];

                pd[0].core = space;
                pd[0].controllingPlayer = PlayerIndex.Two;
                pd[0].mouseInput = true;
                pd[1].mouseInput = false;

            }
            catch (Exception e)
            {
                throw e;
            }

        }

        public void SaveMap(string filename)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(filename);
            foreach (string str in mapData)
            {
                sw.WriteLine(str);
            }
            sw.Close();
        }

        public void LoadMap(string filename)
        {
            string str;
            float x = 0;
            float y = 0;
            int warpStartCount = 0;
            ClassCore core;
            ClassParts parts;
            int i, j, k, l;

            if (!System.IO.File.Exists(filename))
            {
                return;
            }

            foreach (ClassCore co in team)
            {
                co.amy = Amy.Blue;
            }

            //STG以外
            #region
            removeTarget.Clear();
            foreach (ClassCore cor in targetlist)
            {
                if (cor.amy == Amy.Red)
                {
                    removeTarget.AddLast(cor);
                }
            }

            foreach (ClassCore core2 in removeTarget)
            {
                foreach (ClassParts part in core2.list)
                {
                    part.LostParts();
                }
                core2.list.Clear();

                targetlist.Remove(core2);
                core2.Remove();
            }

            removeStock.Clear();
            foreach (ClassCore core3 in targetlist)
            {
                foreach (ClassParts part in core3.list)
                {
                    if (part.delFlag)
                    {
                        removeStock.AddLast(part);
                    }
                }
                foreach (ClassParts part in removeStock)
                {
                    part.LostParts();
                    core3.list.Remove(part);
                }
            }
            #endregion

            dedStock.Clear();
            if (field == 0)
            {
                lastField = 0;
                targetlist.Clear();
                player.Clear();
            }
            messageCount = 0;
            comboCount = 0;

            foreach (PlayerData spacePd in pd)
            {
                spacePd.Init();
            }

            dedStock.Clear();
            removeStock.Clear();
            objList.Clear();

            System.IO.StreamReader sr = new System.IO.StreamReader(filename);
            stageTitle = sr.ReadLine();
            mapData.Clear();
            mapData.Add(stageTitle);

            str = sr.ReadLine();
            WIDTH = HEIGHT = float.Parse(str) / 2;
            mapData.Add(str);

            str = sr.ReadLine();
            HEIGHT = float.Parse(str) / 2;
            mapData.Add(str);

            faintCount = 0;

            //ゲームフィールド
            parts = classMake.partsGimen;
            parts.position = new Vector3(0, 0, 0);
            parts.size = 1;
            parts.sizeX = WIDTH / 3;
            parts.sizeY = HEIGHT / 3;
            parts.boxSize = new Vector3(0.5f, 0.5f, -parts.boxSize.Z * parts.size);
            parts.shadowFlag = false;
            parts.actionFlag = Action.None;
            parts.g = this;
            parts.SetAction();
            objList.AddFirst(parts);

            //隕石
            enemyCount = 0;
            if (field == 0)
            {
                for (i = 0; i < 15; i++)
                {
                    parts = classMake.partsSpeed.Clone();
                    parts.position = new Vector3(WIDTH, HEIGHT + 0, CenterMessageY);
                    parts.rotZ = ClassTool.Rnd(pi * 2);
                    parts.rotation = Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationZ(parts.rotZ));
                    parts.g = this;
                    parts.actionFlag = Action.None;
                    parts.action = parts.SpeedRay;
                    objList.AddFirst(parts);
                }
            }

            //テレビ
            parts = classMake.partsTv;
            parts.actionFlag = Action.Tv;
            parts.visible = false;
            parts.g = this;
            parts.SetAction();
            parts.hitFlag = false;
            objList.AddFirst(parts);
            
            //以下、mapデータ解析
            while ((str = sr.ReadLine()) != null)
            {
                mapData.Add(str);

                x = 0;

                for (i = 0; i < str.Length; i++)//横
                {
                    parts = null;
                    core = null;
                    
                    switch (str.Substring(i, 1))
                    {        
                        case "*":
                            break;
                        

                        case "C":
                            k = ClassTool.Rnd(5) + 1;
                            //ブロック
                            for (j = 0; j < k; j++)
                            {
                                parts = classMake.partsCube.Clone();
                                parts.shadowFlag = true;
                                parts.refPower = 10;
                                parts.bs.Radius = 10;
                                parts.actionFlag = Action.None;
                                parts.action = parts.Phenomenon;
                                parts.action += parts.FiledIn;
                                parts.position = new Vector3(x - WIDTH, y - HEIGHT, j * 1.5f);
                                parts.g = this;
                                objList.AddFirst(parts);
                            }
                            parts = null;
                            break;

                        case "B":
                            //ブル
                            parts = classMake.partsBil.Clone();
                            parts.actionFlag = Action.None;
                            break;

                        case "T":
                            //マツ
                            parts = classMake.partsTree.Clone();
                            parts.position = new Vector3(x - WIDTH, y - HEIGHT, 0);
                            parts.rotZ = ClassTool.Rnd(pi * 2);
                            parts.rotation = Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationZ(parts.rotZ));
                            parts.boxSize = new Vector3(0.2f, 0.2f, 0);
                            parts.actionFlag = Action.None;
                            parts.action = parts.Tree;
                            break;

                        case "L":
                            //塀
                            parts = classMake.partsWall1.Clone();
                            parts.actionFlag = Action.None;
                            parts.SetAction();
                            parts.position = new Vector3(x - WIDTH, y - HEIGHT, 4);
                            parts.action = parts.Wall;
                            parts.g = this;
                            parts.hitFlag = false;
                            break;
                        case "W":
                            //しぼみマツ
                            parts = classMake.partsBreakTree.Clone();
                            parts.position = new Vector3(x - WIDTH, y - HEIGHT, 0);
                            parts.rotZ = ClassTool.Rnd(pi * 2);
                            parts.rotation = Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationZ(parts.rotZ));
                            parts.boxSize = new Vector3(0.2f, 0.2f, 0);

                            parts.actionFlag = Action.None;

                            parts.action = parts.BraekTree;
                            break;

                        case "F":
                            //発光マツ
                            parts = classMake.partsFlashTree.Clone();
                            parts.position = new Vector3(x - WIDTH, y - HEIGHT, 0);
                            parts.rotZ = ClassTool.Rnd(pi * 2);
                            parts.rotation = Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationZ(parts.rotZ));
                            parts.boxSize = new Vector3(0.2f, 0.2f, 0);

                            parts.actionFlag = Action.None;

                            parts.action = parts.FlashTree;
                            break;
                        case "P":
                            //石版
                            parts = classMake.partsPole.Clone();
                            parts.actionFlag = Action.None;
                            break;
                        case "X":
                            //木箱
                            parts = classMake.partsBox.Clone();
                            parts.actionFlag = Action.None;
                            break;

                        case "G":
                            //ゲート
                            lastField++;
                            parts = classMake.partsTray.Clone();
                            parts.actionFlag = Action.None;
                            parts.action = parts.Gate;

                            break;
                        case "I":

                            //椅子
                            parts = classMake.partsChair.Clone();
                            parts.position = new Vector3(x - WIDTH, y - HEIGHT, 0.2f);
                            parts.actionFlag = Action.None;
                            parts.action = parts.Updown;

                            break;
                        case "U":
                            //昇降台
                            parts = classMake.partsUpDown.Clone();
                            parts.position = new Vector3(x - WIDTH, y - HEIGHT, 0.2f);
                            parts.actionFlag = Action.None;
                            parts.action = parts.Updown;

                            break;
                        case "S":
                            //スライド台
                            parts = classMake.partsUpDown.Clone();
                            parts.position = new Vector3(x - WIDTH, y - HEIGHT, ClassTool.Rnd(0.4f));
                            parts.actionFlag = Action.None;
                            parts.action = parts.Slide;

                            break;
                        case "V":

                            //壊れるテレビ
                            parts = classMake.partsTv.Clone();

                            parts.actionFlag = Action.None;
                            parts.visible = true;

                            parts.action = parts.BraekWall;
                            parts.hitFlag = true;


                            break;

                        case "A":
                            //テーブル
                            parts = classMake.partsTable.Clone();
                            parts.shadowFlag = false;
                            parts.position = new Vector3(x - WIDTH, y - HEIGHT, 0.4f);
                            parts.actionFlag = Action.None;

                            break;
                        case "R":
                            //ラック
                            parts = classMake.partsRack.Clone();

                            parts.actionFlag = Action.None;

                            break;
                        case "0":
                            //プレイヤー
                            core = new ClassCore(this);
                            core.Fuyou(classMake.partsList);

                            break;
                        case "1":
                            //ホーダイ
                            core = new ClassCore(this);
                            core.Houdai(classMake.partsList);


                            break;
                        case "2":
                            //レッドウイング

                            core = new ClassCore(this);
                            core.Bunbun(classMake.partsList);


                            break;

                        case "3":
                            //親亀

                            parts = classMake.partsBoss.Clone();
                            parts.actionFlag = Action.None;
                            parts.action = parts.Boss;
                            parts.visible = false;

                            parts.position = new Vector3(x - WIDTH, y - HEIGHT, 2);
                            enemyCount++;

                            break;
                        case "4":
                            //射手

                            parts = classMake.partsZako.Clone();
                            parts.actionFlag = Action.None;
                            parts.action = parts.SoldierLoad;
                            parts.count = warpStartCount;
                            parts.visible = false;
                            enemyCount += 2;
                            warpStartCount -= 500;
                            break;

                        case "5":
                            //AttackDrone

                            core = new ClassCore(this);
                            core.MiniTank(classMake.partsList);

                            break;
                        case "6":
                            //Q回収

                            parts = classMake.partsZako.Clone();
                            parts.actionFlag = Action.None;
                            parts.action = parts.QLoad;
                            parts.count = warpStartCount;
                            parts.visible = false;
                            enemyCount += 5;
                            warpStartCount -= 500;
                            break;

                        case "7":
                            //子機

                            core = new ClassCore(this);
                            if (stage != 5 && stage != 1)
                            {
                                core.Houdai2(classMake.partsList);
                            }
                            else
                            {
                                core.MissPod(classMake.partsList);
                            }


                            break;

                        case "8":
                            //砲塔
                            core = new ClassCore(this);
                            core.Tank(classMake.partsList);

                            break;
                        case "9":
                            //歩兵
                            parts = classMake.partsZako.Clone();
                            parts.actionFlag = Action.None;
                            parts.action = parts.Zako;
                            parts.count = warpStartCount;
                            parts.visible = false;
                            enemyCount++;
                            warpStartCount -= 600;
                            break;

                        case "+":
                            switch (field)
                            {
                                case 0:
                                case 1:
                                    startPositon[0] = new Vector3(x - WIDTH, y - HEIGHT, 0);

                                    break;
                                default:
                                    break;
                            }

                            break;
                        case "/":
                            switch (field)
                            {
                                case 0:
                                case 1:
                                    startPositon[1] = new Vector3(x - WIDTH, y - HEIGHT, 0);

                                    break;
                                default:
                                    break;
                            }
                            break;

                    }
                    if (core != null)
                    {
                        if (core.amy != Amy.Blue)
                        {
                            enemyCount++;
                        }
                        core.body.position = new Vector3(x - WIDTH, y - HEIGHT, 0);
                        core.Reset();
                        targetlist.AddFirst(core);
                    }
                    if (parts != null)
                    {
                        parts.g = this;
                        if (parts.position == Vector3.Zero)
                        {
                            parts.position = new Vector3(x - WIDTH, y - HEIGHT, parts.boxSize.Z * parts.size);
                        }
                        if (parts.actionFlag != Action.None)
                        {
                            parts.SetAction();
                        }
                        objList.AddFirst(parts);
                    }
                    x += 0.2f;
                }
                y += 0.2f;
            }
            sr.Close();
            if (field == 0)
            {
                space = team[0];
            }

            int startIndex = 0;
            foreach (ClassCore playerCore in player)
            {
                playerCore.setPosition = startPositon[startIndex];
                playerCore.body.position = playerCore.setPosition;
                playerCore.position = playerCore.setPosition;
                playerCore.body.rotX = 0;
                playerCore.body.rotY = 0;
                playerCore.body.rotZ = ClassTool.GetArrow(0, 0, playerCore.body.position.X, playerCore.body.position.Y);

                playerCore.spaceRotX = 0;
                playerCore.spaceRotY = 0;
                playerCore.spaceRotZ = playerCore.body.rotZ;
                startIndex++;
            }

        }

        public void ButtonCommand(int index)
        {
            switch (index)
            {
                case 0:
                    foreach (ClassCore core in team)
                    {
                        core.command = Command.Wait;
                        core.goPosition = core.position;
                        core.thinkStatus = ThinkStatus.Wait;
                    }
                    break;
                case 1:
                    foreach (ClassCore core in team)
                    {
                        core.command = Command.Meet;
                        core.goPosition = space.position;
                        core.thinkStatus = ThinkStatus.Meet;
                    }
                    cheese.command = Command.Meet;
                    cheese.goPosition = space.position;
                    cheese.thinkStatus = ThinkStatus.Meet;
                    break;

                case 2:
                    foreach (ClassCore core in team)
                    {
                        core.command = Command.Free;
                        core.thinkStatus = ThinkStatus.Scan;
                    }
                    break;
            }

        }

        public void ButtonView(int index)
        {
            nowPlayer.cameraView = index;

            float fv = 45;
            space.body.visible = true;
            switch (index)
            {
                case 0:
                    fv = 60;
                    break;
                case 1:
                    break;
                case 2:
                    fv = 20;
                    space.body.visible = false;
                    break;
            }
            projectionMatrix = Matrix.CreatePerspectiveFieldOfView(
                        MathHelper.ToRadians(fv),
                        hiritu, NearPlane, 500.0f);

        }

        public void ButtonTeam(int index)
        {
            if (vsFlag)
            {
                return;
            }
            nowPlayer.vibrationCount = 1;
            space.body.visible = true;
            if (space != player[index])
            {
                SoundVoice("v_change");
            }

            space = player[index] as ClassCore;
            nowPlayer.core = space;
            space.weapon.SetAnm(Attack.Run);
            ButtonView(nowPlayer.cameraView);

            if (space.life == (space.option == 2 ? space.maxLife + 200 : space.maxLife))
            {
                message = "CHANGE " + space.name + " -SYSTEM ALL GREEN-";
            }
            else if (space.life <= 0)
            {
                message = "CHANGE " + space.name + " -SYSTEM DOWN-";
                SetStress(CenterMessageX, CenterMessageY);
            }
            else
            {
                message = "CHANGE " + space.name;
            }
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            if (mapFlag)
            {
                SaveMap("my.dat");
            }
            content.Unload();

        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            this.gameTime = gameTime;

            ThreadProcess();
            ProcessKeyboard();

            switch (menu)
            {
                case Menu.Menu:
                    classMenu.ProcessKeyboard();
                    break;
                case Menu.Start:
                    classStart.ProcessKeyboard();
                    break;
                case Menu.Make:
                    classMake.Update();
                    break;
                case Menu.Map:
                    classMap.Update();
                    break;
                case Menu.Option:
                    classOption.ProcessKeyboard();
                    break;
                case Menu.Main:
                    Update();
                    break;
            }

            base.Update(gameTime);
            return;
        }

        protected void Update()
        {
            float sec = 0;
            int i, j, k;
            MouseState currentMouseState;
            foreach (ClassCore playerCore in player)
            {
                if (double.IsNaN(playerCore.position.X))
                {
                    sec = 0;
                }
            }

            dispHeight = preferredWindowHeight;
            if (vsFlag)
            {
                dispHeight /= 2;
            }


            #region Menu.Main two
            if (initFlag)
            {
                initFlag = false;

                ClassTool.buttonTexture = menuTexture;
                ClassTool.ClearButton();
                ClassTool.AddButton(320, 192, 128, 32,
                    new delegateButton(ButtonView), 0, 192, 0);
                ClassTool.AddButton(448, 192, 128, 32,
                new delegateButton(ButtonView), 0, 224, 1);
                ClassTool.AddButton(576, 192, 128, 32,
                new delegateButton(ButtonView), 0, 256, 2);

                ClassTool.AddButton(320, 320, 128, 32,
                    new delegateButton(ButtonCommand), 0, 384, 0);
                ClassTool.AddButton(448, 320, 128, 32,
                new delegateButton(ButtonCommand), 0, 416, 1);
                ClassTool.AddButton(576, 320, 128, 32,
                new delegateButton(ButtonCommand), 0, 448, 2);

                for (i = 0; i < player.Count; i++)
                {
                    j = 0;
                    foreach (ClassCore core2 in team)
                    {
                        if (core2 == player[i])
                        {
                            break;
                        }
                        j++;
                    }
                    ClassTool.AddButton(320 + 128 * i, 256, 128, 32,
                        new delegateButton(ButtonTeam), 0, 288 + j * 32, i);
                }
                foreach (ClassCore core in player)
                {
                    core.spaceRotX = 0;
                    core.spaceRotY = 0;
                }

                if (!vsFlag)
                {
                    Mouse.SetPosition(preferredWindowWidth / 2, dispHeight / 2);
                }
                else
                {
                    Mouse.SetPosition(preferredWindowWidth / 2, dispHeight / 4);
                }

            }
            #endregion

            if (!this.IsActive)
            {
                StopVibration();
                return;
            }

            #region !MouseLockFlag
            if (windowFlag)
            {
                currentMouseState = Mouse.GetState();
                if (currentMouseState.LeftButton == ButtonState.Pressed || currentState.Buttons.A == ButtonState.Pressed || currentState.Buttons.Start == ButtonState.Pressed)
                {
                    if (!leftButtonFlag && windowCount > 50)
                    {
                        this.Sound("chaim");
                        windowFlag = false;
                        keyLockCount = 0;
                        if (webFlag)
                        {
                            if (windowMode == 2 || windowMode == 4)
                            {
                                foreach (ClassCore co in team)
                                {
                                    co.amy = Amy.Blue;
                                }
                                menu = Menu.Make;
                                stage = 0;
                                initFlag = true;
                                field = 0;
                                UpdateStage(0);
                            }
                            if (windowMode == 3)
                            {
                                stage = 0;
                                initFlag = true;
                                field = 0;
                                menu = Menu.Menu;
                            }
                            initFlag = true;
                        }
                        windowMode = 0;
                    }
                }
                else
                {
                    leftButtonFlag = false;
                }

                this.StopVibration();
                if (!vsFlag)
                {
                    Mouse.SetPosition(preferredWindowWidth / 2, dispHeight / 2);
                }
                windowCount += 2;
                return;
            }
            #endregion

            #region !water
            if (tecInfo > 0)
            {
                currentMouseState = Mouse.GetState();
                if (currentMouseState.LeftButton == ButtonState.Pressed || currentState.Buttons.A == ButtonState.Pressed || currentState.Buttons.Start == ButtonState.Pressed)
                {
                    if (!leftButtonFlag && windowCount > 60)
                    {
                        this.Sound("chaim");
                        tecInfo = 0;
                    }
                }
                else
                {
                    leftButtonFlag = false;
                }

                this.StopVibration();
                Mouse.SetPosition(preferredWindowWidth / 2, dispHeight / 2);
                windowCount += 2;
                return;
            }
            #endregion


            #region Update

            centerMessageCount--;
            fieldChange--;
            if (slowFlag)
            {
                slowCount++;
                if (slowCount < 3)
                {
                    return;
                }
                slowCount = 0;
                slowFlag = false;
            }

            nowPlayer = pd[0];
            space = pd[0].core;
            if (space == null)
            {
                return;
            }
            UpdateCamera();

            #region "inputbox"
            nowPlayer.Input(space, this);
            #endregion

            if (vsFlag)
            {
                ClassCore spaceBuff = space;

                space = pd[1].core;
                currentState = GamePad.GetState(pd[1].controllingPlayer);
                nowPlayer = pd[1];

                UpdateCamera();

                #region "2Pの操作"

                nowPlayer.Input(space, this);
                #endregion

                space = spaceBuff;
            }


            #region targetlist
            removeTarget.Clear();
            try
            {
                foreach (ClassCore cor in targetlist)
                {
                    if (!cor.remove)
                    {
                        cor.Update();
                    }
                }
            }
            catch (InvalidOperationException)
            {
                ;
            }

            foreach (ClassCore cor in targetlist)
            {
                if (cor.remove)
                {
                    removeTarget.AddLast(cor);
                }
            }

            foreach (ClassCore core2 in removeTarget)
            {
                foreach (ClassParts part in core2.list)
                {
                    part.LostParts();
                }
                core2.list.Clear();

                targetlist.Remove(core2);
            }
            #endregion

            #region objList
            removeStock.Clear();
            try
            {
                foreach (ClassParts part in objList)
                {
                    if (!part.remove)
                    {
                        part.Update();
                    }
                }
            }
            catch (InvalidOperationException)
            {
                ;
            }

            foreach (ClassParts part in objList)
            {
                if (part.remove)
                {
                    removeStock.AddLast(part);
                }
            }

            foreach (ClassParts part in removeStock)
            {
                part.LostParts();
                objList.Remove(part);
            }
            #endregion

            {
                Vector3 lp = new Vector3(0, 0, 0);

                UpdatePosition(ref lp, space.rotation, 0.1f);
                lp = Vector3.Transform(lp, Matrix.CreateRotationX(-pi / 2));
                lp.Normalize();

                listener.Up = Vector3.Up;
                listener.Position =
                    Vector3.Transform(
                        space.body.position,
                        Matrix.CreateRotationX(pi / 2)) * listenerScale;
            }

            UpdateStage(sec);
            if (voiceCount == 0)
            {
                switch (voiceType)
                {
                    case 0:
                        break;
                    case 1:
                        SoundVoice("v_count1_2");
                        break;
                    case 2:
                        SoundVoice("v_count2");
                        break;
                    case 3:
                        SoundVoice("v_count3");
                        break;
                }
            }
            warpCount--;
            voiceCount--;
            CommonCount++;
            comboCount--;
            refCount--;
            timelimit--;
            staminaLostCount++;
            #endregion

        }

        public void UpdateCameraMake()
        {
            space.rotation = Quaternion.Identity;

            Vector3 cameraPosition = new Vector3(0, -0.02f, 0);
            cameraPosition = Vector3.Transform(cameraPosition, Matrix.CreateFromQuaternion(space.rotation));
            cameraPosition = Vector3.Transform(cameraPosition, Matrix.CreateTranslation(new Vector3(0, 0, 0)));
            Vector3 cameraUpVector = new Vector3(0, 0, NearPlane);
            cameraUpVector = Vector3.Transform(cameraUpVector, Matrix.CreateFromQuaternion(space.rotation));

            nowPlayer.viewMatrix = Matrix.CreateLookAt(
                cameraPosition,
                new Vector3(),
                cameraUpVector);

            projectionMatrix = Matrix.CreatePerspectiveFieldOfView(
                45 / 360f * 2 * pi,
                hiritu, NearPlane, 500.0f);
        }

        void UpdateCamera()
        {
            Vector3 cameraPosition, cameraUpVector;
            switch (menu)
            {
                case Menu.Map:

                    space.rotation = Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationX(pi / 3));

                    cameraPosition = new Vector3(0.02f, 0, 0.02f);
                    cameraPosition = Vector3.Transform(cameraPosition, Matrix.CreateFromQuaternion(space.rotation));
                    cameraPosition = Vector3.Transform(cameraPosition, Matrix.CreateTranslation(space.position));

                    cameraUpVector = new Vector3(0, 0.001f, 0.001f);
                    cameraUpVector = Vector3.Transform(cameraUpVector, Matrix.CreateFromQuaternion(space.rotation));

                    nowPlayer.viewMatrix = Matrix.CreateLookAt(
                        space.position + new Vector3(0, -0.1f, 4),
                        space.position + new Vector3(0, 0.1f, -4),
                        cameraUpVector);

                    projectionMatrix = Matrix.CreatePerspectiveFieldOfView(
                        45 / 360f * 2 * pi,
                        (float)Window.ClientBounds.Width / Window.ClientBounds.Height, NearPlane, 500.0f);

                    break;

                case Menu.Make:
                case Menu.Menu:
                case Menu.Option:
                case Menu.Start:
                    break;
                case Menu.Main:
                    cameraZ = 0.04f;
                    switch (nowPlayer.cameraView)
                    {
                        case 0:
                            cameraPosition = new Vector3(cameraX, -nowPlayer.cameraSpan, NearPlane);
                            cameraPosition = Vector3.Transform(cameraPosition, Matrix.CreateFromQuaternion(space.rotation));
                            cameraPosition = Vector3.Transform(cameraPosition, Matrix.CreateTranslation(nowPlayer.chaseCampos));

                            nowPlayer.chaseCampos += (space.position - nowPlayer.chaseCampos) / 7;

                            if (space.attack == Attack.Dive || (space.attack == Attack.Faint && space.faintCount < 100))
                            {
                                nowPlayer.chaseCampos += new Vector3(
                                    ClassTool.Rnd(0.002f) - 0.001f,
                                    ClassTool.Rnd(0.002f) - 0.001f,
                                    ClassTool.Rnd(0.002f) - 0.001f);
                            }

                            cameraUpVector = new Vector3(0, 0, NearPlane);
                            cameraUpVector = Vector3.Transform(cameraUpVector, Matrix.CreateFromQuaternion(space.rotation));
                            break;
                        default:
                            cameraX = 0;
                            cameraPosition = new Vector3(cameraX, -0.1f, 0.001f);
                            cameraPosition = Vector3.Transform(cameraPosition, Matrix.CreateFromQuaternion(space.rotation));
                            cameraPosition = Vector3.Transform(cameraPosition, Matrix.CreateTranslation(space.position));

                            nowPlayer.chaseCampos = space.position;

                            cameraUpVector = new Vector3(0, 0, NearPlane);
                            cameraUpVector = Vector3.Transform(cameraUpVector, Matrix.CreateFromQuaternion(space.rotation));
                            break;
                        case 2:
                            cameraPosition = new Vector3(0, -0.1f, NearPlane);
                            cameraPosition = Vector3.Transform(cameraPosition, Matrix.CreateFromQuaternion(space.rotation));
                            cameraPosition = Vector3.Transform(cameraPosition, Matrix.CreateTranslation(space.position));

                            nowPlayer.chaseCampos = space.position;

                            cameraUpVector = new Vector3(0, 0, NearPlane);
                            cameraUpVector = Vector3.Transform(cameraUpVector, Matrix.CreateFromQuaternion(space.rotation));
                            break;

                    }
                    if (cameraPosition.Z < 0.003f)
                    {
                        cameraZ -= (cameraPosition.Z - 0.003f);
                        cameraPosition.Z = 0.003f;
                    }
                    nowPlayer.viewMatrix = Matrix.CreateLookAt(
                        cameraPosition,
                        nowPlayer.chaseCampos + Vector3.Transform(new Vector3(cameraX, 0, cameraZ), Matrix.CreateFromQuaternion(space.rotation)),
                        cameraUpVector);
                    break;
            }
        }

        private void ProcessKeyboard()
        {
            currentState = GamePad.GetState(pd[0].controllingPlayer);

            KeyboardState keyboardState = Keyboard.GetState();
            if (keyboardState.IsKeyDown(Keys.Escape) || currentState.Buttons.Back == ButtonState.Pressed)
            {
                if (!escapeFlag)
                {
                    if (menu == Menu.Menu)
                    {
                        classMenu.subMenuFlag = false;
                    }
                    else
                    {
                        foreach (ClassCore core2 in team)
                        {
                            core2.amy = Amy.Blue;
                        }
                        ClassMenu.AButtonFlag = true;
                        menu = Menu.Menu;
                        bloom.Visible = false;
                        nextStageTime = 0;

                        if (!webFlag)
                        {
                            id.stage = stage;
                        }
                        classMake.partsTv.SoundStop();

                        initFlag = true;

                        if (!id.senddata)
                        {
                            senddata = true;
                            id.senddata = true;
                        }
                        graphics.GraphicsDevice.Viewport = defaultViewport;
                    }
                }
                escapeFlag = true;
            }
            else
            {
                escapeFlag = false;
            }

            #region キーボード

            if (currentState.Buttons.Start == ButtonState.Pressed && menu == Menu.Main)
            {
                if (!windowFlag)
                {
                    stageTitle = "";

                    SetWindow("image/infoxbox");
                }
                leftButtonFlag = true;
            }

            if (keyboardState.IsKeyDown(Keys.F1))
            {
                debugFlag = true;
            }

            if (keyboardState.IsKeyDown(Keys.F2))
            {
                if (!hudKeyFlag)
                {
                    bloomSettingsIndex = (bloomSettingsIndex + 1) % BloomSettings.PresetSettings.Length;

                    bloom.Settings = BloomSettings.PresetSettings[bloomSettingsIndex];

                    bloom.Visible = true;

                    hudFlag = !hudFlag;
                }
                hudKeyFlag = true;
            }
            else
            {
                hudKeyFlag = false;
            }

            if (keyboardState.IsKeyDown(Keys.F3) && fieldChange <= 0)
            {
                fieldChange = 50;
                field++;
                this.LoadMap("data/map" + stage + "_" + field + ".dat");
            }

            if (keyboardState.IsKeyDown(Keys.F4) || currentState.Buttons.Start == ButtonState.Pressed)
            {
                hideKeyCount++;
            }
            else
            {
                hideKeyCount = 0;
            }

            if (hideKeyCount > 100 && stageTime > 29)
            {
                nextStageTime = 0;
            }


            if (keyboardState.IsKeyDown(Keys.F7))
            {
                foreach (ClassCore tt in targetlist)
                {
                    if (tt.amy == Amy.Red)
                    {
                        tt.Remove();
                    }
                }
                faintCount = enemyCount - 1;
            }
            if (keyboardState.IsKeyDown(Keys.RightAlt))
            {
                if (!screenFlag)
                {
                    ToggleFullScreen();
                }
                screenFlag = true;

            }
            else
            {
                screenFlag = false;
            }
            #endregion
        }

        public void StopVibration()
        {
            foreach (PlayerData hiya in pd)
            {
                GamePad.SetVibration(hiya.controllingPlayer, 0, 0);
            }
        }



        public void SetWindow(string name)
        {
            StopVibration();
            windowFlag = true;
            windowCount = 0;
            leftButtonFlag = true;
            infoTexture = content.Load<Texture2D>(name);
        }

        public void UpdatePosition(ref Vector3 position, Quaternion rotationquat, float speed)
        {
            addvector = Vector3.Transform(Vector3.Up, Matrix.CreateFromQuaternion(rotationquat));
            addvector.Normalize();
            position = position + addvector * speed;
        }

        public object CheckCollision(ref Vector3 position, float radius)
        {
            return null;
        }

        private void SetHome()
        {
            CommonCount = 0;
            timelimit = 36000 + stage * 60 * 30;
            ec = 0;
            getOre = 0;

            windowMode = 1;
            field = 0;
            if (webFlag)
            {
                LoadMap("data/ene.dat");
            }
            else
            {
                sky = content.Load<Sky>("Content/sky" + stage);
                LoadMap("data/map" + stage + "_0.dat");
            }
        }

        public void UpdateStage(float speed)
        {
            bool flag = false;
            if (stageTime >= nextStageTime && !windowFlag)
            {
                stage++;
                stageTime = 0;
                eattedCount = 0;
                faintCount = 0;
                nextStageTime = 1000000;
                classMake.partsTv.SoundStop();
                switch (stage)
                {
                    case 1:
                    case 2:
                        id.useFrame[1] = true;
                        SetHome();
                        initFlag = true;
                        menu = Menu.Make;
                        break;
                    case 3:
                    case 4:
                        id.useFrame[2] = true;
                        SetHome();
                        initFlag = true;
                        menu = Menu.Make;
                        break;
                    case 5:
                        SetHome();
                        id.useFrame[4] = true;
                        initFlag = true;
                        menu = Menu.Make;
                        break;
                    case 6:
                        stageTitle = "";
                        SetWindow("image/end");
                        Sound("soft-z03");
                        break;
                    case 7:
                        id.vs = true;
                        id.useFrame[3] = true;
                        bloom.Visible = false;
                        ClassMenu.AButtonFlag = true;
                        menu = Menu.Menu;
                        initFlag = true;
                        stage = 0;
                        id.stage = 0;
                        nextStageTime = 0;
                        if (!id.senddata)
                        {
                            senddata = true;
                            id.senddata = true;
                        }
                        break;
                }
                return;
            }

            if (stage == 1 && CommonCount % 300 == 200 && infoMsgCount < infoMsg.Length)
            {
                message = infoMsg[infoMsgCount];
                infoMsgCount++;
            }

            if (webFlag)
            {
                foreach (ClassCore core in player)
                {
                    if (core.attack == Attack.Faint && core.faintCount > 200)
                    {
                        pd[0].winFlag = false;
                        pd[1].winFlag = false;
                        if (pd[0].core == core)
                        {
                            pd[1].winFlag = true;
                            pd[1].winCount++;
                        }
                        else
                        {
                            pd[0].winFlag = true;
                            pd[0].winCount++;
                        }
                        flag = true;
                        break;
                    }
                }
                if (flag)
                {
                    stage = 0;
                    SetHome();
                    stageTitle = "";
                    windowMode = 4;
                    SetWindow("image/clear");
                    nextStageTime = 0;
                }
            }
            else
            {
                switch (stage)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        if (faintCount == enemyCount && lastField == field)
                        {
                            stageTitle = "";
                            windowMode = 2;
                            SetWindow("image/clear");
                            nextStageTime = 0;
                        }
                        break;
                    case 6:
                    case 7:
                        nextStageTime = 0;
                        break;
                }

                foreach (ClassCore core in player)
                {
                    if (core.attack != Attack.Faint || core.faintCount < 200)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    stageTitle = "";
                    windowMode = 3;
                    SetWindow("image/ded");
                    Sound("ded");
                    classMake.partsTv.SoundStop();
                    stage--;
                    nextStageTime = 0;
                }
            }
            stageTime++;
        }

        #region Draw

        #region Sprites
        void DrawSprites()
        {
            spBatch.Begin();
            int i, j, k;
            Rectangle r1, r2;

            int sizeX = (int)(preferredWindowWidth / 1.6f);
            int sizeY = dispHeight / (vsFlag ? 2 : 2);
            int red, yel, X, Y;
            float far;

            if (nowPlayer.lockonCore != null && centerMessageCount <= 0 && tecInfo <= 0
                && nowPlayer.lockonCore.disp.X > 0 && nowPlayer.lockonCore.disp.Y > 0)
            {
                r1 = new Rectangle(192, 0, 64, 64);//lockon
                r2 = new Rectangle(
                    (int)(nowPlayer.lockonCore.disp.X * reWidth) - 32, 
                    (int)(nowPlayer.lockonCore.disp.Y * reHeight) - 32, 
                    64, 64);
                spBatch.Draw(lockontexture, r2, r1, Color.White);
                nowPlayer.circleX += (nowPlayer.lockonCore.disp.X - nowPlayer.circleX) / 5;
                nowPlayer.circleY += (nowPlayer.lockonCore.disp.Y - nowPlayer.circleY) / 5;
                nowPlayer.circleR += 0.04f;

                r1 = new Rectangle(192, 64, 64, 64);//circle
                r2 = new Rectangle(
                    (int)(nowPlayer.circleX * reWidth), 
                    (int)(nowPlayer.circleY * reHeight),
                    64, 64);
                float buf = nowPlayer.circleR * 1000;
                if (buf > 255)
                {
                    buf = 255;
                }
                spBatch.Draw(lockontexture, r2, r1,

                    new Color((byte)255, (byte)255, (byte)255, (byte)buf
                    ),

                    nowPlayer.circleR, new Vector2(32, 32), SpriteEffects.None, 0);
            }
            else
            {
                nowPlayer.circleR = 0;
                nowPlayer.circleX = preferredWindowWidth / 2;
                nowPlayer.circleY = sizeY;
            }
            foreach (ClassCore target in targetlist)
            {
                if (target.amy != space.amy && target.damegeCount > 0)
                {
                    if (target.disp.X > 0)
                    {
                        Font.Draw(this, target.maxStackDamege + " " + (int)((float)target.life / (float)target.maxLife * 100f) + "%", FontStyle.String,
                            (int)(target.disp.X * reWidth) + 64,
                            (int)(target.disp.Y * reHeight));
                    }
                }

                if (target.amy == space.amy && space != target)
                {
                    if (target.disp.X != 0)
                    {
                        r1 = new Rectangle(64, 0, 64, 64);//効果線
                        r2 = new Rectangle(
                            (int)(target.disp.X * reWidth) - 32,
                            (int)(target.disp.Y * reHeight) - 32,
                            64, 64);
                        spBatch.Draw(lockontexture, r2, r1, Color.White);
                        this.Font.Draw(this, (int)((float)target.life / (float)(target.option == 2 ? target.maxLife + 200 : target.maxLife) * 100), FontStyle.String,
                            (int)(target.disp.X * reWidth),
                            (int)(target.disp.Y * reHeight));
                    }
                }
            }
            {
                red = 0;
                if (CommonCount % 10 < 8)
                {
                    red = space.life * 512 / (space.option == 2 ? space.maxLife + 200 : space.maxLife);

                }
                else
                {
                    red = (space.life + space.stackDamege) * 512 / (space.option == 2 ? space.maxLife + 200 : space.maxLife);

                }
                {
                    yel = space.stamina * 300 / (space.option == 0 ? space.maxStamina + 1000 : space.maxStamina);
                    if (space.staminaWarning && CommonCount % 25 < 5)
                    {
                        yel = 300;
                    }
                    r1 = new Rectangle(red, 128, 512 - red, 16);
                    r2 = new Rectangle(64 + red, 32, 512 - red, 16);
                    spBatch.Draw(menuTexture, r2, r1, Color.White);//red

                    r1 = new Rectangle(yel, 144, 300 - yel, 16);
                    r2 = new Rectangle(64 + yel, 48, 300 - yel, 16);
                    spBatch.Draw(menuTexture, r2, r1, Color.White);//yel

                    r1 = new Rectangle(0, 160, red, 16);
                    r2 = new Rectangle(64, 32, red, 16);
                    if (space.stackDamege > 0)
                    {
                        spBatch.Draw(menuTexture, r2, r1, Color.White);//red
                    }
                    else
                    {
                        spBatch.Draw(menuTexture, r2, r1, new Color(200, 0, 150));//red
                    }
                    r1 = new Rectangle(0, 176, yel, 16);
                    r2 = new Rectangle(64, 48, yel, 16);
                    spBatch.Draw(menuTexture, r2, r1, Color.White);//yel
                    if (stressCount > 0)
                    {
                        r1 = new Rectangle(0, 0, 64, 16);
                        r2 = new Rectangle(stressX, stressY, 64 + stressCount * 10, 16);
                        spBatch.Draw(menuTexture, r2, r1, new Color((byte)255, (byte)255, (byte)255, (byte)(stressCount * 10)));
                        stressCount--;
                    }
                    if (nowPlayer.megaCount > 3)
                    {
                        r1 = new Rectangle(416, 192, 32, 320);
                        r2 = new Rectangle(sizeX, 320 - (vsFlag ? 288 : 0), 32, 320);
                        spBatch.Draw(menuTexture, r2, r1, Color.White);

                        r1 = new Rectangle(384, 512 - nowPlayer.megaCount * 16, 32, nowPlayer.megaCount * 16);
                        r2 = new Rectangle(sizeX, 640 - nowPlayer.megaCount * 16 - (vsFlag ? 288 : 0), 32, nowPlayer.megaCount * 16);
                        spBatch.Draw(menuTexture, r2, r1, Color.White);
                    }
                    if (nowPlayer.dashCount > 0)
                    {
                        r1 = new Rectangle(416, 192, 32, 320);
                        r2 = new Rectangle(sizeX, 320 - (vsFlag ? 288 : 0), 32, 320);
                        spBatch.Draw(menuTexture, r2, r1, Color.White);

                        r1 = new Rectangle(384, 512 - nowPlayer.dashCount * 16, 32, nowPlayer.dashCount * 16);
                        r2 = new Rectangle(sizeX, 640 - nowPlayer.dashCount * 16 - (vsFlag ? 288 : 0), 32, nowPlayer.dashCount * 16);
                        spBatch.Draw(menuTexture, r2, r1, Color.White);
                    }

                    foreach (ClassCore t in targetlist)
                    {
                        foreach (ClassParts p in space.list)
                            if (p.lockonCore == t)
                                if (t.life > 0)
                                    if (t.disp.X > 0)
                                        if (t.disp.Y > 0)
                                            if (p.lockonTime > 0)
                                            {

                                                k = (10 - p.lockonTime) * 4;
                                                r1 = new Rectangle(128, 0, 64, 64);
                                                r2 = new Rectangle(
                                                    (int)(t.disp.X * reWidth) - 32 - k,
                                                    (int)(t.disp.Y * reHeight) - 32 - k,
                                                    64 + k * 2, 64 + k * 2);
                                                spBatch.Draw(lockontexture, r2, r1, Color.White);
                                            }
                    }

                    bloom.Visible = true;

                    if (damegeCount > 0)
                    {
                        r1 = new Rectangle(0, 0, 512, 256);
                        r2 = new Rectangle(preferredWindowWidth / 2, sizeY, 512, 256);

                        spBatch.Draw(classMake.hittexture
                            ,
                            r2
                            , r1,

                            new Color((byte)255, (byte)255, (byte)255, (byte)(damegeCount * 3)),

                            space.RotZ - damegeRot + pi, new Vector2(256, 256), SpriteEffects.None, 0);

                        damegeCount--;
                    }
                    if (nowPlayer.overHeatCount > 0 && CommonCount % 10 < 7)
                    {
                        r1 = new Rectangle(64, 128, 128, 32);
                        r2 = new Rectangle(preferredWindowWidth - 192, 128, 128, 32);
                        spBatch.Draw(lockontexture, r2, r1, Color.White);
                    }
                    if (space.stamina <= 0 && CommonCount % 10 < 7)
                    {
                        r1 = new Rectangle(64, 160, 128, 32);
                        r2 = new Rectangle(preferredWindowWidth - 192, 160, 128, 32);
                        spBatch.Draw(lockontexture, r2, r1, Color.White);
                    }
                    if (nowPlayer.lockonWarning > 0 && CommonCount % 10 < 7)
                    {
                        if (nowPlayer.lockonWarning == 55)
                        {
                            Sound("cursor21");
                            if (nowPlayer.warningCount < 0 && refCount < 0)
                            {
                                if (ClassTool.Rnd(2) == 0)
                                {
                                    SoundVoice("v_lockon");
                                }
                                else
                                {
                                    SoundVoice("v_warning");
                                }
                                nowPlayer.warningCount = 40;
                            }
                        }
                        r1 = new Rectangle(64, 192, 128, 32);
                        r2 = new Rectangle(preferredWindowWidth - 192, 192, 128, 32);
                        spBatch.Draw(lockontexture, r2, r1, Color.White);
                    }
                    if (space.shieldBreak > 0 && CommonCount % 10 < 7)
                    {
                        r1 = new Rectangle(64, 224, 128, 32);//シールドが破損
                        r2 = new Rectangle(preferredWindowWidth - 192, 224, 128, 32);
                        spBatch.Draw(lockontexture, r2, r1, Color.White);
                    }

                    if (space.shieldBreak <= 0 && nowPlayer.shieldReload)
                    {
                        r1 = new Rectangle(64, 96, 128, 32);//シールドが使用不可
                        r2 = new Rectangle(preferredWindowWidth - 192, 224, 128, 32);
                        spBatch.Draw(lockontexture, r2, r1, Color.White);
                    }

                    if (nowPlayer.cameraView == 0)
                    {
                        if (!vsFlag)
                        {
                            i = 0;
                            far = 8000;
                            //ターゲットインジケータ
                            r1 = new Rectangle(0, 0, 256, 256);
                            r2 = new Rectangle(0, dispHeight - 256, 256, 256);
                            spBatch.Draw(ladertexture, r2, r1, Color.White);

                            foreach (ClassCore t in targetlist)
                            {
                                if (t.amy == Amy.Blue)
                                {
                                    if (t == space)
                                    {
                                        r1 = new Rectangle(32, 64, 16, 16);
                                    }
                                    else
                                    {
                                        r1 = new Rectangle(16, 64, 16, 16);
                                    }
                                }
                                else
                                {
                                    switch (t.thinkStatus)
                                    {
                                        case ThinkStatus.Wait:
                                        case ThinkStatus.Scan:
                                        default:
                                            r1 = new Rectangle(0, 64, 16, 16);
                                            break;
                                        case ThinkStatus.Attack:
                                            r1 = new Rectangle(0, 80, 16, 16);
                                            break;
                                        case ThinkStatus.Meet:
                                            r1 = new Rectangle(0, 96, 16, 16);
                                            break;
                                    }
                                }
                                float lock_kaku = 2 * pi - (t.body.rotZ - space.spaceRotZ) + pi;

                                float lock_long = ClassTool.GetLong(space.body.X, space.body.Y, t.body.X, t.body.Y) * 30;
                                float lock_arrow = space.spaceRotZ - ClassTool.GetArrow(space.body.X, space.body.Y, t.body.X, t.body.Y);
                                float sinparam = (float)(-Math.Sin(lock_arrow)) * lock_long;
                                float cosparam = (float)Math.Cos(lock_arrow) * lock_long;
                                if (far > lock_long && t.amy != Amy.Blue)
                                {
                                    i = 0;
                                    if (cosparam > 0)
                                    {
                                        i = 1;
                                    }
                                    if (sinparam > 8)
                                    {
                                        i = 1;
                                    }
                                    if (sinparam < -8)
                                    {
                                        i = -1;
                                    }
                                    far = lock_long;
                                }

                                if (lock_long > 96)
                                {
                                    lock_long = 96;
                                    sinparam = (float)(-Math.Sin(lock_arrow)) * lock_long;
                                    cosparam = (float)Math.Cos(lock_arrow) * lock_long;
                                    if (!(CommonCount % 500 > 200 || t.amy == Amy.Blue))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    t.laderCount++;
                                }

                                sinparam = sinparam + 128;
                                cosparam = cosparam + dispHeight - 128;

                                X = (int)sinparam;
                                Y = (int)cosparam;
                                r2 = new Rectangle(X, Y, 16, 16);
                                if (t.laderCount % 2 == 0 || t.laderCount > 100)
                                {
                                    spBatch.Draw(lockontexture, r2, r1, Color.White, lock_kaku + pi, new Vector2(8, 8), SpriteEffects.None, 0);
                                }

                                //プレイヤー
                                if (t.amy == Amy.Blue)
                                {
                                    if (t != space)
                                    {
                                        Font.Draw(this, t.name, FontStyle.String, X, Y);
                                    }
                                }

                                //基地
                                foreach (ClassParts part in objList)
                                {
                                    if (part.type == Type.Gate && faintCount == enemyCount || part.type == Type.Tree)
                                    {

                                        lock_long = ClassTool.GetLong(space.body.X, space.body.Y, part.X, part.Y) * 30;
                                        if (lock_long > 96)
                                        {
                                            lock_long = 96;
                                        }
                                        lock_arrow = space.spaceRotZ - ClassTool.GetArrow(space.body.X, space.body.Y, part.X, part.Y);
                                        sinparam = (float)(-Math.Sin(lock_arrow)) * lock_long;
                                        cosparam = (float)Math.Cos(lock_arrow) * lock_long;

                                        r1 = new Rectangle(32, 80, 16, 16);//基地を示す矢印
                                        if (part.type == Type.Tree)
                                        {
                                            r1 = new Rectangle(32, 96, 16, 16);
                                        }
                                        else
                                        {
                                            i = 0;
                                            if (cosparam > 0)
                                            {
                                                i = 1;
                                            }
                                            if (sinparam > 8)
                                            {
                                                i = 1;
                                            }
                                            if (sinparam < -8)
                                            {
                                                i = -1;
                                            }
                                        }

                                        sinparam = sinparam + 128;
                                        cosparam = cosparam + dispHeight - 128;

                                        X = (int)sinparam;
                                        Y = (int)cosparam;
                                        r2 = new Rectangle(X, Y, 16, 16);
                                        spBatch.Draw(lockontexture, r2, r1, Color.White, pi, new Vector2(8, 8), SpriteEffects.None, 0);
                                    }
                                }
                            }

                            if (nowPlayer.lockonCore == null)
                            {
                                {
                                    if (i == -1)
                                    {
                                        r1 = new Rectangle(0, 32, 16, 32);//ロックオンindicator

                                        r2 = new Rectangle(64 - CommonCount / 2 % 32, sizeY, 16, 32);//ロックオンターゲット
                                        spBatch.Draw(menuTexture, r2, r1, Color.White);
                                    }
                                    if (i == 1)
                                    {
                                        r1 = new Rectangle(16, 32, 16, 32);//ロックオンindicator

                                        r2 = new Rectangle(preferredWindowWidth + CommonCount / 2 % 32 - 64, sizeY, 16, 32);//ロックオンターゲット
                                        spBatch.Draw(menuTexture, r2, r1, Color.White);
                                    }
                                }
                            }
                        }

                        if (nowPlayer.leftCount > 20)
                        {
                            r1 = new Rectangle(0, 192, 64, 64);//ロックオンindicator
                        }
                        else
                        {
                            r1 = new Rectangle(0, 128, 64, 64);//ロックオンindicator
                        }

                        if (space.attack != Attack.Faint && centerMessageCount <= 0 && tecInfo <= 0)
                        {
                            r2 = new Rectangle(preferredWindowWidth / 2 - 32, sizeY - 32, 64, 64);//ロックオンターゲット
                            spBatch.Draw(lockontexture, r2, r1, Color.White);
                        }
                    }
                    else
                    {
                        r1 = new Rectangle(128, 32, 384, 64);
                        r2 = new Rectangle(preferredWindowWidth / 2 - 192, sizeY - 32, 384, 64);
                        spBatch.Draw(menuTexture, r2, r1, Color.White);//文字
                        this.Font.Draw(this, (nowPlayer.targetrange * 100).ToString("0.00"), FontStyle.String, preferredWindowWidth / 2 + 32, sizeY + 2);
                    }

                    //メッセージログ
                    j = 0;
                    {
                        foreach (string logLine in strCol)
                        {
                            this.Font.Draw(this, logLine, FontStyle.String, 64, 96 + j);
                            j = j + 16;
                        }
                    }

                    //フィールド
                    if (!webFlag)
                    {
                        this.Font.Draw(this,
                            "DESTRUCTION : " + faintCount + "    TARGET " + enemyCount,
                            FontStyle.String, sizeX, 64);
                        this.Font.Draw(this, "RED ORE     : " + id.ore,
                            FontStyle.String, sizeX, 80);
                    }

                    if (comboCount > -100)
                    {
                        this.Font.Draw(this, "COMBO       : " + combo, FontStyle.String, sizeX, 96);
                        if (comboCount == 1 && combo > 1)
                        {
                            SoundVoice("v_combo");
                        }
                    }

                    //メッセージ
                    if (strCol.Count > 0 && messageCount > 0)
                    {
                        this.Font.Draw(this, strCol.First.Value, FontStyle.String, CenterMessageX, CenterMessageY);
                        messageCount--;
                    }
                    spBatch.End();
                }
            }

        }
        #endregion



        void DrawDisp()
        {
            spBatch.Begin(SpriteBlendMode.AlphaBlend);
            bloom.Visible = false;
            spBatch.Draw(classMake.mousetexture, new Vector2((int)mouseX, (int)mouseY), Color.White);
            spBatch.End();
        }

        protected override void Draw(GameTime gt)
        {
            device.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1.0f, 0);
            device.RenderState.AlphaBlendEnable = false;
            device.RenderState.DepthBufferEnable = true;
            device.RenderState.DepthBufferWriteEnable = true;
            device.RenderState.AlphaTestEnable = false;

            gameTime = gt;

            switch (menu)
            {
                case Menu.Menu:
                    classMenu.Draw();
                    break;
                case Menu.Start:
                    classStart.Draw();
                    break;
                case Menu.Option:
                    classOption.Draw();
                    break;
                case Menu.Make:
                    if (vsFlag)
                    {
                        graphics.GraphicsDevice.Viewport = topViewport;
                        nowPlayer = pd[0];

                        classMake.Draw(projectionMatrix, nowPlayer.viewMatrix);

                        device.RenderState.AlphaBlendEnable = false;
                        device.RenderState.DepthBufferEnable = true;
                        device.RenderState.DepthBufferWriteEnable = true;
                        device.RenderState.AlphaTestEnable = false;

                        graphics.GraphicsDevice.Viewport = bottomViewport;

                        ClassCore spaceBuff = space;

                        space = enetarget;
                        nowPlayer = pd[1];

                        classMake.Draw(projectionMatrix, nowPlayer.viewMatrix);
                        space = spaceBuff;
                    }
                    else
                    {
                        graphics.GraphicsDevice.Viewport = defaultViewport;
                        nowPlayer = pd[0];
                        classMake.Draw(projectionMatrix, nowPlayer.viewMatrix);
                    }
                    break;
                case Menu.Map:
                    classMap.Draw(projectionMatrix, nowPlayer.viewMatrix);
                    break;
                case Menu.Main:
                    if (vsFlag)
                    {
                        nowPlayer = pd[0];
                        space = nowPlayer.core;
                        graphics.GraphicsDevice.Viewport = topViewport;
                        DrawMain();
                        device.RenderState.AlphaBlendEnable = false;
                        device.RenderState.DepthBufferEnable = true;
                        device.RenderState.DepthBufferWriteEnable = true;
                        device.RenderState.AlphaTestEnable = false;
                        graphics.GraphicsDevice.Viewport = bottomViewport;

                        ClassCore spaceBuff = space;

                        space = enetarget;
                        nowPlayer = pd[1];
                        space = nowPlayer.core;

                        DrawMain();

                        space = spaceBuff;
                    }
                    else
                    {
                        graphics.GraphicsDevice.Viewport = defaultViewport;
                        DrawMain();
                    }
                    break;

            }
            base.Draw(gameTime);
        }

        public void ThreadProcess()
        {
            if (space == null)
            {
                return;
            }
            if (audioEngine != null)
            {
                audioEngine.Update();
            }

            threadEnd = true;
        }

        protected void DrawMain()
        {
            graphics.GraphicsDevice.RenderState.CullMode = CullMode.CullCounterClockwiseFace;

            if (sky != null)
            {
                this.sky.Draw(nowPlayer.viewMatrix, this.projectionMatrix);
            }


            explosionParticles.SetCamera(nowPlayer.viewMatrix, projectionMatrix);
            explosionSmokeParticles.SetCamera(nowPlayer.viewMatrix, projectionMatrix);
            projectileTrailParticles.SetCamera(nowPlayer.viewMatrix, projectionMatrix);
            projectileTrailParticles2.SetCamera(nowPlayer.viewMatrix, projectionMatrix);
            projectileTrailParticles3.SetCamera(nowPlayer.viewMatrix, projectionMatrix);
            blackParticles.SetCamera(nowPlayer.viewMatrix, projectionMatrix);
            smokePlumeParticles.SetCamera(nowPlayer.viewMatrix, projectionMatrix);
            fireParticles.SetCamera(nowPlayer.viewMatrix, projectionMatrix);
            gaoParticles.SetCamera(nowPlayer.viewMatrix, projectionMatrix);
            rayParticles.SetCamera(nowPlayer.viewMatrix, projectionMatrix);
            guruParticles.SetCamera(nowPlayer.viewMatrix, projectionMatrix);
            eatParticles.SetCamera(nowPlayer.viewMatrix, projectionMatrix);


            #region Draw
            foreach (ClassCore t in targetlist)
            {
                t.Draw(projectionMatrix, nowPlayer.viewMatrix, DrawType.Noraml);
                t.GetDisp(projectionMatrix, nowPlayer.viewMatrix);
            }

            foreach (ClassParts part in objList)
            {
                part.Draw(projectionMatrix, nowPlayer.viewMatrix, DrawType.Noraml);
            }

            device.RenderState.DepthBufferWriteEnable = false;
            device.RenderState.AlphaBlendEnable = true;
            device.RenderState.AlphaTestEnable = true;
            device.RenderState.DepthBufferEnable = true;


            device.RenderState.BlendFunction = BlendFunction.Add;
            device.RenderState.AlphaSourceBlend = Blend.One;
            device.RenderState.AlphaDestinationBlend = Blend.One;
            device.RenderState.DestinationBlend = Blend.DestinationColor;
            device.RenderState.SourceBlend = Blend.InverseSourceColor;

            foreach (ClassCore t in targetlist)
            {
                t.Draw(projectionMatrix, nowPlayer.viewMatrix, DrawType.Color);
            }
            foreach (ClassParts part in objList)
            {
                part.Draw(projectionMatrix, nowPlayer.viewMatrix, DrawType.Color);
            }


            device.RenderState.SourceBlend = Blend.SourceAlpha;
            device.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

            foreach (ClassCore t in targetlist)
            {
                t.Draw(projectionMatrix, nowPlayer.viewMatrix, DrawType.Alpha);
            }
            foreach (ClassParts part in objList)
            {
                part.Draw(projectionMatrix, nowPlayer.viewMatrix, DrawType.Alpha);
            }

            device.RenderState.SourceBlend = Blend.One;
            device.RenderState.DestinationBlend = Blend.One;



            device.RenderState.BlendFunction = BlendFunction.Min;

            foreach (ClassCore t in targetlist)
            {
                t.Draw(projectionMatrix, nowPlayer.viewMatrix, DrawType.Plus);
            }
            foreach (ClassParts part in objList)
            {
                part.Draw(projectionMatrix, nowPlayer.viewMatrix, DrawType.Plus);
            }


            device.RenderState.BlendFunction = BlendFunction.Add;

            device.RenderState.SourceBlend = Blend.SourceColor;
            device.RenderState.DestinationBlend = Blend.DestinationColor;

            foreach (ClassCore t in targetlist)
            {
                t.DrawShadow(projectionMatrix, nowPlayer.viewMatrix);
            }
            device.RenderState.AlphaBlendEnable = false;
            device.RenderState.DepthBufferEnable = true;
            device.RenderState.DepthBufferWriteEnable = true;
            device.RenderState.AlphaTestEnable = false;

            explosionParticles.DrawPaticle(gameTime);
            explosionSmokeParticles.DrawPaticle(gameTime);
            projectileTrailParticles.DrawPaticle(gameTime);
            projectileTrailParticles2.DrawPaticle(gameTime);
            projectileTrailParticles3.DrawPaticle(gameTime);
            blackParticles.DrawPaticle(gameTime);
            smokePlumeParticles.DrawPaticle(gameTime);
            fireParticles.DrawPaticle(gameTime);
            gaoParticles.DrawPaticle(gameTime);
            rayParticles.DrawPaticle(gameTime);
            guruParticles.DrawPaticle(gameTime);
            eatParticles.DrawPaticle(gameTime);

            if (mouseLockFlag)
            {
                spBatch.Begin(SpriteBlendMode.AlphaBlend);
                ClassTool.DrawButton(this, true);
                spBatch.End();
            }

            #region "water" "tec"
            if (tecInfo > 0)
            {
                spBatch.Begin(SpriteBlendMode.AlphaBlend);
                spBatch.Draw(tecTexture, new Rectangle(128, 320, 512, 64), new Rectangle(0, (tecInfo - 1) * 128 + culture * 64, 512, 64), Color.White);
                spBatch.End();
            }
            #endregion

            #region guide
            if (fieldChange > 0)
            {
                int index = 2500 - fieldChange * fieldChange;
                spBatch.Begin(SpriteBlendMode.AlphaBlend);
                spBatch.Draw(worpTexture, new Rectangle(0, 0, preferredWindowWidth + index, dispHeight + index),
                    new Color((byte)255, (byte)255, (byte)255, (byte)(fieldChange * 2)));
                spBatch.End();
            }

            #region infomessage
            if (windowFlag)
            {
                if (windowCount > 100)
                {
                    bloom.Visible = false;
                }
                spBatch.Begin(SpriteBlendMode.AlphaBlend);
                if (windowCount < 100)
                {
                    spBatch.Draw(infoTexture, new Rectangle(0, 0, preferredWindowWidth, dispHeight),
                            new Color((byte)255, (byte)155, (byte)155, (byte)(155 * windowCount / 100)));
                }
                if (windowCount == 100)
                {
                    spBatch.Draw(infoTexture, new Rectangle(0, 0, preferredWindowWidth, dispHeight),
                            new Color((byte)255, (byte)255, (byte)255, (byte)255));
                }
                if (windowCount > 100)
                {
                    int posY = dispHeight / (vsFlag ? 4 : 2);
                    spBatch.Draw(infoTexture, new Rectangle(0, 0, preferredWindowWidth, dispHeight),
                        new Color((byte)255, (byte)255, (byte)255, (byte)255));


                    if (!vsFlag || nowPlayer == pd[0])
                    {
                        spBatch.Draw(optionItemTexture, new Rectangle(720, dispHeight - 64, 256, 24),
                            new Rectangle(0, 192, 256, 24),
                        new Color((byte)255, (byte)255, (byte)255, (byte)(Math.Sin(sinCount) * 128 + 127)));
                        spBatch.Draw(optionItemTexture, new Rectangle(720, dispHeight - 64, 256, 24),
                            new Rectangle(0, 224, 256, 24),
                            new Color((byte)255, (byte)255, (byte)255, (byte)(Math.Sin(sinCount + pi / 2) * 128 + 127)));
                        sinCount += 0.05f;
                    }
                    switch (windowMode)
                    {
                        case 0:
                            break;
                        case 1:
                            this.Font.Draw(this, stageTitle, FontStyle.String, preferredWindowWidth / 5, posY);
                            break;
                        case 2:
                            float red = 1;
                            foreach (ClassCore t in player)
                            {
                                red *= t.life / (float)(t.option == 2 ? t.maxLife + 200 : t.maxLife);
                            }
                            this.Font.Draw(this, "DAMEGE RATE :" + (100 - (int)(red * 100)), FontStyle.String, 640, 256);
                            this.Font.Draw(this, "TIME        :" + (timelimit / 60), FontStyle.String, 640, 272);
                            this.Font.Draw(this, "ECOLOGY     :" + ((-ec + 10000) / 100), FontStyle.String, 640, 288);
                            this.Font.Draw(this, "RED ORE     :" + getOre + "   TOTAL " + id.ore, FontStyle.String, 640, 304);
                            this.Font.Draw(this, "RATING      :" + ((int)((getOre * 100 + (-ec + 10000) / 100 + timelimit / 60 + 100 - red * 100) / 10)), FontStyle.String, 640, 336);
                            break;
                        case 4:
                            spBatch.Draw(optionItemTexture, new Rectangle(0, posY, 256, 48),
                                new Rectangle((nowPlayer.winFlag ? 0 : 192), 128, 192, 32),
                            new Color((byte)255, (byte)255, (byte)255, (byte)(200)));
                            this.Font.Draw(this, "WINS:" + nowPlayer.winCount, FontStyle.String, 640, 256);
                            break;
                    }
                }
                spBatch.End();
            }
            else
            {
                if (mouseLockFlag)
                {
                    DrawDisp();
                }
                else
                {
                    DrawSprites();
                }
            }
            #endregion

            #region CenterMessage
            if (centerMessageCount > 0)
            {
                if (centerMessage >= 0)
                {
                    spBatch.Begin(SpriteBlendMode.AlphaBlend);
                    spBatch.Draw(destTexture, new Rectangle(0, dispHeight / 3, preferredWindowWidth, 64), new Rectangle(0, centerMessage * 48, 512, 48),
                            new Color((byte)255, (byte)255, (byte)255, (byte)(centerMessageCount)));
                    spBatch.End();
                    if (centerMessageCount == 100 && centerMessage == 3)
                    {
                        SoundVoice("v_start");
                    }
                }
            }
            #endregion
            #endregion
            #endregion
        }

        public void SetStress(int x1, int y1)
        {
            this.stressX = x1;
            this.stressY = y1;
            this.stressCount = 20;

        }

        public bool IsInFrontOfCamera(Vector3 point, Matrix projectionMatrix, Matrix viewMatrix)
        {
            Vector4 tmp = Vector4.Transform(
                new Vector4(point.X, point.Y, point.Z, 1),
                viewMatrix * projectionMatrix);
            return tmp.Z > (tmp.W - NearPlane);
        }

        public Vector2 GetDisp(GraphicsDevice device, Vector3 position, Matrix projectionMatrix, Matrix viewMatrix, Matrix worldMatrix)
        {
            Vector2 disp = new Vector2();
            if (!IsInFrontOfCamera(position, projectionMatrix, viewMatrix))
            {
                disp.X = 0;
                disp.Y = 0;
                return disp;
            }
            Vector4 tmp = Vector4.Transform(position, viewMatrix * projectionMatrix);

            if (tmp.W == 0)
            {
                tmp.W = 0.000001f;
            }
            Vector3 tmp2 = new Vector3(tmp.X / tmp.W, tmp.Y / tmp.W, tmp.Z / tmp.W);

            disp.X = (int)Math.Round(tmp2.X * (preferredWindowWidth / 2)) + preferredWindowWidth / 2;
            disp.Y = (int)Math.Round(-tmp2.Y * (dispHeight / 2)) + dispHeight / 2;

            return disp;
        }
        #endregion

        #region important
        public void Sound(string name)
        {
            if (!id.sound)
            {
                return;
            }
            soundBank.PlayCue(name);
        }
        public void SoundVoice(string name)
        {
            if (id.voiceOff)
            {
                return;
            }
            soundBank.PlayCue(name);
        }

        public void ToggleFullScreen()
        {
            PresentationParameters pp = graphics.GraphicsDevice.PresentationParameters;

            if (pp.IsFullScreen)
            {
                graphics.PreferredBackBufferWidth = windowWidth;
                graphics.PreferredBackBufferHeight = windowHeight;
                id.screenMode = false;

            }
            else
            {
                graphics.PreferredBackBufferWidth = windowWidth;
                graphics.PreferredBackBufferHeight = windowHeight;
                id.screenMode = true;
            }

            graphics.ToggleFullScreen();
            preferredWindowWidth = graphics.PreferredBackBufferWidth;
            preferredWindowHeight = graphics.PreferredBackBufferHeight;

            reWidth = preferredWindowWidth / (float)windowWidth;
            reHeight = preferredWindowHeight / (float)windowHeight;

            Console.WriteLine("reWidth:" + reWidth);
            Console.WriteLine("reHeight:" + reHeight);
        }
        #endregion

        private void ApplyPostprocess()
        {

            EffectParameterCollection parameters = postprocessEffect.Parameters;


            Vector2 resolution = new Vector2(sceneRenderTarget.Width,
                                                                     sceneRenderTarget.Height);


            Texture2D normalDepthTexture = normalDepthRenderTarget.GetTexture();



            parameters["EdgeWidth"].SetValue(1);
            parameters["EdgeIntensity"].SetValue(1);
            parameters["ScreenResolution"].SetValue(resolution);
            parameters["NormalDepthTexture"].SetValue(normalDepthTexture);


            // Activate the appropriate effect technique.
            postprocessEffect.CurrentTechnique = postprocessEffect.Techniques["EdgeDetect"];

            spBatch.Begin(SpriteBlendMode.None,
                                          SpriteSortMode.Deferred,
                                          SaveStateMode.SaveState);

            // Begin the custom effect, using the abstract Effect base class.
            postprocessEffect.Begin();
            postprocessEffect.CurrentTechnique.Passes[0].Begin();

            // Draw a fullscreen sprite to apply the postprocessing effect.

            spBatch.Draw(sceneRenderTarget.GetTexture(), Vector2.Zero, Color.White);

            spBatch.End();

            postprocessEffect.CurrentTechnique.Passes[0].End();
            postprocessEffect.End();
        }
    }
}
