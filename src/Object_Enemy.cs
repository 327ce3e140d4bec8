/*
 * Runs every enemy type through one class. onInit reads m_ObjectID to set the category, attack
 * table, HP and search range, then starts the Appear state. onUpdatePre runs a per-frame state
 * machine: only State.Idle runs AI through updateLogic, and the other states play scripted appear,
 * death or event animations. updateLogic counts down timers, refreshes target distance flags, lets
 * the category method pick a LogicType and then runs the current LogicState handler, which writes
 * m_MoveDir for updateMove. Attacks spawn projectiles through createBullet. The Demon3rd boss also
 * drives crystals and power balls, whose data sits in static fields.
 */
using System;
using Sce.PlayStation.Core;
/**
 * @Brief	OEnemy
 */
public class Object_Enemy : Object_Character
{
	// マップチップ1つ分のサイズ
	private const float Width	= MapDef.CHIP_SIZE * MapDef.BASE_SCALE;
	/// <summary>
	/// One map chip in world units, MapDef.CHIP_SIZE times MapDef.BASE_SCALE. Teleport ranges and
	/// last-boss spell placement are written as multiples of it. For example, Width*23 and
	/// Height*25 give the point that GravityField, FireWall, HellBomb and ThunderStorm scatter
	/// around.
	/// </summary>
	private const float Height	= MapDef.CHIP_SIZE * MapDef.BASE_SCALE;

#region	// プロパティ

	/// 攻撃テーブルの数
	const int	ACTION_DATA_NUM	= 64;

	/// 索敵にかかる時間の初期値
	const float DEFAULT_SEARCH_TIME	= 2.0f;

	/// 攻撃ディレイ(初回)
	const float DEFAULT_ATTACK_INTERVAL_TIME_FIRST	= 3.0f;

	/// 攻撃ディレイ(通常)
	const float DEFAULT_ATTACK_INTERVAL_TIME		= 1.0f;

	/// ロジックの現在の状態を都度更新する時間(現状if文などで全ステートを見てる)
	const float LOGIC_STATE_UPDATE_TIME_MIN	= 1.0f;

	/// ターゲットを探す間隔
	const float LOGIC_SEARCH_INTERVAL_TIME	= 1.0f;

	/// このレートで標的に近づけていない場合は近づく事をやめる
	const float LOGIC_GIVE_UP_MOVE_RATE	= 5.0f;

	/// (ラスボス)クリスタルの再利用待ち時間
	const float CRYSTAL_REUSE_WAIT_TIME	= 60f;

	/// (ラスボス)パワーボールの移動時間
	const float POWER_BALL_MOVE_TIME	= 0.5f;

	/// (ラスボス)パワーボールの移動速度
	const float POWER_BALL_ROTATE_SPEED	= 50f;

	/// 攻撃種別の列挙
	public enum AttackType
	{
		/// <summary>
		/// Values from Tackle onward count up from 0. The attack table, changeLogicState,
		/// updateLogicState_Attack and createBullet all switch on them. A type with no case in
		/// createBullet spawns nothing, and createBullet then returns null.
		/// </summary>
		Invalid = -1,	// 不正値

		// スライム
		Tackle = 0,
			SlimeShot,
			StrongShot,
			PoisonGas,
		
		// スライムボス
		ChildShot,
			ChildShotTriple,
		
		// リザードマン
		StrikeNormal,
			/// <summary>
			/// RoarLink spawns no bullet. updateLogicState_Attack sends ObjectEventID.RoarLink to
			/// nearby enemies instead, with a radius that depends on the ID.
			/// </summary>
			StrikeCritical,
			RoarLink,
			RoarPowerUp,
		
		// ゴーレム
		EarthShake,
		/// <summary>
		/// EarthShake, EarthWave, EarthWave2 and Rock all run through updateAttack_GolemAttack. It
		/// waits for animation frame 30 before spawning, then holds a recovery time that depends on
		/// the type.
		/// </summary>
		EarthWave,
			EarthWave2,
			Rock,
		
		// ゴーレムボス
		ForceLink,
		
		// デーモン
		FireBall,
			HellFire,
			Icicle,
			IcicleStorm,
			ThunderBolt,
			ArcThunderBoltSlow,
			ArcThunderBoltFast,
		
		// ラスボス
		SummonCrystal,
			/// <summary>
			/// The spells from ArcMagicRay to ThunderStorm are chosen by crystal element in phase
			/// 200 of updateLogic_Demon3rd. Their strength and size grow with the number of counted
			/// crystals of the matching element.
			/// </summary>
			ArcMagicRay,
			GravityField,
			FireWall,
			HellBomb,
			IceLance,
			IcicleWave,
		
		ElectricRay,
		ThunderStorm,
	
		Num
	};

	// 攻撃テーブル
	public class AttackTableData
	{
		/// <summary>
		/// One weighted row of an enemy's attack table. m_Interval is copied to m_AttackInterval
		/// when the row is chosen, and it becomes the cooldown in seconds after the attack
		/// finishes. m_RandomValue is the row's weight out of m_AtkTableRndValueTotal in
		/// getAttackTableRandom.
		/// </summary>
		public AttackType		m_AttackType;							/* 攻撃タイプ */
		public float			m_Interval		= 0;					/* 攻撃感覚 */
		public int				m_RandomValue	= 0;					/* ランダム値 */
	};

	// 想定攻撃パターン
	public enum LogicType
	{
		/// <summary>
		/// The high-level intent chosen by the category logic methods. changeLogicType resets the
		/// phase, timer, both counters and the dash flag on every call. The demon logic never
		/// changes it after init and steps through m_LogicTypePhase numbers instead.
		/// </summary>
		Invalid = -1,	// 不正値

		Idle = 0,
		MoveNear,	// プレイヤーを追いかける
		Attack,	// 標的に近づいて攻撃
		Dead,
	
		End,
	
		Num
	};

	// 行動状態
	public enum LogicState
	{
		/// <summary>
		/// The low-level action that updateLogic's second switch runs each frame. changeLogicState
		/// ignores a change to the current state, so re-entering a state does not restart its phase
		/// or timer.
		/// </summary>
		Invalid = -1,	// 不正値

		/// <summary>
		/// None has no handler in updateLogic. The demons switch to it in phase 0, and after that
		/// only their own phase code acts.
		/// </summary>
		None = 0,	// 何もしない

		Idle,	// 待機
		MoveTarget,	// ターゲットに近づく
		MovePos,	// 指定座標に近づく
		Attack,	// 攻撃

		Num
	};

	/// <summary>
	/// Set in onInit from m_ObjectID. It selects the logic method, the appear effect and the search
	/// range, and it gates every last-boss branch (Demon3rd).
	/// </summary>
	protected EnemyCategory m_EnemyCategory		= EnemyCategory.Invalid;	/* 敵カテゴリ */	

	protected LogicType		m_LogicType			= LogicType.Idle;	/* 想定攻撃パターン */
	/// <summary>
	/// Step counter inside the current LogicType. The demon logic uses blocks of hundreds (100
	/// wait, 200 choose, later blocks attack) and steps with ++ or -- inside a block.
	/// changeLogicType resets it to 0.
	/// </summary>
	protected int			m_LogicTypePhase	= 0;				/* 想定攻撃パターンフェイズ */
	/// <summary>
	/// Grows by the frame time on every updateLogic, after the category method has run. Phases
	/// compare it with fixed delays or with m_LogicTypeTime.
	/// </summary>
	protected float			m_LogicTypeTimer	= 0;				/* 想定攻撃パターンタイマー */
	/// <summary>
	/// Target duration for the current wait. For the demons it is the pause before the teleport
	/// block. For slime boss children it is the freeze after a throw.
	/// </summary>
	protected float			m_LogicTypeTime		= 0;				/* 想定攻撃パターンタイマー */
	/// <summary>
	/// Repeat counters for the demon attack blocks, for example the number of FireBalls already
	/// fired or the number of teleports left. They are short integers that the phases reset
	/// explicitly.
	/// </summary>
	protected short			m_LogicTypeCount1	= 0;				/* 想定攻撃パターンカウンター */
	protected short			m_LogicTypeCount2	= 0;				/* 想定攻撃パターンカウンター */

	/// <summary>
	/// The previous state is recorded by changeLogicState and read by the give-up checks. Those
	/// checks test whether the state just left was MoveTarget.
	/// </summary>
	protected LogicState	m_LogicState		= LogicState.Idle;	/* 行動状態 */
	protected LogicState	m_LogicStatePrev	= LogicState.Idle;	/* 行動状態(前回) */
	protected int			m_LogicStatePhase	= 0;				/* 行動状態フェイズ */
	protected float			m_LogicStateTimer	= 0;				/* 行動状態タイマー */
	/// <summary>
	/// Destination for MovePos. updateLogicState_Idle sets it 80 units from the current position in
	/// one of four axis directions.
	/// </summary>
	protected Vector3		m_LogicStateTargetPos	= new Vector3();		/* 行動状態目標座標 */

	/// <summary>
	/// Shared between updateDemonTeleport (phase and fade timer), updateLogic_GolemBoss (the
	/// force-link interval) and updateLogic_Crystal (its countdown). Each category uses only one of
	/// these meanings.
	/// </summary>
	protected int			m_ExtraPhase		= 0;				/* 汎用フェイズ */
	protected float			m_ExtraTimer		= 0;				/* 汎用タイマー */

	/// <summary>
	/// Squared planar distance to m_TargetPos, or float.MaxValue when there is no valid target.
	/// calcTargetDistance writes it, and the demons compare it with 90000, which is 300 squared.
	/// </summary>
	protected float			m_DistanceSqr		= float.MaxValue;		/* プレイヤーとの距離(2乗値) */
	/// <summary>
	/// Counts down to zero in updateLogic. searchTarget scans only at zero and then resets it to
	/// LOGIC_SEARCH_INTERVAL_TIME (1 s), so scans happen at most once a second. Setting it to 0
	/// forces a scan on the next logic frame.
	/// </summary>
	protected float			m_LogicSearchTimer	= 0.0f;				/* ターゲット検索時間 */
	/// <summary>
	/// Set by updateLogicParam from the category and multiplied by 1.5 while m_bCaution is set. The
	/// distance and angle are passed to ObjectMan.getNearObject, and the crystals also compare the
	/// distance with m_DistanceSqr.
	/// </summary>
	protected float			m_LogicSearchDistance	= 0.0f;				/* ターゲット検索距離 */
	protected float			m_LogicSearchAngle		= 0.0f;				/* ターゲット検索角度 */
	/// <summary>
	/// The cooldown before any attack. onInit sets it to DEFAULT_ATTACK_INTERVAL_TIME_FIRST (3 s),
	/// finding a target sets it to 1 s, and each finished attack sets it to the row interval.
	/// updateLogicState_Attack does nothing while it is above zero.
	/// </summary>
	protected float			m_AttackIntervalTimer	= 0.0f;				/* 攻撃間隔タイマー */

	/// <summary>
	/// If this is set before entering LogicState.Attack, changeLogicState uses that row. If it is
	/// Invalid, a weighted random row is drawn. Leaving LogicState.Attack sets it back to Invalid.
	/// </summary>
	protected AttackType	m_AttackType		= AttackType.Invalid;	/* 攻撃の種類 */
	protected float			m_AttackInterval	= 0.0f;				/* 攻撃の間隔 */
	/// <summary>
	/// Unit direction toward m_TargetPos, fixed when a tackle or golem attack starts. The tackle
	/// therefore charges in a straight line and does not steer.
	/// </summary>
	protected Vector2		m_AttackDir			= new Vector2();	/* 攻撃の向き */
	protected int			m_AttackPhase		= 0;				/* 攻撃するフェーズ */
	protected float			m_AttackTimer		= 0;				/* 攻撃のタイマー */
	/// <summary>
	/// Despite the Sqr names these are booleans. They mean the target is closer than 2.5 (Min) or
	/// 3.5 (Max) times the collision width, as computed in updateTargetInfo. The chase switches to
	/// the attack type at the inner radius, and the attack type enters LogicState.Attack while
	/// still inside the outer one.
	/// </summary>
	protected bool			m_bAttackDistanceMinSqr	= false;	/* 標的との距離最小値 */
	protected bool			m_bAttackDistanceMaxSqr	= false;	/* 標的との距離最大値 */

	/// <summary>
	/// Fixed array of eight rows created in the constructor. addAttackTable fills it from index 0,
	/// and unused rows keep weight 0 so getAttackTableRandom can walk the whole array.
	/// </summary>
	protected AttackTableData[]	m_AtkTable			= null;	/* 攻撃テーブル */
	/// <summary>
	/// The number of rows filled by addAttackTable, which is also the next write index.
	/// </summary>
	protected int				m_AtkTableNum		= 0;	/* 有効攻撃テーブル数 */
	/// <summary>
	/// Sum of the weights of the filled rows, and the exclusive upper bound passed to RAND_BS in
	/// getAttackTableRandom.
	/// </summary>
	protected int				m_AtkTableRndValueTotal	= 0;	/* ランダム値合計 */

	// AIトレース用
	protected Vector3	m_TargetPos			= new Vector3();	/* ターゲット座標 */
	/// <summary>
	/// setTarget(null) keeps the last seen position in m_TargetPos and leaves this flag alone. Only
	/// the give-up path in updateLogic clears it, so movement and attacks keep aiming at the last
	/// known spot.
	/// </summary>
	protected bool		m_bValidTarget		= false;			/* ターゲット座標有効無効 */
	/// <summary>
	/// Sum of the squared per-frame steps taken while in MoveTarget. changeLogicState sets it to
	/// zero when MoveTarget is left. The give-up checks compare it with
	/// getMoveSpeed()*LOGIC_GIVE_UP_MOVE_RATE.
	/// </summary>
	protected float		m_MoveDistanceSqr	= 0.0f;				/* 移動距離(2乗値) */
	/// <summary>
	/// Countdown between dust-smoke effects while dashing in MoveTarget. It is rearmed to 0.1 s
	/// plus up to 0.1 s scaled by getRandRate.
	/// </summary>
	protected float		m_DashEffectTimer	= 0.0f;				/* ダッシュエフェクト用タイマー */

	/// <summary>
	/// Active enemies search without being alerted first. The onInit switch gives false only to ID
	/// 199 and IDs 223 to 225; IDs that match no case keep false.
	/// </summary>
	protected bool	m_bActive		= false;	/* 見つけなくても攻撃 */
	/// <summary>
	/// Set by a survived hit, a RoarLink or finding a target, and cleared when the target is given
	/// up. updateLogicParam widens the search by 1.5 while it is set, and inactive enemies search
	/// only while it is set.
	/// </summary>
	protected bool	m_bCaution		= false;	/* 視野内に触れたら攻撃 */
	/// <summary>
	/// Set by the ForceLink event and reset only by onInit. While set, updateLogicParam forces a
	/// 360-degree search out to 9999.
	/// </summary>
	protected bool	m_bForceLink	= false;	/* ラスボスのリンク */
	/// <summary>
	/// Multiplies speed by 1.5 in getMoveSpeed. Kobold logic sets it after 2 s in MoveNear, and
	/// changeLogicType clears it on any type change.
	/// </summary>
	protected bool	m_bDash			= false;	/* ダッシュ */
	/// <summary>
	/// Doubles speed during the timed phase of a tackle. It is cleared when the tackle ends or
	/// LogicState.Attack is left.
	/// </summary>
	protected bool	m_bTackle		= false;	/* 体当たり */

	/// <summary>
	/// Set for the boss IDs listed in onInit. It lengthens the death fade, adds a shake while dying
	/// and makes onRender keep the common effect's alpha equal to the boss's.
	/// </summary>
	protected bool	m_bBoss			= false;	/* ボスか */

	// (ラスボス専用)
	static float	m_SummonTimer		= 0.0f;		//!< (ラスボス)クリスタル召喚間隔
	/// <summary>
	/// These last-boss fields are static, so every Object_Enemy shares one copy. Only an instance
	/// whose category is Demon3rd allocates them in onInit and touches them in its logic, end,
	/// releaseReference and onExit. The array holds one cooldown per spell slot (cid 0 to 7 in
	/// phase 200).
	/// </summary>
	static float[]	m_CrystalMagicTimer	= null;		//!< (ラスボス)クリスタル魔法発動間隔
	/// <summary>
	/// The shared spell cooldown. Phase 200 casts a crystal spell only when this is zero, whatever
	/// the individual timers show.
	/// </summary>
	static float	m_CrystalMagicTimerAll	= 0.0f;	//!< (ラスボス)クリスタル魔法発動間隔
	/// <summary>
	/// Sixteen slots indexed by event point across the map's event-point areas in order. addCrystal
	/// turns a slot index back into an area and entry.
	/// </summary>
	static CrystalData[]		m_CrystalDataList		= null;	//!< (ラスボス)クリスタルデータ
	/// <summary>
	/// Four balls, one per element, indexed by the loop index used in onInit (0 to 3).
	/// updateCrystal shows each ball only while a counted crystal of that element exists.
	/// </summary>
	static PowerBallData[]		m_PowerBallDataList		= null;	//!< (ラスボス)パワーボールデータ
	/// <summary>
	/// Shared orbit angle in degrees. updateCrystal advances it by POWER_BALL_ROTATE_SPEED (50) per
	/// second and wraps it at 360.
	/// </summary>
	static float				m_PowerBallRotate		= 0.0f;	//!< (ラスボス)パワーボールの回転値
	static ElementType[]		m_WorkElementList		= null;	//!< (ラスボス)ワーク用属性リスト
	/// <summary>
	/// When m_bSetTeleportPos is set, the next Demon3rd teleport lands at m_TeleportPos and clears
	/// the flag. Otherwise the landing spot is random.
	/// </summary>
	static Vector2				m_TeleportPos			= new Vector2();	//!< (ラスボス)テレポート位置
	static bool					m_bSetTeleportPos		= false;			//!< (ラスボス)テレポート位置を設定したか
	/// <summary>
	/// Damage taken since the last reset, added for Demon3rd in onReceivedDamage. Once it reaches
	/// 100 (Normal) or 80 (other difficulties), phase 1901 shortens the current pause and sets it
	/// back to zero.
	/// </summary>
	static float	m_ReceiveDamage		= 0.0f;		//!< (ラスボス用)受けたダメージ

	/* クリスタルデータ */
	public class CrystalData
	{
		/// <summary>
		/// The crystal object in this slot, or null when the slot is free.
		/// </summary>
		public Object_Enemy		m_Obj		= null;	/* オブジェクト */
		/// <summary>
		/// Set to 2 s when the crystal is spawned. The crystal counts in getCrystalNum only once
		/// this has run down to zero.
		/// </summary>
		public float			m_Timer		= 0;	/* 出現タイマー */
		/// <summary>
		/// Set to CRYSTAL_REUSE_WAIT_TIME (60 s) when the crystal's object is released. addCrystal
		/// skips the slot until it is zero.
		/// </summary>
		public float			m_ReuseTimer= 0;	/* 再利用待ちタイマー */
	};

	/* パワーボールデータ */
	public class PowerBallData
	{
		/// <summary>
		/// The orbiting effect object, referenced by this enemy and cleared in releaseReference or
		/// end.
		/// </summary>
		public Object_Effect	m_Effect		= null;								/* エフェクト */
		public Vector3			m_PosOffset		= new Vector3();						/* 位置オフセット */
		public float			m_Scale			= 1.0f;								/* スケール */
		/// <summary>
		/// Orbit radii: X is 55 and Y is half that (27.5), so the balls trace a flattened ellipse
		/// around the boss.
		/// </summary>
		public Vector2			m_Distance		= new Vector2();						/* 距離 */
		public float			m_Rotate		= 0.0f;								/* 回転値 */
		/// <summary>
		/// Runs from 0 to 1 over POWER_BALL_MOVE_TIME (0.5 s). updateCrystal multiplies the radii
		/// by it, so the balls spread out from the boss's centre.
		/// </summary>
		public TelvefenInterpolate	m_Itpl			= new TelvefenInterpolate();			/* 補間制御 */
		/// <summary>
		/// Only balls with this flag are updated and positioned by updateCrystal.
		/// </summary>
		public bool				m_bUse			= false;							/* 有効無効 */
	};

#endregion

	/**
	 * @brief	コンストラクタ
	 */
	public Object_Enemy()
		: base(2)
	{
		// *******************************************************
		// 攻撃テーブル生成
		// *******************************************************
		m_AtkTable	= new AttackTableData[8];
		// Eight rows are created once per object; onInit only resets their fields. addAttackTable
		// writes from index 0 upward, so a category may add at most eight rows, and the largest
		// set here (Demon2nd) adds six.
		if (m_AtkTable != null)
		{
			for (int i = 0; i < m_AtkTable.Length; i++)
			{
				m_AtkTable[i] = new AttackTableData();
			}
		}
	}

	/**
	 * @brief	初期化
	 */
	override public void onInit()
	{
		// リセット
		base.onInit();

		// State starts as Invalid and the category as Invalid. Each ID case below then sets the
		// category that every later switch depends on.
		m_State				= State.Invalid;
		m_EnemyCategory		= EnemyCategory.Invalid;

		m_LogicType			= LogicType.Idle;		/* 想定攻撃パターン */
		m_LogicTypePhase	= 0;					/* 想定攻撃パターンフェイズ */
		m_LogicTypeTimer	= 0;					/* 想定攻撃パターンタイマー */
		m_LogicTypeCount1	= 0;					/* 想定攻撃パターンカウンター */
		m_LogicTypeCount2	= 0;					/* 想定攻撃パターンカウンター */

		m_LogicState		= LogicState.Idle;		/* 行動状態 */
		m_LogicStatePhase	= 0;					/* 行動状態フェイズ */
		m_LogicStateTimer	= 0;					/* 行動状態タイマー */
		m_LogicStateTargetPos.X	= 0;				/* 行動状態目標座標 */
		m_LogicStateTargetPos.Y	= 0;				/* 行動状態目標座標 */

		m_ExtraPhase		= 0;					/* 汎用フェイズ */
		m_ExtraTimer		= 0;					/* 汎用タイマー */

		m_DistanceSqr		= float.MaxValue;		/* プレイヤーとの距離(2乗値) */
		// Search starts only after DEFAULT_SEARCH_TIME (2 s) of logic, and the first attack waits
		// DEFAULT_ATTACK_INTERVAL_TIME_FIRST (3 s). Both timers count down only in State.Idle,
		// after the Appear animation.
		m_LogicSearchTimer	= DEFAULT_SEARCH_TIME;	/* ターゲット検索時間 */
		m_LogicSearchDistance	= 0.0f;				/* ターゲット検索距離 */
		m_LogicSearchAngle		= 0.0f;				/* ターゲット検索角度 */

		m_AttackType		= AttackType.Invalid;	/* 攻撃の種類 */
		// The first attack waits longer than later ones, which get DEFAULT_ATTACK_INTERVAL_TIME (1
		// s) when a target is found.
		m_AttackIntervalTimer	= DEFAULT_ATTACK_INTERVAL_TIME_FIRST;	/* 攻撃間隔タイマー */
		m_AttackInterval	= 0.0f;					/* 攻撃の間隔 */
		m_AttackDir.X		= 0;					/* 攻撃の向き */
		m_AttackDir.Y		= 0;					/* 攻撃の向き */
		m_AttackPhase		= 0;					/* 攻撃するフェーズ */
		m_AttackTimer		= 0;					/* 攻撃のタイマー */

		m_bAttackDistanceMinSqr	= false;			/* 標的との距離最小値 */
		m_bAttackDistanceMaxSqr	= false;			/* 標的との距離最大値 */

		// 攻撃テーブル
		if (m_AtkTable != null)
		{
			for (int i = 0; i < m_AtkTable.Length; i++)
			{
				// Only the type and weight are cleared. The weight must be 0 because
				// getAttackTableRandom walks all eight rows, and a stale weight in a row past
				// m_AtkTableNum could be picked.
				m_AtkTable[i].m_AttackType		= AttackType.Invalid;	/* 攻撃タイプ */
				m_AtkTable[i].m_RandomValue	= 0;						/* ランダム値 */
			}
		}
		m_AtkTableNum		= 0;	/* 有効攻撃テーブル数 */
		m_AtkTableRndValueTotal	= 0;	/* ランダム値合計 */

		// AIトレース用
		m_TargetPos.X	= 0;		/* ターゲット座標 */
		m_TargetPos.Y	= 0;		/* ターゲット座標 */
		m_TargetPos.Z	= 0;		/* ターゲット座標 */
		m_bValidTarget	= false;	/* ターゲット座標有効無効 */
		m_DashEffectTimer	= 0.0f;	/* ダッシュエフェクト用タイマー */

		m_bActive	= false;		/* 見つけなくても攻撃 */
		m_bCaution	= false;		/* 視野内に触れたら攻撃 */
		m_bForceLink	= false;	/* ラスボスのリンク */
		m_bDash		= false;		/* ダッシュ */
		m_bTackle	= false;		/* 体当たり */

		// ボスか
		m_bBoss		= false;

		// *******************************************************
		// 初期化
		// *******************************************************
		// 敵フォースをセット
		setObjectForce(ObjectForce.ENEMY);

		// 攻撃データセット
		m_ObjAtkData.m_Attack		= m_ObjData.m_Attack_Main;		/* 攻撃力 */
		m_ObjAtkData.m_ElementType	= m_ObjData.m_ElementType;		/* 属性タイプ */
		// Contact damage uses the main attack stat and the element from the object data, with the
		// same blow parameters for every enemy.
		m_ObjAtkData.setBlowParam(10.0f, 4.0f, 0.0f);				/* 吹き飛び値 */

		// ボスか
		if (
			(m_ObjectID == 203)
		||	(m_ObjectID == 205)
		||	(m_ObjectID == 216)
		||	(m_ObjectID == 217)
		||	(m_ObjectID == 218)
		||	(m_ObjectID == 219)
		||	(m_ObjectID == 220)
		||	(m_ObjectID == 221)
		||	(m_ObjectID == 222)
		)
		{
			// These IDs are the ones the switch below puts in the SlimeBoss, GolemBoss and Demon
			// categories.
			m_bBoss	= true;
		}

		// HPを補正
		if (
			(!m_bBoss)
		&&	(m_ObjectID != 206)
		&&	(m_ObjectID != 258)
		&&	(m_ObjectID != 259)
		&&	(m_ObjectID != 260)
		&&	(m_ObjectID != 261)
		)
		{
			// ステージごとの補正値を決定
			float	hp_correction	= 0.0f;
		
			// Bosses, the child slime 206 and the crystals 258 to 261 keep their data HP. Other
			// enemies gain 10, 20 or 30 percent on SP1, SP2 or SP3, doubled on Hard, and nothing
			// on other stages. For example, base HP 100 on SP2 Hard gives (int)(100*1.4) = 140.
			StageID	stage_id	= PlayData.getStageID();
			switch(stage_id)
			{
				case StageID.SP1:
					hp_correction	= 0.10f;
					break;
				case StageID.SP2:
					hp_correction	= 0.20f;
					break;
				case StageID.SP3:
					hp_correction	= 0.30f;
					break;
			}
			
			// 難易度ごとの補正値を決定
			if (PlayData.getDifficultyType() == DifficultyType.Hard)
			{
				// Doubling happens after the stage pick, so Hard on a stage with no correction
				// still adds nothing (0*2).
				hp_correction *= 2f;
			}

			// 補正した新たなHP最大値をセット
			m_BaseStatusData.m_HpMax	= (int)(m_ObjData.m_Hp * (1f + hp_correction));
			// Hp is refilled to the new maximum so the enemy starts at full health.
			m_BaseStatusData.m_Hp		= m_BaseStatusData.m_HpMax;
		}

		// オブジェクトによって処理を分岐
		bool	bDifficultyNormal	= (PlayData.getDifficultyType() == DifficultyType.Normal);
		
		// Each case sets the category and fills the attack table. The weights give the odds used
		// by getAttackTableRandom: the slime rows 80/50/50/20 total 200, so Tackle is drawn 40
		// percent of the time. updateLogicParam runs after this switch because it reads the
		// category chosen here.
		switch(m_ObjectID)
		{
			case 199:
			case 200:
			case 201:
			case 202:	// スライム
				m_EnemyCategory	= EnemyCategory.Slime;
				// In this group only ID 199 starts passive and searches only after being alerted.
				m_bActive		= (m_ObjectID != 199);

				addAttackTable(AttackType.Tackle,		DEFAULT_ATTACK_INTERVAL_TIME_FIRST,	80);	/* ぶつかり */		
				addAttackTable(AttackType.SlimeShot,	DEFAULT_ATTACK_INTERVAL_TIME_FIRST,	50);	/* ねとねと */		
				addAttackTable(AttackType.StrongShot,	DEFAULT_ATTACK_INTERVAL_TIME_FIRST,	50);	/* さくねと */		
				addAttackTable(AttackType.PoisonGas,	DEFAULT_ATTACK_INTERVAL_TIME_FIRST,	20);	/* どくけむり */		
				break;

			case 203:
				m_EnemyCategory	= EnemyCategory.SlimeBoss;
				m_bActive		= true;
			
				// Boss intervals shorten on every difficulty other than Normal, for example from 3
				// s to 2 s for Tackle.
				addAttackTable(AttackType.Tackle,		(bDifficultyNormal ? 3.0f : 2.0f),	30);	/* ぶつかり */		
				addAttackTable(AttackType.SlimeShot,	(bDifficultyNormal ? 3.0f : 2.5f),	30);	/* ねとねと */		
				addAttackTable(AttackType.StrongShot,	(bDifficultyNormal ? 3.0f : 2.5f),	40);	/* さくねと */		
				addAttackTable(AttackType.ChildShot,	(bDifficultyNormal ? 3.0f : 2.0f),	50);	/* こだま */		
				break;

			case 204:
				m_EnemyCategory	= EnemyCategory.SlimeBossChild;
				m_bActive		= true;
			
				addAttackTable(AttackType.Tackle,		DEFAULT_ATTACK_INTERVAL_TIME_FIRST,	80);	/* ぶつかり */		
				break;

			case 205:
				m_EnemyCategory	= EnemyCategory.SlimeBoss;
				m_bActive		= true;
			
				addAttackTable(AttackType.Tackle,		(bDifficultyNormal ? 3.0f : 2.0f),	30);	/* ぶつかり */		
				addAttackTable(AttackType.SlimeShot,	(bDifficultyNormal ? 3.0f : 2.5f),	30);	/* ねとねと */		
				addAttackTable(AttackType.StrongShot,	(bDifficultyNormal ? 3.0f : 2.5f),	40);	/* さくねと */		
				addAttackTable(AttackType.ChildShot,	(bDifficultyNormal ? 3.0f : 2.0f),	50);	/* こだま */		
				addAttackTable(AttackType.ChildShotTriple,	(bDifficultyNormal ? 5.0f : 3.0f),	30);	/* こだま(#) */

				// Contact hits from 205 also carry Burn, with larger values off Normal.
				m_ObjAtkData.setAbnormalStatusData(AbnormalStatusType.Burn, (bDifficultyNormal ? 0.5f : 0.75f), 10f, (bDifficultyNormal ? 8.0f : 10.0f));
				break;

			case 206:
				m_EnemyCategory	= EnemyCategory.SlimeBossChild;
				m_bActive		= true;
			
				addAttackTable(AttackType.Tackle,		(bDifficultyNormal ? 3.0f : 2.0f),	30);	/* ぶつかり */		
				addAttackTable(AttackType.SlimeShot,	(bDifficultyNormal ? 3.0f : 2.0f),	30);	/* ねとねと */		
				addAttackTable(AttackType.StrongShot,	(bDifficultyNormal ? 3.0f : 2.0f),	40);	/* さくねと */		

				m_ObjAtkData.setAbnormalStatusData(AbnormalStatusType.Burn, (bDifficultyNormal ? 0.5f : 0.75f), 10f, (bDifficultyNormal ? 0.6f : 8.0f));
				break;

			case 207:
			case 208:
			case 209:
			case 210:	// リザードマン
				m_EnemyCategory	= EnemyCategory.Kobold;
				m_bActive		= true;

				// ロジックデータ
				addAttackTable(AttackType.Tackle,			2.0f,	40);	/* ぶつかり */		
				// Kobold weights total 110: StrikeNormal about 45 percent, Tackle about 36
				// percent, and StrikeCritical and RoarLink about 9 percent each. RoarLink uses a 1
				// s interval.
				addAttackTable(AttackType.StrikeNormal,		2.0f, 50);	/* すらっしゅ */
				addAttackTable(AttackType.StrikeCritical,	2.0f, 10);	/* あばばばば */		
				addAttackTable(AttackType.RoarLink,			1.0f, 10);	/* ぐわあああああ */		
				break;

			case 211:
			case 212:
			case 213:
			case 214:	
			case 215:	// ゴーレム
				m_EnemyCategory	= EnemyCategory.Golem;
				m_bActive		= true;

				// ロジックデータ
				addAttackTable(AttackType.Tackle,			DEFAULT_ATTACK_INTERVAL_TIME_FIRST, 40);	/* ぶつかり */		
				// Golems preset EarthWave while chasing (see updateLogic_Golem), so these weights
				// apply only when LogicState.Attack is entered with no preset type.
				addAttackTable(AttackType.EarthShake,		5.0f, 40);									/* じしん */
				addAttackTable(AttackType.EarthWave,		5.0f, 20);									/* だいち */		
				break;

			case 216:
				m_EnemyCategory	= EnemyCategory.GolemBoss;
				m_bActive		= true;

				// ロジックデータ
				addAttackTable(AttackType.Tackle,			DEFAULT_ATTACK_INTERVAL_TIME_FIRST, 20);	/* ぶつかり */		
				addAttackTable(AttackType.EarthShake,		DEFAULT_ATTACK_INTERVAL_TIME_FIRST, 10);	/* じしん */
				addAttackTable(AttackType.EarthWave,		DEFAULT_ATTACK_INTERVAL_TIME_FIRST, 40);	/* だいち */		
				addAttackTable(AttackType.Rock,				4.0f, 30);									/* がんせき */		
				break;

			case 217:
			case 218:	// ゴーレム
				m_EnemyCategory	= EnemyCategory.GolemBoss;
				m_bActive		= true;

				// ロジックデータ
				addAttackTable(AttackType.Tackle,			DEFAULT_ATTACK_INTERVAL_TIME_FIRST, 20);	/* ぶつかり */		
				addAttackTable(AttackType.EarthShake,		DEFAULT_ATTACK_INTERVAL_TIME_FIRST, 10);	/* じしん */
				addAttackTable(AttackType.EarthWave,		DEFAULT_ATTACK_INTERVAL_TIME_FIRST, 40);	/* だいち */		
				addAttackTable(AttackType.EarthWave2,		DEFAULT_ATTACK_INTERVAL_TIME_FIRST, 40);	/* だだだいち */		
				addAttackTable(AttackType.Rock,				4.0f, 30);											/* がんせき */		
				break;

			case 219:	// デーモン1
				m_EnemyCategory	= EnemyCategory.Demon1st;
				m_bActive		= true;

				// ロジックデータ
				addAttackTable(AttackType.FireBall,			0.01f, 50);	/* ファイアボール */		
				addAttackTable(AttackType.Icicle,			0.5f, 50);	/* いてつくはどう */		
				addAttackTable(AttackType.ThunderBolt,		0.5f, 40);	/* ライトニングアロー */		
				break;

			case 220:
			case 221:	// デーモン2
				m_EnemyCategory	= EnemyCategory.Demon2nd;
				m_bActive		= true;

				// ロジックデータ
				addAttackTable(AttackType.HellFire,			0.5f, 50);	/* ヘルファイア */		
				addAttackTable(AttackType.Icicle,			0.5f, 50);	/* いてつくはどう */		
				addAttackTable(AttackType.IcicleStorm,		0.5f, 20);	/* ブリザードストーム */		
				addAttackTable(AttackType.ThunderBolt,		0.5f, 40);	/* ライトニングアロー */		
				addAttackTable(AttackType.ArcThunderBoltSlow,	0.5f, 40);	/* スパーキング */		
				addAttackTable(AttackType.ArcThunderBoltFast,	0.5f, 40);	/* サンダースパーク */		
				break;

			case 222:	// デーモン3
				m_EnemyCategory	= EnemyCategory.Demon3rd;
				m_bActive		= true;
				// The last boss gets no attack rows. updateLogic_Demon3rd picks every attack by
				// phase.
				break;

			case 258:
			case 259:
			case 260:
			case 261:	// クリスタル
				m_EnemyCategory	= EnemyCategory.Crystal;
				// Crystals get no attack rows and were excluded from the HP correction above.
				m_bActive		= true;
				break;

			case 223:
			case 224:
			case 225:	// 強スライム
				m_EnemyCategory	= EnemyCategory.Kobold;
				// IDs 223 to 225 share the Kobold category and logic but start passive. With one
				// row, every random draw is Tackle.
				m_bActive		= false;

				// ロジックデータ
				addAttackTable(AttackType.Tackle,		DEFAULT_ATTACK_INTERVAL_TIME_FIRST,	80);	/* ぶつかり */		
				break;
		}

		// AI用のパラメータを更新
		updateLogicParam();

		// ラスボス専用情報を作成
		if (m_EnemyCategory == EnemyCategory.Demon3rd)
		{
			// クリスタル魔法発動クール
			m_CrystalMagicTimer	= new float[8];
			// Eight cooldowns, one per last-boss spell. Phase 200 maps each crystal element to a
			// short spell (cid 0, 2, 4, 6) and a long one (cid 1, 3, 5, 7).
			for (int i = 0; i < m_CrystalMagicTimer.Length; i++)
			{
				m_CrystalMagicTimer[i]	= 0;
			}
			m_CrystalMagicTimerAll	= 0;

			// クリスタル
			m_CrystalDataList	= new CrystalData[16];
			// Sixteen crystal slots. addCrystal fills them by event-point number across two areas
			// on Normal and three otherwise.
			for (int i = 0; i < m_CrystalDataList.Length; i++)
			{
				CrystalData	cd	= new CrystalData();
		
				cd.m_Obj		= null;
				cd.m_Timer		= 0.0f;
				cd.m_ReuseTimer	= 0.0f;

				m_CrystalDataList[i]	= cd;
			}

			// パワーボール
			m_PowerBallDataList	= new PowerBallData[4];
			// addPowerBall looks up the slot by (int)element, so the entry must be stored at index
			// i before the call. Each ball is created visible and hidden straight away;
			// updateCrystal shows it only while a matching crystal counts.
			for (int i = 0; i < m_PowerBallDataList.Length; i++)
			{
				PowerBallData	pbd	= new PowerBallData();

				// 最初に作成しておく
				pbd.m_Effect	= null;
				pbd.m_PosOffset.X	= 0;
				pbd.m_PosOffset.Y	= 0;
				pbd.m_PosOffset.Z	= 0;
				pbd.m_Rotate		= 0;
				pbd.m_Scale			= 1f;
				pbd.m_Distance.X	= 0;
				pbd.m_Distance.Y	= 0;
				pbd.m_bUse			= false;

				m_PowerBallDataList[i]	= pbd;

				// 白魔法、火魔法、氷魔法、雷魔法
				addPowerBall((ElementType)i);
	
				// フルで作成したら一度消しておく
				pbd.m_Effect.setVisible(false);
			}
			// The orbit angle restarts from zero when the boss initializes.
			m_PowerBallRotate	= 0.0f;

			// ワーク用属性リスト
			m_WorkElementList	= new ElementType[4];
			for (int i = 0; i < m_WorkElementList.Length; i++)
			{
				m_WorkElementList[i]	= ElementType.Invalid;
			}

			// The teleport override is cleared so the first teleport is random.
			m_TeleportPos.X		= 0;
			m_TeleportPos.Y		= 0;
			m_bSetTeleportPos	= false;
		}
		
		// **************************************
		// 登場ステート切り替え
		// **************************************
		changeState(State.Appear);
	}

	/**
	 * @brief	解放
	 */
	override public void onExit()
	{
		// 初期化していなければ、何もせずに抜ける
		if (!m_bInit)
		{
			// An object that was never initialized has nothing to release.
			return;
		}

		// ***********************************
		// ラスボス
		// ***********************************
		if (m_EnemyCategory == EnemyCategory.Demon3rd)
		{
			// クリスタル
			if (m_CrystalDataList != null)
			{
				for (int i = 0; i < m_CrystalDataList.Length; i++)
				{
					// Only references are dropped here; ending the crystal and ball objects
					// happens in end(). Because the lists are static, clearing them also clears
					// them for every other instance.
					m_CrystalDataList[i].m_Obj	= null;
					m_CrystalDataList[i]		= null;
				}
				m_CrystalDataList	= null;
			}

			// パワーボール
			if (m_PowerBallDataList != null)
			{
				for (int i = 0; i < m_PowerBallDataList.Length; i++)
				{
					m_PowerBallDataList[i].m_Effect	= null;
					m_PowerBallDataList[i]			= null;
				}
				m_PowerBallDataList	= null;
			}

			// ワーク用属性リスト
			m_WorkElementList	= null;
		}

		// The base release runs after the boss-only cleanup.
		base.onExit();
	}

	/**
	 * @brief	開始
	 */
	override public void onStart()
	{
		// リセット
		base.onStart();
	}

	/**
	 * @brief	フレーム前処理
	 */
	override public void onUpdatePre()
	{
		// 終了済みなら抜ける
		if (isEnd())
		{
			// Enemies that have already ended skip all state, movement and position updates.
			return;
		}

		// リセット
		base.onUpdatePre();

		// *****************************************
		// 行動別
		// *****************************************
		switch(m_State)
		{
			// Only Idle runs AI, through updateLogic. The other states advance their own
			// m_StatePhase each frame; several finish by switching to Idle, and the death states
			// call end().
			case State.Appear:			updateState_Appear();				break;
			case State.Idle:			updateState_Idle();					break;
			case State.Die:				updateState_Die();					break;
			case State.EventMove:		updateState_EventMove();			break;
			
			// 特殊
			case State.AppearSlimeChild:
				updateState_AppearSlimeChild();
				break;
			case State.EventGolemFall:
				updateState_EventGolemFall();
				break;
			case State.EventDemonDisappear1:
				updateState_EventDemonDisappear1();
				break;
			case State.EventDemonDisappear2:
				updateState_EventDemonDisappear2();
				break;
			case State.EventDemonAppearTeleport:
				updateState_EventDemonAppearTeleport();
				break;
			case State.EventCrystalAppear:
				updateState_EventCrystalAppear();
				break;
			case State.EventCrystalDisappear:
				updateState_EventCrystalDisappear();
				break;
		}

		// 移動ベクトル更新
		if (!m_bBound)
		{
			// The move vector is rebuilt every frame from m_MoveDir and getMoveSpeed. getMoveSpeed
			// returns 0 outside State.Idle, so enemies stand still during appear, death and event
			// states. While m_bBound is set, m_Move is left as it is.
			float	spd	= getMoveSpeed();
			
			m_Move.X	= m_MoveDir.X * spd;
			m_Move.Y	= m_MoveDir.Y * spd;
		}

		// 位置座標更新
		updateMove();
	}

	/**
	 * @brief	フレーム後処理
	 */
	override public void onUpdatePost()
	{
		// 終了済みなら抜ける
		if (isEnd())
		{
			return;
		}

		// リセット
		base.onUpdatePost();
	}

	/**
	 * @brief	描画
	 */
	override public void onRender()
	{
		// 非表示なら抜ける
		if (!m_bVisible)
		{
			return;
		}

		// 半透明値の高さを揃える処理
		if (m_bBoss)
		{
			// Keeps the common effect (the demon aura from StartDemonAura) at the boss's alpha, so
			// fades affect both together.
			Object_Effect	oe	= (Object_Effect)getReferenceObject(RefObjID.Effect_EnemyCommon);
			if (oe != null)
			{
				oe.setAlpha(getAlpha());
			}
		}

		// リセット
		base.onRender();
	}

	/**
	 * @brief	ダメージを受けた時の処理
	 */
	override public void onReceivedDamage(	Vector3	col_pos,
											ObjectBase	obj,
											AttackData	atk_data)
	{
		// 死んでいたら抜ける
		if (isDead())
		{
			// A hit on an enemy that is already dead is ignored, so the death handling runs once.
			return;
		}

		// リセット
		base.onReceivedDamage(col_pos, obj, atk_data);

		// ダメージデータ
		DamageData	dmg_data	= ObjectBase.s_DamageData;
		// The result of the hit is read from the static ObjectBase.s_DamageData after the base
		// call has processed it.
		if (dmg_data.m_bDead)
		{
			// 死亡イベント
			switch(m_ObjectID)
			{
				// Demons do not enter State.Die. IDs 219 and 221 only load an event script. IDs
				// 220 and 222 also start EventDemonDisappear1, whose fade-out starts when a
				// DisappearDemon event arrives. Every other ID takes the standard Die sequence.
				case 219:
					{
						// スクリプトを呼び出す
						ScriptEngine	se	= ScriptEngine.getInstance();
						se.load("db_event_data_S3A4_2.idb");
					}
					break;

				case 220:
					{
						// デーモン退場イベント１
						changeState(State.EventDemonDisappear1);

						// 難易度取得
						DifficultyType	df	= PlayData.getDifficultyType();

						// スクリプトを呼び出す
						ScriptEngine	se	= ScriptEngine.getInstance();
						// Difficulties other than Normal and Hard load no script here.
						switch(df)
						{
							case DifficultyType.Normal:	se.load("db_event_data_S3A4_3a.idb");	break;
							case DifficultyType.Hard:	se.load("db_event_data_S3A4_3b.idb");	break;
						}
					}
					break;

				case 221:
					{
						// スクリプトを呼び出す
						ScriptEngine	se	= ScriptEngine.getInstance();
						se.load("db_event_data_SP3P4_2.idb");
					}
					break;

				case 222:
					{
						// デーモン退場イベント１
						changeState(State.EventDemonDisappear1);

						// スクリプトを呼び出す
						ScriptEngine	se	= ScriptEngine.getInstance();
						se.load("db_event_data_SP3P4_3.idb");
					}
					break;

				default:
					// 標準の死亡状態へ移行
					changeState(State.Die);
					break;
			}
		} else
		{
			// 見つけた状態にしておく
			m_bCaution	= true;

			// ターゲットが見えていない場合は、自分が攻撃されてるとわかったら探索状態にして検索させない
			if ((obj != null) && (m_Target == null))
			{
				// ダメージを受けた方向に回転
				setMoveVectorFromPos(TelvefenUtility.DegToRad(360), TelvefenUtility.DegToRad(360), obj.getPos());

				// 状態リセット
				changeLogicType(LogicType.Idle);
				// A survived hit sets m_bCaution, but the search range widens only when
				// updateLogicParam next runs. With no target, the enemy turns toward the
				// attacker's position, restarts Idle logic and zeroes the search timer so
				// searchTarget scans on the next logic frame.
				changeLogicState(LogicState.Idle);

				// ターゲット検索(距離や角度も変化してるので)
				m_LogicSearchTimer	= 0;
			}
			
			// ラスボスの場合は、HPが削れたらパワーアップ
			if (m_EnemyCategory == EnemyCategory.Demon3rd)
			{
				// Accumulated only for Demon3rd. Phase 1901 of updateLogic_Demon3rd uses it to
				// shorten pauses.
				m_ReceiveDamage	+= dmg_data.m_Damage;
			}
		}
	}

	/**
	 * @brief	終了処理
	 */
	override public void end(	EndType type	= EndType.None,
								ObjectBase obj	= null)
	{
		// ラスボス用
		if (m_EnemyCategory == EnemyCategory.Demon3rd)
		{
			// クリスタル
			if (m_CrystalDataList != null)
			{
				for (int i = 0; i < m_CrystalDataList.Length; i++)
				{
					// Crystals end with EndType.Defeat and power balls with EndType.None. Each
					// reference is released before the object is told to end, and the slot is then
					// cleared.
					if (m_CrystalDataList[i].m_Obj != null)
					{
						// オブジェクトの参照を解除
						m_CrystalDataList[i].m_Obj.unreference(this);

						// オブジェクトに終了を伝える
						m_CrystalDataList[i].m_Obj.end(EndType.Defeat);

						// オブジェクトをクリア
						m_CrystalDataList[i].m_Obj	= null;
					}
				}
			}

			// パワーボール
			if (m_PowerBallDataList != null)
			{
				for (int i = 0; i < m_PowerBallDataList.Length; i++)
				{
					if (m_PowerBallDataList[i].m_Effect != null)
					{
						// オブジェクトの参照を解除
						m_PowerBallDataList[i].m_Effect.unreference(this);
	
						// オブジェクトに終了を伝える
						m_PowerBallDataList[i].m_Effect.end(EndType.None);
	
						// オブジェクトをクリア
						m_PowerBallDataList[i].m_Effect	= null;
					}
				}
			}
		}

		// リセット
		base.end(type, obj);
	}

	/**
	 *  @brief	マップ衝突すると呼び出される.
	 */
	override public void onCollideMap( Vector3 col_vec )
	{
		// 終了済みなら何もしない
		if (isEnd())
		{
			// Wall hits are ignored once the enemy has ended.
			return;
		}

		// ******************************************
		// 想定攻撃パターン別の挙動
		// ******************************************
		switch(m_LogicType)
		{
			case LogicType.Idle:
				if (m_LogicState == LogicState.MovePos)
				{
					// Only wandering (MovePos under LogicType.Idle) reacts to walls. After at
					// least 1 s of walking it stops and idles instead of pushing on for the full 5
					// s.
					if (m_LogicStateTimer >= 1.0f)
					{
						// Idコピー用のマップOBJとかぶった(とりあえずアイドルに切り替える)
						changeLogicState(LogicState.Idle);
					}
				}
				break;
		}
	}

	/**
	 *  @brief	アニメーションパターンセット
	 */
	 protected override void setAnimSet()
	 {
	 	// Index 0 holds the wait animations and index 1 the death animations. Index 2 is filled
	 	// only for golem IDs 211 to 218. IDs with no case below leave the entries unchanged.
	 	AnimSet.Data	data_0	= m_AnimSet.m_Data[ 0 ];
	 	AnimSet.Data	data_1	= m_AnimSet.m_Data[ 1 ];
	 	AnimSet.Data	data_2	= m_AnimSet.m_Data[ 2 ]; 	// 特殊アニメ用.

	// Each set maps the four CharaDir values to animation IDs.
	switch(m_ObjectID)
	{
		// ***************
		// スライム
		// ***************
		case 199:
		// IDs 199, 203 and 204 share one set and use the same IDs for wait and death; IDs 223 to
		// 225 reuse it again further down.
		case 203:
		case 204:
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 109;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 111;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 112;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 110;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 109;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 111;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 112;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 110;	// (右)
			break;

		case 200:	// スライムG
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 117;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 119;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 120;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 118;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 121;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 123;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 122;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 124;	// (右)
			break;

		case 201:	// スライムR
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 125;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 127;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 128;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 126;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 129;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 131;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 130;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 132;	// (右)
			break;

		case 202:	// スライムB
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 133;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 135;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 136;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 134;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 137;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 139;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 138;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 140;	// (右)
			break;

		// ***************
		// スライムエリート
		// ***************
		case 205:
		case 206:
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 141;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 143;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 144;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 142;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 141;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 143;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 144;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 142;	// (右)
			break;
		
		// ***************
		// コボルト
		// ***************
		case 207:	// コボルト１
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 149;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 151;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 152;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 150;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 153;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 155;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 154;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 156;	// (右)
			break;

		case 208:	// コボルト２
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 157;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 159;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 160;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 158;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 161;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 163;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 162;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 164;	// (右)
			break;

		case 209:	// コボルト３
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 165;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 167;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 168;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 166;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 169;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 171;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 170;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 172;	// (右)
			break;
			
		case 210:	// コボルト４
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 173;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 175;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 176;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 174;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 177;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 179;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 178;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 180;	// (右)
			break;

		// ******************
		// ゴーレム
		// ******************
		case 211:	// ゴーレム１
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 181;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 183;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 184;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 182;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 185;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 187;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 188;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 186;	// (右)

			// 落下
			data_2.m_AnimID[(int)CharaDir.Down]	= 189;	// (下)
			data_2.m_AnimID[(int)CharaDir.Up]	= 191;	// (上)
			data_2.m_AnimID[(int)CharaDir.Left]	= 192;	// (左)
			data_2.m_AnimID[(int)CharaDir.Right]	= 190;	// (右)
			break;

		case 212:	// ゴーレム２
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 193;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 195;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 196;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 194;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 197;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 199;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 200;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 198;	// (右)

			// 落下
			data_2.m_AnimID[(int)CharaDir.Down]	= 201;	// (下)
			data_2.m_AnimID[(int)CharaDir.Up]	= 203;	// (上)
			data_2.m_AnimID[(int)CharaDir.Left]	= 204;	// (左)
			data_2.m_AnimID[(int)CharaDir.Right]	= 202;	// (右)
			break;

		case 213:	// ゴーレム３
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 205;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 207;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 208;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 206;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 209;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 211;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 212;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 210;	// (右)

			// 落下
			data_2.m_AnimID[(int)CharaDir.Down]	= 213;	// (下)
			data_2.m_AnimID[(int)CharaDir.Up]	= 215;	// (上)
			data_2.m_AnimID[(int)CharaDir.Left]	= 216;	// (左)
			data_2.m_AnimID[(int)CharaDir.Right]	= 214;	// (右)
			break;

		case 214:	// ゴーレム４
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 217;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 219;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 220;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 218;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 221;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 223;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 224;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 222;	// (右)

			// 落下
			data_2.m_AnimID[(int)CharaDir.Down]	= 225;	// (下)
			data_2.m_AnimID[(int)CharaDir.Up]	= 227;	// (上)
			data_2.m_AnimID[(int)CharaDir.Left]	= 228;	// (左)
			data_2.m_AnimID[(int)CharaDir.Right]	= 226;	// (右)
			break;

		case 215:	// グレーゴーレム
		case 216:	// キング
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 229;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 231;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 232;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 230;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 233;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 235;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 236;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 234;	// (右)

			// 落下
			data_2.m_AnimID[(int)CharaDir.Down]	= 237;	// (下)
			data_2.m_AnimID[(int)CharaDir.Up]	= 239;	// (上)
			data_2.m_AnimID[(int)CharaDir.Left]	= 240;	// (左)
			data_2.m_AnimID[(int)CharaDir.Right]	= 238;	// (右)
			break;

		// ID 217 uses the same animation IDs as 213, and 218 the same as 214.
		case 217:	// ナイトゴーレム
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 205;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 207;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 208;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 206;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 209;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 211;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 212;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 210;	// (右)

			// 落下
			data_2.m_AnimID[(int)CharaDir.Down]	= 213;	// (下)
			data_2.m_AnimID[(int)CharaDir.Up]	= 215;	// (上)
			data_2.m_AnimID[(int)CharaDir.Left]	= 216;	// (左)
			data_2.m_AnimID[(int)CharaDir.Right]	= 214;	// (右)
			break;

		case 218:	// ナイトキング
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 217;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 219;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 220;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 218;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 221;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 223;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 224;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 222;	// (右)

			// 落下
			data_2.m_AnimID[(int)CharaDir.Down]	= 225;	// (下)
			data_2.m_AnimID[(int)CharaDir.Up]	= 227;	// (上)
			data_2.m_AnimID[(int)CharaDir.Left]	= 228;	// (左)
			data_2.m_AnimID[(int)CharaDir.Right]	= 226;	// (右)
			break;

		// ******************
		// デーモン
		// ******************
		case 219:	// デーモン
		case 220:	// アーク
		case 221:	// アークEX
		case 222:	// ラスボス
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 241;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 243;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 242;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 244;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 245;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 247;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 246;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 248;	// (右)
			break;

		// ***************
		// クリスタル
		// ***************
		case 258:
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 250;	// (下)
			// Crystal IDs use a single animation for all four directions in each set.
			data_0.m_AnimID[(int)CharaDir.Up]	= 250;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 250;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 250;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 250;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 250;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 250;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 250;	// (右)
			break;

		case 259:
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 251;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 251;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 251;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 251;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 251;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 251;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 251;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 251;	// (右)
			break;

		case 260:
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 252;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 252;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 252;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 252;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 251;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 251;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 251;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 251;	// (右)
			break;

		case 261:
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 253;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 253;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 253;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 253;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 253;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 253;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 253;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 253;	// (右)
			break;

		// *******************
		// 移動ザコ敵
		// *******************
		case 223:
		case 224:
		case 225:	// 強スライム
			// 待機
			data_0.m_AnimID[(int)CharaDir.Down]	= 109;	// (下)
			data_0.m_AnimID[(int)CharaDir.Up]	= 111;	// (上)
			data_0.m_AnimID[(int)CharaDir.Left]	= 112;	// (左)
			data_0.m_AnimID[(int)CharaDir.Right]	= 110;	// (右)

			// 死亡
			data_1.m_AnimID[(int)CharaDir.Down]	= 109;	// (下)
			data_1.m_AnimID[(int)CharaDir.Up]	= 111;	// (上)
			data_1.m_AnimID[(int)CharaDir.Left]	= 112;	// (左)
			data_1.m_AnimID[(int)CharaDir.Right]	= 110;	// (右)
			break;

	}
	}

	/**
	 * @brief	イベント処理
	 */
	override public void procEvent(	ObjectEventID	ev,
									ObjectBase	obj		= null,
									int			param	= 0)
	{
		// Events not handled here go to the base class.
		switch(ev)
		{
			case ObjectEventID.ShowAppear:	// 表示するだけ
				// Show and Hide both switch straight to Idle and skip the Appear animation.
				setVisible(true);
				changeState(State.Idle);	// 待機へ変更
				break;

			case ObjectEventID.HideAppear:	// 隠すだけ
				setVisible(false);
				changeState(State.Idle);	// 待機へ変更
				break;

			case ObjectEventID.RoarLink:	// ワオーンリンク
				// Only enemies without a target respond. They become cautious, recompute the
				// widened search range, face the roaring enemy passed as obj, restart Idle logic
				// and search on the next logic frame.
				if (m_Target == null)
				{
					// 見つけた状態にしておく
					m_bCaution	= true;
					updateLogicParam();

					// ダメージを受けた方向に回転
					setMoveVectorFromPos(TelvefenUtility.DegToRad(360), TelvefenUtility.DegToRad(360), obj.getPos());

					// 状態リセット
					changeLogicType(LogicType.Idle);
					changeLogicState(LogicState.Idle);

					// ターゲット検索(距離や角度も変化してるので)
					m_LogicSearchTimer	= 0;
				}
				break;

			case ObjectEventID.ForceLink:	// ラスボスリンク
				// Unlike RoarLink, this faces the player rather than the sender and sets the
				// search timer to DEFAULT_SEARCH_TIME (2 s) instead of zero. m_bForceLink makes
				// updateLogicParam use 360 degrees and 9999 distance.
				if (m_Target == null)
				{
					// ラスボスのリンクは設定したら、倒すまで有効
					m_bForceLink	= true;
					updateLogicParam();

					// プレイヤーの方向に回転
					var objPlayer = ObjectMan.getInstance().getPlayer();
					setMoveVectorFromPos(TelvefenUtility.DegToRad(360), TelvefenUtility.DegToRad(360), objPlayer.getPos());

					// 状態リセット
					changeLogicType(LogicType.Idle);
					changeLogicState(LogicState.Idle);

					// ターゲット検索(距離や角度も変化してるので)
					m_LogicSearchTimer	= DEFAULT_SEARCH_TIME;
				}
				break;

			// *******************************************
			// 個別対応用
			// *******************************************
			case ObjectEventID.AppearSlimeChild:	// スライムの子供が出現する
				changeState(State.AppearSlimeChild);
				break;

			case ObjectEventID.FallGolem:	// ゴーレムが落下
				changeMode(Mode.Event);
				changeState(State.EventGolemFall);
				break;
	
			case ObjectEventID.AppearDemon:	// デーモン出現.
				setVisible(true);	// 表示
				// Clears any offset, scale or alpha left by earlier fades, so the demon appears at
				// normal size and full opacity.
				setPosOffset(0, 0, 0);
				setScale(1.0f, 1.0f);
				setAlpha(1.0f);
				changeState(State.Idle);
				break;

			case ObjectEventID.DisappearDemon:	// デーモン消滅＋死亡.
				changeState(State.EventDemonDisappear2);
				break;

			case ObjectEventID.StartDemonAura:	// デーモンの炎エフェクト表示
				// The aura rides on this enemy and is kept under RefObjID.Effect_EnemyCommon.
				// procReleaseReferenceObject ends it, and onRender copies the boss's alpha onto
				// it.
				Object_Effect oe = ObjectMan.getInstance().addEffect(EffectID.DemonAura, 1000);
				if (oe != null)
				{
					oe.setPosOffset(0, -1f, 0);	// 補正
					oe.setScale(m_ObjData.m_BaseScale);
					oe.setRideObject(this);	// 自分に乗せる
		
					// 参照を持っておく
					setReferenceObject(RefObjID.Effect_EnemyCommon, oe);
				}
				break;	
	
			case ObjectEventID.AppearDemonTeleport:	// デーモンがテレポートして出現する
				changeState(State.EventDemonAppearTeleport);
				break;

			case ObjectEventID.CrystalAppear:	// クリスタルを出現させる
				changeState(State.EventCrystalAppear);
				break;

			case ObjectEventID.CrystalDisappear:	// クリスタルを消滅させる
				changeState(State.EventCrystalDisappear);
				break;

			// 基底呼び出し
			default:
				// Events not handled here go to the base class.
				base.procEvent(ev, obj, param);
				break;
		}
	}

	/**
	 * @brief	参照している他OBJにオブジェクトが解放されたことを伝える
	 * @param	obj	この参照を解除するオブジェクト
	 */
	override public void releaseReference(ObjectBase obj)
	{
		// nullは無視
		if (obj == null)
		{
			// Called when a referenced object is going away. For Demon3rd it clears the matching
			// crystal or power-ball slot before the base release runs.
			return;
		}

		// ラスボス用
		if (m_EnemyCategory == EnemyCategory.Demon3rd)
		{
			// クリスタル
			if (m_CrystalDataList != null)
			{
				for (int i = 0; i < m_CrystalDataList.Length; i++)
				{
					// A released crystal slot is blocked for CRYSTAL_REUSE_WAIT_TIME (60 s), which
					// updateCrystal counts down, before addCrystal may fill it again.
					if (obj == m_CrystalDataList[i].m_Obj)
					{
						// オブジェクトの参照を解除
						m_CrystalDataList[i].m_Obj.unreference(this);

						// オブジェクトをクリア
						m_CrystalDataList[i].m_Obj	= null;
	
						// 死亡した時はすぐに復活できない
						m_CrystalDataList[i].m_ReuseTimer	= CRYSTAL_REUSE_WAIT_TIME;
					}
				}
			}

			// パワーボール
			if (m_PowerBallDataList != null)
			{
				for (int i = 0; i < m_PowerBallDataList.Length; i++)
				{
					// The ball slot loses its effect object; its m_bUse flag is left as it was.
					if (obj == m_PowerBallDataList[i].m_Effect)
					{
						// オブジェクトの参照を解除
						m_PowerBallDataList[i].m_Effect.unreference(this);
	
						// オブジェクトをクリア
						m_PowerBallDataList[i].m_Effect	= null;
					}
				}
			}
		}

		// リセット
		base.releaseReference(obj);
	}

	/**
	 * @brief	移動速度を返す(m/s)
	 * @retval	移動速度
	 */
	override public float getMoveSpeed()
	{
		// 移動出来ない場合は、速度0で返す
		if (!isEnableMove())
		{
			return 0.0f;
		}

		// スーパークラス呼び出し
		float	spd	= base.getMoveSpeed();

		// The multipliers stack, so a dashing tackle moves at 1.5 * 2 = 3 times the base speed.
		if (m_bDash)
		{
			spd	*= 1.5f;
		}

		if (m_bTackle)
		{
			spd	*= 2f;
		}

		return spd;
	}

	/**
	 * @brief	攻撃として判定するか
	 * @retval	true:判定する, false:判定しない
	 */
	override public bool isValidColision_Attack()
	{
		// Both attack and damage collision need isReceiveDamage. An enemy therefore neither hurts
		// nor can be hurt outside State.Idle, which covers appear, death and event animations.
		return (base.isValidColision_Attack() && isReceiveDamage());
	}

	/**
	 * @brief	被ダメ判定をするか
	 * @retval	true:判定する, false:判定しない
	 */
	override public bool isValidColision_Damage()
	{
		return (base.isValidColision_Damage() && isReceiveDamage());
	}

	/**
	 * @brief	移動できるか
	 */
	 override public bool isEnableMove()
	 {
	 	// 終了していたら動けない
		if (isEnd())
		{
			return false;
		}

		// 待機状態以外では動かない
		if (m_State != State.Idle)
		{
			// Any state other than Idle blocks movement, which makes getMoveSpeed return 0.
			return false;
		}
		
		// 更に基底の判定もパス
		return base.isEnableMove();
	 }

	/**
	 * @brief	ターゲット設定
	 */
	public override void setTarget(ObjectBase obj)
	{
		// ターゲットオブジェクト有効
		if (obj != null)
		{
			// A real target copies its position and marks the target valid.
			m_TargetPos.Xyz	= obj.getPos().Xyz;
			m_bValidTarget	= true;
		} else
		// ターゲットオブジェクト無効
		{
			// 前回のターゲットの座標を保持しておく
			if(m_Target != null)
			{
				// When the target is cleared, its current position is saved first, so m_TargetPos
				// holds the last seen spot. m_bValidTarget is not touched here.
				m_TargetPos.Xyz	= m_Target.getPos().Xyz;
			}
		}

		// リセット
		base.setTarget(obj);
	}
	
	// *********************************************************
	// PRIVATE関数
	// *********************************************************
	/**
	 * @brief	ダメージを受け付けられるか
	 * @retval	true:受けつける, false受け付けれない
	 */
	protected override bool isReceiveDamage()
	{
		// 終了後は受け付けない
		if (isEnd())
		{
			return false;
		}

		// 起動直後は受け付けない
		if (m_State != State.Idle)
		{
			// Only State.Idle accepts damage, so appear and event animations cannot be interrupted
			// by hits.
			return false;
		}

		return true;
	}

	/**
	 * @brief	"出現"状態の更新
	 */
	void updateState_Appear()
	{
		// Appear runs in three phases: setup, a 0.4 s drop-and-stretch, and a 1 s wait at full
		// size before Idle.
		float	worldDt	= TelvefenSystem.getFrameTimeF();
		switch(m_StatePhase)
		{
			case 0:
				{
					// 表示
					setVisible(true);
					// Starts 10 base-scale units above the ground, squashed to scale (0, 2) and
					// fully transparent.
					setPosOffset(0f, -10*m_ObjData.m_BaseScale, 0f);
					setScale(0f, 2f);
					setAlpha(0f);

					// エフェクト生成
					EffectID	eid	= EffectID.Invalid;
					// Demon and crystal categories match no case here, so eid stays
					// EffectID.Invalid.
					switch(m_EnemyCategory)
					{
						case EnemyCategory.Slime:		eid	= EffectID.EnemyLight_Slime;	break;
						case EnemyCategory.SlimeBoss:	eid	= EffectID.EnemyLight_Slime;	break;
						case EnemyCategory.SlimeBossChild:	eid	= EffectID.EnemyLight_Slime;	break;
						case EnemyCategory.Kobold:		eid	= EffectID.EnemyLight_Kobold;	break;
						case EnemyCategory.Golem:		eid	= EffectID.EnemyLight_Golem;	break;
						case EnemyCategory.GolemBoss:		eid	= EffectID.EnemyLight_Golem;	break;
					}

					Object_Effect oe	= ObjectMan.getInstance().addEffect(eid, 1000);
					if (oe != null)
					{
						oe.setScale(m_ObjData.m_BaseScale);
						oe.setRideObject(this);	// 自分に乗せる
		
						// 参照を持っておく
						setReferenceObject(RefObjID.Effect_Appear, oe);
					}

					m_StateTimer	= 0.4f;
					m_StatePhase++;
				}
				break;

			case 1:
				m_StateTimer	-= worldDt;
				if (m_StateTimer > 0)
				{
					// p runs from 0 to 1 over 0.4 s. At p = 0.5 the offset is -5*scale, the scale
					// is (0.5, 1.5) and alpha is 0.5, so the sprite drops into place while
					// stretching back to (1, 1).
					float	p	= 1.0f - m_StateTimer/0.4f;	// 進捗
					
					// 位置/スケール/α
					float	p_y	= (-10*m_ObjData.m_BaseScale)*(1f-p);
					float	s_x	= 0 + (1)*(p);
					float	s_y	= 2 + (-1)*(p);
					float	a	= 0*(1f-p) + 1*(p);

					// セット
					setPosOffset(0f, p_y, 0f);
					setScale(s_x, s_y);
					setAlpha(a);
				} else
				{
					// セット
					setPosOffset(0f, 0, 0f);
					setScale(1.0f, 1.0f);
					setAlpha(1.0f);

					// Then holds for 1 s at full size before acting.
					m_StateTimer	= 1.0f;
					m_StatePhase++;
				}
				break;

			// 行動前待機
			case 2:
				m_StateTimer	-= worldDt;
				// After the wait the appear effect reference is released and AI starts.
				if (m_StateTimer <= 0)
				{
					// 不要になった登場エフェクトを解放
					setReferenceObject(RefObjID.Effect_Appear, null);
				
					// アイドルへ変更
					changeState(State.Idle);
				}
				break;
		}
	}

	/**
	 * @brief	"待機"状態の更新
	 */
	void updateState_Idle()
	{
		// ロジック仕様

		updateLogic();
	}

	/**
	 * @brief	"死亡"状態の更新
	 */
	void updateState_Die()
	{
		float	worldDt	= TelvefenSystem.getFrameTimeF();
		switch(m_StatePhase)
		{
			case 0:
				// エフェクト生成
				Object_Effect oe	= ObjectMan.getInstance().addEffect(EffectID.EnemyDisappear, 1000);
				// The disappear effect rides on the enemy and is kept as a reference until phase
				// 3.
				if (oe != null)
				{
					oe.setScale(m_ObjData.m_BaseScale);
					oe.setRideObject(this);	// 自分に乗せる
				
					// 参照を持っておく
					setReferenceObject(RefObjID.Effect_Disappear, oe);
				}

				// 震わせる
				if (m_bBoss)
				{
					float	offset_x	= 0*m_ObjData.m_BaseScale;
					float	offset_y	= 5*m_ObjData.m_BaseScale;
					startShake(0.0f, offset_x, offset_y);
				}

				// Timeline for non-bosses: 0 s pause, 0.25 s fade, 0.25 s wait. For bosses: 0.5 s
				// of shaking, a 2 s fade and a 0.5 s wait, about 3 s in all.
				m_StateTimer	= m_bBoss ? 0.5f : 0.0f;
				m_StatePhase++;
				break;

			case 1:
				m_StateTimer	-= worldDt;
				if (m_StateTimer <= 0)
				{
					m_StateTimer	= m_bBoss ? 2.0f : 0.25f;	// 消える時間をボスのみ変更
					m_StatePhase++;
				}
				break;

			case 2:
				m_StateTimer	-= worldDt;
				if (m_StateTimer > 0)
				{
				
					// The divisor must match the duration chosen in phase 1. At p = 0.5 the scale
					// is (0.5, 1.5) and alpha is 0.5.
					float	p	= 1.0f - m_StateTimer/(m_bBoss ? 2.0f : 0.25f);	// 進捗

					// スケール/α
					float	s_x	= 1 - 1*p;
					float	s_y	= 1 + 1*p;
					float	a	= 1 - 1*p;

					// セット
					setScale(s_x, s_y);
					setAlpha(a);
				} else
				{
					// セット
					setScale(0f, 2f);
					setAlpha(0f);

					// アイテム生成
					if ((m_ObjectID != 204) && (m_ObjectID != 206) && (m_ObjectID != 258) && (m_ObjectID != 259) && (m_ObjectID != 260) && (m_ObjectID != 261))
					{
						// Slime children 204 and 206 and the crystals drop nothing; every other ID
						// drops its items once the fade completes.
						dropItemAll();
					}

					if (m_bBoss)
					{
						endShake();
					}

					m_StateTimer	= m_bBoss ? 0.5f : 0.25f;
					m_StatePhase++;
				}
				break;

			// 行動前待機
			case 3:
				m_StateTimer	-= worldDt;
				// After the final wait the effect is released, the kill count goes up by one and
				// the enemy ends as defeated.
				if (m_StateTimer <= 0)
				{
					// 不要になった登場エフェクトを解放
					setReferenceObject(RefObjID.Effect_Disappear, null);

					// 倒した数を1増加
					PlayData.incEnemyDestroyCount();
				
					// 終了
					end(EndType.Defeat);
				}
				break;
		}
	}

	/**
	 * @brief	"スライムの子供出現"状態の更新
	 */
	void updateState_AppearSlimeChild()
	{
		// A child slime grows from half size and half alpha to full over 0.25 s, then goes
		// straight to Idle with no wait.
		float	worldDt	= TelvefenSystem.getFrameTimeF();
		switch(m_StatePhase)
		{
			case 0:
				// 表示
				setVisible(true);
				setScale(0.5f, 0.5f);
				setAlpha(0.5f);

				m_StateTimer	= 0.25f;
				m_StatePhase++;
				break;

			case 1:
				m_StateTimer	-= worldDt;
				if (m_StateTimer > 0)
				{
					float	p	= 1.0f - m_StateTimer/0.25f;	// 進捗
					
					// 位置/スケール/α
					float	s_x	= 0.5f + (0.5f)*(p);
					float	s_y	= 0.5f + (0.5f)*(p);
					float	a	= 0.5f + (0.5f)*(p);

					// セット
					setScale(s_x, s_y);
					setAlpha(a);
				} else
				{
					// セット
					setScale(1.0f, 1.0f);
					setAlpha(1.0f);

					// アイドルへ変更
					changeState(State.Idle);
				}
				break;
		}
	}

	/**
	 * @brief	"ゴーレム落下"状態の更新
	 */
	void updateState_EventGolemFall()
	{
		float	worldDt	= TelvefenSystem.getFrameTimeF();
		switch(m_StatePhase)
		{
			case 0:
				{
					// 表示
					setVisible(true);
					// The golem starts 544 units up and falls linearly to 0 over 0.4 s. Here p
					// runs from 1 down to 0, the reverse of the other fades.
					setPosZ(544f);
					setScale(1f, 1f);
					setAlpha(1f);

					// エフェクト生成
					Object_Effect oe	= ObjectMan.getInstance().addEffect(EffectID.EnemyLight_Golem, 1000);
					if (oe != null)
					{
						oe.setScale(m_ObjData.m_BaseScale);
						oe.setRideObject(this);	// 自分に乗せる
		
						// 参照を持っておく
						setReferenceObject(RefObjID.Effect_Appear, oe);
					}

					m_StateTimer	= 0.4f;
					m_StatePhase++;
				}
				break;

			case 1:
				m_StateTimer	-= worldDt;
				if (m_StateTimer > 0)
				{
					// At p = 0.5 the golem is 272 units up.
					float	p	= m_StateTimer / 0.4f;	// 進捗
					
					// 位置/スケール/α
					float	p_z	= 544f*p;

					// セット
					setPosZ(p_z);
				} else
				{
					// セット
					setPosZ(0);

					// SkipならShakeはやめる.
					if (!ScriptEngine.getInstance().isSkip())
					{
						// The camera shake is skipped while the script is skipping; the landing
						// sound still plays.
						Camera.getInstance().startShake(0.8f, 15f, 15f);
					}
					// SE
					TelvefenSoundMan.playSe(SeID.earth_strike, 1.0f);

					m_StateTimer	= 1.0f;
					m_StatePhase++;
				}
				break;

			// 行動前待機
			case 2:
				m_StateTimer	-= worldDt;
				if (m_StateTimer <= 0)
				{
					// 不要になった登場エフェクトを解放
					setReferenceObject(RefObjID.Effect_Appear, null);
				
					// アイドルへ変更
					changeState(State.Idle);
				}
				break;
		}
	}

	/**
	 * @brief	"デーモン消滅1"状態の更新
	 */
	void updateState_EventDemonDisappear1()
	{
		// Runs once: it spawns the disappear effect and starts a shake. It then stays at phase 1,
		// which has no case, so the demon holds still until a DisappearDemon event switches to
		// EventDemonDisappear2.
		switch(m_StatePhase)
		{
			case 0:
				{
					// 表示
					setScale(1.0f, 1.0f);
					setAlpha(1.0f);

					// エフェクト生成
					Object_Effect oe	= ObjectMan.getInstance().addEffect(EffectID.EnemyDisappear, 1000);
					if (oe != null)
					{
						oe.setScale(m_ObjData.m_BaseScale);
						oe.setRideObject(this);	// 自分に乗せる
				
						// 参照を持っておく
						setReferenceObject(RefObjID.Effect_Disappear, oe);
					}

					// 震わせる
					float	offset_x	= 0*m_ObjData.m_BaseScale;
					float	offset_y	= 5*m_ObjData.m_BaseScale;
					startShake(0.0f, offset_x, offset_y);
	
					// Phase 1 has no case here, which keeps the demon frozen and shaking.
					m_StatePhase++;
				}
				break;
		}
	}

	/**
	 * @brief	"デーモン消滅2"状態の更新
	 */
	void updateState_EventDemonDisappear2()
	{
		float	worldDt	= TelvefenSystem.getFrameTimeF();
		switch(m_StatePhase)
		{
			case 0:
				// Fades over 2 s, drops items, stops the shake started by EventDemonDisappear1,
				// waits 0.5 s, then counts the kill and ends.
				m_StateTimer	= 2.0f;
				m_StatePhase++;
				break;

			case 1:
				m_StateTimer	-= worldDt;
				if (m_StateTimer > 0)
				{
					float	dissolveTime	= 2.0f;
					float	p	= 1.0f - m_StateTimer/dissolveTime;	// 進捗

					// スケール/α
					float	s_x	= 1 - 1*p;
					float	s_y	= 1 + 1*p;
					float	a	= 1 - 1*p;

					// セット
					setScale(s_x, s_y);
					setAlpha(a);
				} else
				{
					// セット
					setScale(0f, 2f);
					setAlpha(0f);

					// アイテム生成
					dropItemAll();
					
					// Ends the shake started in EventDemonDisappear1.
					endShake();

					m_StateTimer	= 0.5f;
					m_StatePhase++;
				}
				break;

			// 行動前待機
			case 2:
				m_StateTimer	-= worldDt;
				if (m_StateTimer <= 0)
				{
					// 不要になった登場エフェクトを解放
					setReferenceObject(RefObjID.Effect_Disappear, null);

					// 倒した数を1増加
					PlayData.incEnemyDestroyCount();

					// 終了
					end(EndType.Defeat);
				}
				break;
		}
	}

	/**
	 * @brief	"デーモン出現テレポート"状態の更新
	 */
	void updateState_EventDemonAppearTeleport()
	{
		float	worldDt	= TelvefenSystem.getFrameTimeF();
		switch(m_StatePhase)
		{
			case 0:
				// 表示
				setScale(0f, 2f);
				setAlpha(0f);
				setVisible(true);

				// テレポートSE(再生位置は自分の座標を指定して未ロード時にスクリプトをストップさせない)
				TelvefenSoundMan.playSe(SeID.warp_2, m_Pos, 1.0f); 	// 再生開始フレームによってはスキップ時に鳴りすぎ
				// Stretches in from (0, 2) to (1, 1) over 0.2 s, like the arrival half of
				// updateDemonTeleport, then returns to Idle with no extra wait.
				m_StateTimer	= 0.2f;
				m_StatePhase++;
				break;

			case 1:
				m_StateTimer	-= worldDt;
				if (m_StateTimer > 0)
				{
					float	p	= 1.0f - m_StateTimer/0.2f;	// 進捗
					
					// スケール/α
					float	s_x	= 0f + (1)*(p);
					float	s_y	= 2f + (-1)*(p);
					float	a	= 0f + (1)*(p);

					setScale(s_x, s_y);
					setAlpha(a);
				} else
				{
					// セット
					setScale(1.0f, 1.0f);
					setAlpha(1.0f);
				
					m_StatePhase++;
				}
				break;

			// 行動再開
			case 2:
				changeState(State.Idle);
				break;
		}
	}

	/**
	 * @brief	"クリスタル出現"状態の更新
	 */
	void updateState_EventCrystalAppear()
	{
		float	worldDt	= TelvefenSystem.getFrameTimeF();
		switch(m_StatePhase)
		{
			case 0:
				// 表示
				setScale(0f, 2f);
				setAlpha(0f);
				setVisible(true);

				// Crystals pop in over 0.2 s. addCrystal starts this state through
				// ObjectEventID.CrystalAppear.
				m_StateTimer	= 0.2f;
				m_StatePhase++;
				break;

			case 1:
				m_StateTimer	-= worldDt;
				if (m_StateTimer > 0)
				{
					float	p	= 1.0f - m_StateTimer/0.2f;	// 進捗
					
					// スケール/α
					float	s_x	= 0f + (1)*(p);
					float	s_y	= 2f + (-1)*(p);
					float	a	= 0f + (1)*(p);

					setScale(s_x, s_y);
					setAlpha(a);
				} else
				{
					// セット
					setScale(1.0f, 1.0f);
					setAlpha(1.0f);
				
					m_StatePhase++;
				}
				break;

			// 行動再開
			case 2:
				changeState(State.Idle);
				break;
		}
	}

	/**
	 * @brief	"クリスタル消滅"状態の更新
	 */
	void updateState_EventCrystalDisappear()
	{
		float	worldDt	= TelvefenSystem.getFrameTimeF();
		switch(m_StatePhase)
		{
			case 0:
				// 表示
				setScale(1.0f, 1.0f);
				// Alpha rises from 0 to 1 while the scale goes from (1, 1) to (0, 2). On the frame
				// after the fade, end(EndType.Defeat) is called.
				setAlpha(0.0f);
				setVisible(true);
				m_StateTimer	= 0.2f;
				m_StatePhase++;
				break;

			case 1:
				m_StateTimer	-= worldDt;
				if (m_StateTimer > 0)
				{
					float	p	= 1.0f - m_StateTimer/0.2f;	// 進捗
					
					// スケール/α
					float	s_x	= 1f + (-1)*(p);
					float	s_y	= 1f + (1)*(p);
					float	a	= 0f + (1)*(p);

					setScale(s_x, s_y);
					setAlpha(a);
				} else
				{
					// セット
					setScale(0.0f, 2.0f);
					setAlpha(1.0f);

					// 死んで消滅する
					m_StatePhase++;
				}
				break;

			// 行動再開
			case 2:
				// Ends as defeated one frame after the fade completes.
				end(EndType.Defeat);
				break;
		}
	}
	
	/**
	 * @brief	ロジック更新
	 */
	void updateLogic()
	{
		// ゲーム停止中は動かない
		if (PlayData.isGamePause())
		{
			// While the game is paused neither timers nor decisions advance.
			return;
		}

		float	worldDt	= TelvefenSystem.getFrameTimeF();

		// 各種タイマー
		if (m_LogicSearchTimer > 0)
		{
			// Both timers are clamped at zero, so their <= 0 checks stay true until something
			// resets them.
			m_LogicSearchTimer	-= worldDt;
			if (m_LogicSearchTimer <= 0)
			{
				m_LogicSearchTimer	= 0;
			}
		}

		if (m_AttackIntervalTimer > 0)
		{
			m_AttackIntervalTimer	-= worldDt;
			if (m_AttackIntervalTimer <= 0)
			{
				m_AttackIntervalTimer	= 0;
			}
		}

		// ターゲットが遮蔽物で遮られている場合、標的ない外にする
		if (m_Target != null)
		{
			Vector3	atkpos1	= TelvefenWork.Vector3.work1;
			// If map collision lies between this enemy and its target, the target object is
			// dropped. m_TargetPos and m_bValidTarget are kept, so movement and attacks still use
			// the last seen position.
			if (Map.getInstance().checkThroughCollision(out atkpos1, m_Pos, m_Target.getPos(), 1.0f, MapCheckBit.Both|MapCheckBit.Ground))
			{
				// ターゲットは見つからなかったことにする
				setTarget(null);
			}
		}
		
		// ターゲット情報更新
		updateTargetInfo();

		// 想定攻撃パターンを決定
		bool	bSearch	= false;
		// Each category method returns true when it gives up on its target. The demon and crystal
		// methods always return false.
		switch(m_EnemyCategory)
		{
			case EnemyCategory.Slime:				bSearch	= updateLogic_Slime();				break;
			case EnemyCategory.SlimeBoss:			bSearch	= updateLogic_SlimeBoss();			break;
			case EnemyCategory.SlimeBossChild:			bSearch	= updateLogic_SlimeBossChild();			break;
			case EnemyCategory.Kobold:				bSearch	= updateLogic_Kobold();				break;
			case EnemyCategory.Golem:				bSearch	= updateLogic_Golem();				break;
			case EnemyCategory.GolemBoss:			bSearch	= updateLogic_GolemBoss();			break;
			case EnemyCategory.Demon1st:			bSearch	= updateLogic_Demon1st();			break;
			case EnemyCategory.Demon2nd:			bSearch	= updateLogic_Demon2nd();			break;
			case EnemyCategory.Demon3rd:			bSearch	= updateLogic_Demon3rd();			break;
			case EnemyCategory.Crystal:				bSearch	= updateLogic_Crystal();			break;
		}

		if (bSearch)
		{
			// ターゲットを処理
			setTarget(null);
			// Giving up clears both the target and its validity, so the next chase needs a fresh
			// searchTarget hit.
			m_bValidTarget	= false;

			// 見失エフェクトを再生
			Object_Effect oe	= ObjectMan.getInstance().addEffect(EffectID.PlayerLost, 1000);
			if (oe != null)
			{
				oe.setPosOffset(0, 0, m_ObjData.m_BaseHeight*3);
				oe.setRideObject(this);	// 自分に乗せる
			}

			// 仕様を切り替える
			m_bCaution	= false;
			// Dropping caution and recomputing shrinks the search range back to the category
			// default before Idle logic restarts.
			updateLogicParam();
			changeLogicType(LogicType.Idle);
		}

		// 移動して状態なら移動を開始する
		m_LogicTypeTimer	+= worldDt;
		// The timers advance after the category logic, so a timer reset to 0 there reads one
		// frame's time at the next check.
		m_LogicStateTimer	+= worldDt;

		// 行動状態の更新処理
		switch(m_LogicState)
		{
			// Only these four states have handlers; LogicState.None, used by the demons, does
			// nothing here.
			case LogicState.Idle:		updateLogicState_Idle();		break;
			case LogicState.MoveTarget:	updateLogicState_MoveTarget();	break;
			case LogicState.MovePos:	updateLogicState_MovePos();		break;
			case LogicState.Attack:		updateLogicState_Attack();		break;
		}
	}

	/**
	 * @brief	(下っ端スライム用)ロジックコア
	 */
	bool updateLogic_Slime()
	{
		// Idle searches while active or alerted. MoveNear chases and may throw a SlimeShot on the
		// way. Attack enters LogicState.Attack while the target is inside the outer radius.
		// Returning true makes updateLogic forget the target.
		bool	end	= false;
		switch(m_LogicType)
		{
			/* とりあえず待機中 */
			case LogicType.Idle:
				// searchTarget(true) shows the found effect above the head when it finds a player.
				if ((m_bActive) || (m_bCaution))
				{
					// ターゲット検索
					searchTarget(true);

					// 標的を見つけた
					if (m_Target != null)
					{
						// 索敵して近づいてくる
						changeLogicType(LogicType.MoveNear);
					}
				}
				break;

			/* 標的を追跡 */
			case LogicType.MoveNear:
				// Without a valid target the chase ends. Inside the inner radius the logic moves
				// on to the attack type.
				if (m_bValidTarget)
				{
					// ターゲットとの距離が攻撃可能な距離なら攻撃へ
					if (m_bAttackDistanceMinSqr)
					{
						// 攻撃が可能なら攻撃してみる
						if (m_Target != null)
						{
							changeLogicType(LogicType.Attack);
						} else
						// 攻撃出来る対象がいない
						{
							end	= true;
						}
					} else
					{
						// ターゲットを狙っていない場合は狙う
						if (m_LogicState != LogicState.MoveTarget)
						{
							// 少しターゲットに近づいて動けなくなった場合はあきらめる
							if ((m_LogicStatePrev == LogicState.MoveTarget) && (m_MoveDistanceSqr < getMoveSpeed() * LOGIC_GIVE_UP_MOVE_RATE))
							{
								// Gives up when the state just left was MoveTarget and
								// m_MoveDistanceSqr is below
								// getMoveSpeed()*LOGIC_GIVE_UP_MOVE_RATE. For example, a speed of
								// 60 gives a limit of 300.
								end	= true;
							} else
							{
								// Each time MoveTarget lapses it is entered again, which restarts
								// its 5 s cap.
								changeLogicState(LogicState.MoveTarget);

								// ターゲットが見えた状態で移動してる場合はネトネトを投げる
								if (m_AttackIntervalTimer <= 0)
								{
									createBullet(AttackType.SlimeShot);

									// 攻撃間隔タイマーをセットし直す
									AttackTableData		atd	= getAttackTable(AttackType.SlimeShot);
									// The cooldown becomes the SlimeShot row interval times 0.7 +
									// 0.3*getRandRate(). A 3 s interval at rate 0.5 gives 3*0.85 =
									// 2.55 s.
									m_AttackIntervalTimer	= atd.m_Interval * (0.7f+0.3f*TelvefenUtility.getRandRate());
								}
							}
						}
					}
				} else
				{
					// ターゲットが無い(見つからないか、攻撃範囲外に移動した/攻撃し終わった)
					end	= true;
				}
				break;

			/* ターゲットに向けて攻撃する */
			case LogicType.Attack:
				// While LogicState.Attack is running nothing is decided. When it returns to Idle,
				// this branch either re-enters Attack or falls back to MoveNear.
				if (m_LogicState != LogicState.Attack)
				{
					if (m_bValidTarget)
					{
						// ターゲットとの距離が攻撃可能な距離なら攻撃へ
						if (m_bAttackDistanceMaxSqr)
						{
							// 攻撃が可能なら攻撃してみる
							if (m_Target != null)
							{
								changeLogicState(LogicState.Attack);
							} else
							// 攻撃出来る対象がいない
							{
								end	= true;
							}
						} else
						{
							// 少しターゲットに近づいて動けなくなった場合はあきらめる
							if ((m_LogicStatePrev == LogicState.MoveTarget) && (m_MoveDistanceSqr < getMoveSpeed() * LOGIC_GIVE_UP_MOVE_RATE))
							{
								end	= true;
							} else
							{
								changeLogicType(LogicType.MoveNear);
							}
						}
					} else
					// ターゲットが無い(見つからないか、攻撃範囲外に移動した/攻撃し終わった)
					{
						// ターゲットが無い(見つからないか、攻撃範囲外に移動した/攻撃し終わった)
						end	= true;

						// 攻撃中の様子見状態ならIDLEへ
						if (m_LogicState != LogicState.Idle)
						{
							changeLogicState(LogicState.Idle);
						}
					}
				}
				break;

			/* 死亡 */
			case LogicType.Dead:
			
				break;
		}

		return end;
	}

	/**
	 * @brief	(スライムボス用)ロジックコア
	 */
	bool updateLogic_SlimeBoss()
	{
		// Never searches: with no target the boss takes the player directly. updateTargetInfo runs
		// again so the distance flags match the new target in the same frame.
		bool	end	= false;
		
		//重複した時はターゲット検索
		if (m_Target == null)
		{
			// The player is taken as the target with no find effect and no change to caution.
			setTarget(ObjectMan.getInstance().getPlayer());
			updateTargetInfo();
		}

		switch(m_LogicType)
		{
			/* とりあえず待機中(使わない) */
			case LogicType.Idle:
				// The Idle logic type is passed straight through to MoveNear.
				changeLogicType(LogicType.MoveNear);
				break;

			/* 標的を追跡 */
			case LogicType.MoveNear:
				if (m_bValidTarget)
				{
					// ターゲットとの距離が攻撃可能な距離なら攻撃へ
					if (m_bAttackDistanceMinSqr)
					{
						// 攻撃が可能なら攻撃してみる
						if (m_Target != null)
						{
							changeLogicType(LogicType.Attack);
						} else
						// 攻撃出来る対象がいない
						{
							end	= true;
						}
					} else
					{
						// ターゲットを狙っていない場合は狙う
						if (m_LogicState != LogicState.MoveTarget)
						{
							// 少しターゲットに近づいて動けなくなった場合はあきらめる
							if ((m_LogicStatePrev == LogicState.MoveTarget) && (m_MoveDistanceSqr < getMoveSpeed() * LOGIC_GIVE_UP_MOVE_RATE))
							{
								end	= true;
							} else
							{
								changeLogicState(LogicState.MoveTarget);

								// ターゲットが見えた状態で移動してる場合は攻撃
								if (m_AttackIntervalTimer <= 0)
								{
									// A roll below 60 tries a child shot, 60 to 79 gives
									// StrongShot, and anything higher gives SlimeShot. ID 203
									// always uses ChildShot. ID 205 uses ChildShotTriple half the
									// time on Normal and always on other difficulties.
									int		atk_rnd = TelvefenUtility.RAND_BS(0, 100);
									AttackType	atk_type	= AttackType.SlimeShot;	// ねとねと
									if (atk_rnd < 60)
									{
										// スライムの合計数
										int	slime_num_limit	= (int)PlayData.getDifficultyType() == (int)DifficultyType.Normal ? 8 : 10;

										ObjectMan	om		= ObjectMan.getInstance();
										// Children are thrown only while the enemy count is under
										// 8 on Normal or 10 otherwise. At the limit a low roll
										// stays SlimeShot.
										if (om.getObjectNum(ObjectType.Enemy) < slime_num_limit)
										{
											// 最初は全員(１つ)
											if (m_ObjectID != 205)
											{
												atk_type	= AttackType.ChildShot;	// こだま
											} else
											{
												// 難易度毎に設定
												if ((int)PlayData.getDifficultyType() == (int)DifficultyType.Normal)
												{
													int		atk_rnd2	= TelvefenUtility.RAND_BS(0, 100);
													if (atk_rnd2 < 50)
													{
														atk_type	= AttackType.ChildShot;	// こだま
													} else
													{
														atk_type	= AttackType.ChildShotTriple;	// こだま(#3)
													}
												} else
												{
													atk_type	= AttackType.ChildShotTriple;	// こだま(#3)
												}
											}
										}
									} else
									if (atk_rnd < 80)
									{
										atk_type	= AttackType.StrongShot;	// さくねと
									}

									// 投げる
									createBullet(atk_type);

									// 攻撃間隔タイマーをセットし直す
									AttackTableData		atd	= getAttackTable(atk_type);
									// The cooldown comes from the row of the attack actually
									// thrown, for example the 3 s ChildShot row on Normal.
									m_AttackIntervalTimer	= atd.m_Interval * (0.7f+0.3f*TelvefenUtility.getRandRate());
								}
							}
						}
					}
				}
				break;

			/* ターゲットに向けて攻撃する */
			case LogicType.Attack:
				if (m_bValidTarget)
				{
					// ターゲットとの距離が攻撃可能な距離なら攻撃へ
					if (m_bAttackDistanceMinSqr)
					{
						// Inside the inner radius changeLogicType(Attack) is called again, which
						// resets the type phase, timer, counters and dash on that frame.
						changeLogicType(LogicType.Attack);
					} else
					{
						// ターゲットを狙っていない場合は狙う
						if (m_LogicState != LogicState.MoveTarget)
						{
							changeLogicState(LogicState.MoveTarget);
						}
					}
				}

				if (m_LogicState != LogicState.Attack)
				{
					if (m_bValidTarget)
					{
						// ターゲットとの距離が攻撃可能な距離なら攻撃へ
						if (m_bAttackDistanceMaxSqr)
						{
							// 攻撃が可能なら攻撃してみる
							if (m_Target != null)
							{
								changeLogicState(LogicState.Attack);
							} else
							// 攻撃出来る対象がいない
							{
								end	= true;
							}
						} else
						{
							// 少しターゲットに近づいて動けなくなった場合はあきらめる
							if ((m_LogicStatePrev == LogicState.MoveTarget) && (m_MoveDistanceSqr < getMoveSpeed() * LOGIC_GIVE_UP_MOVE_RATE))
							{
								end	= true;
							} else
							{
								changeLogicType(LogicType.MoveNear);
							}
						}
					} else
					// ターゲットが無い(見つからないか、攻撃範囲外に移動した/攻撃し終わった)
					{
						// ターゲットが無い(見つからないか、攻撃範囲外に移動した/攻撃し終わった)
						end	= true;

						// 攻撃中の様子見状態ならIDLEへ
						if (m_LogicState != LogicState.Idle)
						{
							changeLogicState(LogicState.Idle);
						}
					}
				}
				break;

			/* 死亡 */
			case LogicType.Dead:
				break;
		}

		return end;
	}

	/**
	 * @brief	(大スライム用)ロジックコア
	 */
	bool updateLogic_SlimeBossChild()
	{
		// Slime boss children may freeze after a throw. Once m_LogicTypeTimer reaches
		// m_LogicTypeTime, the status speed rate is set back to 1.
		bool	end	= false;

		// 時間がたてば動けるように復活	
		if (m_LogicTypeTimer >= m_LogicTypeTime)
		{
			// This runs every frame, so m_MoveSpeedRate_Status stays 1 except during the freeze
			// set below.
			m_MoveSpeedRate_Status	= 1.0f;
		}

		switch(m_LogicType)
		{
			/* とりあえず待機中 */
			case LogicType.Idle:
				if ((m_bActive) || (m_bCaution))
				{
					// ターゲット検索
					searchTarget(true);

					// 標的を見つけた
					if (m_Target != null)
					{
						// 索敵して近づいてくる
						changeLogicType(LogicType.MoveNear);
					}
				}
				break;

			/* 標的を追跡 */
			case LogicType.MoveNear:
				//重複した時はターゲット検索
				if (m_Target == null)
				{
					setTarget(ObjectMan.getInstance().getPlayer());
					updateTargetInfo();
				}

				if (m_bValidTarget)
				{
					// ターゲットとの距離が攻撃可能な距離なら攻撃へ
					if (m_bAttackDistanceMinSqr)
					{
						changeLogicType(LogicType.Attack);
					} else
					{
						// ターゲットを狙っていない場合は狙う
						if (m_LogicState != LogicState.MoveTarget)
						{
							changeLogicState(LogicState.MoveTarget);

							// 強い方だけ投げる
							if (
								(m_ObjectID == 206)
								&& (m_AttackIntervalTimer <= 0)
							)
							{
								// Only ID 206 throws, choosing SlimeShot or StrongShot from
								// RAND_BS(0, 2). It then stops (status speed rate 0) for a random
								// time from RAND_F_BS(0.5f, 0.1f).
								int		atk_rnd = TelvefenUtility.RAND_BS(0, 2);
								AttackType	atk_type;
								if (atk_rnd == 0)
								{
									atk_type	= AttackType.SlimeShot;	// ねとねと
								} else
								{
									atk_type	= AttackType.StrongShot;	// さくねと
								}

								// 投げる
								createBullet(atk_type);

								// 攻撃間隔タイマーをセットし直す
								AttackTableData		atd	= getAttackTable(atk_type);
								m_AttackIntervalTimer	= atd.m_Interval * (0.7f+0.3f*TelvefenUtility.getRandRate());
							
								// The freeze is measured on m_LogicTypeTimer, which is restarted
								// here.
								m_LogicTypeTime		= TelvefenUtility.RAND_F_BS(0.5f, 0.1f);
								m_LogicTypeTimer	= 0;
								m_MoveSpeedRate_Status	= 0.0f;
							}
						}
					}
				}
				break;

			/* ターゲットに向けて攻撃する */
			case LogicType.Attack:
				if (m_LogicState != LogicState.Attack)
				{
					if (m_bValidTarget)
					{
						// ターゲットとの距離が攻撃可能な距離なら攻撃へ
						if (m_bAttackDistanceMaxSqr)
						{
							// 攻撃が可能なら攻撃してみる
							if (m_Target != null)
							{
								changeLogicState(LogicState.Attack);
							} else
							// 攻撃出来る対象がいない
							{
								end	= true;
							}
						} else
						{
							// 少しターゲットに近づいて動けなくなった場合はあきらめる
							if ((m_LogicStatePrev == LogicState.MoveTarget) && (m_MoveDistanceSqr < getMoveSpeed() * LOGIC_GIVE_UP_MOVE_RATE))
							{
								end	= true;
							} else
							{
								changeLogicType(LogicType.MoveNear);
							}
						}
					} else
					// ターゲットが無い(見つからないか、攻撃範囲外に移動した/攻撃し終わった)
					{
						// ターゲットが無い(見つからないか、攻撃範囲外に移動した/攻撃し終わった)
						end	= true;

						// 攻撃中の様子見状態ならIDLEへ
						if (m_LogicState != LogicState.Idle)
						{
							changeLogicState(LogicState.Idle);
						}
					}
				}
				break;

			/* 死亡 */
			case LogicType.Dead:
				break;
		}

		return end;
	}

	/**
	 * @brief	(コボルト用)ロジックコア
	 */
	bool updateLogic_Kobold()
	{
		// Same flow as the slime logic without throws, plus a dash after 2 s in MoveNear.
		bool	end	= false;
		switch(m_LogicType)
		{
			/* とりあえず待機中 */
			case LogicType.Idle:
				if ((m_bActive) || (m_bCaution))
				{
					// ターゲット検索
					searchTarget(true);

					// 標的を見つけた
					if (m_Target != null)
					{
						// 索敵して近づいてくる
						changeLogicType(LogicType.MoveNear);
					}
				}
				break;

			/* 標的を追跡 */
			case LogicType.MoveNear:
				if (m_bValidTarget)
				{
					// ターゲットとの距離が攻撃可能な距離なら攻撃へ
					if (m_bAttackDistanceMinSqr)
					{
						// 攻撃が可能なら攻撃してみる
						if (m_Target != null)
						{
							changeLogicType(LogicType.Attack);
						} else
						// 攻撃出来る対象がいない
						{
							end	= true;
						}
					} else
					{
						// 走る
						if (!m_bDash && (m_LogicTypeTimer > 2.0f))
						{
							// The dash lasts until the next changeLogicType, which clears it.
							m_bDash	= true;
						}

						// ターゲットを狙っていない場合は狙う
						if (m_LogicState != LogicState.MoveTarget)
						{
							// 少しターゲットに近づいて動けなくなった場合はあきらめる
							if ((m_LogicStatePrev == LogicState.MoveTarget) && (m_MoveDistanceSqr < getMoveSpeed() * LOGIC_GIVE_UP_MOVE_RATE))
							{
								end	= true;
							} else
							{
								changeLogicState(LogicState.MoveTarget);
							}
						}
					}
				} else
				{
					// ターゲットが無い(見つからないか、攻撃範囲外に移動した/攻撃し終わった)
					end	= true;
				}
				break;

			/* ターゲットに向けて攻撃する */
			case LogicType.Attack:
				if (m_bValidTarget)
				{
					// ターゲットとの距離が攻撃可能な距離なら攻撃へ
					if (m_bAttackDistanceMaxSqr)
					{
						// 攻撃が可能なら攻撃してみる
						if (m_Target != null)
						{
							// 攻撃中でなければ攻撃へ
							if (m_LogicState != LogicState.Attack)
							{
								changeLogicState(LogicState.Attack);
							}
						} else
						// 攻撃出来る対象がいない
						{
							end	= true;
						}
					} else
					{
						// 少しターゲットに近づいて動けなくなった場合はあきらめる
						if ((m_LogicStatePrev == LogicState.MoveTarget) && (m_MoveDistanceSqr < getMoveSpeed() * LOGIC_GIVE_UP_MOVE_RATE))
						{
							end	= true;
						} else
						{
							changeLogicType(LogicType.MoveNear);
						}
					}
				} else
				// ターゲットが無い(見つからないか、攻撃範囲外に移動した/攻撃し終わった)
				{
					// ターゲットが無い(見つからないか、攻撃範囲外に移動した/攻撃し終わった)
					end	= true;

					// 攻撃中の様子見状態ならIDLEへ
					if (m_LogicState != LogicState.Idle)
					{
						changeLogicState(LogicState.Idle);
					}
				}
				break;

			/* 死亡 */
			case LogicType.Dead:
				break;
		}

		return end;
	}

	/**
	 * @brief	(ゴーレム用)ロジックコア
	 */
	bool updateLogic_Golem()
	{
		// Golems can attack while still chasing. Once the cooldown is over in MoveNear,
		// m_AttackType is preset to EarthWave, so changeLogicState uses that row instead of a
		// random one.
		bool	end	= false;
		switch(m_LogicType)
		{
			/* とりあえず待機中 */
			case LogicType.Idle:
				if ((m_bActive) || (m_bCaution))
				{
					// ターゲット検索
					searchTarget(true);

					// 標的を見つけた
					if (m_Target != null)
					{
						// 索敵して近づいてくる
						changeLogicType(LogicType.MoveNear);
					}
				}
				break;

			/* 標的を追跡 */
			case LogicType.MoveNear:
				if (m_bValidTarget)
				{
					// 攻撃を開始していない
					if (m_LogicState != LogicState.Attack)
					{
						// ターゲットとの距離が攻撃可能な距離なら攻撃へ
						if (m_bAttackDistanceMinSqr)
						{
							// 攻撃が可能なら攻撃してみる
							if (m_Target != null)
							{
								changeLogicType(LogicType.Attack);
							} else
							// 攻撃出来る対象がいない
							{
								end	= true;
							}
						} else
						{
							// ターゲットを狙っていない場合は狙う
							if (m_LogicState != LogicState.MoveTarget)
							{
								// 少しターゲットに近づいて動けなくなった場合はあきらめる
								if ((m_LogicStatePrev == LogicState.MoveTarget) && (m_MoveDistanceSqr < getMoveSpeed() * LOGIC_GIVE_UP_MOVE_RATE))
								{
									end	= true;
								} else
								{
									changeLogicState(LogicState.MoveTarget);
								}
							}
						}
					
						// 攻撃出来る状態
						if (!end)
						{
							if (m_AttackIntervalTimer <= 0)
							{
								// Presetting the type before changeLogicState is what stops the
								// random draw.
								m_AttackType	= AttackType.EarthWave;
								changeLogicState(LogicState.Attack);
							}
						}
					}
				} else
				{
					// ターゲットが無い(見つからないか、攻撃範囲外に移動した/攻撃し終わった)
					end	= true;
				}
				break;

			/* ターゲットに向けて攻撃する */
			case LogicType.Attack:
				if (m_bValidTarget)
				{
					// ターゲットとの距離が攻撃可能な距離なら攻撃へ
					if (m_bAttackDistanceMaxSqr)
					{
						// 攻撃が可能なら攻撃してみる
						if (m_Target != null)
						{
							// 攻撃中でなければ攻撃へ
							if (m_LogicState != LogicState.Attack)
							{
								changeLogicState(LogicState.Attack);
							}
						} else
						// 攻撃出来る対象がいない
						{
							end	= true;
						}
					} else
					{
						// 少しターゲットに近づいて動けなくなった場合はあきらめる
						if ((m_LogicStatePrev == LogicState.MoveTarget) && (m_MoveDistanceSqr < getMoveSpeed() * LOGIC_GIVE_UP_MOVE_RATE))
						{
							end	= true;
						} else
						{
							changeLogicType(LogicType.MoveNear);
						}
					}
				} else
				// ターゲットが無い(見つからないか、攻撃範囲外に移動した/攻撃し終わった)
				{
					// ターゲットが無い(見つからないか、攻撃範囲外に移動した/攻撃し終わった)
					end	= true;

					// 攻撃中の様子見状態ならIDLEへ
					if (m_LogicState != LogicState.Idle)
					{
						changeLogicState(LogicState.Idle);
					}
				}
				break;

			/* 死亡 */
			case LogicType.Dead:
				break;
		}

		return end;
	}

	/**
	 * @brief	(キングゴーレム用)ロジックコア
	 */
	bool updateLogic_GolemBoss()
	{
		// Every 5 s the boss calls procForceLink, which sends ForceLink to the enemies. Those
		// without a target become linked and search without limit.
		bool	end	= false;
		
		// 一定時間ごとにリンクを発動
		m_ExtraTimer	+= TelvefenSystem.getFrameTimeF();
		if (m_ExtraTimer > 5)
		{
			// m_ExtraTimer serves here as the force-link interval.
			procForceLink();

			// タイマーリセット
			m_ExtraTimer	= 0;
		}
		
		// ゴーレムボスの行動
		switch(m_LogicType)
		{
			/* とりあえず待機中 */
			case LogicType.Idle:
				if ((m_bActive) || (m_bCaution))
				{
					// ターゲット検索
					searchTarget(true);

					// 標的を見つけた
					if (m_Target != null)
					{
						// 索敵して近づいてくる
						changeLogicType(LogicType.MoveNear);
					}
				}
				break;

			/* 標的を追跡 */
			case LogicType.MoveNear:
				if (m_bValidTarget)
				{
					// 攻撃を開始していない
					if (m_LogicState != LogicState.Attack)
					{
						// ターゲットとの距離が攻撃可能な距離なら攻撃へ
						if (m_bAttackDistanceMinSqr)
						{
							// 攻撃が可能なら攻撃してみる
							if (m_Target != null)
							{
								changeLogicType(LogicType.Attack);
							} else
							// 攻撃出来る対象がいない
							{
								end	= true;
							}
						} else
						{
							// ターゲットを狙っていない場合は狙う
							if (m_LogicState != LogicState.MoveTarget)
							{
								// 少しターゲットに近づいて動けなくなった場合はあきらめる
								if ((m_LogicStatePrev == LogicState.MoveTarget) && (m_MoveDistanceSqr < getMoveSpeed() * LOGIC_GIVE_UP_MOVE_RATE))
								{
									end	= true;
								} else
								{
									changeLogicState(LogicState.MoveTarget);
								}
							}
						}
					
						// 攻撃間隔が空いたら攻撃する
						if (!end)
						{
							if (m_AttackIntervalTimer <= 0)
							{
								// Choice by ID and difficulty: 216 uses EarthWave below 60 and
								// Rock otherwise. 217 and 218 do the same on Normal, and on Hard
								// split 30/30/40 between EarthWave, EarthWave2 and Rock. On other
								// difficulties m_AttackType is left unchanged.
								int		atk_rnd = TelvefenUtility.RAND_BS(0, 100);

								switch(m_ObjectID)
								{
									case 216:
										if (atk_rnd < 60)
										{
											m_AttackType	= AttackType.EarthWave;
										} else
										{
											m_AttackType	= AttackType.Rock;
										}
										break;

									case 217:
									case 218:
										switch(PlayData.getDifficultyType())
										{
											case DifficultyType.Normal:
												if (atk_rnd < 60)
												{
													m_AttackType	= AttackType.EarthWave;
												} else
												{
													m_AttackType	= AttackType.Rock;
												}
												break;

											case DifficultyType.Hard:
												if (atk_rnd < 30)
												{
													m_AttackType	= AttackType.EarthWave;
												} else
												if (atk_rnd < 60)
												{
													m_AttackType	= AttackType.EarthWave2;
												} else
												{
													m_AttackType	= AttackType.Rock;
												}
												break;
										}
										break;
								}
						
								changeLogicState(LogicState.Attack);
							}
						}
					}
				} else
				{
					// ターゲットが無い(見つからないか、攻撃範囲外に移動した/攻撃し終わった)
					end	= true;
				}
				break;

			/* ターゲットに向けて攻撃する */
			case LogicType.Attack:
				if (m_bValidTarget)
				{
					// ターゲットとの距離が攻撃可能な距離なら攻撃へ
					if (m_bAttackDistanceMaxSqr)
					{
						// 攻撃が可能なら攻撃してみる
						if (m_Target != null)
						{
							// 攻撃中でなければ攻撃へ
							if (m_LogicState != LogicState.Attack)
							{
								changeLogicState(LogicState.Attack);
							}
						} else
						// 攻撃出来る対象がいない
						{
							end	= true;
						}
					} else
					{
						// 少しターゲットに近づいて動けなくなった場合はあきらめる
						if ((m_LogicStatePrev == LogicState.MoveTarget) && (m_MoveDistanceSqr < getMoveSpeed() * LOGIC_GIVE_UP_MOVE_RATE))
						{
							end	= true;
						} else
						{
							changeLogicType(LogicType.MoveNear);
						}
					}
				} else
				// ターゲットが無い(見つからないか、攻撃範囲外に移動した/攻撃し終わった)
				{
					// ターゲットが無い(見つからないか、攻撃範囲外に移動した/攻撃し終わった)
					end	= true;

					// 攻撃中の様子見状態ならIDLEへ
					if (m_LogicState != LogicState.Idle)
					{
						changeLogicState(LogicState.Idle);
					}
				}
				break;

			/* 死亡 */
			case LogicType.Dead:
				break;
		}

		return end;
	}

	/**
	 * @brief	(1stデーモン用)ロジックコア
	 */
	bool updateLogic_Demon1st()
	{
		// A scripted loop driven by m_LogicTypePhase. Phase 0 stops movement and the logic state,
		// 100 to 101 wait 1.5 s, 200 picks an attack by distance, the 300 to 500 blocks fire, 600
		// to 601 wait m_LogicTypeTime, and 700 to 701 teleport and return to 200.
		switch(m_LogicTypePhase)
		{
			case 0:
				// The action speed rate 0 and LogicState.None keep the demon from walking; it
				// moves only by teleporting.
				m_MoveSpeedRate_Action	= 0f;
				changeLogicState(LogicState.None);

				// 次へ
				m_LogicTypePhase	= 100;
				break;

			// 待機
			case 100:
				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;

				break;

			case 101:
				if (m_LogicTypeTimer >= 1.5f)
				{
					// 次へ
					m_LogicTypePhase	= 200;
				}
				break;

			// 攻撃パターンを決定
			case 200:
				if (m_Target == null)
				{
					// Demons take the player directly as target instead of searching.
					setTarget(ObjectMan.getInstance().getPlayer());
				}
				
				calcTargetDistance();

				int		atk_rnd = TelvefenUtility.RAND_BS(0, 100);
				// 90000 is 300 squared. Within 300 units the rolls give FireBall 40, the thunder
				// series 30 and Icicle 30 out of 100. Within 600 units (90000*4 is 600 squared)
				// they give thunder 40 and Icicle 60. Farther away the phase stays 200 and the
				// choice repeats next frame.
				if (m_DistanceSqr < 90000f)
				{
					if (atk_rnd < 40)
					{
						// 次へ(ファイアボール)
						m_LogicTypePhase	= 300;
					} else
					if (atk_rnd < 70)
					{
						// 次へ(ライトニングアロー)
						m_LogicTypePhase	= 500;
					} else
					{
						// 次へ(氷結積層)
						m_LogicTypePhase	= 400;
					}
				} else
				if (m_DistanceSqr < 90000f*4f)
				{
					if (atk_rnd < 40)
					{
						// 次へ(ライトニングアロー)
						m_LogicTypePhase	= 500;
					} else
					{
						// 次へ(氷結積層)
						m_LogicTypePhase	= 400;
					}
				}

				m_LogicTypeTimer	= 0;
				m_LogicTypeCount1	= 0;	// 回数カウンター.
				m_LogicTypeCount2	= 0;	// 回数カウンター.
				break;

			// ファイアボール
			case 300:
				createBullet(AttackType.FireBall);

				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;
				break;

			case 301:
				if (m_LogicTypeTimer > 0.3f)
				{
					// Stepping back to 300 fires again: three FireBalls 0.3 s apart, then a 1.5 s
					// pause before teleporting.
					m_LogicTypeCount1++;
					if (m_LogicTypeCount1 < 3)
					{
						// ファイアボールをもう一度
						m_LogicTypePhase--;
					} else
					{
						m_LogicTypeTime		= 1.5f;
						m_LogicTypePhase	= 600;
					}
				}
				break;

			// 氷結積層
			case 400:
				createBullet(AttackType.Icicle);

				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;
				break;

			case 401:
				if (m_LogicTypeTimer > 0.8f)
				{
					// Three Icicles 0.8 s apart, then a 1.5 s pause.
					m_LogicTypeCount1++;
					if (m_LogicTypeCount1 < 3)
					{
						// もう一度
						m_LogicTypePhase--;
					} else
					{
						m_LogicTypeTime		= 1.5f;
						m_LogicTypePhase	= 600;
					}
				}
				break;

			// ライトニングアロー
			case 500:
				m_LogicTypeCount1	= 0;
				m_LogicTypeCount2	= 0;
				m_LogicTypePhase++;
				break;

			case 501:
				// 最初
				createBullet(AttackType.ArcThunderBoltSlow);

				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;
				break;

			case 502:
				// 続き
				if (m_LogicTypeTimer > 0.5f)
				{
					createBullet(AttackType.ThunderBolt);

					m_LogicTypeTimer	= 0;
					m_LogicTypePhase++;
				}
				break;

			case 503:
				if (m_LogicTypeTimer > 1.0f)
				{
					// 501 fires an ArcThunderBoltSlow, 502 a ThunderBolt 0.5 s later, and 503
					// waits 1 s. Count1 is not reset when Count2 jumps back to 501, so the first
					// pass fires two ThunderBolts and the second one. That makes two slow bolts
					// and three ThunderBolts in all, then a 2 s pause.
					m_LogicTypeCount1++;
					if (m_LogicTypeCount1 < 2)
					{
						// もう一度
						m_LogicTypePhase--;
					} else
					// 次へ
					{
						m_LogicTypeCount2++;
						if (m_LogicTypeCount2 < 2)
						{
							m_LogicTypePhase	-= 2;
						}
						else
						{
							m_LogicTypeTime		= 2f;	// 連続攻撃
							m_LogicTypePhase	= 600;
						}
					}
				}
				break;

			// テレポート
			case 600:
				// The pause before teleporting is measured from here against m_LogicTypeTime.
				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;
				break;

			case 601:
				if (m_LogicTypeTimer > m_LogicTypeTime)
				{
					m_LogicTypePhase	= 700;
				}
				break;

			// 姿を消す
			case 700:
				// updateDemonTeleport keeps its own phase and timer in m_ExtraPhase and
				// m_ExtraTimer, so both must be zeroed before the first call.
				m_ExtraTimer	= 0;
				m_ExtraPhase	= 0;
				m_LogicTypePhase++;
				break;

			case 701:
				// When the teleport completes, the next attack is chosen from the new position.
				if (updateDemonTeleport() == true)
				{
					m_LogicTypePhase	= 200;
				}
				break;
		}

		return false;
	}

	/**
	 * @brief	(2ndデーモン用)ロジックコア
	 */
	bool updateLogic_Demon2nd()
	{
		// Same skeleton as the first demon: a 1 s wait, attack blocks from 300 to 700, a pause in
		// 800 to 801, then 900 to 902 teleport RAND_MM(1, 2) times before returning to 200.
		switch(m_LogicTypePhase)
		{
			case 0:
				m_MoveSpeedRate_Action	= 0f;
				changeLogicState(LogicState.None);

				// 次へ
				m_LogicTypePhase	= 100;
				break;

			// 待機
			case 100:
				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;

				break;

			case 101:
				if (m_LogicTypeTimer >= 1.0f)
				{
					// 次へ
					m_LogicTypePhase	= 200;
				}
				break;

			// 攻撃パターンを決定
			case 200:
				if (m_Target == null)
				{
					setTarget(ObjectMan.getInstance().getPlayer());
				}
				
				calcTargetDistance();

				int		atk_rnd = TelvefenUtility.RAND_BS(0, 100);
				// Within 300 units FireBall, HellFire, thunder, Icicle and IcicleStorm each get 20
				// out of 100.
				if (m_DistanceSqr < 90000f)
				{
					if (atk_rnd < 20)
					{
						// 次へ(ファイアボール)
						m_LogicTypePhase	= 300;
					} else
					if (atk_rnd < 40)
					{
						// 次へ(へるふぁいあ)
						m_LogicTypePhase	= 400;
					} else
					if (atk_rnd < 60)
					{
						// 次へ(らいとにんぐあろー)
						m_LogicTypePhase	= 700;
					} else
					if (atk_rnd < 80)
					{
						// 次へ(氷結積層)
						m_LogicTypePhase	= 500;
					} else
					{
						// 次へ(氷結嵐)
						m_LogicTypePhase	= 600;
					}
				} else
				{
					// Beyond 300 units HellFire, thunder and Icicle each get 20. Rolls of 60 and
					// above leave the phase at 200 for another roll next frame. There is no upper
					// distance limit here.
					if (atk_rnd < 20)
					{
						// 次へ(へるふぁいあ)
						m_LogicTypePhase	= 400;
					} else
					if (atk_rnd < 40)
					{
						// 次へ(らいとにんぐあろー)
						m_LogicTypePhase	= 700;
					} else
					if (atk_rnd < 60)
					{
						// 次へ(氷結積層)
						m_LogicTypePhase	= 500;
					}
				}

				m_LogicTypeTimer	= 0;
				m_LogicTypeCount1	= 0;	// 回数カウンター.
				m_LogicTypeCount2	= 0;	// 回数カウンター.
				break;

			// ファイアボール
			case 300:
				createBullet(AttackType.FireBall);

				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;
				break;

			case 301:
				if (m_LogicTypeTimer > 0.2f)
				{
					m_LogicTypeCount1++;
					if (m_LogicTypeCount1 < 5)
					{
						// ボールをもう一度
						m_LogicTypePhase--;
					} else
					{
						m_LogicTypeTime		= 1f;
						m_LogicTypePhase	= 800;
					}
				}
				break;

			// ヘルファイア
			case 400:
				// Count1 goes 0, 1, 2, giving three HellFires at -22.5, -7.5 and 7.5 degrees from
				// the aim, 0.35 s apart.
				float	ang	= -22.5f+15f*m_LogicTypeCount1;
				createBullet(AttackType.HellFire, ang, 0);

				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;
				break;

			case 401:
				if (m_LogicTypeTimer > 0.35f)
				{
					m_LogicTypeCount1++;
					if (m_LogicTypeCount1 < 3)
					{
						// もう一度
						m_LogicTypePhase--;
					} else
					// 次へ
					{
						m_LogicTypeTime		= 1.5f;
						m_LogicTypePhase	= 800;
					}
				}
				break;

			// 氷結積層
			case 500:
				createBullet(AttackType.Icicle);

				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;
				break;

			case 501:
				if (m_LogicTypeTimer > 0.4f)
				{
					m_LogicTypeCount1++;
					if (m_LogicTypeCount1 < 5)
					{
						// もう一度
						m_LogicTypePhase--;
					} else
					{
						m_LogicTypeTime		= 1f;
						m_LogicTypePhase	= 800;
					}
				}
				break;

			// 氷結嵐
			case 600:
				// IcicleStorm teleports first, then casts from the new position and pauses 5 s.
				m_ExtraTimer	= 0;
				m_ExtraPhase	= 0;
				m_LogicTypePhase++;
				break;

			case 601:
				if (updateDemonTeleport() == true)
				{
					m_LogicTypePhase++;
				}
				break;

			case 602:
				createBullet(AttackType.IcicleStorm);

				// The storm bullets carry their own delays, so the 5 s pause covers their fall.
				m_LogicTypeTime	= 5f;
				m_LogicTypePhase	= 800;
				break;

			// ライトニングアロー
			case 700:
				m_LogicTypeCount1	= 0;
				m_LogicTypeCount2	= 0;
				m_LogicTypePhase++;
				break;

			case 701:
				// 最初
				createBullet(AttackType.ArcThunderBoltSlow);

				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;
				break;

			case 702:
				// 続き
				if (m_LogicTypeTimer > 0.5f)
				{
					// The follow-up bolt is ThunderBolt or ArcThunderBoltFast with even odds from
					// RAND_BS(0, 2).
					if (TelvefenUtility.RAND_BS(0, 2)==0)
					{
						createBullet(AttackType.ThunderBolt);
					} else
					{
						createBullet(AttackType.ArcThunderBoltFast);
					}

					m_LogicTypeTimer	= 0;
					m_LogicTypePhase++;
				}
				break;

			case 703:
				if (m_LogicTypeTimer > 1.0f)
				{
					m_LogicTypeCount1++;
					if (m_LogicTypeCount1 < 2)
					{
						// もう一度
						m_LogicTypePhase--;
					} else
					// 次へ
					{
						m_LogicTypeCount2++;
						if (m_LogicTypeCount2 < 2)
						{
							m_LogicTypePhase	-= 2;
						}
						else
						{
							m_LogicTypeTime		= 1.5f;
							m_LogicTypePhase	= 800;
						}
					}
				}
				break;

			// テレポートへ
			case 800:
				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;
				break;

			case 801:
				if (m_LogicTypeTimer > m_LogicTypeTime)
				{
					m_LogicTypePhase	= 900;
				}
				break;

			// 姿を消す
			case 900:
				// Count1 holds how many teleports run in a row. Phase 902 counts it down and steps
				// back to 901, which zeroes the teleport's phase and timer for the next one.
				m_LogicTypeCount1	= (short)TelvefenUtility.RAND_MM(1, 2);
				m_LogicTypePhase++;
				break;

			case 901:
				m_ExtraTimer	= 0;
				m_ExtraPhase	= 0;
				m_LogicTypePhase++;
				break;

			case 902:
				if (updateDemonTeleport() == true)
				{
					// Phase 902 waits for each teleport to finish before counting it.
					m_LogicTypeCount1--;
					if (m_LogicTypeCount1 > 0)
					{
						// もう一度
						m_LogicTypePhase--;
					} else
					{
						// もう一度始まり
						m_LogicTypePhase	= 200;
					}
				}
				break;
		}

		return false;
	}

	/**
	 * @brief	(ラスボス用)ロジックコア
	 */
	bool updateLogic_Demon3rd()
	{
		// Every frame before the phase switch: count down the summon timer, each spell cooldown
		// and the shared cooldown, then update crystals and power balls.
		float	dt	= TelvefenSystem.getFrameTimeF();
	
		// クリスタルを出すインターバルを0に近づける
		if (m_SummonTimer > 0)
		{
			m_SummonTimer	-= dt;
			if (m_SummonTimer <= 0)
			{
				m_SummonTimer	= 0;
			}
		}
		
		// クリスタル魔法発動クールも更新
		for (int i = 0; i < m_CrystalMagicTimer.Length; i++)
		{
			// Each slot is clamped at zero so the <= 0 checks in phase 200 stay true until reset.
			if (m_CrystalMagicTimer[i] > 0)
			{
				m_CrystalMagicTimer[i]	-= dt;
				if (m_CrystalMagicTimer[i] <= 0)
				{
					m_CrystalMagicTimer[i]	= 0;
				}
			}
		}
		if (m_CrystalMagicTimerAll > 0)
		{
			m_CrystalMagicTimerAll	-= dt;
			if (m_CrystalMagicTimerAll <= 0)
			{
				m_CrystalMagicTimerAll	= 0;
			}
		}

		// クリスタルの更新
		updateCrystal();

		// Phases 0 to 101 repeat the demon start-up: stop movement, then wait 1 s.
		switch(m_LogicTypePhase)
		{
			case 0:
				m_MoveSpeedRate_Action	= 0f;
				changeLogicState(LogicState.None);

				// 次へ
				m_LogicTypePhase	= 100;
				break;

			// 待機
			case 100:
				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;

				break;

			case 101:
				if (m_LogicTypeTimer >= 1.0f)
				{
					// 次へ
					m_LogicTypePhase	= 200;
				}
				break;

			// 攻撃パターンを決定
			case 200:
				//標的判定
				if (m_Target == null)
				{
					setTarget(ObjectMan.getInstance().getPlayer());
				}
				
				//標的へ向けた距離の演算
				calcTargetDistance();

				//判定用tureFlag
				bool	set_state = false;

				// クリスタルを召喚するタイミングか
				if (m_SummonTimer <= 0)
				{
					// Priority in phase 200: summon when m_SummonTimer is zero. Otherwise, if the
					// shared cooldown is zero and a crystal counts, cast a spell of that crystal's
					// element. Otherwise summon anyway.
					m_LogicTypePhase	= 1000;	// クリスタル召喚
					set_state			= true;
				}

				// クリスタル魔法発動クールがまとめて終っていて
				if(set_state == false && m_CrystalMagicTimerAll <= 0)
				{
					// クリスタルの属性を探して
					ElementType	useEle	= getCrystalUseMagicElementType();

					// クリスタルの属性が集まっていれば使う
					if (useEle != ElementType.Invalid)
					{
						// 通常なら12秒, 難易度ハードなら5秒待ちにする
						float	allWait = 24f;
						// On Hard the chosen spell's own cooldown is 15 s and the shared one 5 s;
						// on other difficulties they are 24 s and 12 s.
						float	wait	= 12f;
						if ( PlayData.getDifficultyType() == DifficultyType.Hard ) {
							allWait = 15f;
							wait	= 5f;
						}

						// RAND_MM(0, 1) picks the short spell (0) or the long spell (1) first.
						int		atk_rnd	= TelvefenUtility.RAND_MM(0, 1);
						// Two tries: if the first pick's cooldown is still running, atk_rnd is
						// flipped and the other spell of the same element is tried. If both are
						// cooling, set_state stays false and the boss summons instead.
						for(int i=0; i<2; i++)	// 念のため1回リトライを入れる
						{
							
							int		phase=0;
							//短めの攻撃
							if (atk_rnd == 0)
							{
								int	cid	= -1;
								
								switch(useEle)
								{
									case ElementType.None:		phase = 1100; cid	= 0;break;	// のーまるくりすたるの場合は ARC MAGIC RAY
									case ElementType.Fire:		phase = 1300; cid = 2;break; // ひくりすたるの場合は炎障壁
									case ElementType.Ice:		phase = 1500; cid = 4;break; // あいすくりすたるの場合は ICE LANCE
									case ElementType.Thunder:	phase = 1700; cid = 6;break; // ういんどくりすたるの場合は ELECTRIC RAY
								}

								//クリスタル積層数による 短めの単発魔法パターンが可能か
								if ( m_CrystalMagicTimer[cid] <= 0 ) {
									// Casting arms that spell's own cooldown and the shared one;
									// either one blocks a repeat.
									m_CrystalMagicTimer[cid] = allWait;//今回使う奴のタイマー更新
									m_CrystalMagicTimerAll = wait;	// 魔法発動クール更新.
									m_LogicTypePhase		= phase;
									set_state			= true;
									break;
								}
								//上記条件ではじかれたら次の攻撃条件を試行する
								atk_rnd = 1;	
							} else
							//長めの攻撃
							{
								int	cid	= -1;
								switch(useEle)
								{
									case ElementType.None:		phase = 1200; cid	= 1;break;	// のーまるくりすたるの場合は GRAVITY FIELD
									case ElementType.Fire:		phase = 1400; cid = 3;break; // ひくりすたるの場合は HELL BOMB
									case ElementType.Ice:		phase = 1600; cid = 5;break; // あいすくりすたるの場合は ICE WAVE
									case ElementType.Thunder:	phase = 1800; cid = 7;break; // ういんどくりすたるの場合は THUNDER STORM
								}

								if ( m_CrystalMagicTimer[cid] <= 0 && set_state == false ) {
									m_CrystalMagicTimer[cid] = allWait;
									m_CrystalMagicTimerAll = wait;	// 魔法発動クール更新.
									m_LogicTypePhase		= phase;
									set_state			= true;
									break;
								}
								//上記条件ではじかれたら次の攻撃条件を試行する
								atk_rnd = 0;	
							}


						}
					}
				}

				// クリスタル魔法が使えない、もしくはクリスタル魔法発動クール中はクリスタル召喚
				if (set_state == false)
				{
					// The fallback summon also resets m_SummonTimer inside phase 1000, so summons
					// follow one another whenever no spell is ready.
					m_LogicTypePhase	= 1000;	// クリスタル召喚
					set_state			= true;
				}

				m_LogicTypeTimer	= 0;
				m_LogicTypeCount1	= 0;	// 回数カウンター.
				m_LogicTypeCount2	= 0;	// 回数カウンター.
				break;

			// ファイアボール
			case 300:
				createBullet(AttackType.FireBall);

				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;
				break;

			case 301:
				if (m_LogicTypeTimer > 0.2f)
				{
					m_LogicTypeCount1++;
					if (m_LogicTypeCount1 < 5)
					{
						// ボールをもう一度
						m_LogicTypePhase--;
					} else
					{
						m_LogicTypeTime		= 1f;
						m_LogicTypePhase	= 1900;
					}
				}
				break;

			// ヘルファイア
			case 400:
				float	ang	= -22.5f+15f*m_LogicTypeCount1;
				createBullet(AttackType.HellFire, ang, 0);

				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;
				break;

			case 401:
				if (m_LogicTypeTimer > 0.35f)
				{
					m_LogicTypeCount1++;
					if (m_LogicTypeCount1 < 3)
					{
						// もう一度
						m_LogicTypePhase--;
					} else
					// 次へ
					{
						m_LogicTypeTime		= 1.5f;
						m_LogicTypePhase	= 1900;
					}
				}
				break;

			// 氷結積層
			case 500:
				createBullet(AttackType.Icicle);

				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;
				break;

			case 501:
				if (m_LogicTypeTimer > 0.4f)
				{
					m_LogicTypeCount1++;
					if (m_LogicTypeCount1 < 5)
					{
						// もう一度
						m_LogicTypePhase--;
					} else
					{
						m_LogicTypeTime		= 1f;
						m_LogicTypePhase	= 1900;
					}
				}
				break;

			// 氷結嵐につなげるテレポート
			case 600:
				m_ExtraTimer	= 0;
				m_ExtraPhase	= 0;
				m_LogicTypePhase++;
				break;

			case 601:
				if (updateDemonTeleport() == true)
				{
					m_LogicTypePhase++;
				}
				break;

			// 氷結嵐
			case 602:
				createBullet(AttackType.IcicleStorm);

				m_LogicTypeTime		= 5f;
				m_LogicTypePhase	= 1900;
				break;

			// ライトニングアロー
			case 700:
				m_LogicTypeCount1	= 0;
				m_LogicTypeCount2	= 0;
				m_LogicTypePhase++;
				break;

			case 701:
				// 最初
				createBullet(AttackType.ArcThunderBoltSlow);

				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;
				break;

			case 702:
				// 続き
				if (m_LogicTypeTimer > 0.5f)
				{
					if (TelvefenUtility.RAND_BS(0, 2)==0)
					{
						createBullet(AttackType.ThunderBolt);
					} else
					{
						createBullet(AttackType.ArcThunderBoltFast);
					}

					m_LogicTypeTimer	= 0;
					m_LogicTypePhase++;
				}
				break;

			case 703:
				if (m_LogicTypeTimer > 1.0f)
				{
					m_LogicTypeCount1++;
					if (m_LogicTypeCount1 < 2)
					{
						// もう一度
						m_LogicTypePhase--;
					} else
					// 次へ
					{
						m_LogicTypeCount2++;
						if (m_LogicTypeCount2 < 2)
						{
							m_LogicTypePhase	-= 2;
						}
						else
						{
							m_LogicTypeTime		= 1.5f;
							m_LogicTypePhase	= 1900;
						}
					}
				}
				break;

			// テレポート
			case 900:
				m_LogicTypeCount1	= (short)TelvefenUtility.RAND_MM(1, 2);
				m_LogicTypePhase++;
				break;

			case 901:
				m_ExtraTimer	= 0;
				m_ExtraPhase	= 0;
				m_LogicTypePhase++;
				break;

			case 902:
				if (updateDemonTeleport() == true)
				{
					m_LogicTypeCount1--;
					if (m_LogicTypeCount1 > 0)
					{
						// もう一度
						m_LogicTypePhase--;
					} else
					{
						// もう一度始まり
						m_LogicTypePhase	= 200;
					}
				}
				break;

			// クリスタル召喚
			case 1000:
				// クリスタル召喚間隔
				m_SummonTimer	= (int)PlayData.getDifficultyType() == (int)DifficultyType.Normal ? 20f : 15f;	// ノーマル20秒, ハード15秒間隔
			
				// 召喚
				for(int i = 0; i < ((int)PlayData.getDifficultyType() == (int)DifficultyType.Normal ? 1 : 2); i++)
				{
					// One crystal on Normal and two otherwise, the second 0.3 s later.
					// addCrystal(-1) picks a free event point and returns false when none is free.
					// The next summon comes after 20 s on Normal or 15 s otherwise, and the boss
					// then pauses 5 s.
					addCrystal(-1,0.3f*i);
				}

				// 行動次へ遷移
				m_LogicTypeTime	= 5f;			// 行動時間セット.
				m_LogicTypePhase	= 1900;
				break;

			// 魔法
			case 1100: // 魔法なし
				// Each spell sets its own pause length before the shared pause block at 1900.
				createBullet(AttackType.ArcMagicRay);
				m_LogicTypeTime	= 8f;
				m_LogicTypePhase	= 1900;
				break;

			// 魔法
			case 1200: // 魔法なし
				createBullet(AttackType.GravityField);
				
				m_LogicTypeTime	= 4f;
				m_LogicTypePhase	= 1900;
				break;

			case 1300: // 火魔法
				createBullet(AttackType.FireWall);

				m_LogicTypeTime	= 5f;
				m_LogicTypePhase	= 1900;
				break;

			case 1400: // 火魔法
				createBullet(AttackType.HellBomb);

				m_LogicTypeTime	= 8f;
				m_LogicTypePhase	= 1900;
				break;

			case 1500:	// 氷魔法
				m_ExtraTimer	= 0;
				m_ExtraPhase	= 0;

				// 中心を目指してテレポート
				m_TeleportPos.X	= 736f;
				// A fixed arena point. updateDemonTeleport uses it once, only for Demon3rd, and
				// clears m_bSetTeleportPos.
				m_TeleportPos.Y	= 800f;
				m_bSetTeleportPos	= true;

				m_LogicTypePhase++;
				break;

			case 1501:
				if (updateDemonTeleport() == true)
				{
					m_LogicTypePhase++;
				}
				break;

			case 1502:
				// 発動
				createBullet(AttackType.IceLance);

				m_LogicTypeTime	= 4f;
				m_LogicTypePhase	= 1900;
				break;

			case 1600:	// 氷魔法
				m_ExtraTimer	= 0;
				m_ExtraPhase	= 0;

				// 中心を目指してテレポート
				m_TeleportPos.X	= 736f;
				m_TeleportPos.Y	= 800f;
				m_bSetTeleportPos	= true;

				m_LogicTypePhase++;
				break;

			case 1601:
				if (updateDemonTeleport() == true)
				{
					// IcicleWave is cast 3 times on Hard and once otherwise, 1.25 s apart.
					m_LogicTypeCount1	= (short)(PlayData.getDifficultyType() == DifficultyType.Hard ? 3 : 1);
					m_LogicTypeCount2	= 0;
					m_LogicTypePhase++;	// 発動へ切り替え.
				}
				break;

			case 1602:
				// 発動
				float	wave_ang	= 0f;
				// The first cast aims straight at the target with a 75 percent chance, and only
				// while Count2 is still 0. Other casts add a random offset of up to 10 degrees
				// either way.
				if ((m_LogicTypeCount2 == 0) &&(TelvefenUtility.RAND_BS(0, 100) < 75))
				{
					wave_ang	= 0;
					m_LogicTypeCount2++;
				} else
				{
					float	rnd_ang	= 10f;
					wave_ang	= TelvefenUtility.RAND_F_MM(-rnd_ang, rnd_ang);
				}
				createBullet(AttackType.IcicleWave, wave_ang, 0);

				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;
				break;

			case 1603:
				// 連続発動
				if (m_LogicTypeTimer >= 1.25f)
				{
					// Count1 counts down the remaining casts; at zero the boss pauses 4 s.
					m_LogicTypeCount1--;
					if (m_LogicTypeCount1 > 0)
					{
						// もう一度
						m_LogicTypeTimer	= 0;
						m_LogicTypePhase--;
					} else
					{
						m_LogicTypeTime	= 4f;
						m_LogicTypePhase	= 1900;
					}
				}
				break;

			case 1700:	// 雷魔法
				createBullet(AttackType.ElectricRay);

				m_LogicTypeTime	= 5f;
				m_LogicTypePhase	= 1900;
				break;

			case 1800:	// 雷魔法
				createBullet(AttackType.ThunderStorm);

				m_LogicTypeTime	= 8f;
				m_LogicTypePhase	= 1900;
				break;

			case 1900:
				m_LogicTypeTimer	= 0;
				m_LogicTypePhase++;
				break;

			case 1901:
				// 一定以上のダメージを受けていたら、残り時間を短縮して次の攻撃パターンへ切り替える
				if ((m_LogicTypeTime - m_LogicTypeTimer) > 1f)
				{
					// 与えたダメージの値【ノーマルの値】
					float	dmg	= (int)PlayData.getDifficultyType() == (int)DifficultyType.Normal ? 100f : 80f;

					// そもそもダメージを与えたか. ここでチェック.
					if (m_ReceiveDamage >= dmg)
					{
						// While more than 1 s of the pause remains, enough damage (100 on Normal,
						// 80 otherwise) cuts it to 1 s. For example, an 8 s pause at timer 3 jumps
						// to 7. Damage below the threshold carries over to the next check.
						m_ReceiveDamage	= 0f;	// 受けたダメージをリセットする
						m_LogicTypeTimer	= m_LogicTypeTime-1f;	// 残り時間を強制的に1秒にして次のパターンへ切り替えられるようにする
					} 
				}

				// 最終的な行動へ
				if (m_LogicTypeTimer >= m_LogicTypeTime)
				{
					// Every pause ends in the teleport block 900, which goes back to 200 to choose
					// again.
					m_LogicTypePhase	= 900;
				}
				break;
		}

		return false;
	}
	
	/**
	 * @brief	(クリスタル用)ロジックコア
	 */
	bool updateLogic_Crystal()
	{
		// 難易度Normalでは動かない
		if ((int)PlayData.getDifficultyType() == (int)DifficultyType.Normal)
		{
			// On Normal crystals do nothing. Otherwise they target the player, and m_ExtraTimer
			// ticks down while the player is within m_LogicSearchDistance (300, or 450 if
			// alerted); on running out it is rearmed with RAND_F_BS(3.0f, 5.0f).
			return false;
		}

		// ターゲットの設定
		if (m_Target == null)
		{
			setTarget(ObjectMan.getInstance().getPlayer());
		}
				
		// ターゲットの距離を求めておく
		calcTargetDistance();

		switch(m_LogicTypePhase)
		{
			case 0:
				// 待機
				m_ExtraTimer	= TelvefenUtility.RAND_F_BS(2.0f, 5.0f);

				// 次へ
				m_LogicTypePhase	= 100;
				break;

			// 待機
			case 100:
				// The squared distance is compared with the squared search distance, so no square
				// root is needed.
				if (m_DistanceSqr < m_LogicSearchDistance*m_LogicSearchDistance)
				{
					m_ExtraTimer	-= TelvefenSystem.getFrameTimeF();

					if (m_ExtraTimer <= 0)
					{
						m_ExtraTimer	= TelvefenUtility.RAND_F_BS(3.0f, 5.0f);
					}
				}
				break;
		}

		return false;
	}

	/**
	 * @brief	(デーモン用)テレポート更新
	 */
	bool updateDemonTeleport()
	{
		// A teleport split over calls, returning true only in the final step. The steps are: play
		// the warp sound, squash out over 0.2 s to scale (0, 2) and alpha 0, move, stretch back in
		// over 0.2 s, then wait 1 s. The caller zeroes m_ExtraPhase and m_ExtraTimer before the
		// first call.
		bool	bRet	= false;

		float	worldDt	= TelvefenSystem.getFrameTimeF();

		switch(m_ExtraPhase)
		{
			case 0:
				// テレポートSE(再生位置は自分の座標を指定して未ロード時にスクリプトをストップさせない)
				TelvefenSoundMan.playSe(SeID.warp_2, m_Pos, 1.0f); 	// 再生開始フレームによってはスキップ時に鳴りすぎ
				// The fade-out takes 0.2 s.
				m_ExtraTimer	= 0.2f;
				m_ExtraPhase++;
				break;

			case 1:
				m_ExtraTimer	-= worldDt;
				if (m_ExtraTimer > 0)
				{
					float	dissolveTime	= 0.2f;
					float	p	= 1.0f - m_ExtraTimer/dissolveTime;	// 進捗

					// スケール/α
					float	s_x	= 1 + (-1)*p;
					float	s_y	= 1 + (1)*p;
					float	a	= 1*(1f-p) + 0*(p);

					setScale(s_x, s_y);
					setAlpha(a);
				} else
				{
					// セット
					setScale(0f, 2f);
					setAlpha(0f);

					// 移動
					float	px, py;
					// The fixed teleport point applies only to Demon3rd, and only once per
					// setting.
					if (m_bSetTeleportPos && (m_EnemyCategory == EnemyCategory.Demon3rd))
					{
						px	= m_TeleportPos.X;
						py	= m_TeleportPos.Y;
						m_bSetTeleportPos	= false;
					} else
					{
						// A random landing point between chip columns 15 and 35 and chip rows 13
						// and 29, in world units.
						px	= TelvefenUtility.RAND_F_MM(Width*15, Width*35);
						py	= TelvefenUtility.RAND_F_MM(Height*13, Height*29);
					}
					setPos(px, py);

					m_ExtraTimer	= 0.2f;
					m_ExtraPhase++;
				}
				break;

			case 2:
				m_ExtraTimer	-= worldDt;
				if (m_ExtraTimer > 0)
				{
					float	dissolveTime	= 0.2f;
					float	p	= 1.0f - m_ExtraTimer/dissolveTime;	// 進捗

					// スケール/α
					float	s_x	= 0 + (1)*p;
					float	s_y	= 2 + (-1)*p;
					float	a	= 0*(1f-p) + 1f*(p);
				
					setScale(s_x, s_y);
					setAlpha(a);
				} else
				{
					// セット
					setScale(1f, 1f);
					setAlpha(1f);

					// A 1 s pause at the new position before the caller may act.
					m_ExtraTimer	= 1f;
					m_ExtraPhase++;
				}
				break;

			// 少し間があいてから
			case 3:
				m_ExtraTimer	-= worldDt;
				if (m_ExtraTimer <= 0)
				{
					m_ExtraPhase++;
				}
				break;

			case 4:
				// 完了
				bRet	= true;
				// Step 4 returns true on every call until the caller resets m_ExtraPhase.
				break;
		}

		return bRet;
	}

	/**
	 * @brief	ロジックタイプ切り替え
	 */
	void changeLogicType(LogicType type)
	{
		// Changing the type always restarts its phase, timer and counters, even when the new type
		// equals the current one.
		m_LogicType			= type;
		m_LogicTypePhase	= 0;
		m_LogicTypeTimer	= 0;
		m_LogicTypeCount1	= 0;
		m_LogicTypeCount2	= 0;

		// ダッシュ解除
		m_bDash	= false;
	}

	/**
	 * @brief	ロジックパラメータ更新
	 */
	void updateLogicParam()
	{
		// 仕様変更
		switch(m_EnemyCategory)
		{
			// Base values for each category. For example, a Kobold that is alerted searches
			// 120*1.5 = 180 degrees out to 350*1.5 = 525. Categories not listed keep their
			// previous values.
			case EnemyCategory.Slime:
				m_LogicSearchAngle		= 100f;
				m_LogicSearchDistance	= 300f;
				break;

			case EnemyCategory.Kobold:
				m_LogicSearchAngle		= 120f;
				m_LogicSearchDistance	= 350f;
				break;

			case EnemyCategory.Golem:
				m_LogicSearchAngle		= 90f;
				m_LogicSearchDistance	= 300f;
				break;

			case EnemyCategory.SlimeBoss:
			case EnemyCategory.SlimeBossChild:
			case EnemyCategory.GolemBoss:
			case EnemyCategory.Demon1st:
			case EnemyCategory.Demon2nd:
			case EnemyCategory.Demon3rd:
				m_LogicSearchAngle		= 360.0f;
				m_LogicSearchDistance	= 9999f;
				break;

			case EnemyCategory.Crystal:
				m_LogicSearchAngle		= 360.0f;
				m_LogicSearchDistance	= 300f;
				break;
		}

		// The factor is applied to values set fresh above, so calling this method repeatedly does
		// not compound it.
		if (m_bCaution)
		{
			float	caution_rate	= 1.5f;
			m_LogicSearchAngle		*= caution_rate;
			m_LogicSearchDistance	*= caution_rate;
		}

		// ラスボスのリンクが設定された場合は無限に探索し続ける
		if (m_bForceLink)
		{
			// ForceLink overrides both caution and the category values.
			m_LogicSearchAngle		= 360f;
			m_LogicSearchDistance	= 9999f;
		}
	}
		
	/**
	 * @brief	行動状態切り替え
	 */
	void changeLogicState(LogicState state)
	{
		// 同様の状態の場合は切り替えない
		if (state == m_LogicState)
		{
			// A change to the current state is ignored, so its timer and phase keep running.
			return;
		}
	
		// 行動前の状態を保持して更新
		m_LogicStatePrev	= m_LogicState;
		// The old state is recorded before the change, for the give-up checks in the category
		// logic.
		m_LogicState		= state;

		// 汎用値初期化
		m_LogicStatePhase	= 0;
		m_LogicStateTimer	= 0;

		// 前回状態の終了処理
		switch(m_LogicStatePrev)
		{
			case LogicState.MovePos:		// ポジションに向かって移動中
				m_MoveSpeedRate_Action	= 0f;
				break;

			// Leaving a move or an attack stops action movement. Leaving MoveTarget also sets
			// m_MoveDistanceSqr to zero.
			case LogicState.MoveTarget:		// ターゲットに向かって移動中
				m_MoveSpeedRate_Action	= 0f;
				m_MoveDistanceSqr		= 0f;
				break;

			case LogicState.Attack:			// 攻撃
				{
					m_MoveSpeedRate_Action	= 0f;
					m_AttackType			= AttackType.Invalid;
					m_AttackInterval		= 0f;
					m_AttackPhase			= 0;
					m_AttackTimer			= 0;
					m_bTackle	= false;
					
					// 攻撃待機状態のアニメ更新
					setAnimState(AnimState.Wait, true);
				}
				break;
		}

		// 指定された行動に必要な初期化を行う
		switch(state)
		{
			// Entering Attack loads a row. A preset m_AttackType (as the golems use) selects its
			// row by type; otherwise a weighted random row is drawn.
			case LogicState.Attack:			// 攻撃
				{
					// 攻撃タイプが指定済みならそれを、なければランダムで決定
					AttackTableData		atd	= null;
					// The row's interval is kept so updateLogicState_Attack can arm the cooldown
					// when the attack finishes.
					if (m_AttackType != AttackType.Invalid)
					{
						atd	= getAttackTable(m_AttackType);
					} else
					{
						atd	= getAttackTableRandom();
					}

					// 攻撃データセット
					m_AttackType			= atd.m_AttackType;
					m_AttackInterval		= atd.m_Interval;	// 攻撃の間隔
					m_AttackPhase			= 0;
					m_AttackTimer			= 0;
					m_bTackle	= false;
				}
				break;
		}
	}

	/**
	 * @brief	(行動状態更新)待機
	 */
	void updateLogicState_Idle()
	{
		// ターゲットのいる方向に向く
		if (m_Target != null)
		{
			// Turns to face the target every frame while idle. The display is updated only when
			// the direction changes.
			Vector3	pt	= m_Target.getPos();

			CharaDir	dir	= getCharaDirFromVector(pt);
			if (dir == CharaDir.Invalid)
			{
				dir	= m_CharaDir;
			}

			// 方向が変わったら、表示更新
			if (dir != m_CharaDir)
			{
				setCharaDir(dir, true);
			}
		}

		// フェイズ別
		switch(m_LogicStatePhase)
		{
			// 待機開始
			case 0:
				m_MoveSpeedRate_Action	= 0f;
				m_LogicStatePhase++;
				break;

			// 一定時間たったらウロウロする
			case 1:
				// After 3 s idle the enemy wanders 80 units in a direction taken from RAND_BS(0,
				// 4) cast to CharaDir. When MovePos ends, Idle restarts from phase 0 and waits
				// another 3 s.
				if (m_LogicStateTimer >= 3.0f)
				{
					// 移動方向を自由に設定
					CharaDir	dd	= (CharaDir)(TelvefenUtility.RAND_BS(0, 4));
					float		rng	= 80f;	// おおよそ移動させる距離
					Vector2		dv	= TelvefenWork.Vector2.work1;

					switch(dd)
					{
						case CharaDir.Down:
							dv.X	= 0f;
							dv.Y	= 1f;
							break;

						case CharaDir.Right:
							dv.X	= 1f;
							dv.Y	= 0f;
							break;

						case CharaDir.Up:
							dv.X	= 0f;
							dv.Y	= -1f;
							break;

						case CharaDir.Left:
							dv.X	= -1f;
							dv.Y	= 0f;
							break;
					}

					// 現在座標から求める
					m_LogicStateTargetPos.X	= m_Pos.X + (dv.X*rng);
					// The destination is fixed from the current position; MovePos then walks to
					// it.
					m_LogicStateTargetPos.Y	= m_Pos.Y + (dv.Y*rng);

					// 座標に移動へ
					changeLogicState(LogicState.MovePos);
				}
				break;
		}
	}

	/**
	 * @brief	(行動状態更新)ターゲットに向かって移動
	 */
	void updateLogicState_MoveTarget()
	{
		// 探す
		if (m_Target == null)
		{
			// searchTarget(false) finds a lost target again without the find effect, limited by
			// the 1 s search timer.
			searchTarget(false);
		}

		// 移動量を加算
		Vector2	pv	= TelvefenWork.Vector2.work1;
		// The step is the difference between m_PosPrev and m_Pos. Its squared length is added each
		// frame.
		pv.X	= m_PosPrev.X - m_Pos.X;
		pv.Y	= m_PosPrev.Y - m_Pos.Y;
		m_MoveDistanceSqr	+= pv.LengthSquared();

		// フェイズ別
		switch(m_LogicStatePhase)
		{
			// 移動開始
			case 0:
				m_MoveSpeedRate_Action	= 1f;
				m_LogicStatePhase++;
				break;

			// 目標地点まで移動だわさ
			case 1:
				bool	bUpdate	= false;

				// 一定時間でやめる
				if (m_LogicStateTimer >= 5.0f)
				{
					// The chase stops after 5 s, when the target becomes invalid, or when the last
					// target position is within one speed unit. The squared distance is compared
					// with sp*sp, so at speed 60 it stops inside 60 units.
					bUpdate	= true;
				} else
				// ターゲットがいなくなったらやめる
				if (!m_bValidTarget)
				{
					bUpdate	= true;
				} else
				{
					// 走っている場合は砂煙が出る
					float	sp	= getMoveSpeed();

					Vector2	tv	= TelvefenWork.Vector2.work1;
					if (m_bDash)
					{
						// Dust appears only while dashing.
						m_DashEffectTimer	-= TelvefenSystem.getFrameTimeF();
						if (m_DashEffectTimer <= 0)
						{
							// 煙発生
							ObjectMan	om	= ObjectMan.getInstance();
							Object_Effect	oe	= om.addEffect(EffectID.DashSmoke_01, 1000);
							if (oe != null)
							{
								oe.setPos(
										m_Pos.X + TelvefenUtility.RAND_MM(-5, 5),
										m_Pos.Y + TelvefenUtility.RAND_MM(-5, 5),
										m_Pos.Z + TelvefenUtility.RAND_MM(-5, 5));
							}

							m_DashEffectTimer	= 0.1f + 0.1f*TelvefenUtility.getRandRate();
						}
					}

					// 移動開始
					tv.X	= m_TargetPos.X - m_Pos.X;
					tv.Y	= m_TargetPos.Y - m_Pos.Y;
					// The direction is set toward m_TargetPos, not the live target, so the enemy
					// heads for the last seen spot.
					if (tv.LengthSquared() > (sp*sp))
					{
						TelvefenMath.Vector2.normalize(ref tv);
						m_MoveDir.X	= tv.X;
						m_MoveDir.Y	= tv.Y;
					} else
					{
						bUpdate	= true;
					}
				}

				// 更新？
				if (bUpdate)
				{
					m_MoveSpeedRate_Action	= 0f;
					changeLogicState(LogicState.Idle);
				}
				break;
		}
	}

	/**
	 * @brief	(行動状態更新)指定ポジションに向かって移動
	 */
	void updateLogicState_MovePos()
	{
		// フェイズ別
		switch(m_LogicStatePhase)
		{
			// 移動開始
			case 0:
				// Same arrival rule and 5 s cap as MoveTarget. onCollideMap can stop it after 1 s
				// against a wall.
				m_MoveSpeedRate_Action	= 1f;
				m_LogicStatePhase++;
				break;

			// 目標地点まで移動だわさ
			case 1:
				bool	bUpdate	= false;

				// 一定時間でやめる
				if (m_LogicStateTimer >= 5.0f)
				{
					bUpdate	= true;
				} else
				{
					// 移動開始
					float	sp	= getMoveSpeed();

					Vector2	tv	= TelvefenWork.Vector2.work1;
					tv.X	= m_LogicStateTargetPos.X - m_Pos.X;
					tv.Y	= m_LogicStateTargetPos.Y - m_Pos.Y;
					// Arrival counts as being within one speed unit of the destination.
					if (tv.LengthSquared() > (sp*sp))
					{
						TelvefenMath.Vector2.normalize(ref tv);
						m_MoveDir.X	= tv.X;
						m_MoveDir.Y	= tv.Y;
					} else
					{
						bUpdate	= true;
					}
				}

				// 更新？
				if (bUpdate)
				{
					m_MoveSpeedRate_Action	= 0f;
					changeLogicState(LogicState.Idle);
				}
				break;
		}
	}

	/**
	 * @brief	(行動状態更新)攻撃
	 */
	void updateLogicState_Attack()
	{
		// 攻撃待ち時間がまだ残っている場合は処理を終了
		if (m_AttackIntervalTimer > 0)
		{
			// Nothing happens while the cooldown runs, so an attack state entered early simply
			// waits.
			return;
		}

		// 残タイマー
		bool	bUpdate	= false;
		// Shared countdown for the tackle duration and the golem recovery time, clamped at zero.
		if (m_AttackTimer > 0)
		{
			m_AttackTimer	-= TelvefenSystem.getFrameTimeF();
			if (m_AttackTimer < 0)
			{
				m_AttackTimer	= 0;
			}
		}

		switch(m_AttackType)
		{
			case AttackType.Tackle:		bUpdate	= updateAttack_Tackle();	break;
			case AttackType.ChildShot:
			case AttackType.ChildShotTriple:		// こだま(# 3）
				{
					// 発射
					ObjectBase	ob	= createBullet(m_AttackType);
					// The spawned child slime gets this enemy's serial number as its sub ID.
					if (ob != null)
					{
						ob.setSubID(getSerialNo());
					}
				
					// 更新
					bUpdate	= true;
				}
				break;

			case AttackType.RoarLink:
				{
					// 種類ごとに伝令の範囲を決定
					float	rng	= 0;
					// Broadcast radius by ID: 300, 350, 400 or 450. Other IDs get 0, so nothing is
					// sent, but the attack still counts as finished.
					switch(m_ObjectID)
					{
						case 207:	// コボルト.
							rng	= 300f;
							break;
						case 208:	// マスターコボルト.
							rng	= 350f;
							break;
						case 209:	// ロードコボルト.
							rng	= 400f;
							break;
						case 210:	// キングコボルト.
							rng	= 450f;
							break;

					}
				
					if (rng > 0)
					{
						// 周囲のリザードマン達に伝令を送る
						ObjectMan	om	= ObjectMan.getInstance();
						// Every enemy within range except this one gets RoarLink; receivers react
						// only when they have no target.
						ObjectArray	oa	= om.getNearObjectsAllay(ObjectType.Enemy, (ObjectBase)this, rng);

						for(int i = 0; i < oa.getNum(); i++)
						{
							ObjectBase	ob	= oa.getObject(i);
							if (ob != this)
							{
								ob.procEvent(ObjectEventID.RoarLink, this);
							}
						}
					}
				
					// 更新
					bUpdate	= true;
				}
				break;

			case AttackType.EarthShake:		// 地震
			case AttackType.EarthWave:		// 地衝
			case AttackType.EarthWave2:		// 地衝(乱)
			case AttackType.Rock:			// 岩石
				// The golem attacks finish only when updateAttack_GolemAttack returns true, after
				// the animation and recovery.
				bUpdate	= updateAttack_GolemAttack();
				break;

			case AttackType.ForceLink:		// リンク強制
				// ForceLink completes at once.
				procForceLink();
				bUpdate	= true;
				break;

			case AttackType.SlimeShot:		// ねとねと
			case AttackType.StrongShot:		// さくねと
			case AttackType.PoisonGas:		// 毒ガス！

			case AttackType.StrikeNormal:	// すらっしゅ
			case AttackType.StrikeCritical:	// あばばばv

			case AttackType.FireBall:		// ファイアボール
			case AttackType.HellFire:		// ヘルファイア
			case AttackType.Icicle:			// アイシクルウェイブ
			case AttackType.IcicleStorm:	// ブリザードストーム
			case AttackType.ThunderBolt:	// サンダーボルト

			case AttackType.ArcThunderBoltSlow:	// スパーキング
			case AttackType.ArcThunderBoltFast:	// サンダースパーク
				// Projectile attacks fire once and finish on the same frame.
				createBullet(m_AttackType);
				bUpdate	= true;
				break;
		}

		// 終了？
		if (bUpdate)
		{
			// インターバルを設定してアイドル状態へ
			m_AttackIntervalTimer	= m_AttackInterval;
			// A finished attack arms the cooldown with the row interval and returns to Idle, which
			// also resets m_AttackType to Invalid.
			changeLogicState(LogicState.Idle);
		}
	}
	
	/**
	 * @brief	攻撃テーブル追加
	 */
	void addAttackTable(AttackType atk_type, float interval, int rnd_val)
	{
		// Appends at m_AtkTableNum and adds the weight to the total. The array holds eight rows,
		// so a category may add at most eight.
		m_AtkTable[m_AtkTableNum].m_AttackType		= atk_type;
		m_AtkTable[m_AtkTableNum].m_Interval		= interval;
		m_AtkTable[m_AtkTableNum].m_RandomValue		= rnd_val;
		m_AtkTableNum++;
		m_AtkTableRndValueTotal	+= rnd_val;
	}
	
	/**
	 * @brief	指定の攻撃タイプのテーブル情報がほしい
	 */
	AttackTableData getAttackTable(AttackType	atk_type)
	{
		// 該当の攻撃を検索
		AttackTableData		atd	= null;
		// Returns the first row with that type, or null when the category never added it.
		for(int i = 0; i < m_AtkTable.Length; i++)
		{
			// 合致した攻撃タイプが見つかった
			if (atk_type == m_AtkTable[i].m_AttackType)
			{
				atd	= m_AtkTable[i];
				break;
			}
		}
	
		return atd;
	}

	/**
	 * @brief	ランダムで攻撃を決定しほしい
	 */
	AttackTableData getAttackTableRandom()
	{
		// テーブル合計値分の個数からランダムで決定
		int		random	= TelvefenUtility.RAND_BS(0, m_AtkTableRndValueTotal);
		
		// 該当の攻撃を検索
		AttackTableData		atd	= null;
		// Weighted pick: each row's weight is subtracted until the roll falls inside one. With
		// slime weights 80/50/50/20 (total 200), a roll of 150 passes Tackle (150-80 = 70) and
		// SlimeShot (70-50 = 20), then lands on StrongShot because 20 < 50.
		for(int i = 0; i < m_AtkTable.Length; i++)
		{
			// ランダム値が算出された
			if (random < m_AtkTable[i].m_RandomValue)
			{
				atd	= m_AtkTable[i];
				break;
			}

			// 値を引いておく
			random	-= m_AtkTable[i].m_RandomValue;
		}

		return atd;
	}

	// ********************************************
	// ATTACK
	// ********************************************
	/**
	 * @brief	ぶつかり攻撃更新
	 * @retval	true:このターゲットに向かった攻撃は終了
	 */
	bool updateAttack_Tackle()
	{
		// Phase 0 fixes the direction toward m_TargetPos once, so the charge does not steer. Phase
		// 1 runs for 0.5 s at double speed through m_bTackle.
		bool	end	= false;

		switch(m_AttackPhase)
		{
			// 攻撃開始
			case 0:
				// ポインターが生きてたら処理をする
				if (m_bValidTarget)
				{
					// 攻撃時の方向を計算
					m_AttackDir.X	= m_TargetPos.X - m_Pos.X;
					m_AttackDir.Y	= m_TargetPos.Y - m_Pos.Y;
					TelvefenMath.Vector2.normalize(ref m_AttackDir);
				
					// The tackle lasts 0.5 s, counted down in updateLogicState_Attack.
					m_AttackTimer		= 0.5f;	// 攻撃の時間(単位：秒)
					m_MoveSpeedRate_Action	= 1f;
					m_AttackPhase++;
				} else
				{
					// ターゲットがいない=攻撃終了
					end	= true;
				}
				break;

			// 攻撃中
			case 1:
				// The move direction is forced to the fixed attack direction every frame of the
				// charge.
				if (m_AttackTimer > 0)
				{
					// 決定した向きの方向へ移動
					m_bTackle	= true;

					m_MoveDir.X	= m_AttackDir.X;
					m_MoveDir.Y	= m_AttackDir.Y;
				} else
				{
					// タイマーが切れた場合は攻撃終了
					m_bTackle	= false;
					m_MoveSpeedRate_Action	= 0f;
					end	= true;
				}
				break;
		}

		// 終了したか返す
		return end;
	}
	
	/**
	 * @brief	ゴーレム攻撃更新
	 * @retval	true:このターゲットに向かった攻撃は終了
	 */
	bool updateAttack_GolemAttack()
	{
		// Phases: aim and start the attack animation, wait for frame 30 and spawn, wait for the
		// animation to end, then hold the recovery time.
		bool	end	= false;

		switch(m_AttackPhase)
		{
			// 攻撃開始
			case 0:
				// ポインターが生きてたら処理をする
				if (m_bValidTarget)
				{
					// 攻撃時の方向を計算
					m_AttackDir.X	= m_TargetPos.X - m_Pos.X;
					m_AttackDir.Y	= m_TargetPos.Y - m_Pos.Y;
					TelvefenMath.Vector2.normalize(ref m_AttackDir);
				
					// 攻撃アニメを指定フレームへ
					setAnimState(AnimState.Attack, false);
					// The direction is computed once, but the golem projectiles aim through
					// getAttackAngle when they spawn.
					m_AttackPhase++;
				} else
				{
					// ターゲットがいない=攻撃終了
					end	= true;
				}
				break;

			// 攻撃前"揺れ"中
			case 1:
				// アニメが指定フレームに達したら撃つ
				if (m_Anim.getFrame() >= 30)
				{
					// The projectile appears at animation frame 30, after the wind-up. Rock also
					// shakes the camera.
					createBullet(m_AttackType);

					if (m_AttackType == AttackType.Rock)
					{
						Camera.getInstance().startShake(4f, 8f, 8f);
					}

					m_AttackPhase++;
				}
				break;

			// その他は攻撃動作再生
			case 2:
				if (m_Anim.isEndAnim())
				{
					switch(m_AttackType)
					{
						// Recovery after the animation: 0.5 s for EarthWave and EarthShake, 1 s
						// for EarthWave2 and 2 s for Rock.
						case AttackType.EarthWave:		m_AttackTimer	= 0.5f;		break;	/* だいち */
						case AttackType.EarthWave2:		m_AttackTimer	= 1.0f;		break;	/* だだだいち */
						case AttackType.EarthShake:		m_AttackTimer	= 0.5f;		break;	/* じしん */
						case AttackType.Rock:			m_AttackTimer	= 2.0f;		break;	/* がんせき */
					}
					m_AttackPhase++;
				}
				break;
			
			// 攻撃後の"隙"時間
			case 3:
				// 指定時間を超えたら終了
				if (m_AttackTimer <= 0)
				{
					// アニメを戻して終了
					setAnimState(AnimState.Wait, true);
					// The wait animation is restored before the attack reports that it has
					// finished.
					end	= true;
				}
				break;
		}

		// 終了したか返す
		return end;
	}
	
	// *******************************************
	// 攻撃関数
	// *******************************************
	/**
	 * @brief	バレット生成
	 */
	Object_Bullet createBullet(AttackType atk_type)
	{
		// The plain overload fires along the normal aim with no extra angle and no delay.
		return createBullet(atk_type, 0, 0);
	}
	/// <summary>
	/// angle is added to the aim in degrees and delay postpones the spawn. The method returns the
	/// last bullet created, or null.
	/// </summary>
	Object_Bullet createBullet(AttackType atk_type, float angle, float delay)
	{
		// bND chooses the smaller Normal counts in the multi-shot spells.
		bool	bND	= (PlayData.getDifficultyType() == DifficultyType.Normal);
		
		Object_Bullet	ob	= null;
		
		switch(atk_type)
		{
			// ねとねと
			case AttackType.SlimeShot:
				{
					// 投げるオブジェクト別
					int	obj_id	= -1;
					// Each thrower ID maps to its own bullet object ID.
					switch(m_ObjectID)
					{
						case 199:	obj_id	= 77;		break;
						case 200:	obj_id	= 78;		break;
						case 201:	obj_id	= 79;		break;
						case 202:	obj_id	= 80;		break;
						case 203:	obj_id	= 81;		break;
						case 205:	obj_id	= 82;		break;
						case 206:	obj_id	= 83;		break;
					}
				
					// 既定の場所から発生
					ob	= createBullet_Simple(obj_id, m_Pos.X, m_Pos.Y, m_Pos.Z, ObjectSubType.Invalid, getAttackAngle(5.0f)+angle, delay);
				}
				break;
			
			// どくけむり
			case AttackType.PoisonGas:
				{
					// 既定の場所から発生
					ob	= createBullet_Simple(98, m_Pos.X, m_Pos.Y, m_Pos.Z + m_ObjData.m_BaseHeight, ObjectSubType.Invalid, 0, delay);
				}
				break;

			// さくねと
			case AttackType.StrongShot:
				{
					// 投げるオブジェクト別
					int	obj_id	= -1;
					switch(m_ObjectID)
					{
						case 199:	obj_id	= 84;		break;
						case 200:	obj_id	= 85;		break;
						case 201:	obj_id	= 86;		break;
						case 202:	obj_id	= 87;		break;
						case 203:	obj_id	= 88;		break;
						case 205:	obj_id	= 89;		break;
						case 206:	obj_id	= 90;		break;
					}
				
					// 既定の場所から発生
					if (obj_id != -1)
					{
						// StrongShot is aimed with a spread of up to 1 degree and launched from
						// body height.
						ob	= createBullet_Simple(obj_id, m_Pos.X, m_Pos.Y, m_Pos.Z + m_ObjData.m_BaseHeight, ObjectSubType.Invalid, getAttackAngle(1.0f)+angle, delay);
					}
				}
				break;

			// こだま
			case AttackType.ChildShot:
				{
					// 投げるオブジェクト別
					int	obj_id	= -1;
					switch(m_ObjectID)
					{
						case 203:	obj_id	= 99;		break;
						case 205:	obj_id	= 100;		break;
					}
					// ChildShot spreads up to 30 degrees either way from the aim.
					ob	= createBullet_Simple(obj_id, m_Pos.X, m_Pos.Y, m_Pos.Z + m_ObjData.m_BaseHeight, ObjectSubType.Invalid, getAttackAngle(30.0f)+angle, delay);
				}
				break;

			// こだま(# 3）
			case AttackType.ChildShotTriple:
				{
					// 投げるオブジェクト別
					int	obj_id	= -1;
					switch(m_ObjectID)
					{
						case 205:	obj_id	= 100;		break;
					}

					// 拡散するように投げる
					float	rng		= 30f;	// 拡散する幅
					float	ang		= -rng;
					float	delay2	= 0;	// さらなるDelay値
					// Three shots at -30, 0 and +30 degrees from the aim, each 0.1 s later than
					// the one before. Only the last bullet is returned.
					for(int i = 0; i < 3; i++)
					{
						ob	= createBullet_Simple(obj_id, m_Pos.X, m_Pos.Y, m_Pos.Z + m_ObjData.m_BaseHeight, ObjectSubType.Invalid, getAttackAngle(30.0f)+angle+ang, delay+delay2);
					
						// 角度とDelayを加算
						ang		+= rng;
						delay2	+= 0.1f;
					}
				}
				break;

			// すらっしゅ
			case AttackType.StrikeNormal:
			case AttackType.StrikeCritical:
				{
					// 攻撃対象間があれば、攻撃演出を発生させる
					if (m_bValidTarget)
					{
						// 投げるオブジェクト別
						int	obj_id	= -1;
						// Normal or critical is chosen from m_AttackType, which equals atk_type
						// when called from updateLogicState_Attack.
						bool bNormal = (m_AttackType == AttackType.StrikeNormal);
						switch(m_ObjectID)
						{
							case 207:	obj_id	= bNormal ? 103 : 107;		break;
							case 208:	obj_id	= bNormal ? 104 : 108;		break;
							case 209:	obj_id	= bNormal ? 105 : 109;		break;
							case 210:	obj_id	= bNormal ? 106 : 110;		break;
						}

						// 既定の場所から発生
						if (obj_id != -1)
						{
							// The strike spawns only while the target is valid.
							ob	= createBullet_Simple(obj_id, m_Pos.X, m_Pos.Y, m_Pos.Z + m_ObjData.m_BaseHeight, ObjectSubType.Invalid, getAttackAngle(0)+angle, delay);
						}
					}
	
				}
				break;

			// 地衝
			case AttackType.EarthWave:
				{
					// 投げるオブジェクト別
					int		obj_id	= -1;
					switch(m_ObjectID)
					{
						case 211:	obj_id	= 117;		break;
						case 212:	obj_id	= 118;		break;
						case 213:	obj_id	= 119;		break;
						case 214:	obj_id	= 120;		break;
						case 215:	obj_id	= 121;		break;
						case 216:	obj_id	= 122;		break;
						case 217:	obj_id	= 123;		break;
						case 218:	obj_id	= 124;		break;
					}
					
					// 既定の場所から発生
					if (obj_id != -1)
					{
						// EarthWave travels along the aim from ground level.
						ob	= createBullet_Simple(obj_id, m_Pos.X, m_Pos.Y, m_Pos.Z, ObjectSubType.Invalid, getAttackAngle(0)+angle, delay);
					}
				}
				break;

			// 地衝(乱)
			case AttackType.EarthWave2:
				{
					// 投げるオブジェクト別
					int		obj_id	= -1;
					switch(m_ObjectID)
					{
						case 217:	obj_id	= 125;		break;
						case 218:	obj_id	= 126;		break;
					}
					
					// 既定の場所から発生
					if (obj_id != -1)
					{
						// EarthWave2 is given this enemy's target.
						ob	= createBullet_Simple(obj_id, m_Pos.X, m_Pos.Y, m_Pos.Z, ObjectSubType.Invalid, getAttackAngle(0)+angle, delay);

						if (ob != null)
						{
							// getTarget may be null here, which is passed on as is.
							ob.setTarget(getTarget());
						}
					}
				}
				break;

			// 地震
			case AttackType.EarthShake:
				{
					// 投げるオブジェクト別
					int		obj_id	= -1;
					switch(m_ObjectID)
					{
						case 211:	obj_id	= 111;		break;
						case 212:	obj_id	= 112;		break;
						case 213:	obj_id	= 113;		break;
						case 214:	obj_id	= 114;		break;
						case 215:	obj_id	= 115;		break;
						case 216:	obj_id	= 116;		break;
						case 217:	obj_id	= 116;		break;
						case 218:	obj_id	= 116;		break;
					}
					
					// 既定の場所から発生
					if (obj_id != -1)
					{
						ob	= createBullet_Simple(obj_id, m_Pos.X, m_Pos.Y, m_Pos.Z, ObjectSubType.Invalid, getAttackAngle(0)+angle, delay);
					}
				}
				break;

			// 岩石
			case AttackType.Rock:
				{
					// 最初の攻撃は適当にばらまく
					float		base_ang	= TelvefenUtility.RAND_BS(0, 360);

					// The first volley is scattered around the point (768, 512). Each rock turns
					// about 225 degrees, plus or minus up to 30, from the previous one, which
					// spreads consecutive rocks across the circle.
					Vector2		InitVecQuat	= TelvefenWork.Vector2.work1;

					// 投げるオブジェクト別
					int		obj_id	= -1;
					switch(m_ObjectID)
					{
						case 216:	obj_id	= 137;		break;
						case 217:	obj_id	= 139;		break;
						case 218:	obj_id	= 141;		break;
					}
					
					// 難易度別設定
					int	eqNum	= bND ? 8 : 12;

					// Eight rocks on Normal, twelve otherwise. Delays grow by 0.3*(0.9 +
					// 0.2*getRandRate()) per rock.
					float	rng_delay	= 0;
					for(int i = 0; i < eqNum; i++)
					{
						InitVecQuat.X	= 0;
						InitVecQuat.Y	= -1;
						TelvefenMath.Vector2.rotate(ref InitVecQuat, TelvefenUtility.DegToRad(base_ang));
	
						// 指定の位置付近をランダムにする
						ob	= createBullet_Simple(obj_id,
												768f + (InitVecQuat.X * TelvefenUtility.RAND_F_BS(64f, 320f)),
												512f + (InitVecQuat.Y * TelvefenUtility.RAND_F_BS(64f, 256f)),
												800f,
												ObjectSubType.Invalid, 0, delay+rng_delay);

						// Delayは少しずつ
						rng_delay	+= 0.3f * (0.9f+0.2f*TelvefenUtility.getRandRate());
			
						// 角度は225度(八方の三角)プラスマイナス30度を足しながら回す
						base_ang	+= 225f + TelvefenUtility.RAND_F_MM(-30f, 30f);
						// The angle is wrapped back below 360.
						if (base_ang >= 360f)
						{
							base_ang	-= 360f;
						}
					}

					// 2度目はターゲットに落とす
					Object_Player	op	= ObjectMan.getInstance().getPlayer();

					// The second volley has 6 rocks on Normal and 8 otherwise, placed around t_pos
					// (0, 0) and given the player as target. Its delays start again from zero, so
					// the two volleys overlap in time.
					int	eqNum2	= bND ? 6 : 8;
					Vector3	t_pos	= TelvefenWork.Vector3.work1;
					t_pos.X	= 0;
					t_pos.Y	= 0;
					t_pos.Z	= 0;
					rng_delay	= 0;

					for(int i = 0; i < eqNum2; i++)
					{
						InitVecQuat.X	= 0;
						InitVecQuat.Y	= -1;
						TelvefenMath.Vector2.rotate(ref InitVecQuat, TelvefenUtility.DegToRad(base_ang));
	
						// 指定の位置付近をランダムにする
						ob	= createBullet_Simple(obj_id,
												t_pos.X + (InitVecQuat.X * TelvefenUtility.RAND_F_BS(0, 160f)),
												t_pos.Y + (InitVecQuat.Y * TelvefenUtility.RAND_F_BS(0, 128f)),
												800f,
												ObjectSubType.Invalid, 0, delay+rng_delay);
						// Only the second volley is given a target.
						if (ob != null)
						{
							ob.setTarget(op);
						}

						// Delayは少しずつ
						rng_delay	+= 0.25f * (0.9f+0.2f*TelvefenUtility.getRandRate());
			
						// 角度は225度(八方の三角)プラスマイナス30度を足しながら回す
						base_ang	+= 225f + TelvefenUtility.RAND_F_MM(-30f, 30f);
						if (base_ang >= 360f)
						{
							base_ang	-= 360f;
						}
					}

					// 効果音
					TelvefenSoundMan.playSe(SeID.earth_strike, m_Pos, 1.0f);
				}
				break;

			// ファイアボール
			case AttackType.FireBall:
				{
					// 投げるオブジェクト別
					int	obj_id	= -1;
					switch(m_ObjectID)
					{
						case 219:	obj_id	= 144;		break;
						case 220:	obj_id	= 145;		break;
						case 221:	obj_id	= 146;		break;
						case 222:	obj_id	= 147;		break;
					}
				
					// 既定の場所から発生
					if (obj_id != -1)
					{
						// FireBall is aimed with a spread of up to 8 degrees from body height.
						ob	= createBullet_Simple(obj_id, m_Pos.X, m_Pos.Y, m_Pos.Z + m_ObjData.m_BaseHeight, ObjectSubType.Invalid, getAttackAngle(8.0f)+angle, delay);
					}
				}
				break;

			// ヘルファイア
			case AttackType.HellFire:
				{
					// 投げるオブジェクト別
					int	obj_id	= -1;
					switch(m_ObjectID)
					{
						case 219:	obj_id	= 148;		break;
						case 220:	obj_id	= 149;		break;
						case 221:	obj_id	= 150;		break;
						case 222:	obj_id	= 151;		break;
					}
				
					// 既定の場所から発生
					if (obj_id != -1)
					{
						// HellFire adds the extra fan angle passed by the demon logic to the aim.
						ob	= createBullet_Simple(obj_id, m_Pos.X, m_Pos.Y, m_Pos.Z + m_ObjData.m_BaseHeight, ObjectSubType.Invalid, getAttackAngle(5.0f)+angle, delay);
						if (ob != null)
						{
							// For the last boss, damage and size follow the number of counted fire
							// crystals.
							if (m_ObjectID == 222)	// ラスボス
							{
								// クリスタルによってダメージアップ
								float	atkRate	= getAttackRateFromCrystalNum(ElementType.Fire);
								float	scale	= getScaleFromCrystalNum(ElementType.Fire, 1);

								// ステータス付与
								ob.setAttackValue(0, atkRate, 0.1f, false);
								ob.setScale(scale);
							}
						}
					}
				}
				break;

			// 氷結積層
			case AttackType.Icicle:
				{
					// 投げるオブジェクト別
					int	obj_id	= -1;
					switch(m_ObjectID)
					{
						case 219:	obj_id	= 160;		break;
						case 220:	obj_id	= 161;		break;
						case 221:	obj_id	= 162;		break;
						case 222:	obj_id	= 163;		break;
					}

					// プレイヤーがいる場所に落とす
					if (obj_id != -1)
					{
						// Falls at the player's position, or at this enemy's own position when
						// there is no player.
						Object_Player	objPlayer	= ObjectMan.getInstance().getPlayer();
						Vector3	pos;
						if (objPlayer != null)
						{
							pos	= objPlayer.getPos();
						} else
						{
							pos	= m_Pos;
						}
						// Icicles spawn at height 0 with no aim angle.
						ob	= createBullet_Simple(obj_id, pos.X, pos.Y, 0, ObjectSubType.Invalid, 0, delay);
						if (ob != null)
						{
							if (m_ObjectID == 222)	// ラスボス
							{
								// クリスタルによってダメージアップ
								float	atkRate	= getAttackRateFromCrystalNum(ElementType.Ice);
								float	scale	= getScaleFromCrystalNum(ElementType.Ice, 1);

								// ステータス付与
								ob.setAttackValue(0, atkRate, 0.1f, false);
								ob.setScale(scale);
							}
						}
					}
				}
				break;

			// ブリザードストーム
			case AttackType.IcicleStorm:
				{
					// 投げるオブジェクト別
					int	obj_id	= -1;
					switch(m_ObjectID)
					{
						case 219:	obj_id	= 160;		break;
						case 220:	obj_id	= 161;		break;
						case 221:	obj_id	= 162;		break;
						case 222:	obj_id	= 163;		break;
					}
					if (obj_id != -1)
					{
						// 周囲にばらまいて降らせる
						int	storm_num	= 20;
						// Twenty icicles are scattered around this enemy, 10 to 360 units across
						// and 10 to 300 down. They step about 225 degrees each and are spaced 0.05
						// s apart.
						int	rngx		= 360;
						int	rngy		= 300;
						float	ang			= TelvefenUtility.RAND_BS(0, 360);
						float	ang_rng		= 225f;
						float	ang_dif		= 30f;
						float	rng_delay	= 0;
						float	rng_delay1	= 0.05f;
						Vector2	InitVecQuat	= TelvefenWork.Vector2.work1;
						for(int i = 0; i < storm_num; i++)
						{
							InitVecQuat.X	= 0;
							InitVecQuat.Y	= -1;
							TelvefenMath.Vector2.rotate(ref InitVecQuat, TelvefenUtility.DegToRad(ang));
						
							// For the last boss, each icicle takes its damage rate and scale from
							// the ice crystals.
							ob	= createBullet_Simple(obj_id, m_Pos.X + (InitVecQuat.X * TelvefenUtility.RAND_BS(10, rngx)), m_Pos.Y + (InitVecQuat.Y * TelvefenUtility.RAND_BS(10, rngy)), 0, ObjectSubType.Invalid, 0, delay+rng_delay);
							if (ob != null)
							{
								if (m_ObjectID == 222)	// ラスボス
								{
									// クリスタルによってダメージアップ
									float	atkRate	= getAttackRateFromCrystalNum(ElementType.Ice);
									float	scale	= getScaleFromCrystalNum(ElementType.Ice, 1);

									// ステータス付与
									ob.setAttackValue(0, atkRate, 0.1f, false);
									ob.setScale(scale);
								}
							}

							// delay値を加算
							rng_delay	+= rng_delay1;

							// 角度を加算
							ang	+= ang_rng + TelvefenUtility.RAND_F_MM(-ang_dif, ang_dif);
							if (ang >= 360f)
							{
								ang	-= 360f;
							}
						}
					}
				}
				break;

			// サンダーボルト
			// スパーキング
			// サンダースパーク
			case AttackType.ThunderBolt:
			case AttackType.ArcThunderBoltSlow:
			case AttackType.ArcThunderBoltFast:
				{
					// 投げるオブジェクト別
					int	obj_id	= -1;
					// Each of the three thunder types has its own bullet ID per demon.
					switch(atk_type)
					{
						// サンダーボルト
						case AttackType.ThunderBolt:
							switch(m_ObjectID)
							{
								case 219:	obj_id	= 164;		break;
								case 220:	obj_id	= 165;		break;
								case 221:	obj_id	= 166;		break;
								case 222:	obj_id	= 167;		break;
							}
							break;

						// スパーキング
						case AttackType.ArcThunderBoltSlow:
							switch(m_ObjectID)
							{
								case 219:	obj_id	= 168;		break;
								case 220:	obj_id	= 169;		break;
								case 221:	obj_id	= 170;		break;
								case 222:	obj_id	= 171;		break;
							}
							break;

						// サンダースパーク
						case AttackType.ArcThunderBoltFast:
							switch(m_ObjectID)
							{
								case 219:	obj_id	= 172;		break;
								case 220:	obj_id	= 173;		break;
								case 221:	obj_id	= 174;		break;
								case 222:	obj_id	= 175;		break;
							}
							break;
					}
					
					// 既定の場所から発生
					if (obj_id != -1)
					{
						ob	= createBullet_Simple(obj_id, m_Pos.X, m_Pos.Y, m_Pos.Z + m_ObjData.m_BaseHeight, ObjectSubType.Invalid, getAttackAngle(0)+angle, delay);
						if (ob != null)
						{
							// Thunder bullets are given the player as target when one exists.
							Object_Player	op	= ObjectMan.getInstance().getPlayer();
							if (op != null)
							{
								// 自機に向けて
								ob.setTarget(op);
							}

							if (m_ObjectID == 222)	// ラスボス
							{
								// クリスタルによってダメージアップ
								float	atkRate	= getAttackRateFromCrystalNum(ElementType.Thunder);
								float	scale	= getScaleFromCrystalNum(ElementType.Thunder, 1);

								// ステータス付与
								ob.setAttackValue(0, atkRate, 0.1f, false);
								ob.setScale(scale);
							}
						}
					}
				}
				break;

			// 魔法の矢
			case AttackType.ArcMagicRay:
				{
					// Two rays on Normal and three otherwise, 0.8 s apart. The delays start from
					// zero and no extra angle is added.
					int	inv_num	= bND ? 2: 3;

					float	atkRate	= getAttackRateFromCrystalNum(ElementType.None);
					float	scale	= getScaleFromCrystalNum(ElementType.None, 1);

					// Each ray gets its own spread of up to 30 degrees.
					for(int i = 0; i < inv_num; i++)
					{
						ob	= createBullet_Simple(176, m_Pos.X, m_Pos.Y, m_Pos.Z + m_ObjData.m_BaseHeight, ObjectSubType.Invalid,
											getAttackAngle(30.0f), (0.8f*i));

						// ステータス付与
						if (ob != null)
						{
							ob.setAttackValue(0, atkRate, 0.1f, false);
							ob.setScale(scale);
						}
					}
				}
				break;

			// アトラクトフィールド
			case AttackType.GravityField:
				{
					// Three fields on Normal and four otherwise, at equal angles of 360/n from a
					// random start. They are placed 5 to 10 chips from chip (23, 25) and spaced
					// 0.5 s apart.
					int	gfCount	= bND ? 3 : 4;

					//クリスタルによるダメージ増加.
					float	atkRate	= getAttackRateFromCrystalNum(ElementType.None);
					float	scale	= getScaleFromCrystalNum(ElementType.None, 1);

					float	baseAngle	= TelvefenUtility.RAND_F_BS(0, 360f);
					// Four fields on Hard gives 90-degree spacing.
					float	divAngle	= 360f/gfCount;

					// delay
					float	rng_delay	= 0;
					float	rng_delay1	= 0.5f;

					Vector2	InitVecQuat	= TelvefenWork.Vector2.work1;
					for(int i = 0; i < gfCount; i++)
					{
						InitVecQuat.X	= 0;
						InitVecQuat.Y	= -1;
						TelvefenMath.Vector2.rotate(ref InitVecQuat, TelvefenUtility.DegToRad(baseAngle));

						ob	= createBullet_Simple(177,
												Width*23 + (InitVecQuat.X * TelvefenUtility.RAND_F_BS(Width*5, Width*10)),
												Height*25 + (InitVecQuat.Y * TelvefenUtility.RAND_F_BS(Width*5, Width*10)),
												m_ObjData.m_BaseHeight,
												ObjectSubType.Invalid, 0, delay+rng_delay);

						//ステータス付与
						if (ob != null)
						{
							ob.setAttackValue(0, atkRate, 0.1f, false);
							ob.setScale(scale);
						}
					
						// 角度を加算
						baseAngle	+= divAngle;
						if (baseAngle >= 360f)
						{
							baseAngle	-= 360f;
						}

						// 発動時間を遅らせる
						rng_delay	+= rng_delay1;
					}
				}
				break;

			// 火障壁
			case AttackType.FireWall:
				{
					// オブジェクトごとにIDを指定
					int	obj_id	= -1;
					switch(m_ObjectID)
					{
						case 222:		obj_id	= 179;		break;
					}

					// ここから発動処理
					if (obj_id != -1)
					{
						// Same ring layout as GravityField, 3 to 10 chips out.
						int	gfCount	= bND ? 3 : 4;

						//クリスタルによるダメージ増加.
						float	atkRate	= getAttackRateFromCrystalNum(ElementType.Fire);
						float	scale	= getScaleFromCrystalNum(ElementType.Fire, 1);

						float	baseAngle	= TelvefenUtility.RAND_F_BS(0, 360f);
						float	divAngle	= 360f/gfCount;

						// delay
						float	rng_delay	= 0;
						float	rng_delay1	= 0.5f;

						Vector2	InitVecQuat	= TelvefenWork.Vector2.work1;
						for(int i = 0; i < gfCount; i++)
						{
							InitVecQuat.X	= 0;
							InitVecQuat.Y	= -1;
							TelvefenMath.Vector2.rotate(ref InitVecQuat, TelvefenUtility.DegToRad(baseAngle));
		
							ob	= createBullet_Simple(obj_id,
													Width*23 + (InitVecQuat.X * TelvefenUtility.RAND_F_BS(Width*3, Width*10)),
													Height*25 + (InitVecQuat.Y * TelvefenUtility.RAND_F_BS(Width*3, Width*10)),
													0,
													ObjectSubType.Invalid, 0, delay+rng_delay);


							//ステータス付与
							if (ob != null)
							{
								ob.setAttackValue(0, atkRate, 0.1f, false);
								ob.setScale(scale);
							}
					
							// 角度を加算
							baseAngle	+= divAngle;
							if (baseAngle >= 360f)
							{
								baseAngle	-= 360f;
							}

							// 発動時間を遅らせる
							rng_delay	+= rng_delay1;
						}
					}
				}
				break;

			case AttackType.HellBomb:	// 火魔法
				{
					// Eight bombs on Normal and sixteen otherwise, at 45 or 22.5 degree spacing, 2
					// to 13 chips from the arena point. They are 0.25 s apart, so the last one
					// spawns after 1.75 s or 3.75 s.
					int	obj_id	= 180;
					int	hbCount	= bND ? 8 : 16;

					//クリスタルによるダメージ増加.
					float	atkRate	= getAttackRateFromCrystalNum(ElementType.Fire);
					float	scale	= getScaleFromCrystalNum(ElementType.Fire, 1);

					float	baseAngle	= TelvefenUtility.RAND_F_BS(0, 360f);
					float	divAngle	= 360f/hbCount;

					// delay
					float	rng_delay	= 0;
					float	rng_delay1	= 0.25f;

					Vector2	InitVecQuat	= TelvefenWork.Vector2.work1;

					Object_Player	op	= ObjectMan.getInstance().getPlayer();

					for(int i = 0; i < hbCount; i++)
					{
						InitVecQuat.X	= 0;
						InitVecQuat.Y	= -1;
						TelvefenMath.Vector2.rotate(ref InitVecQuat, TelvefenUtility.DegToRad(baseAngle));
	
						ob	= createBullet_Simple(obj_id,
												Width*23+InitVecQuat.X * TelvefenUtility.RAND_F_BS(Width*2, Width*13),
												Height*25+InitVecQuat.Y * TelvefenUtility.RAND_F_BS(Width*2, Width*13),
												0,
												ObjectSubType.Invalid, 0, delay+rng_delay);

						// Each bomb gets the player as target so it can track.
						if (ob != null)
						{
							ob.setTarget(op);	// 追尾用
							ob.setAttackValue(0, atkRate, 0.1f, false);
							ob.setScale(scale);
						}

						// 角度を加算
						baseAngle	+= divAngle;
						if (baseAngle >= 360f)
						{
							baseAngle	-= 360f;
						}

						// 発動間隔を遅らせる
						rng_delay	+= rng_delay1;
					}
				}
				break;

			case AttackType.IceLance:	// 氷魔法
				{
					// Three lances 0.5 s apart on Normal, four lances 0.4 s apart otherwise, each
					// with its own spread of up to 30 degrees.
					int	inv_num	= 0;
					if (bND)
					{
						// ノーマルは3回連打で時間をあける
						inv_num	= 3;	
					} else
					{
						// ハードは4回連打でそこまで間をあけない
						inv_num	= 4;	
					}

					//クリスタルによるダメージ増加.
					float	atkRate	= getAttackRateFromCrystalNum(ElementType.Ice);
					float	scale	= getScaleFromCrystalNum(ElementType.Ice, 1);

					float	rng_delay	= 0;

					float	add_time	= 0f;

					// ノーマル、ハードで分岐
					if (bND)
					{
						add_time	= 0.5f;	// 間に少しスキを作る
					} else
					{
						add_time	= 0.4f;			// 間に少しスキを作る
					}

					for(int i = 0; i < inv_num; i++)
					{
						ob	= createBullet_Simple(182, m_Pos.X, m_Pos.Y, m_Pos.Z + m_ObjData.m_BaseHeight, ObjectSubType.Invalid,
											getAttackAngle(30.0f), delay+rng_delay);
					
						//ステータス付与
						if (ob != null)
						{
							ob.setAttackValue(0, atkRate, 0.1f, false);
							ob.setScale(scale);
						}
						rng_delay	+= add_time;
					}
				}
				break;

			case AttackType.IcicleWave:	// 氷魔法
				{
					// rt is 0.7 of the scaled collision width. It sets both the spacing of the
					// wall pieces and their random jitter, up to rt/2 on each axis.
					float	rt		= m_ObjData.m_ColCharaW * m_ObjData.m_BaseScale * 0.7f;
					float	oh		= rt*0.5f;
					float	ov		= rt*0.5f;

					// POWER_BALL_ROTATE_SPEED (50) is used here as a distance: the ray starts 50
					// units ahead along the aim.
					float	rotate		= POWER_BALL_ROTATE_SPEED;
					float	atk_rng		= 1000.0f;

					Vector3	pos		= TelvefenWork.Vector3.work1;
					Vector2	base_vec	= TelvefenWork.Vector2.work1;
					Vector3	bpos	= TelvefenWork.Vector3.work2;
					Vector3	cpos	= TelvefenWork.Vector3.work3;

					// 投擲ベクトル決定
					base_vec.X	= 1;	// 基準ベクトル
					base_vec.Y	= 0;	// 基準ベクトル
					// The aim from getAttackAngle is in degrees and is converted here to turn the
					// base vector.
					TelvefenMath.Vector2.rotate(ref base_vec, TelvefenUtility.DegToRad(getAttackAngle(0)));
				
					// 基準座標生成
					bpos.X		= m_Pos.X + (base_vec.X * rotate);
					bpos.Y		= m_Pos.Y + (base_vec.Y * rotate);
					bpos.Z		= 0;

					// 目標座標生成
					// 角度を微ブレさせる
					float	rad_rng	= 3f;
					float	ang;
					if (m_bValidTarget)
					{
						Vector2	v2	= ObjectBase.s_WorkVec;
						v2.X	= m_TargetPos.X - bpos.X;
						v2.Y	= m_TargetPos.Y - bpos.Y;
						ang	= TelvefenMath.Vector2.getRadianDeg(v2);
					} else
					{
						ang	= TelvefenMath.Vector3.getRadianDeg(m_DirVec);
					}
					// Up to 3 degrees of random wobble; angle from the caller is added below.
					ang	+= TelvefenUtility.RAND_F_MM(-rad_rng,rad_rng);

					base_vec.X	= 1;	// 基準ベクトル
					base_vec.Y	= 0;	// 基準ベクトル
					TelvefenMath.Vector2.rotate(ref base_vec, TelvefenUtility.DegToRad(angle+ang));
				
					cpos.X		= m_Pos.X + (base_vec.X * atk_rng);
					cpos.Y		= m_Pos.Y + (base_vec.Y * atk_rng);
					cpos.Z		= 0;
					// The ray runs up to 1000 units. When the map blocks it, pos is the hit point;
					// otherwise pos is the ray's end.
					if (Map.getInstance().checkThroughCollision(out pos, bpos, cpos, 1.0f, MapCheckBit.Both|MapCheckBit.Ground))
					{
						// 間に壁があった場合は、計算結果で求まった座標
						pos.X	= pos.X;
						pos.Y	= pos.Y;
						pos.Z	= 0;
					} else
					{
						// 障害物がない場合は、ものすごく飛ばす
						pos.X	= cpos.X;
						pos.Y	= cpos.Y;
						pos.Z	= 0;
					}

					//クリスタルによるダメージ増加
					float	atkRate	= getAttackRateFromCrystalNum(ElementType.Ice);
					float	scale	= getScaleFromCrystalNum(ElementType.Ice, 1);

					// 設置
					float	rng_delay	= 0;
					float	rng_delay1	= 0.03f;	//ひとつづつのタイミング

					Vector2	sa		= TelvefenWork.Vector2.work1;
					Vector2	sb		= TelvefenWork.Vector2.work2;
					Vector2	sc		= TelvefenWork.Vector2.work3;

					// 正規化ベクトルを作る
					sa.X = pos.X - m_Pos.X;
					// sa becomes the unit direction from the boss toward pos.
					sa.Y = pos.Y - m_Pos.Y;
					TelvefenMath.Vector2.normalize(ref sa);

					// 壁生成中心座標を作る
					sa.X = sa.X * rt;
					// sa is scaled to one piece step of length rt, and sc, the first piece centre,
					// is placed one step ahead of the boss.
					sa.Y = sa.Y * rt;
					sc.X = m_Pos.X + sa.X;
					sc.Y = m_Pos.Y + sa.Y;
				
					// 目標までの残距離を作る
					sb.X = pos.X - sc.X;
					// sb is the distance left from the first piece to pos.
					sb.Y = pos.Y - sc.Y;

					// Pieces are laid one rt apart while at least rt/2 remains. With rt 28 and 280
					// units left, pieces go at 280, 252 and so on down to 28 remaining: ten
					// pieces, 0.03 s apart.
					for(float i = sb.Length(); i >= (rt*0.5f); i -= rt)
					{
						// 壁並行移動ベクトルを決める(rt/2の正方グリッドに収める)
						float	rng_ox	= TelvefenUtility.RAND_F_MM(-oh, oh);
						float	rng_oy	= TelvefenUtility.RAND_F_MM(-ov, ov);

						ob	= createBullet_Simple(184, sc.X + rng_ox, sc.Y + rng_oy, 0, ObjectSubType.Invalid, 0, delay+rng_delay);

						//ステータス付与
						if (ob != null)
						{
							ob.setAttackValue(0, atkRate, 0.1f, false);
							ob.setScale(scale);
						}

						// 壁並行移動ベクトルを加算
						sc.X	+= sa.X;
						sc.Y	+= sa.Y;

						// 発動タイミングを少しずつ遅らせる
						rng_delay	+= rng_delay1;
					}

					// 効果音
					TelvefenSoundMan.playSe(SeID.ice_wall, m_Pos, 1.0f);
				}
				break;

			case AttackType.ElectricRay:	// 雷魔法
				{
					int		obj_id	= 185;

					// Three rays on Normal and five otherwise. Each starts 16 units out in its own
					// direction and is fired facing ang_base.
					int		ray_num	= bND ? 3 : 5;	// 発射数

					float	atkRate	= getAttackRateFromCrystalNum(ElementType.Thunder);
					float	scale	= getScaleFromCrystalNum(ElementType.Thunder, 1);

					float	ang_base	= TelvefenUtility.RAND_F_BS(0, 360);
					// Steps of 225 degrees spread the rays around the boss, 0.4 s apart.
					float	ang_rng		= 225f;	// 発射ごとに加算する角度
					float	add_length	= 16;
					float	rng_delay	= 0;
					float	rng_delay1	= 0.4f;

					Vector2	InitVecQuat	= TelvefenWork.Vector2.work1;
					Object_Player	op	= ObjectMan.getInstance().getPlayer();
					// Each ray takes its spawn direction and angle from ang_base before ang_base
					// advances.
					for(int i = 0; i < ray_num; i++)
					{
						InitVecQuat.X	= 0;
						InitVecQuat.Y	= -1;
						TelvefenMath.Vector2.rotate(ref InitVecQuat, TelvefenUtility.DegToRad(ang_base));

						ob	= createBullet_Simple(obj_id,
												m_Pos.X + ( InitVecQuat.X * add_length),
												m_Pos.Y + ( InitVecQuat.Y * add_length),
												0,
												ObjectSubType.Invalid, ang_base, delay+rng_delay);

						//ステータス付与
						if (ob != null)
						{
							ob.setAttackValue(0, atkRate, 0.1f, false);
							ob.setScale(scale);
						}
					
						// 角度と発動時間を加算
						ang_base	+= ang_rng;
						rng_delay	+= rng_delay1;

						// 回りきったら360度分を戻す
						if (ang_base >= 360f)
						{
							ang_base	-= 360f;
						}
					}
				}
				break;

			case AttackType.ThunderStorm:	// 雷魔法
				{
					// Random start angle for the strikes; each following strike turns about 225
					// degrees from the previous one.
					float	ang_base	= TelvefenUtility.RAND_BS(0, 360);

					float	atkRate	= getAttackRateFromCrystalNum(ElementType.Thunder);
					float	scale	= getScaleFromCrystalNum(ElementType.Thunder, 1);

					Vector2	InitVecQuat	= TelvefenWork.Vector2.work1;

					int	obj_id	= -1;
					switch(m_ObjectID)
					{
						case 222:	obj_id	= 187;		break;
					}

					// Eight rounds on Normal and ten otherwise. Each round has 2 or 3 strikes 64
					// to 384 units from chip (23, 25), and the rounds are about 0.4 s apart.
					int	loopMax	= bND ? 8 : 10;
					int	strike_num	= bND ? 2 : 3;
					float	rng_delay	= 0;
					// Strikes within a round share that round's delay.
					for(int i = 0; i < loopMax; i++)
					{
						for(int k = 0; k < strike_num; k++)
						{
							InitVecQuat.X	= 0;
							InitVecQuat.Y	= -1;
							TelvefenMath.Vector2.rotate(ref InitVecQuat, TelvefenUtility.DegToRad(ang_base));

							// 中心付近に落とす
							ob	= createBullet_Simple(obj_id,
													Width*23 + (InitVecQuat.X * TelvefenUtility.RAND_F_BS(64f, 384f)),
													Height*25 + (InitVecQuat.Y * TelvefenUtility.RAND_F_BS(64f, 384f)),
													0,
													ObjectSubType.Invalid, 0, delay+rng_delay);

							//ステータス付与
							if (ob != null)
							{
								ob.setAttackValue(0, atkRate, 0.1f, false);
								ob.setScale(scale);
							}

							// 入射角を増やす
							ang_base	+= 225f + TelvefenUtility.RAND_F_MM(-30f, 30f);
							if (ang_base >= 360f)
							{
								ang_base	-= 360f;
							}
						}

						// アクション時間を作る
						rng_delay	+= 0.4f * (0.9f+0.2f*TelvefenUtility.getRandRate());
					}

					// 残りはプレイヤーに誘導
					Object_Player	op	= ObjectMan.getInstance().getPlayer();

					// Four strikes on Normal and five otherwise follow, around t_pos (0, 0) with
					// the player as target. Their delays start again from zero and grow by about
					// 0.8 s, so they overlap with the rounds above.
					int	imax	= bND ? 4 : 5;
					float add_time	= 0;
					Vector3	t_pos	= TelvefenWork.Vector3.work1;

					// 初期値
					t_pos.X	= 0;
					t_pos.Y	= 0;
					t_pos.Z	= 0;

					// Each tracking strike gets the crystal damage rate and scale like the strikes
					// above.
					for(int i = 0; i < imax; i++)
					{
						// 入射角を適当にしてサークル状に攻撃
						InitVecQuat.X	= 0;
						InitVecQuat.Y	= -1;
						TelvefenMath.Vector2.rotate(ref InitVecQuat, TelvefenUtility.DegToRad(ang_base));
					
						// 指定位置付近に落とす
						ob	= createBullet_Simple(obj_id,
												t_pos.X + (InitVecQuat.X * TelvefenUtility.RAND_F_BS(0f, 96f)),
												t_pos.Y + (InitVecQuat.Y * TelvefenUtility.RAND_F_BS(0f, 64f)),
												0,
												ObjectSubType.Invalid, 0, delay+add_time);
						if (ob != null)
						{
							ob.setTarget(op);
						}

						// クリスタルによるダメージ増加
						if (ob != null)
						{
							ob.setAttackValue(0, atkRate, 0.1f, false);
							ob.setScale(scale);
						}

						// アクション時間を作る
						add_time	+= 0.8f * (0.9f+0.2f*TelvefenUtility.getRandRate());

						// 入射角を増やす
						ang_base	+= 225f + TelvefenUtility.RAND_F_MM(-30f, 30f);
						if (ang_base >= 360f)
						{
							ang_base	-= 360f;
						}
					}
				}
				break;
		}
	
		// Only the last bullet is returned; multi-shot attacks do not return the earlier ones.
		return ob;
	}

	/**
	 * @brief	リンクの強制変更
	 */
	void procForceLink()
	{
		// Sends ForceLink to enemy objects with this enemy as the sender; the handler ignores
		// enemies that already have a target.
		ObjectMan.getInstance().sendEvent((int)ObjectType.Enemy, ObjectEventID.ForceLink, this);
	}
	
	/**
	 * @brief	ターゲットの設定
	 */
	void setTarget(ObjectBase obj, bool bPlayEffect)
	{
		// 設定
		setTarget(obj);

		// 状態変更によるアイコン切り替え
		if (bPlayEffect)
		{
			// Shows the found effect three body heights above the head when asked.
			Object_Effect	oe;
			ObjectMan		om	= ObjectMan.getInstance();
			oe	= om.addEffect(EffectID.PlayerFind, 1000);
			if (oe != null)
			{
				oe.setPosOffset(0, 0, m_ObjData.m_BaseHeight*3);
				oe.setRideObject(this);	// 自分に乗せる
			}
		}

		// 見つけた状態にしておく
		m_bCaution			= true;
		updateLogicParam();
		// Finding a target marks caution, widens the search and sets the cooldown to
		// DEFAULT_ATTACK_INTERVAL_TIME (1 s), so the first attack comes one second after spotting.
		m_AttackIntervalTimer	= DEFAULT_ATTACK_INTERVAL_TIME;
	}

	/**
	 * @brief	ターゲットを探す
	 */
	void searchTarget(bool bPlayEffect)
	{
		// 指定秒数毎に更新
		if (m_LogicSearchTimer > 0)
		{
			// Searches at most once per LOGIC_SEARCH_INTERVAL_TIME (1 s).
			return;
		}
		// The timer is rearmed before the scan, so a failed scan also waits a full interval.
		m_LogicSearchTimer	= LOGIC_SEARCH_INTERVAL_TIME;

		//標的からのターゲット
		ObjectMan	om	= ObjectMan.getInstance();

		// 近くに判定のあるオブジェクトを探す
		ObjectBase ob	= om.getNearObject(ObjectType.Player, (ObjectBase)this, m_LogicSearchAngle, m_LogicSearchDistance);

		// ターゲットオブジェクトセット
		if (ob != null)
		{
			// When nothing is found, the current target and its state are left as they are.
			setTarget(ob, bPlayEffect);
		}
	}

	/**
	 * @brief	ターゲット情報を更新
	 */
	void updateTargetInfo()
	{
		// ターゲットの座標を更新
		if (m_Target != null)
		{
			// A dropped target keeps its last stored position, so the distance flags still refer
			// to that spot.
			m_TargetPos.Xyz	= m_Target.getPos().Xyz;
		}

		// ターゲットとの2乗距離を算出
		calcTargetDistance();
		
		// 必要な距離
		float	cw		= m_ObjData.m_ColCharaW * 2.5f;
		// Attack radii scale with the collision width. A width of 20 gives an inner radius of 50
		// (2500 squared) and an outer one of 70 (4900 squared).
		float	cw_min	= cw * cw;
		m_bAttackDistanceMinSqr	= (m_DistanceSqr < cw_min);

		float	cw_max		= m_ObjData.m_ColCharaW * 3.5f;
		float	cw_max2		= cw_max * cw_max;
		// The outer radius is larger than the inner one, so an enemy that reached attack range
		// does not drop out of it straight away.
		m_bAttackDistanceMaxSqr	= (m_DistanceSqr < cw_max2);
	}

	/**
	 * @brief	ターゲットとの距離を演算
	 */
	void calcTargetDistance()
	{
		if (m_bValidTarget)
		{
			Vector3	pv	= TelvefenWork.Vector3.work1;
			// The distance is planar; height differences are ignored.
			pv.X	= m_TargetPos.X - m_Pos.X;
			pv.Y	= m_TargetPos.Y - m_Pos.Y;

			// Without a valid target the distance is float.MaxValue, so every range check fails.
			m_DistanceSqr	= pv.LengthSquared();
		} else
		{
			m_DistanceSqr	= float.MaxValue;
		}
	}
	
	/**
	 * @brief	ターゲットに向かってくる攻撃角度を求める
	 */
	float getAttackAngle(float rnd)
	{
		float	ang	= 0f;
		// The aim is in degrees, toward m_TargetPos, or along the facing m_DirVec when there is no
		// valid target. A random spread of up to rnd either way is then added.
		if (m_bValidTarget)
		{
			Vector2	tg	= ObjectBase.s_WorkVec;
			tg.X	= m_TargetPos.X - m_Pos.X;
			tg.Y	= m_TargetPos.Y - m_Pos.Y;
			// ObjectBase.s_WorkVec is a shared scratch vector, used here only within this
			// calculation.
			ang	= TelvefenMath.Vector2.getRadianDeg(tg);
		} else
		{
			ang	= TelvefenMath.Vector3.getRadianDeg(m_DirVec);
		}

		// ブレ幅を演算
		ang	+= TelvefenUtility.RAND_F_MM(-rnd,rnd);

		return ang;
	}

	/**
	 * @brief	リソース解放して良いオブジェクトがスロットを解放する直前に処理される
	 * @note	参照用オブジェクトを保持するときは、必要に応じて派生先でオーバーライドし、unreferenceする必要がある
	 * @param	ro_id	参照オブジェクトのID
	 */
	protected override void procReleaseReferenceObject(RefObjID ro_id)
	{
		ObjectBase	ob;
		switch(ro_id)
		{
			// 敵コモン（デーモンの炎エフェクト）
			case RefObjID.Effect_EnemyCommon:
				// The demon aura kept under Effect_EnemyCommon is ended when its reference is
				// released; other IDs use the base handling.
				ob	= getReferenceObject(ro_id);
				ob.end(EndType.None);
				break;

			default:
				base.procReleaseReferenceObject(ro_id);
				break;
		}
	}

	/**
	 * @brief	クリスタル情報を更新
	 */
	void updateCrystal()
	{
		// 時間加算
		float	worldDt	= TelvefenSystem.getFrameTimeF();

		// クリスタルタイマー更新
		for(int i = 0; i < m_CrystalDataList.Length; i++)
		{
			// Spawn timers tick only for slots holding a live crystal, while reuse timers tick for
			// every slot.
			CrystalData	cd	= m_CrystalDataList[i];
			if ((cd.m_Obj != null) && (cd.m_Obj.m_ObjData != null))
			{
				// タイマー更新
				if (cd.m_Timer > 0)
				{
					cd.m_Timer	-= worldDt;
					if (cd.m_Timer <= 0)
					{
						cd.m_Timer	= 0;
					}
				}
			}

			// 再利用タイマー更新
			if (cd.m_ReuseTimer > 0)
			{
				// Clamped at zero so addCrystal's <= 0 check passes.
				cd.m_ReuseTimer	-= worldDt;
				if (cd.m_ReuseTimer <= 0)
				{
					cd.m_ReuseTimer	= 0;
				}
			}
		}

		// パワーボール回転値
		m_PowerBallRotate	+= worldDt*POWER_BALL_ROTATE_SPEED;
		// Advances at 50 degrees a second and wraps at 360.
		if (m_PowerBallRotate >= 360)
		{
			m_PowerBallRotate	-= 360f;
		}

		// パワーボール
		for(int i = 0; i < m_PowerBallDataList.Length; i++)
		{
			PowerBallData	pbd	= m_PowerBallDataList[i];

			// 使用中のみ更新
			if (pbd.m_bUse)
			{
				// 補間更新
				if (pbd.m_Itpl.isBusy())
				{
					// The interpolator advances only while busy. After it finishes, getValue keeps
					// returning its final value, presumably 1.
					pbd.m_Itpl.onUpdate();
				}

				// 回転値
				float	angle	= TelvefenUtility.DegToRad(pbd.m_Rotate + m_PowerBallRotate);

				// 補間値
				float	p	= pbd.m_Itpl.getValue();

				// オフセット
				pbd.m_PosOffset.X	= FMath.Cos(angle) * pbd.m_Distance.X * p;	// cosf
				// The ball sits on an ellipse at its own angle plus the shared rotation. The radii
				// (55 and 27.5) are scaled by the interpolated p, and the ball floats 80 units
				// above the boss's base height.
				pbd.m_PosOffset.Y	= FMath.Sin(angle) * pbd.m_Distance.Y * p;	// sinf
				pbd.m_PosOffset.Z	= m_ObjData.m_BaseHeight+80f;

				// スケールをセット
				pbd.m_Scale	= getScaleFromCrystalNum((ElementType)i, 3f);

				// 対応するクリスタルがある場合のみ表示する
				int	num	= getCrystalNum((ElementType)i);
				// A scale rate of 3 makes each extra crystal add 30 percent, so three crystals
				// give 1 + 2*0.3 = 1.6. The ball is shown only while at least one counted crystal
				// of its element exists, and its alpha follows the boss.
				if (num > 0)
				{
					// 更新
					pbd.m_Effect.setPos(m_Pos.X + pbd.m_PosOffset.X, m_Pos.Y + pbd.m_PosOffset.Y, m_Pos.Z + pbd.m_PosOffset.Z);
					pbd.m_Effect.setScale(pbd.m_Scale);
					pbd.m_Effect.setAlpha(m_Alpha);

					// 表示
					pbd.m_Effect.setVisible(true);
				} else
				{
					// 存在しないので表示しない
					pbd.m_Effect.setVisible(false);
				}
			}
		}
	}
	
	// ***************************
	// クリスタル操作関連
	// ***************************
	/**
	 * @brief	クリスタルの追加
	 * @note	指定が-1の場合は空いているポイントからランダム
	 */
	bool addCrystal(int idx, float delay)
	{
		// エリアー情報
		Map	m	= Map.getInstance();

		// ランダムの場合は
		if (idx == -1)
		{
			// エリア数を取得
			int area_num	= (int)PlayData.getDifficultyType() == (int)DifficultyType.Normal ? 2 : 3;

			// クリスタルポイント決め
			int	add_idx	= 0;
			// Random pick: areas are walked in order, two on Normal and three otherwise. Each
			// area's event points take consecutive slots starting at add_idx, and the first area
			// with a free slot is used.
			for(int i = 0; i < area_num; i++)
			{
				// 決定済み
				if (idx != -1)
				{
					break;
				}
			
				// 出現可能数
				int		randNum	= 0;		// 空席ポイント数の合計
				// The slot count per area comes from the map's event points, so together they must
				// fit within the sixteen crystal slots.
				int		loopMax	= m.getEventPointNum(i);
				for(int k = 0; k < loopMax; k++)
				{
					int	ci	= add_idx+k;
					// A slot is free when it has no object and its reuse timer has run out.
					if ((m_CrystalDataList[ci].m_Obj == null) && (m_CrystalDataList[ci].m_ReuseTimer <= 0))
					{
						randNum++;
					}
				}

				if (randNum > 0)
				{
					// 出現可能数からランダムに決めて対象を探して設定
					int	rnd		= TelvefenUtility.RAND_BS(0, randNum);
					int	rnd2	= 0;	// ループ数
					for(int k = 0; k < loopMax; k++)
					{
						int	ci	= add_idx+k;
						if ((m_CrystalDataList[ci].m_Obj == null) && (m_CrystalDataList[ci].m_ReuseTimer <= 0))
						{
							if (rnd2 == rnd)
							{
								// Once a slot is found, the outer loop stops at its next check.
								idx	= ci;
								break;
							}
							rnd2++;
						}
					}
				}

				// エリア内のポジション数を加算
				add_idx	+= loopMax;
			}
		}

		// ランダムで見つけた場合はと、指定IDの場合もここにくる
		if (idx != -1)
		{
			// フィールドと、そのフィールド内エントリー番号
			int	fid		= -1;
			int	entry	= -1;
			// The flat slot index is turned back into (area, entry) by subtracting each area's
			// point count. With areas of 5 and 6 points, idx 7 gives area 1, entry 2.
			int	rest	= idx;

			int	area_num	= (int)PlayData.getDifficultyType() == (int)DifficultyType.Normal ? 2 : 3;
			// The area count here matches the one used in the random pick.
			for(int i = 0; i < area_num; i++)
			{
				// エリア内のポイント数を取得
				int	pnum	= m.getEventPointNum(i);
		
				// フィールドとエントリーを算出
				if (rest < pnum)
				{
					fid		= i;
					entry	= rest;
					break;
				}
			
				// エリア内のポイント数を減算
				rest	-= pnum;
			}

			// クリスタル生成
			int	id	= TelvefenUtility.RAND_MM(258, 261);
			// The crystal ID is a random draw from RAND_MM(258, 261).
			Vector3	cpos	= TelvefenWork.Vector3.work4;

			Map.EventPointData	ep	= m.getEventPointData(fid, entry);
			// The crystal is placed at the centre of the event point's box, on the ground.
			cpos.X	= ep.m_Box.x + ep.m_Box.w_half;
			cpos.Y	= ep.m_Box.y + ep.m_Box.h_half;
			cpos.Z	= 0;

			// 生成
			Object_Enemy	oe	= (Object_Enemy)ObjectMan.getInstance().addObject(ObjectType.Enemy, id, 1000, delay);
			// The crystal references this boss so that releaseReference is told when it goes.
			// CrystalAppear plays its pop-in.
			oe.setObjectForce(ObjectForce.ENEMY);
			oe.setObjectSubType(ObjectSubType.Crystal);
			oe.setPos(cpos);

			// 自身で参照している
			oe.reference(this);

			// アニメ処理を追加で設定
			oe.procEvent(ObjectEventID.CrystalAppear);
		
			// 自身のリストに設定を追加
			CrystalData	cd	= m_CrystalDataList[idx];

			cd.m_Obj		= oe;
			// The crystal counts only after 2 s; its reuse timer is cleared.
			cd.m_Timer		= 2.0f;
			cd.m_ReuseTimer	= 0.0f;

			// 生成SE
			TelvefenSoundMan.playSe(SeID.summon_crystal, cpos, 1.0f);
		}

		// Returns false when no free slot existed and no index was given.
		return (idx!=-1);
	}
	
	/**
	 * @brief	有効活動可能なクリスタルの数を返す
	 */
	int getCrystalNum()
	{
		// ElementType.Invalid here means any element.
		return getCrystalNum(ElementType.Invalid);
	}
	
	/**
	 * @brief	指定の属性を持ってるクリスタルの数を返す
	 */
	int getCrystalNum(ElementType	elementType)
	{
		int		num	= 0;
		for(int i = 0; i < m_CrystalDataList.Length; i++)
		{
			CrystalData	cd	= m_CrystalDataList[i];
			if ((cd.m_Obj != null) && (cd.m_Obj.m_ObjData != null))
			{
				// Crystals still in their 2 s spawn time are not counted.
				if (cd.m_Timer <= 0)
				{
					// With Invalid every element counts; otherwise only crystals whose data
					// element matches.
					if ((elementType == ElementType.Invalid) || (elementType == cd.m_Obj.m_ObjData.m_ElementType))
					{
						num++;
					}
				}
			}
		}

		return num;
	}

	/**
	 * @brief	指定のクリスタルが持ってる属性を返す
	 */
	ElementType getCrystalElementType(CrystalData cd)
	{
		ElementType		eleType	= ElementType.Invalid;

		if ((cd.m_Obj != null) && (cd.m_Obj.m_ObjData != null))
		{
			if (cd.m_Timer <= 0)
			{
				eleType	= cd.m_Obj.m_ObjData.m_ElementType;
			}
		}

		return eleType;
	}
	
	/**
	 * @brief	こちらの残っているクリスタル散布図から、魔法を使うクリスタル属性を決める
	 */
	ElementType	getCrystalUseMagicElementType()
	{
		ElementType	eleType	= ElementType.Invalid;

		// クリスタルがあったら
		int	num	= getCrystalNum();
		// Rolls among the counted crystals, then walks slots that hold any object in slot order
		// and returns the element at that position.
		if (num > 0)
		{
			// 乗っかったクリスタルからランダムで1個決める
			int	valid_num	= 0;
			// The roll is bounded by getCrystalNum, which counts only crystals past their spawn
			// timer.
			int	rnd	= TelvefenUtility.RAND_BS(0, num);
			for(int i = 0; i < m_CrystalDataList.Length; i++)
			{
				CrystalData	cd	= m_CrystalDataList[i];
				// Invalid is returned when no crystal counts, and phase 200 then summons instead.
				if (cd.m_Obj != null)
				{
					// 有効なクリスタルのみ
					if (valid_num == rnd)
					{
						eleType	= cd.m_Obj.m_ObjData.m_ElementType;
						break;
					}
					valid_num++;
				}
			}
		}

		return eleType;
	}
	
	/**
	 * @brief	自分を強化しているクリスタル数から攻撃力を決定して返す
	 */
	float	getAttackRateFromCrystalNum(ElementType	eleType)
	{
		float	num	= 1;
	
		int	crystal_num	= getCrystalNum(eleType);

		// デフォルトの1つ以上は強化される
		if (crystal_num > 1)
		{
			// One crystal is the baseline. Each extra crystal adds 1/3 on Normal or 0.4 otherwise.
			float	ppp	= (int)PlayData.getDifficultyType() == (int)DifficultyType.Normal ? (0.33333f) : (0.4f);	// こっちはノーマルハード対応
			// Three fire crystals on Hard give 1 + 2*0.4 = 1.8. No crystal or one crystal gives 1.
			num	= 1.0f+((crystal_num-1)*ppp);	// ハードは2匹目でプラス0.4f, 3つ目でプラス0.8f
		}

		return num;
	}

	/**
	 * @brief	自分を強化しているクリスタル数からビジュアルのスケールを決定して返す
	 */
	float	getScaleFromCrystalNum(ElementType eleType, float rate=1)
	{
		float	scale = 1.0f;			// 基本スケールで
	
		int	crystal_num	= getCrystalNum(eleType);

		// デフォルトの1つ以上は強化される
		if (crystal_num > 1)
		{
			// Each extra crystal adds 10 percent times rate. Three crystals at rate 1 give 1.2; no
			// crystal or one gives 1.
			scale	= 1.0f+((crystal_num-1)*0.1f*rate);	// 10%づつ増やす. 第２引数は要素分のスケールの加減に使用する
		}

		return scale;
	}
	
	/**
	 * @brief	パワーボールを追加
	 */
	void addPowerBall(ElementType element)
	{
		ObjectMan		om	= ObjectMan.getInstance();
		Object_Effect	oe	= null;

		// The slot is looked up by the element's int value; the element here is the loop index 0
		// to 3 from onInit.
		PowerBallData	pbd	= m_PowerBallDataList[(int)element];

		// 属性ごとにエフェクトを生成
		EffectID		eid	= EffectID.Invalid;
		switch(element)
		{
			case ElementType.None:		eid	= EffectID.BallOfMagic;		break;
			case ElementType.Fire:		eid	= EffectID.BallOfFire;		break;
			case ElementType.Ice:		eid	= EffectID.BallOfIce;		break;
			case ElementType.Thunder:	eid	= EffectID.BallOfThunder;	break;
		}
		
		// エフェクト生成
		oe	= om.addEffect(eid, 1000);
		oe.setPos(m_Pos);
		oe.reference(this);

		// パワーボールの生成情報
		pbd.m_Effect		= oe;
		pbd.m_Distance.X	= 55f;
		pbd.m_Distance.Y	= pbd.m_Distance.X*0.5f;
		// Integer maths spaces the four balls 90 degrees apart, so element 2 starts at 180.
		pbd.m_Rotate		= 360*(int)element/4;	// 回転値に利用
		pbd.m_Scale			= 1.0f;						// スケールを設定

		// 補間処理セット
		pbd.m_Itpl.end();
		// The interpolator is stopped and reset to 0 before it starts, so the ball always spreads
		// out from the centre.
		pbd.m_Itpl.setValue(0f);
		// The ball moves out from 0 to 1 over POWER_BALL_MOVE_TIME (0.5 s).
		pbd.m_Itpl.start(TelvefenInterpolate.Type.Normal, 0f, POWER_BALL_MOVE_TIME, 1f);

		// 生成した
		pbd.m_bUse	= true;
	}


}
