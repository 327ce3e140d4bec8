/*
 * Keeps every game object in one of eight per-type pools, moves objects through a stock, new and
 * live list, and drives each frame's update, collision and draw passes over the live lists. The
 * indices are fixed by createStockList: 0 player, 1 NPC, 2 enemy, 3 generator, 4 map object, 5
 * bullet, 6 item, 7 effect. addObject takes a pooled object from stock into the new list, onUpdate
 * moves it to the live list once its start delay ends, and onUpdate later returns it to stock
 * after it reports isEnd. One instance registers itself as the static singleton in onInit; the
 * lookup helpers and the drop helpers all work on that instance's lists. Query results of type
 * ObjectArray share one static array, so each such call overwrites the previous result.
 */
using Sce.PlayStation.Core;

public class ObjectMan
{
	/// <summary>
	/// One type's pool: m_List holds live objects, m_List_New holds objects whose start delay is
	/// still running, m_List_Stock holds idle objects ready for reuse, and m_StockMax is the pool
	/// size given to createStockList.
	/// </summary>
	private class ObjectListData
	{
		public ObjectList m_List;

		public ObjectList m_List_New;

		public ObjectList m_List_Stock;

		public int m_StockMax;

		public ObjectListData()
		{
		}
	}

	/// <summary>
	/// Capacity of m_RenderList; onRender writes one slot per live object across all types.
	/// </summary>
	public const int RENDER_LIST_NUM = 1024;

	/// <summary>
	/// Indexed by object type; the constructor creates eight entries, and the loops in onExit and
	/// reset also use 8.
	/// </summary>
	private ObjectMan.ObjectListData[] m_ObjListData;

	/// <summary>
	/// Only stored and returned here; nothing in this class reads it.
	/// </summary>
	private TelvefenTask m_ParentTask;

	/// <summary>
	/// Static scratch values that several methods copy into locals, so the methods share no state
	/// through them.
	/// </summary>
	private static Vector2 s_Work_Vec2_1 = default(Vector2);

	private static Vector3 s_Work_Vec3_1 = default(Vector3);

	private static Vector3 s_Work_Vec3_2 = default(Vector3);

	/// <summary>
	/// Filled and emptied within a single onRender call; between calls every entry is null and
	/// m_RenderListNum is zero.
	/// </summary>
	private ObjectBase[] m_RenderList;

	private int m_RenderListNum;

	/// <summary>
	/// Shared result buffer with capacity 64, returned by getNearObjectsAllay and
	/// getObjectArrayFromObjectSubType; each call clears it first.
	/// </summary>
	private static ObjectArray s_ObjectAllay = null;

	/// <summary>
	/// Set by onInit and cleared by onExit, so getInstance returns null outside that window.
	/// </summary>
	private static ObjectMan s_Instance = null;

	/// <summary>
	/// Builds empty lists for all eight types; no objects exist until createStockList fills a stock
	/// list.
	/// </summary>
	public ObjectMan()
	{
		this.m_ObjListData = new ObjectMan.ObjectListData[8];
		for (int i = 0; i < this.m_ObjListData.Length; i++)
		{
			this.m_ObjListData[i] = new ObjectMan.ObjectListData();
			this.m_ObjListData[i].m_List = new ObjectList();
			this.m_ObjListData[i].m_List_New = new ObjectList();
			this.m_ObjListData[i].m_List_Stock = new ObjectList();
		}
		this.m_RenderList = new ObjectBase[1024];
		for (int i = 0; i < this.m_RenderList.Length; i++)
		{
			this.m_RenderList[i] = null;
		}
		// Replaced each time an ObjectMan is constructed, because the field is static.
		ObjectMan.s_ObjectAllay = new ObjectArray(64);
	}

	/// <summary>
	/// Must run before getInstance is used; the constructor does not register the instance.
	/// </summary>
	public void onInit()
	{
		ObjectMan.s_Instance = this;
	}

	/// <summary>
	/// Moves every live object back to stock (ending it with onExit), then drops the lists
	/// themselves, so this instance cannot be used again afterwards.
	/// </summary>
	public void onExit()
	{
		for (int i = 0; i < 8; i++)
		{
			this.removeObjectFromObjectType(i);
		}
		for (int i = 0; i < this.m_RenderList.Length; i++)
		{
			this.m_RenderList[i] = null;
		}
		this.m_RenderListNum = 0;
		// Objects still in a new list do not get onExit here; removeObjectFromObjectType only
		// walks live lists.
		for (int i = 0; i < this.m_ObjListData.Length; i++)
		{
			this.m_ObjListData[i].m_List = null;
			this.m_ObjListData[i].m_List_New = null;
			this.m_ObjListData[i].m_List_Stock = null;
			this.m_ObjListData[i] = null;
		}
		ObjectMan.s_Instance = null;
	}

	/// <summary>
	/// Runs one frame in a fixed order: promote delayed objects, onUpdatePre, updateMoveLast,
	/// object-versus-object collisions, map collisions, onUpdatePost, then retire ended objects to
	/// stock. Collisions therefore see positions after updateMoveLast, and objects that end during
	/// collisions still get onUpdatePost before they are retired.
	/// </summary>
	public void onUpdate()
	{
		ObjectBase begin;
		ObjectBase objectBase = null;
		ObjectList objectList = null;
		// An object whose delay is still running gets onUpdateDelay and stays in the new list; one
		// that is ready moves to the live list and gets onStart. It is not updated again this
		// frame until the onUpdatePre pass, which does include it.
		for (int i = 0; i < this.m_ObjListData.Length; i++)
		{
			objectList = this.m_ObjListData[i].m_List_New;
			if (objectList.getNum() > 0)
			{
				ObjectList objectList2 = this.m_ObjListData[i].m_List;
				begin = objectList.begin();
				ObjectBase objectBase2 = objectList.end();
				// The next node is read before the current one may be unlinked, and the loop stops
				// when that saved next is the end marker. This form needs a non-empty list, which
				// the getNum check above ensures.
				while (true)
				{
					objectBase = begin.m_Next;
					if (begin.isStartDelay())
					{
						begin.onUpdateDelay();
					}
					else
					{
						objectList.removeObject(begin);
						objectList2.addObject(begin);
						begin.onStart();
					}
					if (objectBase == objectBase2)
					{
						break;
					}
					begin = objectBase;
				}
			}
		}
		// Each pass covers all types in index order, so, for example, every player object finishes
		// onUpdatePre before any NPC starts it.
		for (int i = 0; i < this.m_ObjListData.Length; i++)
		{
			objectList = this.m_ObjListData[i].m_List;
			ObjectBase objectBase2 = objectList.end();
			for (begin = objectList.begin(); begin != objectBase2; begin = begin.m_Next)
			{
				begin.onUpdatePre();
			}
		}
		// Plain for loops are used here because these passes never unlink objects.
		for (int i = 0; i < this.m_ObjListData.Length; i++)
		{
			objectList = this.m_ObjListData[i].m_List;
			ObjectBase objectBase2 = objectList.end();
			for (begin = objectList.begin(); begin != objectBase2; begin = begin.m_Next)
			{
				begin.updateMoveLast();
			}
		}
		// Arguments are first type, its force filter, second type, its force filter, and whether
		// the validity checks apply; -1 means any force. Player against items runs with the
		// validity checks off.
		this.checkCollision_DamageVsDamage(0, -1, 6, -1, false);
		// Bullets of force 1 are tested against enemies, force-2 bullets, generators and map
		// objects in turn.
		this.checkCollision_AttackVsDamage(5, 1, 2, -1, true);
		this.checkCollision_AttackVsDamage(5, 1, 5, 2, true);
		this.checkCollision_AttackVsDamage(5, 1, 3, -1, true);
		this.checkCollision_AttackVsDamage(5, 1, 4, -1, true);
		// Enemies, force-2 bullets and generators are then tested against the player; the player
		// is always the second argument, so it receives onReceivedDamage.
		this.checkCollision_DamageVsDamage(2, -1, 0, -1, true);
		this.checkCollision_AttackVsDamage(5, 2, 0, -1, true);
		this.checkCollision_DamageVsDamage(3, -1, 0, -1, true);
		// Map passes are skipped entirely when no map exists. A colChkBit of 0 makes
		// checkCollision_Map choose the bits per object from its ground-collision flag.
		Map instance = Map.getInstance();
		if (instance != null)
		{
			this.checkCollision_Map(0, -1, false, 3u);
			this.checkCollision_Map(5, 1, true, 0u);
			this.checkCollision_Map(2, 2, false, 3u);
			this.checkCollision_Map(5, 2, true, 0u);
			this.checkCollision_Map(6, -1, true, 3u);
		}
		// Runs after all collision callbacks, so objects can react to this frame's hits.
		for (int i = 0; i < this.m_ObjListData.Length; i++)
		{
			objectList = this.m_ObjListData[i].m_List;
			ObjectBase objectBase2 = objectList.end();
			for (begin = objectList.begin(); begin != objectBase2; begin = begin.m_Next)
			{
				begin.onUpdatePost();
			}
		}
		// Retirement pass: each ended object gets onExit, has its cross references released if
		// either count is non-zero, is checked, and then goes back to stock.
		for (int i = 0; i < this.m_ObjListData.Length; i++)
		{
			objectList = this.m_ObjListData[i].m_List;
			if (objectList.getNum() > 0)
			{
				ObjectList objectList2 = this.m_ObjListData[i].m_List_Stock;
				begin = objectList.begin();
				ObjectBase objectBase2 = objectList.end();
				while (true)
				{
					objectBase = begin.m_Next;
					if (begin.isEnd())
					{
						begin.onExit();
						// Releasing before the object reaches stock clears references held by
						// other objects that are still listed.
						if (begin.getReferenceCount() > 0 || begin.getReferencedCount() > 0)
						{
							this.releaseReferenceAll(begin);
						}
						begin.check();
						objectList.removeObject(begin);
						objectList2.addObject(begin);
					}
					if (objectBase == objectBase2)
					{
						break;
					}
					begin = objectBase;
				}
			}
		}
	}

	/// <summary>
	/// Gathers every live object from all types, sorts them by ascending sort key, draws them in
	/// that order and clears the list. Objects still in a new list are not drawn.
	/// </summary>
	public void onRender()
	{
		this.m_RenderListNum = 0;
		for (int i = 0; i < this.m_ObjListData.Length; i++)
		{
			ObjectList objectList = this.m_ObjListData[i].m_List;
			for (ObjectBase objectBase = objectList.end(), objectBase2 = objectList.begin(); objectBase2 != objectBase; objectBase2 = objectBase2.m_Next)
			{
				this.m_RenderList[this.m_RenderListNum] = objectBase2;
				this.m_RenderListNum++;
			}
		}
		// Exchange sort: position i keeps the smallest key seen so far, and num tracks that key so
		// it is not read again after a swap. Keys 5,3,4 become 3,5,4 after the first swap, then
		// 3,4,5. Equal keys are never swapped, but the sort is not stable in general.
		for (int i = 0; i < this.m_RenderListNum - 1; i++)
		{
			int num = this.m_RenderList[i].getSortKey();
			for (int j = i + 1; j < this.m_RenderListNum; j++)
			{
				int sortKey = this.m_RenderList[j].getSortKey();
				if (num > sortKey)
				{
					ObjectBase objectBase = this.m_RenderList[i];
					this.m_RenderList[i] = this.m_RenderList[j];
					this.m_RenderList[j] = objectBase;
					int num2 = num;
					num = sortKey;
					sortKey = num2;
				}
			}
		}
		// Entries are nulled as they are drawn, so the list holds no references between frames.
		for (int i = 0; i < this.m_RenderListNum; i++)
		{
			this.m_RenderList[i].onRender();
			this.m_RenderList[i] = null;
		}
		this.m_RenderListNum = 0;
	}

	/// <summary>
	/// Clears every live list except the player's (type 0), then resets the player object. It
	/// expects a player to be live.
	/// </summary>
	public void reset()
	{
		for (int i = 0; i < 8; i++)
		{
			if (i != 0)
			{
				this.removeObjectFromObjectType(i);
			}
		}
		Object_Player player = this.getPlayer();
		player.reset();
	}

	/// <summary>
	/// Allocates num objects of the concrete class for type and appends them to that type's stock
	/// list. m_StockMax is set to num, so getObjectNum only counts correctly when num matches the
	/// number of objects in the pool.
	/// </summary>
	public void createStockList(int type, int num)
	{
		ObjectBase objectBase = null;
		ObjectList objectList = this.m_ObjListData[type].m_List_Stock;
		for (int i = 0; i < num; i++)
		{
			int num2 = type;
			if (num2 != 0)
			{
				switch (num2)
				{
				case 1:
					objectBase = new Object_Npc();
					break;
				case 2:
					objectBase = new Object_Enemy();
					break;
				case 3:
					objectBase = new Object_Generator();
					break;
				case 4:
					objectBase = new Object_MapObject();
					break;
				case 5:
					objectBase = new Object_Bullet();
					break;
				case 6:
					objectBase = new Object_Item();
					break;
				case 7:
					objectBase = new Object_Effect();
					break;
				}
			}
			else
			{
				objectBase = new Object_Player();
			}
			objectList.push_back(objectBase);
		}
		this.m_ObjListData[type].m_StockMax = num;
	}

	public ObjectBase addObject(int type, int obj_id, int pri, float delay)
	{
		return this.addObject(type, obj_id, -1, pri, delay);
	}

	/// <summary>
	/// Returns null when the type's stock is empty. The IDs are set before onInit so that
	/// initialisation can read them, and priority and delay are set after it.
	/// </summary>
	public ObjectBase addObject(int type, int obj_id, int sub_id, int pri, float delay)
	{
		ObjectBase objectBase = this.addObjectOnly(type);
		if (objectBase != null)
		{
			objectBase.setObjectID(obj_id);
			objectBase.setSubID(sub_id);
			// onInit runs while the object is already in the new list, so serial-number lookups
			// can find it during initialisation.
			objectBase.onInit();
			objectBase.setPriority(pri);
			objectBase.setStartDelay(delay);
		}
		return objectBase;
	}

	/// <summary>
	/// Uses a fixed object ID, and sets the item ID before onInit so that initialisation can see
	/// it. The cast assumes type 6 stock holds Object_Item instances, which createStockList
	/// guarantees.
	/// </summary>
	public Object_Item addItem(ItemID item_id, int pri, float delay)
	{
		Object_Item object_Item = (Object_Item)this.addObjectOnly(6);
		if (object_Item != null)
		{
			object_Item.setObjectID(188);
			object_Item.setItemID(item_id);
			object_Item.onInit();
			object_Item.setPriority(pri);
			object_Item.setStartDelay(delay);
		}
		return object_Item;
	}

	/// <summary>
	/// The effect ID is passed as the sub ID, so getObjectNumFromObjectSubID can count effects by
	/// kind.
	/// </summary>
	public Object_Effect addEffect(EffectID effect_id, int pri, float delay = 0f)
	{
		return (Object_Effect)this.addObject(ObjectType.Effect, 274, (int)effect_id, pri, delay);
	}

	public void removeObjectFromObjectType(int type)
	{
		this.removeObjectFromObjectType(type, ObjectSubType.Invalid);
	}

	/// <summary>
	/// Moves matching live objects straight to stock, calling end with Abort before onExit. Unlike
	/// the retirement in onUpdate, references are not released. With ObjectSubType.Invalid every
	/// live object matches.
	/// </summary>
	public void removeObjectFromObjectType(int type, ObjectSubType sub_type)
	{
		ObjectBase objectBase = null;
		ObjectList objectList = null;
		objectList = this.m_ObjListData[type].m_List;
		if (objectList.getNum() > 0)
		{
			ObjectList objectList3 = this.m_ObjListData[type].m_List_Stock;
			ObjectBase objectBase2 = objectList.begin();
			ObjectBase objectBase3 = objectList.end();
			while (true)
			{
				objectBase = objectBase2.m_Next;
				// Objects in the new list are not touched, so delayed objects of this type survive
				// a removal.
				if (sub_type == ObjectSubType.Invalid || sub_type == objectBase2.getObjectSubType())
				{
					objectList.removeObject(objectBase2);
					objectBase2.end(ObjectBase.EndType.Abort);
					objectBase2.onExit();
					objectList3.addObject(objectBase2);
				}
				if (objectBase == objectBase3)
				{
					break;
				}
				objectBase2 = objectBase;
			}
		}
	}

	/// <summary>
	/// Counts objects taken out of stock, which is those in the new list plus the live list. For
	/// example, a pool of 10 with 7 idle gives 3.
	/// </summary>
	public int getObjectNum(int type)
	{
		int stockNum = this.getStockNum(type);
		int stockNumMax = this.getStockNumMax(type);
		return stockNumMax - stockNum;
	}

	public int getStockNum(int type)
	{
		return this.m_ObjListData[type].m_List_Stock.getNum();
	}

	public int getStockNumMax(int type)
	{
		return this.m_ObjListData[type].m_StockMax;
	}

	/// <summary>
	/// Walks the live list in order and returns null when index is at or beyond the count.
	/// </summary>
	public ObjectBase getObjectFromIndex(int type, int index)
	{
		int num = 0;
		ObjectBase result = null;
		ObjectBase objectBase = null;
		ObjectList objectList = this.m_ObjListData[type].m_List;
		for (objectBase = objectList.begin(); objectBase != objectList.end(); objectBase = objectBase.m_Next)
		{
			if (num == index)
			{
				result = objectBase;
				break;
			}
			num++;
		}
		return result;
	}

	public int getObjectNumFromObjectSubType(int type, ObjectSubType sub_type)
	{
		int num = 0;
		ObjectBase objectBase = null;
		ObjectList objectList = this.m_ObjListData[type].m_List;
		for (objectBase = objectList.begin(); objectBase != objectList.end(); objectBase = objectBase.m_Next)
		{
			if (objectBase.getObjectSubType() == sub_type)
			{
				num++;
			}
		}
		return num;
	}

	public int getObjectNumFromObjectSubID(int type, int sub_id)
	{
		int num = 0;
		ObjectBase objectBase = null;
		ObjectList objectList = this.m_ObjListData[type].m_List;
		for (objectBase = objectList.begin(); objectBase != objectList.end(); objectBase = objectBase.m_Next)
		{
			if (objectBase.getSubID() == sub_id)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// For each type the new list is searched before the live list; stock objects are never
	/// returned. isExistObject therefore reports delayed objects as existing.
	/// </summary>
	public ObjectBase getObjectFromSerialNo(int sereal_no)
	{
		for (int i = 0; i < this.m_ObjListData.Length; i++)
		{
			ObjectList objectList = this.m_ObjListData[i].m_List_New;
			ObjectBase objectBase = objectList.end();
			for (ObjectBase objectBase2 = objectList.begin(); objectBase2 != objectBase; objectBase2 = objectBase2.m_Next)
			{
				if (objectBase2.getSerialNo() == sereal_no)
				{
					return objectBase2;
				}
			}
			objectList = this.m_ObjListData[i].m_List;
			objectBase = objectList.end();
			for (ObjectBase objectBase2 = objectList.begin(); objectBase2 != objectBase; objectBase2 = objectBase2.m_Next)
			{
				if (objectBase2.getSerialNo() == sereal_no)
				{
					return objectBase2;
				}
			}
		}
		return null;
	}

	public bool isExistObject(int sereal_no)
	{
		bool result;
		if (this.getObjectFromSerialNo(sereal_no) != null)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// The player is the live type-0 object whose sub ID is 0; this returns null if none is live.
	/// </summary>
	public Object_Player getPlayer()
	{
		return (Object_Player)this.getObjectFromSubID(0, 0);
	}

	/// <summary>
	/// Returns the player only when the angle between obj's move direction and the direction from
	/// obj to the player is at most angle. Here angle is compared directly with the radian helper's
	/// result, whereas getNearObject converts its angle from degrees.
	/// </summary>
	public Object_Player getPlayer(ObjectBase obj, float angle)
	{
		Vector3 work = ObjectMan.s_Work_Vec3_1;
		Object_Player player = this.getPlayer();
		Object_Player result;
		if (player != null)
		{
			Vector3 moveDirVector = obj.getMoveDirVector();
			TelvefenMath.Vector3.getDirectionVector(ref work, obj.getPos(), player.getPos());
			float vectorAngleLightRad = TelvefenMath.Vector3.getVectorAngleLightRad(moveDirVector, work);
			if (vectorAngleLightRad <= angle)
			{
				result = player;
				return result;
			}
		}
		result = null;
		return result;
	}

	public ObjectBase getObjectFromObjectSubType(int type, ObjectSubType sub_type, int idx)
	{
		int num = 0;
		ObjectBase objectBase = null;
		ObjectList objectList = this.m_ObjListData[type].m_List;
		for (objectBase = objectList.begin(); objectBase != objectList.end(); objectBase = objectBase.m_Next)
		{
			if (objectBase.getObjectSubType() == sub_type)
			{
				if (idx == num)
				{
					return objectBase;
				}
				num++;
			}
		}
		return null;
	}

	public ObjectBase getObjectFromSubID(int type, int sub_id)
	{
		ObjectBase objectBase = null;
		ObjectList objectList = this.m_ObjListData[type].m_List;
		ObjectBase objectBase2 = objectList.end();
		for (objectBase = objectList.begin(); objectBase != objectBase2; objectBase = objectBase.m_Next)
		{
			if (objectBase.getSubID() == sub_id)
			{
				return objectBase;
			}
		}
		return null;
	}

	public ObjectBase getNearObject(int type, ObjectBase obj, float angle, float distance, uint colChkBit = MapCheckBit.Both)
	{
		return this.getNearObject(type, -1, obj, angle, distance, colChkBit);
	}

	/// <summary>
	/// Uses obj's position and facing, and uses the larger of its map collision width and height as
	/// the sweep size for the line-of-sight test.
	/// </summary>
	public ObjectBase getNearObject(int type1, int type2, ObjectBase obj, float angle, float distance, uint colChkBit = MapCheckBit.Both)
	{
		DBObjectData objectData = obj.getObjectData();
		return this.getNearObject(type1, type2, obj, obj.getPos(), obj.getDirVector(), angle, distance, FMath.Max((float)objectData.m_ColMapW, (float)objectData.m_ColMapH), colChkBit);
	}

	/// <summary>
	/// Passes an angle of 360 with a zero direction, which switches off the cone test so only
	/// distance and line of sight apply.
	/// </summary>
	public ObjectBase getNearObject(int type1, int type2, Vector3 pos, float distance, float col_size, uint colChkBit)
	{
		return this.getNearObject(type1, type2, null, pos, TelvefenWork.Vector3.getZero(), 360f, distance, col_size, colChkBit);
	}

	/// <summary>
	/// Finds the nearest object of type1, or of type2 if that is not -1, that is not obj, has not
	/// ended, is not dead, lies within distance in the XY plane, lies inside the cone when angle is
	/// below 360, and has no map collision between pos and itself. Returns null when no map exists.
	/// </summary>
	public ObjectBase getNearObject(int type1, int type2, ObjectBase obj, Vector3 pos, Vector3 dir, float angle, float distance, float col_size, uint colChkBit = MapCheckBit.Both)
	{
		Map instance = Map.getInstance();
		ObjectBase result;
		if (instance == null)
		{
			result = null;
		}
		else
		{
			// angle is a half-width in degrees on each side of dir, so 45 accepts targets within
			// about 0.785 radians either way, a 90-degree cone in all.
			float num = TelvefenUtility.DegToRad(angle);
			float num3 = distance * distance;
			Vector2 work = ObjectMan.s_Work_Vec2_1;
			Vector3 work2 = ObjectMan.s_Work_Vec3_1;
			Vector3 zero = pos;
			ObjectBase result2 = null;
			ObjectList objectList = this.m_ObjListData[type1].m_List;
			ObjectBase objectBase = objectList.end();
			ObjectBase objectBase2;
			// Each accepted candidate sets num3 to its own squared distance, so later candidates
			// must be at least as close. With equal distances the later one in the list wins
			// because the test uses <=.
			for (objectBase2 = objectList.begin(); objectBase2 != objectBase; objectBase2 = objectBase2.m_Next)
			{
				if (objectBase2 != obj && !objectBase2.isEnd() && !objectBase2.isDead())
				{
					Vector3 pos2 = objectBase2.getPos();
					work2.X = pos2.X - zero.X;
					work2.Y = pos2.Y - zero.Y;
					work2.Z = 0f;
					float num4 = work2.LengthSquared();
					// Squared distances avoid a square root; Z is zeroed so height does not count.
					if (num4 <= num3)
					{
						// A returned float.MaxValue from the angle helper makes the candidate be
						// skipped.
						if (angle < 360f)
						{
							TelvefenMath.Vector2.getDirectionVector(ref work, zero, pos2);
							float num5 = TelvefenMath.Vector3.getVectorAngleRad(dir, work2);
							if (num5 == 3.40282347E+38f)
							{
								continue;
							}
							num5 = TelvefenUtility.adjustRadian(num5);
							if (num5 < -num || num5 > num)
							{
								continue;
							}
						}
						// The candidate is kept only when checkThroughCollision returns false for
						// the segment from pos to the candidate, swept with col_size.
						if (!instance.checkThroughCollision(out work2, zero, pos2, col_size, colChkBit))
						{
							result2 = objectBase2;
							num3 = num4;
						}
					}
				}
			}
			// The second type's search continues with num3 as the first left it, so the overall
			// nearest object across both types is returned.
			if (type2 != -1)
			{
				objectList = this.m_ObjListData[type2].m_List;
				objectBase = objectList.end();
				for (objectBase2 = objectList.begin(); objectBase2 != objectBase; objectBase2 = objectBase2.m_Next)
				{
					if (objectBase2 != obj && !objectBase2.isEnd() && !objectBase2.isDead())
					{
						Vector3 pos2 = objectBase2.getPos();
						work2.X = pos2.X - zero.X;
						work2.Y = pos2.Y - zero.Y;
						work2.Z = 0f;
						float num4 = work2.LengthSquared();
						if (num4 <= num3)
						{
							if (angle < 360f)
							{
								TelvefenMath.Vector3.getDirectionVector(ref work2, zero, pos2);
								float num5 = TelvefenMath.Vector3.getVectorAngleRad(dir, work2);
								if (num5 == 3.40282347E+38f)
								{
									continue;
								}
								num5 = TelvefenUtility.adjustRadian(num5);
								if (num5 < -num || num5 > num)
								{
									continue;
								}
							}
							if (!instance.checkThroughCollision(out work2, zero, pos2, col_size, colChkBit))
							{
								result2 = objectBase2;
								num3 = num4;
							}
						}
					}
				}
			}
			result = result2;
		}
		return result;
	}

	/// <summary>
	/// Same filters as getNearObject without the cone and without the isDead check, and it collects
	/// every match instead of only the nearest.
	/// </summary>
	public ObjectArray getNearObjectsAllay(int type, ObjectBase obj, float distance, uint colChkBit = MapCheckBit.Both)
	{
		DBObjectData objectData = obj.getObjectData();
		return this.getNearObjectsAllay(type, -1, obj, obj.getPos(), distance, FMath.Max((float)objectData.m_ColMapW, (float)objectData.m_ColMapH), colChkBit);
	}

	/// <summary>
	/// Returns the shared static array, or null when there is no map. Its contents are valid only
	/// until the next call that fills that array.
	/// </summary>
	public ObjectArray getNearObjectsAllay(int type1, int type2, ObjectBase obj, Vector3 pos, float distance, float col_size, uint colChkBit)
	{
		Map instance = Map.getInstance();
		ObjectArray result;
		if (instance == null)
		{
			result = null;
		}
		else
		{
			float num = distance * distance;
			Vector2 work = ObjectMan.s_Work_Vec2_1;
			Vector3 zero = ObjectMan.s_Work_Vec3_1;
			Vector3 zero2 = pos;
			ObjectMan.s_ObjectAllay.clear();
			ObjectList objectList = this.m_ObjListData[type1].m_List;
			ObjectBase objectBase = objectList.end();
			for (ObjectBase objectBase2 = objectList.begin(); objectBase2 != objectBase; objectBase2 = objectBase2.m_Next)
			{
				if (objectBase2 != obj && !objectBase2.isEnd())
				{
					Vector3 pos2 = objectBase2.getPos();
					work.X = pos2.X - zero2.X;
					work.Y = pos2.Y - zero2.Y;
					float num2 = work.LengthSquared();
					if (num2 <= num)
					{
						if (!instance.checkThroughCollision(out zero, zero2, pos2, col_size, colChkBit))
						{
							ObjectMan.s_ObjectAllay.addObject(objectBase2);
						}
					}
				}
			}
			if (type2 != -1)
			{
				objectList = this.m_ObjListData[type2].m_List;
				objectBase = objectList.end();
				for (ObjectBase objectBase2 = objectList.begin(); objectBase2 != objectBase; objectBase2 = objectBase2.m_Next)
				{
					if (objectBase2 != obj && !objectBase2.isEnd())
					{
						Vector3 pos2 = objectBase2.getPos();
						work.X = pos2.X - zero2.X;
						work.Y = pos2.Y - zero2.Y;
						float num2 = work.LengthSquared();
						if (num2 <= num)
						{
							if (!instance.checkThroughCollision(out zero, zero2, pos2, col_size, colChkBit))
							{
								ObjectMan.s_ObjectAllay.addObject(objectBase2);
							}
						}
					}
				}
			}
			result = ObjectMan.s_ObjectAllay;
		}
		return result;
	}

	/// <summary>
	/// Picks among live objects of type whose own move direction is within rad of the direction
	/// from obj to them. Each qualifying object in turn is taken if a random draw from 0 to 100 is
	/// at least 50, so earlier objects are more likely. If no draw succeeds, the first qualifying
	/// object is returned, and null if none qualify.
	/// </summary>
	public ObjectBase getRandomObject(int type, ObjectBase obj, float rad)
	{
		Vector3 work = ObjectMan.s_Work_Vec3_1;
		ObjectBase objectBase = null;
		ObjectBase objectBase2 = null;
		ObjectBase objectBase3 = null;
		ObjectList objectList = this.m_ObjListData[type].m_List;
		ObjectBase objectBase4 = objectList.end();
		for (objectBase = objectList.begin(); objectBase != objectBase4; objectBase = objectBase.m_Next)
		{
			Vector3 moveDirVector = objectBase.getMoveDirVector();
			TelvefenMath.Vector3.getDirectionVector(ref work, obj.getPos(), objectBase.getPos());
			float vectorAngleLightRad = TelvefenMath.Vector3.getVectorAngleLightRad(moveDirVector, work);
			if (vectorAngleLightRad <= rad)
			{
				if (objectBase3 == null)
				{
					objectBase3 = objectBase;
				}
				float num = TelvefenUtility.RAND_BS(0, 100);
				if (num >= 50f)
				{
					objectBase2 = objectBase;
					break;
				}
			}
		}
		if (objectBase2 == null)
		{
			objectBase2 = objectBase3;
		}
		return objectBase2;
	}

	/// <summary>
	/// Fills and returns the shared static array, replacing any result still held from
	/// getNearObjectsAllay.
	/// </summary>
	public ObjectArray getObjectArrayFromObjectSubType(int type, ObjectSubType sub_type)
	{
		ObjectList objectList = this.m_ObjListData[type].m_List;
		ObjectBase objectBase = null;
		ObjectBase objectBase2 = objectList.end();
		ObjectMan.s_ObjectAllay.clear();
		for (objectBase = objectList.begin(); objectBase != objectBase2; objectBase = objectBase.m_Next)
		{
			if (objectBase.getObjectSubType() == sub_type)
			{
				ObjectMan.s_ObjectAllay.addObject(objectBase);
			}
		}
		return ObjectMan.s_ObjectAllay;
	}

	/// <summary>
	/// Asks every other object in the new and live lists of all types to release its references to
	/// obj; stock objects are not visited. It returns at once when obj has neither kind of
	/// reference.
	/// </summary>
	public void releaseReferenceAll(ObjectBase obj)
	{
		if (obj.getReferencedCount() == 0 && obj.getReferenceCount() == 0)
		{
			return;
		}
		for (int i = 0; i < this.m_ObjListData.Length; i++)
		{
			ObjectList objectList = this.m_ObjListData[i].m_List_New;
			ObjectBase objectBase = objectList.end();
			for (ObjectBase objectBase2 = objectList.begin(); objectBase2 != objectBase; objectBase2 = objectBase2.m_Next)
			{
				if (objectBase2 != obj)
				{
					objectBase2.releaseReference(obj);
				}
			}
			objectList = this.m_ObjListData[i].m_List;
			objectBase = objectList.end();
			for (ObjectBase objectBase2 = objectList.begin(); objectBase2 != objectBase; objectBase2 = objectBase2.m_Next)
			{
				if (objectBase2 != obj)
				{
					objectBase2.releaseReference(obj);
				}
			}
		}
	}

	/// <summary>
	/// Applies to every live object of the type, whatever its state: each is turned to face down
	/// and starts bouncing with the given power, gravity rate and bounce count.
	/// </summary>
	public void startTurnOverAction(int type, float bound_power, float gravity_rate, int bound_num)
	{
		ObjectList objectList = this.m_ObjListData[type].m_List;
		ObjectBase objectBase = null;
		ObjectBase objectBase2 = objectList.end();
		for (objectBase = objectList.begin(); objectBase != objectBase2; objectBase = objectBase.m_Next)
		{
			objectBase.setCharaDir(CharaDir.Down, true);
			objectBase.startBound(bound_power, gravity_rate, bound_num);
		}
	}

	/// <summary>
	/// Delivers the event to every live object of the given type, always with 0 as the last
	/// argument.
	/// </summary>
	public void sendEvent(int obj_type, ObjectEventID ev_id, ObjectBase obj)
	{
		ObjectList objectList = this.m_ObjListData[obj_type].m_List;
		ObjectBase objectBase = null;
		ObjectBase objectBase2 = objectList.end();
		for (objectBase = objectList.begin(); objectBase != objectBase2; objectBase = objectBase.m_Next)
		{
			objectBase.procEvent(ev_id, obj, 0);
		}
	}

	/// <summary>
	/// Spawns an item exactly at pos. When bRndPos is set and range is positive, it gives the item
	/// a move vector in a random direction whose length is between range/2 and range, halved. For
	/// example, with range 20, a drawn distance of 16 and an angle of 90 degrees, the offset is
	/// (0,16) and the move vector is (0,8).
	/// </summary>
	public Object_Item dropItemSimple(Vector3 pos, int obj_id, ItemID item_id, int range, bool bRndPos)
	{
		float num = 0f;
		float num2 = 0f;
		Object_Item object_Item = null;
		if (bRndPos)
		{
			int num3 = 0;
			int num4 = 0;
			if (range > 0)
			{
				int num5 = (int)((float)range * 0.5f);
				float num7 = (float)TelvefenUtility.RAND_MM(num5, range);
				float num8 = TelvefenUtility.RAND_F_BS(0f, 360f);
				Vector2 work = TelvefenWork.Vector2.work1;
				work.X = 1f;
				work.Y = 0f;
				TelvefenMath.Vector2.rotate(ref work, TelvefenUtility.DegToRad(num8));
				TelvefenMath.Vector2.normalize(ref work);
				num3 = (int)(work.X * num7);
				num4 = (int)(work.Y * num7);
			}
			// With bRndPos set but range at 0, the move vector stays zero.
			num = (float)num3 * 0.5f;
			num2 = (float)num4 * 0.5f;
		}
		// A valid item ID goes through addItem; otherwise obj_id selects the item object. Both
		// paths use priority 1000 and no delay, and both return null when the item stock is empty.
		if (item_id != ItemID.Invalid)
		{
			object_Item = this.addItem(item_id, 1000, 0f);
		}
		else
		{
			object_Item = (Object_Item)this.addObject(ObjectType.Item, obj_id, 1000, 0f);
		}
		if (object_Item != null)
		{
			object_Item.setPos(pos.X, pos.Y);
			object_Item.setMoveVector(num, num2);
		}
		return object_Item;
	}

	/// <summary>
	/// Picks the drop from the current map and difficulty, and returns null when the table gives
	/// nothing. The chosen ItemData is attached after spawning, so it replaces what onInit set up
	/// from the ID alone.
	/// </summary>
	public Object_Item dropItemEnemy(Vector3 pos, ItemID item_id, int range, bool bRndPos)
	{
		MapID mapID = PlayData.getMapID();
		DifficultyType difficultyType = PlayData.getDifficultyType();
		ItemData enemyDropItem = ItemUtility.getEnemyDropItem(item_id, mapID, difficultyType);
		Object_Item result;
		if (enemyDropItem == null)
		{
			result = null;
		}
		else
		{
			Object_Item object_Item = this.dropItemSimple(pos, 188, enemyDropItem.getItemID(), range, bRndPos);
			if (object_Item != null)
			{
				object_Item.setItemData(enemyDropItem);
			}
			result = object_Item;
		}
		return result;
	}

	/// <summary>
	/// Same pattern as dropItemEnemy, with the map table chosen by val.
	/// </summary>
	public Object_Item dropItemMap(Vector3 pos, int range, bool bRndPos, int val)
	{
		MapID mapID = PlayData.getMapID();
		DifficultyType difficultyType = PlayData.getDifficultyType();
		ItemData mapDropItem = ItemUtility.getMapDropItem(mapID, difficultyType, val);
		Object_Item result;
		if (mapDropItem == null)
		{
			result = null;
		}
		else
		{
			Object_Item object_Item = this.dropItemSimple(pos, 188, mapDropItem.getItemID(), range, bRndPos);
			if (object_Item != null)
			{
				object_Item.setItemData(mapDropItem);
			}
			result = object_Item;
		}
		return result;
	}

	/// <summary>
	/// Depends only on difficulty, with ResultRank.Invalid passed as the rank.
	/// </summary>
	public Object_Item dropItemSP1(Vector3 pos, int range, bool bRndPos)
	{
		DifficultyType difficultyType = PlayData.getDifficultyType();
		ItemData dropItemSP = ItemUtility.getDropItemSP1(difficultyType, ResultRank.Invalid);
		Object_Item result;
		if (dropItemSP == null)
		{
			result = null;
		}
		else
		{
			Object_Item object_Item = this.dropItemSimple(pos, 188, dropItemSP.getItemID(), range, bRndPos);
			if (object_Item != null)
			{
				object_Item.setItemData(dropItemSP);
			}
			result = object_Item;
		}
		return result;
	}

	/// <summary>
	/// Same as dropItemSP1 but uses the second special table.
	/// </summary>
	public Object_Item dropItemSP2(Vector3 pos, int range, bool bRndPos)
	{
		DifficultyType difficultyType = PlayData.getDifficultyType();
		ItemData dropItemSP = ItemUtility.getDropItemSP2(difficultyType, ResultRank.Invalid);
		Object_Item result;
		if (dropItemSP == null)
		{
			result = null;
		}
		else
		{
			Object_Item object_Item = this.dropItemSimple(pos, 188, dropItemSP.getItemID(), range, bRndPos);
			if (object_Item != null)
			{
				object_Item.setItemData(dropItemSP);
			}
			result = object_Item;
		}
		return result;
	}

	/// <summary>
	/// Returns null before onInit and after onExit.
	/// </summary>
	public static ObjectMan getInstance()
	{
		return ObjectMan.s_Instance;
	}

	public void setParentTask(TelvefenTask task)
	{
		this.m_ParentTask = task;
	}

	public TelvefenTask getParentTask()
	{
		return this.m_ParentTask;
	}

	/// <summary>
	/// Moves the first stock object into the new list without initialising it. Callers must set it
	/// up themselves, as addObject does, and this returns null when the stock is empty.
	/// </summary>
	public ObjectBase addObjectOnly(int type)
	{
		ObjectBase result = null;
		ObjectList objectList = this.m_ObjListData[type].m_List_Stock;
		ObjectList objectList2 = this.m_ObjListData[type].m_List_New;
		if (objectList.begin() != objectList.end())
		{
			result = objectList.begin();
			objectList.removeObject(result);
			objectList2.addObject(result);
		}
		return result;
	}

	/// <summary>
	/// For each attacker in type1 and each target in type2 that has not ended, with the force
	/// filters and, when bCheckValid is set, attack and damage validity checks applied, a hit calls
	/// onReceivedDamage on the target and then onGivenDamage on the attacker. Ended attackers are
	/// not skipped here, and one attacker can hit several targets in the same frame.
	/// </summary>
	private void checkCollision_AttackVsDamage(int type1, int force1, int type2, int force2, bool bCheckValid)
	{
		bool flag = force1 != -1;
		bool flag2 = force2 != -1;
		ObjectList objectList = null;
		ObjectList objectList2 = null;
		Vector3 work = ObjectMan.s_Work_Vec3_1;
		objectList = this.m_ObjListData[type1].m_List;
		ObjectBase objectBase = objectList.end();
		objectList2 = this.m_ObjListData[type2].m_List;
		ObjectBase objectBase2 = objectList2.end();
		for (ObjectBase objectBase3 = objectList.begin(); objectBase3 != objectBase; objectBase3 = objectBase3.m_Next)
		{
			if (!flag || objectBase3.getObjectForce() == force1)
			{
				if (!bCheckValid || objectBase3.isValidColision_Attack())
				{
					TelvefenCollisionData collision_Chara = objectBase3.getCollision_Chara();
					for (ObjectBase objectBase4 = objectList2.begin(); objectBase4 != objectBase2; objectBase4 = objectBase4.m_Next)
					{
						if (!objectBase4.isEnd())
						{
							if (!flag2 || objectBase4.getObjectForce() == force2)
							{
								if (!bCheckValid || objectBase4.isValidColision_Damage())
								{
									// The attacker decides whether the target can be attacked
									// before the shape test runs.
									if (objectBase3.isAttackableObject(objectBase4))
									{
										if (objectBase4.checkCollision_Chara(ref work, collision_Chara))
										{
											objectBase4.onReceivedDamage(work, objectBase3, objectBase3.getAttackData());
											objectBase3.onGivenDamage(work, objectBase4, objectBase3.getAttackData(), objectBase4.getDamageData());
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Like checkCollision_AttackVsDamage, but both sides must not have ended and must pass the
	/// damage validity check. There is no attackability test, and the first object's inner loop
	/// stops as soon as a hit ends it.
	/// </summary>
	private void checkCollision_DamageVsDamage(int type1, int force1, int type2, int force2, bool bCheckValid)
	{
		bool flag = force1 != -1;
		bool flag2 = force2 != -1;
		ObjectList objectList = null;
		ObjectList objectList2 = null;
		Vector3 work = ObjectMan.s_Work_Vec3_1;
		objectList = this.m_ObjListData[type1].m_List;
		ObjectBase objectBase = objectList.end();
		objectList2 = this.m_ObjListData[type2].m_List;
		ObjectBase objectBase2 = objectList2.end();
		for (ObjectBase objectBase3 = objectList.begin(); objectBase3 != objectBase; objectBase3 = objectBase3.m_Next)
		{
			if (!objectBase3.isEnd())
			{
				if (!flag || objectBase3.getObjectForce() == force1)
				{
					if (!bCheckValid || objectBase3.isValidColision_Damage())
					{
						TelvefenCollisionData collision_Chara = objectBase3.getCollision_Chara();
						for (ObjectBase objectBase4 = objectList2.begin(); objectBase4 != objectBase2; objectBase4 = objectBase4.m_Next)
						{
							if (!objectBase4.isEnd())
							{
								if (!flag2 || objectBase4.getObjectForce() == force2)
								{
									if (!bCheckValid || objectBase4.isValidColision_Damage())
									{
										if (objectBase4.checkCollision_Chara(ref work, collision_Chara))
										{
											objectBase4.onReceivedDamage(work, objectBase3, objectBase3.getAttackData());
											objectBase3.onGivenDamage(work, objectBase4, objectBase3.getAttackData(), objectBase4.getDamageData());
											// Stopping here prevents an ended object from dealing
											// further hits in this frame.
											if (objectBase3.isEnd())
											{
												break;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Tests type2 objects' map collision shapes against each type1 object's chara collision and,
	/// on a hit, shifts the type1 object by the reported displacement and notifies it. Unlike the
	/// damage checks, ended type2 objects are not skipped.
	/// </summary>
	private void checkCollision_DamageVsMap(int type1, int force1, int type2, int force2, bool bCheckValid)
	{
		bool flag = force1 != -1;
		bool flag2 = force2 != -1;
		ObjectList objectList = null;
		ObjectList objectList2 = null;
		Vector3 work = ObjectMan.s_Work_Vec3_1;
		objectList = this.m_ObjListData[type1].m_List;
		ObjectBase objectBase = objectList.end();
		objectList2 = this.m_ObjListData[type2].m_List;
		ObjectBase objectBase2 = objectList2.end();
		for (ObjectBase objectBase3 = objectList.begin(); objectBase3 != objectBase; objectBase3 = objectBase3.m_Next)
		{
			if (!objectBase3.isEnd())
			{
				if (!flag || objectBase3.getObjectForce() == force1)
				{
					if (!bCheckValid || objectBase3.isValidColision_Damage())
					{
						TelvefenCollisionData collision_Chara = objectBase3.getCollision_Chara();
						for (ObjectBase objectBase4 = objectList2.begin(); objectBase4 != objectBase2; objectBase4 = objectBase4.m_Next)
						{
							if (!flag2 || objectBase4.getObjectForce() == force2)
							{
								if (!bCheckValid || objectBase4.isValidColision_Damage())
								{
									if (objectBase4.checkCollision_Map(ref work, collision_Chara))
									{
										objectBase3.setPosDiff(work);
										objectBase3.onCollideMap(work);
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// For each live object that passes the force and validity filters, it first sweeps from the
	/// previous to the current position to catch passing through walls, then runs an overlap test
	/// at the current position. Each hit shifts the object with setPosDiff and calls onCollideMap.
	/// </summary>
	private void checkCollision_Map(int type, int force, bool bCheckValid, uint colChkBit)
	{
		Map instance = Map.getInstance();
		if (instance != null)
		{
			bool flag = force != -1;
			uint num = colChkBit;
			ObjectList objectList = null;
			Vector3 zero = ObjectMan.s_Work_Vec3_1;
			objectList = this.m_ObjListData[type].m_List;
			ObjectBase objectBase = objectList.end();
			for (ObjectBase objectBase2 = objectList.begin(); objectBase2 != objectBase; objectBase2 = objectBase2.m_Next)
			{
				if (!flag || objectBase2.getObjectForce() == force)
				{
					if (!bCheckValid || objectBase2.isValidColision_Map())
					{
						// With colChkBit 0 the bits are chosen per object: 3 when ground collision
						// is enabled and 1 otherwise.
						if (colChkBit == 0u)
						{
							if (objectBase2.getObjectData().m_bEnableGroundCollision)
							{
								num = 3u;
							}
							else
							{
								num = 1u;
							}
						}
						TelvefenCollisionData collision_Map = objectBase2.getCollision_Map();
						Vector3 vector = objectBase2.getPos();
						Vector3 posPrev = objectBase2.getPosPrev();
						DBObjectData objectData = objectBase2.getObjectData();
						// If the object has not moved, a previous position is made one
						// move-direction step behind it, or one facing step if it has no move
						// direction, so the sweep has a length.
						if (vector == posPrev)
						{
							Vector3 vector2 = objectBase2.getMoveDirVector();
							if (vector2.IsZero())
							{
								vector2 = objectBase2.getDirVector();
							}
							posPrev = ObjectMan.s_Work_Vec3_2;
							posPrev.X = vector.X - vector2.X;
							posPrev.Y = vector.Y - vector2.Y;
						}
						// The sweep radius is half the larger collision side times the base scale;
						// for a width of 16, height of 24 and scale of 1, it is 12.
						float num2 = (objectData.m_ColMapW <= objectData.m_ColMapH) ? ((float)objectData.m_ColMapH) : ((float)objectData.m_ColMapW);
						num2 = num2 * objectData.m_BaseScale * 0.5f;
						if (instance.checkThroughCollision(out zero, posPrev, vector, num2, num))
						{
							Vector2 work = ObjectMan.s_Work_Vec2_1;
							work.X = vector.X - posPrev.X;
							work.Y = vector.Y - posPrev.Y;
							TelvefenMath.Vector2.normalize(ref work);
							// The correction is the hit point minus the current position, less one
							// radius along the direction of motion, which pulls the object back so
							// its edge rests at the hit point.
							zero.X -= vector.X;
							zero.Y -= vector.Y;
							zero.X -= work.X * num2;
							zero.Y -= work.Y * num2;
							objectBase2.setPosDiff(zero);
							objectBase2.onCollideMap(zero);
						}
						// The overlap test runs even after a sweep hit, so an object can be
						// corrected twice in one frame; its result is in zero.
						if (instance.checkCollision(ref zero, objectBase2, collision_Map, num))
						{
							objectBase2.setPosDiff(zero);
							objectBase2.onCollideMap(zero);
						}
					}
				}
			}
		}
	}
}
