/// <summary>
/// Holds the visibility and in-use flags and the sprite list for an object drawn through a
/// TelvefenSpriteList; onStart marks it used and visible, and onDestroy clears all three.
/// </summary>
public class TelvefenSpriteChildBase{
    public TelvefenSpriteList m_SprList;
    public bool m_bVisible;
    public bool m_bUse;

    public TelvefenSpriteChildBase(int spr_num){
        m_bVisible = true;
    }

    public virtual void onStart(){
        // onStart clears the list, so setSpriteList has to be called after it.
        m_SprList = null;
        m_bVisible = true;
        m_bUse = true;
    }
    public virtual void onDestroy(){
        m_SprList = null;
        m_bVisible = false;
        m_bUse = false;
    }
    //------------------------------------------------------
    public void setSpriteList(TelvefenSpriteList sl){
        m_SprList = sl;
    }
    public void setSpriteList(SpriteListID sl_id)
    {
        m_SprList = TelvefenSpriteMan.getUsableSpriteListFromSpriteListID(sl_id);
    }
    public void setVisible(bool bFlag){
        m_bVisible = bFlag;
    }
    public bool isVisible(){
        return m_bVisible;
    }
    public bool isUsed(){
        return m_bUse;
    }
}
