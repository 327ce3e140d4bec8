/*
 * Drives the player character: each frame onUpdatePre counts down cooldowns, refreshes the auto
 * lock-on target and its icon, reads pad input for dashing, skills and items, runs the current
 * State's update and then moves; onUpdatePost handles invincibility blinking, HP and MP
 * regeneration, orbiting satellites and keeping a held bullet on the player. Skill buttons start
 * an action state (One, Repeat, Charge or Hold) that is advanced only while State is Idle, and
 * every shot goes through createBulletFromActionType, which spends MP from the shared
 * PlayerStatusData that also holds HP. Mode gates the rest: Event mode blocks damage, input and
 * lock-on, and changeMode drops State back to Idle unless a warp is running. Satellites own
 * reference slots 3 + index, which procReleaseReferenceObject maps back to m_SatelliteData.
 */
using Sce.PlayStation.Core;

public class Object_Player : Object_Character
{
	private const float DASH_WAIT_TIME = 1f;

	private const float DASH_EFFECT_TIME_BASE = 0.1f;

	private const float DASH_EFFECT_TIME_RND = 0.1f;

	private const float RECOVERY_ACC_TIME_BEGIN = 2f;

	private const float RECOVERY_ACC_TIME_END = 4f;

	private const float AUTO_LOCK_SEARCH_ANGLE_FIRST = 50f;

	private const float AUTO_LOCK_SEARCH_ANGLE_WAIT = 60f;

	private const float AUTO_LOCK_SEARCH_ANGLE_ATK = 75f;

	private const float AUTO_LOCK_SEARCH_DISTANCE = 350f;

	private const float LOCK_ICON_POS_MOVE_RATE = 0.25f;

	private const float LOCK_ICON_FADE_TIME = 0.1f;

	private const float ITEM_USE_WAIT_TIME = 0.5f;

	private const int SATELLITE_NUM = 7;

	private const float SATELLITE_MOVE_TIME = 0.5f;

	private const float SATELLITE_ROTATE_SPEED_LV1 = 80f;

	private const float SATELLITE_ROTATE_SPEED_LV2 = 100f;

	private const float SATELLITE_ROTATE_SPEED_LV3 = 110f;

	private const float SATELLITE_WAIT_TIME = 0.2f;

	private const float ACTION_WAIT_TIME = 0.3f;

	private const float GRADE_UP_TIME = 1f;

	private const float DYING_SE_TIME = 0.5f;

	private const float INVINCIBLE_TIME_APPEAR = 0.5f;

	private const float INVINCIBLE_TIME_DAMAGE = 1f;

	private const int BRINK_INTERVALFRAME = 5;

	private const float WARP_WAIT_TIME = 2f;

	/// <summary>
	/// Seconds of continuous movement while no action is running; reaching 1 switches dashing on.
	/// </summary>
	private float m_DashWaitTimer;

	/// <summary>
	/// Counts down to the next dash smoke puff; it is zeroed when dashing starts, so the first puff
	/// appears on the frame the dash begins.
	/// </summary>
	private float m_DashEffectTimer;

	/// <summary>
	/// True while dashing; getMoveSpeed multiplies speed by the dash rate only while it is set.
	/// </summary>
	private bool m_bDash;

	/// <summary>
	/// Four lock-on icon animations drawn together at m_LockIconPos, using animation ids 269 to 272
	/// set in onInit.
	/// </summary>
	private Animation[] m_Anim_LockIcon = new Animation[4];

	/// <summary>
	/// Eased position of the lock-on icon in world space; it slides toward the target instead of
	/// jumping.
	/// </summary>
	private Vector3 m_LockIconPos = default(Vector3);

	/// <summary>
	/// Fade channel 0 gives the icon alpha: fading to 1 on lock and to 0 on release, each over 0.1
	/// s.
	/// </summary>
	private TelvefenFade m_LockIconFade = new TelvefenFade();

	/// <summary>
	/// Cooldown after an item use; isEnableUseItem refuses while it is above zero.
	/// </summary>
	private float m_ItemTimer;

	/// <summary>
	/// Action whose skill is being used; also an index into m_ActionTimerEach, so it must be a
	/// valid ActionType whenever an action state other than Idle runs.
	/// </summary>
	private ActionType m_ActionType = ActionType.Invalid;

	private ActionState m_ActionState = ActionState.Idle;

	/// <summary>
	/// Step counter inside the current action state; Repeat uses 0/100/101/200/300/301 and Hold
	/// uses 0/1/100.
	/// </summary>
	private int m_ActionPhase;

	/// <summary>
	/// Facing angle in degrees captured when the action starts; used as the shot angle when no
	/// target is locked.
	/// </summary>
	private int m_ActionAngle;

	/// <summary>
	/// Shared cooldown of 0.3 s set by every shot; while above zero no action of any type can start
	/// firing.
	/// </summary>
	private float m_ActionTimer;

	/// <summary>
	/// Per-action cooldown in seconds, indexed by ActionType, set to the skill's interval after
	/// each shot.
	/// </summary>
	private float[] m_ActionTimerEach;

	/// <summary>
	/// Seconds the Charge button has been held, capped at 2.4, which limits the charge level to 3.
	/// </summary>
	private float m_ChargeTimer;

	/// <summary>
	/// True until both cooldowns for the chosen action have expired; Repeat, Charge and Hold do
	/// nothing while it is set.
	/// </summary>
	private bool m_bFirstWait;

	/// <summary>
	/// Seven satellite slots; slot j is paired with reference object (RefObjID)(3 + j).
	/// </summary>
	private SatelliteData[] m_SatelliteData;

	/// <summary>
	/// Orbit angle in degrees for each satellite skill level, advanced at 80, 100 or 110 degrees
	/// per second and wrapped below 360.
	/// </summary>
	private float[] m_SatelliteRotate = new float[3];

	/// <summary>
	/// Remaining invincibility in seconds; any positive value makes isReceiveDamage return false.
	/// </summary>
	private float m_InvincibleTimer;

	/// <summary>
	/// Frame counter cycling 1..5, 0 while invincible; onRender skips the body when it is 5, so the
	/// player blinks one frame in six.
	/// </summary>
	private int m_InvincibleCount;

	/// <summary>
	/// Time since the last HP damage, capped at the status data's HP wait time; regeneration runs
	/// only once it reaches that wait.
	/// </summary>
	private float m_RecoveryTimerHp;

	/// <summary>
	/// Time since MP was last used, damaged or blocked by a cooldown; it drives the 0x-to-2x MP
	/// regeneration curve and is capped at 4.
	/// </summary>
	private float m_RecoveryTimerMp;

	/// <summary>
	/// Lifetime of the grade-up effect; when it runs out onUpdatePre drops the Effect_GradeUp
	/// reference.
	/// </summary>
	private float m_GradeUpTimer;

	/// <summary>
	/// Cooldown so the low-HP sound plays at most once per 0.5 s.
	/// </summary>
	private float m_DyingSeTimer;

	/// <summary>
	/// Warp cooldown; procEvent ignores Warp events while it is above zero, giving at least 2 s
	/// between warps.
	/// </summary>
	private float m_WarpTimer;

	/// <summary>
	/// Destination set by setWarpPos and applied halfway through updateState_Warp, so it must be
	/// set before the Warp event arrives.
	/// </summary>
	private Vector3 m_WarpPos = default(Vector3);

	/// <summary>
	/// Allocates the fixed-size arrays once; onInit and reset only refill them, so their lengths
	/// never change.
	/// </summary>
	public Object_Player()
		: base(0)
	{
		for (int i = 0; i < m_Anim_LockIcon.Length; i++)
		{
			m_Anim_LockIcon[i] = new Animation();
		}
		m_ActionTimerEach = new float[4];
		for (int j = 0; j < m_ActionTimerEach.Length; j++)
		{
			m_ActionTimerEach[j] = 0f;
		}
		m_SatelliteData = new SatelliteData[7];
		for (int k = 0; k < m_SatelliteData.Length; k++)
		{
			m_SatelliteData[k] = new SatelliteData();
		}
	}

	/// <summary>
	/// Resets the player to a hidden, idle, non-acting state with no satellites and no lock icon,
	/// then leaves it in Event mode until an Init or Start event.
	/// </summary>
	public override void onInit()
	{
		base.onInit();
		m_MoveDir.X = 0f;
		m_MoveDir.Y = 1f;
		m_DashWaitTimer = 0f;
		m_DashEffectTimer = 0f;
		m_bDash = false;
		m_GradeUpTimer = 0f;
		for (int i = 0; i < m_SatelliteRotate.Length; i++)
		{
			m_SatelliteRotate[i] = 0f;
		}
		setObjectForce(ObjectForce.PLAYER);
		setObjectSubType(ObjectSubType.Player);
		m_ActionState = ActionState.Idle;
		m_ActionPhase = 0;
		m_ActionType = ActionType.Invalid;
		for (int j = 0; j < m_ActionTimerEach.Length; j++)
		{
			m_ActionTimerEach[j] = 0f;
		}
		m_ChargeTimer = 0f;
		m_InvincibleTimer = 0f;
		m_InvincibleCount = 0;
		m_GradeUpTimer = 0f;
		m_DyingSeTimer = 0f;
		setVisible(bVisible: false);
		for (int k = 0; k < m_Anim_LockIcon.Length; k++)
		{
			m_Anim_LockIcon[k].onInit(SpriteListID.Invalid);
			// Each of the four icons gets its own consecutive animation id, 269 + k, and loops.
			m_Anim_LockIcon[k].changeAnim(269 + k);
			m_Anim_LockIcon[k].setLoopFlag(bFlag: true);
		}
		m_LockIconPos.X = 0f;
		m_LockIconPos.Y = 0f;
		m_LockIconPos.Z = 0f;
		m_LockIconFade.end();
		for (int l = 0; l < m_SatelliteData.Length; l++)
		{
			clearSatelliteData(l);
		}
		// Being the last step, the mode change also moves State to Idle through changeMode when
		// the mode actually changes.
		changeMode(Mode.Event);
	}

	/// <summary>
	/// Shuts down and drops the lock icon animations after the base cleanup.
	/// </summary>
	public override void onExit()
	{
		base.onExit();
		for (int i = 0; i < m_Anim_LockIcon.Length; i++)
		{
			if (m_Anim_LockIcon[i] != null)
			{
				m_Anim_LockIcon[i].onExit();
				m_Anim_LockIcon[i] = null;
			}
		}
		m_Anim_LockIcon = null;
	}

	/// <summary>
	/// Per-frame logic before movement; the timer countdowns come first so that checks later in the
	/// same frame see this frame's values.
	/// </summary>
	public override void onUpdatePre()
	{
		// An ended object does no update work at all, including timers.
		if (isEnd())
		{
			return;
		}
		float frameTimeF = TelvefenSystem.getFrameTimeF();
		base.onUpdatePre();
		if (m_ActionTimer > 0f)
		{
			m_ActionTimer -= frameTimeF;
			if (m_ActionTimer < 0f)
			{
				m_ActionTimer = 0f;
			}
		}
		for (int i = 0; i < m_ActionTimerEach.Length; i++)
		{
			if (m_ActionTimerEach[i] > 0f)
			{
				m_ActionTimerEach[i] -= frameTimeF;
				if (m_ActionTimerEach[i] < 0f)
				{
					m_ActionTimerEach[i] = 0f;
				}
			}
		}
		if (m_ItemTimer > 0f)
		{
			m_ItemTimer -= frameTimeF;
			if (m_ItemTimer <= 0f)
			{
				m_ItemTimer = 0f;
			}
		}
		if (m_GradeUpTimer > 0f)
		{
			m_GradeUpTimer -= frameTimeF;
			if (m_GradeUpTimer <= 0f)
			{
				m_GradeUpTimer = 0f;
				// The grade-up effect is tied to this timer, so it disappears exactly 1 s after
				// the GradeUp event.
				setReferenceObject(RefObjID.Effect_GradeUp, null);
			}
		}
		if (m_WarpTimer > 0f)
		{
			m_WarpTimer -= frameTimeF;
			if (m_WarpTimer <= 0f)
			{
				m_WarpTimer = 0f;
			}
		}
		// Lock-on is refreshed before input and the state update, so a shot fired this frame aims
		// at the target chosen this frame.
		updateTargetLock();
		updateOperate();
		switch (m_State)
		{
		case State.Appear:
			updateState_Appear();
			break;
		case State.Idle:
			updateState_Idle();
			break;
		case State.EventMove:
			updateState_EventMove();
			break;
		case State.Goal:
			updateState_Goal();
			break;
		case State.StageClear:
			updateState_StageClear();
			break;
		case State.GameOver:
			updateState_GameOver();
			break;
		case State.ChangeAnimState:
			updateState_ChangeAnimState();
			break;
		case State.Warp:
			updateState_Warp();
			break;
		}
		// Movement runs last, after input and state logic have set direction, dash and speed
		// rates.
		updateMove();
	}

	/// <summary>
	/// Per-frame logic after movement: invincibility blink, regeneration (skipped while the game is
	/// paused), satellites, and the held bullet position.
	/// </summary>
	public override void onUpdatePost()
	{
		float frameTimeF = TelvefenSystem.getFrameTimeF();
		base.onUpdatePost();
		// Pausing freezes invincibility, HP and MP regeneration, but not the low-HP sound cooldown
		// or the satellites.
		if (!PlayData.isGamePause())
		{
			if (m_InvincibleTimer > 0f)
			{
				m_InvincibleTimer -= frameTimeF;
				if (m_InvincibleTimer < 0f)
				{
					m_InvincibleTimer = 0f;
					m_InvincibleCount = 0;
				}
				else
				{
					// Counts 1..5 then wraps to 0, giving a six-frame blink cycle that ends at 0
					// when invincibility runs out.
					m_InvincibleCount++;
					if (m_InvincibleCount > 5)
					{
						m_InvincibleCount = 0;
					}
				}
			}
			PlayerStatusData playerStatusData = PlayData.getPlayerStatusData();
			float rate = 1f;
			// HP regenerates only without poison or burn and with a positive rate, and only after
			// m_HpRecoveryWaitTime seconds without damage; rate is then always 1.
			if (isEnableRecoveryHp() && playerStatusData.m_HpRecovery > 0f)
			{
				m_RecoveryTimerHp += frameTimeF;
				if (m_RecoveryTimerHp >= playerStatusData.m_HpRecoveryWaitTime)
				{
					rate = 1f;
					m_RecoveryTimerHp = playerStatusData.m_HpRecoveryWaitTime;
				}
				else
				{
					rate = 0f;
				}
				if (rate > 0f)
				{
					// Fractional recovery accumulates and only whole points are added, keeping the
					// remainder; at 3 HP/s and 1/60 s frames, about 0.05 is added per frame, so
					// one point lands roughly every 20 frames.
					playerStatusData.m_HpRecoveryCount += playerStatusData.m_HpRecovery * rate * frameTimeF;
					if (playerStatusData.m_HpRecoveryCount >= 1f)
					{
						int addHp = (int)playerStatusData.m_HpRecoveryCount;
						playerStatusData.m_Hp += addHp;
						if (playerStatusData.m_Hp > playerStatusData.m_HpMax)
						{
							playerStatusData.m_Hp = playerStatusData.m_HpMax;
						}
						playerStatusData.m_HpRecoveryCount -= addHp;
					}
				}
			}
			// Any action still on its own cooldown stops MP regeneration and resets its timer, so
			// MP only refills once every skill is ready.
			bool bNoActionWait = true;
			for (int i = 0; i < m_ActionTimerEach.Length; i++)
			{
				if (m_ActionTimerEach[i] > 0f)
				{
					bNoActionWait = false;
					break;
				}
			}
			if (bNoActionWait)
			{
				if (isEnableRecoveryMp() && playerStatusData.m_MpRecovery > 0f)
				{
					m_RecoveryTimerMp += frameTimeF;
					// The 4 s and 2 s thresholds are tested before the wait time: rate is 0 before
					// the wait, 1 from the wait to 2 s, rises linearly to 2 by 4 s, then stays at
					// 2; at 3 s rate is 1 + 1/2 = 1.5.
					if (m_RecoveryTimerMp >= 4f)
					{
						rate = 2f;
						m_RecoveryTimerMp = 4f;
					}
					else if (m_RecoveryTimerMp >= 2f)
					{
						rate = 1f + (m_RecoveryTimerMp - 2f) / 2f;
						TelvefenUtility.LIMIT_F(rate, 1f, 2f);
					}
					else if (m_RecoveryTimerMp >= playerStatusData.m_MpRecoveryWaitTime)
					{
						rate = 1f;
					}
					else
					{
						rate = 0f;
					}
					if (rate > 0f)
					{
						playerStatusData.m_MpRecoveryCount += playerStatusData.m_MpRecovery * rate * frameTimeF;
						if (playerStatusData.m_MpRecoveryCount >= 1f)
						{
							int addMp = (int)playerStatusData.m_MpRecoveryCount;
							playerStatusData.m_Mp += addMp;
							if (playerStatusData.m_Mp > playerStatusData.m_MpMax)
							{
								playerStatusData.m_Mp = playerStatusData.m_MpMax;
							}
							playerStatusData.m_MpRecoveryCount -= addMp;
						}
					}
				}
			}
			else
			{
				// Resetting here means the rate curve restarts from zero once all cooldowns clear.
				m_RecoveryTimerMp = 0f;
			}
		}
		if (m_DyingSeTimer > 0f)
		{
			m_DyingSeTimer -= frameTimeF;
		}
		updateSatellite();
		// A held bullet (set by ThunderShock skills) follows the player every frame; its own
		// offset is applied on top of this position.
		ObjectBase referenceObject = getReferenceObject(RefObjID.Bullet_Hold);
		if (referenceObject != null)
		{
			referenceObject.setPos(m_Pos);
		}
	}

	/// <summary>
	/// Draws the body unless hidden or on the blink frame, then the lock icons while their fade
	/// value is positive.
	/// </summary>
	public override void onRender()
	{
		if (m_bVisible)
		{
			// Only the body blinks; the lock icon is still drawn on the skipped frame.
			if (m_InvincibleCount != 5)
			{
				base.onRender();
			}
			float value = m_LockIconFade.getValue(0);
			if (value > 0f)
			{
				Vector3 posShift = Camera.getPosShift();
				for (int i = 0; i < m_Anim_LockIcon.Length; i++)
				{
					// The icon position is truncated to whole units and shifted by the camera
					// offset.
					m_Anim_LockIcon[i].setPos(posShift.X + (int)m_LockIconPos.X, posShift.Y + (int)m_LockIconPos.Y, posShift.Z + (int)m_LockIconPos.Z);
					m_Anim_LockIcon[i].setAlpha(value);
					m_Anim_LockIcon[i].onRender();
				}
			}
		}
	}

	/// <summary>
	/// Reacts to damage after the base class applies it: HP damage restarts HP regeneration and may
	/// play the low-HP sound, MP damage restarts MP regeneration.
	/// </summary>
	public override void onReceivedDamage(Vector3 col_pos, ObjectBase obj, AttackData atk_data)
	{
		DamageData damageData = s_DamageData;
		PlayerStatusData playerStatusData = PlayData.getPlayerStatusData();
		// Ratio before damage, compared with the ratio after the base call to detect a downward
		// crossing.
		float hpRatePrev = (float)playerStatusData.m_Hp / (float)playerStatusData.m_HpMax;
		base.onReceivedDamage(col_pos, obj, atk_data);
		if (damageData.m_Damage > 0)
		{
			m_RecoveryTimerHp = 0f;
			if (m_DyingSeTimer <= 0f)
			{
				bool bPlaySe = false;
				float hpRate = (float)playerStatusData.m_Hp / (float)playerStatusData.m_HpMax;
				// The sound plays on crossing below 25% or 10% of max HP; going from 30 to 20 out
				// of 100 crosses 25% and plays it, while 20 to 15 crosses neither.
				if (hpRatePrev >= 0.25f && hpRate < 0.25f)
				{
					bPlaySe = true;
				}
				if (hpRatePrev >= 0.1f && hpRate < 0.1f)
				{
					bPlaySe = true;
				}
				if (bPlaySe)
				{
					TelvefenSoundMan.playSe(SeID.dying, 1f);
					m_DyingSeTimer = 0.5f;
				}
			}
		}
		// MP damage alone resets MP regeneration, not HP regeneration.
		if (damageData.m_DamageMp > 0)
		{
			m_RecoveryTimerMp = 0f;
		}
	}

	public override void onGivenDamage(Vector3 col_pos, ObjectBase obj, AttackData atk_data, DamageData dmg_data)
	{
	}

	/// <summary>
	/// Called on death; with the auto-use option on it tries the equipped item, which may bring HP
	/// back above zero.
	/// </summary>
	public override void onCallbackDead()
	{
		if (PlayData.getPlayerStatusData().m_bAutoItemUse)
		{
			useItem();
		}
	}

	public override void end(EndType type, ObjectBase obj)
	{
		base.end(type, obj);
	}

	/// <summary>
	/// Damage collision is active only when the base allows it and isReceiveDamage agrees.
	/// </summary>
	public override bool isValidColision_Damage()
	{
		if (base.isValidColision_Damage() && isReceiveDamage())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Damage is refused during appear, death and goal states, in Event mode, while invincible,
	/// while being knocked back or bouncing, and while hidden.
	/// </summary>
	protected override bool isReceiveDamage()
	{
		if (!base.isReceiveDamage())
		{
			return false;
		}
		if (m_State == State.Appear || m_State == State.Die || m_State == State.Goal)
		{
			return false;
		}
		if (getMode() == Mode.Event)
		{
			return false;
		}
		if (m_InvincibleTimer > 0f)
		{
			return false;
		}
		if (m_bMoveBlow || m_bBound || !m_bVisible)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Player input is accepted only when alive, visible, in a gameplay state and not in Event
	/// mode.
	/// </summary>
	public override bool isEnableOperate()
	{
		if (!base.isEnableOperate())
		{
			return false;
		}
		if (isDead())
		{
			return false;
		}
		if (m_State == State.Appear || m_State == State.Die || m_State == State.Goal)
		{
			return false;
		}
		if (getMode() == Mode.Event)
		{
			return false;
		}
		if (!m_bVisible)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Items need an unpaused game, Game mode, a living visible player outside appear, die and goal
	/// states, and an expired item cooldown.
	/// </summary>
	public bool isEnableUseItem()
	{
		if (PlayData.isGamePause())
		{
			return false;
		}
		if (!m_bVisible)
		{
			return false;
		}
		if (getMode() != Mode.Game)
		{
			return false;
		}
		if (isDead())
		{
			return false;
		}
		if (m_State == State.Appear || m_State == State.Die || m_State == State.Goal)
		{
			return false;
		}
		if (getMode() == Mode.Event)
		{
			return false;
		}
		if (m_ItemTimer > 0f)
		{
			return false;
		}
		if (!m_bVisible)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Each resistance flag in the player status blocks its abnormal status; any type not listed
	/// here is always allowed.
	/// </summary>
	public override bool isEnableAbnormlStatus(AbnormalStatusType as_type)
	{
		PlayerStatusData playerStatusData = PlayData.getPlayerStatusData();
		switch (as_type)
		{
		case AbnormalStatusType.Poison:
			if (playerStatusData.m_bAntiPoison)
			{
				return false;
			}
			break;
		case AbnormalStatusType.Slow:
			if (playerStatusData.m_bAntiSlow)
			{
				return false;
			}
			break;
		// Shock and Paralysis share the same resistance flag.
		case AbnormalStatusType.Shock:
		case AbnormalStatusType.Paralysis:
			if (playerStatusData.m_bAntiParalysis)
			{
				return false;
			}
			break;
		case AbnormalStatusType.Burn:
			if (playerStatusData.m_bAntiBurn)
			{
				return false;
			}
			break;
		case AbnormalStatusType.Freeze:
			if (playerStatusData.m_bAntiFreeze)
			{
				return false;
			}
			break;
		}
		return true;
	}

	public override float getDamageRate()
	{
		return PlayData.getPlayerStatusData().m_DamageRate;
	}

	/// <summary>
	/// Fills animation slots 0, 1, 3 and 4 with four ids each; slots 3 and 4 use one id for every
	/// entry, and slot 2 is not assigned here.
	/// </summary>
	protected override void setAnimSet()
	{
		AnimSet.Data data = m_AnimSet.m_Data[0];
		data.m_AnimID[0] = 0;
		data.m_AnimID[2] = 2;
		data.m_AnimID[1] = 1;
		data.m_AnimID[3] = 3;
		data = m_AnimSet.m_Data[1];
		data.m_AnimID[0] = 4;
		data.m_AnimID[2] = 6;
		data.m_AnimID[1] = 5;
		data.m_AnimID[3] = 7;
		data = m_AnimSet.m_Data[3];
		data.m_AnimID[0] = 8;
		data.m_AnimID[2] = 8;
		data.m_AnimID[1] = 8;
		data.m_AnimID[3] = 8;
		data = m_AnimSet.m_Data[4];
		data.m_AnimID[0] = 9;
		data.m_AnimID[2] = 9;
		data.m_AnimID[1] = 9;
		data.m_AnimID[3] = 9;
	}

	/// <summary>
	/// Detaches an object that is about to go away from the lock-on icon and from every satellite
	/// before the base releases it.
	/// </summary>
	public override void releaseReference(ObjectBase obj)
	{
		if (obj == null)
		{
			return;
		}
		// Releasing the locked target starts the icon's 0.1 s fade-out.
		if (obj == m_Target)
		{
			m_LockIconFade.abort();
			m_LockIconFade.startFade_Time1(0.1f, 0f);
		}
		// Satellites aiming at the object forget it and search again on their next idle frame.
		for (int i = 0; i < m_SatelliteData.Length; i++)
		{
			if (obj == m_SatelliteData[i].m_Target)
			{
				m_SatelliteData[i].m_Target = null;
			}
		}
		base.releaseReference(obj);
	}

	public override BaseStatusData getBaseStatusData()
	{
		return PlayData.getPlayerStatusData();
	}

	/// <summary>
	/// Speed is base × m_MoveSpeedRate, times the dash rate while dashing; base 2, rate 1 and dash
	/// rate 1.5 give 3.
	/// </summary>
	public override float getMoveSpeed()
	{
		PlayerStatusData playerStatusData = PlayData.getPlayerStatusData();
		float speed = base.getMoveSpeed() * playerStatusData.m_MoveSpeedRate;
		if (m_bDash)
		{
			speed *= PlayData.getPlayerStatusData().m_DashMoveSpeedRate;
		}
		return speed;
	}

	/// <summary>
	/// Handles scripted events; the ones that set both mode and State change mode first, because
	/// changeMode would otherwise reset State to Idle afterwards.
	/// </summary>
	public override void procEvent(ObjectEventID ev, ObjectBase obj = null, int param = 0)
	{
		switch (ev)
		{
		case ObjectEventID.HideAppear:
			setVisible(bVisible: false);
			changeState(State.Idle);
			break;
		case ObjectEventID.Init:
		{
			Vector3 pos;
			Map.getInstance().getPlayerStartPos(out pos);
			setPos(pos);
			setCharaDir(CharaDir.Down, bSetOpt: true);
			Camera.getInstance().resetPos();
			// Switching to Game mode also sets State to Idle when the mode changes, ending any
			// appear or goal sequence.
			changeMode(Mode.Game);
			break;
		}
		// Starts the appear sequence in Event mode; updateState_Appear returns to Game mode when
		// it finishes.
		case ObjectEventID.Start:
			changeMode(Mode.Event);
			changeState(State.Appear);
			break;
		case ObjectEventID.Goal:
			changeMode(Mode.Event);
			changeState(State.Goal);
			break;
		case ObjectEventID.StageClear:
			changeMode(Mode.Event);
			changeState(State.StageClear);
			break;
		case ObjectEventID.GameOver:
			changeMode(Mode.Event);
			changeState(State.GameOver);
			break;
		// The effect rides on the player and is dropped by onUpdatePre after m_GradeUpTimer's 1 s.
		case ObjectEventID.GradeUp:
		{
			Object_Effect object_Effect = ObjectMan.getInstance().addEffect(EffectID.PlayerGradeUp, 1000, 0f);
			if (object_Effect != null)
			{
				object_Effect.setRideObject(this);
			}
			setReferenceObject(RefObjID.Effect_GradeUp, object_Effect);
			TelvefenSoundMan.playSe(SeID.gradeup, 1f);
			m_GradeUpTimer = 1f;
			break;
		}
		case ObjectEventID.EventStart:
			setScale(1f);
			setAlpha(1f);
			setVisible(bVisible: true);
			setCharaDir(CharaDir.Down, bSetOpt: true);
			break;
		// param carries the AnimState; the ChangeAnimState state does nothing, so the animation
		// holds until a ReturnIdle event.
		case ObjectEventID.ChangeAnimState:
		{
			AnimState stateAnimID = (AnimState)param;
			setAnimState(stateAnimID);
			changeState(State.ChangeAnimState);
			break;
		}
		case ObjectEventID.ReturnIdle:
			setAnimState(AnimState.Wait);
			changeState(State.Idle);
			break;
		// A Warp event during the 2 s cooldown is ignored rather than queued.
		case ObjectEventID.Warp:
			if (m_WarpTimer <= 0f)
			{
				changeState(State.Warp);
				m_WarpTimer = 2f;
			}
			break;
		}
	}

	/// <summary>
	/// Death is read from the shared status HP, so anything that changes it (such as an item in
	/// onCallbackDead) changes this result.
	/// </summary>
	public override bool isDead()
	{
		PlayerStatusData playerStatusData = PlayData.getPlayerStatusData();
		return playerStatusData.m_Hp <= 0;
	}

	public override void setVisible(bool bVisible)
	{
		m_bVisible = bVisible;
	}

	/// <summary>
	/// Clears movement, dash, action, invincibility, lock icon and satellite state like onInit, but
	/// leaves mode, State, force and the lock icon animations untouched.
	/// </summary>
	public void reset()
	{
		m_MoveDir.X = 0f;
		m_MoveDir.Y = 1f;
		m_DashWaitTimer = 0f;
		m_DashEffectTimer = 0f;
		m_bDash = false;
		m_GradeUpTimer = 0f;
		for (int i = 0; i < m_SatelliteRotate.Length; i++)
		{
			m_SatelliteRotate[i] = 0f;
		}
		m_ActionState = ActionState.Idle;
		m_ActionPhase = 0;
		m_ActionType = ActionType.Invalid;
		for (int j = 0; j < m_ActionTimerEach.Length; j++)
		{
			m_ActionTimerEach[j] = 0f;
		}
		m_ChargeTimer = 0f;
		m_InvincibleTimer = 0f;
		m_InvincibleCount = 0;
		setVisible(bVisible: false);
		m_LockIconPos.X = 0f;
		m_LockIconPos.Y = 0f;
		m_LockIconPos.Z = 0f;
		m_LockIconFade.end();
		for (int k = 0; k < m_SatelliteData.Length; k++)
		{
			clearSatelliteData(k);
		}
	}

	public bool useItem()
	{
		return useItem(ExpendItemID.Invalid, bPlayEffect: false);
	}

	/// <summary>
	/// Applies an expendable item's HP, MP and cure effects; ExpendItemID.Invalid means the
	/// equipped item, which is the only case that consumes stock.
	/// </summary>
	public bool useItem(ExpendItemID ei_id, bool bPlayEffect)
	{
		bool bUseEquip = false;
		PlayerStatusData playerStatusData = PlayData.getPlayerStatusData();
		if (ei_id == ExpendItemID.Invalid)
		{
			ei_id = playerStatusData.getEquipExpendItem();
			bUseEquip = true;
		}
		// An equipped item with no stock left fails at once and does not start the item cooldown.
		if (bUseEquip && ei_id != ExpendItemID.Invalid && PlayData.getExpendItemHaveNum(ei_id) <= 0)
		{
			return false;
		}
		ItemID itemIDFromExpendItemID = PlayData.getItemIDFromExpendItemID(ei_id);
		bool result = false;
		float time = 0f;
		float timeAdd = 0.3f;
		float posYOffset = 0f;
		float posYAdd = 18f;
		DBItemData itemData = DBParam.getItemData(itemIDFromExpendItemID);
		DBItemData.ParamExpend paramExpend = itemData.getParamExpend();
		if (playerStatusData.recoveryHp(paramExpend.m_RecoveryHp))
		{
			NumberObjectMan instance = NumberObjectMan.getInstance();
			if (instance != null)
			{
				// The popup number is the recovery amount capped at max HP; a 100-point heal with
				// 80 max HP shows 80.
				int hpNum = (playerStatusData.m_HpMax < paramExpend.m_RecoveryHp) ? playerStatusData.m_HpMax : paramExpend.m_RecoveryHp;
				instance.addNumber(m_Pos.X, m_Pos.Y + posYOffset, m_Pos.Z, NumberObject.Type.Recovery_Green, hpNum, time);
				time += timeAdd;
				// Each popup appears 0.3 s after and 18 units above the previous one, so HP and MP
				// numbers do not overlap.
				posYOffset += posYAdd;
			}
			result = true;
		}
		if (playerStatusData.recoveryMp(paramExpend.m_RecoveryMp))
		{
			NumberObjectMan instance2 = NumberObjectMan.getInstance();
			if (instance2 != null)
			{
				int mpNum = (playerStatusData.m_MpMax < paramExpend.m_RecoveryMp) ? playerStatusData.m_MpMax : paramExpend.m_RecoveryMp;
				instance2.addNumber(m_Pos.X, m_Pos.Y + posYOffset, m_Pos.Z, NumberObject.Type.Recovery_Blue, mpNum, time);
				time += timeAdd;
				posYOffset += posYAdd;
			}
			result = true;
		}
		if (paramExpend.m_bRecoveryAbnormalStatus && m_AbnormalStatus.endDebuff())
		{
			result = true;
		}
		// The sound, stock use and effect happen if anything recovered or the caller forces the
		// effect; an equipped item that changed nothing is therefore not consumed.
		if (result || bPlayEffect)
		{
			TelvefenSoundMan.playSe(SeID.recovery, m_Pos, 1f);
			if (bUseEquip)
			{
				PlayData.decExpendItemHaveNum(ei_id);
			}
			EffectID effectID = EffectID.Invalid;
			switch (itemIDFromExpendItemID)
			{
			case ItemID.Expend_Herb:
				effectID = EffectID.RecoveryHp_S;
				break;
			case ItemID.Expend_Potion:
				effectID = EffectID.RecoveryHp_L;
				break;
			case ItemID.Expend_Ether:
				effectID = EffectID.RecoveryMp;
				break;
			case ItemID.Expend_Carrot:
				effectID = EffectID.RecoveryHpAndMp;
				break;
			case ItemID.Expend_Panacea:
				effectID = EffectID.RecoveryAbnormalStatus;
				break;
			case ItemID.Expend_Elixir:
				effectID = EffectID.RecoveryElixir;
				break;
			}
			if (effectID != EffectID.Invalid)
			{
				Object_Effect object_Effect = ObjectMan.getInstance().addEffect(effectID, 1000, 0f);
				if (object_Effect != null)
				{
					object_Effect.setRideObject(this);
				}
			}
		}
		// The 0.5 s cooldown starts even when nothing recovered.
		m_ItemTimer = 0.5f;
		return result;
	}

	public void setWarpPos(float x, float y, float z)
	{
		m_WarpPos.X = x;
		m_WarpPos.Y = y;
		m_WarpPos.Z = z;
	}

	/// <summary>
	/// Any real mode change sets State to Idle except during a warp, because updateState_Warp
	/// switches mode in the middle of its own sequence.
	/// </summary>
	protected override void changeMode(Mode mode)
	{
		if (getMode() == mode)
		{
			return;
		}
		base.changeMode(mode);
		if (m_State != State.Warp)
		{
			changeState(State.Idle);
		}
	}

	/// <summary>
	/// Switches action state, undoing the old state's movement rules first, then clearing type,
	/// phase, angle and charge so the caller must set m_ActionType afterwards.
	/// </summary>
	private void changeActionState(ActionState act_state)
	{
		ActionState actionState = m_ActionState;
		// Repeat, Charge and Hold lock facing and slow movement, so leaving any of them restores
		// free facing and full speed.
		if (actionState == ActionState.Repeat || actionState == ActionState.Charge || actionState == ActionState.Hold)
		{
			m_bFixDir = false;
			m_bFixDirFirst = false;
			m_MoveSpeedRate_Action = 1f;
		}
		m_ActionState = act_state;
		m_ActionPhase = 0;
		// Clearing the type here is why updateOperate assigns m_ActionType after calling this.
		m_ActionType = ActionType.Invalid;
		m_ActionAngle = 0;
		m_ChargeTimer = 0f;
		m_bFirstWait = true;
		switch (act_state)
		{
		case ActionState.Repeat:
			m_bFixDir = true;
			m_bFixDirFirst = true;
			m_MoveSpeedRate_Action = 0.5f;
			break;
		case ActionState.Charge:
			m_bFixDir = true;
			m_bFixDirFirst = true;
			m_MoveSpeedRate_Action = 0.75f;
			break;
		case ActionState.Hold:
			m_bFixDir = true;
			m_bFixDirFirst = true;
			m_MoveSpeedRate_Action = 0.75f;
			break;
		}
	}

	/// <summary>
	/// Keeps or drops the locked target and eases the lock icon toward it; new targets are searched
	/// only in Game mode, unpaused, with auto lock-on enabled.
	/// </summary>
	private void updateTargetLock()
	{
		bool bSearch = true;
		// A dead target is released first so the search below can pick a new one in the same
		// frame.
		if (m_Target != null && m_Target.isDead())
		{
			releaseAutoLockTarget();
		}
		if (PlayData.isGamePause() || getMode() == Mode.Event)
		{
			if (m_Target != null)
			{
				releaseAutoLockTarget();
			}
			bSearch = false;
		}
		if (bSearch)
		{
			if (m_Target == null)
			{
				if (PlayData.isEnableAutoLockOn())
				{
					// Searches enemies and generators with 50 and 350, the same values as
					// AUTO_LOCK_SEARCH_ANGLE_FIRST and AUTO_LOCK_SEARCH_DISTANCE.
					ObjectBase nearObject = ObjectMan.getInstance().getNearObject(ObjectType.Enemy, ObjectType.Generator, this, 50f, 350f);
					if (nearObject != null)
					{
						setTarget(nearObject);
						for (int i = 0; i < m_Anim_LockIcon.Length; i++)
						{
							m_Anim_LockIcon[i].resetFrame();
						}
						// If the icon had fully faded, it restarts from the player's position and
						// slides out to the new target.
						if (m_LockIconFade.getValue(0) == 0f)
						{
							m_LockIconPos.X = m_Pos.X;
							m_LockIconPos.Y = m_Pos.Y;
							m_LockIconPos.Z = m_Pos.Z;
						}
						m_LockIconFade.abort();
						m_LockIconFade.startFade_Time1(0.1f, 1f);
					}
				}
			}
			else
			{
				// An existing lock survives while the target stays within 60 degrees of the facing
				// direction, widened to 75 while an action is running.
				float searchAngle = ((m_ActionState == ActionState.Idle) ? 60f : 75f);
				Vector2 dirVec = TelvefenWork.Vector2.work1;
				Vector2 targetVec = TelvefenWork.Vector2.work2;
				dirVec.X = m_DirVec.X;
				dirVec.Y = m_DirVec.Y;
				TelvefenMath.Vector2.getDirectionVector(ref targetVec, m_Pos, m_Target.getPos());
				float vectorAngleRad = TelvefenMath.Vector2.getVectorAngleRad(dirVec, targetVec);
				// A float.MaxValue angle is not treated as out of range, so the lock is kept in
				// that case.
				if (vectorAngleRad != float.MaxValue && global::System.Math.Abs(vectorAngleRad) > TelvefenUtility.DegToRad(searchAngle))
				{
					releaseAutoLockTarget();
				}
			}
		}
		if (m_Target != null)
		{
			Vector3 pos = m_Target.getPos();
			Vector3 iconTargetPos = TelvefenWork.Vector3.work1;
			Vector2 diff = TelvefenWork.Vector2.work1;
			iconTargetPos.X = pos.X;
			iconTargetPos.Y = pos.Y;
			iconTargetPos.Z = pos.Z + m_Target.getObjectData().m_BaseHeight;
			diff.X = m_LockIconPos.X - iconTargetPos.X;
			diff.Y = m_LockIconPos.Y - iconTargetPos.Y;
			// The icon closes 25% of the gap each frame, so 100 units become 75 then 56.25; once
			// the XY gap is within 1 unit it snaps exactly onto the target, height included.
			if (diff.LengthSquared() > 1f)
			{
				m_LockIconPos.X += (iconTargetPos.X - m_LockIconPos.X) * 0.25f;
				m_LockIconPos.Y += (iconTargetPos.Y - m_LockIconPos.Y) * 0.25f;
				m_LockIconPos.Z += (iconTargetPos.Z - m_LockIconPos.Z) * 0.25f;
			}
			else
			{
				m_LockIconPos.X = iconTargetPos.X;
				m_LockIconPos.Y = iconTargetPos.Y;
				m_LockIconPos.Z = iconTargetPos.Z;
			}
		}
		// The fade advances every frame, but the icon animations only while the icon is at least
		// partly visible.
		m_LockIconFade.onUpdate();
		if (!(m_LockIconFade.getValue(0) <= 0f))
		{
			for (int j = 0; j < m_Anim_LockIcon.Length; j++)
			{
				m_Anim_LockIcon[j].onUpdate();
			}
		}
	}

	/// <summary>
	/// Reads the pad: L toggles auto lock-on, movement builds up a dash, skill buttons start
	/// actions, and R uses the equipped item.
	/// </summary>
	private void updateOperate()
	{
		if (isEnableOperate())
		{
			operatePeripheral();
			// Turning auto lock-on off also drops the current target, and the guidance display is
			// told about the change.
			if (TelvefenVirtualPad.isTrigger(BtnID.L))
			{
				bool bAutoLock = PlayData.isEnableAutoLockOn();
				bAutoLock = !bAutoLock;
				PlayData.setEnableAutoLockOn(bAutoLock);
				if (!bAutoLock)
				{
					releaseAutoLockTarget();
				}
				Guidance instance = Guidance.getInstance();
				if (instance != null)
				{
					instance.procEvent(Guidance.EventID.ChangeAutoLockOn);
				}
			}
			// Dashing needs uninterrupted movement for 1 s with no action; stopping or starting an
			// action cancels it and restarts the count.
			if (m_ActionState == ActionState.Idle && !m_Move.IsZero())
			{
				if (!m_bDash)
				{
					m_DashWaitTimer += TelvefenSystem.getFrameTimeF();
					if (m_DashWaitTimer >= 1f)
					{
						m_DashWaitTimer = 0f;
						m_DashEffectTimer = 0f;
						m_bDash = true;
					}
				}
			}
			else
			{
				m_DashWaitTimer = 0f;
				m_DashEffectTimer = 0f;
				m_bDash = false;
			}
			if (m_bDash)
			{
				m_DashEffectTimer -= TelvefenSystem.getFrameTimeF();
				if (m_DashEffectTimer <= 0f)
				{
					Object_Effect object_Effect = ObjectMan.getInstance().addEffect(EffectID.DashSmoke_01, 1000, 0f);
					if (object_Effect != null)
					{
						object_Effect.setPos(m_Pos.X + TelvefenUtility.RAND_MM(-5, 5), m_Pos.Y + TelvefenUtility.RAND_MM(-5, 5), m_Pos.Z + TelvefenUtility.RAND_MM(-5, 5));
					}
					// Puffs come every 0.1 to 0.2 s, each placed up to 5 units off the player on
					// each axis.
					m_DashEffectTimer = 0.1f + 0.1f * TelvefenUtility.getRandRate();
				}
			}
			if (m_ActionState == ActionState.Idle)
			{
				// New actions start only from Idle; if several skill buttons trigger in the same
				// frame, the last type in the loop wins because each call replaces the previous
				// action state.
				for (int i = 0; i < 4; i++)
				{
					ActionType actionType = (ActionType)i;
					DBSkillData skillDataFromActionType = PlayData.getSkillDataFromActionType(actionType);
					BtnID btnID = PlayData.getBtnID(actionType);
					if (btnID != BtnID.Invalid && TelvefenVirtualPad.isTrigger(btnID) && PlayData.isUsableSkillFromActionType(actionType))
					{
						ActionState act_state = ActionState.Invalid;
						switch (skillDataFromActionType.m_InputType)
						{
						case InputType.One:
							act_state = ActionState.One;
							break;
						case InputType.Repeat:
							act_state = ActionState.Repeat;
							break;
						case InputType.Charge:
							act_state = ActionState.Charge;
							break;
						case InputType.Hold:
							act_state = ActionState.Hold;
							break;
						}
						// The skill's input type picks how the button is handled; the shot angle
						// is taken from the current facing.
						changeActionState(act_state);
						m_ActionType = actionType;
						m_ActionAngle = getAngleFromCharaDir(m_CharaDir);
					}
				}
			}
		}
		// Item use is checked separately from isEnableOperate and has its own conditions in
		// isEnableUseItem.
		if (isEnableUseItem() && TelvefenVirtualPad.isTrigger(BtnID.R))
		{
			useItem();
		}
	}

	/// <summary>
	/// Appear sequence: 1 s hidden while the effect plays, then a 0.4 s stretch-in, then 0.5 s
	/// before returning to Game mode.
	/// </summary>
	private void updateState_Appear()
	{
		float frameTimeF = TelvefenSystem.getFrameTimeF();
		switch (m_StatePhase)
		{
		// The short invincibility set here starts with the sequence; State already blocks damage
		// while appearing.
		case 0:
		{
			setVisible(bVisible: false);
			setScale(0f, 2f);
			setAlpha(0f);
			m_InvincibleTimer = 0.5f;
			m_InvincibleCount = 0;
			Object_Effect object_Effect = ObjectMan.getInstance().addEffect(EffectID.PlayerAppear, 1000, 0f);
			if (object_Effect != null)
			{
				object_Effect.setRideObject(this);
			}
			setReferenceObject(RefObjID.Effect_Appear, object_Effect);
			m_StateTimer = 1f;
			m_StatePhase++;
			break;
		}
		case 1:
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				TelvefenSoundMan.playSe(SeID.warp_1, m_Pos, 1f);
				setVisible(bVisible: true);
				m_StateTimer = 0.4f;
				m_StatePhase++;
			}
			break;
		case 2:
		{
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				setScale(1f, 1f);
				setAlpha(1f);
				m_StateTimer = 0.5f;
				m_StatePhase++;
				break;
			}
			// rate goes 0 to 1 as the 0.4 s runs down; halfway (timer 0.2) gives scale 0.5 × 1.5
			// and alpha 0.5.
			float rate = 1f - m_StateTimer / 0.4f;
			float scaleX = 0f + 1f * rate;
			float scaleY = 2f + -1f * rate;
			float alpha = rate;
			setScale(scaleX, scaleY);
			setAlpha(alpha);
			break;
		}
		case 3:
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				setReferenceObject(RefObjID.Effect_Appear, null);
				// Through changeMode this also moves State to Idle, ending the sequence.
				changeMode(Mode.Game);
			}
			break;
		}
	}

	/// <summary>
	/// Goal sequence: the reverse of appearing, ending hidden with all references and satellites
	/// cleared and State back to Idle through changeMode.
	/// </summary>
	private void updateState_Goal()
	{
		float frameTimeF = TelvefenSystem.getFrameTimeF();
		switch (m_StatePhase)
		{
		case 0:
		{
			setScale(1f, 1f);
			setAlpha(1f);
			Object_Effect object_Effect = ObjectMan.getInstance().addEffect(EffectID.PlayerDisappear, 1000, 0f);
			if (object_Effect != null)
			{
				object_Effect.setRideObject(this);
				setReferenceObject(RefObjID.Effect_Appear, object_Effect);
			}
			m_StateTimer = 1f;
			m_StatePhase++;
			break;
		}
		case 1:
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				TelvefenSoundMan.playSe(SeID.warp_1, m_Pos, 1f);
				setReferenceObject(RefObjID.Effect_Appear, null);
				m_StateTimer = 0.4f;
				m_StatePhase++;
			}
			break;
		case 2:
		{
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				setScale(0f, 2f);
				setAlpha(0f);
				m_StateTimer = 0.5f;
				m_StatePhase++;
				break;
			}
			float rate = 1f - m_StateTimer / 0.4f;
			float scaleX = 1f + -1f * rate;
			float scaleY = 1f + 1f * rate;
			float alpha = 1f - rate;
			setScale(scaleX, scaleY);
			setAlpha(alpha);
			break;
		}
		case 3:
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				// Releasing every reference also ends the satellite effects before their slot data
				// is cleared.
				releaseReferenceObjectAll();
				for (int i = 0; i < m_SatelliteData.Length; i++)
				{
					clearSatelliteData(i);
				}
				setVisible(bVisible: false);
				changeMode(Mode.Game);
			}
			break;
		}
	}

	/// <summary>
	/// Shows the finish pose one frame after entering, then stays in phase 2, which has no case.
	/// </summary>
	private void updateState_StageClear()
	{
		float frameTimeF = TelvefenSystem.getFrameTimeF();
		switch (m_StatePhase)
		{
		// A zero timer makes phase 1 fire on the very next frame.
		case 0:
			m_StateTimer = 0f;
			m_StatePhase++;
			break;
		case 1:
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				setAnimState(AnimState.FinishPause);
				m_StatePhase++;
			}
			break;
		}
	}

	/// <summary>
	/// Game-over sequence: 1 s wait, 2 s surprised pose with effect and lock-on dropped, 0.4 s
	/// shrink-out, then 0.5 s before hiding and clearing like the goal sequence.
	/// </summary>
	private void updateState_GameOver()
	{
		float frameTimeF = TelvefenSystem.getFrameTimeF();
		switch (m_StatePhase)
		{
		case 0:
			m_StateTimer = 1f;
			m_StatePhase++;
			break;
		case 1:
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				setScale(1f, 1f);
				setAlpha(1f);
				releaseAutoLockTarget();
				Object_Effect object_Effect = ObjectMan.getInstance().addEffect(EffectID.PlayerGameOver, 1000, 0f);
				if (object_Effect != null)
				{
					object_Effect.setRideObject(this);
					setReferenceObject(RefObjID.Effect_Appear, object_Effect);
				}
				setAnimState(AnimState.Surprise);
				m_StateTimer = 2f;
				m_StatePhase++;
			}
			break;
		case 2:
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				TelvefenSoundMan.playSe(SeID.warp_1, m_Pos, 1f);
				setReferenceObject(RefObjID.Effect_Appear, null);
				m_StateTimer = 0.4f;
				m_StatePhase++;
			}
			break;
		case 3:
		{
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				setScale(0f, 2f);
				setAlpha(0f);
				m_StateTimer = 0.5f;
				m_StatePhase++;
				break;
			}
			float rate = 1f - m_StateTimer / 0.4f;
			float scaleX = 1f + -1f * rate;
			float scaleY = 1f + 1f * rate;
			float alpha = 1f - rate;
			setScale(scaleX, scaleY);
			setAlpha(alpha);
			break;
		}
		case 4:
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				releaseReferenceObjectAll();
				for (int i = 0; i < m_SatelliteData.Length; i++)
				{
					clearSatelliteData(i);
				}
				setVisible(bVisible: false);
				changeMode(Mode.Game);
			}
			break;
		}
	}

	private void updateState_ChangeAnimState()
	{
	}

	/// <summary>
	/// Warp sequence of about 1.5 s: 0.2 s pause, 0.3 s shrink-out, 0.2 s hidden, jump to
	/// m_WarpPos, 0.3 s, 0.3 s grow-in, 0.2 s, then back to Game mode with 0.5 s invincibility.
	/// </summary>
	private void updateState_Warp()
	{
		float frameTimeF = TelvefenSystem.getFrameTimeF();
		switch (m_StatePhase)
		{
		case 0:
			setScale(1f, 1f);
			setAlpha(1f);
			// Event mode blocks input and damage for the whole warp; changeMode leaves State as
			// Warp here.
			changeMode(Mode.Event);
			m_StateTimer = 0.2f;
			m_StatePhase++;
			break;
		case 1:
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				TelvefenSoundMan.playSe(SeID.warp_2, m_Pos, 1f);
				m_StateTimer = 0.3f;
				m_StatePhase++;
			}
			break;
		case 2:
		{
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				setScale(0f, 2f);
				setAlpha(0f);
				m_StateTimer = 0.2f;
				m_StatePhase++;
				break;
			}
			float rate = 1f - m_StateTimer / 0.3f;
			float scaleX = 1f + -1f * rate;
			float scaleY = 1f + 1f * rate;
			float alpha = 1f - rate;
			setScale(scaleX, scaleY);
			setAlpha(alpha);
			break;
		}
		case 3:
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				// Updating the previous position too makes the jump count as a teleport rather
				// than movement from the old spot.
				setPos(m_WarpPos);
				updatePosPrev();
				m_StateTimer = 0.3f;
				m_StatePhase++;
			}
			break;
		case 4:
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				setScale(0f, 2f);
				setAlpha(0f);
				TelvefenSoundMan.playSe(SeID.warp_2, m_Pos, 1f);
				m_StateTimer = 0.3f;
				m_StatePhase++;
			}
			break;
		case 5:
		{
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				setScale(1f, 1f);
				setAlpha(1f);
				m_StateTimer = 0.2f;
				m_StatePhase++;
				break;
			}
			float rate = 1f - m_StateTimer / 0.3f;
			float scaleX = 0f + 1f * rate;
			float scaleY = 2f + -1f * rate;
			float alpha = rate;
			setScale(scaleX, scaleY);
			setAlpha(alpha);
			break;
		}
		case 6:
			m_StateTimer -= frameTimeF;
			if (m_StateTimer <= 0f)
			{
				m_InvincibleTimer = 0.5f;
				m_InvincibleCount = 0;
				// changeMode does not reset State while warping, so State is set to Idle
				// explicitly.
				changeMode(Mode.Game);
				changeState(State.Idle);
			}
			break;
		}
	}

	/// <summary>
	/// In the Idle state the current action state decides which handler runs this frame.
	/// </summary>
	private void updateState_Idle()
	{
		switch (m_ActionState)
		{
		case ActionState.Idle:
			updateActionState_Idle();
			break;
		case ActionState.One:
			updateActionState_One();
			break;
		case ActionState.Repeat:
			updateActionState_Repeat();
			break;
		case ActionState.Charge:
			updateActionState_Charge();
			break;
		case ActionState.Hold:
			updateActionState_Hold();
			break;
		}
	}

	private void updateActionState_Idle()
	{
	}

	/// <summary>
	/// Single press: fires once if both cooldowns have expired, otherwise the press is dropped;
	/// either way the action ends in the same frame.
	/// </summary>
	private void updateActionState_One()
	{
		if (isUsableActionTimer(m_ActionType))
		{
			createBulletFromActionType(m_ActionType, m_ActionAngle, ChargeLevel.Invalid);
			m_ActionTimer = 0.3f;
			DBSkillData skillDataFromActionType = PlayData.getSkillDataFromActionType(m_ActionType);
			m_ActionTimerEach[(int)m_ActionType] = skillDataFromActionType.m_Interval;
		}
		else
		{
			// A press blocked by cooldown also restarts MP regeneration.
			m_RecoveryTimerMp = 0f;
		}
		changeActionState(ActionState.Idle);
	}

	/// <summary>
	/// Fires repeatedly while the button is held, waiting for cooldowns first; the gap after the
	/// first shot is 1.25 times the skill interval, later gaps are the plain interval.
	/// </summary>
	private void updateActionState_Repeat()
	{
		BtnID btnID = PlayData.getBtnID(m_ActionType);
		if (!isEnableOperate() || !TelvefenVirtualPad.isOn(btnID))
		{
			changeActionState(ActionState.Idle);
		}
		else
		{
			if (m_bFirstWait && isUsableActionTimer(m_ActionType))
			{
				m_bFirstWait = false;
			}
			if (!m_bFirstWait)
			{
				// Sampled before the switch, so phases 101 and 301 test the per-action cooldown as
				// it stood at the start of this frame.
				float interval = m_ActionTimerEach[(int)m_ActionType];
				switch (m_ActionPhase)
				{
				case 0:
				case 200:
					if (PlayData.isUsableSkillFromActionType(m_ActionType))
					{
						createBulletFromActionType(m_ActionType, m_ActionAngle, ChargeLevel.Invalid);
						if (m_ActionPhase == 0)
						{
							m_ActionPhase = 100;
						}
						else
						{
							m_ActionPhase = 300;
						}
					}
					break;
				case 100:
				case 300:
				{
					m_ActionTimer = 0.3f;
					DBSkillData skillDataFromActionType = PlayData.getSkillDataFromActionType(m_ActionType);
					// Interval 0.4 gives a 0.5 s gap after the first shot and 0.4 s after each
					// later one.
					interval = ((m_ActionPhase != 100) ? skillDataFromActionType.m_Interval : (skillDataFromActionType.m_Interval * 1.25f));
					m_ActionTimerEach[(int)m_ActionType] = interval;
					m_ActionPhase++;
					break;
				}
				case 101:
				case 301:
					// Phases 0 and 200 retry every frame while the skill is unusable, so holding
					// the button keeps trying without leaving the state.
					if (interval <= 0f)
					{
						m_ActionPhase = 200;
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Charges while the button is held and fires on release with a level from 0 to 3; releasing
	/// before the cooldowns expire cancels without a shot.
	/// </summary>
	private void updateActionState_Charge()
	{
		BtnID btnID = PlayData.getBtnID(m_ActionType);
		if (m_bFirstWait)
		{
			if (isUsableActionTimer(m_ActionType))
			{
				m_bFirstWait = false;
			}
			else if (!TelvefenVirtualPad.isOn(btnID))
			{
				changeActionState(ActionState.Idle);
				return;
			}
		}
		if (m_bFirstWait)
		{
			return;
		}
		bool bOn = TelvefenVirtualPad.isOn(btnID);
		bool bOperate = isEnableOperate();
		if (bOn && bOperate)
		{
			bool bFirst = m_ChargeTimer == 0f;
			// Level = (int)((time − 0.01) / 0.6); 1.25 s gives 2, and the cap of 2.4 s gives 3; at
			// time 0 the quotient truncates to 0.
			ChargeLevel chargeLevel = (ChargeLevel)(int)((m_ChargeTimer - 0.01f) / 0.6f);
			ObjectBase referenceObject = getReferenceObject(RefObjID.Effect_Cluster);
			m_ChargeTimer += TelvefenSystem.getFrameTimeF();
			if (m_ChargeTimer > 2.4f)
			{
				m_ChargeTimer = 2.4f;
			}
			// The charge glow appears after 0.3 s and grows from 0.6 to 1.0 scale as the timer
			// reaches 2.4.
			if (m_ChargeTimer >= 0.3f && referenceObject == null)
			{
				referenceObject = ObjectMan.getInstance().addEffect(EffectID.Cluster, 1000, 0f);
				if (referenceObject != null)
				{
					referenceObject.setPosOffset(0f, 0f, m_ObjData.m_BaseHeight);
					referenceObject.setRideObject(this);
					setReferenceObject(RefObjID.Effect_Cluster, referenceObject);
				}
			}
			if (referenceObject != null)
			{
				float scale = 0.6f + 0.4f * (m_ChargeTimer / 2.4f);
				referenceObject.setScale(scale);
			}
			ChargeLevel chargeLevel2 = (ChargeLevel)(int)((m_ChargeTimer - 0.01f) / 0.6f);
			// On each level step a burst and a sound play, chosen from the level before the step;
			// steps 0→1, 1→2, 2→3 use pitch 0.6, 0.8 and 1.0.
			if (!bFirst && chargeLevel != chargeLevel2)
			{
				EffectID obj_id = EffectID.Charge_Lv1 + (int)chargeLevel;
				referenceObject = ObjectMan.getInstance().addEffect(obj_id, 1000, 0f);
				if (referenceObject != null)
				{
					referenceObject.setPosOffset(0f, 0f, m_ObjData.m_BaseHeight);
					referenceObject.setRideObject(this);
				}
				float pitch = 0.8f + 0.2f * (float)((int)chargeLevel - 1);
				TelvefenSoundMan.playSe(SeID.charge, m_Pos, pitch);
			}
		}
		else
		{
			// Losing control while charging ends the action without firing; the glow is removed in
			// both cases.
			if (bOperate)
			{
				ChargeLevel chargeLevel3 = (ChargeLevel)(int)((m_ChargeTimer - 0.01f) / 0.6f);
				chargeLevel3 = (ChargeLevel)TelvefenUtility.LIMIT_I((int)chargeLevel3, 0, 3);
				createBulletFromActionType(m_ActionType, m_ActionAngle, chargeLevel3);
				m_ActionTimer = 0.3f;
				DBSkillData skillDataFromActionType = PlayData.getSkillDataFromActionType(m_ActionType);
				m_ActionTimerEach[(int)m_ActionType] = skillDataFromActionType.m_Interval;
			}
			setReferenceObject(RefObjID.Effect_Cluster, null);
			changeActionState(ActionState.Idle);
		}
	}

	/// <summary>
	/// Keeps a held bullet alive while the button is held, paying MP again each skill interval;
	/// releasing or losing control drops the bullet.
	/// </summary>
	private void updateActionState_Hold()
	{
		BtnID btnID = PlayData.getBtnID(m_ActionType);
		float interval = m_ActionTimerEach[(int)m_ActionType];
		bool bOn = TelvefenVirtualPad.isOn(btnID);
		bool bOperate = isEnableOperate();
		// Dropping the Bullet_Hold reference is what removes the held bullet.
		if (!bOn || !bOperate)
		{
			setReferenceObject(RefObjID.Bullet_Hold, null);
			changeActionState(ActionState.Idle);
		}
		else
		{
			if (m_bFirstWait && isUsableActionTimer(m_ActionType))
			{
				m_bFirstWait = false;
			}
			if (m_bFirstWait)
			{
				return;
			}
			switch (m_ActionPhase)
			{
			// Phase 0 starts the interval, phase 1 waits it out, phase 100 creates the bullet or
			// charges upkeep, then the cycle repeats.
			case 0:
			{
				m_ActionTimer = 0.3f;
				DBSkillData skillDataFromActionType = PlayData.getSkillDataFromActionType(m_ActionType);
				m_ActionTimerEach[(int)m_ActionType] = skillDataFromActionType.m_Interval;
				m_ActionPhase++;
				break;
			}
			case 1:
				if (interval <= 0f)
				{
					m_ActionPhase = 100;
				}
				break;
			case 100:
			{
				ObjectBase referenceObject = getReferenceObject(RefObjID.Bullet_Hold);
				// Without a held bullet a new one is created (paying full cost); with one, only
				// the truncated upkeep from useMp is charged. If the skill becomes unusable, the
				// held bullet is dropped and phase 100 retries next frame.
				if (PlayData.isUsableSkillFromActionType(m_ActionType))
				{
					if (referenceObject == null)
					{
						createBulletFromActionType(m_ActionType, m_ActionAngle, ChargeLevel.Invalid);
					}
					else
					{
						useMp(m_ActionType);
					}
					m_ActionPhase = 0;
				}
				else if (referenceObject != null)
				{
					setReferenceObject(RefObjID.Bullet_Hold, null);
				}
				break;
			}
			}
		}
	}

	/// <summary>
	/// Satellite reference slots map back to satellite index (int)ro_id − 3, the inverse of
	/// addSatellite's (RefObjID)(3 + j); other slots go to the base.
	/// </summary>
	protected override void procReleaseReferenceObject(RefObjID ro_id)
	{
		switch (ro_id)
		{
		case RefObjID.Effect_Satellite1:
		case RefObjID.Effect_Satellite2:
		case RefObjID.Effect_Satellite3:
		case RefObjID.Effect_Satellite4:
		case RefObjID.Effect_Satellite5:
		case RefObjID.Effect_Satellite6:
		case RefObjID.Effect_Satellite7:
			// The slot data is cleared before the effect is ended.
			clearSatelliteData((int)ro_id - 3);
			getReferenceObject(ro_id).end(EndType.None);
			break;
		default:
			base.procReleaseReferenceObject(ro_id);
			break;
		}
	}

	/// <summary>
	/// Shooting is allowed only in the Idle state.
	/// </summary>
	private bool isEnableShot()
	{
		if (m_State != State.Idle)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Poison or burn stops HP regeneration.
	/// </summary>
	private bool isEnableRecoveryHp()
	{
		if (m_AbnormalStatus.isValid(AbnormalStatusType.Poison))
		{
			return false;
		}
		if (m_AbnormalStatus.isValid(AbnormalStatusType.Burn))
		{
			return false;
		}
		return true;
	}

	private bool isEnableRecoveryMp()
	{
		return true;
	}

	/// <summary>
	/// Clears the target and fades the lock icon out over 0.1 s; does nothing when no target is
	/// locked.
	/// </summary>
	private void releaseAutoLockTarget()
	{
		if (m_Target != null)
		{
			setTarget(null);
			m_LockIconFade.abort();
			m_LockIconFade.startFade_Time1(0.1f, 0f);
		}
	}

	/// <summary>
	/// Creates the skill's projectile or pattern for one action and returns whether it did; MP is
	/// charged only on success, and lacking MP restarts MP regeneration.
	/// </summary>
	private bool createBulletFromActionType(ActionType act_type, int angle_base, ChargeLevel c_lv)
	{
		bool result = false;
		SkillID skillIDFromActionType = PlayData.getSkillIDFromActionType(act_type);
		if (skillIDFromActionType == SkillID.Invalid)
		{
			return result;
		}
		PlayerStatusData playerStatusData = PlayData.getPlayerStatusData();
		DBSkillData skillData = DBParam.getSkillData(skillIDFromActionType);
		// Cost is UseMP × m_UseMpRate without rounding, compared against current MP.
		float useMpValue = skillData.m_UseMP * playerStatusData.m_UseMpRate;
		if (playerStatusData.m_Mp >= useMpValue)
		{
			ActionGrade actionGradeFromActionType = PlayData.getActionGradeFromActionType(act_type);
			float skillRate = playerStatusData.getSkillRate(actionGradeFromActionType);
			int angle = angle_base;
			// A locked target overrides the facing angle with the angle in degrees from the +X
			// axis to the target.
			if (m_Target != null)
			{
				Vector3 pos = m_Target.getPos();
				Vector2 baseVec = TelvefenWork.Vector2.work1;
				Vector2 targetVec = TelvefenWork.Vector2.work2;
				baseVec.X = 1f;
				baseVec.Y = 0f;
				targetVec.X = pos.X - m_Pos.X;
				targetVec.Y = pos.Y - m_Pos.Y;
				TelvefenMath.Vector2.normalize(ref targetVec);
				angle = (int)TelvefenUtility.RadToDeg(TelvefenMath.Vector2.getVectorAngleRad(baseVec, targetVec));
			}
			// Random spread of up to ±m_RandomAngle degrees is added after aiming.
			if (skillData.m_RandomAngle > 0)
			{
				angle += TelvefenUtility.RAND_MM(-skillData.m_RandomAngle, skillData.m_RandomAngle);
			}
			switch (skillIDFromActionType)
			{
			case SkillID.Satellite_Lv1:
			case SkillID.Satellite_Lv2:
			case SkillID.Satellite_Lv3:
				result = addSatellite(playerStatusData, skillData, skillIDFromActionType, skillRate);
				break;
			case SkillID.IceWall_Lv1:
			case SkillID.IceWall_Lv2:
			case SkillID.IceWall_Lv3:
				createBullet_IceWall(playerStatusData, skillData, angle, skillRate);
				result = true;
				break;
			case SkillID.Lightning_Lv1:
			case SkillID.Lightning_Lv2:
			case SkillID.Lightning_Lv3:
				createBullet_Lightning(playerStatusData, skillData, skillRate, c_lv);
				result = true;
				break;
			default:
			{
				int randX = TelvefenUtility.RAND_MM(-skillData.m_RandomPosX, skillData.m_RandomPosX);
				int randY = TelvefenUtility.RAND_MM(-skillData.m_RandomPosY, skillData.m_RandomPosY);
				int obj_id = ((c_lv == ChargeLevel.Invalid) ? skillData.m_ObjectID : (skillData.m_ObjectID + (int)c_lv));
				ObjectSubType object_subType = ObjectSubType.Invalid;
				// Before a gravity field is placed, every existing bullet with the same per-grade
				// subtype (2000 + grade) is ended, so one field per grade exists at a time.
				if (skillIDFromActionType == SkillID.GravityField_Lv1 || skillIDFromActionType == SkillID.GravityField_Lv2 || skillIDFromActionType == SkillID.GravityField_Lv3)
				{
					object_subType = (ObjectSubType)(2000 + (int)actionGradeFromActionType);
					ObjectMan instance = ObjectMan.getInstance();
					ObjectArray objectArrayFromObjectSubType = instance.getObjectArrayFromObjectSubType(ObjectType.Bullet, object_subType);
					for (int i = 0; i < objectArrayFromObjectSubType.getNum(); i++)
					{
						objectArrayFromObjectSubType.getObject(i).end(EndType.None);
					}
				}
				Object_Bullet object_Bullet = createBullet_Simple(obj_id, m_Pos.X + randX, m_Pos.Y + randY, m_Pos.Z + m_ObjData.m_BaseHeight, object_subType, angle, 0f);
				if (object_Bullet == null)
				{
					break;
				}
				object_Bullet.setAttackValue(playerStatusData.getAttack(), skillRate, playerStatusData.m_DamageRandomRate);
				if (m_Target != null)
				{
					object_Bullet.setTarget(m_Target);
				}
				// An unlocked magic ray gets a target point straight ahead at half the
				// projectile's travel distance.
				if (m_Target == null && (skillIDFromActionType == SkillID.MagicRay_Lv1 || skillIDFromActionType == SkillID.MagicRay_Lv2 || skillIDFromActionType == SkillID.MagicRay_Lv3))
				{
					Vector2 dirVec = TelvefenWork.Vector2.work1;
					Vector3 targetPos = TelvefenWork.Vector3.work1;
					DBObjectData objectData = DBParam.getObjectData(skillData.m_ObjectID);
					getDirVectorFromCharaDir(ref dirVec, m_CharaDir);
					// With speed 4 and FPS_60F_F × lifetime = 60, distance = 4 × 60 × 0.5 = 120
					// units.
					float distance = objectData.m_MoveSpeed * (TelvefenDef.FPS_60F_F * objectData.m_LifeTime * 0.5f);
					dirVec.X *= distance;
					dirVec.Y *= distance;
					targetPos.X = m_Pos.X + dirVec.X;
					targetPos.Y = m_Pos.Y + dirVec.Y;
					targetPos.Z = m_Pos.Z;
					object_Bullet.setTargetPos(targetPos);
				}
				// ThunderShock bullets become the held bullet: pinned to the player by
				// onUpdatePost and offset along the facing by m_Shift × m_BaseScale at body
				// height.
				if (skillIDFromActionType == SkillID.ThunderShock_Lv1 || skillIDFromActionType == SkillID.ThunderShock_Lv2 || skillIDFromActionType == SkillID.ThunderShock_Lv3)
				{
					setReferenceObject(RefObjID.Bullet_Hold, object_Bullet);
					object_Bullet.setPos(m_Pos);
					Vector2 offset = TelvefenWork.Vector2.work1;
					DBObjectData objectData2 = DBParam.getObjectData(skillData.m_ObjectID);
					getDirVectorFromCharaDir(ref offset, m_CharaDir);
					offset.X *= objectData2.m_Shift * objectData2.m_BaseScale;
					offset.Y *= objectData2.m_Shift * objectData2.m_BaseScale;
					object_Bullet.setPosOffset(offset.X, offset.Y, m_ObjData.m_BaseHeight);
				}
				result = true;
				break;
			}
			}
			// Satellite creation can fail when the maximum count is reached, and then no MP is
			// spent.
			if (result)
			{
				useMp(useMpValue);
			}
		}
		else
		{
			m_RecoveryTimerMp = 0f;
		}
		return result;
	}

	/// <summary>
	/// Builds an ice wall of pieces along the aim line, from the player out to the skill's reach or
	/// the first map hit, each piece a little later than the previous.
	/// </summary>
	private void createBullet_IceWall(PlayerStatusData psd, DBSkillData sd, int angle, float skill_rate)
	{
		Vector3 endPos = TelvefenWork.Vector3.work1;
		// The wall piece's object id is derived from the skill object id by a fixed offset.
		int obj_id = 74 + (sd.m_ObjectID - 44);
		DBObjectData objectData = DBParam.getObjectData(sd.m_ObjectID);
		// Reach is move speed × (FPS_60F_F × lifetime), the full travel distance of the skill
		// object.
		float distance = objectData.m_MoveSpeed * (TelvefenDef.FPS_60F_F * objectData.m_LifeTime);
		float attack_Sub = objectData.m_Attack_Sub;
		DBObjectData objectData2 = DBParam.getObjectData(obj_id);
		float wallW = objectData2.m_ColCharaW * objectData2.m_BaseScale;
		Vector2 moveVec = TelvefenWork.Vector2.work1;
		Vector3 hitPos = TelvefenWork.Vector3.work2;
		Vector3 startPos = TelvefenWork.Vector3.work3;
		Vector3 goalPos = TelvefenWork.Vector3.work4;
		moveVec.X = distance;
		moveVec.Y = 0f;
		TelvefenMath.Vector2.rotate(ref moveVec, TelvefenUtility.DegToRad(angle));
		startPos.X = m_Pos.X;
		startPos.Y = m_Pos.Y;
		startPos.Z = 0f;
		goalPos.X = m_Pos.X + moveVec.X;
		goalPos.Y = m_Pos.Y + moveVec.Y;
		goalPos.Z = 0f;
		// The line is cast on the ground plane (Z 0) against map collision; a hit shortens the
		// wall.
		if (Map.getInstance().checkThroughCollision(out hitPos, startPos, goalPos, 1.0f, MapCheckBit.Both|MapCheckBit.Ground))
		{
			endPos.X = hitPos.X;
			endPos.Y = hitPos.Y;
			endPos.Z = 0f;
		}
		else
		{
			endPos.X = goalPos.X;
			endPos.Y = goalPos.Y;
			endPos.Z = 0f;
		}
		float delay = 0f;
		float delayAdd = 0.02f;
		// Pieces are spaced 1.1 × piece width and appear 0.02 s apart.
		float spaceRate = 1.1f;
		Vector2 stepVec = TelvefenWork.Vector2.work1;
		Vector2 restVec = TelvefenWork.Vector2.work2;
		Vector2 curPos = TelvefenWork.Vector2.work3;
		stepVec.X = endPos.X - m_Pos.X;
		stepVec.Y = endPos.Y - m_Pos.Y;
		TelvefenMath.Vector2.normalize(ref stepVec);
		stepVec.X *= wallW * spaceRate;
		stepVec.Y *= wallW * spaceRate;
		curPos.X = m_Pos.X + stepVec.X;
		curPos.Y = m_Pos.Y + stepVec.Y;
		restVec.X = endPos.X - curPos.X;
		restVec.Y = endPos.Y - curPos.Y;
		float restLength = restVec.Length();
		// Pieces are placed while at least half a width remains; with width 20 and reach 100 the
		// step is 22 and pieces land at 22, 44, 66 and 88, stopping when the remainder goes from
		// 12 to −10.
		while (restLength >= wallW * 0.5f)
		{
			int randX = TelvefenUtility.RAND_MM(-sd.m_RandomPosX, sd.m_RandomPosX);
			int randY = TelvefenUtility.RAND_MM(-sd.m_RandomPosY, sd.m_RandomPosY);
			Object_Bullet object_Bullet = createBullet_Simple(obj_id, curPos.X + randX, curPos.Y + randY, 0f, ObjectSubType.Invalid, 0f, delay);
			if (object_Bullet != null)
			{
				object_Bullet.setAttackValue(psd.getAttack() + attack_Sub, skill_rate, psd.m_DamageRandomRate);
			}
			curPos.X += stepVec.X;
			curPos.Y += stepVec.Y;
			delay += delayAdd;
			restLength -= wallW * spaceRate;
		}
		TelvefenSoundMan.playSe(SeID.ice_wall, m_Pos, 1f);
	}

	/// <summary>
	/// Drops a number of strikes set by the charge level, 0.2 s apart, each at a shifted offset
	/// within the skill object's collision size.
	/// </summary>
	private void createBullet_Lightning(PlayerStatusData psd, DBSkillData sd, float skill_rate, ChargeLevel c_lv)
	{
		DBObjectData objectData = DBParam.getObjectData(sd.m_ObjectID);
		// The strike count and the strike object id both come from the charge level.
		int count = sd.m_Param[(int)c_lv];
		int obj_id = sd.m_ObjectID + (int)c_lv;
		float rangeW = objectData.m_ColCharaW;
		float rangeH = objectData.m_ColCharaH;
		float offsetX = rangeW * TelvefenUtility.getRandRate();
		float offsetY = rangeH * TelvefenUtility.getRandRate();
		float time = 0f;
		for (int i = 0; i < count; i++)
		{
			Object_Bullet object_Bullet = createBullet_Simple(obj_id, m_Pos.X + offsetX, m_Pos.Y + offsetY, m_Pos.Z + m_ObjData.m_BaseHeight, ObjectSubType.Invalid, 0f, time);
			if (object_Bullet != null)
			{
				object_Bullet.setAttackValue(psd.getAttack(), skill_rate, psd.m_DamageRandomRate);
			}
			// Offsets step by 0.65 W and 0.85 H and wrap by 2 W and 2 H on reaching W or H; with W
			// 10, X goes 3, 9.5, −4, 2.5.
			offsetX += rangeW * 0.65f;
			if (offsetX >= rangeW)
			{
				offsetX -= rangeW * 2f;
			}
			offsetY += rangeH * 0.85f;
			if (offsetY >= rangeH)
			{
				offsetY -= rangeH * 2f;
			}
			time += 0.2f;
		}
	}

	/// <summary>
	/// Starts a new satellite in the first free slot unless the number in use already reaches the
	/// skill's maximum; returns true only when one was created.
	/// </summary>
	private bool addSatellite(PlayerStatusData psd, DBSkillData sd, SkillID skill_id, float skill_rate)
	{
		int useNum = 0;
		int maxNum = sd.m_Param[0];
		for (int i = 0; i < m_SatelliteData.Length; i++)
		{
			if (m_SatelliteData[i].m_bUse)
			{
				useNum++;
			}
		}
		// The limit counts every active satellite, whatever skill level created it.
		if (useNum >= maxNum)
		{
			return false;
		}
		for (int j = 0; j < m_SatelliteData.Length; j++)
		{
			if (!m_SatelliteData[j].m_bUse)
			{
				DBObjectData objectData = DBParam.getObjectData(sd.m_ObjectID);
				SatelliteData satelliteData = m_SatelliteData[j];
				Object_Effect object_Effect = ObjectMan.getInstance().addEffect(EffectID.SatelliteBall, 1000, 0f);
				if (object_Effect != null)
				{
					object_Effect.setPos(m_Pos);
					object_Effect.setScale(objectData.m_BaseScale, objectData.m_BaseScale);
					// The level index (int)skill_id − 3 picks the orbit size and which
					// m_SatelliteRotate track the satellite follows.
					int level = (int)skill_id - 3;
					int satelliteNum = sd.m_Param[0];
					float lifeTime = sd.m_Param[1];
					satelliteData.m_SkillID = skill_id;
					satelliteData.m_SkillRate = skill_rate;
					satelliteData.m_LifeTime = lifeTime;
					// Orbit is an ellipse with X radius 40 + 10 × level and Y radius 0.8 of that;
					// level 1 gives 50 by 40.
					satelliteData.m_Distance.X = 40 + level * 10;
					satelliteData.m_Distance.Y = satelliteData.m_Distance.X * 0.8f;
					// Start angles spread the slots evenly in integer degrees: slot 2 of 5 gives
					// 720 / 5 = 144.
					satelliteData.m_Rotate = 360 * j / satelliteNum;
					satelliteData.m_Itpl.end();
					satelliteData.m_Itpl.setValue(0f);
					// The interpolation grows the orbit radius from 0 to full over 0.5 s.
					satelliteData.m_Itpl.start(TelvefenInterpolate.Type.Normal, 0f, 0.5f, 1f);
					satelliteData.m_bUse = true;
					setReferenceObject((RefObjID)(3 + j), object_Effect);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns slot idx to unused with all values zeroed; it does not end the effect object.
	/// </summary>
	private void clearSatelliteData(int idx)
	{
		SatelliteData satelliteData = m_SatelliteData[idx];
		satelliteData.m_SkillID = SkillID.Invalid;
		satelliteData.m_SkillRate = 0f;
		satelliteData.m_LifeTime = 0f;
		satelliteData.m_WaitTime = 0f;
		satelliteData.m_Rotate = 0f;
		satelliteData.m_Distance.X = 0f;
		satelliteData.m_Distance.Y = 0f;
		satelliteData.m_PosOffset.X = 0f;
		satelliteData.m_PosOffset.Y = 0f;
		satelliteData.m_PosOffset.Z = 0f;
		satelliteData.m_Itpl.end();
		satelliteData.m_Target = null;
		satelliteData.m_Angle = 0f;
		satelliteData.m_bUse = false;
	}

	/// <summary>
	/// Advances the shared orbit angles, then for each active satellite moves it on its ellipse and
	/// runs search, aim and fire; a satellite ends after firing once or when its lifetime runs out
	/// without finding a target.
	/// </summary>
	private void updateSatellite()
	{
		float frameTimeF = TelvefenSystem.getFrameTimeF();
		// Rotation speeds are 80, 100 and 110 degrees per second for the three tracks.
		for (int i = 0; i < m_SatelliteRotate.Length; i++)
		{
			float speed = 0f;
			switch (i)
			{
			case 0:
				speed = 80f;
				break;
			case 1:
				speed = 100f;
				break;
			case 2:
				speed = 110f;
				break;
			}
			m_SatelliteRotate[i] += frameTimeF * speed;
			if (m_SatelliteRotate[i] >= 360f)
			{
				m_SatelliteRotate[i] -= 360f;
			}
		}
		for (int j = 0; j < m_SatelliteData.Length; j++)
		{
			if (!m_SatelliteData[j].m_bUse)
			{
				continue;
			}
			bool bEnd = false;
			SatelliteData satelliteData = m_SatelliteData[j];
			ObjectBase referenceObject = getReferenceObject((RefObjID)(3 + j));
			if (satelliteData.m_Itpl.isBusy())
			{
				satelliteData.m_Itpl.onUpdate();
			}
			int level = (int)satelliteData.m_SkillID - 3;
			// Each satellite's angle is its start angle plus its level's shared rotation, so
			// satellites of one level keep their spacing.
			float rad = TelvefenUtility.DegToRad(satelliteData.m_Rotate + m_SatelliteRotate[level]);
			float value = satelliteData.m_Itpl.getValue();
			satelliteData.m_PosOffset.X = FMath.Cos(rad) * satelliteData.m_Distance.X * value;
			satelliteData.m_PosOffset.Y = FMath.Sin(rad) * satelliteData.m_Distance.Y * value;
			satelliteData.m_PosOffset.Z = m_ObjData.m_BaseHeight + 20f;
			if (!satelliteData.m_Itpl.isBusy())
			{
				// Search and fire start only after the grow-in interpolation has finished.
				if (satelliteData.m_WaitTime > 0f)
				{
					Vector3 pos = referenceObject.getPos();
					DBSkillData skillData = DBParam.getSkillData(m_SatelliteData[j].m_SkillID);
					if (satelliteData.m_Target != null)
					{
						DBObjectData objectData = DBParam.getObjectData(skillData.m_ObjectID);
						Vector2 vec = TelvefenWork.Vector2.work1;
						Vector3 targetPos = satelliteData.m_Target.getPos();
						vec.X = targetPos.X - pos.X;
						vec.Y = targetPos.Y - pos.Y;
						// A target that moves beyond half the bullet's travel distance is dropped,
						// but the satellite still fires at the last angle when the wait ends.
						float range = objectData.m_MoveSpeed * (TelvefenDef.FPS_60F_F * objectData.m_LifeTime * 0.5f);
						float distSq = vec.X * vec.X + vec.Y * vec.Y;
						float rangeSq = range * range;
						if (distSq > rangeSq)
						{
							satelliteData.m_Target = null;
						}
					}
					if (satelliteData.m_Target != null)
					{
						satelliteData.m_Angle = TelvefenMath.Vector2.getVectorAngleDegFromPos(pos, satelliteData.m_Target.getPos());
					}
					// After the 0.2 s aim delay it fires one bullet from its current position and
					// ends.
					satelliteData.m_WaitTime -= frameTimeF;
					if (satelliteData.m_WaitTime < 0f)
					{
						PlayerStatusData playerStatusData = PlayData.getPlayerStatusData();
						Object_Bullet object_Bullet = createBullet_Simple(skillData.m_ObjectID, pos.X, pos.Y, pos.Z, ObjectSubType.Invalid, satelliteData.m_Angle, 0f);
						if (object_Bullet != null)
						{
							object_Bullet.setAttackValue(playerStatusData.getAttack(), satelliteData.m_SkillRate, playerStatusData.m_DamageRandomRate);
						}
						satelliteData.m_WaitTime = 0f;
						bEnd = true;
					}
				}
				else
				{
					// Searches all around its own orbit position for the nearest enemy or
					// generator within half the bullet travel distance.
					Vector3 searchPos = TelvefenWork.Vector3.work1;
					ObjectMan instance = ObjectMan.getInstance();
					DBSkillData skillData2 = DBParam.getSkillData(m_SatelliteData[j].m_SkillID);
					DBObjectData objectData2 = DBParam.getObjectData(skillData2.m_ObjectID);
					searchPos.X = m_Pos.X + satelliteData.m_PosOffset.X;
					searchPos.Y = m_Pos.Y + satelliteData.m_PosOffset.Y;
					searchPos.Z = m_Pos.Z + satelliteData.m_PosOffset.Z;
					float searchRange = objectData2.m_MoveSpeed * (TelvefenDef.FPS_60F_F * objectData2.m_LifeTime * 0.5f);
					// The extra width argument is four times the bullet's map collision width.
					ObjectBase nearObject = instance.getNearObject(ObjectType.Enemy, ObjectType.Generator, null, searchPos, m_DirVec, 360f, searchRange, objectData2.m_ColMapW * 4);
					if (nearObject != null)
					{
						satelliteData.m_Angle = TelvefenMath.Vector2.getVectorAngleDegFromPos(searchPos, nearObject.getPos());
						satelliteData.m_Target = nearObject;
						satelliteData.m_WaitTime = 0.2f;
					}
					else
					{
						// Lifetime only drains on frames with nothing to shoot, so aiming does not
						// shorten it.
						m_SatelliteData[j].m_LifeTime -= frameTimeF;
						if (m_SatelliteData[j].m_LifeTime <= 0f)
						{
							bEnd = true;
						}
					}
				}
			}
			// A finished satellite's effect ends with Timeout, its reference is dropped and its
			// slot becomes free.
			if (bEnd)
			{
				referenceObject.end(EndType.Timeout);
				setReferenceObject((RefObjID)(3 + j), null);
				clearSatelliteData(j);
			}
			else if (satelliteData.m_WaitTime == 0f)
			{
				referenceObject.setPos(m_Pos.X + satelliteData.m_PosOffset.X, m_Pos.Y + satelliteData.m_PosOffset.Y, m_Pos.Z + satelliteData.m_PosOffset.Z);
			}
		}
	}

	private void reset_Dead()
	{
	}

	/// <summary>
	/// Charges the skill cost truncated to a whole number, unlike createBulletFromActionType, which
	/// charges the unrounded product; 5 × 0.9 costs 4 here and 4.5 there.
	/// </summary>
	private bool useMp(ActionType act_type)
	{
		PlayerStatusData playerStatusData = PlayData.getPlayerStatusData();
		SkillID skillIDFromActionType = PlayData.getSkillIDFromActionType(act_type);
		DBSkillData skillData = DBParam.getSkillData(skillIDFromActionType);
		int use_mp = (int)(skillData.m_UseMP * playerStatusData.m_UseMpRate);
		return useMp((float)use_mp);
	}

	/// <summary>
	/// Subtracts the cost from shared MP and restarts MP regeneration; always returns true.
	/// </summary>
	private bool useMp(float use_mp)
	{
		PlayerStatusData playerStatusData = PlayData.getPlayerStatusData();
		playerStatusData.m_Mp -= use_mp;
		m_RecoveryTimerMp = 0f;
		return true;
	}

	/// <summary>
	/// An action can fire only when both the shared 0.3 s cooldown and its own interval have
	/// expired.
	/// </summary>
	private bool isUsableActionTimer(ActionType act_type)
	{
		if (m_ActionTimer > 0f)
		{
			return false;
		}
		if (m_ActionTimerEach[(int)act_type] > 0f)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// State of one orbiting satellite: its skill and damage rate, remaining life, aim delay, orbit
	/// angle and radii, target, fire angle and grow-in interpolation.
	/// </summary>
	private class SatelliteData
	{
		public float m_SkillRate;

		public float m_LifeTime;

		public float m_WaitTime;

		public float m_Rotate;

		public ObjectBase m_Target;

		public float m_Angle;

		public bool m_bUse;

		public SkillID m_SkillID = SkillID.Invalid;

		public Vector3 m_PosOffset = default(Vector3);

		public Vector2 m_Distance = default(Vector2);

		public TelvefenInterpolate m_Itpl = new TelvefenInterpolate();
	}

	/// <summary>
	/// Action states for skill input; Idle runs nothing and waits for a skill button in
	/// updateOperate.
	/// </summary>
	private enum ActionState
	{
		Invalid = -1,
		Idle = 0,
		One = 1,
		Repeat = 2,
		Charge = 3,
		Hold = 4,
		Num = 5
	}
}
