/*
 * A damageable map object whose object ID picks its animation and what it drops. It stays still,
 * joins the ENEMY force and loses HP when hit. At zero HP it may drop items, deletes the map
 * collision entry registered through setMapCollisionIndex, and ends as defeated. Its damage
 * numbers are never shown.
 */
using Sce.PlayStation.Core;

public class Object_MapObject : ObjectBase
{
	private int	m_MapColIdx = -1;

	public Object_MapObject()
	: base(ObjectType.MapObject)
	{
	}

	public override void onInit()
	{
		base.onInit();

		m_MoveDir.X = 0;
		m_MoveDir.Y = 0;

		// Stays -1 until setMapCollisionIndex supplies the index that deleteCollision receives on
		// death.
		m_MapColIdx = -1;

		setObjectForce(ObjectForce.ENEMY);
	}

	public override void onExit()
	{
		// Skips base cleanup when onInit never completed.
		if(m_bInit == false) {
			return;
		}

		base.onExit();
	}

	public override void onStart()
	{
		base.onStart();
	}

	public override void onUpdatePre()
	{
		if(isEnd()) {
			return;
		}
		base.onUpdatePre();
	}

	public override void onUpdatePost()
	{
		if(isEnd()) {
			return;
		}
		base.onUpdatePost();
	}

	public override void onRender()
	{
		base.onRender();
	}

	public override void onReceivedDamage(Vector3 col_pos, ObjectBase obj, AttackData atk_data)
	{
		// Shared static instance, so it is cleared first to drop the previous hit's fields.
		DamageData      damage = ObjectBase.s_DamageData;
		BaseStatusData  status = getBaseStatusData();

		damage.clear();
		damage.m_ElementType = atk_data.m_ElementType;
		damage.m_Damage      = calcDamage(atk_data);

		status.m_Hp -= damage.m_Damage;
		// HP is clamped at 0, so 10 HP hit for 25 ends at 0 and counts as dead.
		if(status.m_Hp <= 0.0f) {
			status.m_Hp = 0.0f;
		}
		damage.m_bDead = (status.m_Hp <= 0.0f);

		if(damage.m_bDead) {
			ObjectMan	obj_man = ObjectMan.getInstance();

			// Blue, Red and Green small crystals and Tree01–02 drop one simple item, and Tree03–05
			// and Tree06 drop map items that differ only in the last argument. Any other ID,
			// MapObj35 included, drops nothing.
			switch(m_ObjectID) {
			case DBObjectID.Crystal_Small_Blue:
			case DBObjectID.Crystal_Small_Red:
			case DBObjectID.Crystal_Small_Green:
			case DBObjectID.Tree01:
			case DBObjectID.Tree02: {
				obj_man.dropItemSimple(m_Pos, SpriteAnimID.Layout_DropItem_ItemCharm_Orange, ItemID.Invalid, 0, false);
			}	break;
			case DBObjectID.Tree03:
			case DBObjectID.Tree04:
			case DBObjectID.Tree05: {
				obj_man.dropItemMap(m_Pos, 0, false, 0);
			}	break;
			case DBObjectID.Tree06: {
				obj_man.dropItemMap(m_Pos, 0, false, 1);
			}	break;
			case DBObjectID.MapObj35: {
			}	break;
			}

			Map.getInstance().deleteCollision(m_MapColIdx);

			end(EndType.Defeat);
		}

		// Set after the death check so it applies to every hit, fatal or not.
		damage.m_bNoDispDamage = true;

		setDamageObject(col_pos, obj, damage);
	}

	public override void onCollideMap(Vector3 col_vec)
	{
		isEnd();
	}

	protected override void setAnimSet()
	{
		// An ID not listed keeps -1, which is then written as the animation.
		int	anim_id = -1;

		switch(m_ObjectID) {
		case DBObjectID.Crystal_Small_Blue:		anim_id = DBAnimID.Crystal_Small_Blue;		break;
		case DBObjectID.Crystal_Small_Red:		anim_id = DBAnimID.Crystal_Small_Red;		break;
		case DBObjectID.Crystal_Small_Green:	anim_id = DBAnimID.Crystal_Small_Green;		break;
		case DBObjectID.Crystal_Small_Purple:	anim_id = DBAnimID.Crystal_Small_Purple;	break;
		case DBObjectID.Crystal_Small_Yellow:	anim_id = DBAnimID.Crystal_Small_Yellow;	break;
		case DBObjectID.Tree01:					anim_id = DBAnimID.Tree01;					break;
		case DBObjectID.Tree02:					anim_id = DBAnimID.Tree02;					break;
		case DBObjectID.Tree03:					anim_id = DBAnimID.Tree03;					break;
		case DBObjectID.Tree04:					anim_id = DBAnimID.Tree04;					break;
		case DBObjectID.Tree05:					anim_id = DBAnimID.Tree05;					break;
		case DBObjectID.Tree06:					anim_id = DBAnimID.Tree06;					break;
		case DBObjectID.MapObj35:				anim_id = DBAnimID.MapObj35;				break;
		}

		// All four entries of set 0 get the same animation, so the object looks the same whichever
		// of the four is used.
		AnimSet.Data	anim_set = m_AnimSet.m_Data[0];
		anim_set.m_AnimID[0] = (short)anim_id;
		anim_set.m_AnimID[1] = (short)anim_id;
		anim_set.m_AnimID[2] = (short)anim_id;
		anim_set.m_AnimID[3] = (short)anim_id;
	}

	public void setMapCollisionIndex(int idx)
	{
		m_MapColIdx = idx;
	}
}
