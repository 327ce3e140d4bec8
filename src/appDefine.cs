// -----------------------------------------------------------------------------

public enum ScriptResult
{
    /// <summary>
    /// Invalid is -1, below the 0-based range, so it never collides with a real member; members
    /// from End onward number themselves 0, 1, 2 in declaration order.
    /// </summary>
    Invalid = -1,

    End = 0,
    GoMainMenu,
    GoTutorial,
    GoS1A1,
    GoEX1,
    GoCongratulations1,
    GoCongratulations2,
    UnlockS2,
    UnlockS3,
    UnlockS3A4HardMode,
    UnlockSP1,
    UnlockSP3HardMode,

    /// <summary>
    /// Num lands one past the last real member: End is 0 and UnlockSP3HardMode is 11, so Num is 12
    /// and equals the count of results. Inserting a member before it renumbers every later one.
    /// </summary>
    Num
}   // enum ScriptResult

// -----------------------------------------------------------------------------
public enum SeCategory
{
    Invalid = -1,

    System = 0,
    Main,
    Sub,

    /// <summary>
    /// System 0, Main 1 and Sub 2 put Num at 3.
    /// </summary>
    Num
}   // enum SeCategory

// -----------------------------------------------------------------------------
public enum SeID
{
    Invalid = -1,

    /// <summary>
    /// Blank lines do not reset numbering, so the groups run on. pause_menu is 6, title_start is 7
    /// and register is 8.
    /// </summary>
    cursor_1 = 0,
    cursor_2,
    decide,
    cancel,
    notify,
    error_01,
    pause_menu,

    title_start,

    register,
    box_open,
    reward,
    equip,
    unequip,
    damage_01,
    damage_02,
    damage_slow,
    damage_element_none_01,
    damage_ice,
    enemy_destroy_01,
    coin_01,
    mana_01,
    gradeup,

    explode,
    explode_s,
    explode_l,
    ice_wall,
    gravity,
    diamond_dust,
    lightning,

    recovery,
    charge,
    shot_magic_bullet,
    earth_strike,
    earth_wall,
    warp_1,
    warp_2,

    dying,
    summon_crystal,

    /// <summary>
    /// Counting every member from cursor_1 at 0 through summon_crystal at 37 gives Num 38.
    /// </summary>
    Num
}   // enum SeID

// -----------------------------------------------------------------------------

public enum SequenceID
{
    Invalid = -1,

    Boot = 0,
    Signature,
    Title,
    MainMenu,
    MainGame,
    StageSelect,
    Setup,
    Shop,
    Gallery,
    Config,
    Credit,
    Congratulations,
    Tutorial,
    UnlockAlert,

    /// <summary>
    /// Boot is 0 and UnlockAlert is 13, so Num is 14.
    /// </summary>
    Num
}   // enum SequenceID

// -----------------------------------------------------------------------------
public enum ShaderProgramID
{
    Invalid = -1,

    Sprite_Dev_Tex = 0, // テクスチャの色で描画する【デバッグ用描画専用です】
    Sprite_Dev_TexA,    // テクスチャのアルファで描画する【デバッグ用描画専用です】
    Sprite_Dev_TexRgba, // テクスチャの色とアルファで描画する【デバッグ用描画専用です】

    /// <summary>
    /// The App members at 3 through 6 and the Trs members at 7 through 10 use the same suffix order
    /// (Rgba, Tex, TexA, TexRgba), so each Trs member sits exactly four above its App counterpart.
    /// For example, Sprite_App_TexA is 5 and Sprite_App_TrsTexA is 9.
    /// </summary>
    Sprite_App_Rgba,    // ラスタイメージを描画する
    Sprite_App_Tex,     // カラーベクターを描画する
    Sprite_App_TexA,        // カラーベクターを描画する
    Sprite_App_TexRgba,     // カラーベクターを描画する

    Sprite_App_TrsRgba, // スクロールしないラスタイメージを描画する
    Sprite_App_TrsTex,      // スクロールしないカラーベクターを描画する
    Sprite_App_TrsTexA,     // スクロールしないカラーベクターを描画する
    Sprite_App_TrsTexRgba,  // スクロールしないカラーベクターを描画する

    /// <summary>
    /// The three Dev members at 0 to 2 count toward Num, which is 11.
    /// </summary>
    Num
}   // enum ShaderProgramID

// -----------------------------------------------------------------------------
public enum ShopLineupID
{
    Invalid = -1,

    /// <summary>
    /// Each stage has a _1 and _2 pair in StageID order, so a stage at StageID value k gets 2k and
    /// 2k+1. EX1 is 12 in StageID, which gives EX1_1 24 and EX1_2 25. SP1 to SP3 have no lineup
    /// entries.
    /// </summary>
    S1A1_1 = 0,
    S1A1_2,

    S1A2_1,
    S1A2_2,

    S1A3_1,
    S1A3_2,

    S1A4_1,
    S1A4_2,

    S2A1_1,
    S2A1_2,

    S2A2_1,
    S2A2_2,

    S2A3_1,
    S2A3_2,

    S2A4_1,
    S2A4_2,

    S3A1_1,
    S3A1_2,

    S3A2_1,
    S3A2_2,

    S3A3_1,
    S3A3_2,

    S3A4_1,
    S3A4_2,

    EX1_1,
    EX1_2,

    /// <summary>
    /// 13 stages times two entries makes Num 26.
    /// </summary>
    Num
}   // enum ShopLineupID
// -----------------------------------------------------------------------------

public enum SkillID
{
    Invalid = -1,

    /// <summary>
    /// There are twelve skill families of three levels each. The family at position f (MagicRay 0,
    /// Satellite 1, …) has level L at 3f + L - 1. FireBall is family 3, so FireBall_Lv2 is 10.
    /// </summary>
    MagicRay_Lv1 = 0,
    MagicRay_Lv2,
    MagicRay_Lv3,

    Satellite_Lv1,
    Satellite_Lv2,
    Satellite_Lv3,

    GravityField_Lv1,
    GravityField_Lv2,
    GravityField_Lv3,

    FireBall_Lv1,
    FireBall_Lv2,
    FireBall_Lv3,

    FlameLance_Lv1,
    FlameLance_Lv2,
    FlameLance_Lv3,

    Explode_Lv1,
    Explode_Lv2,
    Explode_Lv3,

    IceNeedle_Lv1,
    IceNeedle_Lv2,
    IceNeedle_Lv3,

    DiamondDust_Lv1,
    DiamondDust_Lv2,
    DiamondDust_Lv3,

    IceWall_Lv1,
    IceWall_Lv2,
    IceWall_Lv3,

    ThunderBolt_Lv1,
    ThunderBolt_Lv2,
    ThunderBolt_Lv3,

    ThunderShock_Lv1,
    ThunderShock_Lv2,
    ThunderShock_Lv3,

    Lightning_Lv1,
    Lightning_Lv2,
    Lightning_Lv3,

    /// <summary>
    /// Twelve families times three levels gives Num 36.
    /// </summary>
    Num
}   // enum SkillID

// -----------------------------------------------------------------------------
public enum SoundType
{
    Invalid = -1,

    Se = 0,
    Bgm,

    Num
}   // enum SoundType
// -----------------------------------------------------------------------------

public enum SpStatusType
{
    Invalid = -1,

    /// <summary>
    /// None is a real member at 0, distinct from Invalid at -1. The effects below therefore start
    /// at 1, with AddHp 1 through AddDropHerbRate 29.
    /// </summary>
    None = 0,

    //---------- パッシブスキル効果（プレイヤー専用） ----------

    AddHp,          // 最大HPが上昇する
    AddMp,          // 最大MPが上昇する
    AddInt,         // スキル威力が強くなる
    AddCoinRate,    // 入手できるコインが増える
    AddItemDropRate,    // ドロップするアイテムが増える
    AddManaRate,        // 魔素結晶の回収量が増える
    AddMoveRate,        // 移動速度が速くなる（アニメーションも速くなる）
    AddDashRate,        // ダッシュ速度が速くなる（消費MPも増える）
    AddDmgRndRate,      // ダメージの上下限が広くなる

    HpRecovery,     // HPを少しずつ回復する
    MpRecovery,     // MPを少しずつ回復する
    HpRecoveryWait, // HPが減ったときだけ、少しずつ回復する
    ReduceUseMp,    // スキル使用MPが減少する
    AddSkillRateAndUseMp,   // スキル威力が増大するが、消費MPも大きくなる
    ReduceDamage,       // 受けるダメージが減少する
    AntiPoison,     // 毒ダメージ効果無効
    AntiParalysis,  // 麻痺効果無効
    AntiSlow,       // 鈍足効果無効
    AntiFreeze,     // 凍結効果無効
    AntiBurn,       // 炎上効果無効
    /// <summary>
    /// InvAbnormalStatus has its own value, 21, not a combination of AntiPoison through AntiBurn
    /// (16 to 20). The enum has no Flags attribute, and OR-ing those values does not give 21; for
    /// example, 16 | 17 yields 17.
    /// </summary>
    InvAbnormalStatus,  // 上記効果を無効にする
    SkillBoostG1,   // 【氷・炎】スキル威力増大（複数系）
    SkillBoostG2,   // 【氷・炎】スキル威力増大（追跡系・反射系）
    SkillBoostG3,   // 【雷・地】スキル威力増大（落下系）
    SkillBoostG4,   // 【雷・地】スキル威力増大（貫通系）
    AutoItemUse,    // 回復アイテム使用タイミング自動調整
    HpRecoveryFromDamage,   // ダメージでHPが回復する
    AdrenalineRush,         // HP低下中、攻撃力 up
    AddDropHerbRate,    // 回復アイテムドロップ増加（前段階）

    /// <summary>
    /// Counting from None at 0, Num is 30.
    /// </summary>
    Num
}   // enum SpStatusType

// -----------------------------------------------------------------------------
public enum SpriteAnimCategory
{
    Invalid = -1,

    Begin = 0,
    Loop,
    End,

    Num
}   // enum SpriteAnimCategory

// -----------------------------------------------------------------------------
public enum SpriteAnimType
{
    Invalid = -1,

    /// <summary>
    /// Each position group lists the combined member first and then X, Y and Z. PosOffsetX is 5,
    /// four above PosX at 1, and Scale1 follows at 8.
    /// </summary>
    Pos = 0,
    PosX,
    PosY,
    PosZ,
    PosOffset,
    PosOffsetX,
    PosOffsetY,
    PosOffsetZ,
    Scale1,         // 均等スケール１（実行時に x　y　x　と順番に変更。テクスチャごとのサイズ調整に使う）
    Scale2,         // 均等スケール２（実行時に y　x　と順番に変更。スクリプト表現に使う）
    ScaleX,
    ScaleY,
    Size,
    Rotate,
    Alpha,
    TexCoord,
    ChangeSprite,       // DrawMap 用
    ChangeSpriteFlipH,
    ChangeSpriteFlipV,

    /// <summary>
    /// ChangeSpriteFlipV is 18, so Num is 19.
    /// </summary>
    Num
}   // enum SpriteAnimType

// -----------------------------------------------------------------------------
public enum SpriteListID
{
    Invalid = -1,

    /// <summary>
    /// The Sub_, Main_ and System_ members are interleaved rather than grouped by prefix.
    /// Sub_Map_Low_2 is 3, after Main_ObjectBg at 2, and Sub_Map_High_1 is 11. Numeric order
    /// follows this exact declaration sequence.
    /// </summary>
    Sub_Map_Base = 0,
    Sub_Map_Low_1,
    Main_ObjectBg,

    Sub_Map_Low_2,
    Main_Shadow,
    Main_ObjectLow,
    Main_ObjectLowAdd,

    Main_Object,
    Main_ObjectAdd,
    Main_ObjectHigh,
    Main_ObjectHighAdd,

    Sub_Map_High_1,
    Sub_Map_High_2,

    Main_ObjectHigh2,
    Main_ObjectHigh2Add,

    Sub_Map_Collision,
    Main_Interface_1,
    Main_Font24_1,

    Main_Interface_2,
    Main_Font24_2,

    Main_Interface_3,
    Main_Font24_3,

    Main_Publisher,
    Main_Title,
    Main_ScriptEngine,

    System_Interface_Low_1,
    System_Interface_Low_2,
    System_Interface_Low_3,
    System_Font24_Low,
    System_Congratulations_1,

    /// <summary>
    /// This member is 30. The boundary noted here is positional, so moving a member across this
    /// line changes which side it falls on.
    /// </summary>
    System_ScreenFilter_Low,    // ここより下はふわっとしない

    System_Congratulations_2,

    System_Interface_High_1,
    System_Font24_High_1,
    System_ObjectAdd_High_2,
    System_Interface_High_2,
    System_Font24_High_2,

    System_ScreenFilter_All,

    System_NowLoading,
    System_SystemAlert_Bg,
    System_SystemAlert_Spr_1,
    System_SystemAlert_Font24,
    System_SystemAlert_Spr_2,
    System_SystemPause,

    // -------------------------

    Dummy,
    /// <summary>
    /// Dummy takes 44, so Num is 45 and counts Dummy as a member.
    /// </summary>
    Num
}   // enum SpriteListID

// -----------------------------------------------------------------------------
public enum SpriteSetID
{
    Invalid = -1,

    Prologue = 0,
    Tutorial,

    Num
}   // enum SpriteSetID

// -----------------------------------------------------------------------------

public enum StageID
{
    Invalid = -1,

    /// <summary>
    /// Stages come in rows of four areas, so SxAy is 4(x-1) + (y-1). S2A3 is 4 + 2 = 6. EX1 follows
    /// at 12, and SP1 to SP3 take 13 to 15.
    /// </summary>
    S1A1 = 0,
    S1A2,
    S1A3,
    S1A4,

    S2A1,
    S2A2,
    S2A3,
    S2A4,

    S3A1,
    S3A2,
    S3A3,
    S3A4,

    EX1,
    SP1,
    SP2,
    SP3,

    Num
}   // enum StageID

// -----------------------------------------------------------------------------

public enum TextID
{
    Invalid = -1,

    /// <summary>
    /// The sixteen StageName members mirror StageID one for one, so a StageName value equals its
    /// StageID value. For example, StageName_EX1 is 12, the same as StageID.EX1.
    /// </summary>
    StageName_S1A1 = 0,
    StageName_S1A2,
    StageName_S1A3,
    StageName_S1A4,

    StageName_S2A1,
    StageName_S2A2,
    StageName_S2A3,
    StageName_S2A4,

    StageName_S3A1,
    StageName_S3A2,
    StageName_S3A3,
    StageName_S3A4,

    StageName_EX1,
    StageName_SP1,
    StageName_SP2,
    StageName_SP3,

    /// <summary>
    /// Numbering continues after StageName_SP3 at 15, so StageClearWord_1 is 16.
    /// </summary>
    StageClearWord_1,
    StageClearWord_2,

    PushStart,
    File,
    NewGame,
    PlayTime,
    Money,
    WeaponNum,          // 短くて良い
    StoneNum,           // 短くて良い
    UnequipStone,
    /// <summary>
    /// UnlockItemDropSp1 through UnlockGallery_SP, at 26 to 32, follow UnlockID's order from
    /// ItemDropSp1 to Gallery_SP at 0 to 6. Each of these texts is therefore its UnlockID value
    /// plus 26. Blank_06 and Blank_07 have no matching text.
    /// </summary>
    UnlockItemDropSp1,
    UnlockItemDropSp2,
    UnlockGalleryMode,
    UnlockGallery_Splash,
    UnlockGallery_Cng1,
    UnlockGallery_Cng2,
    UnlockGallery_SP,
    Gallery_Info_Locked,
    Gallery_Info_SplashScreen_01,
    Gallery_Info_Congratulations_01,
    Gallery_Info_Congratulations_02,
    Gallery_Info_Emil_01,
    Gallery_Info_Emil_02,
    Gallery_Info_Emil_03,
    Gallery_Info_Emil_04,
    Gallery_Info_Emil_05,
    Gallery_Info_Emil_06,
    Gallery_Info_Emil_07,
    Gallery_Info_Fizz_01,
    Gallery_Info_Fizz_02,
    Gallery_Info_Monster_01,
    Gallery_Info_Dot_01,
    GetRewardItem,
    NotGetRewardItem,
    UnlockStage,
    UnlockHardMode,
    WantMoney,          // 交易材料が不足しています
    WantItemSpaceBuy,
    WantItemSpaceUnequip,   // そのアイテムは装着中なのでそれ以上保有できません
    DoNotHave,          // もっていません
    WantGameRestart,
    FileDeleteConfirm,  // 削除しても良いですか
    FileDeleteNotice,   // データを削除しました
    SaveError_,         // データの保存に失敗しました
    SaveError_WantFreeCapacity,       // 空き容量が足りません
    LoadError_,             // データの読み込みに失敗しました
    LoadError_NewGame,      // 最初からゲームを始めます
    LoadError_ConfigReset,  // オプション設定を初期化します

    /// <summary>
    /// Each credit block starts with a Title followed by Name and Url pairs. Main1 has one Name
    /// with two Urls, and Main2 has a Name only.
    /// </summary>
    Credit_Main1_Title,
    Credit_Main1_Name_1,
    Credit_Main1_Url_1,
    Credit_Main1_Url_2,

    Credit_Main2_Title,
    Credit_Main2_Name_1,

    Credit_Map_Title,
    Credit_Map_Name_1,
    Credit_Map_Url_1,

    Credit_Icon_Title,
    Credit_Icon_Name_1,
    Credit_Icon_Url_1,
    Credit_Icon_Name_2,
    Credit_Icon_Url_2,
    Credit_Icon_Name_3,
    Credit_Icon_Url_3,

    Credit_Font_Title,
    Credit_Font_Name_1,
    Credit_Font_Url_1,

    Credit_Bgm_Title,
    Credit_Bgm_Name_1,
    Credit_Bgm_Url_1,
    Credit_Bgm_Name_2,
    Credit_Bgm_Url_2,
    Credit_Bgm_Name_3,
    Credit_Bgm_Url_3,

    Credit_Se_Title,
    Credit_Se_Name_1,
    Credit_Se_Url_1,
    Credit_Se_Name_2,
    Credit_Se_Url_2,
    Credit_Se_Name_3,
    Credit_Se_Url_3,
    Credit_Se_Name_4,
    Credit_Se_Url_4,

    /// <summary>
    /// Credit_Se_Url_4 is 98, so Num is 99.
    /// </summary>
    Num
}   // enum TextID

// -----------------------------------------------------------------------------

public enum TouchOperateType
{
    Invalid = -1,

    Tablet = 0,
    Mouse,

    Num
} // enum TouchOperateType

// -----------------------------------------------------------------------------

public enum TypeID
{
    Invalid = -1,

    /// <summary>
    /// The unsigned members repeat the signed members' order, so each U member is its S counterpart
    /// plus 3. S16 is 1 and U16 is 4.
    /// </summary>
    S8 = 0,
    S16,
    S32,
    U8,
    U16,
    U32,
    F32,
    Vector2,
    Vector3,

    /// <summary>
    /// F32, Vector2 and Vector3 take 6 to 8, so Num is 9.
    /// </summary>
    Num
}   // enum TypeID

// -----------------------------------------------------------------------------

public enum UnlockID
{
    Invalid = -1,

    ItemDropSp1 = 0,
    ItemDropSp2,
    GalleryMode,
    Gallery_Splash,
    Gallery_Cng1,
    Gallery_Cng2,
    Gallery_SP,
    /// <summary>
    /// Gallery_SP takes 6, so Blank_06 is 7 and Blank_07 is 8; the number in each name does not
    /// match its value.
    /// </summary>
    Blank_06,
    Blank_07,

    /// <summary>
    /// Num is 9, including both Blank members.
    /// </summary>
    Num
}   // enum UnlockID

// -----------------------------------------------------------------------------
