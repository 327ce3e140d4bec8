/// <summary>
/// Holds one item record parsed from a fixed-layout byte buffer, plus its name and description text
/// looked up by string index. The constructor reads 26 bytes from the given offset into named
/// fields and three raw parameter arrays, and setItemText is a separate pass over another buffer.
/// The raw arrays mean nothing by themselves: getParamGlobe, getParamStone, getParamExpend and
/// getParamGrimoire each read them under a different layout, so the caller must pick the one that
/// matches m_ItemType. Each of those getters fills and returns one static instance shared by all
/// records, so the next call of the same getter on any item replaces its values.
/// </summary>
public class DBItemData
{
    public class ParamGlobe
    {
        public float m_PriceRate = 0;
        public byte m_StoneSlot = 0;
        public byte m_Attack = 0;
        public byte m_AttackAddInterval = 0;
        public SpStatusType m_SpStatusType = SpStatusType.Invalid;
        public sbyte m_SpStatusValue = 0;
        public float m_SkillRateG1 = 0;
        public float m_SkillRateG2 = 0;
        public float m_SkillRateG3 = 0;
        public float m_SkillRateG4 = 0;
        public float m_AddRateInterval = 0;
    };

    public class ParamStone
    {
        public float m_PriceRate = 0;
        public SpStatusType m_SpStatusType = SpStatusType.Invalid;
        public short m_SpStatusValueMin = 0;
        public short m_SpStatusValueMax = 0;
        public short m_SpStatusValueInterval = 0;
    };
    
    public class ParamExpend
    {
        public short m_RecoveryHp = 0;
        public short m_RecoveryMp = 0;
        public bool m_bRecoveryAbnormalStatus = false;
    };

    public class ParamGrimoire
    {
        public byte m_SkillLevel = 0;
    };

    
    public ItemType m_ItemType = ItemType.INVALID;
    
    public ItemRank m_ItemRank = ItemRank.Invalid;
    public string m_Name = null;
    public string m_Info = null;
    public bool m_bValid = true;
    public byte m_Priority = 0;
    public short m_SpriteDataID = 0;
    public short m_AnimDataID = 0;
    public short m_Price = 0;
    /// <summary>
    /// Raw parameter values whose meaning depends on the item type, named only through the getParam
    /// methods below; Param1[0] is a price rate in hundredths for globes and stones but the skill
    /// level for grimoires.
    /// </summary>
    private byte[] m_Param1 = new byte[4];
    private sbyte[] m_Param2 = new sbyte[2];
    private short[] m_Param3 = new short[5];

    /// <summary>
    /// Reads in strict file order, 26 bytes in all: four single-byte header fields, three 16-bit
    /// values, then 4 + 2 + 10 parameter bytes. The advanced offset stays local and is not
    /// returned.
    /// </summary>
    public DBItemData(TelvefenDatabase db, byte[] bytes, int offset)
    {
        sbyte valid       = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;
        m_Priority        = TelvefenUtility.BytesToU8( bytes, offset );offset+=1;
        sbyte item_type   = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;
        sbyte item_rank   = TelvefenUtility.BytesToS8( bytes, offset );offset+=1;
        m_SpriteDataID    = TelvefenUtility.BytesToS16( bytes, offset );offset+=2;
        m_AnimDataID      = TelvefenUtility.BytesToS16( bytes, offset );offset+=2;
        m_Price           = TelvefenUtility.BytesToS16( bytes, offset );offset+=2;
        for(int i=0;i<m_Param1.Length;i++)
        {
            m_Param1[i]       = TelvefenUtility.BytesToU8( bytes, offset ); offset += 1;
        }

        for(int i=0;i<m_Param2.Length;i++)
        {
            m_Param2[i]       = TelvefenUtility.BytesToS8( bytes, offset ); offset += 1;
        }
        for(int i=0;i<m_Param3.Length;i++)
        {
            m_Param3[i]       = TelvefenUtility.BytesToS16( bytes, offset ); offset += 2;
        }

        // Only a stored 1 marks the record valid, so 0, 2 or -1 all give false; type and rank
        // bytes are cast unchecked, so an out-of-range byte yields an enum value with no name.
        m_bValid = (valid == 1);
        m_ItemType = (ItemType)item_type;
        m_ItemRank = (ItemRank)item_rank;
    }

    /// <summary>
    /// Reads two 16-bit string indices, name first and then info, from its own offset, and resolves
    /// them through db.getString, which receives m_Name and m_Info by reference.
    /// </summary>
    public void setItemText(TelvefenDatabase db, byte[] bytes, int offset)
    {
        int name         = TelvefenUtility.BytesToS16( bytes, offset );offset+=2;
        int info         = TelvefenUtility.BytesToS16( bytes, offset );offset+=2;
        db.getString( ref m_Name, name );
        db.getString( ref m_Info, info );
    }

    static ParamGlobe m_ParamGlobe = new ParamGlobe();
    public ParamGlobe getParamGlobe()
    {
        // Rates are stored as whole hundredths: a byte of 25 gives 0.25, and a Param3 value of 150
        // gives 1.5.
        m_ParamGlobe.m_PriceRate = m_Param1[0] * 0.01f;
        m_ParamGlobe.m_StoneSlot = (byte)m_Param1[1];
        m_ParamGlobe.m_Attack = (byte)m_Param1[2];
        m_ParamGlobe.m_AttackAddInterval = (byte)m_Param1[3];
        m_ParamGlobe.m_SpStatusType = (SpStatusType)m_Param2[0];
        m_ParamGlobe.m_SpStatusValue = m_Param2[1];
        m_ParamGlobe.m_SkillRateG1 = m_Param3[0] * 0.01f;
        m_ParamGlobe.m_SkillRateG2 = m_Param3[1] * 0.01f;
        m_ParamGlobe.m_SkillRateG3 = m_Param3[2] * 0.01f;
        m_ParamGlobe.m_SkillRateG4 = m_Param3[3] * 0.01f;
        m_ParamGlobe.m_AddRateInterval = m_Param3[4] * 0.01f;
        return m_ParamGlobe;
    }
    static ParamStone m_ParamStone = new ParamStone();
    public ParamStone getParamStone()
    {
        m_ParamStone.m_PriceRate = m_Param1[0] * 0.01f;
        // Unlike globes, a stone takes its status type from Param3[0] rather than Param2[0], and
        // its value range and step from Param3[1] to Param3[3].
        m_ParamStone.m_SpStatusType = (SpStatusType)m_Param3[0];
        m_ParamStone.m_SpStatusValueMin = m_Param3[1];
        m_ParamStone.m_SpStatusValueMax = m_Param3[2];
        m_ParamStone.m_SpStatusValueInterval = m_Param3[3];
        return m_ParamStone;
    }

    static ParamExpend m_ParamExpend = new ParamExpend();
    public ParamExpend getParamExpend()
    {
        m_ParamExpend.m_RecoveryHp = m_Param3[0];
        m_ParamExpend.m_RecoveryMp = m_Param3[1];
        // Only exactly 1 turns on abnormal-status recovery; any other value, 2 included, counts as
        // off.
        m_ParamExpend.m_bRecoveryAbnormalStatus = (m_Param3[2] == 1) ? true : false;
        return m_ParamExpend;
    }

    static ParamGrimoire m_ParamGrimoire = new ParamGrimoire();
    public ParamGrimoire getParamGrimoire()
    {
        m_ParamGrimoire.m_SkillLevel = m_Param1[0];
        return m_ParamGrimoire;
    }
}
