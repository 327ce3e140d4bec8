/// <summary>
/// Holds one object's parameters parsed from a 72-byte record, in which hit points, attacks, move
/// speed, drops and base scale appear once for Normal and once for Hard difficulty. The constructor
/// reads every field in file order, keeps the per-difficulty ones in the private m_DiffData array,
/// converts flag and enum bytes after reading, and resolves the define string through the database.
/// It then calls updateDifficultyData with Normal, which copies that difficulty's values into the
/// public fields. To switch difficulty later, call updateDifficultyData again on each record; until
/// then the public fields keep the previous difficulty's values.
/// </summary>
public class DBObjectData
{
    public sbyte m_ObjType = -1;
    public string m_DefineString = "";
    public byte  m_Weight = 0;
    public float m_LifeTime = 0.0f;
    public sbyte m_BaseObjForce = -1;
    public short m_Hp = 0;
    public byte m_Attack_Main = 0;
    public byte m_Attack_Sub = 0;
    public bool m_bAttackEnable = false;
    public float m_AttackInterval = 0.0f;
    public float m_MoveSpeed = 0.0f;
    public short m_DropMoney = 0;
    public short m_DropItemRate = 0;
    public ItemID m_DropItemID = ItemID.Invalid;
    public float m_BaseScale = 1.0f;
    
    public byte m_ColCharaW = 0;
    public byte m_ColCharaH = 0;
    public byte m_ColMapW = 0;
    public byte m_ColMapH = 0;
    public byte m_Shift = 0;
    public sbyte m_ShadowSize = 0;
    public sbyte m_BaseHeight = 0;

    public ElementType m_ElementType = ElementType.Invalid;
    public bool m_bEnableSlow = false;
    public bool m_bEnableParalysis = false;
    public bool m_bEnablePoison = false;

    public bool m_bDisp = false;
    public bool m_bDispShadow = false;
    public bool m_bEnableBreak = false;
    public bool m_bEnableRotate = false;
    public bool m_bEnableMapCollision = false;
    public bool m_bEnableGroundCollision = false;
    
    /// <summary>
    /// One difficulty's copy of the fields that vary with difficulty; its m_BaseScale starts at 0
    /// rather than 1, but the constructor overwrites it from the record.
    /// </summary>
    private class DifficultyData
    {
        public short m_Hp = 0;
        public byte m_Attack_Main = 0;
        public byte m_Attack_Sub = 0;
        public float m_MoveSpeed = 0.0f;
        public short m_DropMoney = 0;
        public short m_DropItemRate = 0;
        public ItemID m_DropItemID = ItemID.Invalid;
        public float m_BaseScale = 0.0f;
    };
    /// <summary>
    /// Two entries indexed by the integer value of DifficultyType, so a difficulty whose value is
    /// not 0 or 1 would throw IndexOutOfRangeException here and in updateDifficultyData.
    /// </summary>
    private DifficultyData[] m_DiffData = null;

    public DBObjectData(TelvefenDatabase db, byte[] bytes, int offset)
    {
        m_DiffData = new DifficultyData[2];

        int i;
        for(i=0;i<m_DiffData.Length;i++)
        {
            m_DiffData[i] = new DifficultyData();
        }
        
        DifficultyData diff_n = m_DiffData[(int)DifficultyType.Normal];
        DifficultyData diff_h = m_DiffData[(int)DifficultyType.Hard];
        
        // The define string's index comes first in the record but is resolved only after every
        // other field is read.
        int         def_string      = TelvefenUtility.BytesToS32( bytes, offset );offset+=4;

        sbyte       obj_type        = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;
        m_BaseObjForce              = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;
        sbyte       element_type    = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;

        m_Weight                    = TelvefenUtility.BytesToU8( bytes, offset );offset+=1;
        m_LifeTime                  = TelvefenUtility.BytesToF32( bytes, offset );offset+=4;

        // Normal and Hard values are interleaved (Normal HP, Hard HP, both Normal attacks, then
        // both Hard attacks), so inserting a field here would shift every later read.
        diff_n.m_Hp                 = TelvefenUtility.BytesToS16( bytes, offset );offset+=2;
        diff_h.m_Hp                 = TelvefenUtility.BytesToS16( bytes, offset );offset+=2;
        diff_n.m_Attack_Main        = TelvefenUtility.BytesToU8( bytes, offset );offset+=1;
        diff_n.m_Attack_Sub         = TelvefenUtility.BytesToU8( bytes, offset );offset+=1;
        diff_h.m_Attack_Main        = TelvefenUtility.BytesToU8( bytes, offset );offset+=1;
        diff_h.m_Attack_Sub         = TelvefenUtility.BytesToU8( bytes, offset );offset+=1;
        // The attack switch takes a full 4 bytes and is shared by both difficulties; any non-zero
        // value enables attacks.
        int         enable_attack   = TelvefenUtility.BytesToS32( bytes, offset );offset+=4;
        m_AttackInterval            = TelvefenUtility.BytesToF32( bytes, offset );offset+=4;

        diff_n.m_MoveSpeed          = TelvefenUtility.BytesToF32( bytes, offset );offset+=4;
        diff_h.m_MoveSpeed          = TelvefenUtility.BytesToF32( bytes, offset );offset+=4;
        // Drop fields are grouped per difficulty as money, item ID, then rate; the item ID is read
        // as a raw short and cast to ItemID only at the end.
        diff_n.m_DropMoney          = TelvefenUtility.BytesToS16( bytes, offset );offset+=2;
        short n_drop_item           = TelvefenUtility.BytesToS16( bytes, offset );offset+=2;
        diff_n.m_DropItemRate       = TelvefenUtility.BytesToS16( bytes, offset );offset+=2;
        diff_h.m_DropMoney          = TelvefenUtility.BytesToS16( bytes, offset );offset+=2;
        short h_drop_item           = TelvefenUtility.BytesToS16( bytes, offset );offset+=2;
        diff_h.m_DropItemRate       = TelvefenUtility.BytesToS16( bytes, offset );offset+=2;
        
        m_ColCharaW                 = TelvefenUtility.BytesToU8( bytes, offset );offset+=1;
        m_ColCharaH                 = TelvefenUtility.BytesToU8( bytes, offset );offset+=1;
        m_ColMapW                   = TelvefenUtility.BytesToU8( bytes, offset );offset+=1;
        m_ColMapH                   = TelvefenUtility.BytesToU8( bytes, offset );offset+=1;

        // Scale is per difficulty, while the four collision sizes just above are shared.
        diff_n.m_BaseScale          = TelvefenUtility.BytesToF32( bytes, offset );offset+=4;
        diff_h.m_BaseScale          = TelvefenUtility.BytesToF32( bytes, offset );offset+=4;

        m_Shift                     = TelvefenUtility.BytesToU8( bytes, offset );offset+=1;
        m_ShadowSize                = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;
        m_BaseHeight                = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;

        // Nine single-byte flags close the record at byte 72, and each becomes true for any
        // non-zero byte, negative ones included; rotate is read before break, the reverse of the
        // declaration order.
        sbyte u08_c_slow            = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;
        sbyte u08_c_paralysis       = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;
        sbyte u08_c_poison          = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;
        sbyte u08_disp              = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;
        sbyte u08_disp_shadow       = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;
        sbyte u08_enable_rotate     = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;
        sbyte u08_enable_break      = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;
        sbyte u08_enable_col_map    = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;
        sbyte u08_enable_col_ground = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;

        db.getString(ref m_DefineString, def_string);
        
        m_ObjType = obj_type;
        m_ElementType = (ElementType)element_type;
        m_bAttackEnable = (enable_attack != 0);

        m_bAttackEnable = (enable_attack != 0);
        diff_n.m_DropItemID = (ItemID)n_drop_item;
        diff_h.m_DropItemID = (ItemID)h_drop_item;
        m_bEnableSlow = (u08_c_slow!=0);
        m_bEnableParalysis = (u08_c_paralysis!=0);
        m_bEnablePoison = (u08_c_poison!=0);
        
        m_bDisp = (u08_disp!=0);
        m_bDispShadow = (u08_disp_shadow!=0);
        m_bEnableRotate = (u08_enable_rotate!=0);
        m_bEnableBreak = (u08_enable_break!=0);
        m_bEnableMapCollision = (u08_enable_col_map!=0);
        m_bEnableGroundCollision = (u08_enable_col_ground!=0);
        
        // Without this call the public per-difficulty fields would stay at their declared
        // defaults, e.g. m_Hp 0 and m_BaseScale 1.0.
        updateDifficultyData(DifficultyType.Normal);
    }
    
    public void updateDifficultyData( DifficultyType diffType )
    {
        // Overwrites all eight per-difficulty fields, while shared ones such as m_AttackInterval
        // and m_LifeTime stay as read.
        DifficultyData diff = m_DiffData[(int)diffType];

        m_Hp = diff.m_Hp;
        m_Attack_Main = diff.m_Attack_Main;
        m_Attack_Sub = diff.m_Attack_Sub;
        m_MoveSpeed = diff.m_MoveSpeed;
        m_DropMoney = diff.m_DropMoney;
        m_DropItemID = diff.m_DropItemID;
        m_DropItemRate = diff.m_DropItemRate;
        m_BaseScale = diff.m_BaseScale;
    }
};

/// <summary>
/// Object IDs that the code names.
/// </summary>
public class DBObjectID
{
	/// <summary>
	/// Plain int constants rather than an enum; values jump from 1 to 262, and the TreeNN numbers
	/// do not follow ID order (Tree03 is 262, Tree01 is 270), so use the names rather than
	/// counting.
	/// </summary>
	public const int	Npc_1					= 1;

	public const int	Tree03					= 262;	// 樽
	public const int	Tree04					= 263;	// 壺
	public const int	Tree05					= 264;	// 木箱
	public const int	Crystal_Small_Blue		= 265;	// サファイア
	public const int	Crystal_Small_Green		= 266;
	public const int	Crystal_Small_Red		= 267;	// ルビー
	public const int	Crystal_Small_Yellow	= 268;
	public const int	Tree06					= 269;	// 宝箱
	public const int	Tree01					= 270;
	public const int	Tree02					= 271;
	public const int	Crystal_Small_Purple	= 272;
	public const int	MapObj35				= 273;	// 溶岩
}

/// <summary>
/// Object IDs of the items that a defeated object drops.
/// </summary>
public class SpriteAnimID
{
	/// <summary>
	/// Values run consecutively from 188 to 197 in the order listed.
	/// </summary>
	public const int	Layout_DropItem_Green_Herb			= 188;
	public const int	Layout_DropItem_Coin_Orange_Small	= 189;
	public const int	Layout_DropItem_Coin_Orange_Mid		= 190;
	public const int	Layout_DropItem_Coin_Orange_Big		= 191;
	public const int	Layout_DropItem_Coin_Green			= 192;
	public const int	Layout_DropItem_Coin_Purple			= 193;
	public const int	Layout_DropItem_Coin_Gold			= 194;
	public const int	Layout_DropItem_ItemCharm_Orange	= 195;
	public const int	Layout_DropItem_ItemCharm_Green		= 196;
	public const int	Layout_DropItem_ItemCharm_Red		= 197;
}
