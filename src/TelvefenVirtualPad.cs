using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;

public class TelvefenVirtualPad
{
	/// <summary>
	/// 連続入力のカウント開始
	/// </summary>
	public const float CONTINUOUS_COUNT_BEGIN	= 4.0f;
	/// <summary>
	/// 連続入力のタイマー
	/// </summary>
	public const float CONTINUOUS_TIME = 0.25f;
	/// <summary>
	/// 連続入力のカウント有効時間
	/// </summary>
	public const float CONTINUOUS_VALID_TIME = 0.4f;
	/// <summary>
	/// アナログスティック入力の無効領域
	/// </summary>
	public const float ANALOG_STICK_INVALID_RANGE = 0.3f;

	
	/// <summary>
	/// 初期化
	/// </summary>
	public static void onInit()
	{
		// Calling this again wipes every registered button area and all input state.
		if(m_bInit)
		{
			// 既に初期化している場合、破棄してから初期化
			onExit();
		}
		// Fixed table of 50 slots indexed by the BtnID value, so every BtnID cast to int must stay
		// below 50.
		m_BtnData = new ButtonData[50];	
    	for(int i = 0; i < m_BtnData.Length; ++i)
		{
			m_BtnData[i] = new ButtonData();
		}
		
		m_bDebugDraw = true;
		
		m_bInit = true;
	}

	
	/// <summary>
	/// 破棄
	/// </summary>
	public static void onExit()
	{
		if(!m_bInit)
		{
			return ;
		}
		
		if(m_BtnData != null)
		{
			// 破棄
			for(int i = 0; i < m_BtnData.Length; i++)
			{
				m_BtnData[i] = null;
			}
			m_BtnData = null;
		}

		m_bInit = false;
	}

	
	/// <summary>
	/// 更新
	/// </summary>
	/// <remarks>
	/// 更新順：アナログ/ゲームパッド→タッチ→タイマー更新
	/// </remarks>
    public static void onUpdate()
    {
		if(!m_bInit)
		{
			return ;
		}
		
		// 経過時間(秒単位)
		float elapsed_time_sec = TelvefenSystem.getFrameTimeF();

		// InputState初期化
   		ButtonData btn_data = null;
		// RELEASE lasts exactly one frame: anything released last update goes back to idle before
		// new input is read.
		for( int i = 0; i < m_BtnData.Length; ++i)
		{
			btn_data = m_BtnData[i];

			// InputState RELEASE 除去
			if( (btn_data.m_InputState & TelvefenInput.INPUT_STATE_RELEASE) != 0 )
			{
				btn_data.m_InputState = TelvefenInput.INPUT_STATE_NONE;
			}
		}

		GamePadData gmd;
		gmd = GamePad.GetData(0); // 0 is ok. because, original function will use "0" only
		for (int i = 0; i < m_BtnData.Length; ++i)
		{
			btn_data = m_BtnData[i];

			// InputState RELEASE 除去
			if ((btn_data.m_InputState & TelvefenInput.INPUT_STATE_RELEASE) != 0)
			{
				btn_data.m_InputState = TelvefenInput.INPUT_STATE_NONE;
			}

			// 連続入力検出フラグ強制落とし
			if ((btn_data.m_InputState & TelvefenInput.INPUT_STATE_TRIGGER) != 0)
			{
				btn_data.m_InputState &= ~TelvefenInput.INPUT_STATE_TRIGGER;
			}
		}

		// 全ボタンループ開始
		BtnID sys_btn_id;
		// Each physical button maps to a fixed slot; buttons with no mapping return Invalid and
		// are skipped, so their slots are never written from the pad.
		foreach (GamePadButtons psm_btn_id in Enum.GetValues(typeof(GamePadButtons)))
		{
			// システムボタンID取得
			sys_btn_id = getButtonIDFromPssButtonID(psm_btn_id);

			// 未定義ボタンは、即処理終了
			if (sys_btn_id == BtnID.Invalid)
			{
				continue;
			}

			// ボタンID データ取り出し
			btn_data = m_BtnData[(int)sys_btn_id];

			// 押下チェック
			if((gmd.ButtonsDown & (psm_btn_id)) != (GamePadButtons)0)
			{
				// トリガー入力と、押下中入力
				btn_data.m_InputState = TelvefenInput.INPUT_STATE_TRIGGER | TelvefenInput.INPUT_STATE_ON;
			}

			// リリースチェック（上げたボタンを移ったボタンが、内部で登録していないボタンなら、無視する）
			if((gmd.ButtonsUp & (psm_btn_id)) != (GamePadButtons)0)
			{
				// リリース入力
				btn_data.m_InputState = TelvefenInput.INPUT_STATE_RELEASE;
			}

		}

		// 左アナログスティック Xの値取得
		if (Math.Abs(gmd.AnalogLeftX) >= ANALOG_STICK_INVALID_RANGE)
		{
			m_StickValue.X = gmd.AnalogLeftX;
		}
		else
		{
			m_StickValue.X = 0.0f;
		}

		// 左アナログスティック Yの値取得
		if (Math.Abs(gmd.AnalogLeftY) >= ANALOG_STICK_INVALID_RANGE)
		{
			m_StickValue.Y = gmd.AnalogLeftY;
		}
		else
		{
			m_StickValue.Y = 0.0f;
		}

		// タッチイベントループ開始
		ButtonData btnData = null;
		int touch_num = TelvefenTouch.getTouchNum();
		int input_state;
		int touch_id; // ループタッチIDを待避用
		Vector2 pos;  // ループ座標を待避用
		
		// タッチループ開始
		for (int i = 0; i < touch_num; ++i)
		{
			// -1 means no slot owns this touch yet.
			int btn_index = -1; // 入力位置のボタンインデックス
			
			// 待避
			touch_id = TelvefenTouch.getTouchIDFromIndex(i);
			pos = TelvefenTouch.getPosFromIndex(i);

			// タッチIDからボタンチェック
			for (int j = 0; j < m_BtnData.Length; ++j)
			{
				// 登録済みのボタンで、取り出したID と、インデックスが一致するなら、対象にする
				if (touch_id == m_BtnData[j].m_TouchID)
				{
					btn_index = j;
					break;
				}
			}

			// タッチ情報の中にタッチIDがないかチェック
			// トリガー入力でかつ、本ボタンIDにタッチIDが登録されていないかつ、ボタン描画フラグがオンかつ、当たり判定で判定ありなら
			if ((btn_index == -1) && TelvefenTouch.isTriggerFromIndex(i))
			{
				for (int j = 0; j < m_BtnData.Length; ++j)
				{

					btnData = m_BtnData[j];


					if (btnData.m_bSet &&
						btnData.m_bValid &&
						(btnData.m_TouchID == -1) &&
						isOnArea(pos, btnData))
					{
						btn_index = j;

						break;
					}
				}
			}

			if (btn_index != -1)
			{
				// 入力状態ビット
				input_state = TelvefenTouch.getInpuStateFromIndex(i);

				// タッチ位置範囲内かつリリースじゃない
				btnData = m_BtnData[btn_index];
				// While the slot is enabled and not released, the slot copies the touch's own
				// state bits, so the gamepad state for the same slot is replaced.
				if (btnData.m_bValid && ((input_state & TelvefenInput.INPUT_STATE_RELEASE) == 0))
				{
					// 情報更新
					btnData.m_TouchID = touch_id;
					btnData.m_InputState = input_state;
				}
				else // 範囲外 or リリース
				{
					// フリック調査用フラグ
					bool is_range = false;

					// タッチ位置範囲内かチェック
					if (btnData.m_bValid && isOnArea(pos, btnData))
					{
						is_range = true;
					}
					
					// 情報更新
					btnData.m_TouchID = -1;
					if(is_range)
					{
						btnData.m_InputState = TelvefenInput.INPUT_STATE_RELEASE;
					}
					else
					{
						btnData.m_InputState = TelvefenInput.INPUT_STATE_NONE;
					}
				}
			}
		}
		
		// タッチパッド入力調査

		btnData = m_BtnData[(int)BtnID.Trackpad];
		// The pad value is only read while a touch is held on the TrackPad slot.
		if((btnData.m_InputState & TelvefenInput.INPUT_STATE_ON) != 0)
		{
			pos = TelvefenTouch.getPosFromTouchID(btnData.m_TouchID);
			
			// Checks the box with a margin of 2.0, so the clamping below can still see positions
			// slightly outside the box.
			if(TelvefenCollision.isOnArea2D(pos, btnData.m_Area_Box, 2.0f))
			{
				// XY座標値取得（当たり判定に使ったボックスの位置とサイズから換算）
				float local_x = pos.X - btnData.m_Area_Box.x;
				float local_y = pos.Y - btnData.m_Area_Box.y;
				// X
				if (local_x <= 0.0f)
				{
					local_x = 0.0f;
				}
				else if(local_x >= btnData.m_Area_Box.w)
				{
					local_x = 1.0f;
				}
				else
				{
					local_x = (local_x / btnData.m_Area_Box.w);
				}
				// Y
				if (local_y <= 0.0f)
				{
					local_y = 0.0f;
				}
				else if (local_y >= btnData.m_Area_Box.h)
				{
					local_y = 1.0f;
				}
				else
				{
					local_y = (local_y / btnData.m_Area_Box.h);
				}
				// 反映
				m_TrackPadValue.X = local_x;
				m_TrackPadValue.Y = local_y;
				
				// 有効検知
				m_bValidTrackPad = true;
			}
			else
			{
				// XY座標値取得（当たり判定に使ったボックスの位置とサイズから換算）
				m_TrackPadValue.X = 0.0f;
				m_TrackPadValue.Y = 0.0f;
				
				// XYベロシティ
				m_TrackPadMove.X = 0.0f;
				m_TrackPadMove.Y = 0.0f;
				
				// 無効検知
				m_bValidTrackPad = false;
			}
		}
		else
		{
			// XY座標値取得（当たり判定に使ったボックスの位置とサイズから換算）
			m_TrackPadValue.X = 0.0f;
			m_TrackPadValue.Y = 0.0f;
			
			// XYベロシティ
			m_TrackPadMove.X = 0.0f;
			m_TrackPadMove.Y = 0.0f;
			
			// 無効検知
			m_bValidTrackPad = false;
		}	

		// タイマー更新と反映
		int ID;
		bool is_repeat;  // ONリピート用
		for (ID = 0; ID < m_BtnData.Length; ++ID)
		{
			// 切りだし
			btnData = m_BtnData[ID];

			// 初期化
			is_repeat = false;

			// A new press restarts hold and repeat timing and also counts as the first repeat
			// pulse.
			if ((btnData.m_InputState & TelvefenInput.INPUT_STATE_TRIGGER) != 0)
			{
				btnData.m_OnTimer = 0.0f;
				btnData.m_OnTimerPrev = 0.0f;
				btnData.m_OnRepeatTimer = 0.0f;
				btnData.m_bOnRepeat = false;

				is_repeat = true;
			}
			else if ((btnData.m_InputState & TelvefenInput.INPUT_STATE_ON) != 0)
			{
				// 前回値を記憶
				btnData.m_OnTimerPrev = btnData.m_OnTimer;

				// 常時インクリメント
				btnData.m_OnTimer += elapsed_time_sec;
				btnData.m_OnRepeatTimer += elapsed_time_sec;

				// リピート検知開始
				if (btnData.m_bOnRepeat)
				{
					// リピート間隔秒数
					if (btnData.m_OnRepeatTimer > 0.15f)
					{
						// リピート検知解消
						btnData.m_OnRepeatTimer -= 0.15f;	// リピート検知解消（余りは加算）
						is_repeat = true;
					}
				}
				else // リピート検知条件満たしていないば、リピート判定しない
				{
					// First repeat after the initial press comes once the hold passes 0.3 s, the
					// same value as the stick dead zone constant.
					if (btnData.m_OnRepeatTimer > ANALOG_STICK_INVALID_RANGE)
					{
						// リピート検知解消
						btnData.m_OnRepeatTimer = 0; // 0クリア
						btnData.m_bOnRepeat = true;
						is_repeat = true;
					}
				}
			}
			else // ON情報がないのであれば、OFF状態なので、タイマーもクリアー
			{
				btnData.m_OnTimer = 0.0f;
				btnData.m_OnTimerPrev = 0.0f;
				btnData.m_OnRepeatTimer = 0.0f;
				btnData.m_bOnRepeat = false;
			}

			// 実行時のみ許可
			if(is_repeat)
			{
				btnData.m_InputState |= TelvefenInput.INPUT_STATE_ONREPEAT;
			}
			else
			{
				btnData.m_InputState &= ~TelvefenInput.INPUT_STATE_ONREPEAT;
			}
		}

		// 連続押下更新と反映
		int ID2;
		bool is_count_inc = false;  // カウントインクリメントフラグ
		for (ID2 = 0; ID2 < m_BtnData.Length; ++ID2)
		{
			is_count_inc = false;

			// 切りだし
			btnData = m_BtnData[ID2];

			// 連続入力カウント開始
			if (btnData.m_ContinuousCount == 0 && // 最初の場合は、ボタンが押されているかどうかチェック
				(btnData.m_InputState & TelvefenInput.INPUT_STATE_TRIGGER) != 0) // 押されているなら、加算
			{
				is_count_inc = true;
			}

			// 連続押下カウントが入力状態を維持していない場合で、
			// 状態を継続していなくても、タイマーが有効なら待つ
			if (btnData.m_ContinuousTimer > 0.0f)
			{
				// 入力されているときは、入力フラグオン
				if ((btnData.m_InputState & TelvefenInput.INPUT_STATE_TRIGGER) != 0)
				{
					btnData.m_bContinuousInput = true;
				}

				// ボタンカウント中タイマー
				btnData.m_ContinuousTimer -= elapsed_time_sec;

				// 連続押下カウント時間到達して、その空けて入力があるならば、加算
				if (btnData.m_ContinuousTimer <= 0.0f)
				{
					if (btnData.m_bContinuousInput)
					{
						is_count_inc = true;
					}
				}
			}

			// 連続押下カウントの有効時間のタイマー更新
			if (btnData.m_ContinuousValidTimer > 0.0f)
			{
				// 有効タイマー継続
				btnData.m_ContinuousValidTimer -= elapsed_time_sec;

				// 有効時間を過ぎているなら、リセット
				if (btnData.m_ContinuousValidTimer <= 0.0f)
				{
					// カウントリセット
					btnData.m_ContinuousCount = 0;
					btnData.m_ContinuousTimer = 0.0f;
					btnData.m_ContinuousValidTimer = 0.0f;
					btnData.m_bContinuousInput = false;
				}
			}

			// 連続プレスカウントタイマー更新
			if (is_count_inc)
			{
				btnData.m_ContinuousCount += 1;

				// カウントタイマー入力待ち
				btnData.m_ContinuousTimer = CONTINUOUS_TIME;

				// カウント有効タイマー
				btnData.m_ContinuousValidTimer = CONTINUOUS_VALID_TIME;

				// 内部フラグクリア
				btnData.m_bContinuousInput = false;
			}

			// 注意：カウント更新後に、CONTINUOUS_COUNT_BEGIN をチェックすること
			// 連続押下値が、閾値を超えているならば、成功としてを返す
			if (btnData.m_ContinuousCount >= CONTINUOUS_COUNT_BEGIN)
			{
				// 成功フラグをアプリ側に次送りする
				btnData.m_InputState |= TelvefenInput.INPUT_STATE_CONTINUOUS;
			}
			else
			{
				btnData.m_InputState &= ~TelvefenInput.INPUT_STATE_CONTINUOUS;
			}
		}
    }

	
	/// <summary>
	///	ボタンデータの作成（四角）
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <param name="x">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <param name="y">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <param name="w">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <param name="h">
	/// A <see cref="System.Single"/>
	/// </param>
    public static void setButtonData_Box(
		BtnID btn_id,
		float x, float y, float w, float h )
    {

		ButtonData data = m_BtnData[(int)btn_id];
		
		// Reuses an existing box and drops any circle, so a slot holds exactly one area shape.
		if(data.m_Area_Box == null)
		{
			data.m_Area_Box = new TelvefenBox();
		}

		// 位置と、サイズ設定
		data.m_Area_Box.x = x;
		data.m_Area_Box.y = y;
		data.m_Area_Box.w = w;
		data.m_Area_Box.h = h;
		
		// 使用ボタンとして登録
		data.m_bSet = true;
		data.m_bValid = true;
		data.m_bDebugDraw = true;
		
		// 当たり判定情報
		data.m_Area_Circle = null;
    }

	
	/// <summary>
	///	ボタンデータの作成（円形）
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <param name="x">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <param name="y">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <param name="r">
	/// A <see cref="System.Single"/>
	/// </param>
    public static void setButtonData_Circle(
		BtnID btn_id,
		float x, float y, float r  )
    {
		ButtonData data = m_BtnData[(int)btn_id];
		
		// Reuses an existing circle and drops any box, so a slot holds exactly one area shape.
		if(data.m_Area_Circle == null)
		{
			data.m_Area_Circle = new TelvefenCircle();
		}

		// 位置と、サイズ設定
		data.m_Area_Circle.x = x;
		data.m_Area_Circle.y = y;
		data.m_Area_Circle.r = r;
		
		// 使用ボタンとして登録
		data.m_bSet = true;
		data.m_bValid = true;
		data.m_bDebugDraw = true;
		
		// 当たり判定情報
		data.m_Area_Box = null;
    }

	
	/// <summary>
	///	ボタンデータの解除
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
    public static void clearButtonData(BtnID btn_id)
    {
		ButtonData data = m_BtnData[(int)btn_id];
		
		// Unregistered slots are left untouched; a cleared slot is left enabled, ready for the
		// next set call.
		if(data.m_bSet)
		{
			// 全パラメーター初期化
			data.m_TouchID = -1;
			data.m_InputState = TelvefenInput.INPUT_STATE_NONE;
			
			data.m_bSet = false;
			data.m_bValid = true;
			data.m_bDebugDraw = true;
			
			data.m_Area_Box = null;
			data.m_Area_Circle = null;
		}
    }

	
	/// <summary>
	///	ボタンデータの解除（全部）
	/// </summary>
    public static void clearButtonDataAll()
    {
		for(int i = 0; i < m_BtnData.Length; ++i)
		{
			clearButtonData((BtnID)i);
		}
    }


	/// <summary>
	///	ボタンデータの参照（四角）
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <returns>
	///	A <see cref="TelvefenBox"/>
	/// </returns>
    public static TelvefenBox getButtonData_AreaBox(BtnID btn_id)
    {
		return m_BtnData[(int)btn_id].m_Area_Box;
    }

	
	/// <summary>
	///	ボタンデータの取得（円）
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <returns>
	///	A <see cref="TelvefenCircle"/>
	/// </returns>
    public static TelvefenCircle getButtonData_AreaCircle(BtnID btn_id)
    {
		return m_BtnData[(int)btn_id].m_Area_Circle;
    }
	
	
	/// <summary>
	///	ボタン情報のXYを変更
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <param name="x">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <param name="y">
	/// A <see cref="System.Single"/>
	/// </param>
	public static void setPos(
		BtnID btn_id,
		float x, float y)
	{

		ButtonData data = m_BtnData[(int)btn_id];

		// Moves whichever shape the slot has; does nothing for an unregistered slot.
		if (data.m_bSet)
		{
			if (data.m_Area_Box != null)
			{
				data.m_Area_Box.x = x;
				data.m_Area_Box.y = y;
				return;
			}
			else if (data.m_Area_Circle != null)
			{
				data.m_Area_Circle.x = x;
				data.m_Area_Circle.y = y;
				return;
			}
		}
	}


	/// <summary>
	///	有効化フラグ変更
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <param name="bFlag">
	///	A <see cref="System.Boolean"/>
	/// </param>
	public static void setValidFlag(
		BtnID btn_id,
		bool bFlag)
	{
		// Disabling a slot stops new touches claiming it and makes its held touch go idle on the
		// next update.
		m_BtnData[(int)btn_id].m_bValid = bFlag;
	}


	/// <summary>
	///	ボタンの有効判定
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <returns>
	///	A <see cref="System.Boolean"/>
	/// </returns>
    public static bool isValid(BtnID btn_id)
    {
		return m_BtnData[(int)btn_id].m_bValid;
    }
	
	/// <summary>
	///	使用判定
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <returns>
	///	A <see cref="System.Boolean"/>
	/// </returns>
    public static bool isSet(BtnID btn_id)
    {
		return m_BtnData[(int)btn_id].m_bSet;
    }

	
	/// <summary>
	///	デバッグ表示フラグ設定
	/// </summary>
	/// <param name="bFlag">
	///	A <see cref="System.Boolean"/>
	/// </param>
    public static void setDebugDrawFlagAll(bool bFlag)
    {
		m_bDebugDraw = bFlag;
    }


	/// <summary>
	///	デバッグ表示フラグ取得
	/// </summary>
	/// <returns>
	///	A <see cref="System.Boolean"/>
	/// </returns>
    public static bool getDebugDrawFlagAll()
    {
		return m_bDebugDraw;
    }


	/// <summary>
	///	デバッグ表示フラグ設定
	/// </summary>
	/// <param name="bFlag">
	///	A <see cref="System.Boolean"/>
	/// </param>
    public static void setDebugDrawFlag(BtnID btn_id, bool bFlag)
    {
		m_BtnData[(int)btn_id].m_bDebugDraw = bFlag;
    }


	/// <summary>
	///	デバッグ表示フラグ取得
	/// </summary>
	/// <returns>
	///	A <see cref="System.Boolean"/>
	/// </returns>
    public static bool getDebugDrawFlag(BtnID btn_id)
    {
		return m_BtnData[(int)btn_id].m_bDebugDraw;
    }


	/// <summary>
	///	アナログスティック値取得
	/// </summary>
	/// <returns>
	///	A <see cref="Vector2"/>
	/// </returns>
    public static Vector2 getStickValue()
    {
		return m_StickValue;
    }


	/// <summary>
	///	タッチパッド値取得
	/// </summary>
	/// <returns>
	///	A <see cref="Vector2"/>
	/// </returns>
    public static Vector2 getTrackPadValue()
    {
		return m_TrackPadValue;
    }
	
	
	/// <summary>
	///	タッチパッド有効判定
	/// </summary>
	/// <returns>
	///	A <see cref="System.Boolean"/>
	/// </returns>
    public static bool isValidTrackPad()
    {
		return m_bValidTrackPad;
    }
	
	
	/// <summary>
	///	タッチID取得
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <returns>
	///	A <see cref="System.Int32"/>
	///	-1 ... 無効値
	/// </returns>
    public static int getTouchID(
		BtnID btn_id)
    {
		return m_BtnData[(int)btn_id].m_TouchID;
    }


	/// <summary>
	///	InputState取得
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <returns>
	///	A <see cref="System.Int32"/>
	/// </returns>
    public static int getInpuState(
		BtnID btn_id)
    {
		return m_BtnData[(int)btn_id].m_InputState;
    }

	
	/// <summary>
	/// タッチ入力判定
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <returns>
	///	A <see cref="System.Boolean"/>
	/// </returns>
    public static bool isTrigger(
		BtnID btn_id)
    {
		return ((m_BtnData[(int)btn_id].m_InputState & TelvefenInput.INPUT_STATE_TRIGGER) != 0);
    }
	
	
	/// <summary>
	///	タッチ継続判定
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <returns>
	///	A <see cref="System.Boolean"/>
	/// </returns>
    public static bool isOn(
		BtnID btn_id)
    {
		return ((m_BtnData[(int)btn_id].m_InputState & TelvefenInput.INPUT_STATE_ON) != 0);
    }
	
	
	/// <summary>
	///	タッチ継続判定（リピート入力）
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <returns>
	///	A <see cref="System.Boolean"/>
	/// </returns>
    public static bool isOnRepeat(
		BtnID btn_id)
    {
		return ((m_BtnData[(int)btn_id].m_InputState & TelvefenInput.INPUT_STATE_ONREPEAT) != 0);
    }

	
	/// <summary>
	///	タッチ終了判定
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <returns>
	///	A <see cref="System.Boolean"/>
	/// </returns>
    public static bool isRelease(
		BtnID btn_id)
    {
		return ((m_BtnData[(int)btn_id].m_InputState & TelvefenInput.INPUT_STATE_RELEASE) != 0);
    }

	
	/// <summary>
	///	連続トリガー判定
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <returns>
	///	A <see cref="System.Boolean"/>
	/// </returns>
    public static bool isContinuous(
		BtnID btn_id)
    {
		return ((m_BtnData[(int)btn_id].m_InputState & TelvefenInput.INPUT_STATE_CONTINUOUS) != 0);
    }

	
	/// <summary>
	///	入力の現在時間秒数の取得
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <returns>
	///	A <see cref="System.Single"/>
	/// </returns>
    public static float getOnTimer(
		BtnID btn_id)
    {
		return m_BtnData[(int)btn_id].m_OnTimer;
    }

	
	/// <summary>
	///	入力がある時間秒をまたいだかの判定
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <param name="time">
	///	A <see cref="System.Single"/>
	/// </param>
	/// <returns>
	///	A <see cref="System.Boolean"/>
	/// </returns>
	public static bool isOnTimerRange(BtnID btn_id, float time)
	{
		// 確認用時間を取り出し
		float prev_time = m_BtnData[(int)btn_id].m_OnTimerPrev;
		float now_time =  m_BtnData[(int)btn_id].m_OnTimer;
		
		// 経過していたら、判定
		return ((prev_time < time) && (time <= now_time));
	}

	
	/// <summary>
	///	入力待ち判定
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <returns>
	///	A <see cref="System.Boolean"/>
	/// </returns>
    public static bool isIdle(
		BtnID btn_id)
    {
		// Idle means no state bits at all, so a slot on its one-frame RELEASE is still busy.
		return (m_BtnData[(int)btn_id].m_InputState == 0);
    }

	
	/// <summary>
	///	入力待ち判定（全ボタン）
	/// </summary>
	/// <returns>
	///	A <see cref="System.Boolean"/>
	/// </returns>
    public static bool isIdleAll()
    {
		bool ret = true;
		
		for(int i = 0; i < m_BtnData.Length; ++i)
		{
			if(m_BtnData[i].m_InputState != 0)
			{
				ret = false;
				break;
			}
		}
		
		return ret;
    }

	
	/// <summary>
	///	ビジー判定
	/// </summary>
	/// <param name="btn_id">
	///	A <see cref="BtnID"/>
	/// </param>
	/// <returns>
	///	A <see cref="System.Boolean"/>
	/// </returns>
    public static bool isBusy(
		BtnID btn_id)
    {
		return (m_BtnData[(int)btn_id].m_InputState != 0);
    }

	
	/// <summary>
	///	タッチ使用判定
	/// </summary>
	/// <param name="touch_id">
	///	A <see cref="System.Int32"/>
	/// </param>
	/// <returns>
	///	A <see cref="System.Boolean"/>
	/// </returns>
    public static bool isUsedTouchID(
		int touch_id)
    {
		bool ret = false;
		
		for(int i = 0; i < m_BtnData.Length; ++i)
		{
			// A touch counts as used only while the owning slot still has some state bit set.
			if(m_BtnData[i].m_TouchID == touch_id)
			{
				if(m_BtnData[i].m_InputState != 0)
				{
					ret = true;
					break;
				}
			}
		}
		
		return ret;
    }


	/// <summary>
	///	SCEボタンタイプにあったボタンIDを返す
	/// </summary>
	/// <param name="psm_btn_id">
	///	A <see cref="GamePadButtons"/>
	/// </param>
	/// <returns>
	///	A <see cref="BtnID"/>
	///	Inuボタンタイプ
	/// </returns>
    private static BtnID getButtonIDFromPssButtonID(GamePadButtons psm_btn_id)
	{
		// Any pad button not listed here maps to Invalid and is ignored by the update.
		BtnID ret_id = BtnID.Invalid;
		
    	GamePadButtons pssBtn = psm_btn_id;
		
		switch(pssBtn)
        {
        	case GamePadButtons.Left:
				ret_id = BtnID.Left;
            	break;
        	
			case GamePadButtons.Up:
				ret_id = BtnID.Up;
            	break;
        	
			case GamePadButtons.Right:
				ret_id = BtnID.Right;
            	break;
        	
			case GamePadButtons.Down:
				ret_id = BtnID.Down;
            	break;
        	
			case GamePadButtons.Square:
				ret_id = BtnID.Square;
            	break;
        	
			case GamePadButtons.Triangle:
				ret_id = BtnID.Triangle;
            	break;
        	
			case GamePadButtons.Circle:
				ret_id = BtnID.Circle;
            	break;
        	
			case GamePadButtons.Cross:
				ret_id = BtnID.Cross;
            	break;
        	
			case GamePadButtons.Start:
				ret_id = BtnID.Start;
            	break;
        	
			case GamePadButtons.Select:
				ret_id = BtnID.Select;
            	break;
        	
			case GamePadButtons.L:
				ret_id = BtnID.L;
            	break;
        	
			case GamePadButtons.R:
				ret_id = BtnID.R;
            	break;

			case GamePadButtons.Enter:
				ret_id = BtnID.Enter;
            	break;
        	
			case GamePadButtons.Back:
				ret_id = BtnID.Back;
            	break;
		}
		
		return ret_id;
	}

    /// <summary>
    /// Unregistered or disabled slots never report a hit; a box takes priority over a circle if
    /// both were present.
    /// </summary>
    public static bool isOnArea(Vector2 pos, ButtonData bd)
    {
        //使用ボタンとして登録されていない場合は FALSE
        if (!bd.m_bSet)
        {
            return false;
        }


        //当たり判定パスの場合
        if (!bd.m_bValid)
        {
            return false;
        }

        //当たり判定
        if (bd.m_Area_Box != null)
        {
            if (TelvefenCollision.check(pos, bd.m_Area_Box))
            {
                return true;
            }
        }
        else if (bd.m_Area_Circle != null)
        {
            if (TelvefenCollision.check(pos, bd.m_Area_Circle))
            {
                return true;
            }
        }

        return false;
    }

	private static ButtonData [] m_BtnData = null;			// ボタン入力情報
	private static Vector2 m_StickValue = new Vector2();	// 左手アナログスティック値
	private static Vector2 m_TrackPadValue = new Vector2();	// TrackPad値
	/// <summary>
	/// Cleared together with the pad value whenever the pad is not held inside its area.
	/// </summary>
	private static Vector2 m_TrackPadMove = new Vector2();	// TrackPad座標
	private static bool m_bValidTrackPad = false;			// TrackPad検知フラグ
	private static bool m_bInit = false;					// 初期化判定
	private static bool m_bDebugDraw = true;				// ボタンのデバッグorソフトウェアキーボードモードフラグ
}
