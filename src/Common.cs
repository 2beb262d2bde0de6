using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNAseries2
{
    /// <summary>
    /// Receives the index registered with the button. ButtonNext treats 0, 1 and 2 as next,
    /// previous and place/remove.
    /// </summary>
    public delegate void delegateButton(int index);

    /// <summary>
    /// プレイヤ勢力の種類
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// 中核
        /// </summary>
        Core = 0x1,
        /// <summary>
        /// 機体
        /// </summary>
        Body = 0x2,

        /// <summary>
        /// 一次発射機
        /// </summary>
        Primary = 0x4,
        /// <summary>
        /// 二次発射機
        /// </summary>
        Secondary = 0x8,
        /// <summary>
        /// ホーミング機体
        /// </summary>
        Homing = 0x10,
        /// <summary>
        /// 弾丸
        /// </summary>
        Bullet = 0x20,
        /// <summary>
        /// 門・親玉
        /// </summary>
        Gate = 0x40,
        /// <summary>
        /// 羽
        /// </summary>
        Wing = 0x80,
        /// <summary>
        /// 壁
        /// </summary>
        Wall = 0x100,
        /// <summary>
        /// 首
        /// </summary>
        Neck = 0x200,
        /// <summary>
        /// シールド
        /// </summary>
        Shield = 0x400,
        /// <summary>
        /// 地面
        /// </summary>
        Gimen = 0x800,
        /// <summary>
        /// 当たり判定探索用
        /// </summary>
        All = Core | Body | Primary | Secondary | Homing | Bullet | Gate | Wing | Wall | Neck | Shield | Gimen,
        /// <summary>
        /// 機体全部
        /// </summary>
        BodyAll = Core | Body,
        /// <summary>
        /// レーザー
        /// </summary>
        Laser = 0x1000,
        /// <summary>
        /// Stg作成専用とツリーを作るだけだす
        /// </summary>
        Tree = 0x2000,
        /// <summary>
        /// 空（視線判定用）
        /// </summary>
        Sky = 0x4000,
        /// <summary>
        /// 弾丸
        /// </summary>
        ShotHit = 2335
    }

    /// <summary>
    /// 当たり判定行う時のBOXの形（球・直方体）
    /// </summary>
    public enum HitBox
    {
        Box,
        Sphere
    }

    /// <summary>
    /// AIの状態推移
    /// </summary>
    public enum ThinkStatus
    {
        /// <summary>
        /// 待機
        /// </summary>
        Wait,
        /// <summary>
        /// 索敵
        /// </summary>
        Scan,
        /// <summary>
        /// 攻撃
        /// </summary>
        Attack,
        /// <summary>
        /// コア合流
        /// </summary>
        Meet,
        /// <summary>
        /// 敵が近づこと
        /// </summary>
        Warning
    }

    /// <summary>
    /// Action用務関数
    /// </summary>
    public delegate void delegateAction();
    public delegate void delegateThink();

    /// <summary>
    /// パーツが出す弾丸の種類
    /// </summary>
    public enum Bullet
    {
        Primary,
        Secondary,
        Homing,
        Nikukyuu,
        Saikoro,
        Nearby,
        Suka,
        Laser,
        Ray,
        Awp,
        Balkan,
        Destruction,
        Beem,
        Needle,
        Tadantou,
        MiniHoming,
        Shield,
        DestructionBreak,
        BossDestruction,
        Bom,
        Flash,
        Spread,
        Sword,
        HiSpeedHoming,
        BossShot,
        BossShot2,
        FrameDestruction,
        Tame,
        Tatikoma,
        Taihou,
        Destruction2,
        BigShot,
        HiLaser,
        Dengeki,
        Doomsday
    }

    /// <summary>
    /// 描画種類（変更予定）;
    /// </summary>
    public enum DrawType
    {
        /// <summary>
        /// Noraml is kept as spelled. ClassMap draws with it both in the opaque pass and in a
        /// blended pass, so the render state set before the call decides the result.
        /// </summary>
        Noraml,
        Alpha,
        Anm,
        Plus,
        Color
    }

    /// <summary>
    /// パーツが実行する命令（１つのみ）
    /// </summary>
    public enum Action
    {
        /// <summary>
        /// Each value is a separate bit. None is 0, which is also the value of a field that was
        /// never set.
        /// </summary>
        None = 0,
        /// <summary>
        /// 自転
        /// </summary>
        Rotation = 0x1,
        /// <summary>
        /// 公転（コアを中心に回る）
        /// </summary>
        Kaiten = 0x2,
        /// <summary>
        /// 嵌る
        /// </summary>
        Fit = 0x4,
        PositionFit = 0x8,
        Destruction = 0x10,
        Shot = 0x20,
        Tail = 0x40,
        CoreFit = 0x80,
        Wing = 0x100,
        Expl = 0x200,
        Effect = 0x400,
        Tv = 0x800,
        Common = 0x1000,
        Eat = 0x2000,
        Phenomenon = 0x4000,
        BodyHit = 0x8000,
        Laser = 0x10000,
        Boost = 0x20000,
        /// <summary>
        /// Kaiten is what SetAction installs for Rot; PlayerFit is CoreFit. CLump, set on every
        /// core body, is Common: the only handler that turns a body to its rotX/rotY/rotZ. The
        /// rest are set by ClassMake and read by nothing, each on a bit of its own.
        /// </summary>
        Rot = Kaiten,
        PlayerFit = CoreFit,
        CLump = Common,
        Run = 0x40000,
        BoostRot = 0x100000,
        LookAt = 0x200000,
        NeckRot = 0x400000,
        BodyRot = 0x800000,

    }

    /// <summary>
    /// バトルフィールドの地形
    /// </summary>
    public enum Tribal
    {
        Doragon,
        Nezumi,
        Neko,
        Cheese
    }

    /// <summary>
    /// パーツの能力
    /// </summary>
    public enum Faculty
    {
        /// <summary>
        /// Bit flags, so abilities combine with |, and None (0) means no ability.
        /// </summary>
        None = 0,
        Climb = 0x1,
        Run =0x2,
        Fly = 0x4,
        Wing =0x8,
    }

    /// <summary>
    /// ゲームが保持する金化石の型
    /// </summary>
    public enum Amy
    {
        Red,
        Blue,
        Green,
        White
    }

    /// <summary>
    /// 基本動作
    /// </summary>
    public enum Attack
    {
        /// <summary>
        /// Every value is given explicitly, so inserting a member does not renumber the rest.
        /// Summer is 0, the value of an Attack field that was never assigned.
        /// </summary>
        Summer = 0,
        /// <summary>
        /// なし
        /// </summary>
        None = 1,
        /// <summary>
        /// 掃射
        /// </summary>
        Shot = 2,
        /// <summary>
        /// 尻尾攻撃
        /// </summary>
        Tail = 3,
        /// <summary>
        /// 羽攻撃
        /// </summary>
        Wing = 4,
        /// <summary>
        /// 走る
        /// </summary>
        Run = 5,
        /// <summary>
        /// MOTU
        /// </summary>
        Fang = 6,
        /// <summary>
        /// 飛ぶ
        /// </summary>
        Fly = 7,
        FlyLoop = 8,
        Walk = 9,
        Wait = 10,
        Back = 11,
        Fall = 12,
        Fire = 13,
        Hit = 14,
        Dive = 15,
        Climb = 16,
        WaitClimb = 17,
        Leave =18,
        Homing=19,
        Hand = 20,
        BackClimb=21,
        TakeOff=22,
        Faint=23,
        Punch=24,
        Jamp = 25,
        BoostJamp = 26,
        Burst2=27,
        FrontLeave = 28,
        /// <summary>
        /// ClassKodomoParts maps Kure, Wait and Run to its own clips. For any other value it keeps
        /// its current controllers.
        /// </summary>
        Kure=29,
        Nikukyuu=30,
        Trun=31,
        Stamina=32,
        Right = 33,
        Left = 34,
        Shock=35,
        Burst=36,
        Repair=37,
        DiveIn = 38,
        Burst3 = 39,
        Flash = 40,
        WallHit = 41,
        FrontJamp = 42,
        HandShot=43,
        Giya = 44,
        Baby = 45,
        Quick = 46,
        Burst4 = 47,
        Laser=48,
        Doomsday=49
    }

    /// <summary>
    /// 関数呼び出し台
    /// </summary>
    public enum Menu
    {
        /// <summary>
        /// 規定値以下でオプションボタン(未添加)
        /// </summary>
        Menu,
        /// <summary>
        /// メインメニュー
        /// </summary>
        Main,
        /// <summary>
        /// カスタマイズ画面
        /// </summary>
        Make,
        /// <summary>
        /// オプションメニュー
        /// </summary>
        Option,
        /// <summary>
        /// ゲーム開始Με
        /// </summary>
        Start,
        /// <summary>
        /// マップ
        /// </summary>
        Map
    }

    /// <summary>
    /// コアのDecideMsgの種類
    /// </summary>
    public enum DedType
    {
        /// <summary>
        /// Attack開始を表示
        /// </summary>
        Faint,
        /// <summary>
        /// Separateを表示
        /// </summary>
        Separate,
        /// <summary>
        /// Lostを表示
        /// </summary>
        Lost,
        /// <summary>
        /// Repairを表示
        /// </summary>
        Repair,
        /// <summary>
        /// AllClearを表示
        /// </summary>
        Clear
    }

    /// <summary>
    /// フォントの形式
    /// </summary>
    public enum FontStyle
    {
        String,
    }

    /// <summary>
    /// 指示値
    /// </summary>
    public enum Command
    {
        /// <summary>
        /// 待機
        /// </summary>
        Wait = 0x0,
        /// <summary>
        /// コア合流
        /// </summary>
        Meet = 0x1,
        /// <summary>
        /// 自由行動
        /// </summary>
        Free = 0x2
    }

    /// <summary>
    /// AttackPattern生成用構造体
    /// </summary>
    public struct ClassKeys
    {
        public Vector3 taget;
        public Quaternion rotation;
        public Vector3 position;
        public ClassCore core;
    }

    /// <summary>
    /// 親クラス
    /// </summary>
    public interface IGraphicObject : IDisposable
    {
        /// <summary>
        /// Resources tied to the graphics device are released in OnLostDevice and rebuilt in
        /// OnResetDevice, separate from Dispose.
        /// </summary>
        void OnResetDevice();
        void OnLostDevice();
    }

}
