/// <summary>
/// Shared enumerations for game data, input, maps, items, objects, profiling and event scripts.
/// Most follow one pattern: Invalid = -1 as a sentinel, real members counting up from 0, and a
/// trailing Num that equals the number of real members. Because most values are implicit, inserting
/// or reordering a member shifts every later value. Since an unset enum field holds 0, a field of
/// one of these types reads as its first real member unless it is given Invalid explicitly.
/// ProcCategory and ResolutionType start Invalid at 0, ObjectSubType uses explicit, widely spaced
/// values, and ItemRank has no Num.
/// </summary>
public enum AbnormalStatusType
{
	Invalid = -1,
	
	Slow,
	Paralysis,
	Poison,
	Burn,
	Freeze,
	Shock,
	
	/// <summary>
	/// Six statuses take values 0 through 5 (Slow through Shock), so Num is 6.
	/// </summary>
	Num,
}

public enum ActionGrade
{
	Invalid = -1,

	G1,			//!< グレード１
	G2,			//!< グレード２
	G3,			//!< グレード３
	G4,			//!< グレード４

	Num,

	/// <summary>
	/// Min and Max come after Num, so they alias G1 (0) and G4 (3) without changing Num, which
	/// stays 4; Min through Max inclusive covers all four grades.
	/// </summary>
	Min    = G1,
	Max    = G4,
}


/// <summary>
/// The order differs from the face buttons in BtnID: Cross is 1 here but 7 in BtnID, and Triangle
/// is 2 here but 5 there, so casting one type to the other does not keep the names.
/// </summary>
public enum ActionType
{
	Invalid = -1,
	
	Square,
	Cross,
	Triangle,
	Circle,
	
	Num,
}

/// <summary>
/// Values run from Wait (0) to FinishPause (4), with Num 5.
/// </summary>
public enum AnimState
{
	Invalid = -1,
	
	Wait,
	Walk,
	Attack,
	Surprise,
	FinishPause,
	
	Num,
}

/// <summary>
/// Twenty tracks, slime_boss (0) through result_failed (19), so Num is 20.
/// </summary>
public enum BgmID
{
	Invalid = -1,
	
	slime_boss,
	golem_boss,
	golem_boss_b,
	demon_a,
	demon_b,
	demon_c,
	escape,
	map_cave,
	map_forest,
	map_lava,
	town_1,
	town_2,
	town_3,
	town_4,
	shop,
	stage_select,
	credit,
	config,
	result_clear,
	result_failed,

	Num,
}

public enum BlendType
{
	Invalid = -1,
	
	Normal,
	Add,
	
	Num,
}

/// <summary>
/// Values: the directions are 0 to 3, the face buttons 4 to 7, Start 8, Select 9, L 10, R 11, then
/// Enter and Back, Stick and Trackpad.
/// </summary>
public enum BtnID
{
	Invalid = -1,
	
	Left,
	Up,
	Right,
	Down,
	
	Square,
	Triangle,
	Circle,
	Cross,
	
	Start,
	Select,
	
	L,
	R,
	
	/// <summary>
	/// Enter is 12 and Back is 13; Task_UnlockAlert.isInput checks both alongside the touch
	/// trigger.
	/// </summary>
	Enter,
	Back,
	
	Stick,
	Trackpad,
	
	/// <summary>
	/// Common_01 through Common_20 take values 16 through 35.
	/// </summary>
	Common_01,
	Common_02,
	Common_03,
	Common_04,
	Common_05,
	Common_06,
	Common_07,
	Common_08,
	Common_09,
	Common_10,
	Common_11,
	Common_12,
	Common_13,
	Common_14,
	Common_15,
	Common_16,
	Common_17,
	Common_18,
	Common_19,
	Common_20,

	/// <summary>
	/// Debug_01 through Debug_12 take values 36 through 47, and DebugPause and DebugOneUpdate take
	/// 48 and 49.
	/// </summary>
	Debug_01,
	Debug_02,
	Debug_03,
	Debug_04,
	Debug_05,
	Debug_06,
	Debug_07,
	Debug_08,
	Debug_09,
	Debug_10,
	Debug_11,
	Debug_12,

	DebugPause,
	DebugOneUpdate,
	
	/// <summary>
	/// Num is 50, the count of every member from Left to DebugOneUpdate.
	/// </summary>
	Num,
}

/// <summary>
/// The order is Down, Left, Right, Up (0 to 3), unlike MapColDir's U, D, L, R, so CharaDir.Down and
/// MapColDir.U share the value 0 and converting between them needs an explicit mapping.
/// </summary>
public enum CharaDir
{
	Invalid = -1,
	
	Down,
	Left,
	Right,
	Up,
	
	Num,
}

//--------------------------------------------------------------
// <T>チャージレベル</T>
//--------------------------------------------------------------
public enum ChargeLevel
{
	/// <summary>
	/// None is a real member with value 0, so Num is 4 and each LvN has the value N;
	/// EffectID.Charge_Lv1 is 25, so these levels match those effects only after adding 24.
	/// </summary>
	Invalid = -1,
	None,		//!< チャージ無し
	Lv1,		//!< チャージ１
	Lv2,		//!< チャージ２
	Lv3,		//!< チャージ３
	Num
}

//--------------------------------------------------------------
// <T>難易度</T>
//--------------------------------------------------------------
public enum DifficultyType
{
	/// <summary>
	/// Normal is 0 and Hard is 1, with Num 2.
	/// </summary>
	Invalid = -1,
	
	Normal,		//!< 通常
	Hard,		//!< ハード

	Num
}

/// <summary>
/// Values follow declaration order from DamageNone_Wave at 0; the charge effects sit at 25 to 27,
/// and ResultTreasureBox is the last at 82.
/// </summary>
public enum EffectID
{
	Invalid = -1,
	
	DamageNone_Wave,
	DamageFire_Wave,
	DamageIce_Wave,
	DamageThunder_Wave,
	DamageFire_Explode,
	DamageIce_Chill,
	DamageThunder_Shock,
	
	PlayerAppear,
	PlayerDisappear,
	PlayerGameOver,
	PlayerGradeUp,
	
	EnemyLight_Slime,
	EnemyLight_Kobold,
	EnemyLight_Golem,
	EnemyLight_Generator,
	EnemyDisappear,
	
	RecoveryHp_S,
	RecoveryHp_L,
	RecoveryMp,
	RecoveryHpAndMp,
	RecoveryAbnormalStatus,
	RecoveryElixir,
	
	ImpactS,
	ImpactL,
	Cluster,
	
	Charge_Lv1,
	Charge_Lv2,
	Charge_Lv3,
	
	DarkBall,		// 機関銃魔法
	FireSparks,
	FireSparks_Map,
	SatelliteBall,
	ArcMagicRayJoint,
	HellBombBall,
	BallOfMagic,
	BallOfFire,
	BallOfIce,
	BallOfThunder,
	GravityBall,
	GravityFiled,
	DiamondDust_Chill,
	DiamondDust_Dust_1,
	DiamondDust_Dust_2,
	DiamondDust_Dust_3,
	DiamondDust_Dust_4,
	DiamondDust_Dust_5,
	Icicle,			// 氷柱
	EarthWallWave,
	EarthWall_Rock,
	EarthWall_Fire,
	EarthWall_Poison,
	ThunderBall,
	Lightning,
	LightningLite,
	LightningNotice,
	FirePillarNotice,
	HellFireGround,
	AbnormalStatus_Slow_Begin,
	AbnormalStatus_Slow,
	AbnormalStatus_Poison_Begin,
	AbnormalStatus_Poison,
	AbnormalStatus_Freeze,
	AbnormalStatus_Paralysis,
	AbnormalStatus_Burn,
	Smoke_01,
	DashSmoke_01,
	GasPoison_Lite_U,
	GasPoison_Lite_D,
	HellFireWall,
	HellFireWallSmoke_U,
	HellFireWallSmoke_D,
	IceBall,
	IcicleChill,
	
	PlayerFind,
	PlayerLost,
	
	Balloon_Exclamation,
	Balloon_Anger,
	Balloon_Dot,
	
	DemonAura,
	
	GoalPortal_Base,
	GoalPortal_Add,
	WarpPortal_Base,
	
	ResultTreasureBox,
	
	/// <summary>
	/// Num is 83, the count of effects before it.
	/// </summary>
	Num
}

//--------------------------------------------------------------
// <T>属性の種類</T>
//--------------------------------------------------------------
public enum ElementType
{
	/// <summary>無効</summary>
	Invalid = -1,

	/// <summary>無</summary>
	None,
	
	/// <summary>火</summary>
	Fire,

	/// <summary>氷</summary>
	Ice,
	
	/// <summary>雷</summary>
	Thunder,

	/// <summary>毒</summary>
	Poison,

	/// <summary>火傷</summary>
	Burn,

	/// <summary>総数</summary>
	Num
}

//--------------------------------------------------------------
// <T>敵カテゴリ</T>
//--------------------------------------------------------------
public enum EnemyCategory
{
	/// <summary>
	/// Slime-related entries are 0 to 2, Kobold 3, Golem and GolemBoss 4 and 5, the three demons 6
	/// to 8, and Crystal 9, with Num 10.
	/// </summary>
	Invalid = -1,
	
	Slime,
	SlimeBoss,
	SlimeBossChild,

	Kobold,

	Golem,
	GolemBoss,

	Demon1st,
	Demon2nd,
	Demon3rd,

	Crystal,

	Num,
}

/// <summary>
/// Values run from Prologue at 0 in declaration order; the trailing comments name the stage each
/// flag belongs to.
/// </summary>
public enum EventVariableID
{
	Invalid = -1,

	Prologue,			// プロローグ

	S1A1P1,				// ステージ１
	S2Begin,			// ステージ２
	S2A1P1,				// ステージ２
	S3Begin,			// ステージ３
	S3A1P1,				// ステージ３
	S3A4_4a,			// ステージ３ （角折れ)
	S3ClearNormal,		// ステージ３ クリア(通常)

	EX1P1,				// EXステージ
	EX1ClearHard,		// EXステージ クリア(ハード)

	/// <summary>
	/// Value 10. Task_UnlockAlert sets this entry to EventVariableValue.EnableBoot on its Normal
	/// path before saving.
	/// </summary>
	SP1Begin,			// SPステージ１
	SP3P4_4a,			// SPステージ３ （角折れ)
	SP3ClearNormal,		// SPステージ３ クリア(通常)
	SP3ClearHard,		// SPステージ３ クリア(ハード)
	SP3P4_4b,			// SPステージ３ （邪魔)

	/// <summary>
	/// Holds value 15, which makes Num 16.
	/// </summary>
	Blank_06,
	
	Num,
}

//===========================================================
// <T>イベント変数タイプ</T>
//===========================================================
public enum EventVariableValue
{
	/// <summary>
	/// None is 0, EnableBoot 1 and Booted 2.
	/// </summary>
	Invalid = -1,

	None,		// 状態変化なし
	EnableBoot,	// 起動した
	Booted,		// 起動済み

	Num,
}

/// <summary>
/// The six members appear in the same order as ItemID.Expend_Herb through Expend_Elixir, so the
/// ItemID for an entry is its value plus 131; for example, Potion 1 corresponds to Expend_Potion
/// 132.
/// </summary>
public enum ExpendItemID
{
	Invalid = -1,
	
	Herb,
	Potion,
	Ether,
	Carrot,
	Panacea,
	Elixir,
	
	Num,
}

/// <summary>
/// S16 is 0 and S22 is 1.
/// </summary>
public enum FontType
{
	Invalid = -1,
	
	S16,
	S22,

	Num,
}

//===========================================================
// <T>ゲーム進行度</T>
//===========================================================
public enum GameProgress
{
	/// <summary>
	/// Values rise in declaration order from NewGame 0 through SP3 8, so Num is 9; for example, EX1
	/// is 5 and SP1 is 6.
	/// </summary>
	Invalid = -1,
	
	NewGame,	// プロローグ
	S1,			// ステージ１
	S2,			// ステージ２
	S3A,		// ステージ３（通常）
	S3B,		// ステージ３（SPOP後）
	EX1,		// EX
	SP1,		// SPステージ１
	SP2,        // SPステージ２
	SP3,        // SPイベント

	Num
}

//--------------------------------------------------------------
// <T>入力の種類</T>
//--------------------------------------------------------------
public enum InputType
{
	/// <summary>
	/// One is 0, Repeat 1, Charge 2 and Hold 3, with Num 4.
	/// </summary>
	Invalid = -1,
	
	One,
	Repeat,
	Charge,
	Hold,
	
	Num,
}

//===========================================================
// <T>アイテムのID</T>
//===========================================================
public enum ItemID
{
	/// <summary>
	/// Five contiguous blocks in the same order as ItemType: globes 0 to 39, bracelets 40 to 79,
	/// stones 80 to 130, expendables 131 to 150 and grimoires 151 to 210.
	/// </summary>
	Invalid = -1,
	
	// Globe
	Globe_01_N,	
	/// <summary>
	/// Globe_01_N is 0 and this entry is 1; the N and R pairs fill 0 to 9, and Globe_11 starts at
	/// 10.
	/// </summary>
	Globe_01_R,	
	Globe_02_N,	
	Globe_02_R,	
	Globe_03_N,	
	Globe_03_R,	
	Globe_04_N,	
	Globe_04_R,	
	Globe_05_N,	
	Globe_05_R,	
	Globe_11,		
	Globe_12,		
	Globe_13,		
	Globe_14,		
	Globe_15,		
	Globe_16,		
	Globe_17,		
	Globe_18,		
	Globe_19,		
	Globe_20,	
	Globe_SP_EvilKnuckle,
	Globe_SP_Shippuujinrai,
	Globe_SP_BeastClaw,
	Globe_SP_Guardian,
	Globe_SP_ChampionGlobe,
	Globe_SP_OgreKnuckle,
	Globe_SP_07,
	Globe_SP_08,
	Globe_SP_09,
	Globe_SP_10,
	Globe_SP_11,
	Globe_SP_12,
	Globe_SP_13,
	Globe_SP_14,
	Globe_EX_Vampire,
	Globe_SP_16,
	Globe_SP_17,
	Globe_SP_18,
	Globe_SP_19,
	Globe_SP_20,
	
	// Bracelet
	Bracelet_01_N,	
	/// <summary>
	/// Bracelet_01_N is 40, which makes this entry 41.
	/// </summary>
	Bracelet_01_R,	
	Bracelet_02_N,	
	Bracelet_02_R,	
	Bracelet_03_N,	
	Bracelet_03_R,	
	Bracelet_04_N,	
	Bracelet_04_R,	
	Bracelet_05_N,	
	Bracelet_05_R,	
	Bracelet_11,		
	Bracelet_12,		
	Bracelet_13,		
	Bracelet_14,		
	Bracelet_15,		
	Bracelet_16,		
	Bracelet_17,		
	Bracelet_18,		
	Bracelet_19,		
	Bracelet_20,		
	Bracelet_SP_PowerRing,
	Bracelet_SP_MagicRing,
	Bracelet_SP_GenieRing,
	Bracelet_SP_FairyRing,
	Bracelet_SP_HappinessRing,
	Bracelet_SP_LuckyRing,
	Bracelet_SP_07,
	Bracelet_SP_08,
	Bracelet_SP_09,
	Bracelet_SP_10,
	Bracelet_SP_11,
	Bracelet_SP_12,
	Bracelet_SP_13,
	Bracelet_SP_14,
	Bracelet_EX_Phoenix,
	Bracelet_EX_02,
	Bracelet_EX_03,
	Bracelet_EX_04,
	Bracelet_EX_05,
	Bracelet_EX_06,
	
	// Stone
	Stone_HpPlus,	
	/// <summary>
	/// Stone_HpPlus is 80, which makes this entry 81.
	/// </summary>
	Stone_HpBoost,	
	Stone_MpPlus,	
	Stone_MpBoost,	
	Stone_HpRecoveryA,	
	Stone_HpRecoveryB,	
	Stone_MpRecoveryA,	
	Stone_MpRecoveryB,	
	Stone_HpRecoveryWait,	
	Stone_AddMoveRate,	
	Stone_AddDashRate,	
	Stone_AddIntA,	
	Stone_AddIntB,	
	Stone_SkillBoostA_G1,
	Stone_SkillBoostB_G1,
	Stone_SkillBoostA_G2,
	Stone_SkillBoostB_G2,
	Stone_SkillBoostA_G3,
	Stone_SkillBoostB_G3,
	Stone_SkillBoostA_G4,
	Stone_SkillBoostB_G4,
	Stone_AddCoinDropRate,	
	Stone_AddItemDropRate,	
	Stone_Gambler,	
	Stone_AntiPoison,	
	Stone_AntiSlow,	
	Stone_AntiParalysis,	
	Stone_AntiBurn,	
	Stone_AntiFreeze,	
	Stone_InvAbnormalStatus,	
	Stone_AddManaRateA,
	Stone_AddManaRateB,
	Stone_ReduceDamageA,
	Stone_ReduceDamageB,
	Stone_ReduceUseMpA,
	Stone_ReduceUseMpB,
	Stone_AdrenalineRush,
	Stone_FieldOfGrass,	
	/// <summary>
	/// Value 118. The numbered stone placeholders equal their offset from Stone_HpPlus, here 38,
	/// through Stone_50 at 130.
	/// </summary>
	Stone_38, 
	Stone_39,
	Stone_40,
	Stone_41,
	Stone_42,
	Stone_43,
	Stone_44,
	Stone_45,
	Stone_46,
	Stone_47,
	Stone_48,
	Stone_49,
	Stone_50,
	
	// Expend
	Expend_Herb,	
	/// <summary>
	/// Expend_Herb is 131, so this entry is 132.
	/// </summary>
	Expend_Potion,	
	Expend_Ether,	
	Expend_Carrot,	
	Expend_Panacea,	
	Expend_Elixir,	
	Expend_07,		
	Expend_08,		
	Expend_09,		
	Expend_10,		
	Expend_11,		
	Expend_12,		
	Expend_13,		
	Expend_14,		
	Expend_15,		
	Expend_16,		
	Expend_17,		
	Expend_18,		
	Expend_19,		
	Expend_20,	
	
	// Grimoire
	Grimoire_MagicRay_Lv1,
	/// <summary>
	/// Grimoire_MagicRay_Lv1 is 151, so this entry is 152.
	/// </summary>
	Grimoire_MagicRay_Lv2,
	Grimoire_MagicRay_Lv3,
	Grimoire_Satellite_Lv1,
	Grimoire_Satellite_Lv2,
	Grimoire_Satellite_Lv3,
	Grimoire_GravityField_Lv1,
	Grimoire_GravityField_Lv2,
	Grimoire_GravityField_Lv3,
	/// <summary>
	/// The numbered grimoire placeholders equal their offset from Grimoire_MagicRay_Lv1; this one
	/// is 160, which is 151 plus 9.
	/// </summary>
	Grimoire_09,  
	Grimoire_10,  
	Grimoire_11,  
	Grimoire_12,  
	Grimoire_13,  
	Grimoire_14,  
	Grimoire_FireBall_Lv1,
	Grimoire_FireBall_Lv2,
	Grimoire_FireBall_Lv3,
	Grimoire_FlameLance_Lv1,
	Grimoire_FlameLance_Lv2,
	Grimoire_FlameLance_Lv3,
	Grimoire_Explode_Lv1,
	Grimoire_Explode_Lv2,
	Grimoire_Explode_Lv3,
	Grimoire_24,  
	Grimoire_25,  
	Grimoire_26,  
	Grimoire_27,  
	Grimoire_28,  
	Grimoire_29,  
	Grimoire_IceNeedle_Lv1,
	Grimoire_IceNeedle_Lv2,
	Grimoire_IceNeedle_Lv3,
	Grimoire_DiamondDust_Lv1,
	Grimoire_DiamondDust_Lv2,
	Grimoire_DiamondDust_Lv3,
	Grimoire_IceWall_Lv1,
	Grimoire_IceWall_Lv2,
	Grimoire_IceWall_Lv3,
	Grimoire_39,  
	Grimoire_40,  
	Grimoire_41,  
	Grimoire_42,  
	Grimoire_43,  
	Grimoire_44,  
	Grimoire_ThunderBolt_Lv1,
	Grimoire_ThunderBolt_Lv2,
	Grimoire_ThunderBolt_Lv3,
	Grimoire_ThunderShock_Lv1,
	Grimoire_ThunderShock_Lv2,
	Grimoire_ThunderShock_Lv3,
	Grimoire_Lightning_Lv1,
	Grimoire_Lightning_Lv2,
	Grimoire_Lightning_Lv3,
	Grimoire_54,  
	Grimoire_55,
	Grimoire_56,
	Grimoire_57,
	Grimoire_58,
	Grimoire_59,
	
	/// <summary>
	/// Num is 211, the total of 40 + 40 + 51 + 20 + 60 entries.
	/// </summary>
	Num,
}

//--------------------------------------------------------------
// <T>アイテムレベル</T>
//--------------------------------------------------------------
public enum ItemLevel
{
	Invalid = -1,
	
	None = 0,
	P1,
	P2,
	P3,
	P4,
	P5,

	Num,

	/// <summary>
	/// Min and Max come after Num, so they alias 0 and 5 while Num stays 6, counting None and P1
	/// through P5.
	/// </summary>
	Min	 = None,
	Max  = P5,
}

//===========================================================
// <T>アイテムの構成データのリスト</T>
//===========================================================
public enum ItemListID
{
	/// <summary>
	/// Globe is 0 and Stone is 1, which does not match ItemType, where STONE is 2.
	/// </summary>
	Invalid = -1,

	Globe,		// 魔法玉
	Stone,		// 護石

	Num
}

//===========================================================
//===========================================================
public enum ItemRank
{
	/// <summary>
	/// N1 starts at 0 because Invalid takes -1.
	/// </summary>
	Invalid = -1,

	//=======================================================
	// 護石
	//=======================================================
	
	N1, N2, N3, N4, N5,
	N6, N7, N8, N9, N10,
	N11, N12, N13, N14, N15,

	/// <summary>
	/// R1 follows N15 (14), so the R ranks are 15 to 20.
	/// </summary>
	R1, R2, R3, R4, R5, R6,

	/// <summary>
	/// The S ranks take 21 to 26.
	/// </summary>
	S1, S2, S3, S4, S5, S6,

	/// <summary>
	/// With no Num member, E1 (27) is the highest value, and the count of ranks is E1 + 1, which is
	/// 28.
	/// </summary>
	E1,
}

//===========================================================
// <T>アイテムの種類</T>
//===========================================================
public enum ItemType
{
	/// <summary>
	/// The upper-case members follow the same order as the ItemID blocks: GLOBE 0 through GRIMOIRE
	/// 4, with NUM 5.
	/// </summary>
	INVALID = -1,

	GLOBE = 0,		// 魔法玉
	BRACELET,		// 腕輪
	STONE,			// 護石
	EXPEND,			// 消費(素材)アイテム
	GRIMOIRE,		// 魔導書
		
	NUM,
}

//--------------------------------------------------------------
// <T>言語ID</T>
//--------------------------------------------------------------
public enum LanguageID
{
	/// <summary>
	/// en is 0 and jp is 1.
	/// </summary>
	Invalid = -1,

	en,
	jp,

	Num
}

//--------------------------------------------------------------
// <T>通行処理で使用する方向</T>
//--------------------------------------------------------------
public enum MapColDir
{
	/// <summary>
	/// U 0, D 1, L 2, R 3 is the same letter order as MapTileType's single-direction entries, where
	/// Col_All_U through Col_All_R are 1 to 4, that is, this value plus 1.
	/// </summary>
	Invalid = -1,
	
	U,
	D,
	L,
	R,
	
	Num,
}

//--------------------------------------------------------------
// <T>マップのID</T>
//--------------------------------------------------------------
public enum MapID
{
	/// <summary>
	/// Home is 0, and each stage that follows takes a contiguous range.
	/// </summary>
	Invalid = -1,
	
	Home,		// ベースマップ。
	
	//========================
	// Stage1 ( 雑魚 )
	//========================
	S1A1P1,	S1A1P2,	S1A1P3,
	/// <summary>
	/// Each stage has 4 areas of 3 parts, so each stage spans 12 values; the first stage runs 1 to
	/// 12.
	/// </summary>
	S1A2P1,	S1A2P2,	S1A2P3,
	S1A3P1,	S1A3P2,	S1A3P3,
	S1A4P1,	S1A4P2,	S1A4P3,
	
	//========================
	// Stage2 ( ゴーレム )
	//========================
	S2A1P1,	S2A1P2,	S2A1P3,
	/// <summary>
	/// The second stage starts at S2A1P1, which is 13.
	/// </summary>
	S2A2P1,	S2A2P2,	S2A2P3,
	S2A3P1,	S2A3P2,	S2A3P3,
	S2A4P1,	S2A4P2,	S2A4P3,
	
	//========================
	// Stage3 ( 魔王 )
	//========================
	S3A1P1,	S3A1P2,	S3A1P3,
	/// <summary>
	/// The third stage starts at 25 and ends at S3A4P3, 36. The EX and SP stages have four parts
	/// each: EX1P1 is 37, SP1P1 41, SP2P1 45 and SP3P1 49, which gives Num 53.
	/// </summary>
	S3A2P1,	S3A2P2,	S3A2P3,
	S3A3P1,	S3A3P2,	S3A3P3,
	S3A4P1,	S3A4P2,	S3A4P3,

	//========================
	// Stage-EX ( 50F )
	//========================
	EX1P1,	EX1P2,	EX1P3,	EX1P4,
	
	//========================
	// Stage-SP1 ( SP 雑魚 )
	//========================
	SP1P1,	SP1P2,	SP1P3,	SP1P4,
	
	//========================
	// Stage-SP2 ( SP ゴーレム )
	//========================
	SP2P1,	SP2P2,	SP2P3,	SP2P4,
	
	//========================
	// Stage-SP3 ( SP 魔王 )
	//========================
	SP3P1,	SP3P2,	SP3P3,	SP3P4,

	//========================
	
	Num
}

//--------------------------------------------------------------
// <T>マップレイヤーグループ</T>
//--------------------------------------------------------------
public enum MapLayerGroupType
{
	/// <summary>
	/// Collision here is 4, while MapLayerType.Collision is 7; the two share a name but not a
	/// value.
	/// </summary>
	Invalid = -1,
	
	Low1,		//!< 低１
	Low2,		//!< 低２
	High1,		//!< 高１
	High2,		//!< 高２
	Collision,	//!< コリジョン
	
	Num,
}

//--------------------------------------------------------------
// <T>マップ階層の種類</T>
//--------------------------------------------------------------
public enum MapLayerType
{
	/// <summary>
	/// Layer_1 is set to 0 explicitly, so the six tile layers are 0 to 5, MapObject 6, Collision 7
	/// and EventPoint 8, with Num 9.
	/// </summary>
	Invalid = -1,

	Layer_1 = 0,	//!< タイルレイヤー１
	Layer_2,		//!< タイルレイヤー２
	Layer_3,		//!< タイルレイヤー３
	Layer_4,		//!< タイルレイヤー４
	Layer_5,		//!< タイルレイヤー５
	Layer_6,		//!< タイルレイヤー６

	MapObject,		//!< マップオブジェクト
	
	Collision,		//!< コリジョン
	
	EventPoint,		//!< 設置ポイント
	
	Num,
}

//--------------------------------------------------------------
// <T>マップタイルチップの種類</T>
//--------------------------------------------------------------
public enum MapTileType
{
	/// <summary>
	/// Col_All_UDLR is 0, the single directions are 1 to 4, and the ten combined directions are 5
	/// to 14, so BLANK_15 lands on 15.
	/// </summary>
	Invalid = -1,
	
	//==============================
	// コリジョンタイプ
	//==============================

	// 四通行
	Col_All_UDLR,
	
	// 三通行
	Col_All_U,		//!< 上のみ
	Col_All_D,		//!< 下のみ
	Col_All_L,		//!< 左のみ
	Col_All_R,		//!< 右のみ
	
	// 二通行
	Col_All_UL,
	Col_All_UR,
	Col_All_DL,
	Col_All_DR,
	Col_All_ULR,
	Col_All_DLR,
	Col_All_UDL,
	Col_All_UDR,
	Col_All_UD,
	Col_All_LR,
	
	// Blank
	BLANK_15,

	// 大きなタイル、四通行
	Col_Grand_UDLR,
	
	// 大きなタイル、三通行
	Col_Grand_U,		//!< 上のみ
	/// <summary>
	/// Col_Grand_UDLR is 16, placing these entries at 17 to 20; the large-tile block mirrors the
	/// first block 16 values higher, ending with BLANK_31 at 31.
	/// </summary>
	Col_Grand_D,		//!< 下のみ
	Col_Grand_L,		//!< 左のみ
	Col_Grand_R,		//!< 右のみ
	
	// 大きなタイル、二通行
	Col_Grand_UL,
	Col_Grand_UR,
	Col_Grand_DL,
	Col_Grand_DR,
	Col_Grand_ULR,
	Col_Grand_DLR,
	Col_Grand_UDL,
	Col_Grand_UDR,
	Col_Grand_UD,
	Col_Grand_LR,

	// Blank
	BLANK_31,
	
	//==============================
	// オブジェクトタイプ
	//==============================
	
	// 入れ物
	MapObj_Barrel,
	/// <summary>
	/// The containers take 32 to 34, followed by BLANK_35 at 35.
	/// </summary>
	MapObj_Pot,
	MapObj_WoodenBox,
	
	// Blank
	BLANK_35,
	
	// 鉱石
	MapObj_Sapphire_01,	// 青色
	/// <summary>
	/// The two sapphires are 36 and 37; the two blanks after them take 38 and 39.
	/// </summary>
	MapObj_Sapphire_02,	// 青色

	// Blank
	BLANK_37,
	BLANK_38,

	/// <summary>
	/// Ruby_01 is 40 and Ruby_02 is 41, followed by blanks at 42 and 43.
	/// </summary>
	MapObj_Ruby_01,		// 赤色
	MapObj_Ruby_02,		// 赤色

	// Blank
	BLANK_42,
	BLANK_43,
	
	// 宝箱
	MapObj_TreasureBox_S1,
	/// <summary>
	/// The treasure boxes take 44 to 47, blanks take 48 and 49, Lava_01 is 50 and BLANK_51 is 51.
	/// </summary>
	MapObj_TreasureBox_S2,
	MapObj_TreasureBox_S3,
	MapObj_TreasureBox_EX2,
	
	// Blank
	BLANK_48,
	BLANK_49,

	// その他
	MapObj_Lava_01,
	
	// Blank
	BLANK_51,

	//==============================
	// イベントタイプ
	//==============================

	//--------------------------------------
	// <T>イベントポイント、分岐チェック</T>
	//--------------------------------------
	Event5,									
	/// <summary>
	/// Event5 is 52 and Event6 is 53, followed by PlayerStart 54 and PlayerEnd 55.
	/// </summary>
	Event6,
	
	//--------------------------------------
	// <T>スタート位置、パターン1</T>
	//
	// プレイヤー
	//--------------------------------------
	PlayerStart,							
	
	//--------------------------------------
	// <T>スタート位置、パターン2</T>
	//
	// プレイヤー
	//--------------------------------------
	PlayerEnd,								

	//--------------------------------------
	// <T>スタート位置、パターン3</T>
	//
	// マップなどの変化で出現位置を変えたいとき
	//--------------------------------------
	Event7,
	/// <summary>
	/// Event7 is 56 and Event8 is 57; Enemy1 and Enemy2 follow at 58 and 59.
	/// </summary>
	Event8,
	
	//--------------------------------------
	// エネミー
	//--------------------------------------
	Enemy1,
	Enemy2,
	
	//--------------------------------------
	// トリガー
	//--------------------------------------
	Event1,
	/// <summary>
	/// Event1 is 60, so Event1 to Event4 run 60 to 63, above Event5 to Event8, and Num is 64.
	/// </summary>
	Event2,
	Event3,
	Event4,

	//==============================

	Num
}

//--------------------------------------------------------------
// <T>オブジェクトイベント</T>
//--------------------------------------------------------------
public enum ObjectEventID
{
	/// <summary>
	/// Values run from Hide 0 in declaration order through CrystalDisappear 22, so Num is 23.
	/// </summary>
	Invalid = -1,
	
	Hide,					//!< 表示しない
	Init,					//!< 初期化
	Start,					//!< 開始
	Goal,					//!< ゴール到達
	StageClear,				//!< 敵全滅
	GameOver,				//!< プレイヤー死亡
	GradeUp,				//!< グレードＵＰ
	EventStart,				//!< イベント開始
	ChangeAnimState,		//!< アニメーション状態更新
	ReturnIdle,				//!< アイドルに戻る
	Warp,					//!< ワープ
	ShowAppear,				//!< 表示
	HideAppear,				//!< 非表示
	RoarLink,				//!< 咆哮の開始を伝える
	ForceLink,				//!< 強制移動終了を伝える
	
	// 雑魚
	AppearSlimeChild,		//!< スライムの子供出現
	
	// ゴーレム
	FallGolem,				//!< ゴーレムの落下開始
	
	// 魔王
	AppearDemon,			//!< 魔王出現
	DisappearDemon,			//!< 魔王退場
	StartDemonAura,			//!< オーラＯＮ
	AppearDemonTeleport,	//!< テレポート（姿あり
	
	// 結晶
	CrystalAppear,			//!< イベント結晶 出現
	CrystalDisappear,		//!< イベント結晶 消滅

	Num,
}

//--------------------------------------------------------------
// <T>オブジェクトカテゴリ内のサブID</T>
//--------------------------------------------------------------
public enum ObjectSubType
{
	/// <summary>
	/// Explicit values group the members by thousands, from Player 1000 to EventEffect 3000.
	/// </summary>
	Invalid = -1,
	
	Player      = 1000,
	Boss        = 1001,
	Crystal     = 1002,
	
	Fizz        = 1100,
	
	GravityField_G1  = 2000,
	GravityField_G2  = 2001,
	GravityField_G3  = 2002,
	GravityField_G4  = 2003,

	EventEffect = 3000,
	
	/// <summary>
	/// Num is EventEffect plus 1, not a count of the nine real members.
	/// </summary>
	Num = 3001,
}

//--------------------------------------------------------------
// <T>操作方法</T>
//--------------------------------------------------------------
public enum OperateType
{
	/// <summary>
	/// Pad is 0 and TouchPanel is 1.
	/// </summary>
	Invalid = -1,

	Pad,		// ボタン
	TouchPanel,	// タッチ
	
	Num,
}


//--------------------------------------------------------------
// <T>プレイヤーIDを構造化</T>
//--------------------------------------------------------------
public enum PlayerID
{
	Invalid = -1,
	
	/// <summary>
	/// The only player is 0, so Num is 1.
	/// </summary>
	P1 = 0,


	Num
}

/// <summary>
/// Invalid is 0 here, so an unset field of this type reads as Invalid; All is 1, Render_SwapBuffer
/// is 13, and Num is 14, which counts Invalid as well.
/// </summary>
public enum ProcCategory
{
	/// <summary>無し</summary>
	Invalid = 0,

	/// <summary>全て</summary>
	All,

	//==================================
	// <C>*_Allから始まるデフォルトは
	// 画面描画以外のすべてです</C>
	//==================================

	/// <summary>更新系、すべて</summary>
	Update_All,

	/// <summary>描画、すべて</summary>
	Render_All,

	/// <summary>描画、オフスクリーン</summary>
	Render_OffScreen,

	/// <summary>描画、オンスクリーン</summary>
	Render_OnScreen,
	
	/// <summary>描画、マップ</summary>
	Render_Map,
	
	/// <summary>描画、オブジェクト</summary>
	Render_Object,

	/// <summary>描画、ガイダンス</summary>
	Render_Guidance,

	/// <summary>描画、デバッグ</summary>
	Render_Debug,

	/// <summary>描画、スプライト</summary>
	Render_Sprite,

	/// <summary>描画、タスク</summary>
	Render_Task,
	
	/// <summary>OpenGL</summary>
	Render_DrawArrays,
	
	/// <summary>OpenGL</summary>
	Render_SwapBuffer,

	/// <summary>総数</summary>
	Num
}
//===========================================================
// <T>解像度の種類</T>
//===========================================================
public enum ResolutionType
{
	/// <summary>無し</summary>
	Invalid = 0,

	/// <summary>AppData</summary>
	Application,

	/// <summary>Device</summary>
	Device,

	/// <summary>総数</summary>
	Num
}

//--------------------------------------------------------------
// <T>結果画面</T>
//--------------------------------------------------------------
public enum ResultRank
{
	/// <summary>
	/// The form =- 1 parses as = -1, so RankS is 0 through RankD 4, with Num 5.
	/// </summary>
	Invalid =- 1,

	RankS,
	RankA,
	RankB,
	RankC,
	RankD,

	Num,
}

//--------------------------------------------------------------
// <T>演出用スクリプト内の命令</T>
//--------------------------------------------------------------
public enum ScriptCommand
{
	/// <summary>
	/// Values follow declaration order from SetResult 0 to Guidance_FadeOut 40, with Num 41. Each
	/// member's comment lists the parameters it takes by index. Sprite_Load puts its ID at
	/// param[1], while the other Sprite_ commands put it at param[0].
	/// </summary>
	Invalid = -1,

	//=======================================================
	// <T>結果画面に質問</T>
	//
	// param[0] ... 結果画面名
	// param[1] ... 質問名
	// param[2] ... 回答名
	//=======================================================
	SetResult,

	//=======================================================
	// <T>時間 待つ</T>
	//
	// param[0] ... 待つ時間
	// param[1] ... 経過時間をリセットするか(0するなら0以外を指定)
	//=======================================================
	WaitTime,

	//=======================================================
	// <T>描画情報以外を停止する</T>
	//
	// param[0] ... 停止させる時間。
	//=======================================================
	GamePause,
	
	//=======================================================
	// <T>イベント変数を設定する</T>
	//
	// param[0] ... イベント変数
	// param[1] ... 設定値
	//=======================================================
	SetEventValue,
	
	//=======================================================
	// <T>BGM ロード</T>
	//
	// param[0] ... ID
	//  param[1]... ロードし始めたら即終了 0:待つ
	//=======================================================
	Sound_BgmLoad,
	
	//=======================================================
	// <T>BGM ロード待ち</T>
	//
	// param[0] ... ID
	//=======================================================
	Sound_BgmLoadWait,
	
	//=======================================================
	// <T>BGM ストップ</T>
	//
	// param[0] ... フェードアウトさせるかのフラグ
	// param[1] ... フェード時間(0.0f：フェードアウト速度定数を使用)。
	//=======================================================
	Sound_BgmStop,
	
	//=======================================================
	// <T>BGM 再生</T>
	//
	// param[0] ... ID
	// param[1] ... 音量
	//=======================================================
	Sound_BgmPlay,
	
	//=======================================================
	// <T>BGM 再生終了を待つ</T>
	//=======================================================
	Sound_BgmWaitStop,

	//=======================================================
	// <T>スプライト、ロード</T>
	//
	// param[0] ... ロード開始で抜けるか
	// param[1] ... ID
	//=======================================================
	Sprite_Load,

	//=======================================================
	// <T>スプライト、ロード待ち</T>
	//
	// param[0] ... ID
	//=======================================================
	Sprite_LoadWait,

	//=======================================================
	// <T>スプライト、アンロード</T>
	//
	// param[0] ... ID
	//=======================================================
	Sprite_Unload,
	
	//=======================================================
	// <T>スプライト、初期化</T>
	//
	// param[0] ... ID
	//=======================================================
	Sprite_Init,
	
	//=======================================================
	// <T>スプライト、後始末</T>
	//
	// param[0] ... ID
	//=======================================================
	Sprite_Exit,
	
	//=======================================================
	// <T>スプライト、フェードイン開始</T>
	//
	// param[0] ... ID
	// param[1] ... フレーム数
	//=======================================================
	Sprite_FadeIn,
	
	//=======================================================
	// <T>スプライト、フェードアウト開始</T>
	//
	// param[0] ... ID
	// param[1] ... フレーム数
	//=======================================================
	Sprite_FadeOut,
	
	//=======================================================
	// <T>スプライト、描画終了を待つ</T>
	//
	// param[0] ... ID
	//=======================================================
	Sprite_FadeWait,
	
	//=======================================================
	// <T>スクリーンフィルター、描画終了を待つ</T>
	//=======================================================
	ScreenFilter_Wait,
	
	//=======================================================
	// <T>スクリーンフィルター、フェードイン</T>
	//
	// param[0] ... フレーム数
	//=======================================================
	ScreenFilter_FadeIn,
	
	//=======================================================
	// <T>スクリーンフィルター、フェードアウト</T>
	//
	// param[0] ... フレーム数
	//=======================================================
	ScreenFilter_FadeOut,
	
	//=======================================================
	// <T>メッセージウィンドウ、終了を待つ</T>
	//=======================================================
	MessageWindow_Wait,
	
	//=======================================================
	// <T>メッセージウィンドウ、フェードイン開始</T>
	//=======================================================
	MessageWindow_Open,
	
	//=======================================================
	// <T>メッセージウィンドウ、フェードアウト開始</T>
	//=======================================================
	MessageWindow_Close,
	
	//=======================================================
	// <T>メッセージウィンドウ、テキスト切り替え</T>
	//
	// param[0] ... テキストID
	//=======================================================
	MessageWindow_ChangeText,

	//=======================================================
	// <T>カメラ、移動終了を待つ</T>
	//=======================================================
	Camera_Wait,
	
	//=======================================================
	// <T>カメラ、移動開始</T>
	//
	// param[0] ... タイプ
	// param[1] ... pos.x
	// param[2] ... pos.z
	// param[3] ... フレーム数
	// 
	// param[4]〜 ... タイプ別引数
	//=======================================================
	Camera_MovePos,
	
	//=======================================================
	// <T>カメラ、プレイヤー位置へ移動開始</T>
	//
	// param[0] ... フレーム数
	//=======================================================
	Camera_MovePosPlayer,
	
	//=======================================================
	// <T>カメラ、オブジェクトに注目</T>
	//
	// param[0] ... フレーム数
	// param[1] ... ゆれ幅
	//=======================================================
	Camera_FocusObject,
	
	//=======================================================
	// <T>カメラ、注目解除</T>
	//=======================================================
	Camera_ReleaseFocus,
	
	//=======================================================
	// <T>カメラ、振動</T>
	//
	// param[0] ... 時間
	// param[1] ... 振動数
	// param[2] ... 幅
	//=======================================================
	Camera_Shake,
	
	//=======================================================
	// <T>オブジェクト、設定</T>
	//
	// param[0] ... カテゴリID
	// param[1] ... 個別ID
	// param[2] ... pos.x
	// param[3] ... pos.z
	//=======================================================
	Object_SetPos,

	//=======================================================
	// <T>オブジェクト、設定</T>
	//
	// param[0] ... カテゴリID
	// param[1] ... 個別ID
	// param[2] ... 方向
	//=======================================================
	Object_SetDir,

	//=======================================================
	// <T>オブジェクト、移動</T>
	//
	// param[0] ... カテゴリID
	// param[1] ... 個別ID
	// param[2] ... pos.x
	// param[3] ... pos.z
	// param[4] ... 移動速度
	//=======================================================
	Object_MovePos,

	//=======================================================
	// <T>オブジェクト、移動終了を待つ</T>
	//
	// param[0] ... カテゴリID
	// param[1] ... 個別ID
	//=======================================================
	Object_WaitMove,

	//=======================================================
	// <T>オブジェクト、NPC追加</T>
	//
	// param[0] ... カテゴリID
	// param[1] ... 個別ID
	// param[2] ... pos.x
	// param[3] ... pos.z
	// param[4] ... dir
	//=======================================================
	Object_AddNpc,

	//=======================================================
	// <T>オブジェクト、敵追加</T>
	//
	// param[0] ... カテゴリID
	// param[1] ... 個別ID
	// param[2] ... pos.x
	// param[3] ... pos.z
	//=======================================================
	Object_AddEnemy,

	//=======================================================
	// <T>オブジェクト、エフェクト追加</T>
	//
	// param[0] ... カテゴリID
	// param[1] ... 個別ID
	// param[2] ... pos.x
	// param[3] ... pos.z
	//=======================================================
	Object_AddEffect,

	//=======================================================
	// <T>プレイヤー以外のオブジェクトを削除する</T>
	//=======================================================
	Object_RemoveAll,

	//=======================================================
	// <T>オブジェクト、イベント送信</T>
	//
	// param[0] ... カテゴリID
	// param[1] ... 個別ID
	// param[2] ... イベントID
	// param[3] ... サブパラメータ
	//=======================================================
	Object_SendEvent,

	//=======================================================
	// <T>ガイダンス、フェードイン</T>
	//
	// param[0] ... カテゴリID
	// param[1] ... 個別ID
	// param[2] ... pos.x
	// param[3] ... pos.z
	//=======================================================
	Guidance_FadeIn,

	//=======================================================
	// <T>ガイダンス、フェードアウト</T>
	//
	// param[0] ... カテゴリID
	// param[1] ... 個別ID
	// param[2] ... pos.x
	// param[3] ... pos.z
	//=======================================================
	Guidance_FadeOut,

	//=======================================================

	Num,
}
