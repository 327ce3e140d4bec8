//---------------------------------------------------------------------------
//!	@brief	参照カウンタ
//---------------------------------------------------------------------------
public class TelvefenReferenceCounter
{
    /// <summary>
    /// Incremented when another counter passes this one to reference and decremented through
    /// unreference, so it counts references held on this object; getReferenceCount returns it.
    /// </summary>
    private int m_CountReference;
    /// <summary>
    /// Counts the references this object has made through reference, minus those dropped through
    /// unreference; getReferencedCount returns it.
    /// </summary>
    private int m_CountReferenced;

    //!	@brief 参照する(参照先/参照元のカウンタが加算)
    public void reference(TelvefenReferenceCounter rc)
    {
        // 参照先のカウンタ加算
        rc.incRefeferenceCount();

        // 参照元のカウンタ加算
        m_CountReferenced++;
    }

    //!	@brief 参照をやめる(参照先/参照元のカウンタが減算)
    public void unreference(TelvefenReferenceCounter rc)
    {
        // 参照先のカウンタ減算
        rc.decRefeferenceCount();

        // 参照元のカウンタ減算
        m_CountReferenced--;
    }

    //!	@brief 参照先のカウンタを加算
    public void incRefeferenceCount()
    {
        m_CountReference++;
    }

    //!	@brief 参照先のカウンタを減算
    public void decRefeferenceCount()
    {
        m_CountReference--;
    }

    //!	@brief 参照元のカウンタを取得
    public int getReferenceCount()
    {
        return m_CountReference;
    }

    //!	@brief 参照されている数を取得
    public int getReferencedCount()
    {
        return m_CountReferenced;
    }

    //!	@brief 参照元のカウント数確認(デバッグ用途)
    public void check()
    {
    }
}
