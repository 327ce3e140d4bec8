/*
 * Tracks six timed status effects on one character, one Data slot per AbnormalStatusType value.
 * start arms a slot with its duration, effect and interval. onUpdate counts the timers down once
 * per unpaused frame, spawns effects that ride the character, plays sounds, and drives each type's
 * value. end or endDebuff switch slots off. Slow and Freeze ramp a speed rate in m_ValueFloat,
 * while Poison and Burn raise m_bFlag on the frame a damage interval elapses, and callers read
 * these through the getters. setObject must be called before onUpdate, or before start with Slow
 * or Freeze, since both dereference m_Obj directly.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

public class AbnormalStatus : IDisposable
{
	/// <summary>
	/// Floor for the Slow/Freeze speed rate held in m_ValueFloat; the two times below are seconds
	/// between damage ticks.
	/// </summary>
	public const float	SLOW_MOVE_SPEED_RATE = 0.5f;
	public const float	POISON_DAMAGE_TIME	 = 2.0f;
	public const float	BURN_DAMAGE_TIME	 = 1.5f;

	private Object_Character	m_Obj = null;
	/// <summary>
	/// Indexed by (int)AbnormalStatusType, so every type value passed in must lie in 0..5.
	/// </summary>
	private Data[]				m_Data = null;

	public AbnormalStatus()
	{
		m_Data = new Data[6];
		for(int i = 0; i < m_Data.Length; i++) {
			m_Data[i] = new Data();
			m_Data[i].m_ObjAtkData = new AttackData();
		}
	}

	public void Dispose()
	{
		for(int i = 0; i < m_Data.Length; i++) {
			m_Data[i].m_ObjAtkData = null;
			m_Data[i] = null;
		}
		// After Dispose any other member throws NullReferenceException because m_Data is null.
		m_Data = null;
	}

	/// <summary>
	/// Resets all six slots to inactive, including the attack data's accumulated poison strength,
	/// and detaches the character, so setObject must follow before the next update.
	/// </summary>
	public void onInit()
	{
		m_Obj = null;

		for(int i = 0; i < m_Data.Length; i++) {
			m_Data[i].m_ValueInt		= 0;
			m_Data[i].m_ValueFloat		= 0.0f;
			m_Data[i].m_ValueInterval	= 0.0f;
			m_Data[i].m_bFlag			= false;
			m_Data[i].m_Timer			= 0.0f;
			m_Data[i].m_bValid			= false;
			m_Data[i].m_EffectID		= EffectID.Invalid;
			m_Data[i].m_EffectTimer		= 0.0f;
			m_Data[i].m_EffectInterval	= 0.0f;
			m_Data[i].m_SeID			= SeID.Invalid;
			m_Data[i].m_ObjAtkData.clear();
		}
	}

	public void onExit()
	{
	}

	public void onUpdate()
	{
		if(PlayData.isGamePause()) {
			return;
		}

		Data	data;
		float	frame_time = TelvefenSystem.getFrameTimeF();
		ObjectMan	obj_man = ObjectMan.getInstance();
		// Read unconditionally, so m_Obj must already be set.
		Vector3		snd_pos = m_Obj.getPos();

		for(int i = 0; i < m_Data.Length; i++) {
			data = m_Data[i];
			if(data.m_bValid) {
				AbnormalStatusType	type = (AbnormalStatusType)i;

				data.m_EffectTimer -= frame_time;
				// When the effect countdown runs out it restarts at the interval, so Poison, for
				// example, spawns one effect every 0.5 s, with a sound too when m_SeID is set.
				if(data.m_EffectTimer <= 0.0f) {
					data.m_EffectTimer = data.m_EffectInterval;
					{
						Object_Effect	obj_eff = obj_man.addEffect(data.m_EffectID, EffectOrder.Object_Top, 0.0f);
						if(obj_eff != null) {
							float				pos_x = 0.0f;
							float				pos_y = 0.0f;
							float				pos_z = 0.0f;
							DBObjectData		obj_data = null;
							if(m_Obj != null) {
								obj_data = m_Obj.getObjectData();
								// Height is the base height scaled, and pos_z becomes half the
								// scaled collision width, used as the horizontal spread; width 32
								// at scale 2.0 gives a random x in -32..+32.
								pos_y    = (float)obj_data.m_BaseHeight * (float)obj_data.m_BaseScale;
								pos_z    = ((float)obj_data.m_ColCharaW * (float)obj_data.m_BaseScale) * 0.5f;
							}

							switch(type) {
							case AbnormalStatusType.Freeze:		pos_x = TelvefenUtility.RAND_F_MM(-pos_z, +pos_z);	pos_y *= TelvefenUtility.RAND_F_MM(0.75f, 1.25f);	break;
							case AbnormalStatusType.Paralysis:
							case AbnormalStatusType.Shock:		pos_x = TelvefenUtility.RAND_F_MM(-pos_z, +pos_z);	pos_y *= TelvefenUtility.RAND_F_MM(0.0f, 1.25f);		break;
							case AbnormalStatusType.Burn:		pos_x = TelvefenUtility.RAND_F_MM(-pos_z, +pos_z);	pos_y *= TelvefenUtility.RAND_F_MM(0.75f, 1.25f);	break;
							case AbnormalStatusType.Slow:		break;
							default:							break;
							}

							// The computed height goes into the third offset component; Slow and
							// Poison keep x at 0 and the unrandomised full height.
							obj_eff.setPosOffset(pos_x, 0.0f, pos_y);
							obj_eff.setScale(1.0f);
							obj_eff.setRideObject(m_Obj);
						}
					}

					if(data.m_SeID != SeID.Invalid) {
						TelvefenSoundMan.playSe(data.m_SeID, snd_pos, 1);
					}
				}

				switch(type) {
				case AbnormalStatusType.Slow:
				case AbnormalStatusType.Freeze: {
					data.m_Timer -= frame_time;

					// The rate moves by a fixed 0.02 per update, not per second: while time
					// remains it falls to 0.5 (from 1.0 that takes 25 updates), then after expiry
					// it climbs back and the slot turns off once it passes 1.0.
					if(0.0f < data.m_Timer) {
						data.m_ValueFloat -= 0.02f;
						if(data.m_ValueFloat < SLOW_MOVE_SPEED_RATE) {
							data.m_ValueFloat = SLOW_MOVE_SPEED_RATE;
						}	
					} else {
						data.m_Timer = 0.0f;
						data.m_ValueFloat += 0.02f;
						if(data.m_ValueFloat > 1.0f) {
							data.m_ValueFloat = 1.0f;
							data.m_bValid = false;
						}
					}
				}	break;
				case AbnormalStatusType.Paralysis:
				case AbnormalStatusType.Shock: {
					data.m_Timer -= frame_time;
					if(data.m_Timer <= 0.0f) {
						data.m_Timer  = 0.0f;
						data.m_bValid = false;
					}
				}	break;
				case AbnormalStatusType.Poison:
				case AbnormalStatusType.Burn: {
					data.m_Timer -= frame_time;

					if(data.m_Timer <= 0.0f) {
						data.m_Timer  = 0.0f;
						data.m_bValid = false;
					}else{
						// m_ValueFloat here counts down to the next damage tick and m_bFlag is
						// true only on the update where it reaches zero, so readers must poll
						// every frame; a fresh 5 s Poison flags at about 2 s and 4 s.
						data.m_ValueFloat -= frame_time;
						if(data.m_ValueFloat <= 0.0f) {
							data.m_ValueFloat  = data.m_ValueInterval;
							data.m_bFlag       = true;
						}else{
							data.m_bFlag = false;
						}
					}
				}	break;
				default: {
				}	break;
				}
			}
		}
	}

	public void onRender()
	{
	}

	/// <summary>
	/// Returns whether the slot was already active. Reapplying restarts the timer at time rather
	/// than adding to it, but for Poison and Burn keeps the running tick countdown, so reapplying
	/// does not delay the next tick.
	/// </summary>
	public bool start(AbnormalStatusType type, float time, float param)
	{
		bool	bAlreadyValid = false;

		Data	data = m_Data[(int)type];
		if(data.m_bValid) {
			bAlreadyValid = true;
		}
		{
			data.m_ValueInt		= 0;
			data.m_ValueFloat	= (bAlreadyValid && (type == AbnormalStatusType.Poison || type == AbnormalStatusType.Burn)) ? data.m_ValueFloat : 0.0f;
			data.m_ValueInterval= 0.0f;
			data.m_bFlag		= false;
			data.m_Timer		= time;
			data.m_bValid		= true;
			data.m_EffectTimer	= 0.0f;
			data.m_SeID			= SeID.Invalid;

			switch(type) {
			case AbnormalStatusType.Slow:
			case AbnormalStatusType.Freeze: {
				// The ramp starts from the character's current status speed rate.
				data.m_ValueFloat	= m_Obj.getMoveSpeedRate_Status();
			}	break;
			case AbnormalStatusType.Poison:
			case AbnormalStatusType.Burn: {
				if(type == AbnormalStatusType.Poison) {
					data.m_ValueInterval = AbnormalStatus.POISON_DAMAGE_TIME;
				}else
				if(type == AbnormalStatusType.Burn) {
					data.m_ValueInterval = AbnormalStatus.BURN_DAMAGE_TIME;
				}
				if(!bAlreadyValid) {
					data.m_ValueFloat = data.m_ValueInterval;
				}
				data.m_ObjAtkData.m_ElementType = (type == AbnormalStatusType.Poison) ? ElementType.Poison : ElementType.Burn;
				// Strength only rises while the slot is reused; a weaker reapplication keeps the
				// stronger param until onInit clears it.
				if(data.m_ObjAtkData.m_AttackPoison < param) {
					data.m_ObjAtkData.m_AttackPoison = param;
				}
			}	break;
			case AbnormalStatusType.Shock: {
			}	break;
			default: {
			}	break;
			}

			switch(type) {
			case AbnormalStatusType.Slow: {
				data.m_EffectID       = EffectID.AbnormalStatus_Slow;
				data.m_EffectInterval = 0.7f;
				data.m_EffectTimer    = data.m_EffectInterval;
			}	break;
			case AbnormalStatusType.Freeze: {
				data.m_EffectID       = EffectID.AbnormalStatus_Freeze;
				data.m_EffectInterval = 1.0f;
				data.m_EffectTimer    = 0.0f;
			}	break;
			case AbnormalStatusType.Paralysis:
			case AbnormalStatusType.Shock: {
				data.m_EffectID       = EffectID.AbnormalStatus_Paralysis;
				data.m_EffectInterval = 0.8f;
				data.m_EffectTimer    = 0.0f;
			}	break;
			case AbnormalStatusType.Poison: {
				data.m_EffectID       = EffectID.AbnormalStatus_Poison;
				data.m_EffectInterval = 0.5f;
				data.m_EffectTimer    = data.m_EffectInterval;
			}	break;
			case AbnormalStatusType.Burn: {
				data.m_EffectID       = EffectID.AbnormalStatus_Burn;
				data.m_EffectInterval = AbnormalStatus.BURN_DAMAGE_TIME;
				data.m_SeID           = SeID.explode;
				data.m_EffectTimer    = 0.0f;
			}	break;
			default: {
			}	break;
			}
			// Whatever the switch set, the first effect and sound wait one full interval, for
			// example 1.5 s for Burn.
			data.m_EffectTimer = data.m_EffectInterval;
		}

		return bAlreadyValid;
	}

	/// <summary>
	/// Clears only the valid flag; timer, values and effect settings stay until the next start or
	/// onInit, and onUpdate no longer touches the slot.
	/// </summary>
	public bool end(AbnormalStatusType type)
	{
		Data	data = m_Data[(int)type];
		if(data.m_bValid) {
			data.m_bValid = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Ends all six types and reports whether at least one was active.
	/// </summary>
	public bool endDebuff()
	{
		int	end_cnt = 0;
		if(end(AbnormalStatusType.Slow)) {
			end_cnt++;
		}
		if(end(AbnormalStatusType.Paralysis)) {
			end_cnt++;
		}
		if(end(AbnormalStatusType.Poison)) {
			end_cnt++;
		}
		if(end(AbnormalStatusType.Burn)) {
			end_cnt++;
		}
		if(end(AbnormalStatusType.Freeze)) {
			end_cnt++;
		}
		if(end(AbnormalStatusType.Shock)) {
			end_cnt++;
		}

		return (0 < end_cnt);
	}

	public void setObject(Object_Character obj)
	{
		m_Obj = obj;
	}

	public AttackData getAttackData(AbnormalStatusType type)
	{
		return m_Data[(int)type].m_ObjAtkData;
	}

	public bool isValid(AbnormalStatusType type)
	{
		return m_Data[(int)type].m_bValid;
	}

	public int getValueInt(AbnormalStatusType type)
	{
		return m_Data[(int)type].m_ValueInt;
	}

	public float getValueFloat(AbnormalStatusType type)
	{
		return m_Data[(int)type].m_ValueFloat;
	}

	public bool getFlag(AbnormalStatusType type)
	{
		return m_Data[(int)type].m_bFlag;
	}

	public float getTime(AbnormalStatusType type)
	{
		return m_Data[(int)type].m_Timer;
	}

	/// <summary>
	/// Per-type state: m_ValueFloat and m_ValueInterval hold the speed rate for Slow/Freeze and the
	/// tick countdown and interval for Poison/Burn, while Paralysis and Shock rely on the timer
	/// alone.
	/// </summary>
	public class Data
	{
		public int			m_ValueInt		= 0;
		public float		m_ValueFloat	= 0.0f;
		public float		m_ValueInterval	= 0.0f;
		public bool			m_bFlag			= false;
		public float		m_Timer			= 0.0f;
		public bool			m_bValid		= false;
		public EffectID		m_EffectID		= EffectID.Invalid;
		public float		m_EffectTimer	= 0.0f;
		public float		m_EffectInterval = 0.0f;
		public SeID			m_SeID			= SeID.Invalid;
		public AttackData	m_ObjAtkData	= null;
	}
}
