/*
 * Builds and runs one game character out of ClassParts. A builder such as Cheese, Boll or Duende0
 * clones entries of a shared parts list, attaches them with Add, sets the stats and picks the
 * think delegate; Reset must come after it because Reset reads body. Each Update call (one tick)
 * runs that delegate unless this core is g.space, fainted or Game1.vsFlag is set, then updates and
 * prunes the parts, lets Advance turn the attack state into speed and turning, moves the body,
 * settles wall and floor contact and counts its timers down. AttackAction switches the attack
 * state, but while lockCount is positive it only stores the request in reserveAttack. Fire and
 * Fire2 pick a gun part by Type, gate it on stamina and reload and charge stamina through
 * SetStamina; SetDamage lowers life and hands a kill to SetDestruction, which acts according to
 * dedType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace XNAseries2
{
    /// <summary>
    /// エネミーの情報
    /// </summary>
	public class ClassCore
	{
		/// <summary>
		/// Holds this core's parts in the order they were added. Fire, SetTame, PushAttack,
		/// SetDamage and the particle effects search it front to back and use the first match by
		/// Type or bulletType. The order in which a builder adds parts therefore decides which part
		/// serves as the gun, the charge point or the trail source.
		/// </summary>
		public System.Collections.Generic.LinkedList<ClassParts> list = new System.Collections.Generic.LinkedList<ClassParts>();
		/// <summary>
		/// Upper limit for stamina. Builders override the 7000 default. CheeseThink's healing
		/// clamps to it, and CommonThink's tree search starts once stamina falls below a seventh of
		/// it (1000 for 7000).
		/// </summary>
		public Int32 maxStamina = 7000;
		private const float pi = (float)Math.PI;
		/// <summary>
		/// Read by CommonThink when a scanning core wanders. Command.Free sends it to a random
		/// point 3 units away; any other command sends it back to setPosition. SetStamina and
		/// CheeseThink also write g.cheese.command.
		/// </summary>
		public Command command = Command.Meet;
		public ClassKeys k = new ClassKeys();
		public Vector3 position = new Vector3();	//位置
		/// <summary>
		/// Home point, copied from body.position by Reset. CommonThink sends the core back here
		/// when command is not Free.
		/// </summary>
		public Vector3 setPosition = new Vector3();
		/// <summary>
		/// Aim point for Burst2, HandShot, Flash and Doomsday. AttackAction fills it from
		/// ClassTool.FCS when Burst2 or HandShot starts. Burst2 refreshes it whenever lockCount is
		/// a multiple of 200.
		/// </summary>
		public Vector3 lockonPosition;	//ロックオン位置
		/// <summary>
		/// Travel target. In Meet status, CommonThink and BollThink steer toward it. Jamp and
		/// FrontJamp overwrite it with their landing point, and Reset sets it to the body position.
		/// </summary>
		public Vector3 goPosition;	//移動目標位置
		public Quaternion rotation;	//スペース回転率
		public Quaternion diveRotation;	//ダッシュ時の回転
		public Vector3 disp;	//ディスプレイ位置
		/// <summary>
		/// Overwritten with body.bs.Radius by every Add call, so after building it follows the body
		/// part's collision sphere. Update uses it to keep the body this far above the floor and
		/// just outside wall faces.
		/// </summary>
		public float radius = 0.015f;	//半径
		/// <summary>
		/// Upper bound, in radians, on how far one Trun call may turn body.rotZ. The constructor
		/// sets 22.5 degrees (about 0.3927), and builders change it; Cheese narrows it to about
		/// 0.0161.
		/// </summary>
		public float maxTrunSpeed = 0.3926991f;	//回転時の最大速度
		/// <summary>
		/// Written by the FrontLeave case of AttackAction and read by the FrontLeave case of
		/// Advance.
		/// </summary>
		public float ArrowRotZ;	//たぶん角度
		public Amy amy;	//所属
		public Game1 g;	//エネミーキャラのゲーム部分
		/// <summary>
		/// Mode value read in several places. 0 adds 1000 to the starting stamina. 2 raises the
		/// life cap by 200 in Reset, CheeseThink's healing and the low-life trail. 1 raises the
		/// Secondary heat limit in Fire from 230 to 500.
		/// </summary>
		public Int32 option = 0;	//フリーモード状態（バトルパレスの場合）
		public Single RotX;	//角度(自分)X
		public Single RotY;	//角度(自分)Y
		public Single RotZ;	//角度(自分)Z
		/// <summary>
		/// Heading from the previous Update. While the core is not climbing, a change of more than
		/// 0.015 rad per tick sets trunFlag.
		/// </summary>
		public float oldRotZ;	//元のZ角度
		/// <summary>
		/// Downward speed captured by RefJamp when Jamp falls below -0.01. AttackAction(Shock)
		/// turns it into a lock of -shock × 1500 ticks, so -0.02 gives 30 ticks.
		/// </summary>
		public float shock;	//衝撃
		/// <summary>
		/// One-shot switch. When true, the next Update keeps rotation as it is instead of
		/// rebuilding it from spaceRotX/Y/Z, then clears the flag.
		/// </summary>
		public Boolean viewLockFlag;	//視点ロックフラグ
		/// <summary>
		/// Set by the first accepted AttackAction(Doomsday) and cleared by Reset. The Doomsday lock
		/// therefore starts once per life, even though NezumiThink, KodomoThink, LastThink and
		/// NekoThink request it on each call while life is below 800.
		/// </summary>
		public Boolean doomsdayFlag;	//Doomsday以後に、Dragooonを使い果たしたかを判定するフラグ
		public Boolean thinkFlag = false;	//思考するかのフラグ？
		/// <summary>
		/// Update sets this to true at the start of each call. It is cleared on landing on the
		/// floor or a wall top and while climbing, so after Update it means airborne. Forward,
		/// Back, Left, Right and the jump choices branch on it.
		/// </summary>
		public Boolean flyFlag = false;	//飛ぶフラグ
		public Boolean findFlag;	//見つけたフラグ
		/// <summary>
		/// Update clears this at the start and sets it again while the core touches a wall face
		/// with Faculty.Climb and no dive running. ChangeArrow and GoArrow then aim in the Z–X
		/// plane through spaceRotY instead of spaceRotZ.
		/// </summary>
		public Boolean climbFlag = false;	//登るフラグ
		public Boolean holdFlag = false;	//つかんでいるかのフラグ
		/// <summary>
		/// Recomputed in Update from the heading change since the last tick. AttackAction(Wait)
		/// plays the Attack.Trun animation instead of Attack.Wait while it is set.
		/// </summary>
		public Boolean trunFlag = false;	//回転したかのフラグ
		public Boolean hitFlash = false;	//あたったときの点滅を描画するか
		public Boolean shieldFlag = false;	//シールド表示中のフラグ
		public Boolean swordFlag = false;	//ソード表示中のフラグ
		/// <summary>
		/// Counts down once per Update. Shields are raised by CommonThink, PushAttack flag 7 and
		/// the automatic shield only while this value is negative. ShieldBreak sets it to 500 for
		/// g.space or vs mode and 2000 otherwise. Reset and LastThink set it to 0, so a shield
		/// becomes possible one tick later.
		/// </summary>
		public Int32 shieldBreak = 0;	//シールド破壊時間
		public Int32 maxStackDamege = 0;	//被ダメージ量の最大値

		/// <summary>
		/// Wall contact mode chosen in Update. 0 rests on the box top. 1 to 4 hold the body against
		/// the minY, minX, maxY and maxX faces. 5 holds it under the box. -1, set when leaving a
		/// wall, being hit or fainting on it, matches none of these cases.
		/// </summary>
		protected Int32 wallAction = 0;	//壁の種類の認識に使用？
		/// <summary>
		/// Gate for wallAction. A new mode is accepted only while this value is negative, and
		/// accepting one sets it to 10, so a mode holds for at least 10 ticks. Update lowers it on
		/// each call.
		/// </summary>
		protected Int32 wallCount;	//壁の種類の認識に使用？
		/// <summary>
		/// Sword cooldown. It is set to 50 when a sword is fired and tested with swordCount &lt; 0,
		/// so the next sword waits about 51 ticks.
		/// </summary>
		protected Int32 swordCount = 0;	//ソードの効果時間

		public Boolean remove = false;	//削除用
		public DedType dedType = DedType.Faint;    //倒された型
		public Tribal tribal = Tribal.Doragon;    //敵の型
		/// <summary>
		/// Per-core tick counter, reset by Reset and raised at the end of Update. It paces sounds
		/// and particles, triggers LastThink's voice at 200 and keeps LegsThink idle until it
		/// passes 1000.
		/// </summary>
		protected Int32 commonCount = 0;	//ゲームの時間（全情報）取得用
		/// <summary>
		/// Lock on state changes. While it is above zero, AttackAction stores requests in
		/// reserveAttack. Update lowers it by one per call, and Advance reads it as the phase
		/// counter of timed attacks. Code that must force a state (RefJamp, SetDestruction,
		/// SetStamina, Reset) sets it to 0 first.
		/// </summary>
		public int lockCount = 0;	//Dashや不死化等の制御用
		public Int32 secondary = 0;	//副機数
		/// <summary>
		/// Jump cooldown. Jamp, FrontJamp and BoostJamp are refused while it is positive. Advance
		/// reads the jump phases from its countdown from 100.
		/// </summary>
		protected Int32 jampCount = 0;	//ジャンプ中の制御用
		/// <summary>
		/// Fire-rate setting. For Bom and Tatikoma bullets, Advance shoots when fireCount is a
		/// multiple of 42 - 2 × megaCount: 10 gives every 22 ticks, 15 every 12 and 20 every 2.
		/// </summary>
		public Int32 megaCount = 10;	//連射間隔用
		/// <summary>
		/// Clock for the think schedules. The constructor seeds it with ClassTool.Rnd(1200) so that
		/// cores built together do not share the same modulo ticks. CommonThink, BollThink and
		/// LegsThink raise it.
		/// </summary>
		protected Int32 thinkCount;	//敵の思考時間用
		/// <summary>
		/// Dive timer. AttackAction(Dive) is refused while it is positive. Advance keeps dive speed
		/// while it is above 20, and Update blocks climbing while it is above 0.
		/// </summary>
		protected Int32 diveCount = 0;	//最高速Dash用
		/// <summary>
		/// Counts Wait and Scan ticks. Once it passes 1000 and goPosition is at least 0.3 away,
		/// CommonThink picks a new travel target and resets the count.
		/// </summary>
		protected Int32 thinkScanCount = 0;	//敵の索敵時間
		public Boolean staminaWarning = false;	//警告フラグ
		public Boolean staminaLost = false;	//Boost不可フラグ
		public Boolean keyType;	//鍵型？
		protected Int32 shotCount = 0;	//マシンガン用？

		public Int32 thinkPattern = 0;	//敵のコマンド選択肢パターン
		public ThinkStatus thinkStatus = ThinkStatus.Wait;	//敵の行動の状態

		/// <summary>
		/// Move and action choices rolled by the think methods. They are replayed on later ticks
		/// until rerolled; in Think, -1 selects no move or no action.
		/// </summary>
		protected Int32 thinkMove;	//敵の行動に伴う移動
		protected Int32 thinkAction;	//敵の行動に伴うアクション

		public Single wingCount;	//Freenextの翼修正？
		public Single runCount;	//走行カウント
		public Model breakModel;	//破壊用モデル
		/// <summary>
		/// Shots in the current laser volley. PushAttack flag 2 stops at 10 HiLaser or 12 Laser
		/// shots; flag 3 and Reset set it back to 0.
		/// </summary>
		public Int32 laserCount;	//Rayの発射カウント
		public Int32 laderCount = 0;	//なにに使っているのかが不明
		public Single ternCount;	//ターンの速度？
		public Int32 fangCount;	//Fang用？
		/// <summary>
		/// Ticks spent in the current Fire state; AttackAction zeroes it and Advance uses it to
		/// time the charge, the sound and the shot. BollThink reuses it as a fuse counter.
		/// </summary>
		public int fireCount;	//発射カウント
		public Int32 hitCount;	//くらった数
		/// <summary>
		/// Ticks spent in Faint or Repair. Advance removes a fainted Amy.Red core at 400 and
		/// restarts a repairing core through Reset at 400.
		/// </summary>
		public Int32 faintCount = 0;	//撃破時間用
		public Int32 life; //耐久力の現在値
		public Int32 maxLife; //耐久力の最大値
		public Int32 chageSpeed;	//Runのスピード用モーション認識

		/// <summary>
		/// SetStamina changes this only when this core is g.space. For other cores it is set by
		/// Reset, CheeseThink's healing and the webFlag branches. Fire and Fire2 refuse at 0 or
		/// below, and RunForward falls back to walking.
		/// </summary>
		public int stamina = 0;	//エネルギーの残量
		public Attack attack;	//戦闘（モーション）状態：Wait, Run, Walk

		/// <summary>
		/// Damage pressure. SetDamage adds the size of each hit, and Update lowers it by one per
		/// call and clamps it at 0. Above 200 an Amy.Red core staggers, above 5 g.space's automatic
		/// shield fires, and above 1 CommonThink tries a shield.
		/// </summary>
		public Int32 stackDamege = 0;	//蓄積ダメージ
		/// <summary>
		/// Set to 50 on each applied hit and lowered per Update. When a hit arrives after it has
		/// run out, maxStackDamege restarts from 0, so that value totals one run of hits.
		/// </summary>
		public Int32 damegeCount = 0;	//連続してやられている時間

		public ClassParts body;	//本体の情報
		public ClassParts weapon;	//腕の情報
		/// <summary>
		/// Sideways speed per tick used by Update's movement. Positive values come from Left and
		/// negative values from Right. Think clears it before choosing a move, and BoostJamp copies
		/// three times its value into sideStep.
		/// </summary>
		public float sidemoveadd;	//横移動係数（符合に注意）
		/// <summary>
		/// Sideways speed of a BoostJamp, three times sidemoveadd at takeoff (0.005 gives 0.015).
		/// Advance copies it back into sidemoveadd during the jump, and 0 marks a straight-up jump.
		/// </summary>
		public float sideStep;	//横軸での移動
		/// <summary>
		/// Forward speed per tick, negative when moving backward. Advance ramps and clamps it for
		/// each attack state. Update rotates it together with sidemoveadd into movement along
		/// body.rotation.
		/// </summary>
		public float spacemoveadd = 0.0f;	//速度係数

		/// <summary>
		/// Request stored when AttackAction is called under a lock. Update replays it after the
		/// lock only when it is Attack.Wing; other stored requests wait until a think method asks
		/// again.
		/// </summary>
		Attack reserveAttack;	//次の予備アクション
		public Faculty faculty = Faculty.None;	//機能を獲得したか？
		ClassCore lockonCore;	//ロックオン状態のエネミーコア
		/// <summary>
		/// A part of another core carried by this one. Hold and Eat place it in front of the body
		/// each tick. TakeOff and the end of Eat release it and clear the other core's holdFlag.
		/// </summary>
		public ClassParts holdParts;	//つかんでいる状態
		public Vector3 holdPosition;	//掴みポジション
		/// <summary>
		/// Ticks held while the held core is not fainted. Hold drops the core after 100 ticks
		/// unless its tribal is Tribal.Cheese.
		/// </summary>
		public Int32 holdCount;	//つかんでいる時間
		/// <summary>
		/// Ticks of continuous wall contact for cores other than g.space. WallHit is requested at
		/// 0, 100, 200 and so on; after 320 ticks a non-climber is pushed away, and above 120 ticks
		/// CommonThink gives up a Meet trip.
		/// </summary>
		public Int32 wallHitCount;	//壁時間
		public Int32 nokezoriCount = 0;	//のけぞり時間
		/// <summary>
		/// Eat countdown. The held part is scaled by eatCount/300 and the eaten core is removed
		/// once the count drops below 0, so 300 starts at full size and 150 is half size.
		/// </summary>
		public Int32 eatCount = 0;	//食べられている時間
		/// <summary>
		/// Set to 10 by PushAttack flag 0. Update keeps calling Fire for the secondary gun while it
		/// is positive, so the gun's reload decides how many of those 10 ticks actually shoot.
		/// </summary>
		public Int32 secondaryShotCount = 0;	//SR
		public String name;		//型番名
		/// <summary>
		/// Size of the held part before Eat shrinks it; Eat restores it when eating ends.
		/// </summary>
		public float holdOrgSize; //掴みなおす時用？
		/// <summary>
		/// Horizontal step per tick during Jamp and FrontJamp. It is the distance to goPosition
		/// (capped at 2) divided by 60 or 50, then capped at twice moveSpeed.
		/// </summary>
		public float jampmoveadd;
		public Quaternion holdRotation;
		/// <summary>
		/// Per-tick behaviour chosen by the builder and called by Update for cores other than
		/// g.space. BollThink and LegsThink skip CommonThink and advance thinkCount themselves.
		/// </summary>
		public delegateThink think;


        /// <summary>
        /// チーズ君の情報記述
        /// </summary>
        /// <param name="parts"></param>
		public void Cheese(System.Collections.ArrayList parts)
		{
			// Every builder follows one pattern: set the name, stats and think delegate, then
			// clone parts from the shared list so this core owns its copies, add each with an
			// offset, and mark body and weapon. Parts added at (10, 0, 0) with visible off are not
			// drawn, but they stay in list, so the Type and bulletType searches in Fire,
			// PushAttack and SetDamage still see them.
			this.name = "DTHIOTHREITOL";
			this.jampPower = 0.0f;
			this.maxLife = 1200;
			this.think = new delegateThink(this.CheeseThink);
			this.secondary = 0;
			this.keyType = true;
			this.tribal = Tribal.Cheese;
			this.faculty = Faculty.None;
			this.moveSpeed = 0.006f;
			this.maxTrunSpeed = 0.016110731f;
			this.maxStamina = 6000;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[18];
			// Clone(true) gives this core its own copy instead of sharing the template held in
			// parts. CreateAnm receives g, so the constructor must have set g before any builder
			// runs.
			_p = _p.Clone(true);
			_p.CreateAnm(g, _p.model);
			_p.shadowFlag = true;
			// Add fills body when it is still null. It is also assigned explicitly here so the
			// field points at this part even if body was already set.
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			this.body = _p;
			ClassParts pBody;
			pBody = _p;

			//maru
			_p = (ClassParts)parts[5];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[2];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			// SetAnmFit follows Add here, as it does for the other parts of this builder.
			_p.SetAnmFit("filmL");

			_p = (ClassParts)parts[32];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[33];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//銃
			_p = (ClassParts)parts[11];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			_p.SetAnmFit("head");
			//設置
			_p = (ClassParts)parts[34];
			_p = _p.Clone(true);
			_p.visible = false;
			// reload is copied as a cooldown by Fire and Fire2 from the part whose bulletType or
			// bullet matches. Update lowers it by one per call for parts not of Type.Bullet. The
			// value differs per builder: 220 here, 320 in Glutathione, 270 in Ship2.
			_p.reload = 220;
			// Collision sphere set to 1.5 times the body's radius plus 0.001, the same size
			// ShieldBreak gives its effect. A body radius of 0.02 gives 0.031.
			_p.bs.Radius = this.body.bs.Radius * 3.0f / 2.0f + 0.001f;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			//射撃
			_p = (ClassParts)parts[37];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

            //待機
			_p = (ClassParts)parts[47];
			_p = _p.Clone(true);
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Run);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("weapnR");
			// Replaces the action that Add installed through SetAction with Fit, then chains
			// LookAt3 after it on the same delegate.
			_p.action = new delegateAction(_p.Fit);
			_p.action += new delegateAction(_p.LookAt3);
			// weapon is read by Reset (which skips it when null), by LastThink and by Fire's
			// overheat branch.
			this.weapon = _p;
			pBody = _p;

			//tooku
			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			// Bone assigned after Add, because Add sets bone to the last Type.Core part in list.
			// This part follows the weapon part, which pBody now holds, instead of the body.
			_p.bone = pBody;
			_p.SetAnmFit("weapnR");
        }

        /// <summary>
        /// グルタチオン君情報記述
        /// </summary>
        /// <param name="parts"></param>
		public void Glutathione(System.Collections.ArrayList parts)
		{
			this.name = "GLUTATHIONE";
			this.jampPower = 0.0f;
			this.maxLife = 500;
			// Shares CheeseThink with Cheese and Ship2. The three differ in part indices, speed,
			// life, stamina and the reload set on the part below.
			this.think = new delegateThink(this.CheeseThink);
			this.secondary = 0;
			this.keyType = true;
			this.tribal = Tribal.Cheese;
			this.faculty = Faculty.None;
			this.moveSpeed = 0.011f;
			this.maxTrunSpeed = 0.016110731f;
			this.maxStamina = 7000;

			ClassParts _p;
			_p = (ClassParts)parts[60];
			_p = _p.Clone(true);
			_p.CreateAnm(g, _p.model);
			_p.shadowFlag = true;
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			// Appends Fly to the body's action installed by Add, instead of replacing the action
			// as the weapon parts do.
			_p.action += new delegateAction(_p.Fly);
			this.body = _p;
			ClassParts pBody;
			pBody = _p;

			_p = (ClassParts)parts[5];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[2];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.SetAnmFit("filmL");

			_p = (ClassParts)parts[61];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[11];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[34];
			_p = _p.Clone(true);
			_p.visible = false;
			_p.reload = 320;
			_p.bs.Radius = this.body.bs.Radius * 3.0f / 2.0f + 0.001f;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[37];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[47];
			_p = _p.Clone(true);
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Run);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("weapnR");
			_p.action = new delegateAction(_p.Fit);
			_p.action += new delegateAction(_p.LookAt3);
			this.weapon = _p;
			pBody = _p;

			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.bone = pBody;
			_p.SetAnmFit("weapnR");
        }

        /// <summary>
        /// フェノール君情報記述
        /// </summary>
        /// <param name="parts"></param>
		public void Ship2(System.Collections.ArrayList parts)
		{
			// Same layout as Cheese with other part indices. With maxLife 1800 and moveSpeed 0.003
			// it is the slowest and toughest of the three CheeseThink types (Cheese has 1200 and
			// 0.006, Glutathione 500 and 0.011).
			this.name = "PHENOL";
			this.jampPower = 0.0f;
			this.maxLife = 1800;
			this.think = new delegateThink(this.CheeseThink);
			this.secondary = 0;
			this.keyType = true;
			this.tribal = Tribal.Cheese;
			this.faculty = Faculty.None;
			this.moveSpeed = 0.003f;
			this.maxTrunSpeed = 0.016110731f;
			this.maxStamina = 7000;

			ClassParts _p;
			_p = (ClassParts)parts[57];
			_p = _p.Clone(true);
			_p.CreateAnm(g, _p.model);
			_p.shadowFlag = true;
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			this.body = _p;
			ClassParts pBody;
			pBody = _p;

			_p = (ClassParts)parts[5];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[2];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.SetAnmFit("filmL");

			_p = (ClassParts)parts[58];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[11];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[34];
			_p = _p.Clone(true);
			_p.visible = false;
			_p.reload = 270;
			_p.bs.Radius = this.body.bs.Radius * 3.0f / 2.0f + 0.001f;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[37];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[47];
			_p = _p.Clone(true);
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Run);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("weapnR");
			_p.action = new delegateAction(_p.Fit);
			_p.action += new delegateAction(_p.LookAt3);
			this.weapon = _p;
			pBody = _p;

			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.bone = pBody;
			_p.SetAnmFit("weapnR");
        }


        /// <summary>
        /// ボル君情報記述
        /// </summary>
        /// <param name="parts"></param>
		public void Boll(System.Collections.ArrayList parts)
		{
			this.name = "DISULFIDE";
			this.maxLife = 5;
			// BollThink does not call CommonThink and advances its own thinkCount. maxLife 5 means
			// one hit of 5 or more destroys it. With dedType Clear, SetDestruction removes it
			// without raising g.faintCount.
			this.think = new delegateThink(this.BollThink);
			this.tribal = Tribal.Nezumi;
			this.faculty = Faculty.Climb;
			this.dedType = DedType.Clear;
			this.jampPower = 0.01f;
			this.moveSpeed = 0.008f;
			// Reset sets thinkStatus back to Wait, so a Boll spawned and Reset by HoudaiThink or
			// RokeThink starts in Wait. BollThink handles every status except Meet the same way.
			this.thinkStatus = ThinkStatus.Attack;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[23];
			_p = _p.Clone(true);
			_p.shadowFlag = true;
			_p.CreateAnm(this.g, _p.model);
			_p.SetAnm(Attack.Wait);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			this.body = _p;
			ClassParts bodyPart;
			bodyPart = _p;

			//inu
			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			// actionFlag is chosen before SetAction so that the installed action matches it; Add
			// calls SetAction again with the same flag.
			_p.actionFlag = Action.Fit;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = bodyPart;
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Fit;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));

			//kure
			_p = (ClassParts)parts[41];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
        }

        /// <summary>
        /// 装甲化したデュエンデ君？情報記述
        /// </summary>
        /// <param name="parts"></param>
		public void Duende1(System.Collections.ArrayList parts)
		{
			this.name = "DUENDE ARMORED";
			this.faculty = Faculty.Run;
			this.think = new delegateThink(this.Think);
			this.maxLife = 800;
			// 20 degrees in radians, about 0.349 per Trun call.
			this.maxTrunSpeed = (float)Math.PI * 2.0f * 20.0f / 360.0f;
			this.moveSpeed = 0.002f;
			this.maxStamina = 5000;
			this.secondary = 0;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[28];
			_p = _p.Clone(true);
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Wait);
			_p.shadowFlag = true;
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.0f));
			this.body = _p;
			ClassParts bodyParts;
			bodyParts = _p;

			//head
			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			_p.bone = bodyParts;
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("head");

			//juji slush hook
			_p = (ClassParts)parts[4];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			_p = (ClassParts)parts[5];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//hamon
			_p = (ClassParts)parts[2];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.SetAnmFit("filmL");

			//kuro
			_p = (ClassParts)parts[32];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[33];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//gun
			_p = (ClassParts)parts[11];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			_p.SetAnmFit("head");
			//stationary
			_p = (ClassParts)parts[34];
			_p = _p.Clone(true);
			_p.reload = 300;
			_p.visible = false;
			_p.bs.Radius = this.body.bs.Radius * 3.0f / 2.0f + 0.001f;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[37];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[42];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//mae
			_p = (ClassParts)parts[47];
			_p = _p.Clone(true);
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Run);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("weapnR");
			//ugoka
			_p.action = new delegateAction(_p.Fit);
			_p.action += new delegateAction(_p.LookAt3);
			this.weapon = _p;
			ClassParts pWeapon;
			pWeapon = _p;

			//tooku
			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.bone = pWeapon;
			_p.SetAnmFit("weapnR");
        }

        /// <summary>
        /// 羽付きのデュエンデ機記述
        /// </summary>
        /// <param name="parts"></param>
		public void Duende2(System.Collections.ArrayList parts)
		{
			this.name = "DUENDE WINGED";
			this.maxLife = 300;
			// Faculty is a flag set. Think tests Wing and Fly with & for its air action, while
			// Forward and RunForward compare faculty with == Faculty.Fly, so their airborne branch
			// does nothing for Run | Wing.
			this.faculty = Faculty.Run | Faculty.Wing;
			this.think = new delegateThink(this.Think);
			this.secondary = 1;
			this.maxStamina = 4000;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[12];
			_p = _p.Clone(true);
			_p.CreateAnm(this.g, _p.model);
			_p.SetAnm(Attack.Wait);
			_p.shadowFlag = true;
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.0f));
			this.body = _p;
			ClassParts bodyPart;
			bodyPart = _p;

			//head
			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			_p.bone = bodyPart;
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[27];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[36];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//claw
			_p = (ClassParts)parts[2];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.SetAnmFit("clawL");

			//gun
			_p = (ClassParts)parts[11];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			_p.SetAnmFit("head");
			//stationary
			_p = (ClassParts)parts[34];
			_p = _p.Clone(true);
			_p.reload = 200;
			_p.visible = false;
			_p.bs.Radius = this.body.bs.Radius * 3.0f / 2.0f + 0.001f;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//kure
			_p = (ClassParts)parts[24];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[37];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[42];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//mae
			_p = (ClassParts)parts[47];
			_p = _p.Clone(true);
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Run);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("weapnR");
			//ugoka
			_p.action = new delegateAction(_p.Fit);
			_p.action += new delegateAction(_p.LookAt3);
			ClassParts pWeapon;
			pWeapon = _p;
			this.weapon = _p;

			//tooku
			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.bone = pWeapon;
			_p.SetAnmFit("weapnR");
        }

        /// <summary>
        /// デュエンデ君記述(?)
        /// </summary>
        /// <param name="parts"></param>
		public void Duende3(System.Collections.ArrayList parts)
		{
			this.name = "DUENDE SCALE";
			// Faculty.Climb lets Update attach this core to wall faces. While it climbs,
			// ChangeArrow and GoArrow aim through spaceRotY.
			this.faculty = Faculty.Climb | Faculty.Run | Faculty.Fly;
			this.think = new delegateThink(this.Think);
			this.maxLife = 600;
			this.secondary = 3;
			this.maxStamina = 4000;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[0];
			_p = _p.Clone(true);
			_p.CreateAnm(this.g, _p.model);
			_p.SetAnm(Attack.Wait);
			_p.shadowFlag = true;
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.0f));
			this.body = _p;
			ClassParts bodyPart;
			bodyPart = _p;

			//head
			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			_p.bone = bodyPart;
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("head");

			//3juu
			_p = (ClassParts)parts[51];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[30];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[16];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//cray
			_p = (ClassParts)parts[2];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.SetAnmFit("clawL");

			//gun
			_p = (ClassParts)parts[11];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			_p.SetAnmFit("head");
			//stationary
			_p = (ClassParts)parts[34];
			_p = _p.Clone(true);
			_p.reload = 300;
			_p.visible = false;

			_p.bs.Radius = this.body.bs.Radius * 3.0f / 2.0f + 0.001f;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			_p = (ClassParts)parts[37];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			_p = (ClassParts)parts[42];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			//mae
			_p = (ClassParts)parts[47];
			_p = _p.Clone(true);
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Run);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("weapnR");
			//ugoka
			_p.action = new delegateAction(_p.Fit);
			_p.action += new delegateAction(_p.LookAt3);
			ClassParts pWeapon;
			pWeapon = _p;
			this.weapon = _p;
			//tooku
			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.bone = pWeapon;
			_p.SetAnmFit("weapnR");
        }

        /// <summary>
        /// デュエンデ機の基本スペック記述
        /// </summary>
        /// <param name="parts"></param>
		public void Duende0(System.Collections.ArrayList parts)
		{
			this.name = "DUENDE STANDARD";
			// Run | Fly: Think's air action uses Attack.Fly for this type. Without Climb, Update
			// does not set climbFlag for it.
			this.faculty = Faculty.Run | Faculty.Fly;
			this.think = new delegateThink(this.Think);
			this.maxLife = 700;
			this.secondary = 2;
			this.maxStamina = 6000;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[44];
			_p = _p.Clone(true);
			_p.CreateAnm(this.g, _p.model);
			_p.SetAnm(Attack.Wait);
			_p.shadowFlag = true;
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.0f));
			this.body = _p;
			ClassParts bodyPart;
			bodyPart = _p;

			//head
			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			_p.bone = bodyPart;
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("head");

			//3juu
			_p = (ClassParts)parts[29];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[30];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[45];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//crae
			_p = (ClassParts)parts[2];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.SetAnmFit("clawL");

			//gun
			_p = (ClassParts)parts[11];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			_p.SetAnmFit("head");

			//stationary
			_p = (ClassParts)parts[34];
			_p = _p.Clone(true);
			_p.reload = 280;
			_p.visible = false;
			_p.bs.Radius = this.body.bs.Radius * 3.0f / 2.0f + 0.001f;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			_p = (ClassParts)parts[37];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			_p = (ClassParts)parts[42];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//mae
			_p = (ClassParts)parts[47];
			_p = _p.Clone(true);
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Run);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("weapnR");
			//ugoka
			_p.action = new delegateAction(_p.Fit);
			_p.action += new delegateAction(_p.LookAt3);
			ClassParts pWeapon;
			pWeapon = _p;
			this.weapon = _p;
			//tooku
			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.bone = pWeapon;
			_p.SetAnmFit("weapnR");
        }

        /// <summary>
        /// とおくの少年記述（ねずみだ）
        /// </summary>
        /// <param name="parts"></param>
		public void Nezumi(System.Collections.ArrayList parts)
		{
			this.name = "ENDSOME";
			// NezumiThink drives it. maxStamina 50000 feeds Reset's stamina, and jampPower 0.033
			// is the lift Advance applies in Jamp and FrontJamp.
			this.think = new delegateThink(this.NezumiThink);
			this.tribal = Tribal.Nezumi;
			this.faculty = Faculty.Climb;
			this.moveSpeed = 0.01f;
			this.maxLife = 1500;
			this.maxStamina = 50000;
			this.jampPower = 0.033f;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[14];
			_p = _p.Clone(true);
			_p.shadowFlag = true;
			_p.CreateAnm(this.g, _p.model);
			_p.SetAnm(Attack.Run);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			this.body = _p;
			ClassParts bodyPart;
			bodyPart = _p;

			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			// actionFlag Shot here, where most other builders use Fit on these head parts. It is
			// set before SetAction so the installed action matches.
			_p.actionFlag = Action.Shot;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = bodyPart;
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[2];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[32];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Shot;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = bodyPart;
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[40];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[51];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[64];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//juu
			_p = (ClassParts)parts[11];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			//sette
			_p = (ClassParts)parts[34];
			_p = _p.Clone(true);
			_p.reload = 200;
			_p.bs.Radius = this.body.bs.Radius * 3.0f / 2.0f + 0.001f;
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
        }

        /// <summary>
        /// 戦車型の情報記述
        /// </summary>
        /// <param name="parts"></param>
		public void MiniTank(System.Collections.ArrayList parts)
		{
			this.name = "CYSTEINE";
			// With Lost, SetDestruction removes the core and, for Amy.Red, raises g.faintCount,
			// which drives the voice cues as enemies run out.
			this.dedType = DedType.Lost;
			this.think = new delegateThink(this.MiniTankThink);
			this.tribal = Tribal.Nezumi;
			this.faculty = Faculty.Climb;
			this.moveSpeed = 0.005f;
			this.maxLife = 320;
			this.maxStamina = 5000;
			this.jampPower = 0.023f;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[21];
			_p = _p.Clone(true);
			_p.shadowFlag = true;
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Run);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			this.body = _p;
			ClassParts pBody;
			pBody = _p;

			//kao
			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Fit;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = pBody;
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Fit;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = pBody;
			_p.SetAnmFit("head");

			//chan taro
			_p = (ClassParts)parts[19];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
        }

        /// <summary>
        /// おしりねずみの君（ソルジャー）
        /// </summary>
        /// <param name="parts"></param>
		public void Soldier(System.Collections.ArrayList parts)
		{
			this.name = "METHIONINE";
			this.dedType = DedType.Lost;
			this.think = new delegateThink(this.SoldierThink);
			this.tribal = Tribal.Nezumi;
			this.faculty = Faculty.None;
			this.breakModel = g.classMake.s_soldierModel;
			this.moveSpeed = 0.0008f;
			this.maxLife = 100;
			this.maxStamina = 1000;
			this.jampPower = 0.0f;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[48];
			_p = _p.Clone(true);
			_p.shadowFlag = true;
			// The body model is replaced by a direct content load after cloning, so CreateAnm
			// builds the animation from the loaded model. breakModel, set above, makes
			// SetDestruction use Bullet.DestructionBreak.
			_p.model = Game1.content.Load<Model>("model/soldier");
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Wait);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			this.body = _p;
			ClassParts pBody;
			pBody = _p;

			//kao
			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Fit;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = pBody;
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Fit;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = pBody;
			_p.SetAnmFit("head");

			//ama
			_p = (ClassParts)parts[5];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[11];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[34];
			_p = _p.Clone(true);
			_p.reload = 500;
			_p.bs.Radius = this.body.bs.Radius * 3.0f / 2.0f + 0.001f;
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
        }

        /// <summary>
        /// でかねずみの情報
        /// </summary>
        /// <param name="parts"></param>
		public void Houdai(System.Collections.ArrayList parts)
		{
			this.name = "RIBOSOME";
			this.dedType = DedType.Lost;
			this.think = new delegateThink(this.HoudaiThink);
			this.tribal = Tribal.Nezumi;
			this.faculty = Faculty.None;
			this.maxStamina = 55000;
			this.moveSpeed = 0.0f;
			this.maxLife = 300;
			// 2π/100 ≈ 0.0628 rad per Trun call, and with moveSpeed 0 it turns in place. megaCount
			// 15 gives a 12-tick interval for Bom bullets.
			this.maxTrunSpeed = (float)Math.PI * 2.0f / 100.0f;
			this.megaCount = 15;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[26];
			_p = _p.Clone(true);
			_p.shadowFlag = true;
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Walk);
			_p.refPower = 1.0f;
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			this.body = _p;
			ClassParts bodyPart;
			bodyPart = _p;

			//kao
			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Fit;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = bodyPart;
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Fit;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = bodyPart;
			_p.SetAnmFit("head");

			//chan taro
			_p = (ClassParts)parts[19];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//ka
			_p = (ClassParts)parts[29];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//knife
			_p = (ClassParts)parts[64];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			//gun
			_p = (ClassParts)parts[11];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			//sette
			_p = (ClassParts)parts[34];
			_p = _p.Clone(true);
			_p.reload = 200;
			_p.bs.Radius = this.body.bs.Radius * 3.0f / 2.0f + 0.001f;
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//base
			_p = (ClassParts)parts[43];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			// addPosition set after Add replaces the offset Add stored, and SetAction is run again
			// afterwards.
			_p.addPosition = new Vector3(0.0f, 0.0f, -0.2f);
			_p.SetAction();
        }

		public void Houdai2(System.Collections.ArrayList parts)
		{
			this.name = "ADENOSYLMETHIONINE";
			this.dedType = DedType.Lost;
			// Shares HoudaiThink2 with MissPod: a charge at phase 40 and a homing shot at phase 80
			// of a 420-tick cycle.
			this.think = new delegateThink(this.HoudaiThink2);
			this.tribal = Tribal.Nezumi;
			this.faculty = Faculty.None;
			this.maxStamina = 5000;
			this.moveSpeed = 0.0f;
			this.maxLife = 100;
			this.maxTrunSpeed = (float)Math.PI * 2.0f / 100.0f;
			this.megaCount = 10;
			ClassParts _p;

			//体
			_p = (ClassParts)parts[59];
			_p = _p.Clone(true);
			_p.shadowFlag = true;
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Walk);
			_p.refPower = 1.0f;
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			this.body = _p;
			ClassParts bodyPart;
			bodyPart = _p;

			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Shot;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = bodyPart;
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[2];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = bodyPart;
			_p.SetAnmFit("head");
			
			_p = (ClassParts)parts[58];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[54];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			
			//gun
			_p = (ClassParts)parts[11];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//juu
			_p = (ClassParts)parts[34];
			_p = _p.Clone(true);
			_p.reload = 500;
			_p.bs.Radius = this.body.bs.Radius * 3.0f / 2.0f + 0.001f;
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
        }

        /// <summary>
        /// でかねずみの記述
        /// </summary>
        /// <param name="parts"></param>
		public void MissPod(System.Collections.ArrayList parts)
		{
			this.name = "DIMERCAPROL";
			this.dedType = DedType.Lost;
			// No weapon is set here, and Reset skips a null weapon. Fire returns without shooting
			// when list holds no part of the requested Type.
			this.think = new delegateThink(this.HoudaiThink2);
			this.tribal = Tribal.Nezumi;
			this.faculty = Faculty.None;
			this.maxStamina = 5000;
			this.moveSpeed = 0.0f;
			this.maxLife = 400;
			this.maxTrunSpeed = (float)Math.PI * 2.0f / 100.0f;
			this.megaCount = 10;
			ClassParts _p;

			_p = (ClassParts)parts[22];
			_p = _p.Clone(true);
			_p.shadowFlag = true;
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Walk);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			this.body = _p;
			ClassParts bodyPart;
			bodyPart = _p;

			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Shot;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = bodyPart;
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[2];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = bodyPart;
			_p.SetAnmFit("head");
			
			_p = (ClassParts)parts[45];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
        }

        /// <summary>
        /// 戦車型最強君記述
        /// </summary>
        /// <param name="parts"></param>
		public void Tank(System.Collections.ArrayList parts)
		{
			this.name = "LANGERIN";
			this.dedType = DedType.Faint;
			this.think = new delegateThink(this.TankThink);
			this.tribal = Tribal.Nezumi;
			this.faculty = Faculty.None;
			this.moveSpeed = 0.005f;
			this.jampPower = 0.03f;
			this.maxLife = 1700;
			this.maxTrunSpeed = (float)Math.PI * 2.0f * 10.0f / 360.0f;
			this.maxStamina = 15000;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[31];
			_p = _p.Clone(true);
			_p.shadowFlag = true;
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Run);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			this.body = _p;
			ClassParts bodyPart;
			bodyPart = _p;

			//kao
			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Shot;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = bodyPart;
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Shot;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = bodyPart;
			_p.SetAnmFit("head");

			//kure
			_p = (ClassParts)parts[46];
			_p = _p.Clone(true);
			_p.visible = false;
			_p.reload = 2;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//chan taro
			_p = (ClassParts)parts[4];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
        }

        /// <summary>
        /// ねこの機体記述
        /// </summary>
        /// <param name="parts"></param>
		public void Enemy2(System.Collections.ArrayList parts)
		{
			this.name = "LIGAND";
			this.think = new delegateThink(this.NekoThink);
			this.tribal = Tribal.Neko;
			this.moveSpeed = 0.015f;
			this.maxLife = 2300;
			this.maxStamina = 36000;
			this.jampPower = 0.043f;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[15];
			_p = _p.Clone(true);
			_p.CreateAnm(this.g, _p.model);
			_p.shadowFlag = true;
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnm(Attack.Walk);
			this.body = _p;
			ClassParts bodyPart;
			bodyPart = _p;

			//head
			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = bodyPart;
			_p.actionFlag = Action.Shot;
			_p.SetAction();
			_p.SetAnmFit("head");
			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Shot;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = bodyPart;
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[2];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[20];
			_p = _p.Clone(true);
			_p.visible = false;
			_p.hitFlag = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[32];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[33];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[7];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.02f, 0.0f, 0.0f));
			_p.SetAnmFit("hand");

			//kure
			_p = (ClassParts)parts[46];
			_p = _p.Clone(true);
			_p.visible = false;
			_p.reload = 1;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[62];
			_p = _p.Clone(true);
			_p.visible = false;
			_p.reload = 1;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			_p = (ClassParts)parts[63];
			_p = _p.Clone(true);
			_p.visible = false;
			_p.reload = 0;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[64];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[11];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[34];
			_p = _p.Clone(true);
			_p.visible = false;
			_p.bs.Radius = this.body.bs.Radius * 3.0f / 2.0f + 0.001f;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
        }

        /// <summary>
        /// こぶたの情報記述（みたらし）
        /// </summary>
        /// <param name="parts"></param>
		public void Kodomo(System.Collections.ArrayList parts)
		{
			this.name = "GANGLIOSIDE";
			this.faculty = Faculty.Fly;
			this.maxLife = 2100;
			this.think = new delegateThink(this.KodomoThink);
			// 2π/70 ≈ 0.0898 rad per Trun call. KodomoThink widens it to 2π/38 ≈ 0.165 once life
			// falls under a third.
			this.maxTrunSpeed = (float)Math.PI * 2.0f / 70.0f;
			this.maxStamina = 45000;
			this.moveSpeed = 0.006f;
			this.megaCount = 20;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[17];
			_p = _p.Clone(true);
			_p.shadowFlag = true;
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Wait);
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			this.body = _p;
			ClassParts pBody;
			pBody = _p;

			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("head");
			_p.actionFlag = Action.Fit;
			_p.SetAction();

			_p = (ClassParts)parts[36];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[2];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.SetAnmFit("clawL");

			_p = (ClassParts)parts[38];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Shot;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = pBody;
			_p.SetAnmFit("clawR");

			_p = (ClassParts)parts[5];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[64];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[11];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[34];
			_p = _p.Clone(true);
			_p.visible = false;
			_p.reload = 500;
			_p.bs.Radius = this.body.bs.Radius * 3.0f / 2.0f + 0.001f;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
        }

        /// <summary>
        /// 生体（最終ボス）情報記述
        /// </summary>
        /// <param name="parts"></param>
		public void LastBoss(System.Collections.ArrayList parts)
		{
			this.name = "CYTOKINE";
			this.think = new delegateThink(this.LastThink);
			this.tribal = Tribal.Neko;
			this.moveSpeed = 0.0f;
			this.maxLife = 4000;
			this.maxStamina = 146000;
			this.jampPower = 0.0f;
			this.megaCount = 20;
			ClassParts _p;

			_p = (ClassParts)parts[50];
			_p = _p.Clone(true);
			_p.CreateAnm(g, _p.model);
			_p.shadowFlag = false;
			_p.refPower = 1.0f;
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnm(Attack.Walk);
			this.body = _p;
			// This local named body shadows the field. Both refer to this part, and the code below
			// writes this.body where it means the field.
			ClassParts body;
			body = _p;

			//kao
			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = body;
			_p.actionFlag = Action.Fit;
			_p.SetAction();
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Fit;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = body;
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[4];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[45];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			//kure
			_p = (ClassParts)parts[46];
			_p = _p.Clone(true);
			_p.visible = false;
			_p.reload = 1;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[62];
			_p = _p.Clone(true);
			_p.visible = false;
			_p.reload = 1;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
			_p = (ClassParts)parts[64];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[11];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[34];
			_p = _p.Clone(true);
			_p.visible = false;
			_p.bs.Radius = this.body.bs.Radius * 3.0f / 2.0f + 0.001f;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			_p = (ClassParts)parts[53];
			_p = _p.Clone(true);
			_p.CreateAnm(g, _p.model);
			_p.shadowFlag = true;
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnm(Attack.Wait);
			// This part takes its own offset after Add and becomes weapon. LastThink sets its
			// animation from the attack state, and the two clones below follow it as their bone.
			_p.addPosition = new Vector3(0.0f, 0.0f, -0.2f);
			_p.SetAction();
			ClassParts pWeapon;
			pWeapon = _p;
			weapon = _p;
			_p = (ClassParts)parts[2];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			// Two copies of the same template, both bound to the weapon part and fitted to
			// different anchors.
			_p.bone = pWeapon;
			_p.SetAnmFit("point1");
			_p = (ClassParts)parts[2];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.bone = pWeapon;
			_p.SetAnmFit("point2");
        }

        /// <summary>
        /// バンバン君記述（ファイター）
        /// </summary>
        /// <param name="parts"></param>
		public void Bunbun(System.Collections.ArrayList parts)
		{
			this.name = "SPERMIDINE";
			this.dedType = DedType.Lost;
			this.think = new delegateThink(this.BunbunThink);
			this.moveSpeed = 0.006f;
			this.tribal = Tribal.Nezumi;
			this.faculty = Faculty.Fly;
			this.maxLife = 20;
			// 60 degrees, about 1.047 rad per Trun call.
			this.maxTrunSpeed = 60.0f / 360.0f * (float)Math.PI * 2.0f;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[25];
			_p = _p.Clone(true);
			_p.shadowFlag = true;
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Wait);
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			this.body = _p;
			ClassParts body;
			body = _p;

			//chan taro
			_p = (ClassParts)parts[16];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//kao
			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("head");
			_p.actionFlag = Action.Fit;
			_p.SetAction();

			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Fit;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = body;
			_p.SetAnmFit("head");

			//hane
			_p = (ClassParts)parts[2];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.0f, 0.01f));
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[30];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));

			//sore juu
			_p = (ClassParts)parts[3];	//jyu
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("head");
			_p.SetAction();
        }

        /// <summary>
        /// 名称変更したローケ君記述（ボル君はディスルフィド君）
        /// </summary>
        /// <param name="parts"></param>
		public void Roke(System.Collections.ArrayList parts)
		{
			this.name = "DEFEROXAMINE";
			this.dedType = DedType.Lost;
			this.think = new delegateThink(this.RokeThink);
			this.moveSpeed = 0.0033f;
			this.tribal = Tribal.Nezumi;
			this.faculty = Faculty.Fly;
			this.maxLife = 200;
			// 90 degrees, about 1.571 rad per Trun call.
			this.maxTrunSpeed = 90.0f / 360.0f * (float)Math.PI * 2.0f;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[35];
			_p = _p.Clone(true);
			_p.shadowFlag = true;
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Wait);
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			this.body = _p;
			ClassParts body;
			body = _p;

			//kao
			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("head");
			_p.actionFlag = Action.Fit;
			_p.SetAction();

			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Fit;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = body;
			_p.SetAnmFit("head");

			//chan taro
			_p = (ClassParts)parts[5];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
        }

        /// <summary>
        /// Q-suke君記述（1、Qを元に作成）サブボスキャラになっている
        /// </summary>
        /// <param name="parts"></param>
		public void Q(System.Collections.ArrayList parts)
		{
			this.name = "POLYMERASE";
			this.dedType = DedType.Lost;
			this.think = new delegateThink(this.QThink);
			this.moveSpeed = 0.0f;
			// A non-null breakModel makes SetDestruction use Bullet.DestructionBreak instead of
			// Bullet.Destruction.
			this.breakModel = g.classMake.s_qModel;
			this.tribal = Tribal.Nezumi;
			this.faculty = Faculty.Fly;
			// maxLife 2, so the first hit of 2 or more destroys it.
			this.maxLife = 2;
			this.maxTrunSpeed = 36.0f / 360.0f * (float)Math.PI * 2.0f;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[39];
			_p = _p.Clone(true);
			_p.shadowFlag = true;
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Wait);
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			this.body = _p;
			ClassParts body;
			body = _p;

			//kao
			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("head");
			_p.actionFlag = Action.Fit;
			_p.SetAction();

			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Fit;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = body;
			_p.SetAnmFit("head");

			_p = (ClassParts)parts[19];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
        }

        /// <summary>
        /// 前坊君（エンドヌクレアーゼ君）記述
        /// </summary>
        /// <param name="parts"></param>
		public void Fuyou(System.Collections.ArrayList parts)
		{
			this.name = "ENDONUCLEASE";
			this.dedType = DedType.Lost;
			// FuyouThink sets moveSpeed to 0.0013 outside Attack and 0 inside it on each call, so
			// the 0 set here lasts until the first think call.
			this.think = new delegateThink(this.FuyouThink);
			this.moveSpeed = 0.0f;
			this.tribal = Tribal.Nezumi;
			this.faculty = Faculty.Fly;
			this.maxLife = 100;
			this.maxTrunSpeed = 36.0f / 360.0f * (float)Math.PI * 2.0f;
			ClassParts _p;

			//body
			_p = (ClassParts)parts[55];
			_p = _p.Clone(true);
			_p.shadowFlag = true;
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Wait);
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			this.body = _p;
			ClassParts body;
			body = _p;

			//kao
			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("head");
			_p.actionFlag = Action.Fit;
			_p.SetAction();

			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Fit;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = body;
			_p.SetAnmFit("head");

			//chan taro
			_p = (ClassParts)parts[40];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
        }

        /// <summary>
        /// 足君記述
        /// </summary>
        /// <param name="parts"></param>
		public void Legs(System.Collections.ArrayList parts)
		{
			this.name = "LEGS";
			this.dedType = DedType.Lost;
			this.think = new delegateThink(this.LegsThink);
			this.moveSpeed = 0.0f;
			this.tribal = Tribal.Nezumi;
			this.faculty = Faculty.Fly;
			this.maxLife = 600;
			// maxTrunSpeed 0 limits any Trun call to no turn. LegsThink calls neither Trun nor
			// CommonThink.
			this.maxTrunSpeed = 0.0f;
			ClassParts _p;

			_p = (ClassParts)parts[56];
			_p = _p.Clone(true);
			_p.shadowFlag = false;
			_p.CreateAnm(g, _p.model);
			_p.SetAnm(Attack.Wait);
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			this.body = _p;
			ClassParts body;
			body = _p;

			_p = (ClassParts)parts[1];
			_p = _p.Clone(true);
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.SetAnmFit("weapnR");
			_p.actionFlag = Action.Fit;
			_p.SetAction();

			_p = (ClassParts)parts[8];
			_p = _p.Clone(true);
			_p.actionFlag = Action.Fit;
			_p.SetAction();
			this.Add(_p, new Vector3(0.0f, 0.02f, 0.01f));
			_p.bone = body;
			_p.SetAnmFit("weapnR");

			_p = (ClassParts)parts[54];
			_p = _p.Clone(true);
			_p.visible = false;
			this.Add(_p, new Vector3(10.0f, 0.0f, 0.0f));
        }

        /// <summary>
        /// でかねずみの情報記述チック
        /// </summary>
		private void HoudaiThink()
		{
			// CommonThink runs first, so scanning, target checks and the thinkCount increment
			// happen before the schedule below reads thinkCount.
			this.CommonThink();
			switch (this.thinkStatus)
			{
				case ThinkStatus.Meet: this.ChangeArrow(1); break;
				// Boll spawns happen on multiples of 36 while thinkCount % 1400 lies in 1061–1399,
				// for example 1080, 1116 … 1368 in the first cycle, nine in all. They need a
				// target and fewer than 12 cores in g.targetlist.
				case ThinkStatus.Attack:
					//ボル君はディスルフィド君へ名称変更
					if ((this.thinkCount % 36) == 0 && (this.thinkCount % 1400) > 1060 && this.k.core != null && this.g.targetlist.Count < 12)
					{
						// The new core is built, placed beside this one with ClassTool.VectorPlus,
						// Reset and given this core's target before it goes to the front of
						// g.targetlist.
						ClassCore _core = new ClassCore(this.g);
						_core.Boll(this.g.classMake.partsList);
						_core.body.position = this.position + ClassTool.VectorPlus(0.1f, 0.1f, 0.0f);
						_core.Reset();
						_core.dedType = DedType.Clear;
						_core.k.core = this.k.core;
						this.g.targetlist.AddFirst(_core);
					}
					// Once per 420 ticks, except on stage 1, it faces the target and starts Fire
					// when ClassTool.Rnd(2) returns 0.
					if (this.thinkCount % 420 == 0 && this.k.core != null && this.g.stage != 1)
					{
						this.ChangeArrow(1);
						this.k.position = this.k.core.position;
						switch (ClassTool.Rnd(2))
						{
							case 0:
								this.AttackAction(Attack.Fire);
								break;
							case 1:
								break;
						}
						break;
					}
					break;
			}
			// Trun(20) turns a twentieth of the heading gap per tick, capped by maxTrunSpeed.
			this.Trun(20.0f);
        }

        /// <summary>
        /// でかねずみ2の情報記述チック
        /// </summary>
		private void HoudaiThink2()
		{
			this.CommonThink();
			switch (this.thinkStatus)
			{
				case ThinkStatus.Meet: this.ChangeArrow(1); break;
				case ThinkStatus.Attack:
					// Phase 40 of the 420-tick cycle shows the charge effect. Phase 80, 40 ticks
					// later, fires a homing shot at the target's current position.
					if (this.thinkCount % 420 == 40 && this.k.core != null)
					{
						this.ChangeArrow(1);
						this.SetTame();
					}
					if (this.thinkCount % 420 == 80 && this.k.core != null)
					{
						this.k.position = this.k.core.position;
						this.Fire(this.k.position, this.k.rotation, Bullet.Homing, Type.Homing, this.k.core);
					}
					break;
			}
			this.Trun(120.0f);
        }

        /// <summary>
        /// グルタチオン君記述チック
        /// </summary>
		private void CheeseThink()
		{
			this.CommonThink();
			// With Game1.webFlag set, stamina, target, status and megaCount are forced on each
			// call, which keeps this core attacking g.space.
			if (Game1.webFlag)
			{
				this.stamina = 700;
				this.k.core = g.space;
				this.thinkStatus = ThinkStatus.Attack;
				this.megaCount = 15;
			}
			switch (this.thinkStatus)
			{
				case ThinkStatus.Attack:
					// Once per 50 ticks it faces the target and rolls ClassTool.Rnd(8): 1 fires a
					// homing shot, 2 starts Burst4, 3 starts Laser, and other results fire
					// nothing. thinkMove is then rerolled.
					if ((this.thinkCount % 50) == 0 && this.k.core != null)
					{
						this.ChangeArrow(1);
						this.k.position = this.k.core.position;
						int _r = ClassTool.Rnd(8);
						switch (_r)
						{
							case 1:
								this.Fire(this.k.position, this.k.rotation, Bullet.Homing, Type.Homing, this.k.core);
								break;
							case 2:
								this.AttackAction(Attack.Burst4);
								break;
							case 3:
								this.AttackAction(Attack.Laser);
								break;
						}
						this.thinkMove = ClassTool.Rnd(4);
					}
					// thinkMove persists between rolls, so the chosen pattern repeats on each
					// tick. 0 backs off, 1 backs off while side-stepping right, 2 advances with a
					// left step, and other values advance.
					switch (this.thinkMove)
					{
						case 0:
							this.Back();
							break;
						case 1:
							this.Back();
							this.Right();
							break;
						case 2:
							this.Forward();
							this.Left();
							break;
						default:
							this.Forward();
							break;
					}
					break;
			}
			// Supply aura: non-fainted cores of the same amy within 0.4 are topped up, and this
			// core excludes itself.
			foreach (ClassCore _core in this.g.targetlist)
			{
				if (_core != this && _core.amy == this.amy && _core.attack != Attack.Faint && ClassTool.PositionLength(_core.position - this.position) < 0.4f)
				{
					// The particle runs along the line to the ally, one twentieth of the way per
					// CommonCount step; at CommonCount % 20 = 10 it sits halfway.
					Vector3 _position = this.position + (_core.position - this.position) * (this.g.CommonCount % 20) / 20.0f;
					this.g.guruParticles.AddParticle(_position, Vector3.Zero);
					// Each frame, nearby allies gain 5 stamina and gain 1 life every 30 frames.
					// Both are capped at their maximum, with 200 extra life under the ally's option 2.
					_core.stamina = _core.stamina + 5;
					if ((this.g.CommonCount % 30) == 0)
					{
						_core.life++;
					}
					if (_core.life > (_core.option == 2 ? _core.maxLife + 200 : _core.maxLife))
					{
						_core.life = _core.option == 2 ? _core.maxLife + 200 : _core.maxLife;
					}
					// When the ally is g.space, the message is shown and g.cheese is set to
					// Command.Wait and ThinkStatus.Scan.
					if (this.g.space == _core)
					{
						this.g.message = "ENERGY CHARGE";
						this.g.cheese.command = Command.Wait;
						this.g.cheese.thinkStatus = ThinkStatus.Scan;
					}
					if (_core.stamina > _core.maxStamina)
					{
						_core.stamina = _core.maxStamina;
					}
				}
			}
        }

		private void TankThink()
		{
			this.CommonThink();
			switch (this.thinkStatus)
			{
				case ThinkStatus.Attack:
					// Once per 50 ticks, ClassTool.Rnd(8) gives 1 a Primary shot, 2 Burst2 and 3
					// FrontJamp. thinkMove 0 backs off and other values advance, and the run
					// animation is set on each Attack tick.
					if ((this.thinkCount % 50) == 0 && this.k.core != null)
					{
						this.ChangeArrow(1);
						this.k.position = this.k.core.position;
						int _r = ClassTool.Rnd(8);
						switch (_r)
						{
							case 1:
								this.Fire(this.k.position, this.k.rotation, Bullet.Primary, Type.Primary, this.k.core);
								break;
							case 2:
								this.AttackAction(Attack.Burst2);
								break;
							case 3:
								this.AttackAction(Attack.FrontJamp);
								break;
						}
						this.thinkMove = ClassTool.Rnd(4);
					}
					switch (this.thinkMove)
					{
						case 0:
							this.Back();
							break;
						default:
							this.Forward();
							break;
					}
					this.body.SetAnm(Attack.Run);
					break;
			}
        }

		private void BunbunThink()
		{
			this.CommonThink();
			switch (this.thinkStatus)
			{
				case ThinkStatus.Attack:
					// Once per 30 ticks, ChangeArrow receives 0 or 1 from Rnd(2), so half the time
					// it takes a random heading instead of aiming. Then roll 1 fires a homing shot
					// outside stage 1 and roll 2 starts Burst.
					if ((this.thinkCount % 30) == 0 && this.k.core != null)
					{
						this.ChangeArrow(ClassTool.Rnd(2));
						this.k.position = this.k.core.position;
						int _r = ClassTool.Rnd(8);
						switch (_r)
						{
							case 1:
								if (this.g.stage != 1)
								{
									this.Fire(this.k.position, this.k.rotation, Bullet.Homing, Type.Homing, this.k.core);
								}
								break;
							case 2:
								this.AttackAction(Attack.Burst);
								break;
                        }
					}
					// Altitude control once per 40 ticks, changing Jamp by ±0.004. Within 0.3 of
					// the target it aims for 0.2 above the target's body; otherwise it aims for a
					// height of 0.9.
					if ((this.thinkCount % 40) == 0 && this.k.core != null)
					{
						if (ClassTool.PositionLength(this.k.core.position - this.position) < 0.3f)
						{
							if (this.k.core.body.Z + 0.2f > this.body.Z)
							{
								this.Jamp = this.Jamp + 0.004f;
							}
							else if (this.k.core.body.Z + 0.2f < this.body.Z)
							{
								this.Jamp = this.Jamp - 0.004f;
							}
						}
						else if (0.9f > this.body.Z)
						{
							this.Jamp = this.Jamp + 0.004f;
						}
						else if (0.9f < this.body.Z)
						{
							this.Jamp = this.Jamp - 0.004f;
						}
					}
					break;
			}
			// Height floor of 0.2. The core then turns toward spaceRotZ and requests Forward on
			// each call, whatever its status.
			if (this.body.Z < 0.2f)
			{
				this.body.Z = 0.2f;
			}
			this.Trun(40.0f);
			this.Forward();
		}

		private void RokeThink()
		{
			this.CommonThink();
			switch (this.thinkStatus)
			{
				case ThinkStatus.Attack:
					{
						// Constant lift of 0.00065 per Attack tick, added to the vertical speed
						// kept in body.addPower.Z.
						this.Jamp = this.Jamp + 0.00065f;
						// Phase 40 of 200 shows the charge effect; phase 80 fires through the
						// Type.Secondary gun.
						if ((this.thinkCount % 200) == 40 && this.k.core != null)
						{
							this.SetTame();
						}
						if ((this.thinkCount % 200) == 80 && this.k.core != null)
						{
							{
								this.k.position = this.k.core.position;
								this.Fire(this.k.position, this.k.rotation, Bullet.Primary, Type.Secondary, this.k.core);
							}
						}
						// Once per 20 ticks: closer than 0.42, outside stage 1 and with fewer than
						// 7 cores, it spawns a Boll; closer than 0.5 it drifts sideways (1 in 6
						// rolls gives -0.009, otherwise 0.006); farther than 0.3 it requests
						// Forward, and on these ticks only.
						if ((this.thinkCount % 20) == 0 && this.k.core != null)
						{
							float _length = ClassTool.PositionLength(this.k.core.position - this.position);
							if (_length < 0.42f && this.g.stage != 1 && this.g.targetlist.Count < 7)
							{
								ClassCore _core = new ClassCore(this.g);
								//ボル君はディスルフィド君へ名称変更
								_core.Boll(this.g.classMake.partsList);
								_core.body.position = this.position + ClassTool.VectorPlus(0.1f, 0.1f, 0.0f);
								_core.Reset();
								_core.dedType = DedType.Clear;
								_core.k.core = this.k.core;
								this.g.targetlist.AddFirst(_core);
							}
							if (_length < 0.5f)
							{
								if (ClassTool.Rnd(6) == 0)
								{
									this.sidemoveadd = -0.009f;
								}
								else
								{
									this.sidemoveadd = 0.006f;
								}
							}
							if (_length > 0.3f)
							{
								this.Forward();
							}
						}
						break;
					}
			}
			// Once per 20 ticks in any status it re-aims at the target and nudges Jamp by 0.004
			// toward a height of 0.2.
			if ((this.thinkCount % 20) == 0)
			{
				this.ChangeArrow(1);
				if (0.2f > this.body.Z)
				{
					this.Jamp = this.Jamp + 0.004f;
				}
				else if (0.2f < this.body.Z)
				{
					this.Jamp = this.Jamp - 0.004f;
				}
			}
			this.Trun(30.0f);
        }

		private void BollThink()
		{
			{
				// Without CommonThink, Meet steers to goPosition. Every other status moves forward
				// and re-aims at k.core once per 100 ticks; there is no change while k.core is
				// null.
				float _length = 0.0f;
				this.body.SetAnm(Attack.Run);
				switch (this.thinkStatus)
				{
					case ThinkStatus.Meet:
						this.GoArrow(this.goPosition);
						this.Forward();
						break;
					default:
						this.Forward();
						if ((this.thinkCount % 100) == 0)
						{
							this.ChangeArrow(1);
						}
						break;
				}
				_length = ClassTool.PositionLength(this.g.space.position - this.position);
				// A jump at phase 80 of each 650-tick cycle.
				if ((this.thinkCount % 650) == 80)
				{
					this.AttackAction(Attack.Jamp);
				}
				// Fuse: coming within 0.1 of g.space lights it at 1. From then it rises only on
				// ticks where thinkCount % 20 < 10, so passing 60 takes about 120 ticks, and
				// hitFlash is set on those ticks.
				if (_length < 0.1f && this.fireCount == 0)
				{
					this.fireCount++;
				}
				if (this.fireCount > 0 && (this.thinkCount % 20) < 10)
				{
					this.hitFlash = true;
					this.fireCount++;
				}
				if (this.fireCount > 60)
				{
					// Detonation: a bomb part with the Mine action is placed at this position in
					// g.objList, and this core marks itself for removal.
					ClassParts _p = this.g.classMake.partsBom.Clone(true);
					_p.position = this.position;
					_p.hitFlag = false;
					_p.core = this;
					_p.size = 0.05f;
					_p.sizeZ = 1.0f;
					_p.alpha = 1.0f;
					_p.g = this.g;
					_p.action = new delegateAction(_p.Mine);
					_p.Sound("don19", this.g.pitchCount);
					this.g.objList.AddLast(_p);
					this.remove = true;
				}
				this.Trun(40.0f);
				this.thinkCount++;
			}
        }

		private void QThink()
		{
			CommonThink();
			Single _arrow;
			switch (thinkStatus)
			{
				case ThinkStatus.Meet:
					// Meet sets a slow 0.0013 drift, while CommonThink does the steering.
					moveSpeed = 0.0013f;
					break;
				case ThinkStatus.Scan:
					// Scan forces g.space as the target and teleports once per 300 ticks.
					k.core = g.space;
					if ((thinkCount % 300) == 0 && k.core != null)
					{
						// Teleport: five effect parts with random rotations go into this core's
						// own list at the old spot. The body then jumps to the target's body
						// position, shifts Z by Rnd(0.5) − 0.3, moves one unit along a random
						// angle from Rnd(π) and faces the target.
						ClassParts _p;
						Int32 _i = 0;
						while(_i < 5)
						{
							_p = g.classMake.partsBlackWind.Clone(true);
                            _p.position = this.body.position;
                            _p.core = this;
                            _p.g = g;
                            _p.size = 0.3f;
                            _p.hitFlag = false;
                            _p.action = new delegateAction(_p.Expl3);
                            _p.rotation = Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0,1,0),ClassTool.Rnd(pi)) * Matrix.CreateFromAxisAngle(new Vector3(1,0,0),ClassTool.Rnd(pi)) * Matrix.CreateFromAxisAngle(new Vector3(0,0,1),ClassTool.Rnd(pi)));
                            list.AddFirst(_p);
							_i++;
						}
						body.Sound("warp02");
						body.position = k.core.body.position;
						body.Z = body.Z + ClassTool.Rnd(0.5f) - 0.3f;
						_arrow = ClassTool.Rnd(pi);
						body.X = body.X + (Single)Math.Cos(_arrow);
						body.Y = body.Y - (Single)Math.Sin(_arrow);
						ChangeArrow(1);
					}
					break;
				case ThinkStatus.Attack:
					Jamp = Jamp + 0.00065f;
					moveSpeed = 0.0f;
					// Attack uses a 300-tick cycle: charge at 140, a shot with no homing target at
					// 180, and a teleport at 0.
					if ((thinkCount % 300) == 140 && k.core != null)
					{
						SetTame();
					}
					if ((thinkCount % 300) == 180 && k.core != null)
					{
						k.position = k.core.position;
						Fire(k.position, k.rotation, Bullet.Primary, Type.Secondary, null);
					}
					if ((thinkCount % 300) == 0 && k.core != null)
					{
						ClassParts _p;
						Int32 _i = 0;
						while (_i < 5)
						{
							_p = g.classMake.partsBlackWind.Clone(true);
                            _p.position = this.body.position;
                            _p.core = this;
                            _p.g = g;
                            _p.size = 0.3f;
                            _p.hitFlag = false;
                            _p.action = new delegateAction(_p.Expl3);
                            _p.rotation = Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0, 1, 0), ClassTool.Rnd(pi)) * Matrix.CreateFromAxisAngle(new Vector3(1, 0, 0), ClassTool.Rnd(pi)) * Matrix.CreateFromAxisAngle(new Vector3(0, 0, 1), ClassTool.Rnd(pi)));
                            list.AddFirst(_p);
							_i++;
						}
						body.Sound("warp02");
						body.position = k.core.body.position;
						body.Z = body.Z + ClassTool.Rnd(0.5f) - 0.3f;
						_arrow = ClassTool.Rnd(pi);
						body.X = body.X + (Single)Math.Cos(_arrow);
						body.Y = body.Y - (Single)Math.Sin(_arrow);
						ChangeArrow(1);
					}
					break;
			}
			Trun(10.0f);
		}

		private void FuyouThink()
		{
			CommonThink();
			switch (thinkStatus)
			{
				case ThinkStatus.Meet:
				default:
					moveSpeed = 0.0013f;
					// Hover height (sin(thinkCount/37) + 1.2) / 5 swings between 0.04 and 0.44.
					Single _i = thinkCount / 37.0f;
					body.Z = ((Single)Math.Sin(_i) + 1.2f) / 5.0f;
					break;
				case ThinkStatus.Attack:
					Jamp = Jamp + 0.00065f;
					moveSpeed = 0.0f;
					if ((thinkCount % 400) == 140 && k.core != null)
					{
						SetTame();
					}
					// Fires at k.position as stored; this branch does not refresh it from the
					// target.
					if ((thinkCount % 400) == 180 && k.core != null)
					{
						Fire(k.position, k.rotation, Bullet.Secondary, Type.Secondary, k.core);
					}
					// For the first 71 ticks of each 280 it circles in steps of 1/55 ≈ 0.018 along
					// the angle thinkCount/70, with height on the faster /35 wave.
					if ((thinkCount % 280) >= 0 && (thinkCount % 280) <= 70)
					{
						_i = thinkCount / 70.0f;
						body.X = body.X + (Single)Math.Cos(_i) / 55.0f;
						body.Y = body.Y - (Single)Math.Sin(_i) / 55.0f;
						_i = thinkCount / 35.0f;
						body.Z = ((Single)Math.Sin(_i) + 1.2f) / 5.0f;
					}
					ChangeArrow(1);
					break;
			}
			Trun(10.0f);
		}

		private void LegsThink()
		{
			// LegsThink skips CommonThink and Trun. It gains lift on each call and, once
			// commonCount passes 1000, charges at 140 and fires at g.space's current position at
			// 180 of each 500 ticks.
			Jamp = Jamp + 0.00065f;
			moveSpeed = 0.0f;
			if (commonCount > 1000)
			{
				if ((thinkCount % 500) == 140)
				{
					SetTame(true);
				}
				if ((thinkCount % 500) == 180)
				{
					k.position = g.space.position;
					Fire(k.position, k.rotation, Bullet.Primary, Type.Primary, null);
				}
			}
			thinkCount++;
        }

		private void MiniTankThink()
		{
			CommonThink();
			switch (thinkStatus)
			{
				case ThinkStatus.Attack:
					// Once per 40 ticks, ClassTool.Rnd(5) gives 1–3 Burst3 and 4 a jump, or
					// leaving the wall while climbing. thinkMove and thinkAction are then
					// rerolled.
					if ((thinkCount % 40) == 0 && k.core != null)
					{
						ChangeArrow(1);
						k.position = k.core.position;
						Int32 _r = ClassTool.Rnd(5);
						switch (_r)
						{
							case 1:
							case 2:
							case 3:
								AttackAction(Attack.Burst3);
								break;
							case 4:
								if (climbFlag)
								{
									AttackAction(Attack.FrontLeave);
								}
								else
								{
									AttackAction(Attack.Jamp);
								}
								break;
						}
						thinkMove = ClassTool.Rnd(4);
						thinkAction = ClassTool.Rnd(10);
					}
					// Moves replayed until the next roll: 0 runs or climbs, 1 holds on the wall or
					// steps left, 2 goes forward, 3 goes back.
					switch (thinkMove)
					{
						case 0:
							ChangeArrow(1);
							if (climbFlag)
							{
								AttackAction(Attack.Climb);
							}
							else
							{
								AttackAction(Attack.Run);
							}
							break;
						case 1:
							if (climbFlag)
							{
								AttackAction(Attack.WaitClimb);
							}
							else
							{
								AttackAction(Attack.Left);
							}
							break;
						case 2:
							Forward();
							break;
						case 3:
							Back();
							break;
					}
					break;
			}
			// A climbing core above a height of 1.5 leaves the wall.
			if (climbFlag && body.Z > 1.5f)
			{
				AttackAction(Attack.FrontLeave);
			}
        }

		private void SoldierThink()
		{
			CommonThink();
			switch (thinkStatus)
			{
				case ThinkStatus.Attack:
					// Once per 260 ticks, rolls 1–3 of Rnd(5) start Burst except on stage 1, and
					// thinkMove picks run, left or right. Trun(5) turns quickly toward the heading
					// on each Attack tick.
					if ((thinkCount % 260) == 0 && k.core != null)
					{
						ChangeArrow(1);
						k.position = k.core.position;
						Int32 _r = ClassTool.Rnd(5);
						switch (_r)
						{
							case 1:
							case 2:
							case 3:
								if (g.stage != 1)
								{
									AttackAction(Attack.Burst);
								}
								break;
						}
						thinkMove = ClassTool.Rnd(3);
					}
					Trun(5.0f);
					switch (thinkMove)
					{
						case 0:
							AttackAction(Attack.Run);
							break;
						case 1:
							AttackAction(Attack.Left);
							break;
						case 2:
							AttackAction(Attack.Right);
							break;
					}
					break;
			}
			// The body animation is chosen by a coin flip on each call, between Wait and Run.
			if (ClassTool.Rnd(2) == 0)
			{
				body.SetAnm(Attack.Wait);
			}
			else
			{
				body.SetAnm(Attack.Run);
			}
        }

		private void NezumiThink()
		{
			CommonThink();
			switch (thinkStatus)
			{
				case ThinkStatus.Attack:
					// Once per 40 ticks, Rnd(5) gives 1 Burst3, 2 a jump or leaving the wall, 3
					// Fire and 4 a homing shot.
					if ((thinkCount % 40) == 0 && k.core != null)
					{
						ChangeArrow(1);
						k.position = k.core.position;
						Int32 _r = ClassTool.Rnd(5);
						switch (_r)
						{
							case 1:
								AttackAction(Attack.Burst3);
								break;
							case 2:
								if (climbFlag)
								{
									AttackAction(Attack.FrontLeave);
								}
								else
								{
									AttackAction(Attack.Jamp);
								}
								break;
							case 3:
								AttackAction(Attack.Fire);
								break;
							case 4:
								Fire(k.position, k.rotation, Bullet.Homing, Type.Homing, k.core);
								break;
						}
						thinkMove = ClassTool.Rnd(4);
						thinkAction = ClassTool.Rnd(10);
					}
					switch (thinkMove)
					{
						case 0:
							ChangeArrow(1);
							if (climbFlag)
							{
								AttackAction(Attack.Climb);
							}
							else
							{
								AttackAction(Attack.Run);
							}
							break;
						case 1:
							if (climbFlag)
							{
								AttackAction(Attack.WaitClimb);
							}
							else
							{
								AttackAction(Attack.Left);
							}
							break;
						case 2:
							Forward();
							break;
						case 3:
							Back();
							break;
					}
					break;
			}
			if (climbFlag && body.Z > 1.5f)
			{
				AttackAction(Attack.FrontLeave);
			}
			// Requested on each call below 800 life. AttackAction defers it while locked, and
			// doomsdayFlag lets it start once, so it begins on the first unlocked call; with
			// maxLife 1500 that is after 701 damage.
			if (life < 800)
			{
				AttackAction(Attack.Doomsday);
			}
        }

		private void KodomoThink()
		{
			CommonThink();
			// Faces the target on each call, then uses Run for ticks 0–50 of each 100 and Back for
			// 51–99.
			ChangeArrow(1);
			switch (thinkStatus)
			{
				case ThinkStatus.Attack:
					// Once per 60 ticks, Rnd(8) gives 2 Fire, 1 a homing volley and 3 Burst.
					if ((thinkCount % 60) == 0 && k.core != null)
					{
						k.position = k.core.position;
						Int32 _r = ClassTool.Rnd(8);
						switch (_r)
						{
							case 2:
								AttackAction(Attack.Fire);
								break;
							case 1:
								AttackAction(Attack.Homing);
								break;
							case 3:
								AttackAction(Attack.Burst);
								break;
							default:
								break;
						}
					}
					break;
			}
			if (thinkCount % 100 <= 50)
			{
				AttackAction(Attack.Run);
			}
			else
			{
				Back();
			}
			// Below a third of maxLife (700 of 2100) it calls Roke reinforcements once per 360
			// ticks while fewer than 4 cores exist, holds a height of 0.2, turns faster and moves
			// at 0.003. Doomsday starts under 800, so it comes before this phase.
			if (life < maxLife / 3)
			{
				if ((thinkCount % 360) == 0 && g.targetlist.Count < 4)
				{
					body.Sound("warp02");
					ClassCore _core = new ClassCore(g);
					_core.Roke(g.classMake.partsList);
					_core.body.position = position;
					_core.Reset();
					_core.dedType = DedType.Clear;
					g.targetlist.AddFirst(_core);
				}
				if ((thinkCount % 60) == 0)
				{
					if (0.2f > body.Z)
					{
						Jamp = Jamp + 0.004f;
					}
					else if (0.2f < body.Z)
					{
						Jamp = Jamp - 0.004f;
					}
				}
				maxTrunSpeed = (float)Math.PI * 2.0f / 38.0f;
				moveSpeed = 0.003f;
				foreach (ClassParts _p in list)
				{
					if (_p.type == Type.Primary)
					{
						g.projectileTrailParticles.AddParticle(_p.position, Vector3.Zero);
						break;
					}
				}
			}
			else if ((thinkCount % 20) == 0)
			{
				// Above a third of life it keeps a height of 0.7, adjusting once per 20 ticks.
				if (0.7f > body.Z)
				{
					Jamp = Jamp + 0.004f;
				}
				else if (0.7f < body.Z)
				{
					Jamp = Jamp - 0.004f;
				}
			}
			// Constant lift of 0.00065. During Fire above a height of 0.1, the extra −0.001 leaves
			// a net −0.00035 per tick, so it sinks while firing.
			Jamp = Jamp + 0.00065f;
			if (attack == Attack.Fire && 0.1f < body.Z)
			{
				Jamp = Jamp - 0.001f;
			}
			if (life < 800)
			{
				AttackAction(Attack.Doomsday);
			}
		}

		private void LastThink()
		{
			CommonThink();
			// commonCount passes 200 once after each Reset, so the voice plays once per life.
			if (commonCount == 200)
			{
				g.SoundVoice("v_leg");
			}
			switch (thinkStatus)
			{
				case ThinkStatus.Attack:
					// Until g.faintCount reaches g.enemyCount − 1, shield parts have reload pinned
					// at 150, shieldBreak is held at 0 and the weapon idles. After that their
					// reload is set to 700 and the attack schedule runs.
					if (g.faintCount != g.enemyCount - 1)
					{
						foreach (ClassParts _p in list)
						{
							if (_p.bullet == Bullet.Shield)
							{
								_p.reload = 150;
							}
						}
						shieldBreak = 0;
						weapon.SetAnm(Attack.Wait);
					}
					else
					{
						foreach (ClassParts _p in list)
						{
							if (_p.bullet == Bullet.Shield)
							{
								_p.reload = 700;
							}
						}
						if ((thinkCount % 150) == 0 && k.core != null)
						{
							ChangeArrow(1);
						}
						if ((thinkCount % 150) < 20)
						{
							Trun(20.0f);
						}
						// Once per 50 ticks: within 1.3, Rnd(4) gives Fire or Burst; farther away,
						// Rnd(6) gives HandShot, Burst2 or Baby, whose Advance case spawns Fuyou
						// cores.
						if ((thinkCount % 50) == 0 && k.core != null)
						{
							float _length = ClassTool.PositionLength(k.core.position - position);
							if (_length < 1.3f)
							{
								Int32 _r = ClassTool.Rnd(4);
								switch (_r)
								{
									case 0:
										AttackAction(Attack.Fire);
										break;
									case 1:
										AttackAction(Attack.Burst);
										break;
								}
							}
							else
							{
								k.position = k.core.position;
								Int32 _r = ClassTool.Rnd(6);
								switch (_r)
								{
									case 0:
										AttackAction(Attack.HandShot);
										break;
									case 3:
										AttackAction(Attack.Burst2);
										break;
									case 4:
										AttackAction(Attack.Baby);
										break;
								}
							}
							thinkAction = ClassTool.Rnd(10);
						}
					}
					break;
				default:
					weapon.SetAnm(Attack.Wait);
					break;
			}
			// The weapon part's animation mirrors the attack state on each call. HandShot is shown
			// as Punch, and both bursts are shown as Run.
			switch (attack)
			{
				case Attack.Fire:
					weapon.SetAnm(Attack.Fire);
					break;
				case Attack.Faint:
					weapon.SetAnm(Attack.Faint);
					break;
				case Attack.HandShot:
					weapon.SetAnm(Attack.Punch);
					break;
				case Attack.Baby:
					weapon.SetAnm(Attack.Baby);
					break;
				case Attack.Burst:
				case Attack.Burst2:
					weapon.SetAnm(Attack.Run);
					break;
			}
			// Below a third of life (1333 of 4000), a trail particle marks the first Primary part.
			if (life < maxLife / 3)
			{
				foreach (ClassParts _p in list)
				{
					if (_p.type == Type.Primary)
					{
						g.projectileTrailParticles.AddParticle(_p.position, Vector3.Zero);
						break;
					}
				}
			}
			if (life < 800)
			{
				AttackAction(Attack.Doomsday);
			}
        }

        /// <summary>
        /// ネコ君情報記述チック
        /// </summary>
		private void NekoThink()
		{
			CommonThink();
			switch (thinkStatus)
			{
				case ThinkStatus.Attack:
					if ((thinkCount % 150) == 0 && k.core != null)
					{
						ChangeArrow(1);
					}
					// Once per 50 ticks: within 1.0 it re-aims when the Sabun heading gap is below
					// π, then Rnd(4) gives Fire, Punch or a jump.
					if ((thinkCount % 50) == 0 && k.core != null)
					{
						Single _length = ClassTool.PositionLength(k.core.position - position);
						if (_length < 1.0f)
						{
							// GetArrow uses k.position, the last stored aim point, which this
							// branch does not refresh.
							Single _i = ClassTool.Sabun(ClassTool.GetArrow(k.position.X, k.position.Y, position.X, position.Y), body.rotZ);
							if (_i < pi)
							{
								ChangeArrow(1);
							}
							Int32 _r = ClassTool.Rnd(4);
							switch (_r)
							{
								case 0:
									AttackAction(Attack.Fire);
									break;
								case 1:
									AttackAction(Attack.Punch);
									break;
								case 2:
									AttackAction(Attack.Jamp);
									break;
								case 3:
									break;
							}
						}
						else
						{
							k.position = k.core.position;
							Int32 _r = ClassTool.Rnd(6);
							switch (_r)
							{
								case 0:
									AttackAction(Attack.Fire);
									break;
								case 2:
									AttackAction(Attack.FrontJamp);
									break;
								case 3:
									AttackAction(Attack.Burst2);
									break;
								case 4:
									// Two homing shots aimed at points scattered around the target
									// by Rnd(5.4) − 2.5 on each axis, roughly −2.5 to 2.9.
									Fire(k.position + new Vector3(ClassTool.Rnd(5.4f) - 2.5f, ClassTool.Rnd(5.4f) - 2.5f, ClassTool.Rnd(5.4f) - 2.5f), k.rotation, Bullet.Homing, Type.Homing, k.core);
									Fire(k.position + new Vector3(ClassTool.Rnd(5.4f) - 2.5f, ClassTool.Rnd(5.4f) - 2.5f, ClassTool.Rnd(5.4f) - 2.5f), k.rotation, Bullet.Homing, Type.Homing, k.core);
									break;
								case 5:
									break;
							}
						}
						thinkMove = ClassTool.Rnd(4);
						thinkAction = ClassTool.Rnd(10);
					}
					switch (thinkMove)
					{
						case 0:
							AttackAction(Attack.Run);
							break;
						case 1:
							AttackAction(Attack.Wait);
							break;
						case 2:
							Forward();
							break;
						case 3:
							Back();
							break;
					}
					break;
			}
			// Below a third of maxLife (766 of 2300) it speeds up to 0.01 and calls a MiniTank
			// once per 560 ticks while fewer than 5 cores exist.
			if (life < maxLife / 3)
			{
				moveSpeed = 0.01f;
				if ((thinkCount % 560) == 0 && g.targetlist.Count < 5)
				{
					body.Sound("warp02");
					ClassCore _core = new ClassCore(g);
					_core.MiniTank(g.classMake.partsList);
					_core.body.position = position;
					_core.Reset();
					_core.dedType = DedType.Clear;
					g.targetlist.AddFirst(_core);
				}
				foreach (ClassParts _p in list)
				{
					if (_p.type == Type.Primary)
					{
						g.projectileTrailParticles.AddParticle(_p.position, Vector3.Zero);
						break;
					}
				}
			}
			if (life < 800)
			{
				AttackAction(Attack.Doomsday);
			}
        }

        /// <summary>
        /// デュエンデ君情報記述チック
        /// </summary>
		private void Think()
		{
			CommonThink();
			// Same webFlag override as in CheeseThink.
			if (Game1.webFlag)
			{
				this.stamina = 700;
				this.k.core = g.space;
				this.thinkStatus = ThinkStatus.Attack;
				this.megaCount = 15;
			}
			switch (thinkStatus)
			{
				// Wait and Scan roll a random move and clear the action; CommonThink does the
				// scanning.
				case ThinkStatus.Scan:
				case ThinkStatus.Wait:
					thinkMove = ClassTool.Rnd(4);
					thinkAction = -1;
					break;
				case ThinkStatus.Attack:
					// A removed target is dropped, so the checks below stop aiming at it.
					if (k.core != null && k.core.remove)
					{
						k.core = null;
					}
					// Once per 50 ticks, when not fainted, ClassTool.Rnd(6) gives 0 Burst4, 1
					// Laser, 2 Dive, 3 a primary Fire through PushAttack flag 6, 4 BoostJamp when
					// on the ground and off walls, and 5 Fang.
					if ((thinkCount % 50) == 0 && attack != Attack.Faint && k.core != null)
					{
						ChangeArrow(1);
						Int32 _r = ClassTool.Rnd(6);
						switch (_r)
						{
							case 0:
								AttackAction(Attack.Burst4);
								break;
							case 1:
								AttackAction(Attack.Laser);
								break;
							case 2:
								AttackAction(Attack.Dive);
								break;
							case 3:
								PushAttack(0.0f, k.core, 6);
								break;
							case 4:
								if (flyFlag || climbFlag)
								{
									break;
								}
								AttackAction(Attack.BoostJamp);
								break;
							case 5:
								AttackAction(Attack.Fang);
								break;
						}
					}
					if ((thinkCount % 100) == 0)
					{
						thinkMove = ClassTool.Rnd(5);
						thinkAction = ClassTool.Rnd(5);
					}
					break;
				case ThinkStatus.Meet:
					// Meet clears the move, because CommonThink steers and calls Forward, and
					// rerolls the action once per 150 ticks.
					if ((thinkCount % 150) == 0)
					{
						thinkMove = -1;
						thinkAction = ClassTool.Rnd(10);
					}
					break;
			}
			// Side speed is cleared before the move, so only moves 1 and 4 set it again through
			// Right and Left.
			sidemoveadd = 0.0f;
			switch (thinkMove)
			{
				case 0:
					RunForward();
					break;
				case 1:
					Forward();
					Right();
					break;
				case 2:
                    Forward();
                    break;
                case 3:
                    Back();
                    break;
                case 4:
                    Forward();
                    Left();
                    break;
                case 5:
                    break;
			}
			// Action 2: on the ground it jumps, or leaves a wall while climbing; in the air it
			// uses Wing and/or Fly as the faculty flags allow.
			switch (thinkAction)
			{
				case 2:
					if (!flyFlag)
					{
						if (climbFlag)
						{
							AttackAction(Attack.FrontLeave);
						}
						else
						{
							AttackAction(Attack.BoostJamp);
						}
					}
					else
					{
						if ((faculty & Faculty.Wing) == Faculty.Wing)
						{
							AttackAction(Attack.Wing);
						}
						if ((faculty & Faculty.Fly) == Faculty.Fly)
						{
							AttackAction(Attack.Fly);
						}
					}
					break;
			}
			// Once per 1350 ticks, outside webFlag, a core whose body.range exceeds 2.5 heads for
			// g.space's position in Meet.
			if (!Game1.webFlag && (thinkCount % 1350) == 0 && body.range > 2.5f)
			{
				goPosition = g.space.position;
				thinkStatus = ThinkStatus.Meet;
			}
        }

		private void Scan()
		{
			// The target is cleared first. The loop takes the first core of another amy that has
			// not fainted, is within 12.5 and gets 0 from ClassTool.ViewCheck2.
			k.core = null;
			foreach (ClassCore _core in g.targetlist)
			{
				if (_core.amy != amy && _core.attack != Attack.Faint)
				{
					Vector3 _position;
					Single _length = ClassTool.PositionLength(_core.body.position - position);
					if (_length <= 12.5f && ClassTool.ViewCheck2(body.position, _core.body.position, out _position, this, false) == 0)
					{
						// A target 4 or more away, with moveSpeed above 0, is approached in Meet
						// half the time; otherwise Attack starts from where the core stands.
						if (_length >= 4.0f && moveSpeed > 0.0f && ClassTool.Rnd(2) == 0)
						{
							k.core = _core;
							k.position = _core.body.position;
							goPosition = _core.body.position;
							thinkStatus = ThinkStatus.Meet;
						}
						else
						{
							k.core = _core;
							k.position = _core.body.position;
							thinkStatus = ThinkStatus.Attack;
						}
						// Amy.Blue cores mark the target with findFlag. Both kinds of core leave
						// the loop after the first match.
						if (amy != Amy.Blue)
						{
							break;
						}
						_core.findFlag = true;
						break;
					}
				}
			}
        }

		private void CommonThink()
		{
			Single _length;
			// Once per 350 ticks, an Amy.Blue core below a seventh of maxStamina drops its target
			// and heads for the nearest Type.Tree object within 20.
			if ((thinkCount % 350) == 0 && amy == Amy.Blue && stamina < maxStamina / 7)
			{
				_length = 20.0f;
				foreach (ClassParts _p in g.objList)
				{
					if (_p.type == Type.Tree && _length > ClassTool.PositionLength(_p.position - position))
					{
						k.core = null;
						_length = ClassTool.PositionLength(_p.position - position);
						goPosition = _p.position;
						thinkStatus = ThinkStatus.Meet;
					}
				}
			}
			switch (thinkStatus)
			{
				case ThinkStatus.Wait:
				case ThinkStatus.Scan:
					// Once per 120 ticks: a random heading, a scan, and, after more than 1000 scan
					// ticks with goPosition at least 0.3 away, a new destination.
					if ((thinkCount % 120) == 0)
					{
						ChangeArrow(0);
						Scan();
						if (ClassTool.PositionLength(goPosition - position) >= 0.3f && thinkScanCount > 1000)
						{
							thinkScanCount = 0;
							Single _arrow = ClassTool.Rnd(ClassTool.wPi);
							switch (command)
							{
								case Command.Free:
									// Free roaming target 3 units away at a random angle from
									// ClassTool.Rnd(wPi).
									goPosition = position + new Vector3((Single)Math.Sin(_arrow) * 3.0f, (Single)Math.Cos(_arrow) * 3.0f, 0.0f);
									thinkStatus = ThinkStatus.Meet;
									break;
								default:
									goPosition = setPosition;
									thinkStatus = ThinkStatus.Meet;
									break;
							}
						}
					}
					thinkScanCount++;
					break;
				case ThinkStatus.Attack:
					// While attacking, a core that is not Amy.Blue and whose body.range is under 5
					// emits a particle at its first Primary part.
					if (amy != Amy.Blue && body.range < 5.0f)
					{
						foreach (ClassParts _p in list)
						{
							if (_p.type == Type.Primary)
							{
								g.eatParticles.AddParticle(_p.position, Vector3.Zero);
								break;
							}
						}
					}
					// Once per 750 ticks the target is dropped and a fresh scan starts.
					if ((thinkCount % 750) == 0)
					{
						k.core = null;
						thinkStatus = ThinkStatus.Scan;
					}
					if ((thinkCount % 150) == 0)
					{
						Vector3 _position;
						// Once per 150 ticks the target is dropped when it is missing or fainted,
						// or when ViewCheck2 returns 1. An Amy.Blue core also clears the target's
						// findFlag.
						if (k.core == null || k.core.attack == Attack.Faint || ClassTool.ViewCheck2(position, k.core.position, out _position, this, false) == 1)
						{
							if (k.core != null && amy == Amy.Blue)
							{
								k.core.findFlag = false;
							}
							k.core = null;
							thinkStatus = ThinkStatus.Scan;
						}
						if (k.core != null)
						{
							// A kept target is shared with cores of the same amy that are within
							// 2.0 of it and still scanning; they switch to Meet toward it.
							foreach (ClassCore _core in g.targetlist)
							{
								if (_core != this && _core.amy == amy && ClassTool.PositionLength(k.core.position - _core.body.position) < 2.0f && _core.thinkStatus == ThinkStatus.Scan)
								{
									_core.k.core = k.core;
									_core.goPosition = k.core.position;
									_core.thinkStatus = ThinkStatus.Meet;
								}
							}
						}
					}
					break;
				case ThinkStatus.Meet:
					_length = ClassTool.PositionLength(goPosition - position);
					// Arrival within 0.6 is tested once per 30 ticks. Wall contact longer than 120
					// ticks also ends the trip.
					if ((thinkCount % 30) == 0 && _length < 0.6f)
					{
						thinkStatus = ThinkStatus.Scan;
					}
					if ((thinkCount % 150) == 0)
					{
						Scan();
					}
					if (wallHitCount > 120)
					{
						thinkStatus = ThinkStatus.Scan;
					}
					GoArrow(goPosition);
					if (_length > 0.1f)
					{
						Forward();
					}
					break;
			}
			// Height cap of 1.5. The same branch also shifts X and Y by 0.01.
			if (body.Z > 1.5f)
			{
				body.Z = 1.5f;
				body.X = body.X + 0.01f;
				body.Y = body.Y + 0.01f;
			}
			// Once stackDamege exceeds 1, a shield is tried once per 10 ticks while shieldBreak is
			// negative. The first time, with g.newFlag set, tec info 1 also opens.
			if (stackDamege > 1 && (thinkCount % 10) == 0 && shieldBreak < 0)
			{
				if (!g.tec1 && g.newFlag)
				{
					g.tecInfo = 1;
					g.windowCount = 0.0f;
					g.tec1 = true;
				}
				Fire(k.position, k.rotation, Bullet.Shield, Type.Shield, this);
			}
			// thinkCount advances here, so think methods that call CommonThink first see the
			// incremented value in their schedule checks.
			thinkCount++;
        }

		public Single Jamp
		{
			// Vertical speed lives in the body part's addPower.Z, so lift and jump changes made
			// through this property act on the body.
			get { return this.body.addPower.Z; }
			set { this.body.addPower.Z = value; }
		}

		private void RefJamp()
		{
			// Called on touching the floor or a wall top. A downward speed past 0.01, when not
			// fainted, becomes a Shock whose length scales with it; lockCount is cleared first so
			// AttackAction does not defer it. Vertical speed is then zeroed.
			if (this.Jamp < 0.0f)
			{
				if (this.Jamp < -0.01f && this.attack != Attack.Faint)
				{
					this.shock = this.Jamp;
					this.lockCount = 0;
					this.AttackAction(Attack.Shock);
				}
				this.Jamp = 0.0f;
			}
        }

		public Single spaceRotX
		{
			get { return this.RotX; }
			set
			{
				// Wraps by a single 2π step, so inputs between −3π and 3π end within [−π, π]; 4.0
				// becomes about −2.28.
				RotX = value;
				if (RotX > (Single)Math.PI)
				{
					RotX = RotX - 2.0f * (Single)Math.PI;
				}
				if (RotX < -(Single)Math.PI)
				{
					RotX = RotX + 2.0f * (Single)Math.PI;
				}
			}
		}

		public Single spaceRotY
		{
			get { return this.RotY; }
			set
			{
				this.RotY = value;
				if (this.RotY > (Single)Math.PI)
				{
					this.RotY -= 2.0f * (Single)Math.PI;
				}
				if (this.RotY < -(Single)Math.PI)
				{
					this.RotY += 2.0f * (Single)Math.PI;
				}
			}
		}

		public Single spaceRotZ
		{
			get { return this.RotZ; }
			set
			{
				// Shifting body.rotZ by the same 2π keeps the gap that Trun and Update compute
				// between body.rotZ and spaceRotZ unchanged.
				this.RotZ = value;
				if (this.RotZ > (Single)Math.PI)
				{
					this.RotZ -= 2.0f * (Single)Math.PI;
					this.body.rotZ -= 2.0f * (Single)Math.PI;
				}
				if (this.RotZ < -(Single)Math.PI)
				{
					this.RotZ += 2.0f * (Single)Math.PI;
					this.body.rotZ += 2.0f * (Single)Math.PI;
				}
			}
		}

		public Single X
		{
			// Core position. Update copies body.position into it after moving, so a write here
			// lasts only until the next Update unless body.position changes too.
			get { return position.X; }
			set { position.X = value; }
		}

		public Single Y
		{
			get { return position.Y; }
			set { position.Y = value; }
		}

		public Single Z
		{
			get { return position.Z; }
			set { position.Z = value; }
		}

		/// <summary>
		/// moveSpeed is the base that Advance scales: Walk up to 1×, Fly 2×, Run 3×. jampPower is
		/// the lift that Jamp and FrontJamp apply.
		/// </summary>
		public Single moveSpeed = 0.003f;
		public Single jampPower = 0.01f;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="g"></param>
		public ClassCore(Game1 g)
		{
			// g must be set before any builder runs, because builders pass it to CreateAnm and
			// read g.classMake.
			this.command = Command.Meet;
			this.g = g;
			this.life = 800;
			this.maxLife = 800;
			this.keyType = false;
			this.maxTrunSpeed = 22.5f / 360.0f * (float)Math.PI * 2.0f;
			this.moveSpeed = 0.003f;
			this.doomsdayFlag = false;
			this.amy = Amy.Red;
			// Uses the default maxStamina of 7000, giving 8000 here. Reset recomputes stamina
			// after the builder has changed maxStamina.
			this.stamina = this.option == 0 ? this.maxStamina + 1000 : this.maxStamina;
			this.thinkCount = ClassTool.Rnd(1200);
			this.megaCount = 10;
			this.radius = 0.015f;
			this.disp = new Vector3();
			this.dedType = DedType.Faint;
			this.tribal = Tribal.Doragon;
			// Starts at height radius above the origin. Builders and callers move body.position,
			// which Update copies back here.
			this.position = new Vector3(0.0f, 0.0f, this.radius);
			this.rotation = new Quaternion();
		}

		public void Add(ClassParts p)
		{
			this.Add(p, new Vector3(0.0f, 0.0f, 0.0f));
		}

		public void Add(ClassParts p, Vector3 position)
		{
			// The offset is stored on the part, the core and game links are set and bone is reset.
			// The loop then binds the part to the last Type.Core part already in list, if there is
			// one.
			p.addPosition = position;
			p.core = this;
			p.g = this.g;
			p.bone = null;
			foreach (ClassParts pp in this.list)
			{
				if (pp.type == Type.Core)
				{
					p.bone = pp;
				}
			}
			// The first part added becomes body when none is set, and radius follows body's
			// collision sphere on every Add.
			if (this.body == null)
			{
				this.body = p;
			}
			p.delFlag = false;
			this.radius = this.body.bs.Radius;
			// SetAction runs after core and g are set and before the part joins list.
			p.SetAction();
			this.list.AddLast(p);
        }

		public void Reset()
		{
			// The lock is cleared first, so AttackAction(Wait) takes effect instead of being
			// stored.
			this.lockCount = 0;
			this.AttackAction(Attack.Wait);
			this.body.SetAnm(Attack.Wait);
			this.body.UpdateAnm();
			if (weapon != null)
			{
				this.weapon.SetAnm(Attack.Run);
				this.weapon.UpdateAnm();
			}
			this.body.Reset();
			this.remove = false;
			this.holdFlag = false;
			this.faintCount = 0;
			this.thinkStatus = ThinkStatus.Wait;
			this.commonCount = 0;
			// Life, stamina and timers are restored from the builder's values. Option 0 adds 1000
			// stamina, and option 2 adds 200 life.
			this.stamina = this.option == 0 ? 1000 + this.maxStamina : this.maxStamina;
			this.maxStackDamege = 0;
			this.lockonCore = null;
			this.holdParts = null;
			this.goPosition = this.body.position;
			this.setPosition = this.body.position;
			this.life = this.option == 2 ? this.maxLife + 200 : this.maxLife;
			this.shieldBreak = 0;
			this.spaceRotX = 0.0f;
			this.spaceRotY = 0.0f;
			this.spaceRotZ = 0.0f;
			this.jampCount = 0;
			this.doomsdayFlag = false;
			this.diveCount = 0;
			this.laserCount = 0;
			this.spacemoveadd = 0.0f;
			this.staminaWarning = false;
			this.staminaLost = false;
			this.shieldFlag = false;
			this.swordFlag = false;
			this.hitFlash = false;
			// When ClassTool.Rnd(20) returns 0, an Amy.Red core outside webFlag becomes 1.5 times
			// larger, with 1.5 times the collision radius and life and two thirds of moveSpeed:
			// 800 life becomes 1200 and speed 0.003 becomes 0.002.
			if (ClassTool.Rnd(20) == 0 && this.amy == Amy.Red && !Game1.webFlag)
			{
				this.body.size = this.body.size + this.body.size / 2.0f;
				this.body.bs.Radius = this.body.bs.Radius * 1.5f;
				this.life = (Int32)(this.life * 1.5f);
				this.moveSpeed = this.moveSpeed / 1.5f;
			}
			this.stackDamege = 0;
			this.attack = Attack.Wait;
			this.reserveAttack = Attack.Wait;
        }

		public void Eat(Quaternion r, Vector3 position)
		{
			if (this.holdParts != null)
			{
				// The held part is placed in front of the body along the local Y axis of r ×
				// body.rotation, at its scaled radius plus 0.01.
				this.holdParts.position = position + Vector3.Transform(new Vector3(0.0f, this.holdParts.bs.Radius * this.holdParts.size + 0.01f, 0.0f), r * this.body.rotation);
				this.holdParts.rotation = this.holdRotation * r * this.rotation;
				// Shrinks with the countdown: eatCount 150 gives half of holdOrgSize.
				this.holdParts.size = this.holdOrgSize * this.eatCount / 300.0f;
				if (this.eatCount % 20 == 0)
				{
					this.holdParts.Sound("poire");
				}
				this.eatCount--;
				// After the countdown the size is restored, the eaten core is released and
				// removed, and g.eattedCount goes up.
				if (this.eatCount < 0)
				{
					this.holdParts.size = this.holdOrgSize;
					this.holdParts.core.holdFlag = false;
					this.holdParts.core.Remove();
					this.holdParts = null;
					this.g.eattedCount++;
				}
			}
        }

		public void Hold(Quaternion r, Vector3 position)
		{
			if (this.holdParts != null)
			{
				// Same placement as Eat, but held 0.06 out and without shrinking.
				this.holdParts.position = position + Vector3.Transform(new Vector3(0.0f, this.holdParts.bs.Radius * this.holdParts.size + 0.06f, 0.0f), r * this.body.rotation);
				this.holdParts.rotation = this.holdRotation * r * this.rotation;
				// Hold time counts only while the held core is not fainted. The core is released
				// after 100 ticks, except for Tribal.Cheese.
				if (this.holdParts.core.attack != Attack.Faint)
				{
					this.holdCount++;
					if (holdCount > 100 && holdParts.core.tribal != Tribal.Cheese)
					{
						TakeOff();
					}
				}
			}
        }

		public void TakeOff()
		{
			if (this.holdParts != null)
			{
				this.holdParts.core.holdFlag = false;
				this.holdParts = null;
			}
        }

		public void Remove()
		{
			this.remove = true;
        }


		public void SetDestruction()
		{
			// Handling depends on dedType. Repair starts a timed repair, Faint starts the faint
			// sequence, Lost and Clear remove the core at once (Lost also counts Amy.Red kills),
			// and Separate replaces it with two new cores.
			switch (this.dedType)
			{
				case DedType.Repair:
					// The current-state check keeps a second kill from restarting the effect.
					// lockCount is cleared so the state change is not deferred.
					if (this.attack != Attack.Repair)
					{
						this.body.SetExpl(this.body.position, Bullet.Destruction);
						this.lockCount = 0;
						this.AttackAction(Attack.Repair);
					}
					break;
				case DedType.Faint:
					if (this.attack != Attack.Faint)
					{
						if (Game1.webFlag)
						{
							this.body.SetExpl(this.body.position, Bullet.BossDestruction);
						}
						else if (this.amy == Amy.Red)
						{
							g.centerMessageCount = 150;
							g.centerMessage = 2;
							body.SetExpl(body.position, Bullet.BossDestruction);
							g.SoundVoice("v_dest");
						}
						else
						{
							this.body.SetExpl(this.body.position, Bullet.FrameDestruction);
							if (this.g.space != this)
							{
								this.g.SoundVoice("v_pt_dest");
							}
						}
						this.lockCount = 0;
						this.AttackAction(Attack.Faint);
					}
					break;

				case DedType.Lost:
					if (breakModel == null)
					{
						this.body.SetExpl(this.body.position, Bullet.Destruction);
					}
					else
					{
						this.body.SetExpl(this.body.position, Bullet.DestructionBreak);
					}
					this.Remove();
					if (this.amy == Amy.Red)
					{
						this.g.faintCount++;
						// The number of enemies left after this kill selects the voice cue: 0
						// gives type 4, and 1 to 3 give types 1 to 3, each with voiceCount 50.
						switch (this.g.enemyCount - this.g.faintCount)
						{
							case 0:
								this.g.voiceCount = 50;
								this.g.voiceType = 4;
								break;
							case 1:
								this.g.voiceCount = 50;
								this.g.voiceType = 1;
								break;
							case 2:
								this.g.voiceCount = 50;
								this.g.voiceType = 2;
								break;
							case 3:
								this.g.voiceCount = 50;
								this.g.voiceType = 3;
								break;
						}
					}
					break;
				case DedType.Clear:
					this.body.SetExpl(this.body.position, Bullet.Destruction);
					this.Remove();
					break;
				case DedType.Separate:
					this.Remove();
					// Two new cores are appended with AddLast. For Tribal.Neko each one is built
					// with Enemy2 at this position; other tribes are not built here.
					for (int c = 0; c < 2; c++)
					{
						ClassCore _core = new ClassCore(g);
						switch (tribal)
						{
							case Tribal.Neko:
								_core.Enemy2(g.classMake.partsList);
								_core.body.position = position;
								break;
							case Tribal.Nezumi:
								break;
						}
						g.targetlist.AddLast(_core);
					}
					break;
			}
        }

		private void SetStamina(int a)
		{
			// Stamina bookkeeping applies to g.space alone. A negative a is a cost, and g.ec moves
			// by the opposite amount.
			if (this.g.space != this)
			{
				return;
			}
			this.stamina = this.stamina + a;
			this.g.ec += -a;
			// Running dry clamps stamina to 0 and forces the Stamina state, with the lock cleared
			// and then set to 200 by AttackAction. It also calls g.cheese to this core's position
			// with Command.Meet.
			if (this.stamina < 0 && this.attack != Attack.Stamina)
			{
				this.stamina = 0;
				this.lockCount = 0;
				this.AttackAction(Attack.Stamina);
				this.g.cheese.command = Command.Meet;
				this.g.cheese.goPosition = this.g.space.position;
				this.g.cheese.thinkStatus = ThinkStatus.Meet;
				if (this.g.space == this)
				{
					this.g.message = "ENERGY EMPTY";
					this.g.SetStress(Game1.CenterMessageX, Game1.CenterMessageY);
				}
			}
		}

		public void ChangeArrow(Int32 a)
		{
			switch (a)
			{
				// 0 picks a random heading. While climbing, the heading is spaceRotY, measured in
				// the Z–X plane.
				case 0:
					if (climbFlag)
					{
						spaceRotY = ClassTool.Rnd(2.0f * pi);
					}
					else
					{
						spaceRotZ = ClassTool.Rnd(2.0f * pi);
					}
					break;
				// 1 aims at k.core and does nothing when it is null.
				case 1:
					if (k.core != null)
					{
						if (climbFlag)
						{
							spaceRotY = ClassTool.GetArrow(k.core.body.position.Z, k.core.body.position.X, body.position.Z, body.position.X);
						}
						else
						{
							spaceRotZ = ClassTool.GetArrow(k.core.body.position.X, k.core.body.position.Y, body.position.X, body.position.Y);
						}
					}
					break;
			}
        }

		private void GoArrow(Vector3 goposition)
		{
			if (this.climbFlag)
			{
				this.spaceRotY = ClassTool.GetArrow(goposition.Z, goposition.X, this.body.position.Z, this.body.position.X);
				return;
			}
			this.spaceRotZ = ClassTool.GetArrow(goposition.X, goposition.Y, this.body.position.X, this.body.position.Y);
        }

		public void Forward()
		{
			// keyType cores move forward through Giya, whose acceleration Advance sets, with a
			// Trun(20) turn toward spaceRotZ.
			if (this.keyType)
			{
				this.Trun(20.0f);
				this.AttackAction(Attack.Giya);
				return;
			}
			if (!this.flyFlag)
			{
				if (this.climbFlag)
				{
					this.AttackAction(Attack.Climb);
					return;
				}
				this.AttackAction(Attack.Walk);
				return;
			}
			else
			{
				// In the air, only a faculty equal to Faculty.Fly switches to Fly; combined flags
				// such as Run | Fly leave the state unchanged.
				if (this.faculty == Faculty.Fly)
				{
					this.AttackAction(Attack.Fly);
				}
			}
        }

		public void RunForward()
		{
			if (!this.flyFlag)
			{
				if (this.climbFlag)
				{
					this.AttackAction(Attack.Climb);
					return;
				}
				// Running needs stamina above 0; otherwise the core walks.
				if (this.stamina > 0)
				{
					this.AttackAction(Attack.Run);
					return;
				}
				this.AttackAction(Attack.Walk);
				return;
			}
			else
			{
				if (this.faculty == Faculty.Fly)
				{
					this.AttackAction(Attack.Fly);
				}
			}
        }

		public void Back()
		{
			if (this.keyType)
			{
				this.Trun(10.0f);
				// keyType cores and airborne cores back up by lowering spacemoveadd 0.001 per
				// call, down to half of moveSpeed backward; for 0.003 the floor is −0.0015.
				this.spacemoveadd = this.spacemoveadd - 0.001f;
				if (this.spacemoveadd < -this.moveSpeed / 2.0f)
				{
					this.spacemoveadd = -this.moveSpeed / 2.0f;
				}
				return;
			}
			if (!this.flyFlag)
			{
				if (this.climbFlag)
				{
					this.AttackAction(Attack.BackClimb);
					return;
				}
				this.AttackAction(Attack.Back);
				return;
			}
			this.spacemoveadd = this.spacemoveadd - 0.001f;
			if (this.spacemoveadd < -this.moveSpeed / 2.0f)
			{
				this.spacemoveadd = -this.moveSpeed / 2.0f;
			}
        }

		public void Left()
		{
			if (this.keyType)
			{
				this.Trun(30.0f);
				// keyType: yaw 0.014 per call, bank body.rotY a thirtieth of the way toward −1.5,
				// and side speed 0.6 × moveSpeed + 0.001 (0.006 gives 0.0046).
				this.body.rotZ += 0.014f;
				this.body.rotY += (-1.5f - this.body.rotY) / 30.0f;
				this.sidemoveadd = 0.6f * this.moveSpeed + 0.001f;
				return;
			}
			if (this.attack == Attack.Dive)
			{
				// During a Dive, the first side input kicks 0.03 and later ones 0.02, and forward
				// speed is dropped. When this core is g.space and g.nowPlayer has a lockon core,
				// it faces that core.
				if (this.sidemoveadd == 0.0f)
				{
					this.sidemoveadd = 0.03f;
				}
				else
				{
					this.sidemoveadd = 0.02f;
				}
				this.spacemoveadd -= this.spacemoveadd / 10.0f;
				this.spacemoveadd = 0.0f;
				if (this.g.space == this && this.g.nowPlayer.lockonCore != null)
				{
					this.spaceRotZ = ClassTool.GetArrow(this.g.nowPlayer.lockonCore.body.X, this.g.nowPlayer.lockonCore.body.Y, this.body.X, this.body.Y);
					return;
				}
				this.spaceRotZ -= 0.01f;
				return;
			}
			else
			{
				this.AttackAction(Attack.Left);
			}
        }

		public void Right()
		{
			if (this.keyType)
			{
				this.Trun(30.0f);
				this.body.rotZ -= 0.014f;
				this.body.rotY += (1.5f - this.body.rotY) / 30.0f;
				this.sidemoveadd = -0.6f * this.moveSpeed - 0.001f;
				return;
			}
			if (this.attack == Attack.Dive)
			{
				if (this.sidemoveadd == 0.0f)
				{
					this.sidemoveadd = -0.03f;
				}
				else
				{
					this.sidemoveadd = -0.02f;
				}
				this.spacemoveadd = 0.0f;
				if (this.g.space == this && this.g.nowPlayer.lockonCore != null)
				{
					this.spaceRotZ = ClassTool.GetArrow(this.g.nowPlayer.lockonCore.body.X, this.g.nowPlayer.lockonCore.body.Y, this.body.X, this.body.Y);
					return;
				}
				this.spaceRotZ += 0.01f;
				return;
			}
			else
			{
				this.AttackAction(Attack.Right);
			}
        }

        /// <summary>
        /// j攻撃
        /// </summary>
        /// <param name="targetrange"></param>
        /// <param name="core"></param>
        /// <param name="flag"></param>
		public void PushAttack(Single targetrange, ClassCore core, Int32 flag)
		{
			// Dispatch by the current state. In Fang, flag 0 fires a sword. Faint and Stamina
			// ignore input. Other states use the flag table below.
			switch (attack)
			{
				case Attack.Fang:
					switch (flag)
					{
						case 0:
							// A sword needs an expired swordCount and g.nowPlayer.rightCount at 0.
							// The first Type.Secondary part fires it, and the method returns.
							if (swordCount < 0 && g.nowPlayer.rightCount == 0)
							{
								body.SetAnm(Attack.Fang);
								System.Collections.IEnumerator enumerator = list.GetEnumerator();
								while (enumerator.MoveNext())
								{
									ClassParts _p = (ClassParts)enumerator.Current;
									if (_p.type == Type.Secondary)
									{
										_p.Fire(this.position, this.rotation, Bullet.Sword, this);
										this.swordCount = 50;
										return;
									}
								}
							}
							break;
					}
					break;

				case Attack.Faint:
				case Attack.Stamina:
					break;

				default:
					chageSpeed = 0;
					switch (flag)
					{
						case 0:
							// During a Dive, a sword is fired when a core of another amy is within
							// 0.1 in height and within 0.2 plus its radius in distance.
							if (attack == Attack.Dive && swordCount < 0 && g.nowPlayer.rightCount == 0)
							{
								foreach (ClassCore _core in g.targetlist)
								{
									if (_core.amy != amy && position.Z - _core.position.Z < 0.1f && position.Z - _core.position.Z > -0.1f && ClassTool.PositionLength(position - _core.position) < 0.2f + _core.body.bs.Radius)
									{
										foreach (ClassParts _p in list)
										{
											if (_p.type == Type.Secondary)
											{
												_p.Fire(position, rotation, Bullet.Sword, this);
												this.swordCount = 50;
												break;
											}
										}
										break;
									}
								}
							}
							// The secondary gun then fires: an aimed Balkan at core when
							// automaticCompensation is on outside camera view 2, otherwise a plain
							// Secondary shot. secondaryShotCount 10 keeps Update firing.
							if (g.id.automaticCompensation && g.nowPlayer.cameraView != 2)
							{
								Fire(k.position, k.rotation, Bullet.Balkan, Type.Secondary, core);
							}
							else
							{
								Fire(k.position, k.rotation, Bullet.Secondary, Type.Secondary, null);
							}
							this.secondaryShotCount = 10;
							break;
						case 1:
							Fire(k.position, k.rotation, Bullet.Homing, Type.Homing, core);
							return;
						case 2:
							foreach (ClassParts _p in this.list)
							{
								if (_p.type == Type.Bullet)
								{
									// One laser volley tick: HiLaser on CommonCount multiples of
									// 15, up to 10 shots at 20 stamina each; Laser on multiples of
									// 10, up to 12 shots at 2 each. The first matching part fires.
									if (_p.bullet == Bullet.HiLaser && core != null && this.laserCount < 10 && this.g.CommonCount % 15 == 0)
									{
										this.SetStamina(-20);
										_p.Fire(this.k.position, this.k.rotation, Bullet.HiLaser, core);
										this.laserCount++;
										break;
									}
									if (_p.bullet == Bullet.Laser && core != null && this.laserCount < 12 && this.g.CommonCount % 10 == 0)
									{
										this.SetStamina(-2);
										_p.Fire(this.k.position, this.k.rotation, Bullet.Laser, core);
										this.laserCount++;
										break;
									}
								}
							}
							break;
						case 3:
							foreach (ClassParts _p in this.list)
							{
								if (_p.type == Type.Bullet)
								{
									// Release: laser parts locked on for 10 or more ticks get
									// laserStatus 1, the volley costs 200 stamina and the count
									// restarts.
									if (_p.bullet == Bullet.Laser || _p.bullet == Bullet.HiLaser)
									{
										if (_p.lockonTime >= 10)
										{
											_p.laserStatus = 1;
										}
									}
								}
							}
							SetStamina(-200);
							laserCount = 0;
							break;
						case 4:
							AttackAction(Attack.Summer);
							break;
						case 5:
							AttackAction(Attack.Tail);
							break;
						case 6:
							foreach (ClassParts _p in list)
							{
								// Starts Fire only if some part carries a Primary bulletType.
								if (_p.bulletType == Type.Primary)
								{
									AttackAction(Attack.Fire);
									break;
								}
							}
							break;
						case 7:
							if (shieldBreak < 0)
							{
								Fire(k.position, k.rotation, Bullet.Shield, Type.Shield, this);
							}
							break;
					}
					break;
			}
        }

		private void Trun(float speed)
		{
			// A speed of 0 is replaced by 0.001 to avoid dividing by zero; the step then covers
			// the whole gap, up to the maxTrunSpeed cap.
			if (speed == 0.0f)
			{
				speed = 0.001f;
			}
			// Turns a 1/speed share of the gap from body.rotZ to spaceRotZ. With a gap of 0.6 and
			// speed 20 the step is 0.03, which Cheese's cap of 0.0161 cuts down. Larger speed
			// values turn more slowly.
			float _i = ClassTool.Sabun(this.body.rotZ, this.spaceRotZ) / speed;
			if (_i > maxTrunSpeed)
			{
				_i = maxTrunSpeed;
			}
			if (_i < -maxTrunSpeed)
			{
				_i = -maxTrunSpeed;
			}
			this.body.rotZ += _i;
        }

		private void Advance(ClassKeys k)
		{
			// Turns the attack state into speed, turning and timed effects for this tick.
			// lockCount counts down from the value AttackAction set, so tests on it select the
			// phases of an attack.
			switch (this.attack)
			{
				case Attack.None:
				case Attack.Wait:
					// Idle decay keeps 90% of forward speed per tick; 0.01 falls below 0.0035 in
					// 10 ticks.
					this.spacemoveadd -= this.spacemoveadd / 10.0f;
					this.Trun(20.0f);
					return;
				case Attack.Run:
					if (commonCount % 20 == 0 && g.space == this)
					{
						body.Sound("tm2_sonic004");
					}
					// Accelerates 0.001 per tick up to 3 × moveSpeed, so 0.003 reaches 0.009 in 9
					// ticks from rest.
					spacemoveadd = spacemoveadd + 0.001f;
					if (spacemoveadd > moveSpeed * 3.0f)
					{
						spacemoveadd = moveSpeed * 3.0f;
					}
					Trun(60.0f);
					runCount = runCount + 0.2f;
					return;
				case Attack.Shot:
					return;
				case Attack.Wing:
					g.guruParticles.AddParticle(this.position, Vector3.Zero);
					Trun(130.0f);
					// Lift of 0.00065 plus 0.0001 per unit of height below 0.5, and less above it.
					// Speed builds by 0.0001 per tick up to 0.02.
					Jamp += 0.00065f + 0.0001f * (0.5f - Z);
					spacemoveadd = spacemoveadd + 0.0001f;
					if (spacemoveadd > 0.02f)
					{
						spacemoveadd = 0.02f;
						return;
					}
					break;
				case Attack.Fly:
					// Fly speed builds to twice moveSpeed while vertical speed is held at −0.001,
					// a slow steady descent.
					this.spacemoveadd = this.spacemoveadd + 0.0001f;
					if (this.spacemoveadd > this.moveSpeed * 2.0f)
					{
						this.spacemoveadd = this.moveSpeed * 2.0f;
					}
					this.Trun(130.0f);
					this.Jamp = -0.001f;
					return;
				case Attack.FlyLoop:
					return;
				case Attack.Walk:
					// Walk reaches moveSpeed at 0.0001 per tick, taking 30 ticks for 0.003.
					this.spacemoveadd = this.spacemoveadd + 0.0001f;
					if (this.spacemoveadd > this.moveSpeed)
					{
						this.spacemoveadd = this.moveSpeed;
					}
					this.Trun(30.0f);
					return;
				case Attack.Back:
					// Reverse speed builds at the same rate to half of moveSpeed backward.
					this.spacemoveadd = this.spacemoveadd - 0.0001f;
					if (this.spacemoveadd < -this.moveSpeed / 2.0f)
					{
						this.spacemoveadd = -this.moveSpeed / 2.0f;
					}
					this.Trun(30.0f);
					return;
				case Attack.Hit:
					// A Hit while climbing pushes away from the wall at 0.008 and levels the
					// pitch; elsewhere speed drops by a tenth per tick.
					if (this.climbFlag)
					{
						this.spacemoveadd = -0.008f;
						this.body.rotX -= this.body.rotX / 20.0f;
						return;
					}
					this.spacemoveadd -= this.spacemoveadd / 10.0f;
					return;
				case Attack.Fall:
					// Fall keeps 98% of speed per tick and turns 1/120 of the heading gap; while
					// still rising it stops here.
					this.spacemoveadd -= this.spacemoveadd / 50.0f;
					this.body.rotZ += ClassTool.Sabun(this.body.rotZ, this.spaceRotZ) / 120.0f;
					if (this.Jamp > 0.0f)
					{
						return;
					}
					break;
				case Attack.Dive:
					// Dive holds speed while diveCount is above 20, losing 0.001 per tick down to
					// 0.03, or 0.015 while side-stepping. The start speed is 20 × moveSpeed, 0.06
					// for 0.003.
					if (this.diveCount > 20)
					{
						this.spacemoveadd -= 0.001f;
						if (this.sidemoveadd != 0.0f)
						{
							if (this.spacemoveadd < 0.015f)
							{
								this.spacemoveadd = 0.015f;
							}
						}
						else if (this.spacemoveadd < 0.03f)
						{
							this.spacemoveadd = 0.03f;
						}
						// Once per 10 dive ticks the gamepad vibrates (if not already) and a boost
						// effect is dropped; once per 5 ticks the dive direction is refreshed from
						// k.rotation.
						if (this.diveCount % 10 == 0)
						{
							if (g.nowPlayer.vibrationCount < 0)
							{
								GamePad.SetVibration(g.nowPlayer.controllingPlayer, 0.5f, 0.5f);
							}
							g.nowPlayer.vibrationCount = 6;
							ClassParts _p = this.g.classMake.partsBoost.Clone();
							_p.position = this.position;
							_p.core = this;
							_p.hitFlag = false;
							_p.SetAction();
							_p.joint = this.body.joint;
							_p.rotation = this.rotation;
							_p.g = this.g;
							this.g.objList.AddLast(_p);
						}
						this.g.guruParticles.AddParticle(this.position, Vector3.Zero);
						if (this.diveCount % 5 == 0)
						{
							this.diveRotation = this.k.rotation;
						}
						// The body cannot lose height while diving: a lower Z is reset to the
						// previous tick's value.
						if (this.body.oldPosition.Z > this.body.position.Z)
						{
							this.body.position.Z = this.body.oldPosition.Z;
							return;
						}
						return;
					}
					else
					{
						// The last 20 dive ticks shed a fifth of the speed each.
						this.spacemoveadd -= this.spacemoveadd / 5.0f;
						return;
					}
				case Attack.Shock:
					this.spacemoveadd = 0.0f;
					this.sidemoveadd = 0.0f;
					return;
				case Attack.Baby:
					// Spawns a Fuyou when lockCount is a multiple of 60 and fewer than 5 cores are
					// listed; during Baby's 160-tick lock that is at 120 and 60.
					if (this.lockCount % 60 == 0 && this.g.targetlist.Count < 5)
					{
						this.body.Sound("warp02");
						ClassCore _core = new ClassCore(this.g);
						_core.Fuyou(this.g.classMake.partsList);
						_core.body.position = this.position;
						_core.Reset();
						_core.dedType = DedType.Clear;
						this.g.targetlist.AddFirst(_core);
					}
					this.spacemoveadd -= this.spacemoveadd / 10.0f;
					return;
				case Attack.Leave:
					// Pushes off the wall at 0.008 with a small downward speed.
					this.spacemoveadd = -0.008f;
					this.body.rotX -= this.body.rotX / 20.0f;
					this.Jamp = -0.001f;
					return;
				case Attack.FrontLeave:
					// Climbing is dropped, and wallCount 10 with wallAction −1 keeps Update from
					// re-attaching for 10 ticks while the core moves off at 0.008.
					this.body.rotZ += ClassTool.Sabun(this.body.rotZ, this.ArrowRotZ) / 10.0f;
					this.spaceRotZ += ClassTool.Sabun(this.spaceRotZ, this.ArrowRotZ) / 10.0f;
					this.climbFlag = false;
					this.spacemoveadd = 0.008f;
					this.spaceRotY -= this.spaceRotY / 10.0f;
					this.spaceRotX = 0.0f;
					this.wallCount = 10;
					this.wallAction = -1;
					this.body.rotX -= this.body.rotX / 20.0f;
					this.Jamp = -0.001f;
					return;
				case Attack.Hand:
					return;
				case Attack.BackClimb:
					this.spacemoveadd = this.spacemoveadd - 0.0001f;
					if (this.spacemoveadd < -0.002f)
					{
						this.spacemoveadd = -0.002f;
						return;
					}
					break;
				case Attack.TakeOff:
					return;
				case Attack.Punch:
					{
						// Punch lock of 200: ticks 200–121 creep forward (up to 0.005, turning a
						// twentieth of the gap), 120 and below stop and play the punch, and at 100
						// sixteen Dengeki shots go to random points within ±4 on X and Y.
						if (this.lockCount == 100)
						{
							for (int i = 0; i < 16; i++)
							{
								Vector3 _v = new Vector3(ClassTool.Rnd(8.0f) - 4.0f, ClassTool.Rnd(8.0F) - 4.0F, 0.01F);
								this.Fire2(_v, this.k.rotation, Bullet.Dengeki, Type.Secondary, null);
							}
						}
						if (this.lockCount <= 120)
						{
							this.body.SetAnm(Attack.Punch);
							this.spacemoveadd -= this.spacemoveadd / 10.0f;
							return;
						}
						this.spacemoveadd = this.spacemoveadd + 0.0001f;
						if (this.spacemoveadd > 0.005f)
						{
							this.spacemoveadd = 0.005f;
						}
						this.body.rotZ += ClassTool.Sabun(this.body.rotZ, this.spaceRotZ) / 20.0f;
						return;
					}
				case Attack.Giya:
					{
						// For g.space, gear giya sets acceleration 0.0002/giya and top speed
						// moveSpeed × giya / 2, so giya 4 with moveSpeed 0.006 gives 0.00005 and
						// 0.012. Other keyType cores accelerate by 0.0005 up to twice moveSpeed.
						if (this.g.space == this)
						{
							if (this.g.nowPlayer.giya == 0)
							{
								this.spacemoveadd = this.spacemoveadd + 0.0002f;
							}
							else
							{
								this.spacemoveadd = this.spacemoveadd + 0.0002f / Convert.ToSingle(this.g.nowPlayer.giya);
							}
							if (this.spacemoveadd > this.moveSpeed * Convert.ToSingle(this.g.nowPlayer.giya) / 2.0f)
							{
								this.spacemoveadd = this.moveSpeed * Convert.ToSingle(this.g.nowPlayer.giya) / 2.0f;
							}
						}
						else
						{
							this.spacemoveadd = this.spacemoveadd + 0.0005f;
							if (this.spacemoveadd > this.moveSpeed * 2.0f)
							{
								this.spacemoveadd = this.moveSpeed * 2.0f;
							}
						}
						// Turn speed also scales with g.nowPlayer.giya as 30 × giya / 3; giya 0
						// goes through Trun's zero guard.
						this.Trun(30.0f * Convert.ToSingle(this.g.nowPlayer.giya) / 3.0f);
						return;
					}
				case Attack.BoostJamp:
					// Side speed comes from the jump's sideStep. A straight jump stops here. A
					// side jump adds 0.00015 lift per tick and, for g.space with a lockon core,
					// faces that core.
					this.sidemoveadd = this.sideStep;
					if (this.sideStep == 0.0f)
					{
						break;
					}
					this.Jamp += 0.00015f;
					if (this.g.space != this || this.g.nowPlayer.lockonCore == null)
					{
						break;
					}
					float _arrow = ClassTool.GetArrow(this.g.nowPlayer.lockonCore.body.X, this.g.nowPlayer.lockonCore.body.Y, this.body.X, this.body.Y);
					this.body.rotZ = _arrow;
					this.spaceRotZ = _arrow;
					return;
				case Attack.Jamp:
				case Attack.FrontJamp:
					// jampCount counts down from 100: 100–55 wind up by turning and slowing, 59–56
					// set the lift to jampPower, 54–6 travel toward goPosition at jampmoveadd, and
					// 5 and below settle.
					if (this.jampCount > 55 && this.jampCount < 60)
					{
						this.Jamp = this.jampPower;
					}
					if (this.jampCount <= 5 || this.jampCount >= 55)
					{
						this.Trun(10.0f);
						this.spacemoveadd -= this.spacemoveadd / 10.0f;
						return;
					}
					// The direction is computed from the body position with Z set to 0 toward
					// goPosition.
					Vector3 _position = this.body.position;
					_position.Z = 0.0f;
					Vector3 _i = ClassTool.LookAt(_position, this.goPosition);
					Quaternion _r = Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationX(_i.X) * Matrix.CreateRotationY(_i.Y) * Matrix.CreateRotationZ(_i.Z));
					this.g.UpdatePosition(ref this.body.position, _r, this.jampmoveadd);
					this.spacemoveadd = 0.0f;
					return;
				case Attack.Fang:
					// 1000 marks the first Fang tick. The dash length is distance/0.03 capped at
					// 20 ticks, and the lock becomes that plus 20; a target 0.45 away gives 15
					// dash ticks and a lock of 35.
					if (this.fangCount == 1000)
					{
						this.fangCount = (Int32)((this.k.position - this.position).Length() / 0.03f);
						if (this.fangCount > 20)
						{
							this.fangCount = 20;
						}
						this.lockCount = this.fangCount + 20;
						this.diveRotation = this.k.rotation;
					}
					// While dashing it moves 0.03 per tick facing k.position, rebuilding
					// body.rotation directly.
					if (this.fangCount > 0)
					{
						this.spacemoveadd = 0.03f;
						this.fangCount--;
						this.body.rotZ = ClassTool.GetArrow(this.k.position.X, this.k.position.Y, this.position.X, this.position.Y);
						this.body.rotation = Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationX(this.body.rotX) * Matrix.CreateRotationY(this.body.rotY) * Matrix.CreateRotationZ(this.body.rotZ));
					}
					else
					{
						this.spacemoveadd -= this.spacemoveadd / 10.0f;
					}
					// The stamina cost is charged on the last lock tick.
					if (this.lockCount == 1)
					{
						this.SetStamina(-40);
						return;
					}
					break;
				case Attack.Tail:
					this.spacemoveadd -= this.spacemoveadd / 10.0f;
					if (this.lockCount == 1)
					{
						this.SetStamina(-30);
						return;
					}
					break;
				case Attack.Laser:
					this.Trun(10.0f);
					// Laser: release on lockCount 1; on other ticks, a laser volley tick and a
					// homing attempt. Nothing happens without a target.
					if (this.k.core != null)
					{
						if (this.lockCount == 1)
						{
							this.PushAttack(0.0f, this.k.core, 3);
							return;
						}
						this.PushAttack(0.0f, this.k.core, 2);
						this.PushAttack(0.0f, this.k.core, 1);
						return;
					}
					break;
				case Attack.Nikukyuu:
					this.spacemoveadd -= this.spacemoveadd / 10.0f;
					// Shoots on the 70th tick of the state.
					if (this.fireCount == 70)
					{
						this.Fire(this.k.position, this.k.rotation, Bullet.Nikukyuu);
					}
					this.fireCount++;
					return;
				case Attack.Burst4:
					this.Trun(10.0f);
					// A Primary bullet through the secondary gun on every third lock tick, up to
					// 13 tries in the 40-tick lock.
					if (this.lockCount % 3 == 0)
					{
						this.Fire(this.k.position, this.k.rotation, Bullet.Primary, Type.Secondary, this.k.core);
						return;
					}
					break;
				case Attack.Burst:
					if (this.k.core != null)
					{
						this.k.position = this.k.core.position;
					}
					// The target is refreshed each tick. lockCount 18–27 fires unaimed shots and
					// below 15 fires aimed ones, on multiples of 3; ticks 30–50 leave time for the
					// charge from SetTame.
					if (this.lockCount > 15 && this.lockCount < 30 && this.lockCount % 3 == 0)
					{
						this.Fire(this.k.position, this.k.rotation, Bullet.Primary, Type.Secondary, null);
					}
					if (this.lockCount < 15 && this.lockCount % 3 == 0)
					{
						this.Fire(this.k.position, this.k.rotation, Bullet.Primary, Type.Secondary, this.k.core);
						return;
					}
					break;
				case Attack.Burst3:
					if (this.k.core != null)
					{
						// Aims at ClassTool.FCS's point for the target plus jitter of Rnd(0.3) −
						// 0.2 on each axis (−0.2 to 0.1). The gun's reload decides how often a
						// shot goes out.
						this.k.position = ClassTool.FCS(this.position, this.k.core);
						this.k.position = this.k.position + new Vector3(ClassTool.Rnd(0.3f) - 0.2f, ClassTool.Rnd(0.3f) - 0.2f, ClassTool.Rnd(0.3f) - 0.2f);
					}
					this.Fire(this.k.position, this.k.rotation, Bullet.Primary, Type.Secondary, null);
					return;
				case Attack.Burst2:
					// Alternates BossShot2 (even lockCount) and BossShot (odd) at circling points.
					// With lockCount % 200 in 101–199, even ticks circle this core at radius 1 and
					// odd ticks circle lockonPosition with a Z wave; otherwise even ticks circle
					// lockonPosition and odd ticks aim at it plus VectorPlus(0.8, 0.8, 0.8).
					this.k.position = this.position;
					if (this.lockCount % 200 > 100 && this.lockCount % 200 < 200)
					{
						if (this.lockCount % 2 == 0)
						{
							this.k.position = this.k.position + new Vector3((Single)Math.Cos(this.lockCount / 10.0f), -(Single)Math.Sin(this.lockCount / 10.0f), 0.0f);
						}
						else
						{
							this.k.position = this.lockonPosition;
							this.k.position = this.k.position + new Vector3((Single)Math.Cos(this.lockCount / 10.0f), -(Single)Math.Sin(this.lockCount / 10.0f), (Single)Math.Sin(this.lockCount / 10.0f));
						}
					}
					else if (this.lockCount % 2 == 0)
					{
						this.k.position = this.lockonPosition;
						this.k.position = this.k.position + new Vector3((Single)Math.Cos(this.lockCount / 10.0f), -(Single)Math.Sin(this.lockCount / 10.0f), (Single)Math.Sin(this.lockCount / 10.0f));
					}
					else
					{
						this.k.position = this.lockonPosition + ClassTool.VectorPlus(0.8f, 0.8f, 0.8f);
					}
					// The aim point is recomputed when lockCount is a multiple of 200.
					if (this.lockCount % 200 == 0 && this.k.core != null)
					{
						this.lockonPosition = ClassTool.FCS(this.position, this.k.core);
					}
					if (this.lockCount % 2 == 0)
					{
						this.Fire2(this.k.position, this.k.rotation, Bullet.BossShot2, Type.Secondary, null);
						return;
					}
					this.Fire2(this.k.position, this.k.rotation, Bullet.BossShot, Type.Secondary, null);
					return;
				case Attack.HandShot:
					// At 90, each Type.Homing part fires HiSpeedHoming at lockonPosition. An
					// InvalidOperationException from list changing during enumeration is swallowed
					// and ends the loop.
					if (this.lockCount == 90)
					{
						try
						{
							foreach (ClassParts _p in this.list)
							{
								if (_p.type == Type.Homing)
								{
									_p.Fire(this.lockonPosition, this.rotation, Bullet.HiSpeedHoming, this);
								}
							}
						}
						catch (InvalidOperationException)
						{
						}
					}
					break;
				case Attack.Flash:
					this.spacemoveadd -= this.spacemoveadd / 10.0f;
					// At 30, the point 0.1 ahead on the ground gets a visual effect; at 1, the
					// first secondary part fires Flash there.
					if (this.lockCount == 30)
					{
						this.lockonPosition = this.position;
						this.g.UpdatePosition(ref this.lockonPosition, this.body.rotation, 0.1f);
						this.lockonPosition.Z = 0.0f;
						ClassParts _p = this.g.classMake.partsBoss.Clone();
						_p.actionFlag = Action.None;
						_p.model = this.g.classMake.call2Model;
						_p.action = new delegateAction(_p.CallFlash);
						_p.visible = true;
						_p.size = 0.0f;
						_p.position = this.lockonPosition;
						_p.g = this.g;
						this.g.objList.AddLast(_p);
					}
					if (this.lockCount == 1)
					{
						try
						{
							foreach (ClassParts _p in this.list)
							{
								if (_p.type == Type.Secondary)
								{
									_p.Fire(this.lockonPosition, this.rotation, Bullet.Flash, this);
									break;
								}
							}
						}
						catch (InvalidOperationException)
						{
						}
					}
					break;
				case Attack.Doomsday:
					this.spacemoveadd -= this.spacemoveadd / 10.0f;
					// Doomsday fires at lockCount 720, 80 ticks into its 800-tick lock, from the
					// first Primary part at g.space.
					if (this.lockCount == 720)
					{
						try
						{
							foreach (ClassParts _p in this.list)
							{
								if (_p.type == Type.Primary)
								{
									_p.Fire(this.lockonPosition, this.rotation, Bullet.Doomsday, this.g.space);
									break;
								}
							}
						}
						catch (InvalidOperationException)
						{
						}
					}
					break;
				case Attack.Fire:
					this.Trun(100.0f);
					// The bullet comes from the last part whose bulletType is Primary, or Balkan
					// when there is none, and it decides the timing below.
					Bullet _bullet = Bullet.Balkan;
					foreach (ClassParts _p in this.list)
					{
						if (_p.bulletType == Type.Primary)
						{
							_bullet = _p.bullet;
						}
					}
					{
						switch (_bullet)
						{
							// Beem: charge effect with the lockon voice at tick 1, and the shot at
							// tick 60.
							case Bullet.Beem:
								this.spacemoveadd -= this.spacemoveadd / 10.0f;
								if (this.fireCount == 1)
								{
									this.SetTame(true);
								}
								if (this.fireCount == 60)
								{
									this.Fire(this.k.position, this.k.rotation, Bullet.Primary, Type.Primary, this.k.core);
								}
								break;
							case Bullet.Laser:
								if (this.fireCount == 10)
								{
									this.Fire(this.k.position, this.k.rotation, Bullet.Primary, Type.Primary, null);
								}
								break;

							case Bullet.Bom:
								if (this.fireCount % (42 - this.megaCount * 2) == 0)
								{
									this.Fire(this.k.position, this.k.rotation, Bullet.Primary, Type.Primary, null);
								}
								break;
							case Bullet.Nikukyuu:
								this.spacemoveadd -= this.spacemoveadd / 10.0f;
								if (this.fireCount == 70)
								{
									// Three shots at points moved by g.UpdatePosition with 8 along
									// the body rotation, tilted down about 0.12 and 0.14 rad, with
									// the two side shots turned ±0.3927 rad.
									Vector3 _v = this.body.position;
									this.g.UpdatePosition(ref _v, this.body.rotation * Quaternion.CreateFromAxisAngle(new Vector3(1, 0, 0), -0.1208305f), 8f);
									this.Fire(_v, this.k.rotation, Bullet.Primary);
									_v = this.body.position;
									this.g.UpdatePosition(ref _v, this.body.rotation * Quaternion.CreateFromAxisAngle(new Vector3(0, 0, 1), 0.3926991f) * Quaternion.CreateFromAxisAngle(new Vector3(1, 0, 0), -0.1427997f), 8f);
									this.Fire(_v, this.k.rotation, Bullet.Primary);
									_v = this.body.position;
									this.g.UpdatePosition(ref _v, this.body.rotation * Quaternion.CreateFromAxisAngle(new Vector3(0, 0, 1), -0.3926991f) * Quaternion.CreateFromAxisAngle(new Vector3(1, 0, 0), -0.1427997f), 8f);
									this.Fire(_v, this.k.rotation, Bullet.Primary);
								}
								foreach (ClassParts _p in this.list)
								{
									if (_p.type == Type.Primary)
									{
										this.g.fireParticles.AddParticle(_p.position, Vector3.Zero);
										break;
									}
								}
								break;
							case Bullet.Tatikoma:
								if (this.fireCount % (42 - this.megaCount * 2) == 0)
								{
									this.Fire(this.k.position, this.k.rotation, Bullet.Primary);
								}
								break;
							default:
								this.spacemoveadd -= this.spacemoveadd / 10.0f;
								// Default: sound at tick 0, an aimed shot at tick 70, and fire
								// particles at the first Primary part on each tick.
								if (this.fireCount == 0)
								{
									this.body.Sound("fire02");
								}
								if (this.fireCount == 70)
								{
									this.Fire(this.k.position, this.k.rotation, Bullet.Primary, Type.Primary, this.k.core);
								}
								foreach (ClassParts _p in this.list)
								{
									if (_p.type == Type.Primary)
									{
										this.g.fireParticles.AddParticle(_p.position, Vector3.Zero);
										break;
									}
								}
								break;
						}
						this.fireCount++;
						// Amy.Blue cores and vs mode pay 7000 stamina on the last lock tick;
						// SetStamina ignores the cost unless this core is g.space.
						if (this.lockCount == 1 && (this.amy == Amy.Blue || Game1.vsFlag))
						{
							this.SetStamina(-7000);
							break;
						}
						break;
					}
				case Attack.Climb:
					// Climbing speed builds to 0.0048.
					this.spacemoveadd = this.spacemoveadd + 0.0001f;
					if (this.spacemoveadd > 0.0048f)
					{
						this.spacemoveadd = 0.0048f;
						return;
					}
					break;
				case Attack.WaitClimb:
					this.spacemoveadd -= this.spacemoveadd / 10.0f;
					return;
				case Attack.WallHit:
					// Two Trun calls double the turning, while forward speed is set to half of
					// moveSpeed.
					this.Trun(20.0f);
					this.Trun(20.0f);
					this.spacemoveadd = this.moveSpeed / 2.0f;
					return;
				case Attack.Right:
					this.Trun(20.0f);
					return;
				case Attack.Left:
					this.Trun(20.0f);
					return;
				case Attack.Summer:
					if (this.lockCount == 130)
					{
						body.Sound("shu2");
						this.Jamp = 0.02f;
					}
					if (this.lockCount < 130 && this.lockCount > 100)
					{
						this.spacemoveadd = 0.01f;
					}
					else
					{
						this.spacemoveadd -= this.spacemoveadd / 10.0f;
					}
					if (this.lockCount == 1)
					{
						this.SetStamina(-50);
						return;
					}
					break;
				case Attack.Kure:
					break;
				case Attack.Stamina:
					this.sidemoveadd = 0.0f;
					this.spacemoveadd = 0.0f;
					if (this.lockCount == 10)
					{
						this.body.Sound("mecha20");
						return;
					}
					break;
				case Attack.Repair:
					// The pinned lock keeps other actions out. After 400 ticks of smoke, Reset
					// revives the core.
					this.lockCount = 100;
					if (this.faintCount < 400)
					{
						this.sidemoveadd = 0.0f;
						this.spacemoveadd -= this.spacemoveadd / 10.0f;
						if (commonCount % 12 == 0)
						{
							g.smokePlumeParticles.AddParticle(this.position, Vector3.Zero);
						}
					}
					else
					{
						this.Reset();
					}
					this.faintCount++;
					return;
				case Attack.Faint:
					// Faint pins the lock as well. At faintCount 400 an Amy.Red core is counted in
					// g.faintCount and removed, or turned into Amy.Blue under webFlag.
					this.lockCount = 100;
					this.sidemoveadd = 0.0f;
					this.spacemoveadd -= this.spacemoveadd / 10.0f;
					if (this.commonCount % 12 == 0)
					{
						this.g.smokePlumeParticles.AddParticle(this.position, Vector3.Zero);
					}
					if (this.commonCount % 15 == 0)
					{
						this.g.rayParticles.AddParticle(this.position + new Vector3(ClassTool.Rnd(0.2f) - 0.1f, ClassTool.Rnd(0.2f) - 0.1f, ClassTool.Rnd(0.2f) - 0.1f), Vector3.Zero);
					}
					if (this.faintCount == 400 && this.amy == Amy.Red)
					{
						this.g.faintCount++;
						if (!Game1.webFlag)
						{
							this.Remove();
						}
						else
						{
							this.amy = Amy.Blue;
						}
					}
					// When g.space has fainted as Amy.Blue, at 300 the team selection moves to the
					// next ScrollCount (wrapping at g.player.Count), and once more if the newly
					// selected core has fainted too.
					if (this.faintCount == 300 && this.amy == Amy.Blue && this.g.space == this)
					{
						this.g.nowPlayer.ScrollCount++;
						if (this.g.nowPlayer.ScrollCount > this.g.player.Count - 1)
						{
							this.g.nowPlayer.ScrollCount = 0;
						}
						this.g.ButtonTeam(this.g.nowPlayer.ScrollCount);
						if (g.space.attack == Attack.Faint)
						{
							g.nowPlayer.ScrollCount++;
							if (g.nowPlayer.ScrollCount > g.player.Count - 1)
							{
								g.nowPlayer.ScrollCount = 0;
							}
							g.ButtonTeam(g.nowPlayer.ScrollCount);
						}
					}
					this.faintCount = this.faintCount + 1;
					return;
				case Attack.Homing:
					this.spacemoveadd -= this.spacemoveadd / 10.0f;
					// A homing shot once per 28 ticks of the 120-tick lock.
					if (this.lockCount % 28 == 0)
					{
						this.Fire(this.k.position, this.k.rotation, Bullet.Homing, Type.Homing, this.k.core);
						return;
					}
					break;
				default:
					return;
			}
		}

		public void Delete(ClassParts p)
		{
			this.list.Remove(p);
		}

		public void AttackAction(Attack attack)
		{
			// While locked or without a body the request is stored, and Update replays it later
			// only for Wing.
			if (this.lockCount > 0 || this.body == null)
			{
				this.reserveAttack = attack;
				return;
			}
			ClassParts _p;
			switch (attack)
			{
				case Attack.Fly:
					this.body.SetAnm(Attack.Fly);
					break;
				case Attack.Wing:
					// A boost effect once per 16 CommonCount ticks when moving faster than twice
					// moveSpeed.
					if (this.g.CommonCount % 16 == 0 && this.spacemoveadd > this.moveSpeed * 2.0f)
					{
						_p = this.g.classMake.partsBoost.Clone();
						_p.position = this.position;
						_p.core = this;
						_p.hitFlag = false;
						_p.SetAction();
						_p.joint = this.body.joint;
						_p.rotation = this.rotation;
						_p.g = this.g;
						this.g.objList.AddLast(_p);
					}
					// From a ground state Wing hops with 0.02. From a wall it turns around by π,
					// kicks off with 0.04, locks for 10 ticks and becomes Leave through the
					// reassigned parameter.
					switch (this.attack)
					{
						case Attack.Run:
						case Attack.Walk:
						case Attack.Wait:
							this.Jamp = 0.02f;
							break;
						case Attack.Climb:
						case Attack.WaitClimb:
						case Attack.BackClimb:
							this.lockCount = 10;
							attack = Attack.Leave;
							this.spaceRotZ += (Single)Math.PI;
							this.Jamp = 0.04f;
							this.wallCount = 10;
							this.wallAction = -1;
							break;
					}
					// wingCount 60 counts down in Update; each accepted Wing request costs 1
					// stamina.
					this.wingCount = 60.0f;
					if (this.body.attack != Attack.Wing)
					{
						this.body.SetAnm(Attack.Wing);
					}
					this.SetStamina(-1);
					break;
				case Attack.Shot:
					break;
				case Attack.FlyLoop:
					break;
				case Attack.FrontLeave:
					// The exit heading is reversed from the wall. Advance turns toward it at 1/10
					// of the gap per frame. Fall starts before the lock is set.
					this.ArrowRotZ = this.spaceRotZ + (Single)Math.PI;
					// The recursive call sets attack to Fall along with the body animation. The
					// assignment at the end of this method then makes attack FrontLeave while the
					// Fall animation stays.
					this.AttackAction(Attack.Fall);
					this.lockCount = 30;
					break;
				case Attack.Shock:
					// shock is negative, so −0.02 gives a 30-tick lock, which also sets the
					// vibration time. A ring effect on the ground, sized from the body radius,
					// follows.
					this.lockCount = (Int32)(-this.shock * 1500.0f);
					if (this.g.nowPlayer.vibrationCount < 0)
					{
						GamePad.SetVibration(this.g.nowPlayer.controllingPlayer, 0.3f, 0.3f);
					}
					this.g.nowPlayer.vibrationCount = this.lockCount;
					_p = this.g.classMake.partsWind.Clone();
					_p.position = this.body.position;
					_p.position.Z = 0.0f;
					_p.core = this;
					_p.g = this.g;
					_p.size = 0.05f + this.body.bs.Radius * 2.0f;
					_p.hitFlag = false;
					_p.action = new delegateAction(_p.DiveIn);
					this.g.objList.AddLast(_p);
					break;
				case Attack.WallHit:
					// A 50-tick lock with a random new heading.
					this.lockCount = 50;
					this.ChangeArrow(0);
					break;
				case Attack.Stamina:
					this.body.SetAnm(Attack.Stamina);
					this.body.Sound("mecha19");
					this.lockCount = 200;
					break;
				case Attack.Faint:
					this.body.SetAnm(Attack.Faint);
					this.body.Sound("tm2_death001");
					// The 550-tick lock and faintCount 0 start Advance's faint sequence; a
					// climbing core also gets the wall lockout.
					this.lockCount = 550;
					this.faintCount = 0;
					if (this.climbFlag)
					{
						this.wallCount = 10;
						this.wallAction = -1;
					}
					break;
				case Attack.Fall:
					this.body.SetAnm(Attack.Fall);
					break;
				case Attack.DiveIn:
					this.body.SetAnm(Attack.Dive);
					this.lockCount = 16;
					break;
				case Attack.Dive:
					// A dive cannot start while diveCount is positive; it starts at 20 ×
					// moveSpeed.
					if (this.diveCount > 0)
					{
						return;
					}
					this.spacemoveadd = 20.0f * this.moveSpeed;
					this.diveCount = 150;
					if (this.g.space == this)
					{
						// For g.space the lock is dashCount × 14 + 40 (68 for dashCount 2); other
						// cores get 150. The stamina cost is the lock plus 200, so 268 in that
						// example.
						this.lockCount = this.g.nowPlayer.dashCount * 14 + 40;
						this.diveCount = this.g.nowPlayer.dashCount * 14 + 40;
						this.diveRotation = this.k.rotation;
					}
					else
					{
						this.diveCount = 150;
						this.lockCount = 150;
						this.diveRotation = this.body.rotation;
					}
					this.body.SetAnm(Attack.Dive);
					this.body.Sound("tm2_laser001");
					this.SetStamina(-this.lockCount - 200);
					break;
				case Attack.Climb:
					this.body.SetAnm(Attack.Climb);
					this.body.SetSpeed(1.0f);
					break;
				case Attack.WaitClimb:
					this.body.SetAnm(Attack.Climb);
					this.body.SetSpeed(0.0f);
					break;
				case Attack.BackClimb:
					this.body.SetAnm(Attack.Climb);
					this.body.SetSpeed(1.0f);
					break;
				case Attack.Summer:
					this.body.SetAnm(Attack.Summer);
					this.lockCount = 140;
					break;
				case Attack.Punch:
					this.body.SetAnm(Attack.Wait);
					this.ChangeArrow(1);
					this.lockCount = 200;
					break;
				case Attack.BoostJamp:
					// No boost jump during the jump cooldown. The jump costs 10 stamina.
					if (this.jampCount > 0)
					{
						return;
					}
					this.body.Sound("tm2_laser001");
					this.SetStamina(-10);
					_p = this.g.classMake.partsBoost.Clone();
					_p.position = this.position;
					_p.core = this;
					_p.hitFlag = false;
					_p.SetAction();
					_p.joint = this.body.joint;
					_p.rotation = this.rotation;
					_p.g = this.g;
					this.g.objList.AddLast(_p);
					for (Int32 _n = 0; _n < 3; _n++)
					{
						this.g.guruParticles.AddParticle(this.position, Vector3.Zero);
					}
					// Side speed decides the jump. At 0 it is a 12-tick straight jump with lift
					// 0.023; otherwise it is a 20-tick side jump at three times the side speed,
					// with a thruster effect rotated 90° toward that side.
					if (this.sidemoveadd == 0.0f)
					{
						this.lockCount = 12;
						this.Jamp = 0.023f;
						this.sideStep = 0.0f;
						this.body.SetAnm(Attack.Jamp);
					}
					else if (this.sidemoveadd < 0.0f)
					{
						this.lockCount = 20;
						this.sideStep = this.sidemoveadd * 3.0f;
						this.body.SetAnm(Attack.Jamp);
						_p = this.g.classMake.partsBack.Clone();
						_p.position = this.position;
						_p.core = this;
						_p.g = this.g;
						_p.hitFlag = false;
						_p.SetAction();
						_p.action = new delegateAction(_p.BackFire);
						_p.rotation = this.body.rotation * Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationZ(-(Single)Math.PI / 2.0f));
						this.g.objList.AddLast(_p);
					}
					else
					{
						this.lockCount = 20;
						this.sideStep = this.sidemoveadd * 3.0f;
						this.body.SetAnm(Attack.Jamp);
						_p = this.g.classMake.partsBack.Clone();
						_p.position = this.position;
						_p.core = this;
						_p.g = this.g;
						_p.hitFlag = false;
						_p.SetAction();
						_p.action = new delegateAction(_p.BackFire);
						_p.rotation = this.body.rotation * Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationZ((Single)Math.PI / 2.0f));
						this.g.objList.AddLast(_p);
					}
					// 20-tick jump cooldown.
					this.jampCount = 20;
					break;
				case Attack.FrontJamp:
					if (this.jampCount > 0)
					{
						return;
					}
					this.body.SetAnm(Attack.Jamp);
					// The landing point is 0.1 ahead of g.space. Travel speed is the distance (at
					// most 2) / 50, capped at twice moveSpeed: a distance of 1.0 gives 0.02, cut
					// to 0.01 for moveSpeed 0.005.
					this.goPosition = this.g.space.position;
					this.g.UpdatePosition(ref this.goPosition, this.g.space.body.rotation, 0.1f);
					Single _length = ClassTool.PositionLength(this.goPosition - this.position);
					if (_length > 2.0f)
					{
						_length = 2.0f;
					}
					this.jampmoveadd = _length / 50.0f;
					if (this.jampmoveadd > this.moveSpeed * 2.0f)
					{
						this.jampmoveadd = this.moveSpeed * 2.0f;
					}
					this.lockCount = 120;
					this.jampCount = 100;
					break;
				case Attack.Jamp:
					if (this.jampCount > 0)
					{
						return;
					}
					this.body.SetAnm(Attack.Jamp);
					// The landing point is offset randomly by Rnd(5.4) − 2.5 on X and Y. The roll
					// _r then picks the _r-th chair object in g.objList, if that many exist.
					this.goPosition = this.position + new Vector3(ClassTool.Rnd(5.4f) - 2.5f, ClassTool.Rnd(5.4f) - 2.5f, 0.0f);
					Int32 _r = ClassTool.Rnd(9);
					foreach (ClassParts _o in this.g.objList)
					{
						if (_o.model == this.g.classMake.partsChair.model)
						{
							if (_r == 0)
							{
								this.goPosition = _o.position;
								break;
							}
							_r--;
						}
					}
					_length = ClassTool.PositionLength(this.goPosition - this.position);
					if (_length > 2.0f)
					{
						_length = 2.0f;
					}
					// Travel speed is the distance (at most 2) / 60, capped at twice moveSpeed,
					// with a lock of 250 and a cooldown of 100.
					this.jampmoveadd = _length / 60.0f;
					if (this.jampmoveadd > this.moveSpeed * 2.0f)
					{
						this.jampmoveadd = this.moveSpeed * 2.0f;
					}
					this.lockCount = 250;
					this.jampCount = 100;
					break;
				case Attack.Tail:
					this.body.SetAnm(Attack.Tail);
					this.lockCount = 60;
					break;
				case Attack.Baby:
					this.body.SetAnm(Attack.Baby);
					this.lockCount = 160;
					break;
				case Attack.Fang:
					this.lockCount = 160;
					// 1000 tells Advance to compute the dash on its first Fang tick, where this
					// 160 lock is replaced.
					this.fangCount = 1000;
					_p = this.g.classMake.partsBack.Clone();
					_p.position = this.position;
					_p.core = this;
					_p.g = this.g;
					_p.hitFlag = false;
					_p.SetAction();
					_p.rotation = this.body.rotation;
					_p.Sound("tm2_laser001");
					_p.action = new delegateAction(_p.BackFire);
					this.g.objList.AddLast(_p);
					break;
				case Attack.Nikukyuu:
					this.lockCount = 180;
					this.fireCount = 0;
					this.body.SetAnm(Attack.Fire);
					break;
				case Attack.Laser:
					this.lockCount = 60;
					break;
				case Attack.Burst3:
					this.lockCount = 130;
					break;
				case Attack.Burst2:
					this.lockCount = 200;
					// Aim point from ClassTool.FCS for the current target.
					this.lockonPosition = ClassTool.FCS(this.position, this.k.core);
					break;
				case Attack.Burst:
					// Burst shows the charge effect first; its 50-tick lock leaves 20 ticks before
					// the first shots.
					this.SetTame();
					this.lockCount = 50;
					break;
				case Attack.Burst4:
					this.lockCount = 40;
					break;
				case Attack.HandShot:
					this.weapon.SetAnm(Attack.Punch);
					this.lockCount = 100;
					this.lockonPosition = ClassTool.FCS(this.position, this.k.core);
					break;
				case Attack.Fire:
					this.lockCount = 160;
					this.fireCount = 0;
					this.body.SetAnm(Attack.Fire);
					break;
				case Attack.Doomsday:
					// Once per life. The 800-tick lock covers the 80-tick windup and the Doomsday
					// shot.
					if (!this.doomsdayFlag)
					{
						this.lockCount = 800;
						this.doomsdayFlag = true;
						this.g.SoundVoice("v_hiene");
					}
					break;
				case Attack.Flash:
					this.lockCount = 32;
					this.g.SoundVoice("v_flash");
					break;
				case Attack.Hit:
					this.lockCount = 10;
					this.body.SetAnm(Attack.Hit);
					if (this.climbFlag)
					{
						this.wallCount = 10;
						this.wallAction = -1;
					}
					break;
				case Attack.Homing:
					this.lockCount = 120;
					break;
				case Attack.Run:
					this.body.SetAnm(Attack.Run);
					this.SetStamina(-1);
					break;
				case Attack.Walk:
					this.body.SetAnm(Attack.Walk);
					break;
				case Attack.Left:
					// In the air it banks 0.01 and builds side speed by 0.001 per call up to 0.01.
					// On the ground the side speed is 0.005, and the step animation plays only
					// when nearly stopped (|spacemoveadd| ≤ 0.001).
					if (this.flyFlag)
					{
						this.body.rotZ += 0.01f;
						this.sidemoveadd += 0.001f;
						if (this.sidemoveadd > 0.01f)
						{
							this.sidemoveadd = 0.01f;
						}
					}
					else
					{
						if (this.spacemoveadd >= -0.001f && this.spacemoveadd <= 0.001f)
						{
							this.body.SetAnm(Attack.Left);
						}
						this.sidemoveadd = 0.005f;
					}
					break;
				case Attack.Right:
					if (this.flyFlag)
					{
						this.body.rotZ -= 0.01f;
						this.sidemoveadd -= 0.001f;
						if (this.sidemoveadd < -0.01f)
						{
							this.sidemoveadd = -0.01f;
						}
					}
					else
					{
						if (this.spacemoveadd >= -0.001f && this.spacemoveadd <= 0.001f)
						{
							this.body.SetAnm(Attack.Right);
						}
						this.sidemoveadd = -0.005f;
					}
					break;
				case Attack.Back:
					this.body.SetAnm(Attack.Walk);
					break;
				case Attack.Wait:
					// The idle animation changes only when there is no sideways speed; a turning
					// core plays Attack.Trun.
					if (this.sidemoveadd == 0.0f)
					{
						if (this.trunFlag)
						{
							this.body.SetAnm(Attack.Trun);
						}
						else
						{
							this.body.SetAnm(Attack.Wait);
						}
					}
					break;
			}
			// The new state is recorded for every case that does not return early, including cases
			// with no setup of their own.
			this.attack = attack;
        }


		public void Fire(Vector3 target, Quaternion r, Bullet bullet)
		{
			this.Fire(target, r, bullet, Type.Primary, null);
		}

		public void Fire(Vector3 target, Quaternion r, Bullet bullet, Type type, ClassCore lockon)
		{
			// No stamina, no shot.
			if (this.stamina <= 0)
			{
				return;
			}
			ClassParts _gun = null;
			Int32 _ch = 0;
			// The gun is the first part of the requested Type. If there is none, or the gun is
			// still reloading, the call ends.
			foreach (ClassParts _p in this.list)
			{
				if (_p.type == type)
				{
					_gun = _p;
					_ch = 1;
					break;
				}
			}
			if (_ch == 0 || _gun.reload > 0)
			{
				return;
			}
			// An overheated g.space cannot fire Secondary.
			if (this.g.nowPlayer.overHeatCount > 0 && this.g.space == this && _gun.type == Type.Secondary)
			{
				return;
			}
			if (this.g.space == this && _gun.type == Type.Shield)
			{
				this.g.nowPlayer.shieldReload = true;
			}
			// The first part whose bulletType matches supplies the bullet (replacing the
			// argument), the stamina cost and the cooldown. Without such a part, the gun fires the
			// passed bullet at no cost.
			foreach (ClassParts _p in this.list)
			{
				if (_p.bulletType == type)
				{
					bullet = _p.bullet;
					this.SetStamina(_p.useStamina);
					_gun.reload = _p.reload;
					if (this.g.space == this)
					{
						if (_gun.type == Type.Primary)
						{
							if (this.g.nowPlayer.vibrationCount < 0)
							{
								GamePad.SetVibration(this.g.nowPlayer.controllingPlayer, 0.6f, 0.6f);
							}
							// Vibration ticks for g.space: 52 for Primary, 12 for Homing and 4 for
							// Secondary.
							this.g.nowPlayer.vibrationCount = 52;
						}
						if (_gun.type == Type.Homing)
						{
							if (this.g.nowPlayer.vibrationCount < 0)
							{
								GamePad.SetVibration(this.g.nowPlayer.controllingPlayer, 1.0f, 0.0f);
							}
							this.g.nowPlayer.vibrationCount = 12;
						}
					}
					if (this.g.space == this && _gun.type == Type.Secondary)
					{
						if (this.g.nowPlayer.vibrationCount < 0)
						{
							GamePad.SetVibration(this.g.nowPlayer.controllingPlayer, 0.0f, 1.0f);
						}
						this.g.nowPlayer.vibrationCount = 4;
						// Heat grows by the cooldown of each secondary shot. Past 230 (500 with
						// option 1) it overheats for 200 ticks and the weapon returns to its idle
						// animation.
						this.g.nowPlayer.heatCount += _p.reload;
						if (this.g.nowPlayer.heatCount > (this.option == 1 ? 500 : 230))
						{
							this.g.nowPlayer.heatCount = 0;
							this.g.nowPlayer.overHeatCount = 200;
							this.body.Sound("cursor38");
							this.g.SoundVoice("v_over");
							this.weapon.SetAnm(Attack.Wait);
						}
					}
					break;
				}
			}
			_gun.Fire(target, r, bullet, lockon);
        }

		public void Fire2(Vector3 target, Quaternion r, Bullet bullet, Type type, ClassCore lockon)
		{
			if (this.stamina <= 0)
			{
				return;
			}
			ClassParts _gun = null;
			Int32 _ch = 0;
			foreach (ClassParts _p in this.list)
			{
				if (_p.type == type)
				{
					_gun = _p;
					_ch = 1;
					break;
				}
			}
			if (_ch == 0 || _gun.reload > 0)
			{
				return;
			}
			// Fire2 matches the template by bullet instead of bulletType, keeps the passed bullet
			// and skips the overheat and vibration handling.
			foreach (ClassParts _p in this.list)
			{
				if (_p.bullet == bullet)
				{
					this.SetStamina(_p.useStamina);
					_gun.reload = _p.reload;
					break;
				}
			}
			_gun.Fire(target, r, bullet, lockon);
        }

        /// <summary>
        /// アップデート
        /// </summary>
		public void Update()
		{
			// Climbing state from the previous tick. The wall checks and the banking below read it
			// after climbFlag has been reset.
			Boolean _oldClimbFlag = this.climbFlag;
			if (Game1.vsFlag)
			{
				// In vs mode, g.nowPlayer and g.space are first pointed at this core's PlayerData
				// and core, so the g.space == this checks below treat it as the controlled core.
				foreach (PlayerData pd in g.pd)
				{
					if (this == pd.core)
					{
						g.nowPlayer = pd;
						g.space = pd.core;
					}
				}
			}
			// The think delegate is skipped for g.space, for fainted cores and in vs mode.
			if (this.g.space != this && this.think != null && this.attack != Attack.Faint && !Game1.vsFlag)
			{
				this.think();
			}
			// Both flags are recomputed by the contact checks below.
			this.flyFlag = true;
			this.climbFlag = false;
			try
			{
				// g.removeStock is shared scratch space. Parts flagged remove are skipped, and an
				// InvalidOperationException from list changing during the loop ends the loop
				// early.
				this.g.removeStock.Clear();
				foreach (ClassParts p in this.list)
				{
					if (!p.remove)
					{
						p.Update();
					}
				}
			}
			catch (InvalidOperationException)
			{
			}
			foreach (ClassParts p in this.list)
			{
				if (p.remove)
				{
					this.g.removeStock.AddLast(p);
				}
			}
			// Removal runs after enumeration because list cannot change during a foreach. Each
			// removed part gets LostParts first.
			foreach (ClassParts p in g.removeStock)
			{
				p.LostParts();
				this.list.Remove(p);
			}
			this.Advance(this.k);
			// Collision runs on the core position, which still holds the body position from the
			// previous tick.
			this.g.CheckCollision(ref this.position, 0.0001f);
			if (!this.holdFlag)
			{
				// _orz is the gap between the body's facing and the travel heading, and the
				// forward and side speeds are rotated by it. With a gap of π/2, pure forward speed
				// moves the body along its negative side axis.
				float _orz = this.body.rotZ - this.spaceRotZ;
				float _forward = (float) (Math.Cos(_orz) * this.spacemoveadd - Math.Cos(_orz + Math.PI / 2.0f) * this.sidemoveadd);
				float _side = (float) (-Math.Sin(_orz) * this.spacemoveadd + Math.Sin(_orz + Math.PI / 2.0f) * this.sidemoveadd);
				// Moves along body.rotation, then along the same rotation turned 90° about Z.
				this.g.UpdatePosition(ref this.body.position, this.body.rotation, _forward);
				this.g.UpdatePosition(ref this.body.position, this.body.rotation * Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationZ((Single)Math.PI / 2.0f)), _side);
				if (!_oldClimbFlag)
				{
					// Banking: body roll is −10 × side speed, so 0.005 gives −0.05. spaceRotY
					// eases toward twice that, and spaceRotZ drifts toward the body heading in
					// proportion to forward speed.
					this.body.rotY = -this.sidemoveadd * 10.0f;
					this.spaceRotY += ClassTool.Sabun(this.spaceRotY, this.body.rotY * 2.0f) / 10.0f;
					this.spaceRotZ -= ClassTool.Sabun(this.spaceRotZ, this.body.rotZ) * this.spacemoveadd / 20.0f;
				}
				// rotation is rebuilt from spaceRotX/Y/Z except for one tick after viewLockFlag is
				// set.
				if (!this.viewLockFlag)
				{
					this.rotation = Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationX(this.spaceRotX) * Matrix.CreateRotationY(this.spaceRotY) * Matrix.CreateRotationZ(this.spaceRotZ));
				}
				this.viewLockFlag = false;
			}
			this.position = this.body.position;
			Boolean _climb = false;
			// Climbing is possible with Faculty.Climb and no running dive.
			if ((this.faculty & Faculty.Climb) == Faculty.Climb && this.diveCount <= 0)
			{
				_climb = true;
			}
			ClassParts _wall = this.body.CheckHit(Type.Wall);
			if (_wall != null && this != this.g.space && _wall.type == Type.Wall && !Game1.vsFlag)
			{
				// For cores other than g.space outside vs mode, wall contact requests WallHit on
				// contact ticks 0, 100, 200 and so on. Past 320 ticks, a core that cannot climb is
				// pushed out by VectorPlus(0.2, 0.2, 0.2).
				if (this.wallHitCount % 100 == 0)
				{
					this.AttackAction(Attack.WallHit);
				}
				this.wallHitCount++;
				if (this.wallHitCount > 320 && !_climb)
				{
					this.body.position += ClassTool.VectorPlus(0.2f, 0.2f, 0.2f);
				}
			}
			else
			{
				this.wallHitCount = 0;
			}
			if (_wall != null && _wall.type == Type.Wall && this.body != null)
			{
				float _minX = _wall.box.Min.X;
				float _minY = _wall.box.Min.Y;
				float _maxX = _wall.box.Max.X;
				float _maxY = _wall.box.Max.Y;
				// Distances from the core's X, Y to each side of the wall box, from
				// ClassTool.GetB. The smallest one picks the face.
				float _edgeMinY = ClassTool.GetB(_minX, _minY, _maxX, _minY, this.X, this.Y);
				float _edgeMaxX = ClassTool.GetB(_maxX, _minY, _maxX, _maxY, this.X, this.Y);
				float _edgeMaxY = ClassTool.GetB(_maxX, _maxY, _minX, _maxY, this.X, this.Y);
				float _edgeMinX = ClassTool.GetB(_minX, _maxY, _minX, _minY, this.X, this.Y);
				// Moving backward disables climbing for this tick.
				if (this.spacemoveadd < 0.0f)
				{
					_climb = false;
				}
				// Height bands take priority over sides: below the box bottom while climbing gives
				// mode 5, and at or above the top minus 0.03 gives mode 0. wallCount must have
				// expired before the mode can change.
				if (this.body.Z <= _wall.box.Min.Z - this.radius && _oldClimbFlag)
				{
					if (this.wallAction != 5 && this.wallCount < 0)
					{
						this.wallCount = 10;
						this.wallAction = 5;
					}
				}
				else if (this.body.Z >= _wall.box.Max.Z + this.radius - 0.03f)
				{
					if (this.wallAction != 0 && this.wallCount < 0)
					{
						this.wallCount = 10;
						this.wallAction = 0;
					}
				}
				else if (_edgeMinY < _edgeMaxX && _edgeMinY < _edgeMaxY && _edgeMinY < _edgeMinX)
				{
					if (this.wallAction != 1 && this.wallCount < 0)
					{
						this.wallCount = 10;
						this.wallAction = 1;
					}
				}
				else if (_edgeMinX < _edgeMinY && _edgeMinX < _edgeMaxY && _edgeMinX < _edgeMaxX)
				{
					if (this.wallAction != 2 && this.wallCount < 0)
					{
						this.wallCount = 10;
						this.wallAction = 2;
					}
				}
				else if (_edgeMaxY < _edgeMinY && _edgeMaxY < _edgeMaxX && _edgeMaxY < _edgeMinX)
				{
					if (this.wallAction != 3 && this.wallCount < 0)
					{
						this.wallCount = 10;
						this.wallAction = 3;
					}
				}
				else if (_edgeMaxX < _edgeMinY && _edgeMaxX < _edgeMaxY && _edgeMaxX < _edgeMinX && this.wallAction != 4 && this.wallCount < 0)
				{
					this.wallCount = 10;
					this.wallAction = 4;
				}
				// Resolves the mode. 0 rests on top and lands. 1–4 snap the body just outside the
				// face (radius minus 0.001) and, when climbing, tilt rotX toward π/2 and turn
				// toward the wall over about 20 ticks. 5 keeps the body under the box.
				switch (this.wallAction)
				{
					case 0:
						if (this.g.space == this)
						{
							this.g.nowPlayer.leftStickPress = false;
						}
						this.body.Z = _wall.box.Max.Z + this.radius - 0.001f;
						this.RefJamp();
						this.flyFlag = false;
						break;
					case 1:
						this.body.Y = _minY - this.radius + 0.001f;
						if (_climb)
						{
							this.climbFlag = true;
							this.body.rotX -= (this.body.rotX - 1.5707964f) / 20.0f;
							this.body.rotZ += (0.0f - this.body.rotZ) / 20.0f;
						}
						// A Wing along a wall keeps turning toward the travel heading.
						if (this.attack == Attack.Wing)
						{
							this.body.rotZ += ClassTool.Sabun(this.body.rotZ, this.spaceRotZ) / 10.0f;
						}
						break;
					case 2:
						this.body.X = _minX - this.radius + 0.001f;
						if (_climb)
						{
							this.climbFlag = true;
							this.body.rotX -= (this.body.rotX - 1.5707964f) / 20.0f;
							this.body.rotZ += (-1.5707964f - this.body.rotZ) / 20.0f;
						}
						if (this.attack == Attack.Wing)
						{
							this.body.rotZ += ClassTool.Sabun(this.body.rotZ, this.spaceRotZ) / 10.0f;
						}
						break;
					case 3:
						this.body.Y = _maxY + this.radius - 0.001f;
						if (_climb)
						{
							this.climbFlag = true;
							this.body.rotX -= (this.body.rotX - 1.5707964f) / 20.0f;
							this.body.rotZ += ClassTool.Sabun(this.body.rotZ, (Single)System.Math.PI) / 20.0f;
						}
						if (this.attack == Attack.Wing)
						{
							this.body.rotZ += ClassTool.Sabun(this.body.rotZ, this.spaceRotZ) / 10.0f;
						}
						break;
					case 4:
						this.body.X = _maxX + this.radius - 0.001f;
						if (_climb)
						{
							this.climbFlag = true;
							this.body.rotX -= (this.body.rotX - 1.5707964f) / 20.0f;
							this.body.rotZ = 1.5707964f;
						}
						if (this.attack == Attack.Wing)
						{
							this.body.rotZ += ClassTool.Sabun(this.body.rotZ, this.spaceRotZ) / 10.0f;
						}
						break;
					case 5:
						this.body.Z = _wall.box.Min.Z - this.radius + 0.0001f;
						break;
				}
			}
			// Any wall hit reported by CheckWallHit gives cores other than g.space a WallHit
			// outside vs mode.
			if (this.body.CheckWallHit() > 0 && this.g.space != this && !Game1.vsFlag)
			{
				this.AttackAction(Attack.WallHit);
			}
			Single _i = 2.0943952f;
			this.wallCount--;
			if (!this.climbFlag)
			{
				// Pitch limits off the wall: up to 0.628 (π/5), and down to −π/2 in the air or
				// −0.628 on the ground. Roll and yaw ease back toward level.
				_i = 0.62831855f;
				if (this.spaceRotX > _i)
				{
					this.spaceRotX = _i;
				}
				if (this.flyFlag)
				{
					if (this.spaceRotX < -1.5707964f)
					{
						this.spaceRotX = -1.5707964f;
					}
				}
				else if (this.spaceRotX < -_i)
				{
					this.spaceRotX = -_i;
				}
				this.body.rotX -= this.body.rotX / 20.0f;
				this.body.rotY -= this.body.rotY / 30.0f;
				this.spaceRotY -= this.spaceRotY / 10.0f;
				this.trunFlag = false;
				if (System.Math.Abs(ClassTool.Sabun(this.body.rotZ, this.oldRotZ) * 1000f) > 15f)
				{
					this.trunFlag = true;
				}
				this.oldRotZ = this.body.rotZ;
			}
			else
			{
				this.trunFlag = false;
				// On a wall, pitch stays within π/2 ± 0.5236 (π/6), the heading follows the body,
				// and downward speed is cancelled.
				_i = 0.5235988f;
				if (this.spaceRotX > _i + 1.5707964f)
				{
					this.spaceRotX = _i + 1.5707964f;
				}
				if (this.spaceRotX < -_i + 1.5707964f)
				{
					this.spaceRotX = -_i + 1.5707964f;
				}
				this.body.rotY += ClassTool.Sabun(this.body.rotY, this.spaceRotY) / 50.0f;
				this.spaceRotZ = this.body.rotZ;
				this.flyFlag = false;
				if (this.Jamp < 0.0f)
				{
					this.Jamp = 0.0f;
				}
			}
			// Floor at radius: clamp the height, call RefJamp for the landing shock, and mark the
			// core grounded.
			if (this.body.Z <= this.radius)
			{
				this.body.Z = this.radius;
				if (this.g.space == this)
				{
					this.g.nowPlayer.leftStickPress = false;
				}
				this.RefJamp();
				this.flyFlag = false;
			}
			// Keeps firing the secondary gun while PushAttack's count is positive, with the same
			// choice between Balkan and Secondary.
			if (this.secondaryShotCount > 0)
			{
				if (this.g.id.automaticCompensation && this.g.nowPlayer.cameraView != 2)
				{
					this.Fire(this.k.position, this.k.rotation, Bullet.Balkan, Type.Secondary, this.k.core);
				}
				else
				{
					this.Fire(this.k.position, this.k.rotation, Bullet.Secondary, Type.Secondary, null);
				}
			}
			// Timers drop by one per Update call. Several go negative and are read as expired by <
			// 0 or <= 0 checks.
			this.wingCount -= 1f;
			this.lockCount--;
			this.hitCount--;
			this.commonCount++;
			this.jampCount--;
			this.diveCount--;
			this.secondaryShotCount--;
			this.nokezoriCount--;
			this.shotCount--;
			this.stackDamege--;
			this.damegeCount--;
			this.swordCount--;
			this.shieldBreak--;
			// Cooldowns of parts not of Type.Bullet. g.space's shield indicator clears once a
			// shield part's reload goes below 0.
			foreach (ClassParts p in this.list)
			{
				if (p.type != Type.Bullet)
				{
					p.reload = p.reload - 1;
					if (p.reload < 0 && this.g.space == this && p.type == Type.Shield)
					{
						this.g.nowPlayer.shieldReload = false;
					}
				}
			}
			if (this.g.space == this)
			{
				// For g.space below a third of its life cap, a trail particle shows on 100 of
				// every 280 ticks.
				if (this.life < (this.option == 2 ? this.maxLife + 200 : this.maxLife) / 3 && this.commonCount % 280 < 100)
				{
					foreach (ClassParts p in this.list)
					{
						if (p.type == Type.Primary)
						{
							this.g.projectileTrailParticles.AddParticle(p.position, Vector3.Zero);
							break;
						}
					}
				}
				// Stamina cues: above 500 both flags are rearmed. At 0 or below the lost voice
				// plays once, then a sound once per 80 ticks, with a charge voice when
				// g.staminaLostCount exceeds 200 (then reset to −500). At 500 or below the warning
				// plays once.
				if (this.stamina > 500)
				{
					this.staminaWarning = false;
					this.staminaLost = false;
				}
				if (this.stamina <= 0 && !this.staminaLost)
				{
					this.g.SoundVoice("v_stamina");
					this.staminaLost = true;
					this.g.staminaLostCount = 0;
				}
				if (this.stamina <= 0 && (this.commonCount % 80) == 0)
				{
					this.body.Sound("cursor38");
					if (this.g.staminaLostCount > 200)
					{
						this.g.SoundVoice("v_charge");
						this.g.staminaLostCount = -500;
					}
				}
				if (this.stamina <= 500 && !this.staminaWarning)
				{
					this.staminaWarning = true;
					if (!this.staminaLost)
					{
						this.g.SoundVoice("v_staminaw");
					}
					this.body.Sound("cursor38");
				}
				// Automatic shield for g.space once stackDamege exceeds 5, if g.id.automaticShield
				// is set.
				if (this.stackDamege > 5 && this.g.id.automaticShield && this.shieldBreak < 0)
				{
					this.Fire(this.k.position, this.k.rotation, Bullet.Shield, Type.Shield, this);
				}
			}
			if (this.stackDamege < 0)
			{
				this.stackDamege = 0;
			}
			// A Wing stored under a lock is replayed once the lock has run out.
			if (this.lockCount < 0 && this.reserveAttack == Attack.Wing)
			{
				this.AttackAction(this.reserveAttack);
				this.reserveAttack = Attack.None;
				return;
			}
        }


		public void ShieldBreak()
		{
			this.shieldFlag = false;
			// g.space and vs cores can raise a new shield after 500 ticks, other cores after 2000.
			if (this.g.space == this || Game1.vsFlag)
			{
				this.shieldBreak = 500;
				this.g.message = "SHIELD BREAK";
				this.g.SetStress(Game1.CenterMessageX, Game1.CenterMessageY);
				this.g.SoundVoice("v_shieldbreak");
			}
			else
			{
				this.shieldBreak = 2000;
			}
			// 45 particles on a sphere of radius × 1.5 + 0.001, the same size builders give the
			// shield part.
			for (Int32 _i = 0; _i < 45; _i++)
			{
				Vector3 _v = new Vector3(ClassTool.Rnd(20.0f) - 10.0f, ClassTool.Rnd(20.0f) - 10.0f, ClassTool.Rnd(20.0f) - 10.0f);
				_v.Normalize();
				this.g.projectileTrailParticles2.AddParticle(this.position + _v * (this.radius * 3.0f / 2.0f + 0.001f), Vector3.Zero);
			}
			// Break effect with the shield model at that same size.
			ClassParts _p = this.g.classMake.partsBreak.Clone();
			_p.position = this.position;
			_p.hitFlag = false;
			_p.rotation = this.rotation;
			_p.core = this;
			_p.model = this.g.classMake.s_shieldmodel;
			_p.g = this.g;
			_p.size = this.radius * 3.0f / 2.0f + 0.001f;
			_p.drawType = DrawType.Alpha;
			_p.SetAction();
			_p.action = null;
			_p.Sound("freeze08");
			this.g.objList.AddLast(_p);
		}

		public void SetTame()
		{
			this.SetTame(false);
		}

		public void SetTame(Boolean flag)
		{
			// The lockon voice plays only when flag is true and the target is g.space. The charge
			// effect spawns at the first Type.Primary part.
			if (flag && this.k.core == this.g.space) 
			{
				this.g.SoundVoice("v_lockon");
			}
			foreach (ClassParts _p in this.list)
			{
				if (_p.type == Type.Primary)
				{
					ClassParts _pt = this.g.classMake.partsBeem.Clone();
					_pt.position = _p.position;
					_pt.hitFlag = false;
					_pt.size = 0.2f;
					_pt.SetAction();
					_pt.g = this.g;
					_pt.Sound("mecha18");
					_pt.joint = this.body.joint;
					_pt.rotation = this.body.rotation;
					_pt.action = new delegateAction(_pt.Beem);
					this.g.objList.AddLast(_pt);
					break;
				}
			}
        }

        /// <summary>
        /// ダメージを受けるときのチェック
        /// </summary>
        /// <param name="damage"></param>
        /// <param name="attackCore"></param>
        /// <returns></returns>
		public Boolean SetDamage(Int32 damage, ClassCore attackCore)
		{
			// Returns true only when a visible shield bullet part absorbs the hit. False covers
			// applied hits as well as hits ignored while dead, removed or while a center message
			// shows.
			Boolean _f = false;
			if (this.life <= 0 || this.remove)
			{
				return _f;
			}
			if (g.centerMessageCount > 0)
			{
				return _f;
			}
			// In vs mode, the PlayerData that owns this core gets the vibration instead of
			// g.nowPlayer.
			PlayerData pda = g.nowPlayer;
			if (Game1.vsFlag)
			{
				foreach (PlayerData pd in g.pd)
				{
					if (this == pd.core)
					{
						pda = pd;
					}
				}
			}
			foreach (ClassParts p in this.list)
			{
				if (p.type == Type.Bullet && p.bulletType == Type.Shield && p.visible)
				{
					if (this.body != null)
					{
						this.body.Sound("chari14_a");
					}
					_f = true;
					return _f;
				}
			}
			// damage is negative for harm: −30 lowers life by 30 and adds 30 to stackDamege.
			this.life += damage;
			this.hitFlash = true;
			this.stackDamege -= damage;
			// maxStackDamege totals the current run of hits; a hit after damegeCount has expired
			// starts a new total.
			if (this.damegeCount <= 0)
			{
				this.maxStackDamege = 0;
			}
			this.damegeCount = 50;
			this.maxStackDamege += -damage;
			// Outside vs mode, Amy.Red cores stagger once stacked damage passes 200.
			if (this.stackDamege > 200 && this.amy == Amy.Red && !Game1.vsFlag)
			{
				this.AttackAction(Attack.Hit);
				this.stackDamege = 0;
			}
			if (this.life <= 0)
			{
				if (this.g.space == this || Game1.vsFlag)
				{
					if (pda.vibrationCount < 0)
					{
						GamePad.SetVibration(pda.controllingPlayer, 1.0f, 1.0f);
					}
					pda.vibrationCount = 70;
					if (!Game1.vsFlag)
					{
						this.g.centerMessageCount = 150;
						this.g.centerMessage = 1;
					}
				}
				this.g.message = "DESTRUCTION " + this.name;
				if (this.amy != Amy.Red && !Game1.vsFlag)
				{
					this.g.SetStress(Game1.CenterMessageX, Game1.CenterMessageY);
				}
				this.SetDestruction();
				this.life = 0;
				// Kill by g.space: the combo restarts if the previous window has expired,
				// otherwise it grows, and a new 100-tick window opens.
				if (attackCore == this.g.space)
				{
					if (this.g.comboCount < 0)
					{
						this.g.combo = 0;
					}
					this.g.comboCount = 100;
					this.g.combo++;
					if (this.g.combo > 1)
					{
						this.g.SetStress(640, 96);
					}
				}
			}
			else if (this.g.space == this || Game1.vsFlag)
			{
				if (pda.vibrationCount < 0)
				{
					GamePad.SetVibration(pda.controllingPlayer, 1.0f, 1.0f);
				}
				pda.vibrationCount = 10;
				//ダメージを受けたときにステータスの数値が50や20の時に喋る
				if (this.life < this.maxLife / 2.0f && (this.life - damage) > this.maxLife / 2.0f)
				{
					// life − damage is the life before the hit, so the voice plays only when the
					// hit crosses the half mark. With maxLife 800, a −40 hit from 420 to 380
					// crosses 400.
					this.g.SoundVoice("v_50pasent");
				}
				// Same crossing test at 20% of maxLife: with 800, a hit from 170 to 150 crosses
				// 160.
				if (this.life < this.maxLife * 0.2f && (this.life - damage) > this.maxLife * 0.2f)
				{
					this.g.SoundVoice("v_80pasent");
				}
			}
			// hitCount is set to 20 after any applied hit, fatal or not.
			this.hitCount = 20;
			return _f;
        }

        /// <summary>
        /// ゲームの描画処理
        /// </summary>
        /// <param name="projectionMatrix"></param>
        /// <param name="viewMatrix"></param>
        /// <param name="dt"></param>
		public void Draw(Matrix projectionMatrix, Matrix viewMatrix, DrawType dt)
		{
			// Removed cores draw nothing; Update has already stopped moving them.
			if (this.remove)
			{
				return;
			}
			foreach (ClassParts p in this.list)
			{
				//デバッグモード時に当たり判定描画
				if (this.g.debugFlag && dt == DrawType.Alpha)
				{
					// In debug mode, hit areas are drawn in the Alpha pass before each part
					// itself.
					p.DrawHitAria(projectionMatrix,viewMatrix);
				}
				p.Draw(projectionMatrix, viewMatrix, dt);
			}
        }

		public void DrawShadow(Matrix projectionMatrix, Matrix viewMatrix)
		{
			if (this.remove)
			{
				return;
			}
			foreach (ClassParts p in this.list)
			{
				p.DrawShadow(projectionMatrix, viewMatrix);
			}
        }

		public void GetDisp(Matrix projectionMatrix, Matrix viewMatrix)
		{
			// Screen position of the core, from ClassTool.GetDisp with the current matrices.
			this.disp = ClassTool.GetDisp(this.position, projectionMatrix, viewMatrix);
		}
	}
}
