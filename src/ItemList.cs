/// <summary>
/// Keeps up to 100 items in a fixed array of preallocated ItemData objects, with used slots packed
/// at the front and m_Num counting them. Adding copies into the next free slot, and removing clears
/// a slot, then shifts the later slots down.
/// </summary>
public class ItemList
{
    private ItemData[] m_List;
    private int        m_Num;
    
    //--------------------------------------------------------------
    public ItemList()
    {
        m_List = new ItemData[100];
        for(int i=0;i<m_List.Length;i++)
        {
            m_List[i] = new ItemData();
        }
        
        clear();
    }
    
    //--------------------------------------------------------------
    public void clear()
    {
        for(int i=0;i<m_List.Length;i++)
        {
            m_List[i].clear();
        }
        m_Num = 0;

    }

    //--------------------------------------------------------------
    public bool addItem( ItemData itemdata )
    {
        // With all 100 slots used the item is refused; otherwise the caller's object is copied,
        // not stored, so later changes to it do not reach the list.
        if( m_Num >= m_List.Length ) return false;
        
        m_List[m_Num].copy( itemdata );
        m_Num++;
        
        return true;
    }

    //--------------------------------------------------------------
    public bool removeItemFromIndex( int idx )
    {
        // Indexes outside 0 to m_Num - 1 give null here, so removal only acts on the used range.
        ItemData itemdata = getItemDataFromIndex( idx );
        if( itemdata!=null )
        {
            itemdata.clear();
            m_Num--;
            
            cleanup();
            return true;
        }
        return false;
    }
    
    //--------------------------------------------------------------
    public ItemData getItemDataFromIndex( int idx )
    {
        if( idx < 0 || idx >= m_Num )
        {
            return null;
        }
        return m_List[idx];
    }

    //--------------------------------------------------------------
    public bool cleanup()
    {
        bool bClean = false;
        // Walks the whole array, not just the m_Num used slots, moving each following slot down
        // one whenever it meets an empty slot and clearing the last; returns true whenever an
        // empty slot is met, which includes the unused tail.
        for(short i=0;i<(m_List.Length-1);i++)
        {
            if( m_List[i].getItemID() == ItemID.Invalid )
            {
                for(short j=i;j<(m_List.Length-1);j++)
                {
                    m_List[j].copy(m_List[j+1]);
                }
                
                m_List[m_List.Length-1].clear();
                bClean = true;
            }
        }
        return bClean;
    }

    //--------------------------------------------------------------
    // 全てのnewフラグを落とす
    public void resetNewFlagAll()
    {
        for(short i=0;i<(m_List.Length-1);i++)
        {
            // Empty slots are skipped because clear has already reset their flag.
            if( m_List[i].getItemID() != ItemID.Invalid )
            {
                m_List[i].setNewFlag(false);
            }
        }
    }
    //--------------------------------------------------------------
    public int getItemKindNum()
    {
        // Count of used slots as kept by addItem and removeItemFromIndex.
        return m_Num;
    }
    
    //--------------------------------------------------------------
    public int getItemKindNumMax()
    {
        return m_List.Length;
    }

};
