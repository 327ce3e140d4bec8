/*
 * Keeps objects in an intrusive doubly linked list ordered by ascending m_Priority, with the links
 * stored on the objects themselves. Two sentinel objects bracket the list, so iteration runs from
 * begin() until end() and never sees a null link; reverse iteration uses rbegin(), rend() and
 * m_Prev. Ordering is applied only when addObject inserts an object.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;


// 双方向リスト形式のオブジェクトリンク
// 内部的にはプライオリティの小さい順からList構文でリンクを辿ることができる
// ソートも自動的に行ってくれる


public class TelvefenObject
{
    /// <summary>
    /// Default priority for any object; changing it after insertion does not move the object.
    /// </summary>
    public int m_Priority = 1000;
    public TelvefenObject m_Prev = null;
    public TelvefenObject m_Next = null;

    public TelvefenObject()
    {
    }
}


public class TelvefenObjectList
{
    private TelvefenObject m_Top;
    private TelvefenObject m_Tail;
	private int m_Num;
    
    public TelvefenObjectList()
    {
        // Sentinels are never compared by priority, because addObject stops at end().
        m_Top = new TelvefenObject();
        m_Tail = new TelvefenObject();
        
        clear();
    }
    
    public void clear()
    {
        // Resets only the sentinels; objects that were linked keep their old m_Prev and m_Next.
        m_Top.m_Next  = m_Tail;
        m_Top.m_Prev  = null;
        m_Tail.m_Next = null;
        m_Tail.m_Prev = m_Top;
        
		m_Num = 0;
    }
    public TelvefenObject begin()
    {
        return m_Top.m_Next;
    }
    public TelvefenObject rbegin()
    {
        return m_Tail.m_Prev;
    }
    public TelvefenObject end()
    {
        return m_Tail;
    }
    public TelvefenObject rend()
    {
        return m_Top;
    }

    public void addObject(TelvefenObject obj_new)
    {
        // 大小順に格納
        int obj_priority = obj_new.m_Priority;
        bool set_flag = false;
        
        TelvefenObject obj_target;
        // Inserts before the first object with a strictly greater priority, so equal priorities
        // stay in insertion order: adding 20 to 10, 20, 30 places it after the existing 20.
        for(obj_target = begin(); obj_target != end(); obj_target = obj_target.m_Next)
        {
            if(obj_priority < obj_target.m_Priority)
            {
                insertObject(obj_target, obj_new);
                
                set_flag = true;
                break;
            }
        }
        
        if(! set_flag)
        {
            push_back(obj_new);
            return;
        }
    }
    
    // obj_target の直前に Object を挿入する
    public void insertObject(TelvefenObject obj_target, TelvefenObject obj_new)
    {
        // obj_target may be end(), since it always has a previous node; the new object must not
        // already be linked into a list, or its old neighbours keep pointing at it.
        obj_new.m_Prev = obj_target.m_Prev;
        obj_new.m_Next = obj_target;
        obj_target.m_Prev.m_Next = obj_new;
        obj_target.m_Prev = obj_new;

        m_Num++;
    }

    
    // 末尾に Object を追加する
    public void push_back(TelvefenObject obj)
    {
        // Bypasses priority ordering, so callers using it directly can break the sort.
        obj.m_Prev = m_Tail.m_Prev;
        obj.m_Next = m_Tail;
        m_Tail.m_Prev.m_Next = obj;
        m_Tail.m_Prev = obj;

        m_Num++;
    }
    
    public void removeObject(TelvefenObject obj)
    {
        // obj must currently be in this list; its links are cleared afterward, so removing it
        // twice throws on the null link.
        obj.m_Next.m_Prev = obj.m_Prev;
        obj.m_Prev.m_Next = obj.m_Next;

		obj.m_Next = null;
		obj.m_Prev = null;

		m_Num--;
    }

	// 値を取得
	public int getNum()
	{
        return m_Num;
    }
}
