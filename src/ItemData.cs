/// <summary>
/// Represents one owned item as an item ID, four small value bytes and a new flag, and re-fetches
/// m_DB from DBParam by ID whenever the ID is set, cleared or copied. How the value bytes are read
/// depends on the record's item type: globes and bracelets use all four as per-grade levels, stones
/// use only the first as a status value, and other types ignore them. From the record and these
/// bytes the class derives the display name, price, attack, skill rates and stone slot count, and
/// it packs everything into a 16-bit value and back. The static m_Work instance is scratch space
/// for swap and is also handed out by getWork.
/// </summary>
public class ItemData
{
    private ItemID m_ItemID = ItemID.Invalid;
    /// <summary>
    /// For globes and bracelets, one level per action grade; for stones, m_Value[0] is the status
    /// value.
    /// </summary>
    private byte[] m_Value = new byte[4];
    private bool m_bNew = false;
    private DBItemData m_DB = null;
    
    //--------------------------------------------------------------
    public ItemData()
    {
        clear();
    }

    //--------------------------------------------------------------
    public void clear()
    {
        m_ItemID = ItemID.Invalid;
        for(int i=0;i<m_Value.Length;i++)
        {
            m_Value[i] = 0;
        }
        m_bNew = false;
        updateInfo();
    }

    //--------------------------------------------------------------
    public void copy( ItemData src )
    {
        // Copies ID, values and flag only; m_DB is re-derived by updateInfo rather than copied, so
        // a stone's copied value also goes through updateInfo's range step.
        m_ItemID = src.m_ItemID;
        for(int i=0;i<m_Value.Length;i++)
        {
            m_Value[i] = src.m_Value[i];
        }
        m_bNew = src.m_bNew;
        updateInfo();
    }

    public bool isEqual( ItemData src )
    {
        return isEqual( this, src );
    }

    private static ItemData m_Work = new ItemData();
    public void swap( ItemData src )
    {
        // Goes through the static m_Work, so any ItemData obtained from getWork is overwritten by
        // every swap.
        m_Work.copy( this );
        this.copy( src );
        src.copy( m_Work );
    }

    public void setItemID( ItemID item_id )
    {
        // Clearing first means the new item starts with zero values and no new flag, whatever the
        // previous item held.
        clear();
        m_ItemID = item_id;
        updateInfo();
    }
    public ItemID getItemID()
    {
        return m_ItemID;
    }
    
    public byte getValue(int idx)
    {
        return m_Value[idx];
    }
    //--------------------------------------------------------------
    public void setCombineValue( ushort val )
    {
        // With no record the packed value is ignored entirely, new flag included.
        if( m_DB == null ) return;

        switch( m_DB.m_ItemType )
        {
            case ItemType.GLOBE:
            case ItemType.BRACELET:
                // Four 3-bit fields at bits 0, 3, 6 and 9, so each level is 0 to 7; for example
                // 5642 decodes to levels 2, 1, 0, 3, and its bits 12 to 14 hold 1, which sets the
                // new flag.
                m_Value[0] =  (byte)((val >> 0) & 0x7);
                m_Value[1] =  (byte)((val >> 3) & 0x7);
                m_Value[2] =  (byte)((val >> 6) & 0x7);
                m_Value[3] =  (byte)((val >> 9) & 0x7);
                break;
            case ItemType.STONE:
                // Stones keep only the low 8 bits as their status value, and bits 8 to 11 go
                // unused.
                m_Value[0] =  (byte)((val >> 0) & 0xFF);
                break;
            case ItemType.EXPEND:
            default:
                break;
        }
        
        // The new flag is a 3-bit field that counts only when it holds exactly 1; values 2 to 7
        // clear it.
        if( ((val >> 12) & 0x7) == 1 )
        {
            m_bNew = true;
        }
        else
        {
            m_bNew = false;
        }
    }

    //--------------------------------------------------------------
    public ushort getCombineValue()
    {
        // Returns 0 when no record is bound, even if the new flag is set.
        ushort ret = 0;
        if( m_DB != null )
        {
            switch( m_DB.m_ItemType )
            {
                case ItemType.GLOBE:
                case ItemType.BRACELET:
                    // Inverse of setCombineValue: levels 2, 1, 0, 3 with the new flag give 2 + 8 +
                    // 0 + 1536 + 4096 = 5642. Levels are not masked here, so one above 7 would
                    // overlap the next field.
                    ret |=  m_Value[0];
                    ret |=  (ushort)(m_Value[1] << 3);
                    ret |=  (ushort)(m_Value[2] << 6);
                    ret |=  (ushort)(m_Value[3] << 9);
                    break;
                case ItemType.STONE:
                    ret |=  (ushort)m_Value[0];
                    break;
                case ItemType.EXPEND:
                default:
                    break;
            }
            ret |= (ushort)((m_bNew?1:0)<<12);
        }
        return ret;
    }
    
    //--------------------------------------------------------------
    public DBItemData getDB()
    {
        return m_DB;
    }

    /// <summary>
    /// Needs a bound record. Sums the four levels for globes and bracelets (2, 1, 0, 3 give 6) and
    /// returns the status value for stones.
    /// </summary>
    public int getAdditionalValue()
    {
        int val = 0;
        switch( m_DB.m_ItemType )
        {
            case ItemType.GLOBE:
            case ItemType.BRACELET:
                for( int i=0;i<m_Value.Length;i++)
                {
                    val += m_Value[i];
                }
                break;
            case ItemType.STONE:
                val = m_Value[0];
                break;
            case ItemType.EXPEND:
            default:
                break;
        }
        return val;
    }
    
    //--------------------------------------------------------------
    public string getItemName()
    {
        string name = "None";
        if( m_DB != null )
        {
            switch( m_DB.m_ItemType )
            {
                case ItemType.GLOBE:
                case ItemType.BRACELET:
                    {
                        int val = getAdditionalValue();
                        if( val > 0 )
                        {
                            // For globes and bracelets the suffix depends on language: Japanese
                            // uses full-width ＋１ to ＋５ and shows a total above 5 with no suffix,
                            // English appends +N for any total, and any other language leaves
                            // "None".
                            switch( ConfigData.getLanguageID() )
                            {
                                case LanguageID.jp:
                                    switch( val )
                                    {
                                        case 1: name = m_DB.m_Name + "＋１"; break;
                                        case 2: name = m_DB.m_Name + "＋２"; break;
                                        case 3: name = m_DB.m_Name + "＋３"; break;
                                        case 4: name = m_DB.m_Name + "＋４"; break;
                                        case 5: name = m_DB.m_Name + "＋５"; break;
                                        default: name = m_DB.m_Name; break;
                                    }
                                    break;
                                case LanguageID.en:
                                    name = m_DB.m_Name + "+" + val;
                                    break;
                            }
                        }
                        else
                        {
                            name = m_DB.m_Name;
                        }
                        break;
                    }
                case ItemType.STONE:
                    {
                        int val = getAdditionalValue();
                        if( val > 0 )
                        {
                            // Stones show their status value in parentheses, so a value of 12
                            // displays as the name followed by (12); a value of 0 shows the bare
                            // name.
                            name = m_DB.m_Name + "(" + val + ")";
                        }
                        else
                        {
                            name = m_DB.m_Name;
                        }
                        break;
                    }
                // Expendables and grimoires never get a suffix; any other item type matches no
                // case and keeps "None".
                case ItemType.EXPEND:
                case ItemType.GRIMOIRE:
                    name = m_DB.m_Name;
                    break;
            }
        }
        else
        {
            // With no record the name is the ID's enum text plus ".???", so a missing database
            // entry still shows which ID it was.
            name = m_ItemID + ".???";
        }
        return name;
    }
    
    //--------------------------------------------------------------
    public int getPrice()
    {
        // Needs a bound record. For globes and bracelets the price is price × (1 + total levels ×
        // rate): price 1000, Param1[0] of 10 (rate 0.1) and a total of 3 give 1300.
        float rate = 1.0f;
        float price = m_DB.m_Price;
        switch( m_DB.m_ItemType )
        {
            case ItemType.GLOBE:
            case ItemType.BRACELET:
                {
                    DBItemData.ParamGlobe param = m_DB.getParamGlobe();
                    rate = 1.0f + (getAdditionalValue() * param.m_PriceRate);
                    price = price * rate;
                }
                break;
            case ItemType.STONE:
                {
                    DBItemData.ParamStone param = m_DB.getParamStone();
                    
                    // Stones scale by where the value sits between min and max, then round down to
                    // tens: price 500, range 10 to 30, value 20 and rate 0.5 give 500 × 1.25 =
                    // 625, then 620. When min is not below max the rate stays 1 and no division
                    // happens.
                    if(param.m_SpStatusValueMin<param.m_SpStatusValueMax)
                    {
                        rate = 1.0f + (m_Value[0]-param.m_SpStatusValueMin)/(float)(param.m_SpStatusValueMax-param.m_SpStatusValueMin) * param.m_PriceRate;
                    }
                    
                    price = price * rate;
                    price = (int)(price/10)*10;
                }
                break;
            case ItemType.EXPEND:
                break;
            case ItemType.GRIMOIRE:
                break;
        }
        // The final cast truncates, so a computed 1299.9 is reported as 1299.
        return (int)price;
    }
    //--------------------------------------------------------------
    public void setNewFlag( bool bFlag )
    {
        m_bNew = bFlag;
    }

    //--------------------------------------------------------------
    public bool getNewFlag()
    {
        return m_bNew;
    }

    //--------------------------------------------------------------
    public void setGlobeParam(byte val1, byte val2, byte val3, byte val4)
    {
        DBItemData.ParamGlobe param = m_DB.getParamGlobe();

        m_Value[0] = val1;                                           
        m_Value[1] = val2;                                           
        m_Value[2] = val3;                                           
        m_Value[3] = val4;
        updateInfo();
    }

    /// <summary>
    /// Writes without calling updateInfo, unlike setGlobeParam; the grade's integer value must be 0
    /// to 3 to index m_Value.
    /// </summary>
    public void setGlobeValue( ActionGrade grade,byte val )
    {
        m_Value[(int)grade]=val;
    }
    
    public byte getGlobeValue( ActionGrade grade )
    {
        return m_Value[(int)grade];
    }
    
    public int getGlobeAttack()
    {
        // Base attack plus one step per total level: base 10, step 2 and levels summing to 3 give
        // 16.
        int attack = 0;
        DBItemData.ParamGlobe param = m_DB.getParamGlobe();
        attack = param.m_Attack;
        attack +=param.m_AttackAddInterval * getAdditionalValue();
        
        return attack;
    }
    
    //--------------------------------------------------------------
    public float getGlobeSkillRate( ActionGrade grade )
    {
        // The grade's base rate plus a step times that grade's level only: base 1.2 (stored 120),
        // step 0.05 (stored 5) and level 2 give 1.3.
        float rate = 1.0f;
        DBItemData.ParamGlobe param = m_DB.getParamGlobe();
        switch( grade )
        {
            case ActionGrade.G1: rate = param.m_SkillRateG1; break;
            case ActionGrade.G2: rate = param.m_SkillRateG2; break;
            case ActionGrade.G3: rate = param.m_SkillRateG3; break;
            case ActionGrade.G4: rate = param.m_SkillRateG4; break;
        }
        rate +=param.m_AddRateInterval * m_Value[(int)grade];
        
        return rate;
    }
    
    public int getGlobeStoneSlot()
    {
        DBItemData.ParamGlobe param = m_DB.getParamGlobe();
        return param.m_StoneSlot;
    }
    
    //--------------------------------------------------------------
    public void setStoneParam( float param_rate )
    {
        param_rate = TelvefenUtility.LOOP_F( param_rate, 0.0f, 1.0f );
        
        DBItemData.ParamStone param = m_DB.getParamStone();
        
        // A fixed range stores min directly and skips the interval rounding along with its
        // division.
        if(param.m_SpStatusValueMin==param.m_SpStatusValueMax)
        {
            m_Value[0] = (byte)param.m_SpStatusValueMin;
        }
        else
        {
            // Takes a point in the range, then rounds it down to a multiple of the interval
            // counted from zero: min 10, max 30 and rate 0.55 give 21, which becomes 20 with
            // interval 5. The interval must be non-zero on this path.
            short temp_value = (short)(param.m_SpStatusValueMin + (param.m_SpStatusValueMax-param.m_SpStatusValueMin) * param_rate);
            temp_value = (short)((temp_value / param.m_SpStatusValueInterval) * param.m_SpStatusValueInterval);

            m_Value[0] = (byte)temp_value;
        }
        updateInfo();
    }
    
    //--------------------------------------------------------------
    public byte getStoneSpStatusValue()
    {
        return m_Value[0];
    }
    //--------------------------------------------------------------
    public static ItemData getWork()
    {
        // The same instance swap uses, so its contents change after any swap.
        return m_Work;
    }

    //--------------------------------------------------------------
    public bool isValid()
    {
        return !(m_ItemID == ItemID.Invalid);
    }
    
    //--------------------------------------------------------------
    public static bool isEqual( ItemData data1, ItemData data2 )
    {
        // Compares the ID, all four value bytes and the new flag but not m_DB; neither argument
        // may be null.
        if(
            (data1.m_ItemID == data2.m_ItemID)
            &&
            (data1.m_Value[0] == data2.m_Value[0])
            &&
            (data1.m_Value[1] == data2.m_Value[1])
            &&
            (data1.m_Value[2] == data2.m_Value[2])
            &&
            (data1.m_Value[3] == data2.m_Value[3])
            &&
            (data1.m_bNew == data2.m_bNew)
        )
        {
            return true;
        }
        return false;
    }

    //--------------------------------------------------------------
    public static ItemID getItemIDFromSkillID( SkillID skill_id )
    {
        // ( データからアイテムID参照)
        DBSkillData db = DBParam.getSkillData( skill_id );
        if( db != null )
        {
            return db.m_ItemID;
        }
        return ItemID.Invalid;
    }
    //--------------------------------------------------------------
    public static SkillID getSkillIDFromItemID( ItemID item_id )
    {
        // Scans skill IDs 0 to 35 and returns the first whose record names this item, so the lower
        // ID wins if two skills share an item; no match gives SkillID.Invalid.
        int maxSkill = 36;
        for( int i=0;i<maxSkill;i++ )
        {
            DBSkillData db = DBParam.getSkillData( (SkillID)i );
            if( db!=null && db.m_ItemID == item_id )
            {
                return (SkillID)i;
            }
        }
        return SkillID.Invalid;
    }

    //--------------------------------------------------------------
    private void updateInfo()
    {
        // Called from clear, copy, setItemID, setGlobeParam and setStoneParam, so m_DB stays
        // matched to m_ItemID.
        m_DB = DBParam.getItemData( m_ItemID );
        
        if( m_DB!=null )
        {
            switch( m_DB.m_ItemType )
            {
                case ItemType.GLOBE:
                case ItemType.BRACELET:
                case ItemType.EXPEND:
                case ItemType.GRIMOIRE:
                    break;
                case ItemType.STONE:
                    DBItemData.ParamStone param = m_DB.getParamStone();
                    // For stones, the status value is passed through LOOP_I with the record's min
                    // and max each time one of those methods runs.
                    m_Value[0] = (byte)TelvefenUtility.LOOP_I(m_Value[0],param.m_SpStatusValueMin,param.m_SpStatusValueMax);
                    break;
                default:
                    break;
            }
        }
        else
        {
            // With no record the values and new flag are reset, so an unknown ID cannot carry
            // bonuses left over from before.
            for( int i=0;i<m_Value.Length;i++)
            {
                m_Value[i] = 0;
            }
            m_bNew = false;
        }
    }
};
