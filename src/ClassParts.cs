/*
 * Models one scene object: a model part, a bullet, a visual effect or an enemy spawner. Its
 * per-frame behaviour is the multicast delegate `action`, which SetAction builds from the bit
 * flags in actionFlag, or which callers assign directly to one of the public behaviour methods.
 * Update runs that delegate, then refreshes the hit volume and stores oldPosition, so behaviours
 * read last frame's position there. Fire clones a bullet template from the owning core's list and
 * sets it up for its Bullet kind. Shot then moves it each frame in small sub-steps, using CheckHit
 * and SetExpl to damage, reflect or explode. Clone takes instances from g.dedStock when any are
 * there, and LostParts puts them back, so objects are reused.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Xclna.Xna.Animation;
namespace XNAseries2 {
	/// <summary>
	/// Nearly all state is public and written directly by behaviour methods and by callers, so a
	/// field's meaning depends on which behaviour is installed in action.
	/// </summary>
	public class ClassParts {
		/// <summary>
		/// Single-precision pi; every angle in this class is in radians, and the rotX/rotY/rotZ
		/// setters wrap by 2*pi.
		/// </summary>
		private const float pi = 3.1415927f;
		/// <summary>
		/// Used as an offset in Fit, Tail and PositionFit (rotated, then added to bone or core
		/// position) and by Common as a fixed length. For shots, Fire sets it to a 0.06-long
		/// direction toward the target, and Shot uses it as knockback direction and as an aim
		/// offset for lasers.
		/// </summary>
		public Vector3 addPosition = Vector3.Zero;
		public Vector3 position = Vector3.Zero;
		/// <summary>
		/// Update copies position here after the behaviours have run, so during a behaviour it
		/// holds last frame's position; hit arrows and body-hit pushes take their direction from
		/// position minus oldPosition.
		/// </summary>
		public Vector3 oldPosition = Vector3.Zero;
		/// <summary>
		/// Fit and Tail add this into joint each frame and then divide it by 10, so a push fades to
		/// a tenth of its value per frame.
		/// </summary>
		public Vector3 power = Vector3.Zero;
		/// <summary>
		/// Angles fed into a Y, then X, then Z axis-angle rotation by Shield, Primary, Doomsday,
		/// Nikukyuu, Secondary and Sankaku; Clone zeroes it.
		/// </summary>
		public Vector3 rotationPower = Vector3.Zero;
		/// <summary>
		/// Per-frame velocity: Phenomenon adds it to position, applies gravity and damping, and
		/// CheckHit reverses and damps it on a bounce. AddPower overwrites it.
		/// </summary>
		public Vector3 addPower = Vector3.Zero;
		/// <summary>
		/// Euler angles read back through rotX, rotY and rotZ. Shot builds the flight rotation from
		/// it as X, then Y, then Z rotations, so changing joint steers a shot.
		/// </summary>
		public Vector3 joint = Vector3.Zero;
		/// <summary>
		/// Half extents of the box hit volume; CheckHit and Update multiply them by size to get the
		/// box around position.
		/// </summary>
		public Vector3 boxSize = Vector3.Zero;
		public Quaternion rotation = Quaternion.Identity;
		public Quaternion shadowRotation = Quaternion.Identity;
		public BoundingBox box;
		public Game1 g;
		public DrawType drawType;
		/// <summary>
		/// Written only by DrawShadow, as the distance to g.space.position; shadows are skipped
		/// beyond 2.0.
		/// </summary>
		public float range;
		/// <summary>
		/// Type values are tested as bit sets: CheckHit accepts an object only when all bits of its
		/// type are inside the requested mask.
		/// </summary>
		public Type type;
		public Type bulletType;
		/// <summary>
		/// Divisor for damping addPower near the ground in Phenomenon: the default 10 removes a
		/// tenth of the velocity per frame, and 0 switches to the 1/50 damping.
		/// </summary>
		public float refPower;
		public Bullet bullet;
		public string name;
		/// <summary>
		/// Passed straight to SetDamage. The code only ever stores negative values here (for
		/// example Primary, Tame and Beem), and a Wall subtracts it from life, so a hit raises a
		/// wall's life.
		/// </summary>
		public int damege;
		public bool delFlag;
		public bool visible;
		/// <summary>
		/// Set after a shot's first damaging hit. Together with oneHit it lets Sword, the only kind
		/// that sets oneHit, call SetDamage only once per swing.
		/// </summary>
		public bool oneHitFlag;
		/// <summary>
		/// Gates hit-volume refresh in Update and whether CheckHit can return this object. For a
		/// shot, true also adds Type.Bullet to the types that shot searches for.
		/// </summary>
		public bool hitFlag;
		public bool shadowFlag;
		public bool fogFlag;
		public float size;
		public float sizeZ;
		public float sizeX;
		public float sizeY;
		public float alpha;
		public float speed;
		/// <summary>
		/// Tame holds every Secondary part of its core at 12 while charging.
		/// </summary>
		public int reload;
		public bool remove;
		public bool oneHit;
		public int no;
		public int param;
		/// <summary>
		/// Draw increments this on every call, and its parity drives blinking. Effect removes the
		/// object once it is at least 1, which means after its first draw.
		/// </summary>
		public int blinkCount;
		public int useStamina;
		/// <summary>
		/// Body-hit cooldown: set to 250 after contact damage and decremented each BodyHit call;
		/// damage applies only while it is negative.
		/// </summary>
		private int bodyHitCount;
		public int count;
		public int lighting;
		/// <summary>
		/// Lifetime in frames for shots: Shot removes the shot once shotCount exceeds it. Fire sets
		/// 300 unless the kind overrides it.
		/// </summary>
		private int lostCount;
		/// <summary>
		/// Frames since Fire, incremented at the end of Shot. Laser and HiLaser pin it to 0 while
		/// held in phase 0, so their lifetime does not run down then.
		/// </summary>
		private int shotCount;
		/// <summary>
		/// Frame counter for effect behaviours. Primary and Doomsday shots carry it into their
		/// explosion, where it becomes the counter's starting point.
		/// </summary>
		public int explCount;
		public int life;
		/// <summary>
		/// Phase number for Laser and HiLaser shots; Shot runs different steering in phases 0, 1, 2
		/// and 3.
		/// </summary>
		public int laserStatus;
		public bool blink;
		/// <summary>
		/// Spin angle for Kaiten, growing by 0.5 per frame with no wrapping.
		/// </summary>
		private float rZ;
		public Model model;
		public delegateAction action;
		public BoundingSphere bs;
		public ClassCore core;
		/// <summary>
		/// Homing target. Fire assigns it before the per-kind switch, so kinds that null the local
		/// lockon still home on it in Shot.
		/// </summary>
		public ClassCore lockonCore;
		/// <summary>
		/// Counts up to a cap of 10 in the homing and laser kinds; Laser and HiLaser compare it
		/// while waiting in phase 0.
		/// </summary>
		public int lockonTime;
		/// <summary>
		/// While above 0, Shot skips CheckHit; a reflected shot gets 20 so it cannot hit the shield
		/// it just left. Shot decrements it every frame.
		/// </summary>
		public int freeTime;
		/// <summary>
		/// Parent part followed by Fit, Tail and Common. AddPower also hands a stronger push on to
		/// it.
		/// </summary>
		public ClassParts bone;
		public Action actionFlag;
		public HitBox hb;
		/// <summary>
		/// When this bullet meets another non-shield bullet, a hitLost shot removes itself; a
		/// hitLost target is exploded and removed.
		/// </summary>
		public bool hitLost;
		public Attack attack;
		/// <summary>
		/// LostParts returns the object to g.dedStock only when this is set; Clear sets it to true.
		/// </summary>
		public bool dedStockFlag;
		/// <summary>
		/// -1 makes Fit use the addPosition offset; SetAnmFit sets it to an animator bone index so
		/// Fit tracks that bone instead.
		/// </summary>
		private int anmIndex;
		public AudioEmitter emitter;
		/// <summary>
		/// Last cue started by Sound. SoundResume restarts a cue only when this is held and
		/// stopped, and Tv starts its music only while this is null.
		/// </summary>
		public Cue engineSound;
		public ModelAnimator animator;
		/// <summary>
		/// Spawns one shot. It scans core.list for the first part of type Bullet whose bullet
		/// equals bullettype, clones it, aims it at t, applies speed, lifetime, size and sound for
		/// the kind, and appends it to core.list. If no template matches, nothing happens. If
		/// lockon is still non-null after the switch, FCS computes a leading aim from the shot
		/// speed and turnLimit; several kinds null it to fire straight at their chosen t.
		/// </summary>
		public void Fire(Vector3 t, Quaternion r, Bullet bullettype, ClassCore lockon) {
			float turnLimit;
			ClassParts muzzleEffect;
			int l, m, n;
			// The break after core.list.AddLast leaves this loop as soon as the list has changed,
			// and it also limits each call to one shot.
			foreach(ClassParts obj in core.list) {
				if(obj.type == Type.Bullet && obj.bullet == bullettype) {
					ClassParts shot=obj.Clone();
					shot.actionFlag=Action.Shot;
					// Unit direction from the muzzle to t, scaled to 0.06: a target 2 units along
					// +X gives (0.06, 0, 0). Nikukyuu, Tatikoma and Primary shrink it further
					// later.
					shot.addPosition=t-position;
					shot.addPosition.Normalize();
					shot.addPosition*=0.06f;
					shot.hitFlag=true;
					shot.lockonCore=lockon;
					// Each axis gets Rnd(1.0f) minus 0.5 as spin; Clone zeroed rotationPower, so
					// these are the only values it holds.
					shot.rotationPower.X=ClassTool.Rnd(1.0f)-0.5f;
					shot.rotationPower.Y=ClassTool.Rnd(1.0f)-0.5f;
					shot.rotationPower.Z=ClassTool.Rnd(1.0f)-0.5f;
					shot.speed=0.02f;
					shot.visible=true;
					shot.core=core;
					shot.oneHitFlag=false;
					shot.oneHit=false;
					// Provisional aim toward t. It is overwritten after the switch, but the
					// Balkan, Needle, Spread, Saikoro and default muzzle effects copy it first.
					shot.joint=ClassTool.LookAt(position, t);
					shot.position=position;
					shot.oldPosition=position;
					shot.lostCount=300;
					// 22.5 degrees is about 0.393 rad, the turn limit passed to FCS; only Beem
					// lowers it, to 0.01.
					turnLimit=22.5f/180.0f*pi;
					switch(bullettype) {
						// Shield stays centred on its owner (Shot pins it there) and gets a sphere
						// radius from the owner body. For example, a body radius of 0.05 gives
						// size 0.05*4/2+0.001 = 0.101 and a hit radius of 0.1212. Setting t to
						// position and nulling lockon makes the final LookAt a zero-length aim.
						case Bullet.Shield:
							shot.speed=0.0f;
							shot.bs.Radius=core.body.bs.Radius*4.0f/2.0f+0.001f;
							shot.size=shot.bs.Radius;
							shot.bs.Radius=shot.size*1.2f;
							shot.Sound("Beep003@16St");
							shot.joint=Vector3.Zero;
							lockon=null;
							t=position;
							break;
						// Sword aims at a point 5.6 ahead of the owner body and lives 20 frames.
						// Its rotZ starts at body heading minus pi, and Shot then sweeps it
						// through the swing.
						case Bullet.Sword:
							lockon=null;
							t=position;
							g.UpdatePosition(ref t, core.body.rotation, 5.6f);
							shot.speed=0.6f;
							shot.Sound("tm2_slash003");
							shot.lostCount=20;
							shot.rotZ=core.body.rotZ-pi;
							shot.rotX=0.0f;
							shot.rotY=0.0f;
							shot.oneHit=true;
							break;
						// Balkan's speed of 30.1 is cut into sub-steps in Shot, which caps each
						// step at 0.02 (or the radius) and stops after 450 steps. One frame
						// therefore covers at most about 9 units at a 0.02 step, and Shot removes
						// the Balkan after that single frame.
						case Bullet.Balkan:
							// The muzzle flash is a partsCros clone that follows this part through
							// bone and is added to g.objList, while the shot itself goes to
							// core.list.
							muzzleEffect=core.g.classMake.partsCros.Clone();
							muzzleEffect.position=position;
							muzzleEffect.hitFlag=false;
							muzzleEffect.size=0.02f;
							muzzleEffect.SetAction();
							muzzleEffect.joint=shot.joint;
							muzzleEffect.bone=this;
							muzzleEffect.rotation=r;
							muzzleEffect.g=g;
							g.objList.AddLast(muzzleEffect);
							shot.speed=30.1f;
							shot.Sound("poire");
							break;
						// Needle starts at speed 0.1 plus Rnd(0.05f), 0.04 slower for White
						// owners, lives 50 frames, and begins a random distance of up to
						// Rnd(0.02f) ahead along r. Its muzzle effect is added to core.list
						// instead of g.objList.
						case Bullet.Needle:
							muzzleEffect=core.g.classMake.partsCros.Clone();
							muzzleEffect.position=position;
							muzzleEffect.hitFlag=false;
							muzzleEffect.size=0.02f;
							muzzleEffect.SetAction();
							muzzleEffect.joint=shot.joint;
							muzzleEffect.bone=this;
							muzzleEffect.rotation=r;
							muzzleEffect.rotation=core.body.rotation;
							core.list.AddLast(muzzleEffect);
							shot.lostCount=50;
							shot.speed=0.1f+ClassTool.Rnd(0.05f);
							if(core.amy==Amy.White) shot.speed-=0.04f;
							shot.Sound("poire");
							g.UpdatePosition(ref shot.position, r, ClassTool.Rnd(0.02f));
							break;
						// Spread fires at a jittered point 5.6 ahead along r, each axis offset by
						// Rnd(0.8f)-0.4f, with a random speed of 0.02 plus Rnd(0.09f) and no
						// lockon.
						case Bullet.Spread:
							muzzleEffect=core.g.classMake.partsCros.Clone();
							muzzleEffect.position=position;
							muzzleEffect.hitFlag=false;
							muzzleEffect.size=0.02f;
							muzzleEffect.SetAction();
							muzzleEffect.joint=shot.joint;
							muzzleEffect.bone=this;
							muzzleEffect.rotation=r;
							muzzleEffect.rotation=core.body.rotation;
							core.list.AddLast(muzzleEffect);
							lockon=null;
							shot.rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), ClassTool.Rnd(pi))*Matrix.CreateFromAxisAngle(new Vector3(1.0f, 0.0f, 0.0f), ClassTool.Rnd(pi))*Matrix.CreateFromAxisAngle(new Vector3(0.0f, 0.0f, 1.0f), ClassTool.Rnd(pi)));
							shot.size=0.012f;
							shot.lostCount=40;
							shot.speed=0.02f+ClassTool.Rnd(0.09f);
							shot.Sound("poire");
							t=position;
							g.UpdatePosition(ref t, r, 5.6f);
							t+=new Vector3(ClassTool.Rnd(0.8f)-0.4f, ClassTool.Rnd(0.8f)-0.4f, ClassTool.Rnd(0.8f)-0.4f);
							break;
						// Tame starts motionless with a very long lifetime. While charging, Shot
						// grows it and stores damage, and Shot also sets the frame it is released.
						case Bullet.Tame:
							shot.size=0.012f;
							shot.lostCount=2390;
							shot.speed=0.0f;
							break;
						// Flash floats toward a point 1 unit above the muzzle; Shot stops it after
						// 20 frames and turns it into a lure.
						case Bullet.Flash:
							lockon=null;
							t=position+new Vector3(0.0f, 0.0f, 1.0f);
							shot.speed=0.002f;
							shot.Sound("se0001");
							shot.lostCount=550;
							break;
						// Bom aims at a point 0.6 ahead of the body, jittered in X and Y and
						// raised 0.2 in Z.
						case Bullet.Bom:
							t=position;
							g.UpdatePosition(ref t,core.body.rotation, 0.6f);
							t+=new Vector3(ClassTool.Rnd(0.4f)-0.2f, ClassTool.Rnd(0.4f)-0.2f, 0.2f);
							shot.speed=0.04f;
							shot.Sound("FlashE@32");
							break;
						case Bullet.BigShot:
							shot.lostCount=120;
							shot.Sound("cursor25");
							shot.speed=0.06f;
							break;
						case Bullet.Dengeki:
							shot.blink=true;
							shot.lostCount=100;
							shot.speed=0.02f;
							lockon=null;
							break;
						case Bullet.BossShot:
						case Bullet.BossShot2:
							shot.lostCount=120;
							shot.speed=0.02f;
							break;
						// Unlike the other muzzle effects, this one is given the Effect behaviour
						// directly, so it is removed after its first draw.
						case Bullet.Saikoro:
							muzzleEffect=core.g.classMake.partsHitEf.Clone();
							muzzleEffect.position=position;
							muzzleEffect.action=new delegateAction(muzzleEffect.Effect);
							muzzleEffect.joint=shot.joint;
							muzzleEffect.g=g;
							muzzleEffect.bone=this;
							muzzleEffect.rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), ClassTool.Rnd(pi))*Matrix.CreateFromAxisAngle(new Vector3(1.0f, 0.0f, 0.0f), ClassTool.Rnd(pi))*Matrix.CreateFromAxisAngle(new Vector3(0.0f, 0.0f, 1.0f), ClassTool.Rnd(pi)));
							g.objList.AddLast(muzzleEffect);
							shot.speed=0.02f;
							shot.Sound("poire");
							shot.lostCount=100;
							break;
						// Cue pitch scales with core.laserCount: a count of 3 gives 3*4/12 = 1.0
						// here, while HiLaser divides by 20 and would give 0.6.
						case Bullet.Laser:
							shot.rotX=0.0f;
							shot.rotZ=0.0f;
							shot.Sound("tm2_sonic000", ((float)core.laserCount)*4.0f/12.0f);
							break;
						case Bullet.HiLaser:
							shot.rotZ=ClassTool.Rnd(pi);
							shot.Sound("tm2_sonic000", ((float)core.laserCount)*4.0f/20.0f);
							break;
						// Taihou starts 0.03 ahead along r and raises g.nowPlayer.lockonWarning to
						// 57.
						case Bullet.Taihou:
							shot.speed=0.06f;
							shot.Sound("gun11");
							shot.lostCount=180;
							g.UpdatePosition(ref shot.position, r, 0.03f);
							if(core.amy==Amy.White) shot.speed-=0.01f;
							g.nowPlayer.lockonWarning=57;
							break;
						case Bullet.Awp:
							shot.speed=0.08f;
							shot.Sound("Beep002@16St");
							shot.lostCount=80;
							g.UpdatePosition(ref shot.position, r, 0.03f);
							if(core.amy==Amy.White) shot.speed-=0.02f;
							break;
						// Beem is anchored on its owner by Shot and aims 1 unit ahead of the body.
						// Its lifetime, drawn size and radius all scale with core.megaCount: a
						// count of 10 gives lostCount 130, size 35 and radius 0.04*10*0.08 =
						// 0.032. hitFlag is cleared so other shots never find it, and Blue owners
						// get damege -10 and speed 17.
						case Bullet.Beem:
							t=position;
							g.UpdatePosition(ref t,core.body.rotation, 1.0f);
							turnLimit=0.01f;
							shot.speed=7.0f;
							if(core.amy==Amy.Blue) {
								shot.damege=-10;
								shot.speed=17.0f;
							}
							shot.lostCount=core.megaCount*12+10;
							shot.size=3.0f*core.megaCount+5.0f;
							shot.bs.Radius=0.04f*core.megaCount*0.08f;
							shot.hitFlag=false;
							shot.alpha=1.0f;
							break;
						// Any kind not listed gets a randomly rotated hit-effect muzzle, speed
						// 0.06 (0.04 for White owners) and an 80-frame lifetime.
						default:
							muzzleEffect=core.g.classMake.partsHitEf.Clone();
							muzzleEffect.position=position;
							muzzleEffect.SetAction();
							muzzleEffect.joint=shot.joint;
							muzzleEffect.bone=this;
							muzzleEffect.g=g;
							muzzleEffect.rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), ClassTool.Rnd(pi))*Matrix.CreateFromAxisAngle(new Vector3(1.0f, 0.0f, 0.0f), ClassTool.Rnd(pi))*Matrix.CreateFromAxisAngle(new Vector3(0.0f, 0.0f, 1.0f), ClassTool.Rnd(pi)));
							g.objList.AddLast(muzzleEffect);
							shot.speed=0.06f;
							if(core.amy==Amy.White) shot.speed-=0.02f;
							shot.Sound("shoot08");
							shot.lostCount=80;
							break;
						// Tadantou is an invisible, motionless carrier; Shot makes it fire
						// MiniHoming missiles at the stored lockonCore.
						case Bullet.Tadantou:
							shot.speed=0.0f;
							shot.visible=false;
							break;
						// Nulling the local lockon only makes the launch a straight LookAt toward
						// a point just above the muzzle. shot.lockonCore was already set, so Shot
						// still steers onto the target. The player is warned when the target is
						// g.space or in versus mode.
						case Bullet.MiniHoming:
							t=position+new Vector3(ClassTool.Rnd(0.1f), ClassTool.Rnd(0.1f), 0.5f);
							lockon=null;
							shot.rotY=core.body.rotZ+ClassTool.Rnd(2.0f*pi);
							shot.speed=0.01f;
							shot.blink=true;
							shot.Sound("SfA1@11");
							for(l=0; l<3; l++) {
								core.g.smokePlumeParticles.AddParticle(position, Vector3.Zero);
							}
							// The same warning test appears in the three homing kinds, so all of
							// them warn the player for 60 frames.
							if((shot.lockonCore==g.space)||Game1.vsFlag) g.nowPlayer.lockonWarning=60;
							break;
						case Bullet.HiSpeedHoming:
							shot.lostCount=240;
							t=position+new Vector3(ClassTool.Rnd(0.1f)-0.05f, ClassTool.Rnd(0.1f)-0.05f, 0.1f);
							lockon=null;
							shot.rotY=core.body.rotZ+pi/2.0f+ClassTool.Rnd(0.1f);
							shot.rotX=pi;
							shot.speed=0.004f;
							shot.blink=true;
							shot.Sound("SfA1@11");
							for(m=0; m<3; m++) {
								core.g.smokePlumeParticles.AddParticle(position, Vector3.Zero);
							}
							if((shot.lockonCore==g.space)||Game1.vsFlag) g.nowPlayer.lockonWarning=60;
							break;
						case Bullet.Homing:
							shot.lostCount=140;
							t=position+new Vector3(ClassTool.Rnd(0.1f)-0.05f, ClassTool.Rnd(0.1f)-0.05f, 0.1f);
							lockon=null;
							shot.rotY=core.body.rotZ+pi/2.0f+ClassTool.Rnd(0.1f);
							shot.rotX=pi;
							shot.speed=0.004f;
							shot.blink=true;
							shot.Sound("SfA1@11");
							for(n=0; n<3; n++) {
								core.g.smokePlumeParticles.AddParticle(position, Vector3.Zero);
							}
							if((shot.lockonCore==g.space)||Game1.vsFlag) g.nowPlayer.lockonWarning=60;
							break;
						// Ray leaves toward a randomly offset nearby point and turns toward
						// lockonCore later in Shot.
						case Bullet.Ray:
							t=position+new Vector3(ClassTool.Rnd(0.1f)-0.5f, ClassTool.Rnd(0.1f)-0.5f, ClassTool.Rnd(0.1f)-0.5f);
							lockon=null;
							shot.rotZ=core.body.rotZ+pi/2.0f;
							shot.speed=0.004f;
							shot.Sound("shoot08");
							break;
						// Nikukyuu keeps a tiny drift (addPosition shrunk to about 0.0012, plus
						// 0.005 upward) and stays put until Shot gives it speed after 40 frames.
						case Bullet.Nikukyuu:
							shot.Sound("gun06");
							shot.addPosition*=0.02f;
							shot.addPosition.Z+=0.005f;
							shot.speed=0.0f;
							break;
						case Bullet.Tatikoma:
							shot.Sound("bom35");
							shot.addPosition*=0.02f;
							shot.size=0.006f;
							shot.explCount=20;
							shot.lostCount=200;
							shot.speed=0.02f;
							lockon=null;
							t=position;
							g.UpdatePosition(ref t, r, 1.6f);
							t+=new Vector3(ClassTool.Rnd(0.8f)-0.4f, ClassTool.Rnd(0.8f)-0.4f, ClassTool.Rnd(0.8f)-0.4f);
							break;
						// Size, damage and explosion start all scale with core.megaCount out of
						// 20. At 20 this gives size 0.06, damege -600 and explCount 0; at 10 it
						// gives 0.03, -300 and 20, so the Expl2 explosion that inherits explCount
						// ends sooner.
						case Bullet.Primary:
							shot.Sound("gun06");
							shot.addPosition*=0.02f;
							shot.size=0.06f*core.megaCount/20.0f;
							shot.damege=(int)(-600.0f*core.megaCount/20.0f);
							shot.explCount=(20-core.megaCount)*2;
							shot.lostCount=200;
							break;
						// Doomsday rises slowly from a tiny size; Shot grows it, pauses it and
						// later homes it.
						case Bullet.Doomsday:
							lockon=null;
							t=position+new Vector3(0.0f, 0.0f, 1.0f);
							shot.speed=0.002f;
							shot.Sound("gas00");
							shot.size=0.001f;
							shot.explCount=(20-core.megaCount)*2;
							shot.lostCount=800;
							break;
					}
					
					// Without a lockon the shot aims straight at t. With one, FCS leads the target
					// using speed and turnLimit.
					if(lockon==null) {
						// joint is replaced outright here, so the provisional aim from before the
						// switch only matters to the muzzle effects that copied it.
						shot.joint=ClassTool.LookAt(position, t);
					}
					else {
						shot.joint=ClassTool.FCS(core, lockon, shot.speed, turnLimit, position);
					}
					// The initial drawn rotation comes from joint as X, then Y, then Z; Shot
					// rebuilds the same rotation each frame as its flight direction.
					shot.rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationX(shot.rotX)*Matrix.CreateRotationY(shot.rotY)*Matrix.CreateRotationZ(shot.rotZ));
					// actionFlag was set to Action.Shot alone, so this replaces the template's
					// copied delegate with just the Shot behaviour.
					shot.SetAction();
					// A pooled instance from Clone may still hold an old count, and Shot measures
					// lifetime and phases from zero.
					shot.shotCount=0;
					core.list.AddLast(shot);
					break;
				}
			}
		}
		/// <summary>
		/// Runs once per frame for a fired bullet. The first switch updates look, speed, steering
		/// and spawned trails for the kind. The loop then advances the shot along rot in sub-steps
		/// no longer than its hit radius and hit-tests after each one. Local f=false turns off hit
		/// handling. target_homing keeps the shot pinned to its owner and cancels removal. t picks
		/// which types count as targets.
		/// </summary>
		private void Shot() {
			bool f=true, target_homing=false;
			ClassParts obj;
			Type t=Type.ShotHit;
			// Flight direction is taken from joint before the switch, so steering done in the
			// switch shows up in movement on the next frame.
			Quaternion rot=Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationX(rotX)*Matrix.CreateRotationY(rotY)*Matrix.CreateRotationZ(rotZ));
			// Cleared every frame; only a live Sword shot sets it again, so the flag drops as soon
			// as the sword is gone.
			core.swordFlag=false;
			if(hitFlag) t=(Type.ShotHit | Type.Bullet);
			switch(bullet) {
				// Every 5 frames a fading partsShield visual is spawned. lockonCore.shieldFlag is
				// held while the shield lives, and two shields that touch break each other.
				case Bullet.Shield:
					target_homing=true;
					if(shotCount%5==0) {
						obj=g.classMake.partsShield.Clone();
						obj.position=position;
						obj.hitFlag=false;
						obj.size=size-0.01f;
						obj.rotationPower.Y=ClassTool.Rnd(pi);
						obj.rotationPower.X=ClassTool.Rnd(pi);
						obj.SetAction();
						obj.action=new delegateAction(obj.Shield);
						obj.g=g;
						g.objList.AddLast(obj);
					}
					lockonCore.shieldFlag=true;
					f=false;
					position=core.position;
					rotationPower.Z+=0.3f;
					rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), rotationPower.Y)*Matrix.CreateFromAxisAngle(new Vector3(1.0f, 0.0f, 0.0f), rotationPower.X)*Matrix.CreateFromAxisAngle(new Vector3(0.0f, 0.0f, 1.0f), rotationPower.Z));
					int shieldLostCount=50;
					if(core.amy==Amy.White) shieldLostCount=50;
					// After 50 frames alpha falls by 0.01 per frame, so from 1.0 the shield lasts
					// about another 100 frames.
					if(shotCount>shieldLostCount) {
						alpha-=0.01f;
						if(alpha<0.0f) {
							lockonCore.shieldFlag=false;
							// Setting remove alone would be undone, because target_homing resets
							// it at the end of Shot. Pushing shotCount far past lostCount makes
							// the final lifetime check remove the shield.
							shotCount=1000;
							remove=true;
						}
					}
					obj=CheckHit(Type.Bullet, true);
					if(obj!=null && obj.core!=null && obj.bullet==Bullet.Shield) {
						core.ShieldBreak();
						remove=true;
						obj.core.ShieldBreak();
						obj.remove=true;
					}
					break;
				case Bullet.Tatikoma:
					// Every third frame adds fire particles and restarts the cue if it has
					// stopped.
					if(count%3==0) {
						core.g.fireParticles.AddParticle(position, Vector3.Zero);
						SoundResume("bom35");
					}
					break;
				case Bullet.Primary:
					rotationPower.Y+=0.1f;
					rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), rotationPower.Y)*Matrix.CreateFromAxisAngle(new Vector3(1.0f, 0.0f, 0.0f), rotationPower.X)*Matrix.CreateFromAxisAngle(new Vector3(0.0f, 0.0f, 1.0f), rotationPower.Z));
					if(count%3==0) {
						core.g.fireParticles.AddParticle(position, Vector3.Zero);
						SoundResume("gun06");
					}
					break;
				// Doomsday grows by 0.002 per frame for its first 40 frames (from 0.001 to about
				// 0.081, with the radius following). After that it halts and spawns converging
				// wind every 4 frames. After 200 frames it homes on lockonCore at 2.4 degrees,
				// about 0.042 rad, per frame with speed 0.02.
				case Bullet.Doomsday:
					rotationPower.Z+=0.3f;
					rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), rotationPower.Y)*Matrix.CreateFromAxisAngle(new Vector3(1.0f, 0.0f, 0.0f), rotationPower.X)*Matrix.CreateFromAxisAngle(new Vector3(0.0f, 0.0f, 1.0f), rotationPower.Z));
					if(count%3==0) {
						SoundResume("gas00");
					}
					if(shotCount<40) {
						size+=0.002f;
						bs.Radius=size;
					}
					if(shotCount>40 && count%4==0) {
						obj=g.classMake.partsWhiteWind.Clone();
						obj.position=position+ClassTool.VectorPlus(size, size, size);
						obj.core=core;
						obj.g=g;
						obj.size=0.5f;
						obj.hitFlag=false;
						obj.action=new delegateAction(obj.Convergence);
						obj.rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), ClassTool.Rnd(pi))*Matrix.CreateFromAxisAngle(new Vector3(1.0f, 0.0f, 0.0f), ClassTool.Rnd(pi))*Matrix.CreateFromAxisAngle(new Vector3(0.0f, 0.0f, 1.0f), ClassTool.Rnd(pi)));
						g.objList.AddFirst(obj);
						speed=0.0f;
					}
					if(shotCount>200) {
						if(lockonCore!=null && !lockonCore.remove) {
							joint=ClassTool.Homing(joint, position, lockonCore.position, 2.4f/360.0f*2.0f*pi);
						}
						speed=0.02f;
					}
					break;
				// Spins and keeps the hit radius equal to size until frame 40, then moves off at
				// 0.02.
				case Bullet.Nikukyuu:
					rotationPower.X+=0.1f;
					rotationPower.Y+=0.5f;
					rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), rotationPower.Y)*Matrix.CreateFromAxisAngle(new Vector3(1.0f, 0.0f, 0.0f), rotationPower.X)*Matrix.CreateFromAxisAngle(new Vector3(0.0f, 0.0f, 1.0f), rotationPower.Z));
					if(shotCount>40) {
						speed=0.02f;
					}
					else {
						bs.Radius=size;
					}
					break;
				case Bullet.Saikoro:
					rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), ClassTool.Rnd(pi))*Matrix.CreateFromAxisAngle(new Vector3(1.0f, 0.0f, 0.0f), ClassTool.Rnd(pi))*Matrix.CreateFromAxisAngle(new Vector3(0.0f, 0.0f, 1.0f), ClassTool.Rnd(pi)));
					break;
				// Beem reuses position as scratch space. It offsets from the owner to place a
				// BlackPole up to Rnd(4.0f) along a randomly turned body rotation, then 0.05 out
				// for particles, and resets to core.position between uses. Targets are then
				// searched with Type.Core.
				case Bullet.Beem:
					target_homing=true;
					if(shotCount%20==0) {
						Sound("shoot08", ClassTool.Rnd(4.0f));
					}
					rot=core.body.rotation;
					rotation=rot*Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), ClassTool.Rnd(pi)));
					position=core.position;
					g.UpdatePosition(ref position, rotation, ClassTool.Rnd(4.0f));
					obj=g.classMake.partsBlackPole.Clone();
					obj.position=position;
					obj.hitFlag=false;
					obj.rotation=rotation;
					obj.action=new delegateAction(obj.BlackPole);
					obj.g=g;
					g.objList.AddLast(obj);
					position=core.position;
					g.UpdatePosition(ref position, rotation, 0.05f);
					g.gaoParticles.AddParticle(position+new Vector3(ClassTool.Rnd(0.02f)-0.01f, ClassTool.Rnd(0.02f)-0.01f, ClassTool.Rnd(0.02f)-0.01f), Vector3.Zero);
					position=core.position;
					// The fade starts 10 frames before lostCount. At 0.1 per frame, an alpha of
					// 1.0 runs out at about the time the lifetime check removes the beam.
					if(shotCount>(lostCount-10)) {
						alpha-=0.1f;
						if(alpha<0.0f) {
							remove=true;
						}
					}
					t=Type.Core;
					break;
				// The blade starts 0.05 ahead of the owner each frame and sweeps up to its speed
				// of 0.6 along its angle; target_homing returns it to the owner afterwards. Frame
				// 0 turns it by 5*pi/7. Each of the first 16 frames then turns it back by pi/14,
				// sweeping 8*pi/7, about 206 degrees.
				case Bullet.Sword:
					g.UpdatePosition(ref position, core.body.rotation, 0.05f);
					target_homing=true;
					if(shotCount==0) {
						rotZ=rotZ+pi*5.0f/7.0f;
					}
					if(shotCount<16) {
						rotZ=rotZ-pi/14.0f;
					}
					rotation=rot;
					core.swordFlag=true;
					break;

				// Balkan is hitscan. It is flagged for removal at once but still sweeps its full
				// sub-step path this frame, leaving a partsRay visual at a random point up to 20
				// units along.
				case Bullet.Balkan:
					rotation=rot;
					remove=true;
					obj=g.classMake.partsRay.Clone();
					obj.position=position;
					g.UpdatePosition(ref obj.position, rotation, ClassTool.Rnd(20.0f));
					obj.position+=ClassTool.VectorPlus(0.01f, 0.01f, 0.01f);
					obj.hitFlag=false;
					obj.rotation=rotation;
					obj.SetAction();
					obj.g=g;
					g.objList.AddLast(obj);
					freeTime=0;
					break;
				case Bullet.Taihou:
					rotation=rot*Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), ClassTool.Rnd(pi)));
					obj=g.classMake.partsTaihou.Clone();
					obj.position=position;
					obj.hitFlag=false;
					obj.rotation=rotation;
					obj.size=0.06f;
					obj.SetAction();
					obj.g=g;
					g.objList.AddLast(obj);
					break;

				case Bullet.Awp:
					g.gaoParticles.AddParticle(position, Vector3.Zero);
					obj=g.classMake.partsLaser.Clone();
					obj.position=position;
					obj.hitFlag=false;
					obj.rotation=rot;
					obj.size=0.08f;
					obj.SetAction();
					obj.g=g;
					g.objList.AddLast(obj);
					break;
				// Phase 0 holds the laser 0.07 ahead of its owner, spinning, with hits off and
				// shotCount pinned at 0; during its first 10 frames it is removed if lockonCore is
				// not core.k.core. Phase 1 trails segments and moves to phase 3 after 10 frames.
				// Phase 3 steers 60 degrees per frame, toward the target when shotCount/2%20 is
				// above 10 (shotCount 22 gives 11) and toward the target plus a random offset
				// otherwise (shotCount 40 gives 0).
				case Bullet.HiLaser:
					rotation=rot;
					switch(laserStatus) {
						case 0:
							f=false;
							rotZ+=0.1f;
							rotX=0.0f;
							rotY=0.0f;
							shotCount=0;
							addPosition=Vector3.Zero;
							position=core.position;
							g.UpdatePosition(ref position, rot, 0.07f);
							speed=0.0f;
							lockonTime++;
							if(lockonTime>10) {
								lockonTime=10;
							}
							else
							if(lockonCore!=core.k.core) {
								lockonTime=0;
								remove=true;
								joint=ClassTool.LookAt(position, position+new Vector3(0.0f, -1.0f, 0.0f));
							}
							break;
						case 1:
							speed=0.02f;
							addPosition=lockonCore.position-position;
							addPosition.Normalize();
							if(count%2==0) {
								obj=g.classMake.partsLaser.Clone();
								obj.position=position;
								obj.hitFlag=false;
								obj.rotation=rotation;
								obj.action=new delegateAction(obj.Laser);
								obj.g=g;
								g.objList.AddLast(obj);
							}
							if(shotCount>10) {
								addPosition=new Vector3(ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f);
								laserStatus=3;
								speed=0.04f;
								joint=ClassTool.LookAt(position, lockonCore.position);
							}
							break;
						case 3:
							obj=core.g.classMake.partsLaser.Clone();
							obj.position=position;
							obj.hitFlag=false;
							obj.rotation=rotation;
							obj.action=new delegateAction(obj.Laser);
							obj.g=g;
							g.objList.AddLast(obj);
							if(shotCount/2%20>10)
								joint=ClassTool.Homing(joint, position, lockonCore.position, 60.0f/360.0f*2.0f*pi);
							else
								joint=ClassTool.Homing(joint, position, lockonCore.position+addPosition, 60.0f/360.0f*2.0f*pi);
							if(lockonCore.remove) {
								remove=true;
							}
							break;
					}
					break;
				// Phase 1 steers at 6 degrees per frame toward a point 2 units from the owner in
				// the target's direction, then enters phase 2 after 15 frames. Phase 2 steers at
				// 18 degrees toward the owner plus twice a random offset, then enters phase 3
				// after 50 frames. Phase 3 chases the target at 60 degrees while count/2%10 is
				// below 7 (count 0 to 13) and the target plus the offset at 15 degrees for count
				// 14 to 19.
				case Bullet.Laser:
					rotation=rot;
					switch(laserStatus) {
						case 0:
							f=false;
							rotX+=0.01f;
							rotZ+=0.03f;
							shotCount=0;
							addPosition=Vector3.Zero;
							position=core.position;
							g.UpdatePosition(ref position, rot, 0.04f);
							speed=0.0f;
							lockonTime++;
							if(lockonTime>10) {
								lockonTime=10;
							}
							else
							if(lockonCore!=core.k.core) {
								lockonTime=0;
								remove=true;
							}
							break;
						case 1:
							speed=0.02f;
							addPosition=lockonCore.position-position;
							addPosition.Normalize();
							joint=ClassTool.Homing(joint, position, core.position+addPosition*2.0f, 6.0f/360.0f*2.0f*pi);
							if(count%2==0) {
								obj=g.classMake.partsLaser.Clone();
								obj.position=position;
								obj.hitFlag=false;
								obj.rotation=rotation;
								obj.action=new delegateAction(obj.Laser);
								obj.g=g;
								g.objList.AddLast(obj);
							}
							if(shotCount>15) {
								addPosition=new Vector3(ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f);
								laserStatus=2;
								speed=0.04f;
							}
							break;
						case 2:
							obj=g.classMake.partsLaser.Clone();
							obj.position=position;
							obj.hitFlag=false;
							obj.rotation=rotation;
							obj.action=new delegateAction(obj.Laser);
							obj.g=g;
							g.objList.AddLast(obj);
							joint=ClassTool.Homing(joint, position, core.position+addPosition*2.0f, 18.0f/360.0f*2.0f*pi);
							if(lockonCore.remove) {
								remove=true;
							}

							if(shotCount>50) {
								laserStatus=3;
								addPosition=ClassTool.VectorPlus(0.1f, 0.1f, 0.1f);
							}
							break;
						case 3:
							obj=core.g.classMake.partsLaser.Clone();
							obj.position=position;
							obj.hitFlag=false;
							obj.rotation=rotation;
							obj.action=new delegateAction(obj.Laser);
							obj.g=g;
							g.objList.AddLast(obj);
							if(count/2%10<7)
								joint=ClassTool.Homing(joint, position, lockonCore.position, 60.0f/360.0f*2.0f*pi);
							else
								joint=ClassTool.Homing(joint, position, lockonCore.position+addPosition, 15.0f/360.0f*2.0f*pi);
							if(lockonCore.remove) {
								remove=true;
							}
							break;
					}
					break;
				// Flash never deals hits. After 20 frames it stops and draws five particle spokes
				// over half a turn (pi*k/5 for k 0 to 4), whose radius grows from 0 to 0.95 every
				// 20 frames of g.CommonCount. Any White core within 1.0 drops its k.core and heads
				// for the flash.
				case Bullet.Flash:
					f=false;
					if(shotCount>20) {
						rotZ+=0.26f/5.0f;
						rotation=rot;
						speed=0.0f;
						int k;
						for(k=0; k<5; k++) {
							Vector3 pos=position+new Vector3((float)System.Math.Cos(g.CommonCount/10.0f+pi*k/5), -(float)System.Math.Sin(g.CommonCount/10.0f+pi*k/5), 0.0f) * (g.CommonCount%20)/20;
							g.guruParticles.AddParticle(pos, Vector3.Zero);
						}
						foreach(ClassCore cc in g.targetlist) {
							if(cc.amy==Amy.White && ClassTool.PositionLength(position-cc.body.position)<1.0f) {
								cc.k.core=null;
								cc.goPosition=position;
								cc.thinkStatus=ThinkStatus.Meet;
							}
						}
					}
					break;
				case Bullet.Bom:
					rotX+=0.022f;
					break;
				case Bullet.Secondary:
					rotationPower.X+=0.1f;
					rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), rotationPower.Y)*Matrix.CreateFromAxisAngle(new Vector3(1.0f, 0.0f, 0.0f), rotationPower.X)*Matrix.CreateFromAxisAngle(new Vector3(0.0f, 0.0f, 1.0f), rotationPower.Z));
					freeTime=0;
					break;
				// A missile launches on shotCount 0, 5, 10, 15 and 20, five in all, before removal
				// at 21. The Vector3.Zero target is not used, because MiniHoming picks its own
				// launch point.
				case Bullet.Tadantou:
					f=false;
					if(shotCount%5==0) {
						Fire(Vector3.Zero, rotation, Bullet.MiniHoming, lockonCore);
					}
					if(shotCount>20) {
						remove=true;
					}
					break;
				// Homes at 4.5 degrees per frame for its first 300 frames and speeds up to 0.01
				// after frame 40.
				case Bullet.Ray:
					rotation=rot;
					if(count%8==0)
						g.rayParticles.AddParticle(position, Vector3.Zero);
					if(lockonCore!=null && shotCount<300) {
						joint=ClassTool.Homing(joint, position, lockonCore.position, 4.5f/360.0f*2.0f*pi);
					}
					if(shotCount>40) {
						speed=0.01f;
					}
					break;
				// Slow climb with a smoke plume every 15 frames for 40 frames, then speed 0.02
				// with smoke every 5. Until frame 300 it turns 2.4 degrees per frame toward
				// lockonCore, or, if that is null or removed, toward a point 15.6 ahead of its
				// owner.
				case Bullet.MiniHoming:
					rotation=rot*Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), ClassTool.Rnd(pi)));
					lockonTime++;
					if(lockonTime>10) {
						lockonTime=10;
					}
					if(shotCount>40) {
						speed=0.02f;
						if(count%5==0) {
							obj=g.classMake.partsSmoke.Clone();
							obj.position=position;
							obj.hitFlag=false;
							obj.rotation=rotation;
							obj.action=new delegateAction(obj.Smoke);
							obj.g=g;
							g.objList.AddLast(obj);
						}
					}
					else
						if(count%15==0) {
							core.g.smokePlumeParticles.AddParticle(position, Vector3.Zero);
						}
					if(shotCount<300 && lockonCore!=null && !lockonCore.remove) {
						joint=ClassTool.Homing(joint, position, lockonCore.position, 2.4f/360.0f*2.0f*pi);
					}
					else
					if(shotCount<300) {
						Vector3 aimPoint=core.body.position;
						g.UpdatePosition(ref aimPoint, core.body.rotation, 15.6f);
						joint=ClassTool.Homing(joint, position, aimPoint, 2.4f/360.0f*2.0f*pi);
					}
					break;
				// For its first 40 frames the aim is measured from position plus addPosition. From
				// frame 41 to 199 it homes at 4.5 degrees per frame, falling back to a point 35.6
				// ahead of its owner. From frame 200 it flies straight at 0.04.
				case Bullet.HiSpeedHoming:
					rotation=rot*Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), ClassTool.Rnd(pi)));
					lockonTime++;
					if(lockonTime>10) {
						lockonTime=10;
					}
					if(shotCount>40) {
						if(shotCount<200) {
							if(lockonCore!=null && !lockonCore.remove) {
								joint=ClassTool.Homing(joint, position, lockonCore.position, 4.5f/360.0f*2.0f*pi);
							}
							else {
								Vector3 aimPoint=core.body.position;
								g.UpdatePosition(ref aimPoint, core.body.rotation, 35.6f);
								joint=ClassTool.Homing(joint, position, aimPoint, 4.5f/360.0f*2.0f*pi);
							}
						}
						speed=0.04f;
						if(count%3==0) {
							obj=core.g.classMake.partsSmoke.Clone();
							obj.position=position;
							obj.hitFlag=false;
							obj.rotation=rotation;
							obj.action=new delegateAction(obj.Smoke);
							obj.g=g;
							g.objList.AddLast(obj);
						}
					}
					else {
						if(lockonCore!=null) {
							joint=ClassTool.Homing(joint, position+addPosition, lockonCore.position, 4.5f/360.0f*2.0f*pi);
						}
						if(count%8==0) {
							core.g.smokePlumeParticles.AddParticle(position, Vector3.Zero);
						}
					}
					break;
				// Same pattern as MiniHoming, but it turns at 3.6 degrees per frame.
				case Bullet.Homing:
					rotation=rot*Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), ClassTool.Rnd(pi)));
					lockonTime++;
					if(lockonTime>10) {
						lockonTime=10;
					}
					if(shotCount<300) {
						if(lockonCore!=null && !lockonCore.remove) {
							joint=ClassTool.Homing(joint, position, lockonCore.position, 3.6f/360.0f*2.0f*pi);
						}
						else {
							Vector3 aimPoint=core.body.position;
							g.UpdatePosition(ref aimPoint, core.body.rotation, 15.6f);
							joint=ClassTool.Homing(joint, position, aimPoint, 3.6f/360.0f*2.0f*pi);
						}
					}
					if(shotCount>40) {
						if(count%5==0) {
							obj=g.classMake.partsSmoke.Clone();
							obj.position=position;
							obj.hitFlag=false;
							obj.rotation=rotation;
							obj.action=new delegateAction(obj.Smoke);
							obj.g=g;
							g.objList.AddLast(obj);
						}

						speed=0.02f;
					}
					else
						if(count%8==0) {
						g.smokePlumeParticles.AddParticle(position, Vector3.Zero);
					}
					break;
				case Bullet.BigShot:
					if(count%4==0) {
						obj=g.classMake.partsBlackPole.Clone();
						obj.position=position;
						obj.hitFlag=false;
						obj.rotation=rotation;
						obj.action=new delegateAction(obj.BlackPole);
						obj.g=g;
						g.objList.AddLast(obj);
					}
					break;
				// While motionless, the charge snaps to each Secondary part's position, holds that
				// part's reload at 12, and grows 0.001 per frame with damege = -size*2000. After
				// 100 frames from 0.012 that is size 0.112 and damege -224.
				case Bullet.Tame:
					rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), ClassTool.Rnd(pi))*Matrix.CreateFromAxisAngle(new Vector3(1.0f, 0.0f, 0.0f), ClassTool.Rnd(pi))*Matrix.CreateFromAxisAngle(new Vector3(0.0f, 0.0f, 1.0f), ClassTool.Rnd(pi)));
					if(speed==0.0f) {
						if(shotCount%4==0) {
							Sound("hit14_b");
						}
						foreach(ClassParts p in core.list) {
							if(p.type==Type.Secondary) {
								p.reload=12;
								position=p.position;
							}
						}
						size+=0.001f;
						bs.Radius=size;
						damege=(int)(-(size*2000.0f));
					}

					// Released at frame 120, or when this is the player's core and a left count
					// passes 10. It is then aimed at core.k.position at speed 0.04 with 30 frames
					// left to live; the nonzero speed ends the charging branch above.
					if((shotCount==120 || ((g.space==core) && (g.nowPlayer.leftRrCount>10 || g.nowPlayer.leftCount>10)))) {
						lostCount=shotCount+30;
						joint=ClassTool.LookAt(position, core.k.position);
						speed=0.04f;
					}
					break;
				case Bullet.BossShot:
					// BossShot flies on its launch aim and turns once, at frame 40, toward
					// core.k.position.
					if(shotCount==40) {
						joint=ClassTool.LookAt(position, core.k.position);
					}
					break;
				case Bullet.BossShot2:
					break;
				// Dengeki is pinned just above the floor, and every 15 frames its heading changes
				// by a random amount Rnd(pi/10) minus pi/20.
				case Bullet.Dengeki:
					position.Z=0.0001f;
					if(shotCount%15==0) {
						rotZ+=ClassTool.Rnd(pi/10.0f)-pi/20.0f;
					}
					break;
				default:
					freeTime=0;
					rotation=rot;
					break;
			}
			// Step length is capped at the hit radius when that is above 0.02, otherwise at 0.02.
			// Speed 0.06 with radius 0.01 takes three 0.02 steps. A stationary shot takes one
			// zero-length step, so it is still hit-tested every frame.
			float length=speed;
			float spe=speed;
			bool reflect=false;
			if(bs.Radius>0.02f) {
				if(spe>bs.Radius) {
					spe=bs.Radius;
				}
			}
			else
			if(spe>0.02f) {
				spe=0.02f;
			}
			obj=null;
			// At most 450 sub-steps per frame, so very fast shots are cut short instead of looping
			// longer.
			for(int n=0; n<450; n++) {
				g.UpdatePosition(ref position, rot, spe);

				// Debug aid: one translucent sphere marker is added per sub-step for shots owned
				// by g.space.
				if(g.space==core && g.debugFlag) {
					obj=Clone();
					obj.actionFlag=Action.Effect;
					obj.alpha=1.0f;
					obj.hitFlag=false;
					obj.Model=g.classMake.kyumodel;
					obj.size=bs.Radius;
					obj.type=Type.Neck;
					obj.SetAction();
					obj.g=g;
					g.objList.AddLast(obj);
				}
				obj=null;
				if(freeTime<=0)
					obj=CheckHit(t, true);
				if(obj!=null) {
					// With f false, a found object is ignored and the shot keeps stepping.
					if(f==true) {
						// A hit with a core: either a part of an enemy core found by the sphere
						// search, or a box object that has a core.
						if(obj.core!=null) {
							switch(obj.type) {
								case Type.Bullet:
									if(obj.bullet==Bullet.Shield) {
										reflect=true;
									}
									else {
										if(hitLost) {
											remove=true;
										}
										if(obj.hitLost) {
											SetExpl(obj.position, obj.bullet);
											obj.remove=true;
										}
									}
									break;
								// Primary hits deal triple damage. Knockback is -damege/2000+0.02,
								// so damege -300 pushes with 0.17. It only applies when
								// nokezoriCount is negative, and it is then set to 20 so the
								// target is not pushed again for a while.
								case Type.Primary:
									if(obj.core.amy==Amy.Blue)
										g.message="CRITICAL DAMEGE "+damege+" > "+obj.core.name;
									if(core==g.space)
										g.message="CRITICAL HIT"+(damege*3)+" > "+obj.core.name;
									reflect=false;
									// SetDamage's result decides whether the shot is reflected. A
									// Sword that has already hit skips damage, so it stays
									// unreflected.
									if(!oneHit || !oneHitFlag)
										reflect=obj.core.SetDamage(damege*3, core);
									oneHitFlag=true;
									if(obj.core.nokezoriCount<0) {
										obj.AddPower(Vector3.Normalize(addPosition)*(-damege/2000.0f+0.02f));
										obj.core.nokezoriCount=20;
									}
									for(int a=0; a<6; a++) {
										g.projectileTrailParticles3.AddParticle(position, Vector3.Zero);
									}
									break;
								case Type.Wall:
									break;
								// A hit wakes a scanning target: within 8.5 of the shooter it
								// attacks; farther away it travels to the shooter's position.
								// Either way it takes the shooter as its k.core.
								default:
									if(obj.core.amy==Amy.Blue)
										g.message="DAMEGE "+damege+" > "+obj.core.name;
									if(g.space==core) {
										g.message="HIT "+damege+" > "+obj.core.name;
									}
									if(obj.core.thinkStatus==ThinkStatus.Scan) {
										float rangeb=ClassTool.PositionLength(obj.core.position-core.position);
										if(rangeb<8.5f) {
											obj.core.thinkStatus=ThinkStatus.Attack;
										}
										else {
											obj.core.goPosition=core.position;
											obj.core.thinkStatus=ThinkStatus.Meet;
										}
										obj.core.k.core=core;
										obj.core.k.position=core.position;
										obj.core.ChangeArrow(1);
									}
									reflect=false;
									if(!oneHit || !oneHitFlag)
										reflect=obj.core.SetDamage(damege, core);
									oneHitFlag=true;
									for(int s=0; s<2; s++) {
										g.projectileTrailParticles3.AddParticle(position, Vector3.Zero);
									}
									if(obj.core.nokezoriCount<0) {
										obj.AddPower(Vector3.Normalize(addPosition)*(-damege/2300.0f+0.02f));
										obj.core.nokezoriCount=20;
									}
									break;
							}
							// When the player's core is hit, this records the incoming direction
							// from the shot's last move and shows it for 90 frames.
							if(g.space==obj.core) {
								g.damegeRot=ClassTool.GetArrow(position.X, position.Y, oldPosition.X, oldPosition.Y);
								g.damegeCount=90;
							}
							if(!reflect) {
								SetExpl(position, bullet);

								for(int s=0; s<6; s++) {
									g.projectileTrailParticles3.AddParticle(position, Vector3.Zero);
								}
							}
						}
						else {
							switch(obj.type) {
								case Type.Wall:
									// With the negative damege values this class uses, each hit
									// raises a wall's life; for example damege -30 adds 30.
									// BraekWall shatters the wall once life passes 100.
									obj.life-=damege;
									obj.AddPower(Vector3.Normalize(addPosition)*-damege/5000.0f);
									break;
							} 
							if(core==g.space) {
								g.message="MISS";
							}
							SetExpl(position, bullet);
							obj.AddPower(addPosition*0.8f);
						}

						// target_homing shots (Shield, Beem, Sword) are never removed by a hit.
						// Other shots are removed unless reflected.
						if(target_homing==false) {
							if(!reflect) {
								remove=true;
							}
							else {
								// Reflection hands the shot to the shield's owner. A flash is
								// spawned on the shield sphere at the same radius Fire gives a
								// Shield, the shot moves from the old core's list to the front of
								// the new owner's list, and lockonCore becomes the old owner so
								// homing kinds chase the shooter. The heading is mirrored for the
								// player and randomised within a half turn for others. freeTime 20
								// stops an instant re-hit, and speed drops by 0.01.
								ClassParts tame_reflection=g.classMake.partsTame.Clone();
								tame_reflection.actionFlag=Action.None;
								tame_reflection.joint=ClassTool.LookAt(obj.core.body.position, position);
								tame_reflection.rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationX(tame_reflection.rotX)*Matrix.CreateRotationY(tame_reflection.rotY)*Matrix.CreateRotationZ(tame_reflection.rotZ));
								tame_reflection.position=obj.core.body.position;
								g.UpdatePosition(ref tame_reflection.position, tame_reflection.rotation, (obj.core.body.bs.Radius*4.0f/2.0f+0.001f)*1.2f);
								tame_reflection.hitFlag=false;
								tame_reflection.SetAction();
								tame_reflection.action=new delegateAction(tame_reflection.Reflection);
								tame_reflection.g=g;
								g.objList.AddLast(tame_reflection);
								core.list.Remove(this);
								lockonCore=core;
								core=obj.core;
								if(core==g.space) {
									rotZ+=pi;
									rotX=2.0f*pi-rotX;
								}
								else {
									rotZ+=-pi/2.0f+ClassTool.Rnd(pi);
									rotX+=ClassTool.Rnd(pi/2.0f)-pi/2.0f/2.0f;
								}
								core.body.Sound("byoro08");
								core.list.AddFirst(this);
								freeTime=20;
								speed-=0.01f;
								// When a reflected shot's new lockonCore is g.space and its
								// bulletType is Homing, the player is warned. In one out of three
								// cases it also gets a voice line, with a 100-frame cooldown on
								// g.refCount.
								if(lockonCore == g.space && bulletType == Type.Homing) {
									if(g.refCount<0 && ClassTool.Rnd(3)==0) {
										g.refCount=100;
										g.Sound("v_ref");
									}
									g.nowPlayer.lockonWarning=60;
								}
							}
						}

						// Only the first handled hit counts; the sub-step loop stops here even for
						// a reflected shot.
						break;
					}
				}
				length-=spe;
				if(length<=0.0f) break;
			}
			// Pinned kinds return to their owner and cancel any removal set this frame; only the
			// lifetime check below can still remove them.
			if(target_homing) {
				position=core.position;
				remove=false;
			}
			if(shotCount>lostCount) {
				remove=true;
			}
			shotCount+=1;
			freeTime--;
		}
		/// <summary>
		/// Convenience overload with chain depth 0.
		/// </summary>
		public void SetExpl(Vector3 position, Bullet bullet) {
			SetExpl(position, bullet, 0);
		}
		/// <summary>
		/// Spawns the impact or destruction effects for a Bullet kind at the given point, which
		/// shadows the field. param is chain depth: the Destruction, FrameDestruction and
		/// BossDestruction explosions call back in with param+1 and shrink as it grows.
		/// </summary>
		public void SetExpl(Vector3 position, Bullet bullet, int param) {
			ClassParts obj;
			switch(bullet) {
				case Bullet.Needle:
					obj=core.g.classMake.partsExpl.Clone();
					obj.position=position;
					obj.hitFlag=false;
					obj.size=0.01f;
					obj.core=core;
					obj.actionFlag=Action.Effect;
					obj.SetAction();
					obj.g=g;
					core.g.objList.AddLast(obj);
					Sound("power32");
					for(int n=0; n<5; n++) {
						g.projectileTrailParticles.AddParticle(position, Vector3.Zero);
					}
					g.explosionParticles.AddParticle(position, Vector3.Zero);
					break;
				case Bullet.Sword:
					for(int n=0; n<12; n++) {
						g.projectileTrailParticles2.AddParticle(position, Vector3.Zero);
					}
					g.explosionParticles.AddParticle(position, Vector3.Zero);
					g.slowFlag=true;
					break;
				case Bullet.Balkan:
					obj=core.g.classMake.partsExpl.Clone();
					obj.position=position;
					obj.hitFlag=false;
					obj.size=0.008f;
					obj.actionFlag=Action.Effect;
					obj.SetAction();
					obj.g=g;
					core.g.objList.AddLast(obj);
					for(int n=0; n<2; n++) {
						g.projectileTrailParticles.AddParticle(position, Vector3.Zero);
					}

					break;
				case Bullet.Beem:
					for(int n=0; n<5; n++) {
						g.rayParticles.AddParticle(position+ClassTool.VectorPlus(0.1f, 0.1f, 0.1f), Vector3.Zero);
					}
					break;
				// Bom pitch steps 0, 0.5, ... 4.0 and then wraps to 0, because after 4.0 the
				// increment reaches 4.5, which exceeds 4; nine pitches are used in turn.
				case Bullet.Bom:
					obj=g.classMake.partsWhiteWind.Clone();
					obj.position=position;
					obj.core=core;
					obj.g=g;
					obj.size=0.5f;
					obj.hitFlag=false;
					obj.action=new delegateAction(obj.Expl3);
					obj.g=g;
					g.objList.AddLast(obj);
					obj=g.classMake.partsBom.Clone();
					obj.position=position;
					obj.hitFlag=false;
					obj.core=core;
					obj.size=0.08f;
					obj.sizeZ=1.0f;
					obj.g=g;
					obj.action=new delegateAction(obj.Bom);
					obj.Sound("don19", g.pitchCount);
					obj.g=g;
					g.objList.AddLast(obj);
					g.pitchCount+=0.5f;
					if(g.pitchCount>4)
						g.pitchCount=0.0f;
					break;
				// Explosion size falls with depth and grows with this part's radius, capped at 1:
				// radius 0.2 gives 0.2 at param 0 and 0.14 at param 3. FrameExpl on the new object
				// chains further until param 6.
				case Bullet.FrameDestruction:
					if(g==null) {
						return;
					}
					obj=g.classMake.partsExpl.Clone();
					obj.position=position;
					obj.hitFlag=false;
					obj.core=core;
					obj.g=g;
					obj.size=0.1f-((float)param)/50.0f+bs.Radius/2.0f;
					if(obj.size>1.0f) obj.size=1.0f;
					obj.param=param;
					obj.action=new delegateAction(obj.FrameExpl);
					g.objList.AddLast(obj);
					if(param==0) {
						obj.Sound("hiko", g.pitchCount);
						g.pitchCount+=0.5f;
						if(g.pitchCount>4)
							g.pitchCount=0.0f;
					}
					for(int n=0; n<3; n++) {
						g.rayParticles.AddParticle(position+new Vector3(ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f), Vector3.Zero);
					}
					break;
				// Size shrinks by 1/20 per depth, so param 5 gives 0.05. The explosion is credited
				// to g.space, and BossExpl chains it until param 5, adding two shards at each
				// depth below that.
				case Bullet.BossDestruction:
					if(g==null) {
						return;
					}
					obj=g.classMake.partsExpl.Clone();
					obj.position=position;
					obj.hitFlag=false;
					obj.core=g.space;
					obj.g=g;
					obj.size=0.3f-((float)param)/20.0f;
					obj.param=param;
					obj.action=new delegateAction(obj.BossExpl);
					g.objList.AddLast(obj);
					obj=g.classMake.partsWind.Clone();
					obj.position=position;
					obj.size=0.3f;

					obj.hitFlag=false;
					obj.action=new delegateAction(obj.Expl3);
					obj.g=g;
					g.objList.AddLast(obj);
					if(param<5) {
						obj.Sound("hiko");
						for(int n=0; n<2; n++) {
							obj=g.classMake.partsSankaku.Clone();
							obj.position=position;
							obj.hitFlag=false;
							obj.core=core;
							obj.addPower=ClassTool.VectorPlus(0.05f, 0.05f, 0.05f);
							obj.g=g;
							obj.SetAction();
							obj.rotationPower.X=ClassTool.Rnd(100.1f);
							obj.action+=new delegateAction(obj.Sankaku);
							g.objList.AddLast(obj);
						}
					}
					for(int n=0; n<15; n++) {
						g.blackParticles.AddParticle(position, Vector3.Zero);
						g.rayParticles.AddParticle(position+new Vector3(ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f), Vector3.Zero);
					}
					break;
				// Shows the owner's breakModel at this part's size and scatters five shards.
				case Bullet.DestructionBreak:
					obj=g.classMake.partsBreak.Clone();
					obj.position=position;
					obj.hitFlag=false;
					obj.rotation=rotation;
					obj.core=g.space;
					obj.model=core.breakModel;
					obj.g=g;
					obj.size=size;
					obj.drawType=DrawType.Noraml;
					obj.SetAction();
					obj.action=new delegateAction(obj.BreakExpl);
					obj.Sound("hiko", g.pitchCount);
					g.pitchCount+=0.5f;
					if(g.pitchCount>4)
						g.pitchCount=0.0f;
					g.objList.AddLast(obj);
					for(int n=0; n<5; n++) {
						obj=g.classMake.partsSankaku.Clone();
						obj.position=position;
						obj.hitFlag=false;
						obj.core=core;
						obj.addPower=ClassTool.VectorPlus(0.05f, 0.05f, 0.05f);
						obj.g=g;
						obj.SetAction();
						obj.rotationPower.X=ClassTool.Rnd(100.1f);
						obj.action+=new delegateAction(obj.Sankaku);
						g.objList.AddLast(obj);
					}
					break;
				// Destruction2 makes the explosion invisible and uses 25 rounds of particles
				// instead of 6. Only the top of a chain (param 0) plays the sound and, unless the
				// core's dedType is Clear, drops four shards.
				case Bullet.Destruction: case Bullet.Destruction2:
					if(g==null) {
						return;
					}
					obj=g.classMake.partsExpl.Clone();
					obj.position=position;
					obj.hitFlag=false;
					obj.core=g.space;
					obj.g=g;
					obj.size=0.1f-((float)param)/50.0f+bs.Radius/2.0f;
					if(obj.size>1.0f) obj.size=1.0f;
					if(bullet==Bullet.Destruction2) {
						obj.visible=false;
					}
					obj.param=param;
					obj.SetAction();
					g.objList.AddLast(obj);
					if(param==0) {
						obj.Sound("hiko", g.pitchCount);
						g.pitchCount+=0.5f;
						if(g.pitchCount>4)
							g.pitchCount=0.0f;
						if(core.dedType!=DedType.Clear) {
							for(int n=0; n<4; n++) {
								obj=g.classMake.partsSankaku.Clone();
								obj.position=position;
								obj.hitFlag=false;
								obj.core=core;
								obj.addPower=ClassTool.VectorPlus(0.05f, 0.05f, 0.05f);
								obj.g=g;
								obj.SetAction();
								obj.rotationPower.X=ClassTool.Rnd(100.1f);
								obj.action+=new delegateAction(obj.Sankaku);
								g.objList.AddLast(obj);
							}
						}
					}
					if(bullet==Bullet.Destruction) {
						for(int n=0; n<6; n++) {
							g.projectileTrailParticles3.AddParticle(position, Vector3.Zero);
							g.blackParticles.AddParticle(position, Vector3.Zero);
							g.rayParticles.AddParticle(position+new Vector3(ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f), Vector3.Zero);
						}
					}
					if(bullet==Bullet.Destruction2) {
						for(int n=0; n<25; n++) {
							g.blackParticles.AddParticle(position, Vector3.Zero);
							g.rayParticles.AddParticle(position+new Vector3(ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f), Vector3.Zero);
						}
					}
					break;
				case Bullet.Tame:
					for(int n=0; n<5; n++) {
						g.rayParticles.AddParticle(position+ClassTool.VectorPlus(0.1f, 0.1f, 0.1f), Vector3.Zero);
					}
					Sound("tm2_death001");
					break;
				case Bullet.Primary: case Bullet.Nikukyuu: case Bullet.Tatikoma: case Bullet.BigShot:
					obj=g.classMake.partsExpl.Clone();
					obj.position=position;
					obj.hitFlag=false;
					obj.size=size;
					obj.SetAction();
					obj.explCount=explCount;
					obj.action=new delegateAction(obj.Expl2);
					obj.g=g;
					obj.core=core;
					obj.Sound("don20");
					g.objList.AddLast(obj);
					break;
				case Bullet.Doomsday:
					obj=g.classMake.partsExpl.Clone();
					obj.position=position;
					obj.hitFlag=false;
					obj.size=size;
					obj.SetAction();
					obj.explCount=explCount;
					obj.action=new delegateAction(obj.Expl2);
					obj.g=g;
					obj.core=core;
					obj.Sound("don20");
					g.objList.AddLast(obj);
					break;
				// Size depends on damage: damege -40 gives 0.08, -10 gives 0.03 and 0 gives about
				// 0.013.
				case Bullet.Homing:
				case Bullet.MiniHoming:
				case Bullet.HiSpeedHoming:
					obj=g.classMake.partsExpl.Clone();
					obj.position=position;
					obj.hitFlag=false;
					obj.size=0.08f-(40.0f+damege)/600.0f;
					obj.SetAction();
					obj.action=new delegateAction(obj.Expl4);
					obj.g=g;
					obj.core=core;
					obj.Sound("don20");
					g.objList.AddLast(obj);
					break;
				case Bullet.Suka:
					obj=core.g.classMake.partsExpl.Clone();
					obj.position=position;
					obj.actionFlag=Action.Effect;
					obj.hitFlag=false;
					obj.size=0.04f;
					obj.SetAction();
					obj.g=g;
					core.g.objList.AddLast(obj);
					Sound("tramp");
					for(int n=0; n<2; n++) {
						core.g.explosionParticles.AddParticle(position, Vector3.Zero);
					}
					break;
				case Bullet.BossShot:
					break;
				// Every kind not handled above, including any new Bullet value, gets the generic
				// flash and 10 explosion particles.
				default:
					obj=g.classMake.partsFlash.Clone();
					obj.position=position;
					obj.hitFlag=false;
					obj.SetAction();
					obj.g=g;
					obj.Sound("tm2_death001");
					g.objList.AddLast(obj);
					for(int n=0; n<10; n++) {
						g.explosionParticles.AddParticle(position, Vector3.Zero);
					}
					break;
			}
		}
		public virtual ClassParts Clone() {
			return Clone(false);
		}
		/// <summary>
		/// Copies an object's configuration into a pooled or new ClassParts; flag also copies name.
		/// g is taken from core when missing so pooling works. Counters, rotationPower, addPower
		/// and joint are reset. Fields not assigned here, such as lockonCore, shotCount, lostCount,
		/// life or oldPosition, keep a pooled instance's earlier values or a new instance's Clear
		/// defaults, so callers like Fire set the ones they rely on.
		/// </summary>
		public virtual ClassParts Clone(bool flag) {
			if(g == null && core != null) {
				g=core.g;
			}
			ClassParts parts;
			if(g!=null && g.dedStock.Count>0) {
				parts=g.dedStock.First.Value;
				g.dedStock.Remove(parts);
			}
			else {
				// A new instance gets the source's hit-box shape through Clear. A pooled one is
				// brought into line by copying hb, bs and box below.
				parts=new ClassParts(hb);
			}
			parts.emitter=null;
			parts.animator=null;
			parts.engineSound=null;
			parts.remove=false;
			parts.action=action;
			parts.position=position;
			parts.rotation=rotation;
			parts.size=size;
			parts.g=g;
			parts.sizeZ=sizeZ;
			parts.sizeX=sizeX;
			parts.sizeY=sizeY;
			// The Model setter derives a sphere from the meshes, but bs is copied from the source
			// right after, so the clone keeps the source's sphere.
			parts.Model=model;
			parts.bs=bs;
			parts.reload=reload;
			parts.dedStockFlag=dedStockFlag;
			parts.speed=speed;
			parts.no=no;
			if(flag) parts.name=name;
			parts.laserStatus=laserStatus;
			parts.type=type;
			parts.hitLost=hitLost;
			parts.core=core;
			parts.useStamina=useStamina;
			parts.damege=damege;
			parts.delFlag=true;
			parts.lighting=lighting;
			parts.actionFlag=actionFlag;
			parts.shadowFlag=shadowFlag;
			parts.box=box;
			parts.blink=blink;
			parts.boxSize=boxSize;
			parts.bullet=bullet;
			parts.addPosition=addPosition;
			parts.hitFlag=hitFlag;
			parts.refPower=refPower;
			parts.bone=bone;
			parts.drawType=drawType;
			parts.hb=hb;
			parts.blinkCount=0;
			parts.count=0;
			parts.rotationPower.X=0.0f;
			parts.rotationPower.Y=0.0f;
			parts.rotationPower.Z=0.0f;
			parts.addPower.X=0.0f;
			parts.addPower.Y=0.0f;
			parts.addPower.Z=0.0f;
			parts.fogFlag=fogFlag;
			parts.alpha=alpha;
			parts.param=param;
			parts.visible=visible;
			parts.bulletType=bulletType;
			parts.explCount=explCount;
			parts.joint=Vector3.Zero;
			return parts;
		}
		public void Reset() {
			visible=true;
			addPower=Vector3.Zero;
			engineSound=null;
			joint=Vector3.Zero;
			lockonTime=0;
		}
		~ClassParts() {
		}
		/// <summary>
		/// Detaches the object: the behaviour is cleared, sound references are dropped without
		/// stopping a cue, the overridable Lost hook runs, the animator is disposed, and the object
		/// returns to g.dedStock when dedStockFlag allows. After this, a later Clone may reuse the
		/// same instance.
		/// </summary>
		public void LostParts() {
			actionFlag=Action.None;
			SetAction();
			emitter=null;
			if(engineSound!=null)
				engineSound=null;
			Lost();
			if(animator!=null) {
				animator.Dispose();
				animator=null;
			}
			if(g!=null && dedStockFlag) {
				g.dedStock.AddLast(this);
			}
		}
		/// <summary>
		/// Override hook called from LostParts before the animator is disposed.
		/// </summary>
		public virtual void Lost() {
		}
		/// <summary>
		/// Write-only switch: turns blinking on or off and always makes the object visible, so
		/// Draw's blink cycle starts from a shown state.
		/// </summary>
		public bool blinkFlag {
			set {
				blink=value;
				visible=true;
			}
		}
		public virtual void SetAnm(Attack attack) {

		}
		public virtual void SetSpeed(float s) {
		}
		public ClassParts() {
			Clear(HitBox.Sphere);
		}
		public ClassParts(HitBox hb) {
			Clear(hb);
		}
		/// <summary>
		/// Restores construction defaults and creates a fresh box or sphere depending on hb; the
		/// other volume is left as it was.
		/// </summary>
		public void Clear(HitBox hb) {
			size=0.1f;
			sizeZ=1.0f;
			sizeX=1.0f;
			sizeY=1.0f;
			emitter=null;
			animator=null;
			engineSound=null;
			rotation=new Quaternion();
			power=Vector3.Zero;
			boxSize=new Vector3(0.1f, 0.1f, 0.1f);
			visible=true;
			alpha=1.0f;
			dedStockFlag=true;
			explCount=0;
			lighting=0;
			reload=10;
			hitLost=true;
			refPower=10.0f;
			delFlag=true;
			anmIndex=-1;
			useStamina=4;
			joint=Vector3.Zero;
			position=Vector3.Zero;
			hitFlag=true;
			fogFlag=false;
			this.hb=hb;
			shadowFlag=false;
			lockonCore=null;
			lockonTime=0;
			drawType=DrawType.Noraml;
			if(hb==HitBox.Box) {
				box=new BoundingBox();
			}
			else {
				bs=new BoundingSphere();
			}
		}
		/// <summary>
		/// Sets bs from the model's meshes: the radius is half the mesh radius times the current
		/// size, so size must be set first. A mesh radius of 2 at size 0.1 gives 0.1. With several
		/// meshes the last one wins, and a null model leaves bs unchanged.
		/// </summary>
		public Model Model {
			set {
				model=value;
				if(model==null) {
					return;
				}
				foreach(ModelMesh mesh in model.Meshes) {
					bs.Center=mesh.BoundingSphere.Center;
					bs.Radius=mesh.BoundingSphere.Radius*size*0.5f;
				}
			}
		}
		/// <summary>
		/// Wraps by a single 2*pi and only when beyond plus or minus 2*pi, so 7.0 becomes about
		/// 0.717. Writing joint directly, as Fire and the homing code do, bypasses the wrap.
		/// </summary>
		public float rotX {
			get {
				return joint.X;
			}
			set {
				joint.X=value;
				if(joint.X>2.0f*pi) {
					joint.X-=2.0f*pi;
				}
				if(joint.X<-(2.0f)*pi) {
					joint.X+=2.0f*pi;
				}
			}
		}
		public float rotY {
			get {
				return joint.Y;
			}
			set {
				joint.Y=value;
				if(joint.Y>2.0f*pi) {
					joint.Y-=2.0f*pi;
				}
				if(joint.Y<-2.0f*pi) {
					joint.Y+=2.0f*pi;
				}
			}
		}
		public float rotZ {
			get {
				return joint.Z;
			}
			set {
				joint.Z=value;
				if(joint.Z>2.0f*pi) {
					joint.Z-=2.0f*pi;
				}
				if(joint.Z<-2.0f*pi) {
					joint.Z+=2.0f*pi;
				}
			}
		}
		public float X {
			get {
				return position.X;
			}
			set {
				position.X=value;
			}
		}
		public float Y {
			get {
				return position.Y;
			}
			set {
				position.Y=value;
			}
		}
		public float Z {
			get {
				return position.Z;
			}
			set {
				position.Z=value;
			}
		}
		/// <summary>
		/// Rebuilds action from actionFlag in a fixed order: Kaiten, Fit, PositionFit, Destruction,
		/// Tail, Shot, Expl, Laser, Effect, Tv, Common, LookAt, Boost, BodyHit, Phenomenon. The
		/// order matters: Fit and Tail move joint before Common turns it into rotation, and
		/// Destruction's gravity lands before Phenomenon integrates addPower. Callers that assign
		/// action afterwards replace the whole chain; += appends to it.
		/// </summary>
		public void SetAction() {
			action=null;
			if(((Action.Rot&actionFlag)==Action.Rot)) {
				action+=new delegateAction(Kaiten);
			}
			if(((Action.Fit&actionFlag)==Action.Fit)) {
				action+=new delegateAction(Fit);
			}
			if(((Action.PositionFit&actionFlag)==Action.PositionFit)) {
				action+=new delegateAction(PositionFit);
			}
			if(((Action.Destruction&actionFlag)==Action.Destruction)) {
				action+=new delegateAction(Destruction);
			}
			if(((Action.Tail&actionFlag)==Action.Tail)) {
				action+=new delegateAction(Tail);
			}
			if(((Action.Shot&actionFlag)==Action.Shot)) {
				action+=new delegateAction(Shot);
			}
			if(((Action.Expl&actionFlag)==Action.Expl)) {
				action+=new delegateAction(Expl);
			}
			if(((Action.Laser&actionFlag)==Action.Laser)) {
				action+=new delegateAction(Laser);
			}
			if(((Action.Effect&actionFlag)==Action.Effect)) {
				action+=new delegateAction(Effect);
			}
			if(((Action.Tv&actionFlag)==Action.Tv)) {
				action+=new delegateAction(Tv);
			}
			if(((Action.Common&actionFlag)==Action.Common)) {
				action+=new delegateAction(Common);
			}
			if(((Action.LookAt&actionFlag)==Action.LookAt)) {
				action+=new delegateAction(LookAt);
			}
			if(((Action.Boost&actionFlag)==Action.Boost)) {
				action+=new delegateAction(Boost);
			}
			if(((Action.BodyHit&actionFlag)==Action.BodyHit)) {
				action+=new delegateAction(BodyHit);
			}
			if(((Action.Phenomenon&actionFlag)==Action.Phenomenon)) {
				action+=new delegateAction(Phenomenon);
			}
		}
		/// <summary>
		/// Shrinks by 0.01 per frame, so size 0.1 lasts 10 frames. At explCount 6 it deals one -30
		/// pulse over radius 2*size. At 5 it chains a Destruction explosion when param is below
		/// both 7 and g.combo.
		/// </summary>
		private void Expl() {
			size-=0.01f;
			if(size<0.001f) {
				remove=true;
			}
			rotY+=0.15f;
			rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationY(rotY));
			if(explCount==6) {
				bs.Radius=size*2.0f;
				ClassParts obj=CheckHit(Type.ShotHit, true);
				if(obj!=null) {
					if(obj.core!=null)
						obj.core.SetDamage(-30, core);
				}
			}
			if(explCount==5 && param<7 && param<g.combo) {
				SetExpl(position+new Vector3(ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.1f)-0.05f), Bullet.Destruction, param+1);
			}
			explCount++;
		}
		/// <summary>
		/// One damage pulse at frame 10 over radius 0.4, scaled by combo: a combo of 3 deals -100.
		/// Removed at frame 100.
		/// </summary>
		private void BreakExpl() {
			if(explCount==10) {
				bs.Radius=0.4f;
				ClassParts obj=CheckHit(Type.ShotHit, true);
				if(obj!=null) {
					if(obj.core!=null)
						obj.core.SetDamage(-30*g.combo-10, core);
				}
			}
			if(explCount==100) {
				remove=true;
			}
			explCount++;
		}
		/// <summary>
		/// The shrink speeds up as size falls: 0.3 loses (0.401-0.3)/14, about 0.0072, on the first
		/// frame. Pulses fire at explCount 5 and 30, and below param 5 each pulse spawns a child,
		/// so the chain branches.
		/// </summary>
		private void BossExpl() {
			size-=(0.401f-size)/14.0f;
			if(explCount>40) {
				remove=true;
			}
			rotY+=0.15f;
			rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationY(rotY));
			if(explCount%25==5) {
				ClassParts obj=CheckHit(Type.BodyAll);
				if(obj!=null) {
					if(obj.core!=null)
						obj.core.SetDamage(-30, core);
				}
				if(param<5) {
					SetExpl(position+new Vector3(ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f), Bullet.BossDestruction, param+1);
				}
			}
			explCount++;
		}
		/// <summary>
		/// Shrinks 0.005 per frame (size 0.2 lasts about 40 frames) and slows the game while the
		/// player's core owns it. Pulses fire at explCount 22, 47 and so on, each chaining until
		/// param 6.
		/// </summary>
		private void FrameExpl() {
			size-=0.005f;
			if(size<0.001f) {
				remove=true;
			}
			if(core==g.space) {
				g.slowFlag=true;
			}
			rotY+=0.15f;
			rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationY(rotY));
			if(explCount%25==22) {
				ClassParts obj=CheckHit(Type.BodyAll);
				if(obj!=null) {
					if(obj.core!=null)
						obj.core.SetDamage(-30, core);
				}
				if(param<6) {
					SetExpl(position+new Vector3(ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f), Bullet.FrameDestruction, param+1);
				}
			}
			explCount++;
		}
		/// <summary>
		/// Grows 0.008 per frame and is removed after frame 60. Every 5 frames it adds black wind;
		/// every 10 frames it hits with radius equal to size.
		/// </summary>
		public void Expl2() {
			size+=0.008f;
			if(explCount>60) {
				remove=true;
			}
			rotY+=0.25f;
			rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationY(rotY));
			if(explCount%5==0) {
				ClassParts p=g.classMake.partsBlackWind.Clone();
				p.position=position+ClassTool.VectorPlus(size, size, size);
				p.core=core;
				p.g=g;
				p.size=0.5f;
				p.hitFlag=false;
				p.action=new delegateAction(p.Expl3);
				p.rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), ClassTool.Rnd(pi))*Matrix.CreateFromAxisAngle(new Vector3(1.0f, 0.0f, 0.0f), ClassTool.Rnd(pi))*Matrix.CreateFromAxisAngle(new Vector3(0.0f, 0.0f, 1.0f), ClassTool.Rnd(pi)));
				g.objList.AddFirst(p);
			}
			if(explCount%10==0) {
				bs.Radius=size;
				ClassParts obj=CheckHit(Type.BodyAll);
				if(obj!=null) {
					if(obj.core!=null)
						obj.core.SetDamage(-30, core);
				}
			}
			explCount++;
		}
		/// <summary>
		/// Shrinks 0.002 per frame, adds wind every 15 frames and is removed after 50.
		/// </summary>
		public void Expl4() {
			size-=0.002f;
			if(explCount%15==0) {
				ClassParts p=g.classMake.partsWind.Clone();
				p.position=position+ClassTool.VectorPlus(0.1f, 0.1f, 0.1f);
				p.core=core;
				p.g=g;
				p.size=0.4f;
				p.hitFlag=false;
				p.action=new delegateAction(p.Expl3);
				g.objList.AddLast(p);
			}
			if(explCount>50) {
				remove=true;
			}
			rotY+=0.25f;
			rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationY(rotY));
			explCount++;
		}
		public void Expl5() {
			size-=0.002f;
			if(explCount>50) {
				remove=true;
			}
			rotY+=0.25f;
			rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationY(rotY));
			explCount++;
		}
		/// <summary>
		/// Same accelerating shrink as BossExpl; removed once size drops below 0.001.
		/// </summary>
		public void Beem() {
			size-=(0.401f-size)/14.0f;
			if(size<0.001f) {
				remove=true;
			}
		}
		/// <summary>
		/// Grows 0.01 per frame just below the core (size 0.1 lasts 10 frames) and is removed past
		/// 0.2.
		/// </summary>
		public void BackFire() {
			size+=0.01f;
			if(size>0.2f) {
				remove=true;
			}
			position=core.position+new Vector3(0.0f, 0.0f, -0.03f);
		}
		public void Reflection() {
			size+=0.007f;
			alpha-=0.05f;
			if(size>0.08f) {
				remove=true;
			}
		}
		public void BodyHitEf() {
			g.slowFlag=true;
			size+=0.005f;
			alpha-=0.05f;
			if(size>0.09f) {
				remove=true;
			}
		}
		/// <summary>
		/// Grows 1.5 per frame. From the 1.2 Boss gives it, fading starts after about 60 frames
		/// (past 90.7) and removal after about 94 (past 140.7).
		/// </summary>
		public void Light() {
			size+=1.5f;
			if(size>90.7f) {
				alpha-=0.05f;
			}
			if(size>140.7f) {
				remove=true;
			}
		}
		/// <summary>
		/// Keeps the ray within 0.51 of the player, moving it to a random point on a 0.5 ring when
		/// it strays. Alpha is 1 minus twice the distance (0.25 gives 0.5). Length follows the
		/// player's movement per frame: 0.001 gives 0.2-0.08 = 0.12. It shows only during Dive.
		/// </summary>
		public void SpeedRay() {
			float range=ClassTool.PositionLength(g.space.position-position);
			if(range>0.51f) {
				float rot=ClassTool.Rnd(2.0f*pi);
				position=g.space.position+new Vector3((float)System.Math.Cos(rot)*0.5f, -(float)System.Math.Sin(rot)*0.5f, ClassTool.Rnd(0.2f)-0.1f);
			}
			alpha=1.0f-range*2.0f;
			sizeY=ClassTool.PositionLength(g.space.body.position-g.space.body.oldPosition)*200.0f-0.08f;
			if(sizeY<0f) sizeY=0.0f;
			visible=false;
			if(g.space.attack==Attack.Dive) visible=true;
			rotation=g.space.body.rotation;
		}
		/// <summary>
		/// The clamp runs before the +0.05, so once grown the flash settles at 0.85 and spins; it
		/// is removed after count 680.
		/// </summary>
		public void CallFlash() {
			if(size>0.8f) {
				size=0.8f;
				rotZ+=0.02f;
				rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationZ(rotZ));
			}
			size+=0.05f;
			if(count>680) {
				remove=true;
			}
		}
		/// <summary>
		/// Lift to the core that weakens as core.Z rises: 0.00065 at Z 0.1, 0.00064 at Z 0.2.
		/// </summary>
		public void Fly() {
			core.Jamp+=0.00065f+0.0001f*(0.1f-core.Z);
		}
		public void Wall() {
			rotX=0.1f;
			rotZ+=0.002f;
			rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationX(rotX)*Matrix.CreateRotationZ(rotZ));
		}
		/// <summary>
		/// Once all but one enemy have fainted, the portal shrinks 0.07 per frame, about 359 frames
		/// from 25.1. Music changes only while size is still exactly 25.1. When size drops below
		/// zero, the stage voice plays, a Light flash appears and the stage boss is spawned at this
		/// point. Stage 5 first places four Legs cores a quarter turn apart, 1.3 out, raising
		/// g.enemyCount each time.
		/// </summary>
		public void Boss() {
			if(count>0 && g.faintCount>=g.enemyCount-1) {
				if(size==25.1f) {
					g.classMake.partsTv.SoundStop();
					switch(g.stage) {
						case 5:
							g.classMake.partsTv.Sound("bgm0044SFX");
							break;
						default:
							g.classMake.partsTv.Sound("Z01AFI0002_48kbps");
							break;
					}
				}
				rotZ+=0.02f;
				rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationZ(rotZ));
				size-=0.07f;
				visible=true;
				Z-=0.004f;
				if(size<0.0f) {
					switch(g.stage) {
						case 2:
							g.Sound("v_endosome");
							break;
						case 3:
							g.Sound("v_ligand");
							break;
						case 4:
							g.Sound("v_ganglioside");
							break;
						case 5:
							g.Sound("v_cytokine");
							break;
					}
					ClassParts obj=g.classMake.partsZako.Clone();
					obj.position=position;
					obj.alpha=1.0f;
					obj.hitFlag=false;
					obj.size=1.2f;
					obj.SetAction();
					obj.action=new delegateAction(obj.Light);
					obj.g=g;
					g.objList.AddLast(obj);
					Sound("warp02");
					size=15.1f;
					ClassCore newCore=new ClassCore(g);
					switch(g.stage) {
						case 3:
							newCore.Enemy2(g.classMake.partsList);
							break;
						case 4:
							newCore.Kodomo(g.classMake.partsList);
							break;
						case 5:
							for(int n=0; n<4; n++) {
								newCore.Legs(g.classMake.partsList);
								newCore.body.position=position;
								newCore.Reset();
								newCore.body.rotZ=(pi/2.0f)*n;
								newCore.body.rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationX(newCore.body.rotX)*Matrix.CreateRotationY(newCore.body.rotY)*Matrix.CreateRotationZ(newCore.body.rotZ));
								g.UpdatePosition(ref newCore.body.position, newCore.body.rotation, 1.3f);
								g.targetlist.AddLast(newCore);
								g.enemyCount++;
								newCore=new ClassCore(g);
							}
							newCore.LastBoss(g.classMake.partsList);
							break;
						default:
							newCore.Nezumi(g.classMake.partsList);
							break;
					}
					newCore.body.position=position;
					newCore.Reset();
					g.targetlist.AddLast(newCore);
					remove=true;
				}
			}
		}
		/// <summary>
		/// Dormant until the player comes within 0.8, which jumps count to 499, so Update's
		/// increment reaches 500. At 500 it waits 50 frames (count back to 450) while a live White
		/// core is within 3.0 or another warp is running. It then follows the player, holds
		/// g.warpCount at 60 to block other spawners, shrinks 0.06 per frame (about 69 frames from
		/// 4.1), and finally spawns a Roke core.
		/// </summary>
		public void Zako() {
			float length;
			if(count<500) {
				length=ClassTool.PositionLength(g.space.body.position-position);
				if(length<0.8f) {
					count=499;
				}
				return;
			}
			if(count==500) {
				foreach(ClassCore cc in g.targetlist) {
					if(cc.amy==Amy.White && cc.body.range<3.0f && cc.dedType!=DedType.Clear) {
						count=450;
						return;
					}
				}
				if(g.warpCount>0) {
					count=450;
					return;
				}
			}
			length=ClassTool.PositionLength(g.space.body.position-position);
			if(length>2.8f) {
				position=g.space.body.position;
				g.UpdatePosition(ref position, g.space.body.rotation, 0.4f);
			}
			if(size==4.1f) {
				g.Sound("v_warp");
			}
			g.warpCount=60;
			visible=true;
			size-=0.06f;
			alpha-=0.02f;
			if(size<0.0f) {
				Sound("warp02");
				size=15.1f;
				ClassCore newCore=new ClassCore(g);
				newCore.Roke(g.classMake.partsList);
				newCore.body.position=position;
				newCore.Reset();
				g.targetlist.AddLast(newCore);
				remove=true;
				visible=false;
			}
		}
		/// <summary>
		/// Same flow as Zako with a 0.9 trigger distance and a 100-frame wait; it ends by spawning
		/// five Q cores 0.1 apart along X.
		/// </summary>
		public void QLoad() {
			float length;
			if(count<500) {
				length=ClassTool.PositionLength(g.space.body.position-position);
				if(length<0.9f) {
					count=499;
				}
				return;
			}
			if(count==500) {
				foreach(ClassCore cc in g.targetlist) {
					if(cc.amy==Amy.White && cc.body.range<3.0f && cc.dedType!=DedType.Clear) {
						count=400;
						return;
					}
				}
				if(g.warpCount>0) {
					count=400;
					return;
				}
			}
			length=ClassTool.PositionLength(g.space.body.position-position);
			if(length>2.8f) {
				position=g.space.body.position;
				g.UpdatePosition(ref position, g.space.body.rotation, 0.4f);
			}
			if(size==4.1f) {
				g.Sound("v_warp");
			}
			g.warpCount=60;
			visible=true;
			size-=0.06f;
			alpha-=0.02f;
			if(size<0.0f) {
				Sound("warp02");
				size=15.1f;
				for(int n=0; n<5; n++) {
					ClassCore newCore=new ClassCore(g);
					newCore.Q(g.classMake.partsList);
					newCore.body.position=position+new Vector3(n/10.0f, 0.0f, 0.03f);
					newCore.Reset();
					g.targetlist.AddLast(newCore);
				}
				remove=true;
				visible=false;
			}
		}
		/// <summary>
		/// Same flow with its threshold at 100 and a 10-frame wait; it spawns two Soldier cores.
		/// </summary>
		public void SoldierLoad() {
			float length;
			if(count<100) {
				length=ClassTool.PositionLength(g.space.body.position-position);
				if(length<0.9f) {
					count=99;
				}
				return;
			}
			if(count==100) {
				foreach(ClassCore cc in g.targetlist) {
					if(cc.amy==Amy.White && cc.body.range<3.0f && cc.dedType!=DedType.Clear) {
						count=90;
						return;
					}
				}
				if(g.warpCount>0) {
					count=90;
					return;
				}
			}
			length=ClassTool.PositionLength(g.space.body.position-position);
			if(length>2.8f) {
				position=g.space.body.position;
				g.UpdatePosition(ref position, g.space.body.rotation, 0.4f);
			}
			if(size==4.1f) {
				g.Sound("v_warp");
			}
			g.warpCount=60;
			visible=true;
			size-=0.06f;
			alpha-=0.02f;
			if(size<0.0f) {
				Sound("warp02");
				size=15.1f;
				for(int n=0; n<2; n++) {
					ClassCore newCore=new ClassCore(g);
					newCore.Soldier(g.classMake.partsList);
					newCore.body.position=position+new Vector3(n/10.0f, 0.0f, 0.01f);
					newCore.Reset();
					g.targetlist.AddLast(newCore);
				}
				remove=true;
				visible=false;
			}
		}
		/// <summary>
		/// Shatters when life passes 100, scattering 55 particles within the box extent scaled by
		/// size and leaving a partsBreak copy in its place.
		/// </summary>
		public void BraekWall() {
			if(life>100) {
				for(int n=0; n<55; n++) {
					Vector3 extent=(box.Max-box.Min)*size;
					Vector3 offset=ClassTool.VectorPlus(extent.X, extent.Y, extent.Z);
					g.projectileTrailParticles2.AddParticle(position+offset, Vector3.Zero);
				}
				Sound("freeze08");
				ClassParts obj=g.classMake.partsBreak.Clone();
				obj.position=position;
				obj.hitFlag=false;
				obj.rotation=rotation;
				obj.size=size;
				obj.alpha=alpha;
				obj.model=g.classMake.s_tvmodel;
				obj.SetAction();
				obj.g=g;
				g.objList.AddLast(obj);
				remove=true;
			}
		}
		/// <summary>
		/// When the player touches it (within 0.1) and has not fainted, it triggers the Flash
		/// attack and shows tutorial 4 once.
		/// </summary>
		public void FlashTree() {
			float length=ClassTool.PositionLength(g.space.body.position-position);
			if(length<0.1f && g.space.attack!=Attack.Faint) {
				g.space.lockCount=0;
				g.space.AttackAction(Attack.Flash);
				if(!g.tec4 && g.newFlag) {
					g.tecInfo=4;
					g.windowCount=0.0f;
					g.tec4=true;
				}
				remove=true;
			}
		}
		/// <summary>
		/// Touching it within 0.2 adds 1200 stamina. The cap is maxStamina, plus 1000 when option
		/// is 0: with max 3000 that gives 4000. In versus mode the method runs once more with
		/// g.space swapped to the second player and then restores it; the inner call sees a
		/// different g.space, so it does not recurse again.
		/// </summary>
		public void BraekTree() {
			float length=ClassTool.PositionLength(g.space.body.position-position);
			if(length<0.2f) {
				Sound("freeze08");
				ClassParts obj=g.classMake.partsBreak.Clone();
				obj.position=position;
				obj.hitFlag=false;
				obj.rotation=rotation;
				obj.size=size;
				obj.alpha=alpha;
				obj.model=g.classMake.s_breakTreeModel;
				obj.SetAction();
				g.guruParticles.AddParticle(position, Vector3.Zero);
				obj.g=g;
				g.objList.AddLast(obj);
				g.space.stamina+=1200;
				g.message="ENERGY CHARGE";
				g.SetStress(Game1.CenterMessageX, Game1.CenterMessageY);
				if(g.space.stamina>(g.space.option==0 ? 1000+g.space.maxStamina : g.space.maxStamina)) {
					g.space.stamina=g.space.option==0 ? 1000+g.space.maxStamina : g.space.maxStamina;
				}
				remove=true;
			}
			alpha=0.3f;
			size-=0.00005f;
			// Size decays slowly and is pushed back to 0.11 once it drops under 0.1.
			if(size<0.1f) {
				size=0.11f;
			}
			if(Game1.vsFlag && g.space==g.pd[0].core) {
				g.space=g.pd[1].core;
				BraekTree();
				g.space=g.pd[0].core;
			}
		}
		/// <summary>
		/// Spins and fades 0.04 per frame, so it lasts 25 frames from alpha 1.
		/// </summary>
		public void Shield() {
			rotationPower.Z+=0.3f;
			rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), rotationPower.Y)*Matrix.CreateFromAxisAngle(new Vector3(1.0f, 0.0f, 0.0f), rotationPower.X)*Matrix.CreateFromAxisAngle(new Vector3(0.0f, 0.0f, 1.0f), rotationPower.Z));
			alpha-=0.04f;
			if(alpha<0.0f) {
				remove=true;
			}
		}
		private void Laser() {
			alpha-=0.025f;
			if(alpha<0.0f) {
				remove=true;
			}
		}
		private void Smoke() {
			size+=0.01f;
			alpha-=0.01f;
			if(alpha<0.0f) {
				remove=true;
			}
		}
		/// <summary>
		/// Draw increments blinkCount, so an Effect is removed after its first draw; Clone resets
		/// the counter to 0.
		/// </summary>
		public void Effect() {
			if(blinkCount>=1) {
				remove=true;
			}
		}
		/// <summary>
		/// Moves back and forth across the arena at 0.005 per frame, reversing at plus and minus
		/// Game1.WIDTH.
		/// </summary>
		public void Slide() {
			switch(param) {
				case 0:
					X+=0.005f;
					if(X>Game1.WIDTH) {
						param++;
					}
					break;
				case 1:
					X-=0.005f;
					if(X<-Game1.WIDTH) {
						param=0;
					}
					break;
			}
		}
		/// <summary>
		/// Bobs with amplitude 1/3 over roughly 314 frames of g.CommonCount. The offset puts its
		/// lowest point at boxSize.Z*size, where the box bottom touches Z 0.
		/// </summary>
		public void Updown() {
			position.Z=(float)System.Math.Sin(g.CommonCount/50.0f)/3.0f+boxSize.Z*size+1.0f/3.0f;
		}
		/// <summary>
		/// Rides on the core body while fading 0.02 and growing 0.05 per frame, and is removed when
		/// explCount reaches 100.
		/// </summary>
		private void Boost() {
			position=core.body.position;
			rotation=core.body.rotation;
			alpha-=0.02f;
			size+=0.05f;
			if(explCount==100) {
				remove=true;
			}
			explCount++;
		}
		public void DiveIn() {
			position=core.body.position;
			rotation=core.body.rotation;
			alpha-=0.02f;
			size+=0.03f;
			if(explCount==30) {
				remove=true;
			}
			explCount++;
		}
		/// <summary>
		/// Fades and grows; removed when explCount reaches 30, which is 31 updates when it starts
		/// at 0.
		/// </summary>
		public void Expl3() {
			alpha-=0.02f;
			size+=0.03f;
			if(explCount==30) {
				remove=true;
			}
			explCount++;
		}
		public void Convergence() {
			size-=0.01f;
			if(size<0.0f) {
				remove=true;
			}
		}
		public void BlackPole() {
			alpha-=0.02f;
			size+=0.001f;
			if(alpha<0.0f) {
				remove=true;
			}
		}
		public void Bom() {
			alpha-=0.02f;
			sizeZ+=0.5f;
			if(explCount==30) {
				remove=true;
			}
			explCount++;
		}
		public void Mine() {
			alpha-=0.02f;
			sizeZ+=0.5f;
			if(explCount==0) {
				bs.Radius=0.2f;
				ClassParts obj=CheckHit(Type.ShotHit, true);
				if(obj!=null && obj.core!=null) {
					obj.core.SetDamage(-50, core);
				}
			}
			if(explCount==30) {
				remove=true;
			}
			explCount++;
		}
		/// <summary>
		/// The spin decays 1% per frame. The player collects it within 0.2 (ore count +1). It
		/// bounces off Z 0 by reversing addPower.Z and vanishes at explCount 300.
		/// </summary>
		public void Sankaku() {
			rotationPower.X-=rotationPower.X/100.0f;
			rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), rotationPower.Y)*Matrix.CreateFromAxisAngle(new Vector3(1.0f, 0.0f, 0.0f), rotationPower.X)*Matrix.CreateFromAxisAngle(new Vector3(0.0f, 0.0f, 1.0f), rotationPower.Z));
			float length=ClassTool.PositionLength(g.space.body.position-position);
			if(length<0.2f) {
				g.message="GET RED ORE";
				g.SetStress(640, 80);
				Sound("tm2_power000");
				g.id.ore++;
				g.getOre++;
				remove=true;
			}
			if(explCount==300) {
				g.gaoParticles.AddParticle(position, Vector3.Zero);
				remove=true;
			}
			if(Z<=0.0f) {
				Z=0.0f;
				addPower.Z=-addPower.Z;
			}
			explCount++;
		}
		/// <summary>
		/// Gravity on addPower.Z; with the Destruction flag this runs before Phenomenon in the
		/// delegate chain.
		/// </summary>
		private void Destruction() {
			addPower.Z-=0.001f;
		}
		/// <summary>
		/// With an animator bone chosen, position follows that bone's absolute transform through
		/// the same X rotation by pi/2 that Draw applies. Otherwise power is fed into joint, and
		/// position is bone.position plus addPosition turned by this part's rotation.
		/// </summary>
		public void Fit() {
			if(anmIndex!=-1) {
				Matrix world;
				if(core.body!=bone) {
					world=Matrix.CreateRotationX(pi/2.0f)*Matrix.CreateFromQuaternion(bone.rotation)*Matrix.CreateTranslation(bone.position);
				}
				else {
					world=Matrix.CreateRotationX(pi/2.0f)*Matrix.CreateFromQuaternion(core.body.rotation)*Matrix.CreateTranslation(core.body.position);
				}
				position=(bone.animator.GetAbsoluteTransform(anmIndex)*world).Translation;
				return;
			}
			joint+=power;
			power/=10.0f;
			position=Vector3.Transform(addPosition, Matrix.CreateFromQuaternion(rotation));
			position+=bone.position;
		}
		/// <summary>
		/// Selects the named pose from bone.animator so Fit tracks it from then on.
		/// </summary>
		public void SetAnmFit(string poses) {
			BonePose pose=bone.animator.BonePoses[poses];
			anmIndex=pose.Index;
		}
		/// <summary>
		/// Like Fit's offset branch, but joint also eases 1% back toward zero each frame, so pushes
		/// die out.
		/// </summary>
		private void Tail() {
			if(bone==null) {
				return;
			}
			joint+=-joint/100.0f;
			joint+=power;
			power/=10.0f;
			position=Vector3.Transform(addPosition, Matrix.CreateFromQuaternion(rotation));
			position+=bone.position;
		}
		/// <summary>
		/// Overwrites the push, and hands it to the parent bone when stronger, so a hit on a limb
		/// also moves the body.
		/// </summary>
		private void AddPower(Vector3 ap) {
			addPower=ap;
			if(bone!=null && bone.addPower.Length()<addPower.Length()) {
				bone.addPower=addPower;
			}
		}
		public void FiledIn() {
			CheckHit(Type.Gimen);
		}
		/// <summary>
		/// Adds addPower to position unless the core is held, then applies 0.00065 gravity. Near
		/// the ground (Z within the radius) velocity is damped by 1/refPower, 10% at the default;
		/// elsewhere by 2%. Box parts are kept at their resting height.
		/// </summary>
		public void Phenomenon() {
			if(core==null || !core.holdFlag) {
				position+=addPower;
			}
			addPower.Z-=0.00065f;
			if(hb==HitBox.Box && Z<=boxSize.Z*size) {
				Z=boxSize.Z*size;
			}
			if(Z<=bs.Radius && refPower!=0.0f) {
				addPower-=addPower/refPower;
			}
			else {
				addPower-=addPower/50.0f;
			}
		}
		/// <summary>
		/// Contact damage depends on the owner's attack: Dive -50, Punch -200 (Wing parts only),
		/// Jamp -20, Run -30. After a hit, a 250-frame cooldown starts and the target is pushed by
		/// this part's movement times -damage/100: a 0.01 move during Dive gives 0.005. Without
		/// damage it is only a shove of 1.2 times the motion, using the target's own motion
		/// reversed when the owner is not moving.
		/// </summary>
		private void BodyHit() {
			if(core!=null) {
				ClassParts obj=CheckHit(Type.Core);
				if(obj!=null && obj.core!=null) {
					int damage=0;
					switch(core.attack) {
						case Attack.Dive:
							damage=-50;
							break;
						case Attack.Punch:
							if(type==Type.Wing) {
								damage=-200;
							}
							break;
						case Attack.Jamp:
							damage=-20;
							break;
						case Attack.Run:
							damage=-30;
							break;
					}
					if(damage!=0 && bodyHitCount<0) {
						if(g.space==obj.core) {
							g.damegeRot=ClassTool.GetArrow(position.X, position.Y, oldPosition.X, oldPosition.Y);
							g.damegeCount=60;
						}
						ClassParts hitEffect=g.classMake.partsBodyHit.Clone();
						hitEffect.actionFlag=Action.None;
						hitEffect.rotation=core.body.rotation;
						hitEffect.position=core.body.position;
						hitEffect.hitFlag=false;
						hitEffect.SetAction();
						hitEffect.action=new delegateAction(hitEffect.BodyHitEf);
						hitEffect.g=g;
						g.objList.AddLast(hitEffect);
						hitEffect.Sound("poire");
						obj.core.SetDamage(damage, core);
						bodyHitCount=250;
						SetExpl(position, Bullet.Nearby);
						obj.AddPower((position-oldPosition)*(-damage)/100.0f);
					}
					else if(core.attack!=Attack.Faint) {
						if(core.moveSpeed==0.0f) {
							obj.AddPower((-obj.position+obj.oldPosition)*1.2f);
						}
						else {
							obj.AddPower((position-oldPosition)*1.2f);
						}
					}
				}
			}
			bodyHitCount--;
		}
		/// <summary>
		/// A free part takes rotation from joint (the shadow uses Z only), unless its core is held.
		/// An attached part composes the bone rotation with joint, and is kept at a distance of
		/// |addPosition| from the bone along its current direction, like a link in a chain.
		/// </summary>
		private void Common() {
			if(bone==null) {
				if(core==null || !core.holdFlag) {
					rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationX(rotX)*Matrix.CreateRotationY(rotY)*Matrix.CreateRotationZ(rotZ));
					shadowRotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationZ(rotZ));
				}
			}
			else {
				rotation=bone.rotation*Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationX(rotX)*Matrix.CreateRotationY(rotY)*Matrix.CreateRotationZ(rotZ));
				Vector3 direction=position-bone.position;
				direction.Normalize();
				position=bone.position+direction*addPosition.Length();
			}
		}
		/// <summary>
		/// Rigid attachment: addPosition turned by the core's rotation and added to the core
		/// position each frame.
		/// </summary>
		public void PositionFit() {
			position=Vector3.Transform(addPosition, Matrix.CreateFromQuaternion(core.rotation));
			position+=core.position;
		}
		/// <summary>
		/// Quaternion from the cross and dot products. For unit inputs it rotates by twice the
		/// angle between them: vectors 90 degrees apart give a 180-degree rotation.
		/// </summary>
		public static Quaternion QuaternionFromBallPoints(Vector3 from, Vector3 to) {
			float dot=Vector3.Dot(from, to);
			Vector3 cross=Vector3.Cross(from, to);
			return new Quaternion(cross.X, cross.Y, cross.Z, dot);
		}
		/// <summary>
		/// Opens once every enemy has fainted: sizeZ grows 0.01 per frame, about 100 frames, then
		/// stays at 1.1. Touching it within 0.2 loads the next field, for example data/map2_3.dat
		/// on stage 2 field 3. Alpha eases 2% of the way toward 0.9 when open and 0.3 when closed.
		/// </summary>
		public void Gate() {
			if(g.faintCount==g.enemyCount) {
				if(sizeZ==0.0f) {
					g.centerMessageCount=150;
					g.centerMessage=0;
					g.message="GATE OPEN";
					g.SetStress(Game1.CenterMessageX, Game1.CenterMessageY);
					Sound("se0001");
				}
				sizeZ+=0.01f;
				if(sizeZ>=1.0f) {
					// The first frame past 1; later frames start from 1.1.
					if(sizeZ<1.1f) {
						g.Sound("v_gate");
					}
					if(!g.tec2 && g.newFlag) {
						g.tecInfo=2;
						g.windowCount=0.0f;
						g.tec2=true;
					}
					sizeZ=1.1f;
				}
				visible=true;
				g.gaoParticles.AddParticle(position+new Vector3(ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f, ClassTool.Rnd(0.2f)-0.1f), Vector3.Zero);
				if(ClassTool.PositionLength(g.space.position-position)<0.2f) {
					Sound("se0002");
					g.fieldChange=50;
					g.field++;
					g.LoadMap("data/map"+g.stage+"_"+g.field+".dat");
					remove=true;
					g.space.lockCount=0;
					g.space.AttackAction(Attack.Wait);
				}
				alpha+=(0.9f-alpha)/50.0f;
			}
			else {
				sizeZ=0.0f;
				visible=false;
				alpha+=(0.3f-alpha)/50.0f;
			}
		}
		/// <summary>
		/// Each unfainted core within 0.3 that is Blue, or any core in versus mode, gains stamina
		/// at a rate that rises by 1 per frame up to 20. The cap is maxStamina, plus 1000 when
		/// option is 0. The tree brightens only while some core is still below that cap.
		/// </summary>
		public void Tree() {
			alpha+=(0.3f-alpha)/50.0f;
			foreach(ClassCore cc in g.targetlist) {
				if(cc.attack!=Attack.Faint && (cc.amy==Amy.Blue || Game1.vsFlag) && ClassTool.PositionLength(cc.position-position)<0.3f) {
					Vector3 pos=position+(cc.position-position)*(g.CommonCount%20)/20.0f;
					g.guruParticles.AddParticle(pos, Vector3.Zero);
					cc.stamina+=cc.chageSpeed;
					cc.chageSpeed++;
					if(cc.chageSpeed>20) {
						cc.chageSpeed=20;
					}
					if(g.space==cc) {
						g.message="ENERGY CHARGE";
						g.SetStress(Game1.CenterMessageX, Game1.CenterMessageY);
					}
					if(cc.stamina>(cc.option==0 ? 1000+cc.maxStamina : cc.maxStamina)) {
						cc.stamina=cc.option==0 ? 1000+cc.maxStamina : cc.maxStamina;
					}
					else {
						alpha+=(0.9f-alpha)/50.0f;
					}
				}
			}
			size-=0.00005f;
			if(size<0.1f) {
				size=0.11f;
			}
		}
		/// <summary>
		/// Starts the looping music only while no cue is held; after the first start engineSound is
		/// set, so it does not restart each frame.
		/// </summary>
		private void Tv() {
			if(engineSound==null) {
				if(Game1.webFlag) {
					Sound("bgm0042SFX");
				}
				else {
					Sound("bgm0006L");
				}
			}
		}
		/// <summary>
		/// Spins about Z only, the X and Y angles being 0, and lifts the core by 0.00065 per frame.
		/// </summary>
		private void Kaiten() {
			rotation=Quaternion.CreateFromAxisAngle(new Vector3(0.0f, 1.0f, 0.0f), 0.0f)*Quaternion.CreateFromAxisAngle(new Vector3(1.0f, 0.0f, 0.0f), 0.0f)*Quaternion.CreateFromAxisAngle(new Vector3(0.0f, 0.0f, 1.0f), rZ);
			rZ+=0.5f;
			core.Jamp+=0.00065f;
		}
		/// <summary>
		/// Without versus mode the player's part aims at the lock-on point; other parts aim 1 unit
		/// ahead along the body.
		/// </summary>
		public void LookAt3() {
			if(g.space==core && !Game1.vsFlag) {
				joint=ClassTool.LookAt(position, g.nowPlayer.lockonposition);
			}
			else {
				Vector3 target=position;
				g.UpdatePosition(ref target, core.body.rotation, 1.0f);
				joint=ClassTool.LookAt(position, target);
			}
			rotation=Quaternion.CreateFromRotationMatrix(Matrix.CreateRotationX(rotX)*Matrix.CreateRotationY(rotY)*Matrix.CreateRotationZ(rotZ));
		}
		/// <summary>
		/// Turns the head bone toward core.spaceRotZ, clamped to 60 degrees either way, and pitches
		/// it by the X difference. Clearing the controllers lets DefaultTransform take effect, and
		/// its translation is kept.
		/// </summary>
		private void LookAt() {
			if(core==null || core.body.animator==null) {
				return;
			}
			BonePose pose=core.body.animator.BonePoses["head"];
			pose.CurrentController=null;
			pose.CurrentBlendController=null;
			float angle=ClassTool.Sabun(bone.rotZ, core.spaceRotZ);
			if(angle>pi/3.0f) {
				angle=pi/3.0f;
			}
			if(angle<-pi/3.0f) {
				angle=-pi/3.0f;
			}
			pose.DefaultTransform=Matrix.CreateRotationZ(angle)*Matrix.CreateRotationX(-(bone.rotX-core.spaceRotX))*Matrix.CreateTranslation(pose.DefaultTransform.Translation);
		}
		/// <summary>
		/// Same head aim as LookAt, then passes that orientation and this position to core.Hold.
		/// </summary>
		private void LookAt2() {
			if(core==null || core.body.animator==null) {
				return;
			}
			BonePose pose=core.body.animator.BonePoses["head"];
			pose.CurrentController=null;
			pose.CurrentBlendController=null;
			float angle=ClassTool.Sabun(bone.rotZ, core.spaceRotZ);
			if(angle>pi/3.0f) {
				angle=pi/3.0f;
			}
			if(angle<-pi/3.0f) {
				angle=-pi/3.0f;
			}
			pose.DefaultTransform=Matrix.CreateRotationZ(angle)*Matrix.CreateRotationX(-(bone.rotX-core.spaceRotX))*Matrix.CreateTranslation(pose.DefaultTransform.Translation);
			core.Hold(Quaternion.CreateFromRotationMatrix(pose.DefaultTransform), position);
		}
		/// <summary>
		/// Clamps the sphere just past each arena edge and returns 4 (left), 2 (right), 3 (bottom)
		/// or 1 (top), or -1 for no contact. The Y checks come last, so they win at corners.
		/// Clamping 0.001 past the limit means a repeat call still reports contact.
		/// </summary>
		public int CheckWallHit() {
			int wall=-1;
			if(position.X<=-Game1.WIDTH+bs.Radius) {
				position.X=-Game1.WIDTH+bs.Radius-0.001f;
				wall=4;
			}
			if(position.X>=Game1.WIDTH-bs.Radius) {
				position.X=Game1.WIDTH-bs.Radius+0.001f;
				wall=2;
			}
			if(position.Y<=-Game1.HEIGHT+bs.Radius) {
				position.Y=-Game1.HEIGHT+bs.Radius-0.001f;
				wall=3;
			}
			if(position.Y>=Game1.HEIGHT-bs.Radius) {
				position.Y=Game1.HEIGHT-bs.Radius+0.001f;
				wall=1;
			}
			return wall;
		}
		public ClassParts CheckHit(Type t) {
			return CheckHit(t, false);
		}
		/// <summary>
		/// Returns the first object of a matching type that overlaps this one, or null. A box with
		/// the Gimen bit bounces off other boxes in g.objList, clamps to the arena and returns
		/// g.classMake.partsGimen on a wall hit; a box without that bit finds nothing. A sphere
		/// first reports ground contact (shotFlag tests Z &lt;= 0 instead of the radius), then box
		/// objects, then visible sphere parts of cores on another amy side, so same-side parts
		/// never hit each other.
		/// </summary>
		public ClassParts CheckHit(Type t, bool shotFlag) {
			bool hit=false;
			if(g==null) {
				return null;
			}
			if(hb==HitBox.Box) {
				box.Min=position-boxSize*size;
				box.Max=position+boxSize*size;
				if((t&Type.Gimen)==Type.Gimen) {
					foreach(ClassParts obj in g.objList) {
						if(obj.hb==HitBox.Box && obj.hitFlag && (obj.type&t)==obj.type) {
							obj.box.Min=obj.position-obj.boxSize*obj.size;
							obj.box.Max=obj.position+obj.boxSize*obj.size;
							if(obj.box.Intersects(box)) {
								addPower.X=-addPower.X*0.8f;
								addPower.Y=-addPower.Y*0.8f;
								addPower.Z=-addPower.Z;
								return obj;
							}
						}
					}
					if(X<-Game1.WIDTH+boxSize.X*size) {
						X=-Game1.WIDTH+boxSize.X*size;
						addPower.X=-addPower.X*0.8f;
						hit=true;
					}
					if(X>Game1.WIDTH-boxSize.X*size) {
						X=Game1.WIDTH-boxSize.X*size;
						addPower.X=-addPower.X*0.8f;
						hit=true;
					}
					if(Y<-Game1.HEIGHT+boxSize.Y*size) {
						Y=-Game1.HEIGHT+boxSize.Y*size;
						addPower.Y=-addPower.Y*0.8f;
						hit=true;
					}
					if(Y>Game1.HEIGHT-boxSize.Y*size) {
						Y=Game1.HEIGHT-boxSize.Y*size;
						addPower.Y=-addPower.Y*0.8f;
						hit=true;
					}
					if(shotFlag) {
						if(Z<=0.0f) {
							Z=0.0f;
							addPower.Z=0.0f;
						}
					}
					else if(Z<=boxSize.Z*size) {
						Z=boxSize.Z*size;
						addPower.Z=0.0f;
					}
					if(hit) {
						return g.classMake.partsGimen;
					}
				}
			}
			else {
				bs.Center=position;
				if((t&Type.Gimen)==Type.Gimen) {
					if(shotFlag) {
						if(Z<=0.0f) {
							hit=true;
						}
					}
					else if(Z<=bs.Radius) {
						hit=true;
					}
					if(hit) {
						return g.classMake.partsGimen;
					}
				}
				foreach(ClassParts obj in g.objList) {
					if(obj.hb==HitBox.Box && obj.hitFlag && (obj.type&t)==obj.type && obj.box.Intersects(bs)) {
						addPower.X=-addPower.X*0.8f;
						addPower.Y=-addPower.Y*0.8f;
						return obj;
					}
				}
				if(core!=null) {
					foreach(ClassCore cc in g.targetlist) {
						if(cc!=core && cc.amy!=core.amy) {
							foreach(ClassParts p in cc.list) {
								if(p.hitFlag && p.hb==HitBox.Sphere && p.visible && (p.type&t)==p.type && p.bs.Intersects(bs)) {
									return p;
								}
							}
						}
					}
				}
			}
			return null;
		}
		/// <summary>
		/// The order matters: behaviours run first, the hit volume then follows the new position,
		/// and oldPosition is stored last so the next frame can take a movement delta. Overrides
		/// should keep this order.
		/// </summary>
		public virtual void Update() {
			if(action!=null) {
				action();
			}
			if(hb==HitBox.Box && hitFlag) {
				box.Min=position-boxSize*size;
				box.Max=position+boxSize*size;
			}
			if(hitFlag && hb==HitBox.Sphere) {
				bs.Center=position;
			}
			oldPosition=position;
			count++;
		}
		public void SoundStop() {
			if(engineSound!=null) {
				engineSound.Stop(AudioStopOptions.AsAuthored);
				engineSound=null;
			}
		}
		/// <summary>
		/// Only restarts an existing cue that has stopped and is not disposed; it never starts a
		/// first cue.
		/// </summary>
		public void SoundResume(string name) {
			if(engineSound!=null && engineSound.IsStopped && !engineSound.IsDisposed) {
				Sound(name);
			}
		}
		/// <summary>
		/// Gets a new cue by name from the sound bank each call and places it in 3D. The X rotation
		/// by pi/2 maps the game's Z-up position to audio Y-up: (1, 2, 3) becomes (1, -3, 2) before
		/// scaling. Any exception from the audio calls is caught and ignored.
		/// </summary>
		public void Sound(string name) {
			if(g==null) {
				g=core.g;
			}
			if(!g.id.sound) {
				return;
			}
			try {
				engineSound=g.soundBank.GetCue(name);
				if(emitter==null) {
					emitter=new AudioEmitter();
				}
				emitter.Position=Vector3.Transform(position, Matrix.CreateRotationX(pi/2.0f))*Game1.listenerScale;
				emitter.Up=Vector3.Up;
				emitter.DopplerScale=10.0f;
				engineSound.Apply3D(g.listener, emitter);
				if(engineSound.IsStopped) {
					engineSound.Resume();
				}
				else if(!engineSound.IsPlaying) {
					engineSound.Play();
				}
			}
			catch(System.Exception) {
			}
		}
		/// <summary>
		/// Same as Sound, plus the cue's DopplerPitchScalar variable set to pic; unlike Sound it
		/// does not take g from core.
		/// </summary>
		public void Sound(string name, float pic) {
			if(!g.id.sound) {
				return;
			}
			try {
				engineSound=g.soundBank.GetCue(name);
				if(emitter==null) {
					emitter=new AudioEmitter();
				}
				emitter.Position=Vector3.Transform(position, Matrix.CreateRotationX(pi/2.0f))*Game1.listenerScale;
				emitter.Up=Vector3.Up;
				emitter.DopplerScale=10.0f;
				engineSound.Apply3D(g.listener, emitter);
				engineSound.SetVariable("DopplerPitchScalar", pic);
				if(engineSound.IsStopped) {
					engineSound.Resume();
				}
				else if(!engineSound.IsPlaying) {
					engineSound.Play();
				}
			}
			catch(System.Exception) {
			}
		}
		public virtual void UpdateAnm() {
		}
		public virtual void CreateAnm(Game1 g, Model model) {
		}
		/// <summary>
		/// Draws only in the pass whose DrawType matches. Blinking toggles visibility every draw,
		/// or every 2 draws in versus mode, and blinkCount grows even when not blinking. The X
		/// rotation by pi/2 turns the model's Y axis into world Z, so sizeZ stretches height, which
		/// Bom uses.
		/// </summary>
		public virtual void Draw(Matrix projectionMatrix, Matrix viewMatrix, DrawType dt) {
			if(model!=null && dt==drawType) {
				if(blink) {
					if(Game1.vsFlag) {
						if(blinkCount%4>=2) {
							visible=false;
						}
						else {
							visible=true;
						}
					}
					else {
						if(blinkCount%2==0) {
							visible=true;
						}
						else {
							visible=false;
						}
					}
				}
				blinkCount++;
				if(!visible) return;
				Matrix world=Matrix.Identity;
				world=Matrix.CreateScale(size, size*sizeZ, size*sizeY) * Matrix.CreateRotationX(pi/2.0f)* Matrix.CreateFromQuaternion(rotation)* Matrix.CreateTranslation(position);

				Matrix[] transforms=new Matrix[model.Bones.Count];
				model.CopyAbsoluteBoneTransformsTo(transforms);
				foreach(ModelMesh mesh in model.Meshes) {
					foreach(BasicEffect effect in mesh.Effects) {
						effect.World=transforms[mesh.ParentBone.Index] * world;
						effect.View=viewMatrix;
						effect.Projection=projectionMatrix;
						switch(lighting) {
							case 1:
								effect.LightingEnabled=false;
								break;
							default:
								effect.EnableDefaultLighting();
								effect.DirectionalLight0.SpecularColor=new Vector3(0.4f, 0.0f, 0.0f);
								effect.SpecularColor=new Vector3(1.0f, 1.0f, 1.0f);
								effect.DiffuseColor=new Vector3(1.0f, 1.0f, 1.0f);
								effect.SpecularPower=40.01f;
								break;
						}
						effect.Alpha=alpha;
						if(fogFlag) {
							effect.FogEnabled=true;
							effect.FogColor=new Vector3(0.0f, 0.0f, 0.0f);
							effect.FogStart=9.0f;
							effect.FogEnd=15.0f;
						}
					}
					mesh.Draw();
				}
			}
		}
		/// <summary>
		/// Only within 2.0 of the player: the model is flattened by a shadow matrix, placed at
		/// ground level under the part, and turned by shadowRotation.
		/// </summary>
		public virtual void DrawShadow(Matrix projectionMatrix, Matrix viewMatrix) {
			if(!shadowFlag || !visible || model==null) return;
			Matrix world=Matrix.Identity;
			if(g!=null) {
				range=ClassTool.PositionLength(position-g.space.position);
			}
			if(range>2.0f) return;
			Plane plane=new Plane(Vector3.Up, -0.0001f);
			Vector3 lightDirection=Vector3.Right*0.0f + Vector3.Up * 1500.0f;
			Vector3 groundPosition;
			groundPosition=new Vector3();
			groundPosition=position;
			groundPosition.Z=0.0f;
			world=Matrix.CreateScale(size) * Matrix.CreateRotationX(pi/2.0f)*Matrix.CreateFromQuaternion(shadowRotation)* Matrix.CreateTranslation(groundPosition);
			world=Matrix.CreateShadow(Vector3.Normalize(lightDirection), plane) * world;
			Matrix[] transforms=new Matrix[model.Bones.Count];
			model.CopyAbsoluteBoneTransformsTo(transforms);
			foreach(ModelMesh mesh in model.Meshes) {
				foreach(BasicEffect effect in mesh.Effects) {
					effect.World=transforms[mesh.ParentBone.Index] * world;
					effect.View=viewMatrix;
					effect.Projection=projectionMatrix;
					effect.EnableDefaultLighting();
					effect.DirectionalLight0.SpecularColor=new Vector3(0.4f, 0.0f, 0.0f);
					effect.SpecularColor=new Vector3(1.0f, 1.0f, 1.0f);
					effect.DiffuseColor=new Vector3(1.0f, 1.0f, 1.0f);
					effect.SpecularPower=40.01f;
					effect.Alpha=alpha;
				}
				mesh.Draw();
			}
		}
		/// <summary>
		/// Debug view of the sphere hit volume: the sphere model is scaled to bs.Radius at position
		/// with alpha 0.6; box volumes are not shown.
		/// </summary>
		public void DrawHitAria(Matrix projectionMatrix, Matrix viewMatrix) {
			if(!hitFlag) return;
			if(!visible) return;
			Matrix world=Matrix.CreateScale(bs.Radius) * Matrix.CreateTranslation(position);
			foreach(ModelMesh mesh in g.classMake.kyumodel.Meshes) {
				foreach(BasicEffect effect in mesh.Effects) {
					effect.World=world;
					effect.View=viewMatrix;
					effect.Projection=projectionMatrix;
					effect.Alpha=0.6f;
				}
				mesh.Draw();
			}
		}
	}
}
