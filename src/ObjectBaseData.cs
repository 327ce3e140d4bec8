/*
 * Data passed along a hit. AttackData describes what an attacker deals, including per-status
 * infliction chances and knockback, and DamageData records what the receiver took and which
 * statuses landed. BaseStatusData carries the HP, MP and attack values shared by objects. The
 * per-status arrays in both hit classes hold six entries indexed by (int)AbnormalStatusType.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

public class AttackData
{
	public float		m_Attack		= 0.0f;
	public bool			m_bNoDamage		= false;
	public float		m_AttackPoison	= 0.0f;
	public float		m_AttackMp		= 0.0f;
	public ElementType	m_ElementType	= ElementType.None;

	private AbnormalStatusData[] m_AbnormalStatusData = null;

	private Vector2 m_BlowDir	= new Vector2();
	private float	m_BlowPower	= 0.0f;
	private float	m_BlowPowerZ = 0.0f;
	private float	m_BlowAngleRange = 0.0f;
	private bool	m_bBlow = false;
	private bool	m_bSetBlowDir = false;
	
	private float m_DamageRandomRate = ObjectDef.DAMAGE_RANDOM_RATE_BASE;

	public AttackData()
	{
		m_AbnormalStatusData = new AbnormalStatusData[6];
		for(int i = 0; i < m_AbnormalStatusData.Length; i++) {
			m_AbnormalStatusData[i] = new AbnormalStatusData();
			m_AbnormalStatusData[i].m_Rate   = 0.0f;
			m_AbnormalStatusData[i].m_Time   = 0.0f;
		}

		clear();
	}

	/// <summary>
	/// Returns to a neutral attack: no damage or statuses, knockback off with direction (1,0) and
	/// an unlimited angle range.
	/// </summary>
	public void clear()
	{
		m_Attack       = 0.0f;
		m_bNoDamage    = false;
		m_AttackPoison = 0.0f;
		m_AttackMp     = 0.0f;
		m_ElementType  = ElementType.None;

		for(int i = 0; i < m_AbnormalStatusData.Length; i++) {
			// m_Param is left as it was, but checkAdditionAbnormalStatus still fails because the
			// rate is 0.
			m_AbnormalStatusData[i].m_Rate  = 0.0f;
			m_AbnormalStatusData[i].m_Time  = 0.0f;
		}

		m_BlowDir.X       = 1;
		m_BlowDir.Y       = 0;
		m_BlowPower       = 0.0f;
		m_BlowPowerZ      = 0.0f;
		m_BlowAngleRange  = float.MaxValue;
		m_bBlow           = false;
		m_bSetBlowDir     = false;

		m_DamageRandomRate = ObjectDef.DAMAGE_RANDOM_RATE_BASE;
	}

	public void setAbnormalStatusData(AbnormalStatusType type, float rate, float time, float param)
	{
		AbnormalStatusData data = m_AbnormalStatusData[(int)type];

		data.m_Rate  = rate;
		data.m_Time  = time;
		data.m_Param = param;
	}

	/// <summary>
	/// Rolls only when both the rate and the time are positive; with rate 0.3 it succeeds when
	/// getRandRate returns a value below 0.3.
	/// </summary>
	public bool checkAdditionAbnormalStatus(AbnormalStatusType type)
	{
		AbnormalStatusData data = m_AbnormalStatusData[(int)type];
		if(data.m_Rate > 0 && data.m_Time > 0) {
			float	rand_rate = TelvefenUtility.getRandRate();
			return rand_rate < data.m_Rate;
		}
		return false;
	}

	public float getAbnormalStatusTime(AbnormalStatusType type)
	{
		AbnormalStatusData	data = m_AbnormalStatusData[(int)type];
		return data.m_Time;
	}

	public float getAbnormalStatusParam(AbnormalStatusType type)
	{
		AbnormalStatusData	data = m_AbnormalStatusData[(int)type];
		return data.m_Param;
	}

	/// <summary>
	/// Turns knockback on with a NaN direction, so a direction has to come from setBlowDirection;
	/// isSetBlowDir tells whether it did.
	/// </summary>
	public void setBlowParam(float power, float powerZ, float angle_range)
	{
		m_BlowDir.X  = float.NaN;
		m_BlowDir.Y  = float.NaN;
		m_BlowPower  = power;
		m_BlowPowerZ = powerZ;
		m_BlowAngleRange = angle_range;
		m_bBlow      = true;
	}

	public void setBlowDirection(Vector2 dir)
	{
		m_BlowDir.X  = dir.X;
		m_BlowDir.Y  = dir.Y;
		m_bSetBlowDir= true;
	}

	/// <summary>
	/// Only X and Y are taken; the Vector3's Z is dropped.
	/// </summary>
	public void setBlowDirection(Vector3 dir)
	{
		m_BlowDir.X  = dir.X;
		m_BlowDir.Y  = dir.Y;
		m_bSetBlowDir= true;
	}

	/// <summary>
	/// Unlike clear, this sets the angle range to 0 and leaves m_bSetBlowDir unchanged.
	/// </summary>
	public void clearBlowParam()
	{
		m_BlowDir.X  = float.NaN;
		m_BlowDir.Y  = float.NaN;
		m_BlowPower  = 0;
		m_BlowPowerZ = 0;
		m_BlowAngleRange = 0;
		m_bBlow      = false;
	}

	public Vector2 getBlowDirection() { return m_BlowDir; }
	public float   getBlowPower()     { return m_BlowPower; }
	public float   getBlowPowerZ()    { return m_BlowPowerZ; }
	public float   getBlowAngleRange(){ return m_BlowAngleRange; }
	public bool    isEnableBlow()     { return m_bBlow; }
	public bool    isSetBlowDir()     { return m_bSetBlowDir; }

	public void    setDamageRandomRate(float rate){ m_DamageRandomRate = rate; }
	public float   getDamageRandomRate() { return m_DamageRandomRate; }

	private class AbnormalStatusData
	{
		public float	m_Rate;
		public float	m_Time;
		public float	m_Param;
	}
}

public class DamageData
{
	public ElementType	m_ElementType	= ElementType.None;
	public float		m_Damage		= 0.0f;
	public float		m_DamageMp		= 0.0f;
	public bool			m_bNoDamage		= false;
	public bool			m_bDamagePoison	= false;
	public bool			m_bDamageMp		= false;
	public bool			m_bDead			= false;
	public bool			m_bNoDispDamage = false;
	public bool			m_bNoDispEffect = false;

	private AbnormalStatusData[] m_AbnormalStatusData = null;

	public DamageData()
	{
		m_AbnormalStatusData = new AbnormalStatusData[6];
		for(int i = 0; i < m_AbnormalStatusData.Length; i++) {
			m_AbnormalStatusData[i] = new AbnormalStatusData();
			m_AbnormalStatusData[i].m_bAddition    = false;
			m_AbnormalStatusData[i].m_bAdditionNew = false;
		}

		clear();
	}

	/// <summary>
	/// Must run before each use because one instance may serve many hits, as with
	/// ObjectBase.s_DamageData in Object_MapObject.
	/// </summary>
	public void clear()
	{
		m_ElementType   = ElementType.None;
		m_Damage        = 0.0f;
		m_DamageMp      = 0.0f;
		m_bNoDamage     = false;
		m_bDamagePoison = false;
		m_bDamageMp     = false;
		m_bDead         = false;
		m_bNoDispDamage = false;
		m_bNoDispEffect = false;

		for(int i = 0; i < m_AbnormalStatusData.Length; i++) {
			m_AbnormalStatusData[i].m_bAddition    = false;
			m_AbnormalStatusData[i].m_bAdditionNew = false;
		}
	}

	public void setAbnormalStatusData(AbnormalStatusType type, bool bAdd, bool bAddNew)
	{
		AbnormalStatusData	data = m_AbnormalStatusData[(int)type];

		data.m_bAddition    = bAdd;
		data.m_bAdditionNew = bAddNew;
	}

	public bool isAdditionAbnormalStatus(AbnormalStatusType type)
	{
		AbnormalStatusData	data = m_AbnormalStatusData[(int)type];
		return data.m_bAddition;
	}

	public bool isAdditionAbnormalStatusNew(AbnormalStatusType type)
	{
		AbnormalStatusData	data = m_AbnormalStatusData[(int)type];
		return data.m_bAdditionNew;
	}

	private class AbnormalStatusData
	{
		public bool	m_bAddition;
		public bool	m_bAdditionNew;
	}
}

public class BaseStatusData
{
	/// <summary>
	/// HP and MP are floats so fractional damage accumulates, while their maxima are whole numbers.
	/// </summary>
	public float	m_Hp		= 0.0f;
	public int		m_HpMax		= 0;
	public float	m_Mp		= 0.0f;	
	public int		m_MpMax		= 0;
	protected float	m_Attack	= 0.0f;

	public virtual void clear()
	{
		m_Hp      = 0.0f;
		m_HpMax   = 0;
		m_Mp      = 0.0f;
		m_MpMax   = 0;
		m_Attack  = 0.0f;
	}

	/// <summary>
	/// Overridable; the base version returns the stored m_Attack, which clear sets to zero.
	/// </summary>
	public virtual float getAttack()
	{
		return m_Attack;
	}
}
