public class ObjectList
{
	//! Constructor
	public ObjectList()
	{
		// The two markers are never counted in m_Num, and an empty list is m_Top linked straight
		// to m_Tail.
		m_Top = new ObjectBase(-1);
		m_Tail = new ObjectBase(-1);

		clear();
	}

	//! Resets the list to be empty
	public void clear()
	{
		m_Top.m_Next = m_Tail;
		m_Top.m_Prev = null;
		
		m_Tail.m_Next = null;
		m_Tail.m_Prev = m_Top;

		m_Num = 0;
	}

	//! Returns the first actual item in the linked list. Used for moving through the list by iterating
	public ObjectBase begin()
	{
		return m_Top.m_Next;
	}

	//! Returns the last actual item in the linked list. Used for moving through the list backwards
	public ObjectBase rbegin()
	{
		return m_Tail.m_Prev;
	}

	//! Returns the end marker, = value after the last item (tail)
	public ObjectBase end()
	{
		return m_Tail;
	}

	//! Returns the backwards end marker, = value before the first item (begin)
	public ObjectBase rend()
	{
		return m_Top;
	}

	//! Inserts new item into the correct position in the list based on priority. Ascending order
	public void addObject(ObjectBase obj_new)
	{
		int id_new = obj_new.getPriority();
		// Walks from the first real item up to the tail marker, so an empty list goes straight to
		// push_back.
		for (ObjectBase obj = begin(); obj != end(); obj = obj.m_Next)
		{
			int id = obj.getPriority();

			// Strict less-than places a new object after any existing ones of equal priority, e.g.
			// priorities 1,2,2 plus a new 2 gives 1,2,2,2.
			if (id_new < id)
			{
				insertObject(obj, obj_new);
				return;
			}
		}

		//Item added to back of list
		push_back(obj_new);
	}

	//! Inserts new object in before obj_target
	public void insertObject(ObjectBase obj_target, ObjectBase obj_new)
	{
		obj_new.m_Prev = obj_target.m_Prev;
		obj_new.m_Next = obj_target;

		// obj_target.m_Prev is never null here because even the first item has m_Top before it.
		obj_target.m_Prev.m_Next = obj_new;
		obj_target.m_Prev = obj_new;
		++m_Num;
	}

	//! Adds a new object to end of list. Used when loading lists of objects as priority data is already sorted.
	public void push_back(ObjectBase obj)
	{
		obj.m_Prev = m_Tail.m_Prev;
		obj.m_Next = m_Tail;

		m_Tail.m_Prev.m_Next = obj;
	
		m_Tail.m_Prev = obj;
		++m_Num;
	}

	//! Removes Object from list
	public void removeObject(ObjectBase obj)
	{
		// Both neighbours always exist since the markers surround every real item; passing a
		// marker itself would corrupt the links.
		obj.m_Next.m_Prev = obj.m_Prev;
		obj.m_Prev.m_Next = obj.m_Next;

		obj.m_Next = null;
		obj.m_Prev = null;
		--m_Num;
	}
	
	//! Returns number of objects
	public int getNum()
	{
		return m_Num;
	}
	
	ObjectBase		m_Top;		// Beginning of linked list
	ObjectBase		m_Tail;		// End of list
	int				m_Num;		// Number of items in list. N.b. does not include m_Top and Tail
}
