/*
 * Keeps one camera position in the static s_Pos for other code to read through the static getters.
 * Each onUpdate takes a target, which is either the followed object's position minus 480 and 272
 * or the interpolator's current value, and eases m_PosCalc toward it. It then adds any random
 * shake offset and writes the sum into s_Pos, truncated to whole units. onInit must run before
 * onUpdate or startMovePos, because it creates the interpolator and registers the instance.
 */
using System;
using Sce.PlayStation.Core;

public class Camera
{
	/// <summary>
	/// Fraction of the remaining distance covered per update, scaled by getConvertRate: with a
	/// distance of 100 and a rate of 1, the camera moves 20.
	/// </summary>
	public const float CAMERA_MOVE_RATE		= 0.2f;

	// cameraのインスタンス
	private static Camera s_Instance = null;

	// カメラ座標
	private static Vector3 s_Pos = new Vector3();
	private static Vector3 s_Pos2 = new Vector3();

	/// <summary>
	/// While this is set, getNewPos follows this object and ignores the interpolator.
	/// </summary>
	private ObjectBase m_Obj;
	private TelvefenInterpolatePlural	m_Itpl_Pos;

	/// <summary>
	/// Total shake length. Zero or less stops the timer from advancing, and a negative value shakes
	/// until endShake is called.
	/// </summary>
	private float m_ShakeTime;
	private float m_ShakeTimer;

	/// <summary>
	/// Shake direction in degrees, advanced each shaking update and wrapped back below 360 once.
	/// </summary>
	private float m_ShakeRotate;

	private bool m_bShake;

	// カメラ座標計算用
	private Vector2	 m_PosCalc = new Vector2();
	/// <summary>
	/// m_PosCalc is the eased position before shake; m_PosOffset is the shake displacement that
	/// updatePos adds to it.
	/// </summary>
	private Vector2 m_PosOffset = new Vector2();

	// 振動の大きさ
	private Vector2 m_ShakePower = new Vector2();

	public Camera()
	{
	}

	// 初期化
	public void
	onInit()
	{
		s_Instance = this;

		s_Pos.X = 0.0f;
		s_Pos.Y = 0.0f;
		s_Pos.Z = 0.0f;

		m_PosCalc.X = 0.0f;
		m_PosCalc.Y = 0.0f;

		m_PosOffset.X = 0.0f;
		m_PosOffset.Y = 0.0f;

		m_Obj = null;
		// Holds a two-float move, which getNewPos reads as X at index 0 and Y at index 1.
		m_Itpl_Pos = new TelvefenInterpolatePlural( TelvefenInterpolatePlural.TypeID.Vector2 );

		m_ShakeTime = 0;
		m_ShakeTimer = 0;

		m_ShakePower.X = 0.0f;
		m_ShakePower.Y = 0.0f;

		m_bShake = false;
	}

	public void
	onExit()
	{
		s_Instance = null;
	}

	public void
	onUpdate()
	{
		if ( m_bShake == true )
		{
			// カメラ揺れ
			if ( m_ShakeTime > 0.0f )
			{
				// Only finite shakes advance the timer, so a negative time never reaches the else
				// branch.
				m_ShakeTimer += TelvefenSystem.getFrameTimeF();
			}
			if ( ( m_ShakeTime < 0.0f ) || ( m_ShakeTimer < m_ShakeTime ) )
			{
				float rate = 1.0f;
				if ( m_ShakeTime > 0.0f )
				{
					// The first and last 10% of the shake ramp linearly. With a time of 2.0 the
					// ramp lasts 0.2, so a timer of 0.1 or 1.9 both give a rate of 0.5.
					float time = m_ShakeTime * 0.1f;	// 10%

					if ( m_ShakeTimer < time )
					{
						// 揺れ始め
						rate = m_ShakeTimer / time;
					}
					else if ( ( m_ShakeTime - m_ShakeTimer ) < time )
					{
						// 揺れ終わり
						rate = ( m_ShakeTime - m_ShakeTimer ) / time;
					}
					else
						rate = 1.0f;
				}
	
				m_ShakeRotate += TelvefenUtility.RAND_F_BS( 60.0f, 120.0f * 2.0f );
				if ( m_ShakeRotate >= 360.0f )
				{
					m_ShakeRotate -= 360.0f;
				}

				float rad = TelvefenUtility.DegToRad( m_ShakeRotate );
				m_PosOffset.X = FMath.Cos( rad ) * TelvefenUtility.RAND_F_BS( 0.0f, m_ShakePower.X ) * rate;
				m_PosOffset.Y = FMath.Sin( rad ) * TelvefenUtility.RAND_F_BS( 0.0f, m_ShakePower.Y ) * rate;
			}
			else
			{
				// Zeroes the offset so the next updatePos drops the shake.
				endShake();
			}

		}

		// 座標補完
		if ( m_Itpl_Pos.isBusy() == true )
		{
			m_Itpl_Pos.onUpdate();
		}

		Vector3 v = TelvefenWork.Vector3.work1;
		Vector3 vTg = TelvefenWork.Vector3.work2;
		// getNewPos always returns true, so easing and updatePos run on every update.
		if ( getNewPos( out vTg ) == true )
		{
			v.X = vTg.X - m_PosCalc.X;
			v.Y = vTg.Y - m_PosCalc.Y;
			v.Z = 0.0f;

			// A squared distance under 2 snaps to the target, so the ease does not creep forever
			// in ever smaller steps.
			if ( v.LengthSquared() < 2.0f )
			{
				m_PosCalc.X = vTg.X;
				m_PosCalc.Y = vTg.Y;
			}
			else
			{
				float add_rate = TelvefenSystem.getConvertRate();
				// From 0 toward a target of 100 at rate 1, X goes to 20, then 36, then 48.8.
				m_PosCalc.X += (vTg.X - m_PosCalc.X) * CAMERA_MOVE_RATE * add_rate;
				m_PosCalc.Y += (vTg.Y - m_PosCalc.Y) * CAMERA_MOVE_RATE * add_rate;
			}

			updatePos();
		}
	}

	// 座標移動
	public void
	startMovePos( float time, float pos_x, float pos_y )
	{
		// Starts from the published s_Pos, which already includes the shake offset and the
		// truncation.
		m_Itpl_Pos.start_Float2(
			TelvefenInterpolate.Type.Normal, 0, time,
			s_Pos.X, s_Pos.Y, pos_x, pos_y );
	}

	public void
	startMovePos( float time, ObjectBase obj )
	{
		// Uses the same 480 and 272 offsets as getNewPos, so the move ends exactly where following
		// this object would have put the camera.
		Vector3 pos = obj.getPos();
		float pos_x = pos.X - 480.0f;
		float pos_y = pos.Y - 272.0f;

		m_Itpl_Pos.start_Float2(
			TelvefenInterpolate.Type.Normal, 0, time,
			s_Pos.X, s_Pos.Y, pos_x, pos_y );
	}

	// 移動終了？
	public bool
	isEndMovePos()
	{
		return m_Itpl_Pos.isEnd();
	}

	// 振動
	public void
	startShake( float time, float power_x, float power_y )
	{
		// Calling this again restarts the timer with the new power values.
		m_ShakeTime = time;
		m_ShakeTimer = 0.0f;

		m_ShakePower.X = power_x;
		m_ShakePower.Y = power_y;

		m_bShake = true;
	}

	public void
	endShake()
	{
		m_ShakeTime = 0.0f;
		m_ShakeTimer = 0.0f;
		m_PosOffset.X = 0.0f;
		m_PosOffset.Y = 0.0f;
		m_bShake = false;
	}

	// 揺れ終了？
	public bool
	isEndShake()
	{
		return !m_bShake;
	}

	//
	// スタティック公開メソッド
	//

	// Cameraインスタンスの取得
	public static Camera
	getInstance()
	{
		return s_Instance;
	}

	// カメラ座標を逆向きにしたものを返す (座標系がS420と逆なので）
	// （カメラ座標と足し算してオブジェクトのワールド座標化が
	//   出来るようにマイナスして返す）
	public static Vector3
	getPosShift()
	{
		// With no live instance, the position is zeroed, so both getters work from the origin.
		if ( s_Instance == null )
		{
			s_Pos.X = 0.0f;
			s_Pos.Y = 0.0f;
			s_Pos.Z = 0.0f;
		}

		s_Pos2.X = -s_Pos.X;
		s_Pos2.Y = -s_Pos.Y;
		s_Pos2.Z = -s_Pos.Z;

		return s_Pos2;
	}

	// カメラ座標から実画面の中心座標を返す (座標系がS420と逆なので）
	public static Vector3
	getPosCenter()
	{
		if ( s_Instance == null )
		{
			s_Pos.X = 0.0f;
			s_Pos.Y = 0.0f;
			s_Pos.Z = 0.0f;
		}

		s_Pos2.X = s_Pos.X + 480.0f;
		s_Pos2.Y = s_Pos.Y + 272.0f;
		s_Pos2.Z = s_Pos.Z;
	
		return s_Pos2;
	}

	public void
	setObject( ObjectBase obj )
	{
		// When the followed object is released, a zero-length move toward its last position is
		// started, because getNewPos switches to the interpolator at that point.
		if ( ( m_Obj != null ) && ( obj == null ) )
		{
			startMovePos( 0.0f, m_Obj );
		}

		m_Obj = obj;
	}

	public void
	resetPos()
	{
		// Jumps straight to the target and skips the easing in onUpdate.
		Vector3 pos = TelvefenWork.Vector3.work1;
		if ( getNewPos( out pos ) == true )
		{
			m_PosCalc.X = pos.X;
			m_PosCalc.Y = pos.Y;

			updatePos();
		}
	}

	// 座標設定
	public void
	setPos( float x, float y )
	{
		// This is only a starting point: the next onUpdate eases away from it toward the getNewPos
		// target.
		m_PosCalc.X = x;
		m_PosCalc.Y = y;

		updatePos();
	}

	//
	// privateメソッド
	//

	// 現在の座標を取得
	private bool
	getNewPos( out Vector3 oPos )
	{
		if ( m_Obj != null )
		{
			Vector3 obj_pos = m_Obj.getPos();

			oPos.X = obj_pos.X - 480.0f;
			oPos.Y = obj_pos.Y - 272.0f;
			oPos.Z = 0.0f;
		}
		else
		{
			oPos.X = m_Itpl_Pos.getValue( 0 );
			oPos.Y = m_Itpl_Pos.getValue( 1 );
			oPos.Z = 0.0f;
		}

		return true;
	}

	// 実際に座標を更新
	private void
	updatePos()
	{
		// The cast truncates toward zero, so 10.7 becomes 10 and -10.7 becomes -10.
		s_Pos.X = (int)( m_PosCalc.X + m_PosOffset.X );
		s_Pos.Y = (int)( m_PosCalc.Y + m_PosOffset.Y );
		s_Pos.Z = 0.0f;
	}
}
