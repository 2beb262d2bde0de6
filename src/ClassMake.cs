/*
 * Builds and runs the frame-assembly screen. The constructor loads every model and texture. It
 * then builds the part templates in partsList, keeps the secondary weapons in secondaryList and
 * three option entries in optionParts, and presets the effect, scenery and wall templates held in
 * fields. Update initialises the screen once whenever Game1.initFlag is set; on each call it also
 * reads the mouse and gamepads and feeds input for pd[0], and for pd[1] in versus mode. The button
 * callbacks ButtonNext and ButtonWeapon move the selection through useFrame and secondaryList,
 * swap weapon parts on the selected core, and finally start the battle by setting Game1.menu to
 * Menu.Start. Draw renders the cores, overlays, weapon stats and centre messages from the state
 * those callbacks leave on g.nowPlayer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Collections;

namespace XNAseries2
{
    /// <summary>
    /// 組み立て画面
    /// </summary>
    public class ClassMake
    {
        const int windowWidth = 448;
        const int windowHeight = 384;
        /// <summary>
        /// Every use of this constant in this class multiplies it by zero. The positions and
        /// offsets built with it therefore have zero in those components, and changing its value
        /// does not move anything here.
        /// </summary>
        const float a = 10000f;

        /// <summary>
        /// Phase of the cursor tint pulse. Update adds 0.05 per call and Draw takes its sine for
        /// the green and blue channels, so one full pulse takes about 2π / 0.05 ≈ 126 updates.
        /// </summary>
        float redcount = 0;
        /// <summary>
        /// Game1 instance passed to the constructor. Nearly all shared state is read and written
        /// through it: the current PlayerData, the team, player and target lists, and the saved
        /// selections in g.id.
        /// </summary>
        public Game1 g;

        //使用できるフレーム
        public ArrayList useFrame = new ArrayList();

        /// <summary>
        /// Option entries. The constructor inserts each with AddFirst, so the final order is AR,
        /// COOLER, ENERGY PACK, and option index 0 refers to AR. ButtonWeapon uses only Count, to
        /// wrap g.nowPlayer.option between 0 and 2.
        /// </summary>
        public LinkedList<ClassSecParts> optionParts = new LinkedList<ClassSecParts>();

        /// <summary>
        /// Part used here only for sound. Its g is set in the constructor, Update starts the
        /// screen's background track on it, and ButtonNext stops that track when the battle begins.
        /// </summary>
        public ClassParts soundParts = new ClassParts();

        /// <summary>
        /// Template parts in creation order. After the constructor, each entry's no field equals
        /// its index here. Entry 0 is the first core, and a later entry refers to it as its bone,
        /// so the order of the Add calls is significant.
        /// </summary>
        public ArrayList partsList = new ArrayList();
        /// <summary>
        /// Selectable secondary weapons, in order: RAY, BALKAN, NEEDLE GUN, SNIPE SHOT, SPREAD GUN,
        /// HEAP GUN, HEAVY BALKAN. g.nowPlayer.secondary, g.id.setlist and gunModel all use this
        /// same index. Appending a weapon therefore also needs a gunModel slot and an unlock entry
        /// at the same position.
        /// </summary>
        public ArrayList secondaryList = new ArrayList();

        /// <summary>
        /// The templates from here to partsSpeed are single shared instances, not entries of
        /// partsList. The end of the constructor sets their type, action flag, size, alpha, model
        /// and draw mode, so they receive no number or column position from the numbering loop.
        /// </summary>
        public ClassParts partsExpl = new ClassParts();
        public ClassParts partsBoost = new ClassParts();
        public ClassParts partsSp = new ClassParts();
        public ClassParts partsTame = new ClassParts();
        public ClassParts partsBodyHit = new ClassParts();
        public ClassParts partsCros = new ClassParts();
        public ClassParts partsFlash = new ClassParts();
        public ClassParts partsBack = new ClassParts();
        public ClassParts partsHitEf = new ClassParts();
        public ClassParts partsTree = new ClassParts();
        public ClassParts partsBreakTree = new ClassParts();
        public ClassParts partsFlashTree = new ClassParts();
        public ClassShParts partsBreak = new ClassShParts();
        public ClassParts partsBoss = new ClassParts();
        public ClassParts partsZako = new ClassParts();
        public ClassParts partsTaihou = new ClassParts();
        /// <summary>
        /// Declared as ClassParts but created as ClassEfParts, so code that needs members specific
        /// to ClassEfParts has to cast this field.
        /// </summary>
        public ClassParts partsGimen = new ClassEfParts();
        public ClassParts partsLaser = new ClassParts();
        public ClassParts partsSmoke = new ClassParts();
        public ClassParts partsShield = new ClassParts();
        public ClassParts partsBeem = new ClassParts();
        public ClassParts partsRay = new ClassParts();
        public ClassParts partsWind = new ClassParts();
        public ClassParts partsWhiteWind = new ClassParts();
        public ClassParts partsBlackWind = new ClassParts();
        public ClassParts partsBlackPole = new ClassParts();
        public ClassParts partsBom = new ClassParts();
        public ClassParts partsSankaku = new ClassParts();
        /// <summary>
        /// Every template constructed with HitBox.Box gets an explicit boxSize in the constructor.
        /// partsTray, created with the default constructor, also gets a boxSize, but it is all
        /// zeros.
        /// </summary>
        public ClassEfParts partsBox = new ClassEfParts(HitBox.Box);
        public ClassParts partsTable = new ClassParts(HitBox.Box);
        public ClassEfParts partsBil = new ClassEfParts(HitBox.Box);
        public ClassEfParts partsTv = new ClassEfParts(HitBox.Box);
        public ClassParts partsCube = new ClassParts(HitBox.Box);
        public ClassParts partsTray = new ClassParts();
        public ClassParts partsRack = new ClassParts(HitBox.Box);
        public ClassParts partsPole = new ClassParts(HitBox.Box);
        public ClassParts partsChair = new ClassParts(HitBox.Box);
        public ClassParts partsUpDown = new ClassParts(HitBox.Box);
        public ClassParts partsWall1 = new ClassParts(HitBox.Box);
        public ClassParts partsSpeed = new ClassParts();

        public Microsoft.Xna.Framework.Graphics.Model targetmodel;
        public Microsoft.Xna.Framework.Graphics.Model nekomodel;
        /// <summary>
        /// Ten slots indexed by the secondary weapon index. The constructor fills slots 0 to 6, one
        /// per entry of secondaryList. ButtonWeapon assigns gunModel[secondary] to the selected
        /// core's Body part.
        /// </summary>
        Microsoft.Xna.Framework.Graphics.Model[] gunModel = new Microsoft.Xna.Framework.Graphics.Model[10];
        Microsoft.Xna.Framework.Graphics.Model headmodel;
        Microsoft.Xna.Framework.Graphics.Model boxmodel;
        Microsoft.Xna.Framework.Graphics.Model chairModel;
        Microsoft.Xna.Framework.Graphics.Model updownModel;
        Microsoft.Xna.Framework.Graphics.Model rayModel;
        Microsoft.Xna.Framework.Graphics.Model nezumiRModel;
        Microsoft.Xna.Framework.Graphics.Model miniTankModel;
        Microsoft.Xna.Framework.Graphics.Model houdaiModel;
        Microsoft.Xna.Framework.Graphics.Model funeModel;
        Microsoft.Xna.Framework.Graphics.Model fune2Model;
        Microsoft.Xna.Framework.Graphics.Model taihouModel;
        Microsoft.Xna.Framework.Graphics.Model boostModel;
        Microsoft.Xna.Framework.Graphics.Model sankakuModel;
        Microsoft.Xna.Framework.Graphics.Model backModel;
        Microsoft.Xna.Framework.Graphics.Model balModel;
        Microsoft.Xna.Framework.Graphics.Model swordModel;
        Microsoft.Xna.Framework.Graphics.Model missModel;
        Microsoft.Xna.Framework.Graphics.Model spModel;
        Microsoft.Xna.Framework.Graphics.Model bil1model;
        Microsoft.Xna.Framework.Graphics.Model bossShotModel;
        Microsoft.Xna.Framework.Graphics.Model bossShot2Model;
        Microsoft.Xna.Framework.Graphics.Model dengekiModel;
        Microsoft.Xna.Framework.Graphics.Model bodyhitModel;
        Microsoft.Xna.Framework.Graphics.Model windModel;
        Microsoft.Xna.Framework.Graphics.Model whitewindModel;
        Microsoft.Xna.Framework.Graphics.Model blackwindModel;
        Microsoft.Xna.Framework.Graphics.Model blackPoleModel;
        Microsoft.Xna.Framework.Graphics.Model efModel;
        Microsoft.Xna.Framework.Graphics.Model tameModel;
        Microsoft.Xna.Framework.Graphics.Model kozimaModel;

        public Microsoft.Xna.Framework.Graphics.Model gimenmodel;
        public Microsoft.Xna.Framework.Graphics.Model kyumodel;
        public Microsoft.Xna.Framework.Graphics.Model bollmodel;
        public Microsoft.Xna.Framework.Graphics.Model fuyouModel;
        public Microsoft.Xna.Framework.Graphics.Model soldierModel;
        public Microsoft.Xna.Framework.Graphics.Model shieldmodel;
        public Microsoft.Xna.Framework.Graphics.Model shield2model;
        public Microsoft.Xna.Framework.Graphics.Model s_shieldmodel;
        Microsoft.Xna.Framework.Graphics.Model expmodel;
        Microsoft.Xna.Framework.Graphics.Model call1Model;
        public Microsoft.Xna.Framework.Graphics.Model call2Model;
        Microsoft.Xna.Framework.Graphics.Model smokeModel;
        Microsoft.Xna.Framework.Graphics.Model laserModel;
        Microsoft.Xna.Framework.Graphics.Model laser2Model;
        Microsoft.Xna.Framework.Graphics.Model beemModel;
        Microsoft.Xna.Framework.Graphics.Model bomModel;
        Microsoft.Xna.Framework.Graphics.Model qModel;
        public Microsoft.Xna.Framework.Graphics.Model breakTreeModel;
        public Microsoft.Xna.Framework.Graphics.Model flashTreeModel;
        public Microsoft.Xna.Framework.Graphics.Model s_breakTreeModel;
        public Microsoft.Xna.Framework.Graphics.Model s_qModel;
        public Microsoft.Xna.Framework.Graphics.Model s_soldierModel;
        public Microsoft.Xna.Framework.Graphics.Model s_treeModel;
        Microsoft.Xna.Framework.Graphics.Model explmodel;
        Microsoft.Xna.Framework.Graphics.Model treemodel;
        Microsoft.Xna.Framework.Graphics.Model bossLoadModel;
        Microsoft.Xna.Framework.Graphics.Model zakoLoadModel;
        public Microsoft.Xna.Framework.Graphics.Model wallModel1;
        Microsoft.Xna.Framework.Graphics.Model rokeModel;
        Microsoft.Xna.Framework.Graphics.Model speedModel;
        Microsoft.Xna.Framework.Graphics.Model shadowmodel;
        Microsoft.Xna.Framework.Graphics.Model tvmodel;
        public Microsoft.Xna.Framework.Graphics.Model s_tvmodel;
        Microsoft.Xna.Framework.Graphics.Model homingmodel;
        Microsoft.Xna.Framework.Graphics.Model senkaimodel;
        Microsoft.Xna.Framework.Graphics.Model tama;
        public Microsoft.Xna.Framework.Graphics.Model tablemodel;
        Microsoft.Xna.Framework.Graphics.Model cubemodel;
        Microsoft.Xna.Framework.Graphics.Model traymodel;
        Microsoft.Xna.Framework.Graphics.Model rackmodel;
        Microsoft.Xna.Framework.Graphics.Model poleModel;
        Microsoft.Xna.Framework.Graphics.Model cheeseModel;
        Microsoft.Xna.Framework.Graphics.Model saikoroModel;
        Microsoft.Xna.Framework.Graphics.Model flashModel;
        Microsoft.Xna.Framework.Graphics.Model nikukyuuModel;
        Microsoft.Xna.Framework.Graphics.Model umaModel;
        Microsoft.Xna.Framework.Graphics.Model bunbunModel;
        Microsoft.Xna.Framework.Graphics.Model beemtameModel;
        Microsoft.Xna.Framework.Graphics.Model tankModel;
        Microsoft.Xna.Framework.Graphics.Model glutathioneModel;

        public Microsoft.Xna.Framework.Graphics.Model bodymodel;
        public Microsoft.Xna.Framework.Graphics.Model bodymodel2;
        public Microsoft.Xna.Framework.Graphics.Model bodymodel3;
        public Microsoft.Xna.Framework.Graphics.Model bodymodelst;
        public Microsoft.Xna.Framework.Graphics.Model lastModel;
        public Microsoft.Xna.Framework.Graphics.Model lastLegsModel;
        public Microsoft.Xna.Framework.Graphics.Model tatikomaModel;
        public Microsoft.Xna.Framework.Graphics.Model kodomomodel;
        Microsoft.Xna.Framework.Graphics.Model rootamodel;
        Microsoft.Xna.Framework.Graphics.Model kitimodel;
        Microsoft.Xna.Framework.Graphics.Model koteimodel;
        Microsoft.Xna.Framework.Graphics.Model lastbodyModel;

        public Microsoft.Xna.Framework.Graphics.Texture2D shadowtexture;
        /// <summary>
        /// Loaded per language in Update and set back to null when the battle starts. Draw skips
        /// the frame strip and the zoom square while it is null.
        /// </summary>
        Microsoft.Xna.Framework.Graphics.Texture2D frametexture;

        /// <summary>
        /// Effect handed to every animated model loaded in the constructor. It is public, so other
        /// code can reach the same instance.
        /// </summary>
        public Microsoft.Xna.Framework.Graphics.Effect cartoonEffectExt;

        /// <summary>
        /// Strip of 32-pixel rows drawn for negative centre messages at source y = -centerMessage *
        /// 32 - 32. Secondary weapons therefore occupy rows from y 0, and options start at y 256;
        /// see the mapping in ButtonWeapon.
        /// </summary>
        public Microsoft.Xna.Framework.Graphics.Texture2D weaponTexture;
        public Microsoft.Xna.Framework.Graphics.Texture2D mousetexture;
        /// <summary>
        /// Background drawn additively at brightness color. It is null until Update loads it and
        /// becomes null again once the battle starts; Draw checks for null before drawing it.
        /// </summary>
        public Microsoft.Xna.Framework.Graphics.Texture2D maketexture;
        public Microsoft.Xna.Framework.Graphics.Texture2D hittexture;
        /// <summary>
        /// On initialisation Update assigns this texture to ClassTool.buttonTexture, so the buttons
        /// on this screen are drawn from it.
        /// </summary>
        public Microsoft.Xna.Framework.Graphics.Texture2D customizeTexture;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClassMake(Game1 g,ContentManager content)
        {
            // The steps below follow a required order. Assets load first, then partsList is filled
            // and numbered, then the shared effect templates are configured. soundParts needs g
            // before Update can play the background track through it.
            this.g = g;
            soundParts.g = g;

            // All static models share this one effect instance. Each ChangeEffectUsedByModel call
            // receives the asset path, this effect and the content manager, and its result is
            // stored in the field on the left.
            Microsoft.Xna.Framework.Graphics.Effect botai = content.Load<Effect>("model/CartoonEffect");

            rayModel= ClassTool.ChangeEffectUsedByModel("model/tuibi", botai, content);
            boxmodel = ClassTool.ChangeEffectUsedByModel("model/box", botai, content);
            bil1model = ClassTool.ChangeEffectUsedByModel("model/bil1", botai, content);
            efModel = ClassTool.ChangeEffectUsedByModel("model/ef", botai, content);
            tameModel = ClassTool.ChangeEffectUsedByModel("model/tame", botai, content);
            kozimaModel = ClassTool.ChangeEffectUsedByModel("model/kozima", botai, content);
            headmodel = ClassTool.ChangeEffectUsedByModel("model/head", botai, content);
            balModel = ClassTool.ChangeEffectUsedByModel("model/bal", botai, content);
            beemtameModel = ClassTool.ChangeEffectUsedByModel("model/beemtame", botai, content);
            swordModel = ClassTool.ChangeEffectUsedByModel("model/sword", botai, content);
            rootamodel = ClassTool.ChangeEffectUsedByModel("model/roota", botai, content);
            kitimodel = ClassTool.ChangeEffectUsedByModel("model/kiti", botai, content);
            saikoroModel = ClassTool.ChangeEffectUsedByModel("model/saikoro", botai, content);
            flashModel = ClassTool.ChangeEffectUsedByModel("model/flash", botai, content);
            // Several fields load assets whose names differ from the field name: umaModel from
            // gshot, homingmodel from hou, chairModel from isu, traymodel from worp_mdl and
            // nezumiRModel from tyuur. Search by asset path when tracing where a model comes from.
            umaModel = ClassTool.ChangeEffectUsedByModel("model/gshot", botai, content);
            kyumodel = ClassTool.ChangeEffectUsedByModel("model/kyu", botai, content);
            backModel = ClassTool.ChangeEffectUsedByModel("model/back", botai, content);
            shieldmodel = ClassTool.ChangeEffectUsedByModel("model/shield", botai, content);
            shield2model = ClassTool.ChangeEffectUsedByModel("model/shield2", botai, content);
            s_shieldmodel = ClassTool.ChangeEffectUsedByModel("model/s_shield", botai, content);
            expmodel = ClassTool.ChangeEffectUsedByModel("model/exp", botai, content);
            explmodel = ClassTool.ChangeEffectUsedByModel("model/expl", botai, content);
            laserModel = ClassTool.ChangeEffectUsedByModel("model/laser", botai, content);
            taihouModel = ClassTool.ChangeEffectUsedByModel("model/taihou", botai, content);
            call1Model = ClassTool.ChangeEffectUsedByModel("model/call1", botai, content);
            call2Model = ClassTool.ChangeEffectUsedByModel("model/call2", botai, content);
            laser2Model = ClassTool.ChangeEffectUsedByModel("model/laser2", botai, content);
            smokeModel = ClassTool.ChangeEffectUsedByModel("model/smoke", botai, content);
            beemModel = ClassTool.ChangeEffectUsedByModel("model/beem", botai, content);
            bomModel = ClassTool.ChangeEffectUsedByModel("model/bom", botai, content);
            treemodel = ClassTool.ChangeEffectUsedByModel("model/tree", botai, content);
            bossLoadModel = ClassTool.ChangeEffectUsedByModel("model/bossload", botai, content);
            zakoLoadModel = ClassTool.ChangeEffectUsedByModel("model/zakoload", botai, content);
            speedModel = ClassTool.ChangeEffectUsedByModel("model/speed", botai, content);
            shadowmodel = ClassTool.ChangeEffectUsedByModel("model/shadow", botai, content);
            tama = ClassTool.ChangeEffectUsedByModel("model/tama", botai, content);
            homingmodel = ClassTool.ChangeEffectUsedByModel("model/hou", botai, content);
            cheeseModel = ClassTool.ChangeEffectUsedByModel("model/cheese", botai, content);
            senkaimodel = ClassTool.ChangeEffectUsedByModel("model/senkai", botai, content);
            gimenmodel = ClassTool.ChangeEffectUsedByModel("model/gimen", botai, content);
            wallModel1 = ClassTool.ChangeEffectUsedByModel("model/wall1", botai, content);
            tablemodel = ClassTool.ChangeEffectUsedByModel("model/table", botai, content);
            cubemodel = ClassTool.ChangeEffectUsedByModel("model/cube", botai, content);
            tvmodel = ClassTool.ChangeEffectUsedByModel("model/tv", botai, content);
            s_tvmodel = ClassTool.ChangeEffectUsedByModel("model/s_tv", botai, content);
            windModel = ClassTool.ChangeEffectUsedByModel("model/wind", botai, content);
            whitewindModel = ClassTool.ChangeEffectUsedByModel("model/whitewind", botai, content);
            blackwindModel = ClassTool.ChangeEffectUsedByModel("model/blackwind", botai, content);
            blackPoleModel = ClassTool.ChangeEffectUsedByModel("model/blackPole", botai, content);
            traymodel = ClassTool.ChangeEffectUsedByModel("model/worp_mdl", botai, content);
            rackmodel = ClassTool.ChangeEffectUsedByModel("model/rack", botai, content);
            poleModel = ClassTool.ChangeEffectUsedByModel("model/pole", botai, content);
            breakTreeModel = ClassTool.ChangeEffectUsedByModel("model/breaktree", botai, content);
            flashTreeModel = ClassTool.ChangeEffectUsedByModel("model/flashtree", botai, content);
            s_qModel = ClassTool.ChangeEffectUsedByModel("model/s_q", botai, content);
            s_breakTreeModel = ClassTool.ChangeEffectUsedByModel("model/s_breaktree", botai, content);
            s_soldierModel = ClassTool.ChangeEffectUsedByModel("model/s_soldier", botai, content);
            s_treeModel = ClassTool.ChangeEffectUsedByModel("model/s_tree", botai, content);
            nikukyuuModel = ClassTool.ChangeEffectUsedByModel("model/nikukyuu", botai, content);

            chairModel = ClassTool.ChangeEffectUsedByModel("model/isu", botai, content);
            updownModel = ClassTool.ChangeEffectUsedByModel("model/updown", botai, content);
            boostModel = ClassTool.ChangeEffectUsedByModel("model/boost", botai, content);

            bossShotModel = ClassTool.ChangeEffectUsedByModel("model/bossshot", botai, content);
            bossShot2Model = ClassTool.ChangeEffectUsedByModel("model/bossshot2", botai, content);
            dengekiModel = ClassTool.ChangeEffectUsedByModel("model/dengeki", botai, content);
            bodyhitModel = ClassTool.ChangeEffectUsedByModel("model/bodyhit", botai, content);
            spModel = ClassTool.ChangeEffectUsedByModel("model/sp", botai, content);
            sankakuModel = ClassTool.ChangeEffectUsedByModel("model/sankaku", botai, content);

            // shadowtexture has to be loaded here, before the ChangeEffectUsedByModelAnm calls
            // further down, because every one of them receives it as an argument.
            shadowtexture = content.Load<Texture2D>("image/shadow");
            mousetexture = content.Load<Texture2D>("image/mouse");
            customizeTexture = content.Load<Texture2D>("image/customize");
            
            hittexture = content.Load<Texture2D>("image/hit");
            // The post-process effect is stored on Game1 rather than in this class; this
            // constructor is only where it gets loaded.
            g.postprocessEffect = content.Load<Effect>("model/PostprocessEffect");

            // Comes from a different content folder than CartoonEffect. All animated models below
            // take this effect, so this load must stay above them.
            cartoonEffectExt = content.Load<Effect>("Content/MyShader");

             // Animated models go through the Anm variant, which takes the extended effect and the
             // shadow texture. The static models above take only CartoonEffect.
             qModel = ClassTool.ChangeEffectUsedByModelAnm("model/q", cartoonEffectExt, content, shadowtexture);
             fuyouModel = ClassTool.ChangeEffectUsedByModelAnm("model/fuyou", cartoonEffectExt, content, shadowtexture);
            bodymodel = ClassTool.ChangeEffectUsedByModelAnm("model/body", cartoonEffectExt, content, shadowtexture);
            lastbodyModel = ClassTool.ChangeEffectUsedByModelAnm("model/lastbody", cartoonEffectExt, content, shadowtexture);
            lastModel = ClassTool.ChangeEffectUsedByModelAnm("model/last", cartoonEffectExt, content, shadowtexture);
            lastLegsModel = ClassTool.ChangeEffectUsedByModelAnm("model/legs", cartoonEffectExt, content, shadowtexture);
             bodymodel2 = ClassTool.ChangeEffectUsedByModelAnm("model/body2", cartoonEffectExt, content, shadowtexture);
             bodymodel3 = ClassTool.ChangeEffectUsedByModelAnm("model/body3", cartoonEffectExt, content, shadowtexture);
             bodymodelst = ClassTool.ChangeEffectUsedByModelAnm("model/bodyst", cartoonEffectExt, content, shadowtexture);
             tatikomaModel = ClassTool.ChangeEffectUsedByModelAnm("model/tatikoma", cartoonEffectExt, content, shadowtexture);
             kodomomodel = ClassTool.ChangeEffectUsedByModelAnm("model/kodomo", cartoonEffectExt, content, shadowtexture);
             nekomodel = ClassTool.ChangeEffectUsedByModelAnm("model/neko", cartoonEffectExt, content, shadowtexture);
             nezumiRModel = ClassTool.ChangeEffectUsedByModelAnm("model/tyuur", cartoonEffectExt, content, shadowtexture);
             miniTankModel = ClassTool.ChangeEffectUsedByModelAnm("model/minitank", cartoonEffectExt, content, shadowtexture);
             missModel = ClassTool.ChangeEffectUsedByModelAnm("model/miss", cartoonEffectExt, content, shadowtexture);
             houdaiModel = ClassTool.ChangeEffectUsedByModelAnm("model/houdai", cartoonEffectExt, content, shadowtexture);
             funeModel = ClassTool.ChangeEffectUsedByModelAnm("model/fune", cartoonEffectExt, content, shadowtexture);

             fune2Model = ClassTool.ChangeEffectUsedByModelAnm("model/fune2", cartoonEffectExt, content, shadowtexture);
             bunbunModel = ClassTool.ChangeEffectUsedByModelAnm("model/bunbun", cartoonEffectExt, content, shadowtexture);
             tankModel = ClassTool.ChangeEffectUsedByModelAnm("model/tank", cartoonEffectExt, content, shadowtexture);
             glutathioneModel = ClassTool.ChangeEffectUsedByModelAnm("model/glutathione", cartoonEffectExt, content, shadowtexture);
             rokeModel = ClassTool.ChangeEffectUsedByModelAnm("model/roke", cartoonEffectExt, content, shadowtexture);
             bollmodel = ClassTool.ChangeEffectUsedByModelAnm("model/boll", cartoonEffectExt, content, shadowtexture);
             
             // Slots 0 to 6 line up with the seven secondaryList indices. Slot 6 comes from
             // tatikomagun rather than gun6, and slots 7 to 9 are never filled.
             gunModel[0] = ClassTool.ChangeEffectUsedByModelAnm("model/gun0", cartoonEffectExt, content, shadowtexture);
            gunModel[1] = ClassTool.ChangeEffectUsedByModelAnm("model/gun1", cartoonEffectExt, content, shadowtexture);
            gunModel[2] = ClassTool.ChangeEffectUsedByModelAnm("model/gun2", cartoonEffectExt, content, shadowtexture);
            gunModel[3] = ClassTool.ChangeEffectUsedByModelAnm("model/gun3", cartoonEffectExt, content, shadowtexture);
            gunModel[4] = ClassTool.ChangeEffectUsedByModelAnm("model/gun4", cartoonEffectExt, content, shadowtexture);
            gunModel[5] = ClassTool.ChangeEffectUsedByModelAnm("model/gun5", cartoonEffectExt, content, shadowtexture);
            gunModel[6] = ClassTool.ChangeEffectUsedByModelAnm("model/tatikomagun", cartoonEffectExt, content, shadowtexture);
            soldierModel = ClassTool.ChangeEffectUsedByModelAnm("model/soldier", cartoonEffectExt, content, shadowtexture);
            koteimodel = ClassTool.ChangeEffectUsedByModelAnm("model/kotei", cartoonEffectExt, content, shadowtexture);

            // partsList entry 0, the first player core. Entry 6 uses this object as its bone, and
            // the loop at the end numbers entries by position. Inserting a template before this
            // one would shift every no value and the bone reference.
            ClassAnmParts ap = new ClassAnmParts();
            ap.type = Type.Core;
            ap.size = 1.0f;
            ap.Model = bodymodel;
            ap.actionFlag = Action.CLump | Action.BoostRot | Action.Run | Action.PlayerFit;
            ap.bs.Radius = 0.023f;
            partsList.Add(ap);

            // The local p is reused for each template that follows. Each assignment of new
            // ClassParts creates a fresh object that is added once, so later settings never touch
            // earlier entries.
            ClassParts p = new ClassParts();
            p.type = Type.Primary;
            p.size = 0.02f;
            p.bs.Radius = 0.008f;
            p.hitFlag = true;
            p.actionFlag = Action.Fit | Action.Run;
            partsList.Add(p);

            p = new ClassParts();
            p.type = Type.Homing;
            p.size = 0.006f;
            p.actionFlag = Action.Fit;
            partsList.Add(p);

            p = new ClassParts();
            p.type = Type.Body;
            p.model = rootamodel;
            p.size = 0.2f;
            p.actionFlag = Action.BodyRot | Action.NeckRot;
            partsList.Add(p);

            // Bullet templates store damage and stamina use as negative numbers. Draw negates them
            // for its stats lines. This entry is a Primary bullet, so it never appears in the
            // secondary stats.
            p = new ClassParts();
            p.type = Type.Bullet;
            p.bullet = Bullet.Primary;
            p.bulletType = Type.Primary;
            p.hitLost = false;
            p.name = "BLAZE";
            p.drawType = DrawType.Alpha;
            // Written as a product; the stored value is -460.
            p.damege = -46 * 10;
            p.size = 0.06f;
            p.useStamina = -280;
            p.Model = tama;
            p.lighting = 1;
            partsList.Add(p);

            // First entry of secondaryList, so it is secondary index 0. Update always unlocks it,
            // and the stats lines show it as DAMAGE : 25 and ENERGY : 10.
            p = new ClassParts();
            p.type = Type.Bullet;
            p.bullet = Bullet.Secondary;
            p.drawType = DrawType.Alpha;
            p.bulletType = Type.Secondary;
            p.useStamina = -10;
            p.name = "RAY";
            p.damege = -25;
            p.size = 0.01f;
            p.Model = umaModel;
            p.lighting = 1;
            partsList.Add(p);
            // The same object goes into both lists. ButtonWeapon clones from secondaryList, so
            // this template itself is never attached to a core.
            secondaryList.Add(p);

            // No type is set here, so this entry keeps the ClassParts default. Its bone is
            // partsList[0], which is why the first core must already be in the list at this point.
            p = new ClassParts();
            p.actionFlag = Action.Fit | Action.PlayerFit;
            p.bone = (ClassParts)partsList[0];
            p.size = 0.009f;
            p.bs.Radius = 0.007f;
            partsList.Add(p);

            p = new ClassParts();
            p.type = Type.Wing;
            p.size = 0.07f;
            p.actionFlag = Action.Fit | Action.PlayerFit;
            p.bs.Radius = 0.07f;
            partsList.Add(p);

            p = new ClassParts();
            p.bs.Radius = 0.007f;
            p.type = Type.Secondary;
            p.size = 0.01f;
            p.actionFlag = Action.Fit | Action.PlayerFit;
            partsList.Add(p);

            p = new ClassParts();
            p.type = Type.Neck;
            p.size = 0.006f;
            p.Model = tama;
            p.actionFlag = Action.Fit | Action.Run;
            partsList.Add(p);

            p = new ClassParts();
            p.drawType = DrawType.Alpha;
            p.type = Type.Neck;
            p.model = shadowmodel;
            p.lighting = 1;
            p.size = 0.06f;
            partsList.Add(p);

            p = new ClassParts();
            p.type = Type.Shield;
            p.size = 0.07f;
            p.actionFlag = Action.Fit | Action.Run;
            partsList.Add(p);

            // Second animated player core. Its flags and radius are the same as entry 0; only the
            // model differs.
            ap = new ClassAnmParts();
            ap.type = Type.Core;
            ap.size = 1.0f;
            ap.Model = bodymodel2;
            ap.actionFlag = Action.CLump | Action.BoostRot | Action.Run | Action.PlayerFit;
            ap.bs.Radius = 0.023f;
            partsList.Add(ap);

            // A Core that draws with DrawType.Anm while using the static box model, and that has
            // only CLump and Run in its action flags.
            p = new ClassParts();
            p.type = Type.Core;
            p.drawType = DrawType.Anm;
            p.size = 0.5f;
            p.Model = boxmodel;
            p.actionFlag = Action.CLump | Action.Run;
            partsList.Add(p);

            // Some cores are added to g.enemy as well as to partsList. The choice is made per
            // template below, not by class; for example, the second ClassNekoParts is left out of
            // g.enemy.
            ClassBigNezumiParts bnp = new ClassBigNezumiParts();
            bnp.type = Type.Core;
            bnp.size = 1.0f;
            bnp.Model = nezumiRModel;
            bnp.actionFlag = Action.CLump | Action.BoostRot | Action.Run | Action.PlayerFit;
            bnp.bs.Radius = 0.15f;
            partsList.Add(bnp);
            g.enemy.Add(bnp);

            ClassNekoParts nkp = new ClassNekoParts();
            nkp.type = Type.Core;
            nkp.size = 1.0f;
            nkp.Model = nekomodel;
            nkp.actionFlag = Action.CLump | Action.BoostRot | Action.Run | Action.PlayerFit;
            nkp.bs.Radius = 0.19f;
            partsList.Add(nkp);
            g.enemy.Add(nkp);

            p = new ClassParts();
            p.type = Type.Bullet;
            p.drawType = DrawType.Alpha;
            p.damege = -100;
            p.bullet = Bullet.Homing;
            p.reload = 120;
            p.size = 0.01f;
            p.lighting = 1;
            p.useStamina = -240;
            p.name = "STANDARD MISSILE";
            p.Model = homingmodel;
            p.bulletType = Type.Homing;
            p.hitFlag = false;
            p.bs.Radius = 0.02f;
            partsList.Add(p);

            // Same class as the previous core, but it is not added to g.enemy and has no PlayerFit
            // in its action flags.
            nkp = new ClassNekoParts();
            nkp.type = Type.Core;
            nkp.size = 1.0f;
            nkp.Model = kodomomodel;
            nkp.actionFlag = Action.CLump | Action.BoostRot | Action.Run;
            nkp.bs.Radius = 0.125f;
            partsList.Add(nkp);

            ClassNezumiParts nezumip = new ClassNezumiParts();
            nezumip.type = Type.Core;
            nezumip.size = 1.0f;
            nezumip.Model = funeModel;
            nezumip.actionFlag = Action.CLump | Action.BoostRot | Action.Run;
            nezumip.bs.Radius = 0.02f;
            partsList.Add(nezumip);

            // Secondary bullet that is not added to secondaryList, so it cannot be picked on this
            // screen.
            p = new ClassParts();
            p.type = Type.Bullet;
            p.damege = -30;
            p.bullet = Bullet.Saikoro;
            p.bulletType = Type.Secondary;
            p.drawType = DrawType.Alpha;
            p.reload = 6;
            p.size = 0.01f;
            p.Model = saikoroModel;
            p.bs.Radius = 0.01f;
            partsList.Add(p);

            p = new ClassParts();
            p.type = Type.Bullet;
            p.damege = -240;
            p.bullet = Bullet.Nikukyuu;
            p.size = 0.03f;
            p.drawType = DrawType.Alpha;
            p.reload = 0;
            p.hitLost = false;
            p.Model = nikukyuuModel;
            p.useStamina = -100;
            p.bulletType = Type.Primary;
            p.bs.Radius = 0.06f;
            partsList.Add(p);

            nezumip = new ClassNezumiParts();
            nezumip.type = Type.Core;
            nezumip.size = 1.0f;
            nezumip.Model = miniTankModel;
            nezumip.actionFlag = Action.CLump | Action.BoostRot | Action.Run | Action.PlayerFit;
            nezumip.bs.Radius = 0.047f;
            partsList.Add(nezumip);
            g.enemy.Add(nezumip);

            nezumip = new ClassNezumiParts();
            nezumip.type = Type.Core;
            nezumip.size = 1.0f;
            nezumip.Model = missModel;
            nezumip.actionFlag = Action.CLump | Action.BoostRot | Action.Run | Action.PlayerFit;
            nezumip.bs.Radius = 0.017f;
            partsList.Add(nezumip);
            g.enemy.Add(nezumip);

            nezumip = new ClassNezumiParts();
            nezumip.type = Type.Core;
            nezumip.size = 1.0f;
            nezumip.Model = bollmodel;
            nezumip.actionFlag = Action.CLump | Action.BoostRot | Action.Run;
            // Scales the default bounding-sphere radius instead of setting a value, so the result
            // depends on whatever radius ClassNezumiParts starts with.
            nezumip.bs.Radius *= 0.5f;
            partsList.Add(nezumip);

            p = new ClassParts();
            p.type = Type.Bullet;
            p.damege = -40;
            p.drawType = DrawType.Alpha;
            p.bullet = Bullet.Laser;
            p.useStamina = -50;
            p.name = "LOCKON LASER";
            p.size = 0.004f;
            p.Model = laserModel;
            p.lighting = 1;
            partsList.Add(p);

            nezumip = new ClassNezumiParts();
            nezumip.type = Type.Core;
            nezumip.size = 1.0f;
            nezumip.Model = bunbunModel;
            nezumip.actionFlag = Action.CLump | Action.BoostRot | Action.Run | Action.PlayerFit;
            nezumip.bs.Radius = 0.027f;
            partsList.Add(nezumip);
            g.enemy.Add(nezumip);

            nezumip = new ClassNezumiParts();
            nezumip.type = Type.Core;
            nezumip.size = 1.0f;
            nezumip.Model = houdaiModel;
            nezumip.actionFlag = Action.CLump | Action.Run | Action.PlayerFit;
            nezumip.bs.Radius = 0.187f;
            nezumip.shadowFlag = false;
            partsList.Add(nezumip);
            g.enemy.Add(nezumip);

            // Secondary index 1; unlocked by Update. It fires every 3 reload counts and costs 1
            // energy per shot.
            p = new ClassParts();
            p.type = Type.Bullet;
            p.damege = -3;
            p.reload = 3;
            p.useStamina = -1;
            p.bullet = Bullet.Balkan;
            p.bulletType = Type.Secondary;
            p.name = "BALKAN";
            p.size = 0.01f;
            p.Model = balModel;
            p.bs.Radius = 0.008f;
            partsList.Add(p);
            secondaryList.Add(p);

            ap = new ClassAnmParts();
            ap.type = Type.Core;
            ap.size = 1.0f;
            ap.Model = bodymodel3;
            ap.actionFlag = Action.CLump | Action.BoostRot | Action.Run | Action.PlayerFit;
            ap.bs.Radius = 0.023f;
            partsList.Add(ap);

            p = new ClassParts();
            p.type = Type.Bullet;
            p.damege = -6;
            p.bullet = Bullet.Beem;
            p.bulletType = Type.Primary;
            p.drawType = DrawType.Alpha;
            p.hitLost = false;
            p.size = 5f;
            p.name = "BEAM CANNON";
            p.useStamina = -430;
            p.reload = 40;
            p.lighting = 1;
            p.Model = beemModel;
            p.bs.Radius = 0.04f;
            partsList.Add(p);

            // Secondary index 2; unlocked by Update. It shares the bullet model of BALKAN but is
            // drawn with alpha blending and lighting.
            p = new ClassParts();
            p.type = Type.Bullet;
            p.reload = 3;
            p.bullet = Bullet.Needle;
            p.drawType = DrawType.Alpha;
            p.bulletType = Type.Secondary;
            p.damege = -3;
            p.useStamina = -1;
            p.name = "NEEDLE GUN";
            p.size = 0.1f;
            p.Model = balModel;
            p.lighting = 1;
            p.bs.Radius = 0.004f;
            partsList.Add(p);
            secondaryList.Add(p);

            bnp = new ClassBigNezumiParts();
            bnp.type = Type.Core;
            bnp.size = 1.0f;
            bnp.Model = tankModel;
            bnp.actionFlag = Action.CLump | Action.BoostRot | Action.Run | Action.PlayerFit;
            bnp.bs.Radius = 0.057f;
            partsList.Add(bnp);
            g.enemy.Add(bnp);

            p = new ClassParts();
            p.type = Type.Bullet;
            p.drawType = DrawType.Alpha;
            p.damege = -40;
            p.useStamina = -330;
            p.bullet = Bullet.Tadantou;
            p.reload = 220;
            p.size = 0.01f;
            p.lighting = 1;
            p.name = "MULTI MISSILE";
            p.Model = homingmodel;
            p.bulletType = Type.Homing;
            p.bs.Radius = 0.01f;
            partsList.Add(p);

            p = new ClassParts();
            p.type = Type.Bullet;
            p.drawType = DrawType.Alpha;
            p.damege = -40;
            p.bullet = Bullet.MiniHoming;
            p.reload = 120;
            p.name = "MINI MISSILE";
            p.size = 0.01f;
            p.hitFlag = false;
            p.lighting = 1;
            p.useStamina = -80;
            p.Model = homingmodel;
            p.bulletType = Type.Homing;
            p.bs.Radius = 0.02f;
            partsList.Add(p);

            // Shield bullet with zero damage and a bounding-sphere radius of 2.01, far larger than
            // any other template here.
            p = new ClassParts();
            p.type = Type.Bullet;
            p.drawType = DrawType.Alpha;
            p.damege = 0;
            p.useStamina = -150;
            p.bullet = Bullet.Shield;
            p.reload = 700;
            p.size = 0.1f;
            p.hitLost = false;
            p.name = "SHIELD";
            p.lighting = 1;
            p.alpha = 1f;
            p.Model = shieldmodel;
            p.bulletType = Type.Shield;
            p.bs.Radius = 2.01f;
            partsList.Add(p);

            nezumip = new ClassNezumiParts();
            nezumip.type = Type.Core;
            nezumip.size = 1.0f;
            nezumip.Model = rokeModel;
            nezumip.actionFlag = Action.CLump | Action.BoostRot | Action.Run;
            nezumip.bs.Radius = 0.027f;
            partsList.Add(nezumip);

            p = new ClassParts();
            p.type = Type.Bullet;
            p.damege = -190;
            p.bullet = Bullet.Bom;
            p.bulletType = Type.Primary;
            p.drawType = DrawType.Alpha;
            p.name = "SPREAD BOMB";
            p.reload = 1;
            p.size = 0.01f;
            p.Model = saikoroModel;
            p.bs.Radius = 0.09f;
            partsList.Add(p);

            // Its name is the empty string, so Draw's list of bullet names skips it; that list
            // needs a name that is neither null nor empty.
            p = new ClassParts();
            p.type = Type.Bullet;
            p.damege = 0;
            p.bullet = Bullet.Flash;
            p.bulletType = Type.Shield;
            p.drawType = DrawType.Alpha;
            p.name = "";
            p.reload = 500;
            p.size = 0.01f;
            p.hitFlag = false;
            p.Model = call1Model;
            p.bs.Radius = 0.01f;
            partsList.Add(p);

            p = new ClassParts();
            p.type = Type.Bullet;
            p.drawType = DrawType.Alpha;
            p.damege = -30;
            p.bullet = Bullet.Ray;
            p.reload = 15;
            p.size = 0.01f;
            p.hitFlag = false;
            p.lighting = 1;
            p.useStamina = -80;
            p.Model = rayModel;
            p.bulletType = Type.Homing;
            p.bs.Radius = 0.01f;
            partsList.Add(p);

            nezumip = new ClassNezumiParts();
            nezumip.type = Type.Core;
            nezumip.size = 1.0f;
            nezumip.Model = qModel;
            nezumip.actionFlag = Action.CLump | Action.BoostRot | Action.Run;
            nezumip.bs.Radius = 0.027f;
            partsList.Add(nezumip);
            g.enemy.Add(nezumip);

            // Secondary index 3, the last of the four weapons Update unlocks. Indices 4 to 6 start
            // locked.
            p = new ClassParts();
            p.type = Type.Bullet;
            p.bulletType = Type.Secondary;
            p.name = "SNIPE SHOT";
            p.damege = -70;
            p.drawType = DrawType.Alpha;
            p.bullet = Bullet.Awp;
            p.useStamina = -180;
            p.reload = 30;
            p.size = 0.004f;
            p.Model = laserModel;
            p.lighting = 1;
            partsList.Add(p);
            secondaryList.Add(p);

            // Secondary index 4, locked at start. Outside web mode, leaving weapon selection with
            // it shown costs 50 red ore; in web mode it is skipped while locked.
            p = new ClassParts();
            p.type = Type.Bullet;
            p.reload = 3;
            p.bullet = Bullet.Spread;
            p.drawType = DrawType.Alpha;
            p.bulletType = Type.Secondary;
            p.damege = -10;
            p.useStamina = -2;
            p.name = "SPREAD GUN";
            p.size = 0.1f;
            p.Model = flashModel;
            p.lighting = 1;
            p.bs.Radius = 0.004f;
            partsList.Add(p);
            secondaryList.Add(p);

            // Its bulletType is Shield, so ButtonWeapon's swap, which looks only at Secondary
            // bullets, never removes it. The swap also excludes Bullet.Sword explicitly.
            p = new ClassParts();
            p.type = Type.Bullet;
            p.damege = -200;
            p.drawType = DrawType.Alpha;
            p.lighting = 1;
            p.reload = 80;
            p.useStamina = -1;
            p.bullet = Bullet.Sword;
            p.bulletType = Type.Shield;
            p.name = "SWORD";
            p.size = 1f;
            p.Model = swordModel;
            p.bs.Radius = 0.02f;
            partsList.Add(p);

            p = new ClassParts();
            p.type = Type.Body;
            p.model = kitimodel;
            p.size = 0.35f;
            p.bs.Radius = 0.22f;
            p.actionFlag = Action.PositionFit;
            partsList.Add(p);

            ap = new ClassAnmParts();
            ap.type = Type.Core;
            ap.size = 1.0f;
            ap.Model = bodymodelst;
            ap.actionFlag = Action.CLump | Action.BoostRot | Action.Run | Action.PlayerFit;
            ap.bs.Radius = 0.023f;
            partsList.Add(ap);

            p = new ClassParts();
            p.type = Type.Bullet;
            p.drawType = DrawType.Alpha;
            p.damege = -50;
            p.bullet = Bullet.HiSpeedHoming;
            p.reload = 20;
            p.size = 0.01f;
            p.lighting = 1;
            p.hitFlag = false;
            p.useStamina = -210;
            p.name = "HIGHSPEED MISSILE";
            p.Model = homingmodel;
            p.bulletType = Type.Homing;
            p.bs.Radius = 0.02f;
            partsList.Add(p);

            p = new ClassParts();
            p.type = Type.Bullet;
            p.damege = -40;
            p.bullet = Bullet.BossShot;
            p.bulletType = Type.Secondary;
            p.drawType = DrawType.Plus;
            p.reload = 500;
            p.lighting = 1;
            p.size = 0.08f;
            p.useStamina = -50;
            p.Model = bossShotModel;
            p.bs.Radius = 0.05f;
            p.hitFlag = false;
            partsList.Add(p);

            // Body part whose model ButtonWeapon later replaces with gunModel[secondary]. It
            // starts with slot 0, which corresponds to secondary index 0.
            bnp = new ClassBigNezumiParts();
            bnp.type = Type.Body;
            bnp.model = gunModel[0];
            bnp.hitFlag = false;
            bnp.size = 1.0f;
            bnp.actionFlag = Action.None;
            partsList.Add(bnp);

            nezumip = new ClassNezumiParts();
            nezumip.type = Type.Core;
            nezumip.size = 1.0f;
            nezumip.Model = soldierModel;
            nezumip.actionFlag = Action.CLump | Action.BoostRot | Action.Run | Action.PlayerFit;
            nezumip.bs.Radius = 0.023f;
            partsList.Add(nezumip);

            // Secondary index 5. Its alpha of 0.5 is set on the template, so every clone attached
            // by ButtonWeapon starts with it.
            p = new ClassParts();
            p.type = Type.Bullet;
            p.reload = 30;
            p.bullet = Bullet.Tame;
            p.drawType = DrawType.Alpha;
            p.bulletType = Type.Secondary;
            p.damege = -10;
            p.useStamina = -20;
            p.name = "HEAP GUN";
            p.size = 0.1f;
            p.alpha = 0.5f;
            p.Model = kozimaModel;
            p.lighting = 1;
            p.bs.Radius = 0.004f;
            partsList.Add(p);
            secondaryList.Add(p);

            nezumip = new ClassNezumiParts();
            nezumip.type = Type.Core;
            nezumip.size = 1.0f;
            nezumip.Model = lastModel;
            nezumip.actionFlag = Action.CLump | Action.Run | Action.PlayerFit;
            nezumip.bs.Radius = 0.247f;
            partsList.Add(nezumip);

            p = new ClassParts();
            p.type = Type.Bullet;
            p.bullet = Bullet.Tatikoma;
            p.bulletType = Type.Primary;
            p.hitLost = false;
            p.name = "HOUDAN";
            p.drawType = DrawType.Alpha;
            p.damege = -60;
            p.size = 0.06f;
            p.useStamina = -280;
            p.Model = tama;
            p.lighting = 1;
            partsList.Add(p);

            // Secondary index 6, the last entry. Stepping forward from here wraps to index 0, and
            // stepping back from 0 lands here.
            p = new ClassParts();
            p.type = Type.Bullet;
            p.damege = -6;
            p.reload = 4;
            p.useStamina = -17;
            p.bullet = Bullet.Balkan;
            p.bulletType = Type.Secondary;
            p.name = "HEAVY BALKAN";
            p.size = 0.01f;
            p.Model = balModel;
            p.bs.Radius = 0.008f;
            partsList.Add(p);
            secondaryList.Add(p);

            // Body part with a bounding-sphere radius of zero, placed with PositionFit like the
            // other Body template above.
            ClassLastParts lp = new ClassLastParts();
            lp.type = Type.Body;
            lp.model = lastbodyModel;
            lp.size = 1f;
            lp.bs.Radius = 0.0f;
            lp.actionFlag = Action.PositionFit;
            partsList.Add(lp);

            p = new ClassParts();
            p.type = Type.Bullet;
            p.bulletType = Type.Primary;
            p.name = "TAIHOU";
            p.damege = -150;
            p.drawType = DrawType.Alpha;
            p.bullet = Bullet.Taihou;
            p.useStamina = -180;
            p.reload = 30;
            p.size = 0.04f;
            p.Model = kozimaModel;
            p.lighting = 1;
            partsList.Add(p);

            nezumip = new ClassNezumiParts();
            nezumip.type = Type.Core;
            nezumip.size = 1.0f;
            nezumip.Model = fuyouModel;
            nezumip.actionFlag = Action.CLump | Action.BoostRot | Action.Run;
            nezumip.bs.Radius = 0.027f;
            partsList.Add(nezumip);
            g.enemy.Add(nezumip);

            nezumip = new ClassNezumiParts();
            nezumip.type = Type.Core;
            nezumip.size = 1.0f;
            nezumip.Model = lastLegsModel;
            nezumip.actionFlag = Action.CLump | Action.Run | Action.PlayerFit;
            nezumip.bs.Radius = 0.147f;
            partsList.Add(nezumip);

            nezumip = new ClassNezumiParts();
            nezumip.type = Type.Core;
            nezumip.size = 1.0f;
            nezumip.Model = fune2Model;
            nezumip.actionFlag = Action.CLump | Action.BoostRot | Action.Run;
            nezumip.bs.Radius = 0.02f;
            partsList.Add(nezumip);

            p = new ClassParts();
            p.type = Type.Bullet;
            p.damege = -120;
            p.name = "BLACK SHOT";
            p.bullet = Bullet.BigShot;
            p.bulletType = Type.Homing;
            p.drawType = DrawType.Alpha;
            p.reload = 250;
            p.lighting = 1;
            p.size = 0.12f;
            p.useStamina = -150;
            p.Model = bossShot2Model;
            p.bs.Radius = 0.008f;
            p.hitFlag = false;
            partsList.Add(p);

            nezumip = new ClassNezumiParts();
            nezumip.type = Type.Core;
            nezumip.size = 1.0f;
            nezumip.Model = koteimodel;
            nezumip.actionFlag = Action.CLump | Action.Run | Action.PlayerFit;
            nezumip.bs.Radius = 0.02f;
            partsList.Add(nezumip);

            bnp = new ClassBigNezumiParts();
            bnp.type = Type.Core;
            bnp.size = 1.0f;
            bnp.Model = glutathioneModel;
            bnp.actionFlag = Action.CLump | Action.BoostRot | Action.Run | Action.PlayerFit;
            bnp.bs.Radius = 0.017f;
            partsList.Add(bnp);

            p = new ClassParts();
            p.type = Type.Bullet;
            p.damege = -48;
            p.drawType = DrawType.Alpha;
            p.bullet = Bullet.HiLaser;
            p.useStamina = -50;
            p.name = "LOCKON LASER";
            p.size = 0.004f;
            p.Model = laserModel;
            p.lighting = 1;
            partsList.Add(p);

            p = new ClassParts();
            p.type = Type.Bullet;
            p.damege = -40;
            p.bullet = Bullet.BossShot2;
            p.bulletType = Type.Secondary;
            p.drawType = DrawType.Alpha;
            p.reload = 500;
            p.lighting = 1;
            p.size = 0.08f;
            p.useStamina = -50;
            p.Model = bossShot2Model;
            p.bs.Radius = 0.05f;
            p.hitFlag = false;
            partsList.Add(p);

            p = new ClassParts();
            p.type = Type.Bullet;
            p.damege = -40;
            p.bullet = Bullet.Dengeki;
            p.bulletType = Type.Secondary;
            p.drawType = DrawType.Alpha;
            p.reload = 500;
            p.lighting = 1;
            p.size = 0.08f;
            p.useStamina = -50;
            p.Model = dengekiModel;
            p.bs.Radius = 0.05f;
            p.hitFlag = false;
            partsList.Add(p);

            // Primary bullet stored with -2000 damage, the largest magnitude among the templates,
            // and drawn with DrawType.Plus.
            p = new ClassParts();
            p.type = Type.Bullet;
            p.bullet = Bullet.Doomsday;
            p.bulletType = Type.Primary;
            p.hitLost = false;
            p.name = "DOOMSDAY";
            p.drawType = DrawType.Plus;
            p.damege = -2000;
            p.size = 0.06f;
            p.useStamina = -280;
            p.Model = tama;
            p.lighting = 1;
            partsList.Add(p);

            // AddFirst puts each new entry at the front, so after the three inserts the list order
            // is AR, COOLER, ENERGY PACK.
            ClassSecParts sp = new ClassSecParts();
            sp.name = "ENERGY PACK";
            optionParts.AddFirst(sp);
            sp = new ClassSecParts();
            sp.name = "COOLER";
            optionParts.AddFirst(sp);
            sp = new ClassSecParts();
            sp.name = "AR";
            optionParts.AddFirst(sp);

            // Numbers every template by list position and stacks them in a column. X and Y are
            // fixed at -0.11 and 0.21. Z starts at 0.02 and drops by 0.02 per entry, so entry 0
            // sits at Z 0.02, entry 1 at 0 and entry 5 at -0.08.
            float buki = 0;
            int no = 0;
            foreach(ClassParts cp in partsList)
            {
                cp.no = no;
                cp.position.X = -0.11f;
                cp.position.Y = 0.21f;
                cp.position.Z = 0.02f + buki;
                buki -= 0.02f;
                no++;
            }

            // Effect templates from here down are configured once and shared. None of them is
            // added to partsList, so the loop above gives them no number or position.
            partsExpl.type = Type.Neck;
            partsExpl.actionFlag = Action.Expl;
            partsExpl.size = 0.009f;
            partsExpl.alpha = 0.6f;
            partsExpl.Model = explmodel;
            partsExpl.drawType = DrawType.Alpha;
            partsExpl.lighting = 1;

            partsFlash.type = Type.Neck;
            partsFlash.actionFlag = Action.Effect;
            partsFlash.size = 0.08f;
            partsFlash.alpha = 0.6f;
            partsFlash.Model = flashModel;
            partsFlash.drawType = DrawType.Alpha;
            partsFlash.lighting = 1;
            partsFlash.hitFlag = false;

            // partsCros gets a size of 0.0001, far smaller than the other effects, and is the only
            // one here that combines Fit with Effect.
            partsCros.type = Type.Neck;
            partsCros.actionFlag = Action.Fit | Action.Effect;
            partsCros.size = 0.0001f;
            partsCros.alpha = 1f;
            partsCros.Model = efModel;
            partsCros.drawType = DrawType.Alpha;
            partsCros.lighting = 1;
            partsCros.hitFlag = false;

            partsTame.type = Type.Neck;
            partsTame.actionFlag = Action.Effect;
            partsTame.size = 0.04f;
            partsTame.alpha = 0.8f;
            partsTame.Model = tameModel;
            partsTame.drawType = DrawType.Alpha;
            partsTame.lighting = 1;
            partsTame.hitFlag = false;

            partsBack.type = Type.Neck;
            partsBack.actionFlag = Action.None;
            partsBack.size = 0.05f;
            partsBack.alpha = 0.8f;
            partsBack.hitFlag = false;
            partsBack.Model = backModel;
            partsBack.drawType = DrawType.Alpha;
            partsBack.lighting = 1;

            partsBodyHit.type = Type.Neck;
            partsBodyHit.actionFlag = Action.Effect;
            partsBodyHit.size = 0.05f;
            partsBodyHit.alpha = 0.8f;
            partsBodyHit.Model = bodyhitModel;
            partsBodyHit.drawType = DrawType.Alpha;
            partsBodyHit.lighting = 1;
            partsBodyHit.hitFlag = false;

            partsHitEf.type = Type.Neck;
            partsHitEf.actionFlag = Action.Effect;
            partsHitEf.size = 0.04f;
            partsHitEf.alpha = 0.4f;
            partsHitEf.hitFlag = false;
            partsHitEf.Model = saikoroModel;
            partsHitEf.drawType = DrawType.Alpha;
            partsHitEf.lighting = 1;

            // partsBoost, partsSp and the three wind templates share Action.Boost, size 0.01 and
            // alpha 0.2. They differ only in model, and partsBlackWind alone blends with
            // DrawType.Plus.
            partsBoost.type = Type.Neck;
            partsBoost.actionFlag = Action.Boost;
            partsBoost.size = 0.01f;
            partsBoost.alpha = 0.2f;
            partsBoost.Model = boostModel;
            partsBoost.drawType = DrawType.Alpha;
            partsBoost.lighting = 1;
            partsBoost.hitFlag = false;

            partsSp.type = Type.Neck;
            partsSp.actionFlag = Action.Boost;
            partsSp.size = 0.01f;
            partsSp.alpha = 0.2f;
            partsSp.Model = spModel;
            partsSp.drawType = DrawType.Alpha;
            partsSp.lighting = 1;
            partsSp.hitFlag = false;

            // partsLaser, partsTaihou, partsSmoke and partsShield share Action.Laser. partsShield
            // is the only one of them drawn with DrawType.Plus.
            partsLaser.type = Type.Neck;
            partsLaser.actionFlag = Action.Laser;
            partsLaser.size = 0.04f;
            partsLaser.Model = laser2Model;
            partsLaser.drawType = DrawType.Alpha;
            partsLaser.lighting = 1;
            partsLaser.hitFlag = false;

            partsTaihou.type = Type.Neck;
            partsTaihou.actionFlag = Action.Laser;
            partsTaihou.size = 0.005f;
            partsTaihou.Model = taihouModel;
            partsTaihou.drawType = DrawType.Alpha;
            partsTaihou.lighting = 1;
            partsTaihou.hitFlag = false;

            partsSmoke.type = Type.Neck;
            partsSmoke.actionFlag = Action.Laser;
            partsSmoke.size = 0.08f;
            partsSmoke.Model = smokeModel;
            partsSmoke.drawType = DrawType.Alpha;
            partsSmoke.lighting = 1;
            partsSmoke.alpha = 0.5f;
            partsSmoke.hitFlag = false;

            partsShield.type = Type.Neck;
            partsShield.actionFlag = Action.Laser;
            partsShield.size = 0.04f;
            partsShield.Model = shield2model;
            partsShield.drawType = DrawType.Plus;
            partsShield.lighting = 1;
            partsShield.alpha = 0.5f;
            partsShield.hitFlag = false;

            partsWind.type = Type.Neck;
            partsWind.actionFlag = Action.Boost;
            partsWind.size = 0.01f;
            partsWind.alpha = 0.2f;
            partsWind.Model = windModel;
            partsWind.drawType = DrawType.Alpha;
            partsWind.lighting = 1;
            partsWind.hitFlag = false;

            partsWhiteWind.type = Type.Neck;
            partsWhiteWind.actionFlag = Action.Boost;
            partsWhiteWind.size = 0.01f;
            partsWhiteWind.alpha = 0.2f;
            partsWhiteWind.Model = whitewindModel;
            partsWhiteWind.drawType = DrawType.Alpha;
            partsWhiteWind.lighting = 1;
            partsWhiteWind.hitFlag = false;

            partsBlackWind.type = Type.Neck;
            partsBlackWind.actionFlag = Action.Boost;
            partsBlackWind.size = 0.01f;
            partsBlackWind.alpha = 0.2f;
            partsBlackWind.Model = blackwindModel;
            partsBlackWind.drawType = DrawType.Plus;
            partsBlackWind.lighting = 1;
            partsBlackWind.hitFlag = false;

            partsBlackPole.hitFlag = false;
            partsBlackPole.type = Type.Neck;
            partsBlackPole.actionFlag = Action.None;
            partsBlackPole.size = 0.05f;
            partsBlackPole.alpha = 1f;
            partsBlackPole.Model = blackPoleModel;
            partsBlackPole.drawType = DrawType.Alpha;
            partsBlackPole.lighting = 1;
            
            partsRay.type = Type.Neck;
            partsRay.actionFlag = Action.Effect;
            partsRay.size = 0.6f;
            partsRay.alpha = 0.9f;
            partsRay.Model = beemModel;
            partsRay.drawType = DrawType.Alpha;
            partsRay.lighting = 1;
            partsRay.hitFlag = false;

            partsBom.type = Type.Neck;
            partsBom.actionFlag = Action.None;
            partsBom.size = 0.01f;
            partsBom.alpha = 0.5f;
            partsBom.Model = bomModel;
            partsBom.drawType = DrawType.Alpha;
            partsBom.lighting = 1;
            partsBom.hitFlag = false;

            partsSankaku.type = Type.Neck;
            partsSankaku.actionFlag = Action.Phenomenon;
            partsSankaku.size = 0.02f;
            partsSankaku.alpha = 0.7f;
            partsSankaku.Model = sankakuModel;
            partsSankaku.drawType = DrawType.Alpha;
            partsSankaku.lighting = 1;
            partsSankaku.hitFlag = false;

            partsBeem.type = Type.Neck;
            partsBeem.actionFlag = Action.Expl;
            partsBeem.size = 0.14f;
            partsBeem.Model = beemtameModel;
            partsBeem.drawType = DrawType.Alpha;
            partsBeem.lighting = 1;
            partsBeem.hitFlag = false;

            // The three tree templates and partsBreak receive g directly. None of the other effect
            // or wall templates configured here is given g.
            partsTree.type = Type.Tree;
            partsTree.actionFlag = Action.None;
            partsTree.model = treemodel;
            partsTree.size = 0.19f;
            partsTree.drawType = DrawType.Alpha;
            partsTree.lighting = 1;
            partsTree.hitFlag = false;
            partsTree.g = g;

            partsBreakTree.type = Type.Tree;
            partsBreakTree.actionFlag = Action.None;
            partsBreakTree.model = breakTreeModel;
            partsBreakTree.size = 0.1f;
            partsBreakTree.drawType = DrawType.Alpha;
            partsBreakTree.lighting = 1;
            partsBreakTree.hitFlag = false;
            partsBreakTree.g = g;

            partsFlashTree.type = Type.Tree;
            partsFlashTree.actionFlag = Action.None;
            partsFlashTree.model = flashTreeModel;
            partsFlashTree.size = 0.2f;
            partsFlashTree.drawType = DrawType.Plus;
            partsFlashTree.lighting = 1;
            partsFlashTree.hitFlag = false;
            partsFlashTree.g = g;

            partsBreak.type = Type.Neck;
            partsBreak.actionFlag = Action.None;
            partsBreak.model = s_qModel;
            partsBreak.size = 0.1f;
            partsBreak.drawType = DrawType.Alpha;
            partsBreak.lighting = 1;
            partsBreak.hitFlag = false;
            partsBreak.g = g;

            // partsBoss and partsZako use sizes of 25.1 and 4.1, far larger than the effect
            // templates above.
            partsBoss.type = Type.Neck;
            partsBoss.actionFlag = Action.None;
            partsBoss.model = bossLoadModel;
            partsBoss.size = 25.1f;
            partsBoss.drawType = DrawType.Alpha;
            partsBoss.lighting = 1;
            partsBoss.hitFlag = false;

            partsZako.type = Type.Neck;
            partsZako.actionFlag = Action.None;
            partsZako.model = zakoLoadModel;
            partsZako.size = 4.1f;
            partsZako.drawType = DrawType.Alpha;
            partsZako.lighting = 1;
            partsZako.hitFlag = false;

            // Wall templates carry a boxSize next to their uniform size. partsTable and
            // partsUpDown share the same box dimensions while their sizes differ, 1.3 against
            // 0.16.
            partsBox.type = Type.Wall;
            partsBox.actionFlag = Action.None;
            partsBox.boxSize = new Vector3(1f, 1f, 1f);
            partsBox.size = 0.2f;
            partsBox.model = boxmodel;
            partsBox.drawType = DrawType.Noraml;

            // Typed as Neck rather than Wall, yet it is given a boxSize and was constructed with
            // HitBox.Box; hitFlag is false.
            partsWall1.type = Type.Neck;
            partsWall1.actionFlag = Action.None;
            partsWall1.size = 26.15f;
            partsWall1.boxSize = new Vector3(0.042f, 1f, 0.645f);
            partsWall1.model = wallModel1;
            partsWall1.drawType = DrawType.Noraml;
            partsWall1.hitFlag = false;

            partsSpeed.type = Type.Neck;
            partsSpeed.actionFlag = Action.None;
            partsSpeed.size = 0.05f;
            partsSpeed.model = speedModel;
            partsSpeed.drawType = DrawType.Alpha;
            partsSpeed.hitFlag = false;

            partsChair.type = Type.Wall;
            partsChair.actionFlag = Action.None;
            partsChair.boxSize = new Vector3(1f, 1f, 1f);
            partsChair.size = 0.15f;
            partsChair.model = chairModel;
            partsChair.drawType = DrawType.Noraml;

            partsUpDown.type = Type.Wall;
            partsUpDown.actionFlag = Action.None;
            partsUpDown.boxSize = new Vector3(0.5345f, 0.874f, 0.02586f);
            partsUpDown.size = 0.16f;
            partsUpDown.model = updownModel;
            partsUpDown.drawType = DrawType.Alpha;

            partsTable.type = Type.Wall;
            partsTable.actionFlag = Action.None;
            partsTable.model = tablemodel;
            partsTable.drawType = DrawType.Noraml;
            partsTable.boxSize = new Vector3(0.5345f, 0.874f, 0.02586f);
            partsTable.size = 1.3f;

            partsBil.type = Type.Wall;
            partsBil.actionFlag = Action.None;
            partsBil.model = bil1model;
            partsBil.drawType = DrawType.Noraml;
            partsBil.boxSize = new Vector3(0.5345f, 0.874f, 1.186f);
            partsBil.size = 0.5f;
            // partsBil is the only template in this constructor with fogFlag set.
            partsBil.fogFlag = true;
            
            partsGimen.type = Type.Gimen;
            partsGimen.actionFlag = Action.None;
            partsGimen.model = gimenmodel;
            partsGimen.drawType = DrawType.Color;
            partsGimen.lighting = 1;
            partsGimen.alpha = 1f;
            partsGimen.hitFlag = false;

            partsTv.type = Type.Wall;
            partsTv.actionFlag = Action.None;
            partsTv.model = tvmodel;
            partsTv.alpha = 0.7f;
            partsTv.drawType = DrawType.Alpha;
            partsTv.boxSize = new Vector3(0.749f, 0.02745f, 1.04647f);
            partsTv.size = 0.18f;

            partsCube.type = Type.Wall;
            partsCube.actionFlag = Action.Phenomenon;
            partsCube.model = cubemodel;
            partsCube.boxSize = new Vector3(1f, 1f, 1f);
            partsCube.size = 0.06f;
            partsCube.drawType = DrawType.Alpha;
            partsCube.lighting = 1;
            partsCube.alpha = 0.7f;

            // The only template typed as Gate. Its box is all zeros and hitFlag is false.
            partsTray.type = Type.Gate;
            partsTray.actionFlag = Action.None;
            partsTray.model = traymodel;
            partsTray.size = 0.45f;
            partsTray.boxSize = new Vector3(0f, 0f, 0f);
            partsTray.drawType = DrawType.Alpha;
            partsTray.lighting = 1;
            partsTray.hitFlag = false;

            partsRack.type = Type.Wall;
            partsRack.actionFlag = Action.None;
            partsRack.model = rackmodel;
            partsRack.size = 0.8f;
            partsRack.boxSize = new Vector3(1.3085f, 0.347f, 0.338f);
            partsRack.drawType = DrawType.Noraml;

            partsPole.type = Type.Wall;
            partsPole.actionFlag = Action.None;
            partsPole.model = poleModel;
            partsPole.size = 1.4f;
            partsPole.boxSize = new Vector3(0.1475f, 0.1555f, 1f);
            partsPole.drawType = DrawType.Noraml;
        }

        /// <summary>
        /// 組み立て画面描画
        /// </summary>
        public void Draw(Matrix projectionMatrix,Matrix viewMatrix)
        {
            // Draws the 3D cores first, then opens a single additive sprite batch for every 2D
            // overlay and closes it at the end. Any new spBatch.Draw call has to stay between the
            // Begin and End below.
            g.nowPlayer.MakeDraw(g);
            // During weapon selection only the selected core is drawn; otherwise every available
            // frame is drawn.
            foreach (ClassCore cc in useFrame)
            {
                if (!g.nowPlayer.weaponSelect || cc == g.nowPlayer.selectCore)
                {
                    cc.Draw(projectionMatrix, viewMatrix, DrawType.Noraml);
                }
            }
            g.spBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.Texture, SaveStateMode.None);

            if (maketexture != null)
            {
                // color is used for all three channels, so lowering it from the 255 that Update
                // sets dims the background evenly.
                g.spBatch.Draw(maketexture, new Vector2(0, 0), new Color(color, color, color));
            }

            // Finds the selected core's index in g.team. If it is absent, the loop ends with index
            // equal to g.team.Length, which points at the row just past the last core.
            int index;
            for (index = 0; index < g.team.Length; index++)
            {
                if (g.team[index] == g.nowPlayer.selectCore)
                {
                    break;
                }
            }
            // Each team index has its own 64-pixel row, so index 2 reads source y 128 to 191. The
            // destination is fixed at (32, 128).
            Rectangle sorcerect = new Rectangle(0, 0 * 64 + index * 64, 512, 64);
            Rectangle destRect = new Rectangle(
                32,
                (128),
                512,
                64);
            if (frametexture != null && !g.nowPlayer.weaponSelect)
            {
                g.spBatch.Draw(frametexture, destRect, sorcerect, Color.White);

                // Converts the current make position to screen space, so a 192-pixel square can be
                // centred on it.
                Vector3 pv = ClassTool.GetDisp(g.nowPlayer.makePosition[g.nowPlayer.select], projectionMatrix, viewMatrix);

                // dpos follows count / 4 and stops at 32. At dpos 0 the source square is 128
                // pixels wide at (352, 192); at 32 it is 192 wide at (320, 160), both centred on
                // (416, 256). The destination stays 192 pixels, so the image starts at 1.5× and
                // settles at 1× once count reaches 128.
                int dpos = g.nowPlayer.count / 4;
                if (dpos > 32)
                {
                    dpos = 32;
                }
                sorcerect = new Rectangle(320 - dpos + 32, 160 - dpos+32, 192 + dpos * 2 - 64, 192 + dpos * 2 - 64);
                destRect = new Rectangle((int)pv.X - 96, (int)pv.Y - 96, 192, 192);
                g.spBatch.Draw(g.optionItemTexture, destRect, sorcerect, Color.White);
            }

            if (g.nowPlayer.selectCore != null)
            {
                // c counts the names already drawn, so each name goes 16 pixels lower, starting at
                // y 552.
                int c = 0;
                if (!g.nowPlayer.weaponSelect)
                {
                    g.Font.Draw(g, g.nowPlayer.selectCore.name, FontStyle.String, 320, 384);
                }
                // weaponNoUse is cleared here and set again below only if the displayed secondary
                // is locked. In versus mode the block that sets it is skipped, so it stays false.
                // ButtonNext(4) acts on whatever the most recent Draw left here.
                if (g.nowPlayer.weaponSelect && !g.nowPlayer.secSelectFlag)
                {
                    weaponNoUse = false;
                }
                foreach (ClassParts cp in g.nowPlayer.selectCore.list)
                {
                    // Lists bullet parts that are not visible and have a name. ButtonWeapon marks
                    // the secondary clone it attaches as invisible, so that weapon appears in this
                    // list.
                    if (cp.type == Type.Bullet && !cp.visible)
                    {
                        if (cp.name != null && cp.name != "")
                        {
                            g.Font.Draw(g, cp.name, FontStyle.String, 32, 520 + c * 16 + 32);
                            c++;
                        }
                    }

                    if (g.nowPlayer.weaponSelect && !g.nowPlayer.secSelectFlag)
                    {
                        //0ぶきせんたく
                        if (cp.type == Type.Bullet && cp.bulletType == Type.Secondary && cp.bullet != Bullet.Sword)
                        {
                            if (!cp.visible)
                            {
                                if (cp.name != null && !Game1.vsFlag)
                                {
                                    g.Font.Draw(g, cp.name, FontStyle.String, 320, 256 + 48);
                                    // Damage and energy are stored negative and negated for
                                    // display; RAY's -25 and -10 show as 25 and 10.
                                    g.Font.Draw(g, "DAMAGE : " + (-cp.damege), FontStyle.String, 320, 256 + 80);
                                    g.Font.Draw(g, "RELOAD : " + cp.reload, FontStyle.String, 320, 256 + 96);
                                    g.Font.Draw(g, "ENERGY : " + (-cp.useStamina), FontStyle.String, 320, 256 + 112);
                                    // The cost notice appears only while color is below 130.
                                    // weaponNoUse is set whenever the weapon is locked, whatever
                                    // the value of color.
                                    if(!g.id.setlist[g.nowPlayer.secondary] && color < 130)
                                    {
                                        g.Font.Draw(g, "- NEED 50 RED ORE -", FontStyle.String, 460, 320);
                                    }
                                    if (!g.id.setlist[g.nowPlayer.secondary])
                                    {
                                        weaponNoUse = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Header text follows the mode: SELECT WEAPON or SELECT OPTION depending on
            // secSelectFlag, and SELECT FRAME outside weapon selection. The ore count is shown
            // only in weapon mode outside versus play.
            if (g.nowPlayer.weaponSelect)
            {
                if (!g.nowPlayer.secSelectFlag)
                {
                    if (!Game1.vsFlag)
                    {
                        g.Font.Draw(g, "RED ORE     : " + g.id.ore, FontStyle.String, 640, 80);
                    }
                    g.Font.Draw(g, "SELECT WEAPON", FontStyle.String, 32, 32);
                }
                else
                {
                    g.Font.Draw(g, "SELECT OPTION", FontStyle.String, 32, 32);
                }
            }
            else
            {
                g.Font.Draw(g, "SELECT FRAME", FontStyle.String, 32, 32);

                // Blinks FRAME SELECTED when the selected core is already in g.player and this
                // player has confirmed. With count % 12 < 6, the text shows for six counts and
                // hides for six. It is drawn at y 200 in versus mode and at y 400 otherwise.
                foreach (ClassCore cc in g.player)
                {
                    if (cc == g.nowPlayer.selectCore && g.nowPlayer.count % 12 < 6)
                    {
                        if (g.nowPlayer.selectedFlag)
                        {
                            g.Font.Draw(g, "FRAME SELECTED", FontStyle.String, 450, Game1.vsFlag ? 200 : 400);
                            break;
                        }
                    }
                }
            }

            // Messages fade with centerMessageCount, which is cast to byte for the alpha. Positive
            // messages read destTexture rows at centerMessage * 48 + culture * 24, 24 pixels tall.
            // For example, message 8 with culture 1 reads source y 408.
            if (g.nowPlayer.centerMessageCount > 0)
            {
                if (g.nowPlayer.centerMessage != 0)
                {
                    if (g.nowPlayer.centerMessage > 0)
                    {
                        g.spBatch.Draw(g.destTexture,
                            new Rectangle(
                                320+32,
                                Game1.vsFlag ? 128 : 256,
                                512, 24),
                            new Rectangle(0,
                                g.nowPlayer.centerMessage * 48 + Game1.culture * 24,
                                512, 24),
                                new Color(255, 255, 255, (byte)g.nowPlayer.centerMessageCount));
                    }
                    else if(weaponTexture != null)
                    {
                        // Negative messages read 32-pixel rows of weaponTexture. Message -1
                        // (secondary 0) reads y 0, and -9 (option 0) reads y 256, so option rows
                        // start eight rows below the first weapon.
                        g.spBatch.Draw(weaponTexture,
                            new Rectangle(
                                320+32,
                                Game1.vsFlag ? 128 : 256,
                                512, 32),
                            new Rectangle(0,
                                -g.nowPlayer.centerMessage * 32 - 32,
                                512, 32),
                                new Color(255, 255, 255, (byte)g.nowPlayer.centerMessageCount));
                    }
                }
            }

            // The second player has no mouse, so while pd[1] is current the cursor is parked at
            // (0, 600). Update reads mouseX and mouseY from the mouse again on its next call.
            if(g.nowPlayer == g.pd[1])
            {
                mouseX = 0;
                mouseY = 600;
            }

            // Red and alpha stay at 255. Green and blue follow sin(redcount) * 128 + 127, so the
            // cursor pulses between red and white as Update advances redcount.
            g.spBatch.Draw(mousetexture, new Vector2((int)mouseX, (int)mouseY),
                    new Color(255, (byte)(Math.Sin(redcount) * 128 + 127), (byte)(Math.Sin(redcount) * 128 + 127), 255));

            // The second argument is true only while the current player is not pd[1].
            ClassTool.DrawButton(g, g.nowPlayer != g.pd[1]);

            g.spBatch.End();
        }

        /// <summary>
        /// Used outside versus mode. It counts confirmations already spent on the first-selection
        /// message, and Update resets it to 0 on each initialisation.
        /// </summary>
        int selectCount = 0;

        /// <summary>
        /// Set by Draw when the displayed secondary weapon is locked; read by ButtonNext case 4 to
        /// decide whether leaving weapon selection costs ore.
        /// </summary>
        bool weaponNoUse;
        

        /// <summary>
        /// Cursor position in pixels. Update copies it from the mouse each call, and Draw overrides
        /// it while pd[1] is current.
        /// </summary>
        float mouseX;
        float mouseY;

        /// <summary>
        /// Background brightness. Update sets it to 255 on initialisation, and Draw shows the ore
        /// notice only while it is below 130.
        /// </summary>
        public byte color = 0;

        /// <summary>
        /// どれぼたん
        /// </summary>
        /// <param name="index"></param>
        public void ButtonNext(int index)
        {
            // Handles the frame-screen buttons by index: 0 and 1 step through useFrame, 2 confirms
            // the frame, 3 opens weapon selection and 4 closes it. Before the switch, the current
            // secondary and option are written back to the previously selected core. After it, the
            // selected core is looked up again and its stored weapon is applied through
            // ButtonWeapon(2).
            g.Sound("tm2_switch000");
            int c = 0;
            if (g.nowPlayer.selectCore != null)
            {
                g.nowPlayer.selectCore.secondary = g.nowPlayer.secondary;
                g.nowPlayer.selectCore.option = g.nowPlayer.option;
            }
            switch (index)
            {
                // Moves one frame back with wrap-around; with three frames, select 0 becomes 2.
                case 0:
                    g.nowPlayer.select--;
                    if (g.nowPlayer.select < 0)
                    {
                        g.nowPlayer.select = useFrame.Count - 1;
                    }
                    break;
                // Moves one frame forward with wrap-around; with three frames, select 2 becomes 0.
                case 1:
                    g.nowPlayer.select++;
                    if (g.nowPlayer.select > useFrame.Count - 1)
                    {
                        g.nowPlayer.select = 0;
                    }
                    break;
                case 2:
                    // flag stays true only while the chosen frame is not already in g.player.
                    bool flag = true;
                    // In versus mode each player confirms separately, and a player who has already
                    // confirmed is ignored.
                    if (Game1.vsFlag)
                    {
                        if (g.nowPlayer.selectedFlag)
                        {
                            return;
                        }
                        // useFrame is non-empty after initialisation as long as g.team has a core,
                        // because Update always marks frame 0 available. select is kept in range
                        // by the wrap cases, so this index is valid.
                        ClassCore bb = (ClassCore)useFrame[g.nowPlayer.select];
                        foreach (ClassCore cc in g.player)
                        {
                            if (cc == bb)
                            {
                                flag = false;
                                break;
                            }
                        }

                        // A frame already in g.player cannot be taken twice; instead, message 8 is
                        // shown for 250 counts.
                        if (!flag)
                        {
                            g.nowPlayer.centerMessage = 8;
                            g.nowPlayer.centerMessageCount = 250;
                        }
                        else
                        {
                            g.nowPlayer.selectedFlag = true;

                            // The core is turned by π and reset before it becomes this player's
                            // core and is added to both g.targetlist and g.player.
                            bb.body.rotX = 0f;
                            bb.RotZ = (float)Math.PI;
                            bb.Reset();

                            g.nowPlayer.core = bb;

                            g.targetlist.AddFirst(bb);
                            g.player.Add(bb);

                            //エネミータゲット選択
                            g.enetarget = bb;

                            // The second player's core is marked red and placed at the origin; the
                            // a terms are zero.
                            if (g.nowPlayer == g.pd[1])
                            {
                                g.enetarget.amy = Amy.Red;
                                g.enetarget.body.position = new Vector3(0f * a, 0f * a, 0);
                            }

                            flag = true;

                            // The battle starts only once every PlayerData has confirmed. Until
                            // then this player's choice just waits.
                            foreach (PlayerData cc in g.pd)
                            {
                                if (!cc.selectedFlag)
                                {
                                    flag = false;
                                }
                            }

                            if(flag)
                            {
                                // Drops the screen textures so that Draw's null checks skip them.
                                // Update loads them again on the next initialisation.
                                weaponTexture = null;
                                maketexture = null;
                                frametexture = null;

                                soundParts.SoundStop();

                                // Hands over to the battle. pd[0]'s core becomes g.space, team 0
                                // is selected, Game1.initFlag is raised, the menu switches to
                                // Menu.Start, and global message 3 is shown for 250 counts.
                                g.space = g.pd[0].core;
                                g.ButtonTeam(0);
                                Game1.initFlag = true;
                                Game1.menu = Menu.Start;
                                g.centerMessage = 3;
                                g.centerMessageCount = 250;

                                // Each core in g.targetlist takes the next start position in
                                // order, so g.startPositon needs at least as many entries as there
                                // are targets. rotZ, and spaceRotZ with it, come from
                                // ClassTool.GetArrow(0, 0, x, y) for that start position.
                                int ift = 0;
                                foreach (ClassCore cc in g.targetlist)
                                {
                                    cc.setPosition = g.startPositon[ift];
                                    cc.body.position = cc.setPosition;
                                    cc.position = cc.setPosition;
                                    cc.body.rotX = 0f;
                                    cc.body.rotY = 0f;
                                    cc.body.rotZ = ClassTool.GetArrow(0, 0, cc.body.position.X, cc.body.position.Y);
                                    cc.spaceRotX = 0f;
                                    cc.spaceRotY = 0f;
                                    cc.spaceRotZ = cc.body.rotZ;
                                    ift++;
                                }

                                // Saves each team core's secondary and option into g.id by team
                                // index. Update restores them on the next visit unless g.newFlag
                                // is set.
                                for (int l = 0; l < g.team.Length; l++)
                                {
                                    g.id.secondary[l] = g.team[l].secondary;
                                    g.id.option[l] = g.team[l].option;
                                }
                                // Team cores that are not in the battle lose their body and
                                // animator. Cores that take part get an animator in the Wait pose
                                // if they have none.
                                foreach (ClassCore bb2 in g.team)
                                {
                                    bool notInBattle = true;
                                    foreach (ClassCore cc in g.targetlist)
                                    {
                                        if (bb2 == cc)
                                        {
                                            notInBattle = false;
                                            break;
                                        }
                                    }
                                    if (notInBattle)
                                    {
                                        bb2.body.Lost();
                                        if (bb2.body.animator != null)
                                        {
                                            bb2.body.animator.Dispose();
                                            bb2.body.animator = null;
                                        }
                                    }
                                    else
                                    {
                                        if (bb2.body.animator == null)
                                        {
                                            bb2.body.CreateAnm(g, bb2.body.model);
                                            bb2.body.SetAnm(Attack.Wait);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Outside versus mode only pd[0] chooses. The same duplicate check
                        // applies, this time against g.player.
                        ClassCore bb = (ClassCore)useFrame[g.nowPlayer.select];
                        foreach (ClassCore cc in g.player)
                        {
                            if (cc == bb)
                            {
                                flag = false;
                                break;
                            }
                        }

                        if (!flag)
                        {
                            g.nowPlayer.centerMessage = 8;
                            g.nowPlayer.centerMessageCount = 250;
                        }
                        else
                        {
                            g.nowPlayer.selectedFlag = true;

                            bb.body.rotX = 0f;
                            bb.RotZ = (float)Math.PI;
                            bb.Reset();

                            g.targetlist.AddFirst(bb);
                            g.player.Add(bb);
                            // The first confirmation outside stage 1 and outside web mode only
                            // shows message 7, plays a voice and bumps selectCount. The next
                            // confirmation, which must use a different frame because this one is
                            // now in g.player, starts the battle, so two frames end up in
                            // g.player.
                            if(selectCount == 0 && g.stage != 1 && !Game1.webFlag)
                            {
                                selectCount++;
                                g.nowPlayer.centerMessage = 7;
                                g.nowPlayer.centerMessageCount = 250;

                                g.SoundVoice("v_ryouki");
                            }
                            else
                            {
                            // Starts a battle outside versus mode. The screen textures and the
                            // background track are released, and the first frame in g.player
                            // becomes g.space and pd[0]'s core.
                            weaponTexture = null;
                            maketexture = null;
                            frametexture = null;
                            soundParts.SoundStop();
                            g.space = (ClassCore)g.player[0];
                            g.pd[0].core = g.space;
                            // Both win counts are reset, and pd[0] becomes the current player with
                            // its scroll and message counters cleared.
                            g.pd[0].winCount = 0;
                            g.pd[1].winCount = 0;
                            g.nowPlayer = g.pd[0];
                            g.ButtonTeam(0);
                            g.nowPlayer.ScrollCount = 0;
                            Game1.initFlag = true;
                            Game1.menu = Menu.Start;
                            g.nowPlayer.centerMessageCount = 0;

                            // Requests tecInfo 3 only when g.newFlag is set and it has not been
                            // requested before; setting tec3 prevents a repeat.
                            if(!g.tec3 && g.newFlag)
                            {
                                g.tecInfo = 3;
                                g.windowCount = 0;
                                g.tec3 = true;
                            }

                            // Unlike the versus branch, start positions go to the cores in
                            // g.player. Each one takes g.startPositon in list order, and its rotZ
                            // comes from ClassTool.GetArrow toward its start XY.
                            int ift = 0;
                            foreach (ClassCore cc in g.player)
                            {
                                cc.setPosition = g.startPositon[ift];
                                cc.body.position = cc.setPosition;
                                cc.position = cc.setPosition;
                                cc.body.rotX = 0f;
                                cc.body.rotY = 0f;
                                cc.body.rotZ = ClassTool.GetArrow(0, 0, cc.body.position.X, cc.body.position.Y);
                                cc.spaceRotX = 0f;
                                cc.spaceRotY = 0f;
                                cc.spaceRotZ = cc.body.rotZ;
                                ift++;
                            }

                            for (int l = 0; l < g.team.Length; l++)
                            {
                                g.id.secondary[l] = g.team[l].secondary;
                                g.id.option[l] = g.team[l].option;
                            }

                            // In web mode, red cores already in g.targetlist are removed, and then
                            // a new enemy frame is drawn from useFrame.
                            if (Game1.webFlag)
                            {
                                foreach (ClassCore cc in g.targetlist)
                                {
                                    if (cc.amy == Amy.Red)
                                    {
                                        cc.Remove();
                                    }
                                }

                                // Makes up to ten random draws to find a frame other than bb. If
                                // all ten hit bb, the last draw is kept, so with only one
                                // available frame the enemy is bb itself.
                                for (int wk = 0; wk < 10; wk++)
                                {
                                    g.enetarget = (ClassCore)useFrame[ClassTool.Rnd(useFrame.Count)];
                                    if (bb != g.enetarget)
                                    {
                                        break;
                                    }
                                }

                                // The enemy becomes pd[1]'s core, is marked red, turned by π,
                                // placed at the origin and reset. It is then added to g.targetlist
                                // and g.player, and message 3 is shown.
                                g.pd[1].core = g.enetarget;
                                g.enetarget.body.rotX = 0f;

                                g.enetarget.amy = Amy.Red;

                                g.enetarget.RotZ = (float)Math.PI;
                                g.enetarget.body.position = new Vector3(0f * a, 0f * a, 0);
                                g.enetarget.Reset();

                                g.targetlist.AddFirst(g.enetarget);

                                //絶対に対戦に表示
                                g.player.Add(g.enetarget);

                                g.centerMessage = 3;
                                g.centerMessageCount = 250;
                            }
                            // A team core counts as in the battle if it is in g.player or is
                            // g.enetarget. Excluded cores lose their body and animator, and
                            // included cores get an animator if they lack one.
                            foreach (ClassCore bb2 in g.team)
                            {
                                bool notInBattle = true;
                                foreach (ClassCore cc in g.player)
                                {
                                    if (bb2 == cc)
                                    {
                                        notInBattle = false;
                                        break;
                                    }
                                }
                                if(bb2 == g.enetarget)
                                {
                                    notInBattle = false;
                                }
                                if (notInBattle)
                                {
                                    bb2.body.Lost();
                                    if (bb2.body.animator != null)
                                    {
                                        bb2.body.animator.Dispose();
                                        bb2.body.animator = null;
                                    }
                                }
                                else
                                {
                                    if(bb2.body.animator == null)
                                    {
                                        bb2.body.CreateAnm(g, bb2.body.model);
                                        bb2.body.SetAnm(Attack.Wait);
                                    }
                                }
                            }
                            }
                        }
                    }
                    break;
                // Enters weapon selection. The frame buttons are replaced with weapon buttons, and
                // the core's stored secondary and option are loaded into the player.
                case 3:
                    g.nowPlayer.centerMessageCount = 0;
                    g.nowPlayer.weaponSelect = true;
                    ClassTool.ClearButton();
                    // The versus layout places buttons higher, because Update halves the display
                    // height in versus mode. The final argument matches the case each delegate
                    // handles: 0 and 1 step the weapon, 4 toggles secondary and option in
                    // ButtonWeapon, and 4 closes weapon selection in ButtonNext.
                    if (Game1.vsFlag)
                    {
                        ClassTool.AddButton(544, 340, 128, 32, new delegateButton(ButtonNext), 0, 0 + 128, 4);
                        ClassTool.AddButton(320, 280, 128, 32, new delegateButton(ButtonWeapon), 0, 0, 0);
                        ClassTool.AddButton(320 + 128, 280, 128, 32, new delegateButton(ButtonWeapon), 0, 0 + 32, 1);
                        ClassTool.AddButton(320 + 64, 248, 128, 32, new delegateButton(ButtonWeapon), 0, 0 + 128 + 160, 4);
                    }
                    else
                    {
                        ClassTool.AddButton(544, 576, 128, 32, new delegateButton(ButtonNext), 0, 0 + 128, 4);
                        ClassTool.AddButton(320, 480, 128, 32, new delegateButton(ButtonWeapon), 0, 0, 0);
                        ClassTool.AddButton(320 + 128, 480, 128, 32, new delegateButton(ButtonWeapon), 0, 0 + 32, 1);
                        ClassTool.AddButton(320 + 64, 448, 128, 32, new delegateButton(ButtonWeapon), 0, 0 + 128 + 160, 4);
                    }
                    if (g.nowPlayer.selectCore != null)
                    {
                        g.nowPlayer.secondary = g.nowPlayer.selectCore.secondary;
                        g.nowPlayer.option = g.nowPlayer.selectCore.option;
                    }
                    // Case 3 posts the centre message for the weapon now loaded, without changing
                    // it.
                    ButtonWeapon(3);
                    break;
                case 4:
                    g.nowPlayer.centerMessageCount = 0;
                    // weaponNoUse comes from the last Draw. When the shown secondary is locked,
                    // leaving costs 50 ore and unlocks it permanently in g.id.setlist; for
                    // example, 120 ore becomes 70. With less than 50 ore the player stays in
                    // weapon selection and sees message 5.
                    if (weaponNoUse)
                    {
                        if (g.id.ore >= 50)
                        {
                            g.id.setlist[g.nowPlayer.secondary] = true;
                            g.id.ore -= 50;

                            g.nowPlayer.weaponSelect = false;
                            ClassTool.ClearButton();
                            // Rebuilds the frame buttons. In versus mode the confirm button sits
                            // at y 340 here, against y 280 in the branch below. In both branches
                            // the weapon-selection button (index 3) exists only outside versus
                            // mode.
                            if (Game1.vsFlag)
                            {
                                ClassTool.AddButton(384, 280, 128, 32, new delegateButton(ButtonNext), 0, 0, 0);
                                ClassTool.AddButton(512, 280, 128, 32, new delegateButton(ButtonNext), 0, 0 + 32, 1);
                                ClassTool.AddButton(800, 340, 128, 32, new delegateButton(ButtonNext), 0, 0 + 64, 2);
                            }
                            else
                            {
                                ClassTool.AddButton(384, 480, 128, 32, new delegateButton(ButtonNext), 0, 0, 0);
                                ClassTool.AddButton(512, 480, 128, 32, new delegateButton(ButtonNext), 0, 0 + 32, 1);
                                ClassTool.AddButton(800, 640, 128, 32, new delegateButton(ButtonNext), 0, 0 + 64, 2);
                                ClassTool.AddButton(672, 640, 128, 32, new delegateButton(ButtonNext), 0, 0 + 96, 3);
                            }
                            g.SoundVoice("v_weapon");
                        }
                        else
                        {
                            g.SoundVoice("v_noweapon");

                            g.nowPlayer.centerMessage = 5;
                            g.nowPlayer.centerMessageCount = 250;
                        }
                    }
                    else
                    {
                        // The weapon is already unlocked, so the player leaves weapon selection
                        // without any cost.
                        g.nowPlayer.weaponSelect = false;
                        ClassTool.ClearButton();
                        if (Game1.vsFlag)
                        {
                            ClassTool.AddButton(384, 280, 128, 32, new delegateButton(ButtonNext), 0, 0, 0);
                            ClassTool.AddButton(512, 280, 128, 32, new delegateButton(ButtonNext), 0, 0 + 32, 1);
                            ClassTool.AddButton(800, 280, 128, 32, new delegateButton(ButtonNext), 0, 0 + 64, 2);
                        }
                        else
                        {
                            ClassTool.AddButton(384, 640, 128, 32, new delegateButton(ButtonNext), 0, 0, 0);
                            ClassTool.AddButton(512, 640, 128, 32, new delegateButton(ButtonNext), 0, 0 + 32, 1);
                            ClassTool.AddButton(800, 640, 128, 32, new delegateButton(ButtonNext), 0, 0 + 64, 2);
                            ClassTool.AddButton(672, 640, 128, 32, new delegateButton(ButtonNext), 0, 0 + 96, 3);
                        }
                    }
                    break;
            }
            // Picks the selected core by index. If select were outside useFrame, the previous
            // selectCore would stay.
            c = 0;
            for (int y = 0; y < useFrame.Count; y++)
            {
                if (y == g.nowPlayer.select)
                {
                    g.nowPlayer.selectCore = (ClassCore)useFrame[y];
                }
            }
            if (g.nowPlayer.selectCore != null)
            {
                g.nowPlayer.secondary = g.nowPlayer.selectCore.secondary;
                g.nowPlayer.option = g.nowPlayer.selectCore.option;
            }
            // ButtonWeapon has no case 2, so this call only rebuilds the selected core's secondary
            // part and gun model from the indices synced just above.
            ButtonWeapon(2);
        }

        public void ButtonWeapon(int index)
        {
            // Steps either the secondary weapon or the option index, depending on secSelectFlag,
            // and posts the matching centre message. It then rebuilds the selected core: its
            // Secondary bullet is replaced by a fresh clone from secondaryList, and its Body part
            // gets the matching gun model. Index 2 matches no case, and callers use it to run only
            // the rebuild.
            g.Sound("tm2_switch000");
            if (!g.nowPlayer.secSelectFlag)
            {
                switch (index)
                {
                    case 0:
                        // Forward with wrap-around over the seven secondary weapons, so index 6
                        // becomes 0.
                        g.nowPlayer.secondary++;
                        if (g.nowPlayer.secondary > secondaryList.Count - 1)
                        {
                            g.nowPlayer.secondary = 0;
                        }
                        // In web mode locked weapons are skipped, with up to ten further steps.
                        // With indices 0 to 3 unlocked by Update, at most three steps are needed;
                        // for example, 4, 5 and 6 locked lead to 0.
                        if (Game1.webFlag)
                        {
                            for (int k = 0; k < 10; k++)
                            {
                                if (g.id.setlist[g.nowPlayer.secondary])
                                {
                                    break;
                                }
                                g.nowPlayer.secondary++;
                                if (g.nowPlayer.secondary > secondaryList.Count - 1)
                                {
                                    g.nowPlayer.secondary = 0;
                                }
                            }
                        }
                        // The negative message -secondary-1 selects weaponTexture row secondary *
                        // 32 in Draw; for example, secondary 4 gives -5 and source y 128.
                        g.nowPlayer.centerMessage = -g.nowPlayer.secondary - 1;
                        g.nowPlayer.centerMessageCount = 250;
                        break;
                    case 1:
                        // Backward with wrap-around, so index 0 becomes 6. In web mode the skip
                        // below steps backward through locked weapons in the same way.
                        g.nowPlayer.secondary--;
                        if (g.nowPlayer.secondary < 0)
                        {
                            g.nowPlayer.secondary = secondaryList.Count - 1;
                        }
                        if (Game1.webFlag)
                        {
                            for (int k = 0; k < 10; k++)
                            {
                                if (g.id.setlist[g.nowPlayer.secondary])
                                {
                                    break;
                                }
                                g.nowPlayer.secondary--;
                                if (g.nowPlayer.secondary < 0)
                                {
                                    g.nowPlayer.secondary = secondaryList.Count - 1;
                                }
                            }
                        }
                        g.nowPlayer.centerMessage = -g.nowPlayer.secondary - 1;
                        g.nowPlayer.centerMessageCount = 250;
                        break;
                    case 3:
                        g.nowPlayer.centerMessage = -g.nowPlayer.secondary - 1;
                        g.nowPlayer.centerMessageCount = 250;
                        break;
                    case 4:
                        // Switches between weapon and option stepping, then reuses case 3 of the
                        // other mode to show its current message.
                        g.nowPlayer.secSelectFlag = !g.nowPlayer.secSelectFlag;
                        ButtonWeapon(3);
                        break;
                }
            }
            else
            {
                switch (index)
                {
                    case 0:
                        // Forward with wrap-around over the three options, so index 2 becomes 0.
                        g.nowPlayer.option++;
                        if (g.nowPlayer.option > optionParts.Count - 1)
                        {
                            g.nowPlayer.option = 0;
                        }
                        // Options map to -option-9, which Draw turns into weaponTexture row
                        // (option + 8) * 32; for example, option 2 gives -11 and source y 320.
                        g.nowPlayer.centerMessage = - g.nowPlayer.option - 8 - 1;
                        g.nowPlayer.centerMessageCount = 250;
                        break;
                    case 1:
                        g.nowPlayer.option--;
                        if (g.nowPlayer.option < 0)
                        {
                            g.nowPlayer.option = optionParts.Count - 1;
                        }
                        g.nowPlayer.centerMessage = - g.nowPlayer.option - 8 - 1;
                        g.nowPlayer.centerMessageCount = 250;
                        break;
                    case 3:
                        g.nowPlayer.centerMessage = - g.nowPlayer.option - 8 - 1;
                        g.nowPlayer.centerMessageCount = 250;
                        break;
                    case 4:
                        g.nowPlayer.secSelectFlag = !g.nowPlayer.secSelectFlag;
                        ButtonWeapon(3);
                        break;
                }
            }
            if (g.nowPlayer.selectCore != null)
            {
                // Removes the first non-sword Secondary bullet and attaches a fresh clone in its
                // place. The break right after Remove is required, because foreach cannot continue
                // over a collection changed during enumeration. A core without such a part gets no
                // new weapon.
                foreach (ClassParts p in g.nowPlayer.selectCore.list)
                {
                    if (p.type == Type.Bullet && p.bulletType == Type.Secondary && p.bullet != Bullet.Sword)
                    {
                        p.LostParts();
                        g.nowPlayer.selectCore.list.Remove(p);
                        ClassParts newParts = (ClassParts)secondaryList[g.nowPlayer.secondary];
                        // Clone(true) gives each core its own copy of the template. Marking it
                        // invisible puts its name in Draw's list, and g is set because the
                        // template itself has none. The clone is attached at offset (10, 0, 0).
                        newParts = newParts.Clone(true);
                        newParts.visible = false;
                        newParts.g = g;
                        g.nowPlayer.selectCore.Add(newParts, new Vector3(10f, 0 * a, 0));
                        break;
                    }
                }
                foreach (ClassParts p in g.nowPlayer.selectCore.list)
                {
                    if (p.type == Type.Body)
                    {
                        // The model is assigned before the null check. For a slot without a gun
                        // model, the Body part's model becomes null and its old animation is left
                        // in place.
                        p.model = gunModel[g.nowPlayer.secondary];
                        if(gunModel[g.nowPlayer.secondary] == null)
                        {
                            break;
                        }
                        // The old body and animator are released before a new animator is built
                        // from the gun model and set to the Run pose.
                        p.Lost();
                        if (p.animator != null)
                        {
                            p.animator.Dispose();
                            p.animator = null;
                        }
                        p.CreateAnm(g, gunModel[g.nowPlayer.secondary]);
                        p.SetAnm(Attack.Run);
                        break;
                    }
                }
                // Stores the option index on the core, so ButtonNext and Update can save it into
                // g.id later.
                g.nowPlayer.selectCore.option = g.nowPlayer.option;
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void Update()
        {
            // Loop index over g.team during initialisation only.
            int p;

            // Runs once each time the screen is entered, because initFlag is cleared immediately.
            // Everything after this block runs on every call.
            if (Game1.initFlag)
            {
                Game1.dispHeight = Game1.preferredWindowHeight;
                if (Game1.vsFlag)
                {
                    // Versus mode splits the display, so only half of the preferred window height
                    // is used.
                    Game1.dispHeight = Game1.dispHeight / 2;
                }
                Game1.initFlag = false;
                selectCount = 0;

                g.bloom.Visible = true;

                // Culture 0 loads the base textures; any other value loads the _en variants.
                if(Game1.culture == 0)
                {
                    weaponTexture = Game1.content.Load<Texture2D>("image/weapon");
                    frametexture = Game1.content.Load<Texture2D>("image/frame");
                }
                else
                {
                    weaponTexture = Game1.content.Load<Texture2D>("image/weapon_en");
                    frametexture = Game1.content.Load<Texture2D>("image/frame_en");
                }
                maketexture = Game1.content.Load<Texture2D>("image/make");

                // Unless a new game is flagged, team cores take back the selections that
                // ButtonNext saved into g.id.
                if (!g.newFlag)
                {
                    for (int wp = 0; wp < g.team.Length; wp++)
                    {
                        g.team[wp].secondary = g.id.secondary[wp];
                        g.team[wp].option = g.id.option[wp];
                    }
                }

                ClassTool.buttonTexture = customizeTexture;

                // Frames 0 and 5 are always made available. Flags at indices of g.team.Length or
                // above add nothing; for example, with four team cores only team[0] comes from
                // these two.
                g.id.useFrame[0] = true;
                g.id.useFrame[5] = true;

                int frameIndex = 0;
                useFrame.Clear();
                foreach(bool un in g.id.useFrame)
                {
                    if(un)
                    {
                        if(g.team.Length > frameIndex)
                        {
                            useFrame.Add(g.team[frameIndex]);
                        }
                    }
                    frameIndex++;
                }

                // Every team core starts blue and gets an animator in the Wait pose if it has
                // none. ButtonNext later marks the second player's or the enemy's core red.
                foreach (ClassCore k in g.team)
                {
                    k.amy = Amy.Blue;
                    if (k.body.animator == null)
                    {
                        k.body.CreateAnm(g, k.body.model);
                        k.body.SetAnm(Attack.Wait);
                    }
                }

                // For each player, every team core in turn becomes the selected core and is reset,
                // and ButtonWeapon(2) re-attaches its saved secondary part and gun model. MakeInit
                // runs again for every player after ButtonNext(4) below.
                foreach (PlayerData cc in g.pd)
                {
                    cc.MakeInit();

                    g.nowPlayer = cc;

                    for (p = 0; p < g.team.Length; p++)
                    {
                        g.nowPlayer.selectCore = g.team[p];
                        g.nowPlayer.selectCore.Reset();
                        g.nowPlayer.secondary = g.team[p].secondary;
                        g.nowPlayer.option = g.team[p].option;
                        ButtonWeapon(2);
                    }
                }

                g.nowPlayer = g.pd[0];
                // ButtonNext(4) lays out the frame-selection buttons for pd[0], picks selectCore
                // from select and applies that core's weapon.
                ButtonNext(4);
                foreach (PlayerData cc in g.pd)
                {
                    cc.MakeInit();
                }
                // Full background brightness, and secondary indices 0 to 3 are always unlocked.
                color = 255;
                g.id.setlist[0] = true;
                g.id.setlist[1] = true;
                g.id.setlist[2] = true;
                g.id.setlist[3] = true;
                soundParts.Sound("bgm0047SFX");

                g.StopVibration();

                g.SoundVoice("v_frame");

                // In versus mode pd[0] is bound to PlayerIndex.Four, and pd[1] to the first other
                // index in enum order, which is One. Outside versus mode pd[1] gets the first
                // index that differs from pd[0]'s current one.
                if(Game1.vsFlag)
                {
                    g.pd[0].controllingPlayer = PlayerIndex.Four;
                }

                foreach (PlayerIndex index in (PlayerIndex[])Enum.GetValues(typeof(PlayerIndex)))
                {
                    if (g.pd[0].controllingPlayer != index)
                    {
                        g.pd[1].controllingPlayer = index;
                        break;
                    }
                }
            }
            // On every update, pd[1] moves to the first gamepad other than pd[0]'s that has Start,
            // A or B pressed or its left stick off centre. With no such pad, the binding stays as
            // it was.
            foreach (PlayerIndex index in (PlayerIndex[])Enum.GetValues(typeof(PlayerIndex)))
            {
                if (g.pd[0].controllingPlayer != index)
                {
                    GamePadState gen = GamePad.GetState(index);
                    if ((gen.Buttons.Start == ButtonState.Pressed) ||
                        gen.ThumbSticks.Left.X != 0 || gen.ThumbSticks.Left.Y != 0 || gen.Buttons.A == ButtonState.Pressed || gen.Buttons.B == ButtonState.Pressed)
                    {
                        g.pd[1].controllingPlayer = index;
                        break;
                    }
                }
            }

            // Advances the cursor tint phase that Draw reads.
            redcount += 0.05f;

            MouseState gms;

            gms = Mouse.GetState();

            // The mouse position is stored for Draw, which overrides it while pd[1] is current.
            mouseX = gms.X;
            mouseY = gms.Y;

            // pd[0] is always processed with mouse input. g.nowPlayer stays on pd[0] unless versus
            // mode processes pd[1] afterwards, and Draw and the button callbacks act on whichever
            // player is current.
            g.nowPlayer = g.pd[0];
            g.nowPlayer.mouseInput = true;
            g.nowPlayer.MakeProcessKeyboard(g);
            g.UpdateCameraMake();

            if (Game1.vsFlag)
            {
                g.nowPlayer = g.pd[1];
                g.nowPlayer.mouseInput = false;
                g.nowPlayer.MakeProcessKeyboard(g);
                g.UpdateCameraMake();
            }
        }
    }
}
