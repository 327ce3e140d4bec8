/*
 * Base behaviour for game objects: position, movement, facing, animation, collision boxes,
 * bouncing, knockback and end state, plus helpers that show damage, drop items and spawn bullets.
 * onInit needs setObjectID to have been called, since rendering, collision, scaling, speed and
 * initAnim read the loaded m_ObjData. onUpdatePre clears this frame's move, records the previous
 * position, follows a ridden object and advances bouncing. The move vector must be filled after
 * that, by input, AI or updateMove. onUpdatePost then turns the move into a facing and an
 * animation clip, and onRender draws sprite and shadow. onExit undoes onInit and drops references
 * held to and by this object.
 */
using System;
using Sce.PlayStation.Core;

public class ObjectBase : TelvefenReferenceCounter
{
	/// <summary>
	/// Fixed by the constructor and never changed afterwards.
	/// </summary>
	private int m_Type = -1;
	private int m_SubID = -1;
	private ObjectSubType m_SubType = ObjectSubType.Invalid;
	private int m_Force = -1;
	private int m_Group = -1;
	/// <summary>
	/// Not reset by onInit, so a priority set before onInit survives it.
	/// </summary>
	private int m_Priority = 1000;
	/// <summary>
	/// Assigned from s_SerialCount in onInit; getSortKey adds it to break ties between objects on
	/// the same row.
	/// </summary>
	private int m_SerialNo = -1;
	/// <summary>
	/// Stays -1 until end() hands out the next value of s_EndCount.
	/// </summary>
	private int m_EndNo = -1;
	/// <summary>
	/// Shared by all instances; it wraps to 0 once it reaches 9999, so serial numbers run 0 to 9998
	/// and can repeat.
	/// </summary>
	private static int s_SerialCount = 0;
	/// <summary>
	/// Shared by all instances and incremented on every end() call, so end numbers give the order
	/// in which objects ended.
	/// </summary>
	private static int s_EndCount = 0;
	public enum EndType
	{
		Invalid = -1,
		None,
		Defeat,
		GiveDamage,
		ReceiveDamage,
		CollideObject,
		CollideMap,
		Timeout,
		OutOfScreen,
		FallGround,
		MoveEnd,
		Abort,
		Num,
	};

	/// <summary>
	/// Multiplied by m_Alpha when the shadow is drawn.
	/// </summary>
	public const float SHADOW_ALPHA = 0.5f;
	private EndType m_EndType = EndType.Invalid;
	private bool m_bEnd = false;
	/// <summary>
	/// Knockback velocity; while m_bMoveBlow is set, updateMove applies it instead of m_Move and
	/// decays it each call.
	/// </summary>
	protected Vector2 m_MoveBlow = new Vector2();
	protected bool m_bMoveBlow = false;
	private bool m_bStartDelay = false;
	private float m_StartDelayTimer = 0.0f;
	/// <summary>
	/// When set, m_Pos is m_PosRaw added to this object's position, and bouncing is suspended.
	/// </summary>
	protected ObjectBase m_ObjRide = null;
	/// <summary>
	/// Held through reference/unreference on the target, so it must only be changed through
	/// setTarget or releaseReference.
	/// </summary>
	protected ObjectBase m_Target = null;
	protected int m_ObjectID = -1;
	protected DBObjectData m_ObjData = null;
	protected AttackData m_ObjAtkData = new AttackData();
	protected Vector3 m_Pos = new Vector3();
	/// <summary>
	/// Position given to setPos; relative to m_ObjRide when riding, absolute otherwise. setPosDiff
	/// moves m_Pos without touching this.
	/// </summary>
	protected Vector3 m_PosRaw = new Vector3();
	protected Vector3 m_PosPrev = new Vector3();
	/// <summary>
	/// Added to the drawn position and to the collision boxes; the shake offset below is only added
	/// to drawing and the sort key.
	/// </summary>
	protected Vector3 m_PosOffset = new Vector3();
	protected Vector3 m_PosOffsetShake = new Vector3();
	/// <summary>
	/// Facing vector; follows m_MoveDir only on frames with movement.
	/// </summary>
	protected Vector3 m_DirVec = new Vector3();
	protected Vector3 m_Move = new Vector3();
	/// <summary>
	/// Last non-zero move, kept by updateMoveLast.
	/// </summary>
	protected Vector3 m_MoveLast = new Vector3();
	protected Vector3 m_MoveDir = new Vector3();
	protected Animation m_Anim = new Animation();
	protected AnimSet m_AnimSet = new AnimSet();
	private AnimState m_AnimState = AnimState.Invalid;
	private AnimState m_AnimStatePrev = AnimState.Invalid;
	private bool m_bAnimLoop = true;
	protected float m_AnimSpeedRate_Status = 1.0f;
	protected float m_AnimSpeedRate_Action = 1.0f;
	protected bool m_bUseAnim = false;
	/// <summary>
	/// In mouse touch mode, a virtual point that finger drags push around; the object walks toward
	/// it.
	/// </summary>
	protected Vector2 m_OperateTargetPos = new Vector2();
	protected int m_TouchID = -1;
	protected bool m_bValidTouchArea = false;
	protected CharaDir m_CharaDir = CharaDir.Invalid;
	protected CharaDir m_CharaDirPrev = CharaDir.Invalid;
	protected bool m_bFixDir = false;
	/// <summary>
	/// Lets onUpdatePost change facing for one frame despite m_bFixDir; onUpdatePre clears it every
	/// frame.
	/// </summary>
	protected bool m_bFixDirFirst = false;
	protected bool m_bDisableMove = false;
	protected bool m_bEventModeWait = false;
	protected Vector2 m_MapPartsPos;
	protected Vector2 m_Scale = new Vector2();
	protected float m_Alpha = 1.0f;
	/// <summary>
	/// Taken from the sprite manager in onInit when the object data asks for a shadow, and
	/// destroyed in onExit.
	/// </summary>
	protected TelvefenSpriteChildSimple m_Spr_Shadow = null;
	protected float m_BoundPower = 0.0f;
	protected float m_BoundSpeed = 0.0f;
	protected float m_BoundGravityRate = 1.0f;
	/// <summary>
	/// Extra hops left; a negative value keeps bouncing until the bounce power runs out.
	/// </summary>
	protected int m_BoundCount = 0;
	protected bool m_bBound = false;
	/// <summary>
	/// Only m_Box[0] is filled in by updateCollision_Chara; the map box below is filled the same
	/// way.
	/// </summary>
	protected TelvefenCollisionData m_ColChara = new TelvefenCollisionData(16, 0, 0);
	protected TelvefenCollisionData m_ColMap = new TelvefenCollisionData(16, 0, 0);
	protected bool m_bValidCollision_Attack = true;
	protected bool m_bValidCollision_Damage = true;
	protected bool m_bValidCollision_Map = true;
	protected bool m_bIgnoreMapCollision = false;
	protected bool m_bInScreen = false;
	protected BaseStatusData m_BaseStatusData = new BaseStatusData();
	protected float m_MoveSpeedRate_Status = 1.0f;
	protected float m_MoveSpeedRate_Action = 1.0f;
	protected bool m_bVisible = true;
	protected float m_AdjustAngle = 0.0f;
	protected float m_AdjustAngleMax = 0.0f;
	protected float m_AdjustAngleMaxMin = 0.0f;
	protected float m_AdjustAngleMaxAttenuation = 0.0f;
	protected float m_AdjustAngleInterval = 0.0f;
	protected float m_AdjustAngleTimer = 0.0f;
	protected float m_AdjustAngleTimeInterval = 0.0f;
	protected float m_SearchAngle = 0.0f;
	protected float m_SearchDistance = 0.0f;
	protected bool m_bHoming = false;
	/// <summary>
	/// Static work objects shared by every instance; getDamageData returns the same s_DamageData to
	/// all callers.
	/// </summary>
	protected static Vector2 s_WorkVec = new Vector2();
	protected static DamageData s_DamageData = new DamageData();
	/// <summary>
	/// Set at the end of onInit and cleared by onExit, so onExit does nothing on an object that was
	/// never initialised.
	/// </summary>
	protected bool m_bInit = false;
	/// <summary>
	/// Public links for a list of objects held elsewhere.
	/// </summary>
	public ObjectBase m_Prev = null;
	public ObjectBase m_Next = null;

	public ObjectBase(int type)
	{
		m_Type = type;
	}

	/// <summary>
	/// Resets every per-life field so a pooled object can be reused. The serial number is taken
	/// before anything else.
	/// </summary>
	public virtual void onInit()
	{
		m_SerialNo = s_SerialCount++;
		if (s_SerialCount >= 9999)
		{
			s_SerialCount = 0;
		}
		m_EndNo = -1;
		m_SubType = ObjectSubType.Invalid;
		m_Force = 0;
		m_Group = -1;
		m_ObjRide = null;
		m_Target = null;
		m_ObjData = null;
		m_Pos.X = 0.0f;
		m_Pos.Y = 0.0f;
		m_Pos.Z = 0.0f;
		m_PosRaw.X = 0.0f;
		m_PosRaw.Y = 0.0f;
		m_PosRaw.Z = 0.0f;
		m_PosPrev.X = 0.0f;
		m_PosPrev.Y = 0.0f;
		m_PosPrev.Z = 0.0f;
		m_PosOffset.X = 0.0f;
		m_PosOffset.Y = 0.0f;
		m_PosOffset.Z = 0.0f;
		m_PosOffsetShake.X = 0.0f;
		m_PosOffsetShake.Y = 0.0f;
		m_PosOffsetShake.Z = 0.0f;
		m_DirVec.X = 0.0f;
		m_DirVec.Y = 1.0f;
		m_DirVec.Z = 0.0f;
		m_Move.X = 0.0f;
		m_Move.Y = 0.0f;
		m_Move.Z = 0.0f;
		m_MoveLast.X = 0.0f;
		m_MoveLast.Y = 0.0f;
		m_MoveLast.Z = 0.0f;
		m_MoveDir.X = 0.0f;
		m_MoveDir.Y = 1.0f;
		m_MoveDir.Z = 1.0f;
		m_AnimState = AnimState.Invalid;
		m_AnimStatePrev = AnimState.Invalid;
		m_bAnimLoop = true;
		m_AnimSpeedRate_Status = 1.0f;
		m_AnimSpeedRate_Action = 1.0f;
		m_bUseAnim = false;
		m_OperateTargetPos.X = 0.0f;
		m_OperateTargetPos.Y = 0.0f;
		m_TouchID = -1;
		m_bValidTouchArea = false;
		m_CharaDir = CharaDir.Invalid;
		m_CharaDirPrev = CharaDir.Invalid;
		m_bFixDir = false;
		m_bFixDirFirst = false;
		m_bDisableMove = false;
		m_bEventModeWait = false;
		m_MapPartsPos.X = 0.0f;
		m_MapPartsPos.Y = 0.0f;
		m_Scale.X = 1.0f;
		m_Scale.Y = 1.0f;
		m_Alpha = 1.0f;
		m_BoundGravityRate = 1.0f;
		m_BoundPower = 0.0f;
		m_BoundSpeed = 0.0f;
		m_BoundCount = 0;
		m_bBound = false;
		m_bValidCollision_Attack = true;
		m_bValidCollision_Damage = true;
		m_bValidCollision_Map = true;
		m_bIgnoreMapCollision = false;
		m_bInScreen = false;
		m_EndType = ObjectBase.EndType.Invalid;
		m_BaseStatusData.clear();
		m_MoveSpeedRate_Status = 1.0f;
		m_MoveSpeedRate_Action = 1.0f;

		m_AdjustAngle = 0.0f;
		m_AdjustAngleMax = 0.0f;
		m_AdjustAngleMaxMin = 0.0f;
		m_AdjustAngleMaxAttenuation = 0.0f;
		m_AdjustAngleInterval = 0.0f;
		m_AdjustAngleTimer = 0.0f;
		m_AdjustAngleTimeInterval = 0.0f;
		m_SearchAngle = 0.0f;
		m_SearchDistance = 0.0f;
		m_bHoming = false;

		m_bEnd = false;
		m_EndType = ObjectBase.EndType.Invalid;
		m_MoveBlow.X = 0.0f;
		m_MoveBlow.Y = 0.0f;
		m_bMoveBlow = false;
		m_bStartDelay = false;
		m_StartDelayTimer = 0.0f;

		// Without an object ID no data is loaded, and the later steps that read m_ObjData
		// (initAnim, rendering, collision) need it.
		if (m_ObjectID != -1)
		{
			m_ObjData = DBParam.getObjectData(m_ObjectID);
			m_BaseStatusData.m_Hp = m_ObjData.m_Hp;
			m_BaseStatusData.m_HpMax = m_ObjData.m_Hp;
			// Called only after m_ObjData is set, because setScale rebuilds collision boxes from
			// the data sizes.
			setScale(1.0f);

			// With all four box sizes zero, the attack flag is switched off too; initCollision
			// alone only clears the damage and map flags.
			if (m_ObjData.m_ColCharaW == 0
				&& m_ObjData.m_ColCharaH == 0
				&& m_ObjData.m_ColMapW == 0
				&& m_ObjData.m_ColMapH == 0
				)
			{
				m_bValidCollision_Attack = false;
				m_bValidCollision_Damage = false;
				m_bValidCollision_Map = false;
			}
		}
		m_ObjAtkData.clear();
		initCollision();
		// The facing must be valid before initAnim, which indexes the animation table by
		// m_CharaDir; Invalid would be an out-of-range index.
		setCharaDir(CharaDir.Down, false);

		if (m_ObjData != null)
		{
			if (m_ObjData.m_bDispShadow)
			{
				m_Spr_Shadow = TelvefenSpriteMan.getUsableChildSimpleFromSpriteDataID(8);
			}
		}

		initAnim();
		m_bInit = true;
	}

	/// <summary>
	/// Releases the shadow sprite, the animation and the target. The object manager then clears any
	/// references other objects hold to this one.
	/// </summary>
	public virtual void onExit()
	{
		if (!m_bInit)
		{
			return;
		}

		if (m_Spr_Shadow != null)
		{
			m_Spr_Shadow.onDestroy();
			m_Spr_Shadow = null;
		}

		m_Anim.onExit();
		m_ObjData = null;
		m_ObjAtkData.clear();
		setTarget(null);
		ObjectMan oMan = ObjectMan.getInstance();
		if (oMan != null)
		{
			oMan.releaseReferenceAll(this);
		}

		m_bInit = false;
	}

	/// <summary>
	/// Clears only the end flag and start delay; everything else keeps what onInit and the caller
	/// set.
	/// </summary>
	public virtual void onStart()
	{
		m_bEnd = false;
		m_bStartDelay = false;
		m_StartDelayTimer = 0.0f;
	}

	public void onUpdateDelay()
	{
		if (!m_bStartDelay)
		{
			return;
		}
		// Counts down by frame time and clamps at 0; with a 1.0 delay and 0.25 per frame, the flag
		// clears on the fourth call.
		m_StartDelayTimer -= TelvefenSystem.getFrameTimeF();
		if (m_StartDelayTimer <= 0.0f)
		{
			m_StartDelayTimer = 0.0f;
			m_bStartDelay = false;
		}
	}

	public virtual void onUpdatePre()
	{
		// Only X and Y are cleared; Z is not part of the per-frame move.
		m_Move.X = 0.0f;
		m_Move.Y = 0.0f;
		m_bFixDirFirst = false;

		// The previous position is saved before following the ride, so it holds last frame's
		// position.
		updatePosPrev();
		if (m_ObjRide != null)
		{
			updatePos();
		}

		// Bouncing only runs when not riding. onFallGround fires on the frame the bounce finishes.
		if (m_bBound)
		{
			if (m_ObjRide == null)
			{
				updateBound();
				if (!m_bBound)
				{
					onFallGround();
				}
			}
		}
	}

	/// <summary>
	/// Facing comes from this frame's move first and falls back to m_DirVec. An exact diagonal or
	/// zero move gives Invalid, so the facing is left as it was.
	/// </summary>
	public virtual void onUpdatePost()
	{
		m_CharaDirPrev = m_CharaDir;

		if (!m_bFixDir || m_bFixDirFirst)
		{
			CharaDir dir = CharaDir.Invalid;
			dir = getCharaDirFromVector(m_Move);
			if (dir == CharaDir.Invalid)
			{
				dir = getCharaDirFromVector(m_DirVec);
			}
			if (dir != CharaDir.Invalid)
			{
				setCharaDir(dir, false);
			}
			if (!m_Move.IsZero())
			{
				m_DirVec.X = m_MoveDir.X;
				m_DirVec.Y = m_MoveDir.Y;
			}
		}

		// setupAnimParam compares m_CharaDir against m_CharaDirPrev, which was just saved above,
		// to decide whether to switch clips.
		if (m_bUseAnim)
		{
			setupAnimParam();

			m_Anim.setAnimSpeedRate(m_AnimSpeedRate_Action * m_AnimSpeedRate_Status);
			m_Anim.onUpdate();
		}
	}

	/// <summary>
	/// Reads m_ObjData without a null check, so it must only run on an initialised object with
	/// data.
	/// </summary>
	public virtual void onRender()
	{
		if (isEnd())
		{
			return;
		}

		if (!m_ObjData.m_bDisp)
		{
			return;
		}

		Vector3 cameraPos = Camera.getPosShift();
		if (m_bUseAnim)
		{
			// The object position is truncated to whole pixels before the camera shift is added;
			// e.g. X 10.8 with camera X 5 draws at 15.
			m_Anim.setPos(
				cameraPos.X + (int)(m_Pos.X + m_PosOffset.X + m_PosOffsetShake.X),
				cameraPos.Y + (int)(m_Pos.Y + m_PosOffset.Y + m_PosOffsetShake.Y),
				cameraPos.Z + (int)(m_Pos.Z + m_PosOffset.Z + m_PosOffsetShake.Z)
				);
			m_Anim.setAlpha(m_Alpha);
			m_Anim.onRender();
		}

		// Assumes m_Spr_Shadow was taken in onInit, which happens under the same data flag.
		if (m_ObjData.m_bDispShadow)
		{
			DBSpriteData spriteData = DBParam.getSpriteData(8);
			// Height fade factor: Z 250 gives 0.75, so the shadow is drawn at 75% of its size and
			// alpha; at Z 1000 or above it shrinks to nothing.
			float posZ = TelvefenUtility.LIMIT_F(1.0f - (m_Pos.Z / 1000.0f), 0.0f, 1.0f);
			// Shadow sprite size relative to the object; e.g. shadow size 32 on a sprite 64 wide,
			// base scale 1 and scale 1 gives 0.5.
			float scale = (float)m_ObjData.m_ShadowSize / (float)spriteData.m_DispW * m_ObjData.m_BaseScale * m_Scale.X;
			float alpha = ObjectBase.SHADOW_ALPHA * m_Alpha;
			// X follows all offsets, but Y uses only m_Pos.Y, so the shadow stays on the ground
			// while the sprite is offset or shaken.
			m_Spr_Shadow.setPos(cameraPos.X + (int)(m_Pos.X + m_PosOffset.X + m_PosOffsetShake.X), cameraPos.Y + (int)(m_Pos.Y));
			m_Spr_Shadow.setScale(scale * posZ);
			m_Spr_Shadow.setAlpha(alpha * posZ);
			m_Spr_Shadow.onRender();
		}
	}

	public virtual void onGivenDamage(Vector3 col_pos, ObjectBase obj, AttackData atk_data, DamageData dmg_data)
	{
	}

	public virtual void onReceivedDamage(Vector3 col_pos, ObjectBase obj, AttackData atk_data)
	{
	}

	public virtual void onCollideMap(Vector3 col_vec)
	{
	}

	/// <summary>
	/// Called from onUpdatePre when a bounce ends; the base version does nothing.
	/// </summary>
	public virtual void onFallGround()
	{
	}

	public virtual void onMoveEnd()
	{
	}

	/// <summary>
	/// Builds m_Move from input. The digital pad is read first, then the stick, then the trackpad.
	/// Up wins over Down and Left over Right. Any non-zero stick is normalised, so its tilt does
	/// not change speed.
	/// </summary>
	public virtual void operatePeripheral()
	{
		if (m_bDisableMove)
		{
			return;
		}
		Vector2 resolution = TelvefenSystem.getResolution(ResolutionType.Application);
		float speed = getMoveSpeed();

		Vector2 dir = TelvefenWork.Vector2.work1;
		Vector2 stick = TelvefenVirtualPad.getStickValue();

		if (TelvefenVirtualPad.isOn(BtnID.Up))
		{
			dir.Y = -1.0f;
		}
		else if (TelvefenVirtualPad.isOn(BtnID.Down))
		{
			dir.Y = +1.0f;
		}
		else
		{
			dir.Y = 0.0f;
		}
		if (TelvefenVirtualPad.isOn(BtnID.Left))
		{
			dir.X = -1.0f;
		}
		else if (TelvefenVirtualPad.isOn(BtnID.Right))
		{
			dir.X = +1.0f;
		}
		else
		{
			dir.X = 0.0f;
		}
		if (!dir.IsZero())
		{
			// A diagonal press becomes about (0.707, 0.707), so diagonal speed matches straight
			// speed.
			TelvefenMath.Vector2.normalize(ref dir);
		}
		
		if (dir.X == 0.0f && dir.Y == 0.0f)
		{
			dir.X = stick.X;
			dir.Y = stick.Y;
			if (!dir.IsZero())
			{
				TelvefenMath.Vector2.normalize(ref dir);
			}
		}

		dir.X = TelvefenUtility.LIMIT_F(dir.X, -1.0f, 1.0f);
		dir.Y = TelvefenUtility.LIMIT_F(dir.Y, -1.0f, 1.0f);

		// Touch control is only used when neither pad nor stick gave a direction.
		if (dir.X == 0.0f && dir.Y == 0.0f && TelvefenVirtualPad.isValidTrackPad() && TelvefenVirtualPad.isValid(BtnID.Trackpad))
		{
			switch (ConfigData.m_TouchOperateType)
			{
				case TouchOperateType.Mouse://マウス
				{
					m_Move.X = 0.0f;
					m_Move.Y = 0.0f;

					//トラバ開始
					if (!m_bValidTouchArea
						&& TelvefenTouch.isTrigger()
						)
					{
						m_TouchID = -1;
						// Scans the eight touch slots for the first fresh press; if none is free,
						// m_TouchID becomes -1.
						for (int i = 0; i < 8; i++)
						{
							int touch_id = TelvefenTouch.getTouchIDFromIndex(i);
							if (TelvefenTouch.isTriggerFromIndex(i)
								&& !TelvefenVirtualPad.isUsedTouchID(touch_id)
								)
							{
								m_TouchID = touch_id;
								break;
							}
						}
						if (m_TouchID != -1)
						{
							TelvefenBox screen = TelvefenWork.Box.work1;
							Vector2 pos = TelvefenTouch.getPosFromTouchID(m_TouchID);
							screen.x = 0.0f;
							screen.y = 0.0f;
							screen.w = 720.0f;
							screen.h = 544.0f;
							if (TelvefenCollision.isOnArea2D(pos, screen))
							{
								m_OperateTargetPos.X = m_Pos.X;
								m_OperateTargetPos.Y = m_Pos.Y;
								m_bValidTouchArea = true;
							}
						}
					}
					// m_TouchID keeps its value between frames and only becomes -1 when a new
					// press finds no free touch.
					if (m_TouchID == -1)
					{
						break;
					}
					//トラバ終了
					if (m_bValidTouchArea)//有効開始
					{
						if (TelvefenTouch.isOnFromTouchID(m_TouchID))
						{
							Vector2 vec = TelvefenTouch.getPosMoveFromTouchID(m_TouchID);
							// The target moves by the finger's motion times the configured rate,
							// so the object follows drags relatively, not the absolute finger
							// position.
							m_OperateTargetPos.X += vec.X * ConfigData.m_MouseOperateRate;
							m_OperateTargetPos.Y += vec.Y * ConfigData.m_MouseOperateRate;
							dir.X = m_OperateTargetPos.X - m_Pos.X;
							dir.Y = m_OperateTargetPos.Y - m_Pos.Y;
							float diff_len = dir.Length();
							if (diff_len > 0)
							{
								// Capping speed at the remaining distance stops the object on the
								// target: with speed 4 and distance 2.5 it moves 2.5.
								speed = System.Math.Min(speed, diff_len);
								TelvefenMath.Vector2.normalize(ref dir);
								m_MoveDir.X = dir.X;
								m_MoveDir.Y = dir.Y;
								m_Move.X = dir.X * speed;
								m_Move.Y = dir.Y * speed;
							}
						}
						int touch_index = TelvefenTouch.getIndexFromTouchID(m_TouchID);
						// The drag ends when the touch is released or its index can no longer be
						// found.
						if (touch_index == -1
							|| TelvefenTouch.isReleaseFromIndex(touch_index)
							)
						{
							m_bValidTouchArea = false;//有効終了
						}
					}//有効終了
					break;
				}
				case TouchOperateType.Tablet://タブレット
				{
					if (TelvefenVirtualPad.isOn(BtnID.Trackpad))
					{
						Vector2 touch_pos = TelvefenVirtualPad.getTrackPadValue();
						Vector3 camera_pos = Camera.getPosShift();
						// Tablet mode is absolute: the trackpad value is scaled by the resolution
						// and compared with the object's on-screen position, which includes the
						// camera shift.
						float touch_x = touch_pos.X * resolution.X;
						float touch_y = touch_pos.Y * resolution.Y;
						dir.X = touch_x - (m_Pos.X + camera_pos.X);
						dir.Y = touch_y - (m_Pos.Y + camera_pos.Y);
						float diff_len = dir.Length();
						if (diff_len > 0)
						{
							speed = System.Math.Min(speed, diff_len);
							TelvefenMath.Vector2.normalize(ref dir);
							m_MoveDir.X = dir.X;
							m_MoveDir.Y = dir.Y;
							m_Move.X = dir.X * speed;
							m_Move.Y = dir.Y * speed;
						}
						else
						{
							m_Move.X = 0.0f;
							m_Move.Y = 0.0f;
						}
					}
					break;
				}
			}
		}

		// Every path ends here. m_MoveDir keeps its old heading when there is no input. m_Move
		// becomes the direction times a speed that the touch code may have capped.
		if (dir.X != 0.0f || dir.Y != 0.0f)
		{
			m_MoveDir.X = dir.X;
			m_MoveDir.Y = dir.Y;
		}
		m_Move.X = dir.X * speed;
		m_Move.Y = dir.Y * speed;
	}

	/// <summary>
	/// These checks test a point, or another collision data, against this object's character box or
	/// map box; the ref variants also return a collision position.
	/// </summary>
	public bool checkCollision_Chara(Vector3 pos)
	{
		return TelvefenCollision.check(pos, m_ColChara);
	}

	public bool checkCollision_Chara(TelvefenCollisionData cd)
	{
		return TelvefenCollision.check(cd, m_ColChara);
	}

	public bool checkCollision_Chara(ref Vector3 rColPos, TelvefenCollisionData cd)
	{
		return TelvefenCollision.check(ref rColPos, cd, m_ColChara);
	}

	public bool checkCollision_Map(ref Vector3 rColPos, TelvefenCollisionData cd)
	{
		return TelvefenCollision.check(ref rColPos, cd, m_ColMap);
	}

	/// <summary>
	/// Each call lowers the vertical speed by 0.8 times the gravity rate, scaled by the convert
	/// rate. On landing, the power halves and the hop repeats until the count or the power runs
	/// out.
	/// </summary>
	public void updateBound()
	{
		if (!m_bBound)
		{
			return;
		}
		float gravityAccel = 0.8f * m_BoundGravityRate;
		m_BoundSpeed -= gravityAccel * TelvefenSystem.getConvertRate();
		m_Pos.Z += m_BoundSpeed;
		if (m_Pos.Z <= 0.0f)
		{
			m_Pos.Z = 0.0f;
			m_BoundPower = m_BoundPower * 0.5f;
			// Example: power 8, count 2. The landings leave power 4 then 2, with two restarts. The
			// third landing leaves power 1 with count 0 and ends. With a negative count, the
			// bounce only stops once the halved power is at most the gravity step.
			if (m_BoundCount == 0 || m_BoundPower <= gravityAccel)
			{
				endBound();
			}
			else
			{	
				if (m_BoundCount > 0)
				{
					m_BoundCount--;
				}
				startBound(m_BoundPower, m_BoundGravityRate, m_BoundCount);
			}
		}
	}

	public void startBound(float bound_power, float gravity_rate, int bound_num)
	{
		m_BoundGravityRate = gravity_rate;
		m_BoundPower = bound_power;
		// The first hop starts upward at the full power; later hops restart from the halved power.
		m_BoundSpeed = bound_power;
		m_BoundCount = bound_num;
		m_bBound = true;
	}

	public void endBound()
	{
		m_BoundGravityRate = 1.0f;
		m_BoundPower = 0.0f;
		m_BoundSpeed = 0.0f;
		m_BoundCount = 0;
		m_bBound = false;
	}

	public void setBoundSpeed(float bound_speed)
	{
		// Changes only the current vertical speed; the next landing still halves the stored power.
		m_BoundSpeed = bound_speed;
	}

	/// <summary>
	/// Starts in Wait, then lets derived classes fill the table through setAnimSet. Animation is
	/// switched on only if a Wait clip exists for the current facing, which onInit has set to Down.
	/// </summary>
	protected virtual void initAnim()
	{
		setAnimState(AnimState.Wait, true);
		m_AnimSet.clear();
		setAnimSet();
		if (m_AnimSet.m_Data[(int)m_AnimState].m_AnimID[(int)m_CharaDir] != -1)
		{
			m_Anim.onInit(SpriteListID.Invalid);
			m_Anim.changeAnim(m_AnimSet.m_Data[(int)m_AnimState].m_AnimID[(int)m_CharaDir]);
			m_Anim.setLoopFlag(m_AnimSet.m_bLoop);
			m_bUseAnim = true;
		}
		// Applied whether or not animation is used, and needs m_ObjData.
		m_Anim.setBaseScale(m_ObjData.m_BaseScale);
	}

	protected virtual void setAnimSet()
	{
	}

	/// <summary>
	/// Moving faster than 0.01 on either axis forces Walk over any other state. Standing still only
	/// drops back to Wait from Walk, so other states set by derived classes persist while idle.
	/// </summary>
	protected void setupAnimParam()
	{
		bool bWalk = false;
		float abs_x = System.Math.Abs(m_Move.X);
		float abs_y = System.Math.Abs(m_Move.Y);
		float abs_max = System.Math.Max(abs_x, abs_y);
		if (abs_max > 0.01f)
		{
			bWalk = true;
		}
		else
		{
			bWalk = false;
		}

		if (bWalk)
		{
			setAnimState(AnimState.Walk, true);
		}
		else
		{
			if (m_AnimState == AnimState.Walk)
			{
				setAnimState(AnimState.Wait, true);
			}
		}

		// Clips change only when facing or state changed; a table entry of -1 keeps the current
		// clip playing.
		if (m_CharaDir != m_CharaDirPrev
			|| m_AnimState != m_AnimStatePrev
			)
		{
			int anim_id = m_AnimSet.m_Data[(int)m_AnimState].m_AnimID[(int)m_CharaDir];
			if (anim_id != -1)
			{
				m_Anim.changeAnim(anim_id);
				m_Anim.setLoopFlag(m_bAnimLoop);
			}
		}
		m_AnimStatePrev = m_AnimState;
	}

	/// <summary>
	/// Only records the request; setupAnimParam applies it.
	/// </summary>
	protected void setAnimState(AnimState state, bool bLoop = true)
	{
		m_AnimState = state;
		m_bAnimLoop = bLoop;
	}

	/// <summary>
	/// Moves m_Pos directly, leaving m_PosRaw alone. Collision boxes are rebuilt afterwards in both
	/// branches.
	/// </summary>
	public void updateMove()
	{
		float convert_rate = TelvefenSystem.getConvertRate();

		// Knockback ignores isEnableMove. The step is time-scaled, but the 0.7 decay happens once
		// per call. Example at convert rate 1: a blow of (10, 0) moves about 10, 7, 4.9, 3.43,
		// 2.4, 1.68 and 1.18, then stops at 0.82, for about 30.6 in total.
		if (m_bMoveBlow)
		{
			m_Pos.X += m_MoveBlow.X * convert_rate;
			m_Pos.Y += m_MoveBlow.Y * convert_rate;
			m_MoveBlow.X *= 0.7f;
			m_MoveBlow.Y *= 0.7f;
			if (m_MoveBlow.LengthSquared() <= 1.0f)
			{
				m_bMoveBlow = false;
			}
		}
		else
		{
			if (isEnableMove())
			{
				m_Pos.X += m_Move.X * convert_rate;
				m_Pos.Y += m_Move.Y * convert_rate;
			}
		}
		updateCollision();
	}

	public void setBlowMoveVector(Vector2 move)
	{
		m_MoveBlow.X = move.X;
		m_MoveBlow.Y = move.Y;
		m_bMoveBlow = true;
	}

	/// <summary>
	/// The Z part is dropped; knockback is planar only.
	/// </summary>
	public void setBlowMoveVector(Vector3 move)
	{
		m_MoveBlow.X = move.X;
		m_MoveBlow.Y = move.Y;
		m_bMoveBlow = true;
	}

	public void setStartDelay(float delay)
	{
		// A zero or negative delay clears any pending delay instead of setting one.
		if (delay > 0.0f)
		{
			m_StartDelayTimer = delay;
			m_bStartDelay = true;
		}
		else
		{
			m_StartDelayTimer = 0.0f;
			m_bStartDelay = false;
		}
	}

	public virtual void end(EndType type)
	{
		end(type, null);
	}

	/// <summary>
	/// Once the flag is set, onRender draws nothing and the base isEnableMove refuses movement.
	/// </summary>
	public virtual void end(EndType type, ObjectBase obj)
	{
		m_EndType = type;
		m_bEnd = true;
		//終了番号
		m_EndNo = s_EndCount++;
	}

	/// <summary>
	/// The base class only handles Hide; other events are left to overrides.
	/// </summary>
	public virtual void procEvent(ObjectEventID ev, ObjectBase obj = null, int param = 0)
	{
		switch (ev)
		{
		case ObjectEventID.Hide:
		{
			setVisible(false);
			break;
		}
		}
	}

	public int getObjectType()
	{
		return m_Type;
	}

	public void setObjectSubType(ObjectSubType sub_type)
	{
		m_SubType = sub_type;
	}
	public ObjectSubType getObjectSubType()
	{
		return m_SubType;
	}

	public void setObjectForce(int force)
	{
		m_Force = force;
	}
	public int getObjectForce()
	{
		return m_Force;
	}

	public void setGroup(int group)
	{
		m_Group = group;
	}
	public int getGroup()
	{
		return m_Group;
	}

	public void setPriority(int pri)
	{
		m_Priority = pri;
	}
	public int getPriority()
	{
		return m_Priority;
	}

	public int getSerialNo()
	{
		return m_SerialNo;
	}

	public int getEndNo()
	{
		return m_EndNo;
	}

	/// <summary>
	/// Rows are ordered by truncated screen Y, with the serial number (below 9999) ordering objects
	/// on the same row. Example: Y 12.7 with serial 35 gives 120035. Y must stay under about 214748
	/// in magnitude for the key to fit in an int.
	/// </summary>
	public int getSortKey()
	{
		int key = 0;
		key = (int)(m_Pos.Y + m_PosOffset.Y + m_PosOffsetShake.Y) * 10000; //Y座標
		key += m_SerialNo;
		return key;
	}

	public bool isEnd()
	{
		return m_bEnd;
	}

	public virtual bool isDead()
	{
		return m_BaseStatusData.m_Hp <= 0.0f;
	}

	public bool isStartDelay()
	{
		return m_bStartDelay;
	}

	public virtual void setVisible(bool bVisible)
	{
		m_bVisible = bVisible;
	}

	public bool isVisible()
	{
		return m_bVisible;
	}

	public bool isInit()
	{
		return m_bInit;
	}

	public void setObjectID(int obj_id)
	{
		m_ObjectID = obj_id;
	}
	
	public int getObjectID()
	{
		return m_ObjectID;
	}

	public void setRideObject(ObjectBase obj)
	{
		m_ObjRide = obj;
	}

	/// <summary>
	/// Moves the reference count from the old target to the new one. Passing the current target
	/// unreferences and re-references it.
	/// </summary>
	public virtual void setTarget(ObjectBase obj)
	{
		if (m_Target != null)
		{
			m_Target.unreference(this);
		}
		m_Target = obj;
		if (m_Target != null)
		{
			m_Target.reference(this);
		}
	}

	public virtual ObjectBase getTarget()
	{
		return m_Target;
	}

	/// <summary>
	/// Called with the object being released; only clears the target when it is that object.
	/// </summary>
	public virtual void releaseReference(ObjectBase obj)
	{
		if (m_Target == null)
		{
			return;
		}
		if (m_Target != obj)
		{
			return;
		}
		m_Target.unreference(this);
		m_Target = null;
	}

	public DBObjectData getObjectData()
	{
		return m_ObjData;
	}

	public AttackData getAttackData()
	{
		return m_ObjAtkData;
	}

	public virtual BaseStatusData getBaseStatusData()
	{
		return m_BaseStatusData;
	}

	public virtual void setSubID(int sub_id)
	{
		m_SubID = sub_id;
	}

	public int getSubID()
	{
		return m_SubID;
	}

	/// <summary>
	/// The two-argument form resets Z to 0.
	/// </summary>
	public void setPos(float x, float y)
	{
		setPos(x, y, 0.0f);
	}
	/// <summary>
	/// Changes only the stored Z; X and Y come back from m_PosRaw as they were last set.
	/// </summary>
	public void setPosZ(float z)
	{
		m_PosRaw.Z = z;
		updatePos();
	}
	/// <summary>
	/// Coordinates are stored raw, so when riding they are relative to the ridden object.
	/// </summary>
	public virtual void setPos(float x, float y, float z)
	{
		m_PosRaw.X = x;
		m_PosRaw.Y = y;
		m_PosRaw.Z = z;

		updatePos();
	}
	public void setPos(Vector2 pos)
	{
		setPos(pos.X, pos.Y, 0.0f);
	}
	public void setPos(Vector3 pos)
	{
		setPos(pos.X, pos.Y, pos.Z);
	}
	public void setPosDiff(float x, float y)
	{
		setPosDiff(x, y, 0.0f);
	}
	/// <summary>
	/// Shifts the actual position and also overwrites the previous position. Code comparing
	/// m_PosPrev to m_Pos will not see this shift as movement.
	/// </summary>
	public virtual void setPosDiff(float x, float y, float z)
	{
		m_Pos.X += x;
		m_Pos.Y += y;
		m_Pos.Z += z;
		updateCollision();
		updatePosPrev();
	}
	public void setPosDiff(Vector2 vec_diff)
	{
		setPosDiff(vec_diff.X, vec_diff.Y, 0.0f);
	}
	public void setPosDiff(Vector3 vec_diff)
	{
		setPosDiff(vec_diff.X, vec_diff.Y, vec_diff.Z);
	}
	/// <summary>
	/// Does not rebuild the collision boxes; the new offset reaches them on the next
	/// updateCollision.
	/// </summary>
	public virtual void setPosOffset(float x, float y, float z)
	{
		m_PosOffset.X = x;
		m_PosOffset.Y = y;
		m_PosOffset.Z = z;
	}

	public Vector3 getPos()
	{
		return m_Pos;
	}

	public void updatePosPrev()
	{
		m_PosPrev.X = m_Pos.X;
		m_PosPrev.Y = m_Pos.Y;
		m_PosPrev.Z = m_Pos.Z;
	}

	public Vector3 getPosPrev()
	{
		return m_PosPrev;
	}

	public void setScale(float scale)
	{
		setScale(scale, scale);
	}

	/// <summary>
	/// Also scales the animation and rebuilds the collision boxes, so it needs m_ObjData.
	/// </summary>
	public virtual void setScale(float x, float y)
	{
		m_Scale.X = x;
		m_Scale.Y = y;
		m_Anim.setScale(m_Scale.X, m_Scale.Y);
		updateCollision();
	}

	public void setScale(Vector2 scale)
	{
		setScale(scale.X, scale.Y);
	}

	public Vector2 getScale()
	{
		return m_Scale;
	}

	public virtual void setAlpha(float alpha)
	{
		m_Alpha = alpha;
	}

	public float getAlpha()
	{
		return m_Alpha;
	}

	public Vector3 getMoveVector()
	{
		return m_Move;
	}

	public Vector3 getMoveDirVector()
	{
		return m_MoveDir;
	}

	public Vector3 getMoveVectorLast()
	{
		return m_MoveLast;
	}

	/// <summary>
	/// A zero move leaves the last value in place, so it always holds the last real movement.
	/// </summary>
	public void updateMoveLast()
	{
		if (!m_Move.IsZero())
		{
			m_MoveLast.X = m_Move.X;
			m_MoveLast.Y = m_Move.Y;
		}
	}

	/// <summary>
	/// Picks the dominant axis; negative Y means Up, so Y grows downward. (3, -5) gives Up, while
	/// (2, 2) and (0, 0) give Invalid.
	/// </summary>
	public CharaDir getCharaDirFromVector(Vector3 vec)
	{
		CharaDir dir = CharaDir.Invalid;
		float abs_x = System.Math.Abs(vec.X);
		float abs_y = System.Math.Abs(vec.Y);
		if (abs_x > abs_y)
		{
			if (vec.X < 0.0f)
			{
				dir = CharaDir.Left;
			}
			else if (vec.X > 0.0f)
			{
				dir = CharaDir.Right;
			}
		}
		else if (abs_x < abs_y)
		{
			if (vec.Y < 0.0f)
			{
				dir = CharaDir.Up;
			}
			else if (vec.Y > 0.0f)
			{
				dir = CharaDir.Down;
			}
		}
		return dir;
	}

	public Vector3 getDirVector()
	{
		return m_DirVec;
	}

	/// <summary>
	/// Returns false and a zero vector for Invalid or any other value.
	/// </summary>
	public bool getDirVectorFromCharaDir(ref Vector2 vec, CharaDir dir)
	{
		bool bRet = false;

		switch (dir)
		{
		case CharaDir.Up:
		{
			vec.X = 0;
			vec.Y = -1;
			bRet = true;
			break;
		}
		case CharaDir.Right:
		{
			vec.X = 1;
			vec.Y = 0;
			bRet = true;
			break;
		}
		case CharaDir.Down:
		{
			vec.X = 0;
			vec.Y = 1;
			bRet = true;
			break;
		}
		case CharaDir.Left:
		{
			vec.X = -1;
			vec.Y = 0;
			bRet = true;
			break;
		}
		default:
		{
			vec.X = 0;
			vec.Y = 0;
			break;
		}
		}

		return bRet;
	}

	/// <summary>
	/// Degrees with 0 to the right and 90 down, matching the Y-down convention; unknown values give
	/// 0.
	/// </summary>
	public int getAngleFromCharaDir(CharaDir dir)
	{
		int angle = 0;

		switch (dir)
		{
		case CharaDir.Up:
			{
				angle = 270;
				break;
			}
		case CharaDir.Right:
			{
				angle = 0;
				break;
			}
		case CharaDir.Down:
			{
				angle = 90;
				break;
			}
		case CharaDir.Left:
			{
				angle = 180;
				break;
			}
		}

		return angle;
	}

	/// <summary>
	/// Needs m_ObjData; both rates multiply the base speed, e.g. 3 times 0.5 times 2 gives 3.
	/// </summary>
	public virtual float getMoveSpeed()
	{
		return m_ObjData.m_MoveSpeed * m_MoveSpeedRate_Action * m_MoveSpeedRate_Status;
	}

	public float getMoveSpeedRate_Status()
	{
		return m_MoveSpeedRate_Status;
	}

	/// <summary>
	/// With bSetOpt set, the move and facing vectors snap to the axis of the new direction and the
	/// animation is refreshed at once.
	/// </summary>
	public virtual void setCharaDir(CharaDir dir, bool bSetOpt)
	{
		m_CharaDir = dir;
		if (bSetOpt)
		{
			Vector2 vec = s_WorkVec;
			if (getDirVectorFromCharaDir(ref vec, dir))
			{
				m_MoveDir.X = vec.X;
				m_MoveDir.Y = vec.Y;
				m_DirVec.X = vec.X;
				m_DirVec.Y = vec.Y;
				setupAnimParam();
			}
		}
	}

	public TelvefenCollisionData getCollision_Chara()
	{
		return m_ColChara;
	}

	public TelvefenCollisionData getCollision_Map()
	{
		return m_ColMap;
	}

	public virtual bool isValidColision_Attack()
	{
		return m_bValidCollision_Attack;
	}

	/// <summary>
	/// Damage is taken only while the flag is on and the object data allows breaking.
	/// </summary>
	public virtual bool isValidColision_Damage()
	{
		if (!m_bValidCollision_Damage)
		{
			return false;
		}

		if (!m_ObjData.m_bEnableBreak)
		{
			return false;
		}

		return true;
	}

	public virtual bool isValidColision_Map()
	{
		return (m_ObjData.m_bEnableMapCollision && m_bValidCollision_Map);
	}

	public virtual bool isAttackableObject(ObjectBase obj)
	{
		return true;
	}

	public bool isIgnoreMapCollision()
	{
		return m_bIgnoreMapCollision;
	}

	public bool isOnScreen(TelvefenBox box0)
	{
		TelvefenBox screen = TelvefenSystem.getScreenBox();
		return TelvefenCollision.isOnArea2D(box0, screen);
	}

	public EndType getEndType()
	{
		return m_EndType;
	}

	public virtual bool isEnableOperate()
	{
		if (PlayData.isGamePause())
		{
			return false;
		}
		return true;
	}

	public virtual bool isEnableMove()
	{
		if (isEnd())
		{
			return false;
		}
		return true;
	}

	public virtual bool isEnableAbnormlStatus(AbnormalStatusType as_type)
	{
		return true;
	}

	public virtual float getDamageRate()
	{
		return 1.0f;
	}

	public DamageData getDamageData()
	{
		return s_DamageData;
	}

	/// <summary>
	/// Below weight 100 the rate is (200 - weight) / 100, so 60 gives 1.4. From 100 up it falls by
	/// 1/155 per unit, so 177.5 gives 0.5, 255 gives 0, and heavier weights give a negative rate.
	/// </summary>
	public float getWeightRate()
	{
		float rate; // 重量補正率 weightRate
		if (m_ObjData.m_Weight < 100)
		{ // 総重量が 100 未満の場合
			rate = (float)(100 + (100 - m_ObjData.m_Weight)) * 0.01f;
		}
		else
		{
			rate = 1.0f - (float)(m_ObjData.m_Weight - 100) / 155.0f;
		}
		return rate;
	}

	/// <summary>
	/// Recomputes the absolute position from the raw one plus the ridden object's position, then
	/// rebuilds the boxes.
	/// </summary>
	protected void updatePos()
	{
		m_Pos.Xyz = m_PosRaw.Xyz;
		if (m_ObjRide != null)
		{
			m_Pos.Xyz += m_ObjRide.getPos().Xyz;
		}
		updateCollision();
	}

	/// <summary>
	/// Turns m_MoveDir toward pos by at most rad_range per call if the angle to it is under
	/// rad_max. Example: angle 0.5, range 0.1, max 1.0 rotates 0.1. Returns true only when the
	/// target lies outside rad_max; a zero range or an undefined angle (float.MaxValue) returns
	/// false.
	/// </summary>
	protected bool setMoveVectorFromPos(float rad_max, float rad_range, Vector3 pos)
	{
		if (rad_range == 0.0f)
		{
			return false;
		}
		bool bTurn = false;
		Vector3 direction = TelvefenWork.Vector3.work1;
		TelvefenMath.Vector3.getDirectionVector(ref direction, m_Pos, pos);
		float angle_rad = TelvefenMath.Vector3.getVectorAngleRad(m_MoveDir, direction);
		if (angle_rad != float.MaxValue)
		{
			if (System.Math.Abs(angle_rad) < rad_max)
			{
				float turn_rad = TelvefenUtility.LIMIT_F(angle_rad, -rad_range, rad_range);
				TelvefenMath.Vector3.rotate(ref m_MoveDir, turn_rad);
				TelvefenMath.Vector3.normalize(ref m_MoveDir);
				m_DirVec.X = m_MoveDir.X;
				m_DirVec.Y = m_MoveDir.Y;
			}
			else
			{
				bTurn = true;
			}
		}
		return bTurn;
	}

	/// <summary>
	/// The random factor is 1 - r + 2r times getRandRate(). Example: attack 40, r 0.1, a random
	/// rate of 0.5 and a damage rate of 1 give 40 x 1 x 1 x 0.5 = 20; adding poison 3 gives 23. The
	/// result is at least 1 and truncated to a whole number.
	/// </summary>
	protected virtual float calcDamage(AttackData ad)
	{
		if (ad.m_bNoDamage)
		{
			return 0.0f;
		}
		float fDamage = 0.0f; // ダメージ
		float base_power; // ベース基礎ダメージ
		float random_value; // ダメージランダム補正
		float damageRandomRate = ad.getDamageRandomRate(); // 乱数テーブル
		float damageRate = getDamageRate(); // ダメージ補正

		//ダメージ算出
		base_power = ad.m_Attack;
		if (base_power < 0.0f)
		{
			base_power = 0.0f;
		}
		random_value = 1.0f - damageRandomRate + damageRandomRate * 2.0f * TelvefenUtility.getRandRate();
		if (random_value < 0.0f)
		{
			random_value = 0.0f;
		}
		fDamage = base_power * random_value * damageRate * 0.5f;
		fDamage += ad.m_AttackPoison;
		if (fDamage < 1.0f)
		{
			fDamage = 1.0f;
		}
		return (int)fDamage;
	}

	/// <summary>
	/// Shows damage numbers, effects, sounds and new status effects for damage already computed.
	/// With obj given, the effect height comes from that object; otherwise it comes from this one.
	/// </summary>
	protected void setDamageObject(Vector3 col_pos, ObjectBase obj, DamageData dmg_data)
	{
		Vector3 effect_pos;
		if (obj != null)
		{
			effect_pos = obj.getPos();
		}
		else
		{
			effect_pos = m_Pos;
		}
		//ダメージ表示
		if (!dmg_data.m_bNoDispDamage)
		{
			if (!dmg_data.m_bNoDamage)
			{
				NumberObject.Type num_type = NumberObject.Type.Invalid;
				// Negative damage shows no number; force 1 shows red and every other force shows
				// white.
				if (dmg_data.m_Damage >= 0.0f)
				{
					if (m_Force == 1)
					{
						num_type = NumberObject.Type.Damage_Red;
					}
					else
					{
						num_type = NumberObject.Type.Damage_White;
					}
				}
				if (num_type != NumberObject.Type.Invalid)
				{
					NumberObjectMan numMan = NumberObjectMan.getInstance();
					if (numMan != null)
					{
						numMan.addNumber(m_Pos.X, m_Pos.Y, m_Pos.Z, num_type, (int)dmg_data.m_Damage);
					}
				}
			}
		}
		//MPダメージ
		if (dmg_data.m_DamageMp > 0.0f)
		{
			NumberObjectMan numMan = NumberObjectMan.getInstance();
			if (numMan != null)
			{
				numMan.addNumber(m_Pos.X, m_Pos.Y, m_Pos.Z, NumberObject.Type.Damage_Purple, (int)dmg_data.m_DamageMp);
			}
		}

		//エフェクト
		float x, y, z;
		if (!dmg_data.m_bNoDispEffect
			&& !dmg_data.m_bNoDamage
			&& !dmg_data.m_bDamagePoison
			)
		{
			// The effect lands near the collision point, jittered by RAND_MM(-5, 5) on each axis.
			x = col_pos.X + TelvefenUtility.RAND_MM(-5, 5);
			y = col_pos.Y + TelvefenUtility.RAND_MM(-5, 5);
			z = effect_pos.Z + TelvefenUtility.RAND_MM(-5, 5);
			playDamageEffect(dmg_data.m_ElementType, x, y, z);
		}

		//SE
		if (!dmg_data.m_bNoDamage)
		{
			playDamageSe(dmg_data.m_ElementType);
			
			if (dmg_data.m_bDead)
			{
				switch (getObjectType())
				{
				case ObjectType.Enemy:
				case ObjectType.Npc:
				case ObjectType.Generator:
				{
					TelvefenSoundMan.playSe(SeID.enemy_destroy_01, m_Pos, 0.75f);
					break;
				}
				}
			}
		}

		//新規状態異常
		Object_Effect eff;
		// New status effects ride this object at its base height, so they follow it; only Slow
		// also plays a sound.
		if (dmg_data.isAdditionAbnormalStatusNew(AbnormalStatusType.Slow))
		{
			eff = ObjectMan.getInstance().addEffect(EffectID.AbnormalStatus_Slow_Begin, 1000);
			if (eff != null)
			{
				eff.setPosOffset(0.0f, 0.0f, m_ObjData.m_BaseHeight);
				eff.setRideObject(this);
			}
			TelvefenSoundMan.playSe(SeID.damage_slow, m_Pos, 1.0f);
		}
		if (dmg_data.isAdditionAbnormalStatusNew(AbnormalStatusType.Poison))
		{
			eff = ObjectMan.getInstance().addEffect(EffectID.AbnormalStatus_Poison_Begin, 1000);
			if (eff != null)
			{
				eff.setPosOffset(0.0f, 0.0f, m_ObjData.m_BaseHeight);
				eff.setRideObject(this);
			}
		}
	}

	/// <summary>
	/// Two lookups: the first gives a base wave only for None, and the second gives the element
	/// effect for Fire, Ice and Thunder, so each element spawns at most one effect.
	/// </summary>
	protected void playDamageEffect(ElementType e_type, float x, float y, float z)
	{
		EffectID eff_id = EffectID.Invalid;
		Object_Effect eff;

		switch (e_type)
		{
		case ElementType.None:
			eff_id = EffectID.DamageNone_Wave;
			break;
		case ElementType.Fire:
			eff_id = EffectID.Invalid;
			break;
		case ElementType.Ice:
			eff_id = EffectID.Invalid;
			break;
		case ElementType.Thunder:
			eff_id = EffectID.Invalid;
			break;
		}

		if (eff_id != EffectID.Invalid)
		{
			eff = ObjectMan.getInstance().addEffect(eff_id, 1000);
			if (eff != null)
			{
				eff.setPos(x, y, z);
			}
		}

		switch (e_type)
		{
		case ElementType.None:
			eff_id = EffectID.Invalid;
			break;
		case ElementType.Fire:
			eff_id = EffectID.DamageFire_Explode;
			break;
		case ElementType.Ice:
			eff_id = EffectID.DamageIce_Chill;
			break;
		case ElementType.Thunder:
			eff_id = EffectID.DamageThunder_Shock;
			break;
		}

		if (eff_id != EffectID.Invalid)
		{
			eff = ObjectMan.getInstance().addEffect(eff_id, 1000);
			if (eff != null)
			{
				eff.setPos(x, y, z);
			}
		}
	}

	protected void playDamageSe(ElementType e_type)
	{
		switch (e_type)
		{
		case ElementType.None:
		{
			TelvefenSoundMan.playSe(SeID.damage_element_none_01, m_Pos, 0.75f);
			break;
		}
		case ElementType.Fire:
		{
			TelvefenSoundMan.playSe(SeID.explode, m_Pos, 0.75f);
			break;
		}
		case ElementType.Ice:
		{
			TelvefenSoundMan.playSe(SeID.damage_ice, m_Pos, 0.75f);
			break;
		}
		case ElementType.Thunder:
		{
			TelvefenSoundMan.playSe(SeID.damage_element_none_01, m_Pos, 0.75f);
			break;
		}
		}
	}

	/// <summary>
	/// Zero-sized boxes switch off damage and map checks separately; the attack flag is not touched
	/// here.
	/// </summary>
	protected virtual void initCollision()
	{
		if (m_ObjData == null)
		{
			return;
		}

		// キャラ被ダメージ判定
		if (m_ObjData.m_ColCharaW == 0 && m_ObjData.m_ColCharaH == 0)
		{
			m_bValidCollision_Damage = false;
		}
		// マップ判定
		if (m_ObjData.m_ColMapW == 0 && m_ObjData.m_ColMapH == 0)
		{
			m_bValidCollision_Map = false;
		}
	}

	protected void updateCollision()
	{
		updateCollision_Chara();
		updateCollision_Map();
	}

	/// <summary>
	/// Builds one box centred on the position plus offset, ignoring Z. Example: width 20, base
	/// scale 1.5 and scale 1 give a 30-wide box starting at X minus 15. x and y are set after
	/// calc() because they read w_half and h_half.
	/// </summary>
	protected virtual void updateCollision_Chara()
	{
		m_ColChara.m_Type = TelvefenCollisionData.Type.Box;
		m_ColChara.m_Num = 1;
		m_ColChara.m_Box[0].w = m_ObjData.m_ColCharaW * m_ObjData.m_BaseScale * m_Scale.X;
		m_ColChara.m_Box[0].h = m_ObjData.m_ColCharaH * m_ObjData.m_BaseScale * m_Scale.Y;
		m_ColChara.m_Box[0].calc();
		m_ColChara.m_Box[0].x = m_Pos.X + m_PosOffset.X - m_ColChara.m_Box[0].w_half;
		m_ColChara.m_Box[0].y = m_Pos.Y + m_PosOffset.Y - m_ColChara.m_Box[0].h_half;
		m_ColChara.m_Object = this;
		m_ColChara.createBoundingBox();
	}

	protected virtual void updateCollision_Map()
	{
		m_ColMap.m_Type = TelvefenCollisionData.Type.Box;
		m_ColMap.m_Num = 1;
		m_ColMap.m_Box[0].w = m_ObjData.m_ColMapW * m_ObjData.m_BaseScale * m_Scale.X;
		m_ColMap.m_Box[0].h = m_ObjData.m_ColMapH * m_ObjData.m_BaseScale * m_Scale.Y;
		m_ColMap.m_Box[0].calc();
		m_ColMap.m_Box[0].x = m_Pos.X + m_PosOffset.X - m_ColMap.m_Box[0].w_half;
		m_ColMap.m_Box[0].y = m_Pos.Y + m_PosOffset.Y - m_ColMap.m_Box[0].h_half;
		m_ColMap.m_Object = this;
		m_ColMap.createBoundingBox();
	}

	/// <summary>
	/// At most one of enemy item, map item, SP1, SP2 or herb drops, tried in that order. Coins and
	/// one charm are then dropped every time.
	/// </summary>
	public void dropItemAll()
	{
		int erase_time = 16;
		ObjectMan oMan = ObjectMan.getInstance();
		MapID mapID = PlayData.getMapID();
		DifficultyType diffType = PlayData.getDifficultyType();
		DBMapData.DifficultyData diffData = DBParam.getMapData(mapID).m_DiffData[(int)diffType];
		bool bDropItem = false;

		//敵ランダムアイテム
		if (PlayData.isDropItem((int)m_ObjData.m_DropItemRate, true))
		{
			oMan.dropItemEnemy(m_Pos, m_ObjData.m_DropItemID, erase_time, true);
			bDropItem = true;
		}

		//マップランダムアイテム
		if (!bDropItem
			&& PlayData.isDropItem(8, true)
			)
		{
			oMan.dropItemMap(m_Pos, erase_time, true, 0);
			bDropItem = true;
		}

		//SPランダムアイテム１
		if (!bDropItem
			&& PlayData.getUnlockFlag(UnlockID.ItemDropSp1)
			&& PlayData.isDropItemSP(diffData.m_ItemDropRate_SP1, true)
			)
		{
			oMan.dropItemSP1(m_Pos, erase_time, true);
			bDropItem = true;
		}
		
		//SPランダムアイテム２
		if (!bDropItem
			&& PlayData.getUnlockFlag(UnlockID.ItemDropSp2)
			&& PlayData.isDropItemSP(diffData.m_ItemDropRate_SP2, true)
			)
		{
			oMan.dropItemSP2(m_Pos, erase_time, true);
			bDropItem = true;
		}

		//薬草
		if (!bDropItem)
		{
			PlayerStatusData playerData = PlayData.getPlayerStatusData();
			if (playerData.m_AddHerbDropRandomValue > 0
				&& PlayData.isDropItem(playerData.m_AddHerbDropRandomValue, false)
				)
			{
				ItemData itm = ItemUtility.getItemDataWork();
				itm.clear();
				itm.setItemID(ItemID.Expend_Herb);
				Object_Item oItem = oMan.dropItemSimple(
					m_Pos,
					SpriteAnimID.Layout_DropItem_Green_Herb,
					itm.getItemID(), erase_time, true
					);
				if (oItem != null)
				{
					oItem.setItemData(itm);
				}
				bDropItem = true;
			}
		}

		//お金
		int money_random = PlayData.getCoinDropRandomValue();
		// Up to four coins, each the largest value that fits the remaining total. 180 gives gold,
		// purple, green and a mid orange. A total of 0 still drops one small coin, then goes
		// negative and stops the loop.
		int total_money = m_ObjData.m_DropMoney * money_random / 100;
		int drop_num = 4;
		int ci;
		for (ci = 0; ci < drop_num; ci++)
		{
			if (total_money >= 100)
			{
				oMan.dropItemSimple(
					m_Pos,
					SpriteAnimID.Layout_DropItem_Coin_Gold,
					ItemID.Invalid, erase_time, true
					);
				total_money -= 100;
			}
			else if (total_money >= 50)
			{
				oMan.dropItemSimple(
					m_Pos,
					SpriteAnimID.Layout_DropItem_Coin_Purple,
					ItemID.Invalid, erase_time, true
					);
				total_money -= 50;
			}
			else if (total_money >= 25)
			{
				oMan.dropItemSimple(
					m_Pos,
					SpriteAnimID.Layout_DropItem_Coin_Green,
					ItemID.Invalid, erase_time, true
					);
				total_money -= 25;
			}
			else if (total_money >= 10)
			{
				oMan.dropItemSimple(
					m_Pos,
					SpriteAnimID.Layout_DropItem_Coin_Orange_Big,
					ItemID.Invalid, erase_time, true
					);
				total_money -= 10;
			}
			else if (total_money >= 5)
			{
				oMan.dropItemSimple(
					m_Pos,
					SpriteAnimID.Layout_DropItem_Coin_Orange_Mid,
					ItemID.Invalid, erase_time, true
					);
				total_money -= 5;
			}
			else if (total_money >= 0)
			{
				oMan.dropItemSimple(
					m_Pos,
					SpriteAnimID.Layout_DropItem_Coin_Orange_Small,
					ItemID.Invalid, erase_time, true
					);
				total_money -= 1;
			}
			else
			{
				break;
			}
		}

		//装飾品
		int anim_id_itemcharm = -1;
		// anim_id_itemcharm is always set by one of the three branches, so a charm always drops.
		int item_randam = TelvefenUtility.RAND_BS(0, 100);
		if (item_randam >= 100 - 2)
		{
			anim_id_itemcharm = SpriteAnimID.Layout_DropItem_ItemCharm_Red;
		}
		else if (item_randam >= 100 - 2 - 10)
		{
			anim_id_itemcharm = SpriteAnimID.Layout_DropItem_ItemCharm_Green;
		}
		else
		{
			anim_id_itemcharm = SpriteAnimID.Layout_DropItem_ItemCharm_Orange;
		}
		if (anim_id_itemcharm != -1)
		{
			oMan.dropItemSimple(m_Pos, anim_id_itemcharm, ItemID.Invalid, erase_time, true);
		}
	}

	/// <summary>
	/// Spawns through the object manager at priority 1000 with the given delay, and inherits this
	/// object's force. A non-zero data shift moves the start point along the move direction, e.g.
	/// shift 12 facing (0, 1) adds 12 to Y.
	/// </summary>
	protected Object_Bullet createBullet_Simple(int obj_id, float x, float y, float z, ObjectSubType sub_type, float angle, float delay)
	{
		Object_Bullet obj = null;
		ObjectMan oMan = ObjectMan.getInstance();
		if (oMan != null)
		{
			obj = (Object_Bullet)oMan.addObject(ObjectType.Bullet, obj_id, 1000, delay);
			if (obj == null)
			{
				return null;
			}
			obj.setPos(x, y, z);
			obj.setObjectForce(getObjectForce());
			obj.setObjectSubType(sub_type);
			obj.setMoveDirection(angle, true);
			DBObjectData objData = obj.getObjectData();
			if (objData.m_Shift != 0.0f)
			{
				Vector3 pos = obj.getPos();
				Vector3 dir = obj.getMoveDirVector();
				pos.X += dir.X * objData.m_Shift;
				pos.Y += dir.Y * objData.m_Shift;
				obj.setPos(pos);
			}
		}
		return obj;
	}

	/// <summary>
	/// Uses the two-argument setPos, so the bullet starts at Z 0; its direction is left as the
	/// spawned object set it.
	/// </summary>
	protected Object_Bullet createBullet_Aim(int obj_id, float x, float y, float z, ObjectSubType sub_type, bool bRandom, float aim_angle, float delay)
	{
		Object_Bullet obj = (Object_Bullet)ObjectMan.getInstance().addObject(ObjectType.Bullet, obj_id, 1000, delay);
		obj.setPos(x, y);
		obj.setObjectForce(getObjectForce());
		obj.setObjectSubType(sub_type);
		return obj;
	}

	protected Object_Bullet createBullet(int obj_id, ObjectSubType sub_type, float x, float y, float z, bool bAim, int aim_angle, int offset_angle, int offset_angle_rnd, float delay)
	{
		Object_Bullet obj = null;
		ObjectMan oMan = ObjectMan.getInstance();
		if (oMan != null)
		{
			float angle = 0;
			angle = offset_angle;
			if (offset_angle_rnd != 0)
			{
				// The shift is arithmetic, so rnd 30 passes -15 and rnd 5 passes -3.
				angle += TelvefenUtility.RAND_BS(-offset_angle_rnd >> 1, offset_angle_rnd);
			}
			obj = (Object_Bullet)oMan.addObject(ObjectType.Bullet, obj_id, 1000, delay);
			obj.setPos(x, y, z);
			obj.setObjectForce(m_Force);
			obj.setObjectSubType(sub_type);
			obj.setMoveDirection(angle, true);
		}
		return obj;
	}

	/// <summary>
	/// The offset is rotated by the firing angle so the spawn point turns with the shot. At angle
	/// 0, offset (10, 0) spawns 10 units along X.
	/// </summary>
	protected Object_Bullet createBullet_Offset(int obj_id, ObjectSubType sub_type,
				float x, float y, float z,
				float offset_x, float offset_y, float offset_z,
				bool bAim, int aim_angle, int offset_angle, int offset_angle_rnd, float delay
				)
	{
		Object_Bullet obj = null;
		ObjectMan oMan = ObjectMan.getInstance();
		if (oMan != null)
		{
			float angle = 0;
			Vector2 vec = TelvefenWork.Vector2.work1;
			angle = offset_angle;
			if (offset_angle_rnd != 0)
			{
				angle += TelvefenUtility.RAND_BS(-offset_angle_rnd >> 1, offset_angle_rnd);
			}
			obj = (Object_Bullet)oMan.addObject(ObjectType.Bullet, obj_id, 1000, delay);
			obj.setObjectForce(m_Force);
			obj.setObjectSubType(sub_type);
			vec.X = offset_x;
			vec.Y = offset_y;
			TelvefenMath.Vector2.rotate(ref vec, TelvefenUtility.DegToRad(angle));
			offset_x = vec.X;
			offset_y = vec.Y;
			obj.setMoveDirection(angle, true);
			obj.setPos(x + offset_x, y + offset_y, z + offset_z);
		}
		return obj;
	}
}
