/*
 * Shared game constants plus two small data holders. PlayerActionData links an action to its
 * controller button and a cached skill record. DBSkillData decodes one fixed-size skill record
 * from a byte buffer and later fills its texts from the database by string position. The constant
 * classes group item limits, combat and player tuning values, object type and force codes, and a
 * four-bit direction mask.
 */
using Sce.PlayStation.Core;

public class ItemDef
{
	public const int ITEM_LIST_NUM			= (100);
	public const int EXPEND_ITEM_KIND_NUM	= (6);
	public const int EXPEND_ITEM_HAVE_NUM	= (9);

	public const int ITEM_LEVEL_MIN			= (0);
	public const int ITEM_LEVEL_MAX			= (5);

	public const int ADD_ITEM_RANK_MIN_GLOBE	= (0);
	public const int ADD_ITEM_RANK_MAX_GLOBE	= (2);
	public const int ADD_ITEM_RANK_MIN_STONE	= (0);
	public const int ADD_ITEM_RANK_MAX_STONE	= (3);

	public const int BRACELET_STONE_SLOT_NUM = (4);

	/// <summary>
	/// Components are on a 0–255 scale with alpha last.
	/// </summary>
	public static Vector4	COLOR_NORMAL		= new Vector4(255,  255, 255, 255);
	public static Vector4	COLOR_VALUE_DOWN	= new Vector4(255,  128, 128, 255);
	public static Vector4	COLOR_VALUE_UP		= new Vector4(160, 212, 255, 255);
	public static Vector4	COLOR_INVALID		= new Vector4(128,  128, 128, 255);

	public const float		SELL_PRICE_RATE		= 0.1f;

	public const int		MAP_ITEM_DROP_RATE_VALUE = 8;

	public const int		MANA_POINT_S			= 100;
	public const int		MANA_POINT_M			= 300;
	public const int		MANA_POINT_L			= 800;
	   
	public const int		MANA_MP_RECOVERY_S		= 20;
	public const int		MANA_MP_RECOVERY_M		= 100;
	public const int		MANA_MP_RECOVERY_L		= 300;
}

public class ObjectDef
{
	public const int	SERIAL_NO_MAX				= (9999);

	public const float	GRAVITY_POWER				= (0.8f);

	public const float 	ATTACK_CONVATE_RATE			= (0.5f);
	public const float 	ATTACK_CONVATE_VALUE_SKILL	= (50);
	public const float	DAMAGE_RANDOM_RATE_BASE		= (0.1f);
	public const float  DAMAGE_BASE_RATE			= (0.5f);

	public const int		INVALID_WEIGHT                = (0);
	public const float		BLOW_MOVE_VECTOR_DOWN_RATE    = (0.7f);

	public const int		PLAYER_HP_MIN				= (200);
	public const int		PLAYER_HP_MAX				= (999);
	public const int		PLAYER_HP_DEFAULT			= (200);
	public const int		PLAYER_MP_MIN				= (200);
	public const int		PLAYER_MP_MAX				= (999);
	public const int		PLAYER_MP_DEFAULT			= (200);
	public const int		PLAYER_MP_ADD_INTERVAL		= (50);
	public const float		PLAYER_RECOVERY_WAIT_TIME_DEFAULT= (1.0f);
	public const float		PLAYER_DASH_SPEED_RATE_BASE	= (1.40f);
	public const float      PLAYER_DYING_RATE_YELLOW    = (0.25f);
	public const float      PLAYER_DYING_RATE_RED       = (0.10f);

	public const float      ENEMY_DASH_SPEED_RATE_BASE  = (1.50f);
}

/// <summary>
/// Codes 0..7 are the object kinds, Num is their count (8), and Invalid is -1, outside that range.
/// </summary>
public class ObjectType
{
	public const int	Invalid			= (-1);
	public const int	Player			= (0);
	public const int	Npc				= (1);
	public const int	Enemy			= (2);
	public const int	Generator		= (3);
	public const int	MapObject		= (4);
	public const int	Bullet			= (5);
	public const int	Item			= (6);
	public const int	Effect			= (7);
	public const int	Num				= (8);
}

/// <summary>
/// Same pattern: valid forces are 0..2, NUM is 3 and INVALID is -1.
/// </summary>
public class ObjectForce
{
	public const int	INVALID		= (-1);
	public const int	NONE		= ( 0);
	public const int	PLAYER		= ( 1);
	public const int	ENEMY		= ( 2);
	public const int	NUM			= ( 3);
}

/// <summary>
/// One bit per direction so several can be combined; All is 1|2|4|8 = 15.
/// </summary>
public class CharaDirMask
{
	public const int	Invalid	= (-1);
	public const int	None	= (  0);
	public const int	Down	= (1<<0);
	public const int	Left	= (1<<1);
	public const int	Right	= (1<<2);
	public const int	Up		= (1<<3);
	public const int	All		= (Down|Left|Right|Up);
}

/// <summary>
/// Holds a player action's skill and the button it maps to; clear returns every field to Invalid or
/// null.
/// </summary>
public class PlayerActionData
{
	private SkillID			m_SkillID = SkillID.Invalid;
	private ActionType		m_ActionType = ActionType.Invalid;
	private BtnID			m_BtnID = BtnID.Invalid;
	private DBSkillData		m_SkillData = null;

	public PlayerActionData()
	{
	}

	public void clear()
	{
		m_SkillID		= SkillID.Invalid;
		m_ActionType	= ActionType.Invalid;
		m_BtnID			= BtnID.Invalid;
		m_SkillData		= null;
	}

	/// <summary>
	/// Looks the record up once here so getSkillData returns the cached reference; it stays in step
	/// with the ID only when the ID is set through this method.
	/// </summary>
	public void setSkillID(SkillID skill_id)
	{
		m_SkillID = skill_id;
		m_SkillData = DBParam.getSkillData(skill_id);
	}

	public SkillID getSkillID()
	{
		return m_SkillID;
	}

	public DBSkillData getSkillData()
	{
		return m_SkillData;
	}

	/// <summary>
	/// Square, Cross, Triangle and Circle map to the button of the same name and Invalid to
	/// BtnID.Invalid; any other action type leaves m_BtnID at its previous value.
	/// </summary>
	public void setActionType(ActionType act_type)
	{
		m_ActionType = act_type;

		switch(m_ActionType)
		{
		case ActionType.Invalid:
			m_BtnID = BtnID.Invalid;
			break;
		case ActionType.Square:
			m_BtnID = BtnID.Square;
			break;
		case ActionType.Cross:
			m_BtnID = BtnID.Cross;
			break;
		case ActionType.Triangle:
			m_BtnID = BtnID.Triangle;
			break;
		case ActionType.Circle:
			m_BtnID = BtnID.Circle;
			break;
		default:
			break;
		}
	}

	public ActionType getActionType()
	{
		return m_ActionType;
	}

	public BtnID getBtnID()
	{
		return m_BtnID;
	}
}

/// <summary>
/// Skill record read from binary database data; its texts stay null until setSkillText runs.
/// </summary>
public class DBSkillData
{
	public string		m_Name			= null;
	public string		m_Info1			= null;
	public string		m_Info2			= null;

	public ItemID		m_ItemID		= ItemID.Invalid;
	public short		m_ObjectID		= -1;
	public short		m_SpriteDataID	= -1;
	public byte			m_Level			= 1;
	public byte			m_UseMP			= 0;
	public InputType    m_InputType;
	public byte			m_RandomPosX	= 0;
	public byte			m_RandomPosY	= 0;
	public byte			m_RandomAngle	= 0;
	public float		m_Interval		= 0;

	/// <summary>
	/// Allocated per instance so each record owns its four signed parameters.
	/// </summary>
	public sbyte[]		m_Param			= new sbyte[4];

	/// <summary>
	/// Reads a 20-byte record: three signed 16-bit values, six unsigned bytes, a 32-bit float and
	/// four signed bytes. offset is a by-value copy, so the caller must advance its own position by
	/// 20 per record.
	/// </summary>
	public DBSkillData(TelvefenDatabase db, byte[] bytes, int offset)
	{
		int item_id = TelvefenUtility.BytesToS16(bytes, offset);							offset += 2;
		m_ObjectID      = TelvefenUtility.BytesToS16(bytes, offset);					offset += 2;
		m_SpriteDataID  = TelvefenUtility.BytesToS16(bytes, offset);					offset += 2;
		m_Level	        = TelvefenUtility.BytesToU8(bytes, offset);						offset += 1;
		m_UseMP			= TelvefenUtility.BytesToU8(bytes, offset);						offset += 1;
		int input_type	= TelvefenUtility.BytesToU8(bytes, offset);						offset += 1;
		m_RandomPosX	= TelvefenUtility.BytesToU8(bytes, offset);						offset += 1;
		m_RandomPosY	= TelvefenUtility.BytesToU8(bytes, offset);						offset += 1;
		m_RandomAngle	= TelvefenUtility.BytesToU8(bytes, offset);						offset += 1;
		m_Interval		= TelvefenUtility.BytesToF32(bytes, offset);					offset += 4;
		m_Param[0]		= TelvefenUtility.BytesToS8(bytes, offset);						offset += 1;
		m_Param[1]		= TelvefenUtility.BytesToS8(bytes, offset);						offset += 1;
		m_Param[2]		= TelvefenUtility.BytesToS8(bytes, offset);						offset += 1;
		m_Param[3]		= TelvefenUtility.BytesToS8(bytes, offset);						offset += 1;

		// Integer codes are cast to their enums only at the end, and a value outside the enum is
		// stored as-is without error.
		m_ItemID		= (ItemID)item_id;
		m_InputType		= (InputType)input_type;
	}

	/// <summary>
	/// Reads an 8-byte text record: three 16-bit string positions for the name and two info lines,
	/// followed by two skipped bytes.
	/// </summary>
	public void setSkillText(TelvefenDatabase db, byte[] bytes, int offset)
	{
		int str_pos_name		= TelvefenUtility.BytesToS16(bytes, offset);					offset += 2;
		int str_pos_info1		= TelvefenUtility.BytesToS16(bytes, offset);					offset += 2;
		int str_pos_info2		= TelvefenUtility.BytesToS16(bytes, offset);					offset += 2;
		offset += 2;

		// ref lets getString replace the field's string reference directly.
		db.getString(ref m_Name,  str_pos_name);
		db.getString(ref m_Info1, str_pos_info1);
		db.getString(ref m_Info2, str_pos_info2);
	}
}
