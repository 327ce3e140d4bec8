/// <summary>
/// Fixed-capacity list filled from the front. addObject returns false when full. getObject returns
/// null outside the capacity, and also for unfilled slots: with capacity 4 and two objects added,
/// getObject(3) returns null.
/// </summary>
public class ObjectArray
{
	private ObjectBase[] m_Array;
	private int m_Num;

	public ObjectArray(int size)
	{
		m_Array = new ObjectBase[size];
		m_Num = 0;
	}

	public void clear()
	{
		for(int i = 0; i < m_Array.Length; i++) {
			m_Array[i] = null;
		}
		m_Num = 0;
	}

	public bool addObject(ObjectBase obj)
	{
		if(m_Num >= m_Array.Length) {
			return(false);
		}
		m_Array[m_Num] = obj;
		m_Num++;
		return(true);
	}

	public ObjectBase getObject(int idx)
	{
		if(idx < 0) {
			return(null);
		}
		if(idx >= m_Array.Length) {
			return(null);
		}
		return(m_Array[idx]);
	}

	public int getNum()
	{
		return(m_Num);
	}
}
