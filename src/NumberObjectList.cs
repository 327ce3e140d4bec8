/// <summary>
/// Doubly linked list of NumberObject nodes bounded by two sentinel nodes, so insertion and removal
/// never test neighbours for null. end and rend return the sentinels as stop markers, so an empty
/// list has begin() equal to end().
/// </summary>
public class NumberObjectList
{
	private NumberObject m_Top;
	private NumberObject m_Tail;
	private int m_Num;
	public NumberObjectList()
	{
		this.m_Top = new NumberObject();
		this.m_Tail = new NumberObject();
		this.clear();
	}
	public void clear()
	{
		this.m_Top.m_Next = this.m_Tail;
		this.m_Top.m_Prev = null;
		this.m_Tail.m_Next = null;
		this.m_Tail.m_Prev = this.m_Top;
		this.m_Num = 0;
	}
	public NumberObject begin()
	{
		return this.m_Top.m_Next;
	}
	public NumberObject rbegin()
	{
		return this.m_Tail.m_Prev;
	}
	public NumberObject end()
	{
		return this.m_Tail;
	}
	public NumberObject rend()
	{
		return this.m_Top;
	}
	public void push_back(NumberObject obj)
	{
		obj.m_Prev = this.m_Tail.m_Prev;
		obj.m_Next = this.m_Tail;
		this.m_Tail.m_Prev.m_Next = obj;
		this.m_Tail.m_Prev = obj;
		this.m_Num++;
	}
	public void removeObject(NumberObject obj)
	{
		// Precondition: obj must be linked into this list, because both of its neighbours are
		// dereferenced.
		obj.m_Next.m_Prev = obj.m_Prev;
		obj.m_Prev.m_Next = obj.m_Next;
		obj.m_Next = null;
		obj.m_Prev = null;
		this.m_Num--;
	}
	public int getNum()
	{
		return this.m_Num;
	}
}
