/*
 * Shows a result panel made of title, clear time, rank, bonus and reward parts, and plays its
 * timed fade, wait and reward sequence, which grants the reward through PlayData.addItem. A start
 * method picks the Type, places and shows or hides the parts in setup, then sets the state to Run.
 * Each frame, onUpdate steps the interpolators, parts and effect and then runs that Type's phase
 * routine. onRender draws the parts with the shared alpha and offsets. onInit must come before any
 * start method, since it builds the parts, the reward copy and the effect and registers the
 * instance that getInstance returns.
 */
using System;

public class DispResult
{
	public const float RESULT_FADE_TIME = 0.5f;

	/// <summary>
	/// Target Y offset the reward item sprite rises to when its box opens; onRender applies the
	/// PosY value only to Spr_Item.
	/// </summary>
	public const float REWARD_ITEM_MOVE_Y = -64.0f;

	/// <summary>
	/// Indexes into m_DispObj, and Num sizes that array; onRender visits the parts in this order.
	/// </summary>
	private enum DispObjID
	{
		Invalid = -1,
		Spr_Title,
		Spr_ClearTime_Text,
		Spr_ClearTime_Value1,
		Spr_ClearTime_Value2,
		Spr_ClearTime_Value3,
		Spr_ClearTime_Value4,
		Spr_ClearTime_Colon,
		Spr_Rank_Text,
		Spr_Rank_Rank,
		Spr_Bonus_Text,
		Spr_Bonus_Mana1,
		Spr_Bonus_Mana2,
		Anim_TreasureBox,
		Anim_TreasureBoxGold,
		Spr_Item,
		Num
	};

	/// <summary>
	/// Chooses both the layout built in setup and which phase routine onUpdate runs.
	/// </summary>
	public enum Type
	{
		Invalid = -1,
		Phase,
		Stage,
		Failed,
		Congratulations,
		Num
	};

	/// <summary>
	/// Run while a sequence plays; End before any start and after the last phase, and in End both
	/// onUpdate and onRender return at once.
	/// </summary>
	public enum State
	{
		Invalid = -1,
		Run,
		End,
		Num
	};

	//===========================================================================
	// ■メンバ変数.
	//===========================================================================
	private int m_Phase = 0;
	/// <summary>
	/// m_WaitTimer counts down by frame time until a phase moves on by itself; m_SkipTimer counts
	/// down the delay before input may cut a wait short, and isEnableProgress reports when it has
	/// reached zero.
	/// </summary>
	private float m_WaitTimer = 0.0f;
	private float m_SkipTimer = 0.0f;
	private Type m_Type = Type.Invalid;
	private State m_State = State.End;
	/// <summary>
	/// PosY lifts only the reward item and AlphaAll fades every part, while AlphaEach is multiplied
	/// in only for the two treasure box animations; PosX is read only through isEnd in the phase
	/// routines, since onRender passes a fixed x of 0.
	/// </summary>
	private TelvefenInterpolate m_Itpl_PosX = new TelvefenInterpolate();
	private TelvefenInterpolate m_Itpl_PosY = new TelvefenInterpolate();
	private TelvefenInterpolate m_Itpl_AlphaAll = new TelvefenInterpolate();
	private TelvefenInterpolate m_Itpl_AlphaEach = new TelvefenInterpolate();
	/// <summary>
	/// Own copy of the reward, filled by copy() in the start methods, then granted and named in the
	/// outcome message.
	/// </summary>
	private ItemData m_RewardItemData = null;	
	private DispObject[] m_DispObj = null;
	private Effect m_Effect = null;
	/// <summary>
	/// Whether PlayData.addItem accepted the reward; it decides the reward sound, the effect and
	/// which message text is shown.
	/// </summary>
	private bool m_bAddItem = false;
	/// <summary>
	/// Raised only by the Phase sequence once its display wait begins, and read through
	/// isEnableLoad; changeState clears it.
	/// </summary>
	private bool m_bEnableLoad = false;
	/// <summary>
	/// Read only by the Phase sequence; changeState clears it, so setEnableSkipFlag has to be
	/// called after the start method for it to take effect.
	/// </summary>
	private bool m_bEnableSkip = false;
	/// <summary>
	/// Render switch set by setVisible; setup turns it back on at every start.
	/// </summary>
	private bool m_bVisible = true;

	//===========================================================================
	// ■クラスメンバ変数.
	//===========================================================================
	private static DispResult s_Instance = null;

	//---------------------------------------------------------------------------
	// コンストラクタ.
	//---------------------------------------------------------------------------
	public DispResult() {}

	//---------------------------------------------------------------------------
	// 初期化.
	//---------------------------------------------------------------------------
	public void onInit()
	{
		s_Instance = this;
		m_RewardItemData = new ItemData();
		m_Itpl_PosX.setValue(0.0f);
		m_Itpl_PosY.setValue(0.0f);
		m_Itpl_AlphaAll.setValue(0.0f);
		m_Itpl_AlphaEach.setValue(0.0f);
		// One part per DispObjID. The sprite and animation IDs given here are starting values;
		// setup replaces the title, digit, rank, mana, item and box ones for each result.
		m_DispObj = new DispObject[(int)DispObjID.Num];
		for(int i=0;i<m_DispObj.Length;i++){
			m_DispObj[i] = new DispObject();
		}
		m_DispObj[(int)DispObjID.Spr_Title].onInit_Sprite(SpriteListID.System_Interface_High_1, 730);
		m_DispObj[(int)DispObjID.Spr_ClearTime_Text].onInit_Sprite(SpriteListID.System_Interface_High_1, 733);
		m_DispObj[(int)DispObjID.Spr_ClearTime_Value1].onInit_Sprite(SpriteListID.System_Interface_High_1, 703);
		m_DispObj[(int)DispObjID.Spr_ClearTime_Value2].onInit_Sprite(SpriteListID.System_Interface_High_1, 704);
		m_DispObj[(int)DispObjID.Spr_ClearTime_Value3].onInit_Sprite(SpriteListID.System_Interface_High_1, 705);
		m_DispObj[(int)DispObjID.Spr_ClearTime_Value4].onInit_Sprite(SpriteListID.System_Interface_High_1, 706);
		m_DispObj[(int)DispObjID.Spr_ClearTime_Colon].onInit_Sprite(SpriteListID.System_Interface_High_1, 713);
		m_DispObj[(int)DispObjID.Spr_Rank_Text].onInit_Sprite(SpriteListID.System_Interface_High_1, 734);
		m_DispObj[(int)DispObjID.Spr_Rank_Rank].onInit_Sprite(SpriteListID.System_Interface_High_1, 736);
		m_DispObj[(int)DispObjID.Spr_Bonus_Text].onInit_Sprite(SpriteListID.System_Interface_High_1, 735);
		m_DispObj[(int)DispObjID.Spr_Bonus_Mana1].onInit_Sprite(SpriteListID.System_Interface_High_1, 746);
		m_DispObj[(int)DispObjID.Spr_Bonus_Mana2].onInit_Sprite(SpriteListID.System_Interface_High_1, 746);
		m_DispObj[(int)DispObjID.Spr_Item].onInit_Sprite(SpriteListID.System_Interface_High_2, 852);
		m_DispObj[(int)DispObjID.Anim_TreasureBox].onInit_Animation(SpriteListID.System_Interface_High_1, 267);
		m_DispObj[(int)DispObjID.Anim_TreasureBoxGold].onInit_Animation(SpriteListID.System_Interface_High_1, 268);

		// A single effect, placed in setup and started when the reward is granted.
		m_Effect = new Effect();
		m_Effect.onInit(EffectID.ResultTreasureBox);
	}

	//---------------------------------------------------------------------------
	// 解放.
	//---------------------------------------------------------------------------
	public void onExit()
	{
		// Each part is released and the array dropped; m_Effect is used without a null check, so
		// onExit has to follow onInit.
		if(m_DispObj != null){
			for(int i=0;i<m_DispObj.Length;i++){
				m_DispObj[i].onExit();
				m_DispObj[i] = null;
			}
			m_DispObj = null;
		}

		m_Effect.onExit();

		s_Instance = null;
	}

	//---------------------------------------------------------------------------
	// 更新.
	//---------------------------------------------------------------------------
	public void onUpdate()
	{
		// m_State starts as End, so nothing updates until a start method runs
		// changeState(State.Run).
		if(m_State == State.End){
			return;
		}

		// Interpolators advance before the phase routine runs, so its isEnd checks see this
		// frame's values.
		m_Itpl_PosX.onUpdate();
		m_Itpl_PosY.onUpdate();
		m_Itpl_AlphaAll.onUpdate();
		m_Itpl_AlphaEach.onUpdate();

		for(int i=0;i<m_DispObj.Length;i++){
			if(m_DispObj[i] != null){
				m_DispObj[i].onUpdate();
			}
		}
		if(m_Effect.isPlay()){
			m_Effect.onUpdate();
		}

		switch(m_Type)
		{
		case Type.Phase:			updateType_Phase();			break;
		case Type.Stage:			updateType_Stage();			break;
		case Type.Failed:			updateType_Failed();		break;
		case Type.Congratulations:	updateType_Congratulations();		break;
		}
	}

	//---------------------------------------------------------------------------
	// 表示.
	//---------------------------------------------------------------------------
	public void onRender()
	{
		if(!m_bVisible){
			return;
		}
		if(m_State == State.End){
			return;
		}
		// With AlphaAll at or below zero no part is drawn, but a playing effect is still drawn
		// below.
		float alpha_all = m_Itpl_AlphaAll.getValue();
		if(alpha_all > 0.0f)
		{
			float pos_x = 0.0f;
			float pos_y = 0.0f;
			float alpha = 1.0f;
			for(int i=0;i<m_DispObj.Length;i++){
				if(m_DispObj[i] != null){
					// Only the item sprite takes the PosY lift, and every other part gets 0.
					if(i == (int)DispObjID.Spr_Item){
						pos_y = m_Itpl_PosY.getValue();
					}else{
						pos_y = 0.0f;
					}
					// Box alpha is AlphaAll times AlphaEach, e.g. 1.0 * 0.5 = 0.5 halfway through
					// the box fade-in. This lets the box appear after the rest of the panel and
					// still fade out with it.
					if(i==(int)DispObjID.Anim_TreasureBox || i==(int)DispObjID.Anim_TreasureBoxGold){
						alpha = alpha_all * m_Itpl_AlphaEach.getValue();
					}else{
						alpha = alpha_all;
					}
					m_DispObj[i].setPos(pos_x, pos_y);
					m_DispObj[i].setAlpha(alpha);
					m_DispObj[i].onRender();
				}
			}
		}
		if(m_Effect.isPlay()){
			m_Effect.onRender();
		}
	}

	//---------------------------------------------------------------------------
	// リザルト開始.
	//---------------------------------------------------------------------------
	public void	startPhaseResult(int time, ResultRank rank)
	{
		// Phase results pass no item, and setup reads itemdata only for Stage and Congratulations.
		m_Type = Type.Phase;
		setup(time, rank, null);
		changeState(State.Run);
	}

	//---------------------------------------------------------------------------
	// リザルト開始.
	//---------------------------------------------------------------------------
	public void	startStageResult(int time, ResultRank rank, ItemData itemdata)
	{
		m_Type = Type.Stage;
		// The reward is copied first, then setup reads the item sprite ID from the caller's
		// itemdata, so itemdata must not be null here.
		m_RewardItemData.copy(itemdata);
		setup(time, rank, itemdata);
		changeState(State.Run);
	}

	//---------------------------------------------------------------------------
	// リザルト開始（失敗）.
	//---------------------------------------------------------------------------
	public void	startFailedResult()
	{
		m_Type = Type.Failed;
		// A time of -1 hides the clear time row, while RankC keeps the rank row shown with that
		// rank's sprite.
		setup(-1, ResultRank.RankC, null);
		changeState(State.Run);
	}

	//---------------------------------------------------------------------------
	// リザルト開始（状況終了）.
	//---------------------------------------------------------------------------
	public void	startCongratulations(ItemData itemdata)
	{
		m_Type = Type.Congratulations;
		m_RewardItemData.copy(itemdata);
		// A time of -1 and ResultRank.Invalid hide both the clear time and the rank rows, leaving
		// the gold box and the item.
		setup(-1, ResultRank.Invalid, itemdata);
		changeState(State.Run);
	}

	//---------------------------------------------------------------------------
	// スキップ有効フラグ設定.
	//---------------------------------------------------------------------------
	public void	setEnableSkipFlag(bool bFlag)
	{
		m_bEnableSkip = bFlag;
	}

	//---------------------------------------------------------------------------
	// クラスのインスタンス取得.
	//---------------------------------------------------------------------------
	public static DispResult getInstance()
	{
		return s_Instance;
	}

	//---------------------------------------------------------------------------
	// 演出が終了しているか？.
	//---------------------------------------------------------------------------
	public bool isEnd()
	{
		return(m_State == State.End);
	}

	//---------------------------------------------------------------------------
	// ステート遷移許可が出ているか？.
	//---------------------------------------------------------------------------
	public bool isEnableLoad()
	{
		return m_bEnableLoad;
	}

	//---------------------------------------------------------------------------
	// 表示フラグ設定.
	//---------------------------------------------------------------------------
	public void setVisible(bool bVisible)
	{
		m_bVisible = bVisible;
	}

	//---------------------------------------------------------------------------
	// 進行できるか？.
	//---------------------------------------------------------------------------
	public bool	isEnableProgress()
	{
		// True once m_SkipTimer has run down, and also outside the timed waits, since changeState
		// zeroes it and only the wait phases set it above zero.
		return m_SkipTimer <= 0.0f;
	}

	//---------------------------------------------------------------------------
	// ステート遷移.
	//---------------------------------------------------------------------------
	private void changeState(State state)
	{
		// Resets all per-sequence progress, including the load and skip flags, on every start and
		// again at the end.
		m_State = state;
		m_Phase = 0;
		m_WaitTimer = 0.0f;
		m_SkipTimer = 0.0f;
		m_bEnableLoad = false;
		m_bEnableSkip = false;
	}

	/// <summary>
	/// Phase sequence: a 0.2 fade-in, a display wait of up to 3.0 that input can end only when
	/// skipping is enabled, then a 0.5 fade-out before End.
	/// </summary>
	private void updateType_Phase()
	{
		switch(m_Phase){
		case 0:
			{
				//初期化.
				float start_x = -50.0f;
				float last_x  = 0.0f;
				m_Itpl_PosX.setValue(start_x);
				m_Itpl_PosY.setValue(0.0f);
				m_Itpl_AlphaAll.setValue(1.0f);
				// Both run from delay 0 over 0.2, PosX from -50 to 0 and AlphaAll from 0 to 1,
				// after setValue has placed them at their starting values.
				m_Itpl_PosX.start(TelvefenInterpolate.Type.Accelerate,  0.0f, 0.2f, start_x, last_x);
				m_Itpl_AlphaAll.start(TelvefenInterpolate.Type.Accelerate, 0.0f, 0.2f, 0.0f, 1.0f);
				m_Phase++;
			}
			break;
		case 1:
			//表示待ち.
			if(m_Itpl_PosX.isEnd() && m_Itpl_AlphaEach.isEnd()){
				m_Phase = 100;
			}
			break;
		case 100:
			//表示.
			m_WaitTimer = 3.0f;
			m_SkipTimer = 1.0f;
			// Of the four sequences, only this one allows loading, from the moment the display
			// wait begins.
			m_bEnableLoad = true;
			m_Phase++;
			break;
		case 101:
			{
				float fFrame = TelvefenSystem.getFrameTimeF();
				m_WaitTimer -= fFrame;
				if(m_WaitTimer < 0.0f){
					m_WaitTimer = 0.0f;
				}
				m_SkipTimer -= fFrame;
				if(m_SkipTimer < 0.0f){
					m_SkipTimer = 0.0f;
				}
				if(m_WaitTimer <= 0.0f){
					m_Phase = 200;
				}else{
					// m_SkipTimer starts this wait at 1.0, so the <= 1.0 test already holds on the
					// first frame; only m_bEnableSkip and a fresh Enter, Back or touch decide an
					// early exit.
					if(m_SkipTimer <= 1.0f && m_bEnableSkip && (
						TelvefenVirtualPad.isTrigger(BtnID.Enter) ||
						TelvefenVirtualPad.isTrigger(BtnID.Back) || 
						TelvefenTouch.isTrigger()))
					{
						m_Phase = 200;
					}
				}
			}
			break;
		case 200:
			// Fades everything from 1 to 0 over 0.5; phase 201 waits for that fade before End.
			m_Itpl_AlphaAll.start(TelvefenInterpolate.Type.Normal, 0.0f, 0.5f, 1.0f, 0.0f);
			m_Phase++;
			break;
		case 201:
			if(m_Itpl_AlphaAll.isEnd()){
				m_Phase = 999;
			}
			break;
		case 999:
			changeState(State.End);
			break;
		}
	}

	/// <summary>
	/// Stage sequence: fade the panel in and hold it for up to 4.0, which input may cut short after
	/// 2.0. The box then fades in and opens, the item rises and is granted, and the outcome message
	/// gets another 4.0/2.0 hold. Last comes the fade-out, with the window closed, before End.
	/// </summary>
	private void updateType_Stage()
	{
		// Frame time is read once and shared by every countdown phase below.
		float fFrame = TelvefenSystem.getFrameTimeF();
		switch(m_Phase){
		case 0:
			//初期化.
			m_Itpl_PosX.setValue(0.0f);
			m_Itpl_PosY.setValue(0.0f);
			m_Itpl_AlphaAll.setValue(1.0f);
			m_Itpl_AlphaEach.setValue(0.0f);
			m_Itpl_AlphaAll.start(TelvefenInterpolate.Type.Accelerate, 0.0f, 0.2f, 0.0f, 1.0f);
			m_Phase++;
			break;
		case 1:
			//フェードイン待ち.
			if(m_Itpl_AlphaAll.isEnd()){
				m_Phase = 100;
			}
			break;
		case 100:
			//表示.
			m_WaitTimer = 4.0f;
			m_SkipTimer = 2.0f;
			m_Phase++;
			break;
		case 101:
			m_WaitTimer -= fFrame;
			if(m_WaitTimer < 0.0f){
				m_WaitTimer = 0.0f;
			}
			m_SkipTimer -= fFrame;
			if(m_SkipTimer < 0.0f){
				m_SkipTimer = 0.0f;
			}
			if(m_WaitTimer <= 0.0f){
				m_Phase = 200;
			}else{
				// With m_SkipTimer at 2.0, input is ignored for the first 2.0 of the 4.0 wait;
				// m_bEnableSkip is not consulted in this sequence.
				if(m_SkipTimer <= 0.0f && (
					TelvefenVirtualPad.isTrigger(BtnID.Enter) ||
					TelvefenVirtualPad.isTrigger(BtnID.Back) || 
					TelvefenTouch.isTrigger()))
				{
					m_Phase = 200;
				}
			}
			break;
		case 200:
			m_Itpl_AlphaEach.start(TelvefenInterpolate.Type.Normal, 0.0f, 0.5f, 0.0f, 1.0f);
			m_Phase++;
			break;
		case 201:
			if(m_Itpl_AlphaEach.isEnd()){
				m_WaitTimer = 0.5f;
				m_Phase++;
			}
			break;
		case 202:
			m_WaitTimer -= fFrame;
			// Timers in phases 202 to 204 are not clamped, because each one fires once and then
			// reloads the timer.
			if(m_WaitTimer < 0.0f){
				// setup left the box animation paused and non-looping; releasing the pause plays
				// the opening once.
				m_DispObj[(int)DispObjID.Anim_TreasureBox].getAnimation().setPauseFlag(false);
				TelvefenSoundMan.playSe(SeID.box_open);
				m_WaitTimer = 0.2f;
				m_Phase++;
			}
			break;
		case 203:
			m_WaitTimer -= fFrame;
			if(m_WaitTimer < 0.0f){
				m_DispObj[(int)DispObjID.Spr_Item].setVisible(true);
				// The item becomes visible and its PosY runs from 0 to REWARD_ITEM_MOVE_Y (-64)
				// over 0.1.
				m_Itpl_PosY.start(TelvefenInterpolate.Type.Normal, 0.0f, 0.1f, 0.0f, REWARD_ITEM_MOVE_Y);
				// The grant happens here, once per sequence, and its result decides the sound, the
				// effect and the message.
				m_bAddItem = PlayData.addItem(m_RewardItemData);	//報酬を付与.
				if(m_bAddItem){
					TelvefenSoundMan.playSe(SeID.reward);
					m_Effect.start();
				}
				m_WaitTimer = 0.5f;
				m_Phase++;
			}
			break;
		case 204:
			m_WaitTimer -= fFrame;
			if(m_WaitTimer < 0.0f){
				if(m_Effect.isPlay()){
					m_Effect.end();
				}
				MessageWindow win = MessageWindow.getInstance();
				if(m_bAddItem){
					win.setAlert(480.0f, 448, string.Format(DBParam.getText(TextID.GetRewardItem), m_RewardItemData.getItemName()));
				}else{
					win.setAlert(480.0f, 448, string.Format(DBParam.getText(TextID.NotGetRewardItem), m_RewardItemData.getItemName()));
				}
				win.open();
				m_WaitTimer = 4.0f;
				m_SkipTimer = 2.0f;
				m_Phase++;
			}
			break;
		case 205:
			m_WaitTimer -= fFrame;
			if(m_WaitTimer < 0.0f){
				m_WaitTimer = 0.0f;
			}
			m_SkipTimer -= fFrame;
			if(m_SkipTimer < 0.0f){
				m_SkipTimer = 0.0f;
			}
			if(m_WaitTimer <= 0.0f){
				m_Phase = 300;
			}else{
				if(m_SkipTimer <= 0.0f && (
					TelvefenVirtualPad.isTrigger(BtnID.Enter) ||
					TelvefenVirtualPad.isTrigger(BtnID.Back) || 
					TelvefenTouch.isTrigger()))
				{
					m_Phase = 300;
				}
			}
			break;
		case 300:
			// The fade-out and the window close start together; phase 301 then waits for both the
			// fade and the effect to end.
			m_Itpl_AlphaAll.start(TelvefenInterpolate.Type.Normal, 0.0f, 0.5f, 1.0f, 0.0f);
			MessageWindow.getInstance().close();
			m_Phase++;
			break;
		case 301:
			if(m_Effect.isEnd() && m_Itpl_AlphaAll.isEnd()){
				m_Phase = 999;
			}
			break;
		case 999:
			changeState(State.End);
			break;
		}
	}

	/// <summary>
	/// Congratulations sequence: the panel shows at once and only the gold box fades in, then the
	/// reward steps match Stage. The final hold has no timeout, and only input after the 2.0 skip
	/// delay leaves it.
	/// </summary>
	private void updateType_Congratulations()
	{
		float fFrame = TelvefenSystem.getFrameTimeF();
		switch(m_Phase){
		case 0:
			// AlphaAll is set straight to 1 with no fade, so the text parts appear at once while
			// the box follows AlphaEach from 0 to 1 over 0.5.
			m_Itpl_AlphaAll.setValue(1.0f);
			m_Itpl_AlphaEach.start(TelvefenInterpolate.Type.Normal, 0.0f, 0.5f, 0.0f, 1.0f);
			m_Phase++;
			break;
		case 1:
			if(m_Itpl_AlphaEach.isEnd()){
				m_WaitTimer = 0.5f;
				m_Phase++;
			}
			break;
		case 2:
			m_WaitTimer -= fFrame;
			if(m_WaitTimer < 0.0f){
				// The gold box animation is released here, matching the plain box in the Stage
				// sequence.
				m_DispObj[(int)DispObjID.Anim_TreasureBoxGold].getAnimation().setPauseFlag(false);
				TelvefenSoundMan.playSe(SeID.box_open);
				m_WaitTimer = 0.2f;
				m_Phase++;
			}
			break;
		case 3:
			m_WaitTimer -= fFrame;
			if(m_WaitTimer < 0.0f){
				m_DispObj[(int)DispObjID.Spr_Item].setVisible(true);
				m_Itpl_PosY.start(TelvefenInterpolate.Type.Normal, 0.0f, 0.1f, 0.0f, REWARD_ITEM_MOVE_Y);
				m_bAddItem = PlayData.addItem(m_RewardItemData);	//報酬を付与.
				if(m_bAddItem){
					TelvefenSoundMan.playSe(SeID.reward);
					m_Effect.start();
				}
				m_WaitTimer = 0.5f;
				m_Phase++;
			}
			break;
		case 4:
			m_WaitTimer -= fFrame;
			if(m_WaitTimer < 0.0f){
				if(m_Effect.isPlay()){
					m_Effect.end();
				}
				MessageWindow win = MessageWindow.getInstance();
				if(m_bAddItem){
					win.setAlert(480.0f, 448, string.Format(DBParam.getText(TextID.GetRewardItem), m_RewardItemData.getItemName()));
				}else{
					win.setAlert(480.0f, 448, string.Format(DBParam.getText(TextID.NotGetRewardItem), m_RewardItemData.getItemName()));
				}
				win.setWaitTime(2.0f, -1.0f);
				win.open();
				m_WaitTimer = 4.0f;
				m_SkipTimer = 2.0f;
				m_Phase++;
			}
			break;
		case 5:
			m_WaitTimer -= fFrame;
			if(m_WaitTimer < 0.0f){
				m_WaitTimer = 0.0f;
			}
			m_SkipTimer -= fFrame;
			if(m_SkipTimer < 0.0f){
				m_SkipTimer = 0.0f;
			}
			// Unlike Stage, m_WaitTimer reaching zero does not end this phase; only Enter, Back or
			// touch moves on, once m_SkipTimer is zero.
			if(m_SkipTimer <= 0.0f && (
				TelvefenVirtualPad.isTrigger(BtnID.Enter) ||
				TelvefenVirtualPad.isTrigger(BtnID.Back) || 
				TelvefenTouch.isTrigger()))
			{
				m_Phase = 100;
			}
			break;
		case 100:
			m_Itpl_AlphaAll.start(TelvefenInterpolate.Type.Normal, 0.0f, 0.5f, 1.0f, 0.0f);
			MessageWindow.getInstance().close();
			m_Phase++;
			break;
		case 101:
			if(m_Effect.isEnd() && m_Itpl_AlphaAll.isEnd()){
				m_Phase = 999;
			}
			break;
		case 999:
			changeState(State.End);
			break;
		}
	}

	/// <summary>
	/// Failed sequence: the same slide and fade-in as Phase, then a hold of up to 9.0, then the 0.5
	/// fade-out; it never sets m_bEnableLoad.
	/// </summary>
	private void updateType_Failed()
	{
		switch(m_Phase){
		case 0:
			{
				//初期化.
				float start_x = -50.0f;
				float last_x  = 0.0f;
				m_Itpl_PosX.setValue(start_x);
				m_Itpl_PosY.setValue(0.0f);
				m_Itpl_AlphaAll.setValue(1.0f);
				m_Itpl_PosX.start(TelvefenInterpolate.Type.Accelerate,  0.0f, 0.2f, start_x, last_x);
				m_Itpl_AlphaAll.start(TelvefenInterpolate.Type.Accelerate, 0.0f, 0.2f, 0.0f, 1.0f);
				m_Phase++;
			}
			break;
		case 1:
			//表示待ち.
			if(m_Itpl_PosX.isEnd() && m_Itpl_AlphaEach.isEnd()){
				m_Phase = 100;
			}
			break;
		case 100:
			//表示.
			m_WaitTimer = 9.0f;
			m_SkipTimer= 2.0f;
			m_Phase++;
			break;
		case 101:
			{
				float fFrame = TelvefenSystem.getFrameTimeF();
				m_WaitTimer -= fFrame;
				if(m_WaitTimer < 0.0f){
					m_WaitTimer = 0.0f;
				}
				m_SkipTimer -= fFrame;
				if(m_SkipTimer < 0.0f){
					m_SkipTimer = 0.0f;
				}
				if(m_WaitTimer <= 0.0f){
					m_Phase = 200;
				}else{
					// m_SkipTimer starts at 2.0, so this test holds from the first frame and any
					// fresh press ends the wait.
					if(m_SkipTimer <= 2.0f && (
						TelvefenVirtualPad.isTrigger(BtnID.Enter) ||
						TelvefenVirtualPad.isTrigger(BtnID.Back) || 
						TelvefenTouch.isTrigger()))
					{
						m_Phase = 200;
					}
				}
			}
			break;
		case 200:
			m_Itpl_AlphaAll.start(TelvefenInterpolate.Type.Normal, 0.0f, 0.5f, 1.0f, 0.0f);
			m_Phase++;
			break;
		case 201:
			if(m_Itpl_AlphaAll.isEnd()){
				m_Phase = 999;
			}
			break;
		case 999:
			changeState(State.End);
			break;
		}
	}

	//---------------------------------------------------------------------------
	// 初期設定.
	//---------------------------------------------------------------------------
	private void setup(int time, ResultRank rank, ItemData itemdata)
	{
		// Splits time into minute and second digits. For example 125 gives min 2 and sec 5, digits
		// 0, 2, 0, 5, shown as 02:05 through sprites 703 plus each digit.
		int		sec		= time % 60;
		int		min		= time / 60;
		int		min1	= min / 10;
		int		min2	= min % 10;
		int		sec1	= sec / 10;
		int		sec2	= sec % 10;
		float	pos_x1	= 344.0f;
		float	pos_x2	= 616.0f;
		float	pos_y1	= 0.0f;
		float	pos_y2	= 0.0f;
		// pos_y1 is the title row and pos_y2 the next body row, which moves down next_y for each
		// row placed.
		float	next_y	= 72.0f;

		switch(m_Type)
		{
		// Each Type sets the title height, and the first body row sits 120 below it, e.g. Stage at
		// 80 then 200.
		case Type.Phase:			pos_y1 = 100.0f; pos_y2 = pos_y1 + 120.0f;	break;
		case Type.Stage:			pos_y1 =  80.0f; pos_y2 = pos_y1 + 120.0f;	break;
		case Type.Failed:			pos_y1 = 180.0f; pos_y2 = pos_y1 + 120.0f;	break;
		case Type.Congratulations:	pos_y1 = 140.0f; pos_y2 = pos_y1 + 120.0f;	break;
		}

		//タイトル.
		bool bVisible = (m_Type != Type.Congratulations); 
		m_DispObj[(int)DispObjID.Spr_Title].setVisible(bVisible);
		if(bVisible){
			m_DispObj[(int)DispObjID.Spr_Title].setPosOffset(480.0f, pos_y1);
			switch(m_Type){
			case Type.Congratulations:	break;
			// The title sprite depends on the Type, and Congratulations hides the title.
			case Type.Phase:			m_DispObj[(int)DispObjID.Spr_Title].setSpriteDataID(730);	break;
			case Type.Stage:			m_DispObj[(int)DispObjID.Spr_Title].setSpriteDataID(731);	break;
			case Type.Failed:			m_DispObj[(int)DispObjID.Spr_Title].setSpriteDataID(732);	break;
			}
		}

		//クリアタイム.
		bool bVisible_ClearTime = (time != -1); 
		// For Stage, with pos_y2 at 200, the text sits at (344, 200) and the digits at y 176, x
		// 546, 576, 626 and 656. The colon at 606 falls between the minute and second pairs.
		if(bVisible_ClearTime){
			m_DispObj[(int)DispObjID.Spr_ClearTime_Text].setPosOffset(pos_x1, pos_y2);
			m_DispObj[(int)DispObjID.Spr_ClearTime_Value1].setPosOffset(pos_x2-100.0f+30.0f,    pos_y2-24.0f);
			m_DispObj[(int)DispObjID.Spr_ClearTime_Value2].setPosOffset(pos_x2-100.0f+30.0f*2, pos_y2-24.0f);
			m_DispObj[(int)DispObjID.Spr_ClearTime_Value3].setPosOffset(pos_x2-100.0f+30.0f*3+20, pos_y2-24.0f);
			m_DispObj[(int)DispObjID.Spr_ClearTime_Value4].setPosOffset(pos_x2-100.0f+30.0f*4+20, pos_y2-24.0f);
			m_DispObj[(int)DispObjID.Spr_ClearTime_Colon].setPosOffset(pos_x2-100.0f+90.0f,  pos_y2-24.0f);
			m_DispObj[(int)DispObjID.Spr_ClearTime_Value1].setSpriteDataID(703+min1);
			m_DispObj[(int)DispObjID.Spr_ClearTime_Value2].setSpriteDataID(703+min2);
			m_DispObj[(int)DispObjID.Spr_ClearTime_Value3].setSpriteDataID(703+sec1);
			m_DispObj[(int)DispObjID.Spr_ClearTime_Value4].setSpriteDataID(703+sec2);
			// The row advance applies only when the clear time shows; otherwise the rank row moves
			// up into its place.
			pos_y2 += next_y;
		}
		m_DispObj[(int)DispObjID.Spr_ClearTime_Text].setVisible(bVisible_ClearTime);
		m_DispObj[(int)DispObjID.Spr_ClearTime_Value1].setVisible(bVisible_ClearTime);
		m_DispObj[(int)DispObjID.Spr_ClearTime_Value2].setVisible(bVisible_ClearTime);
		m_DispObj[(int)DispObjID.Spr_ClearTime_Value3].setVisible(bVisible_ClearTime);
		m_DispObj[(int)DispObjID.Spr_ClearTime_Value4].setVisible(bVisible_ClearTime);
		m_DispObj[(int)DispObjID.Spr_ClearTime_Colon].setVisible(bVisible_ClearTime);

		//ランク.
		bool bVisible_Rank = (rank != ResultRank.Invalid); 
		m_DispObj[(int)DispObjID.Spr_Rank_Text].setVisible(bVisible_Rank);
		m_DispObj[(int)DispObjID.Spr_Rank_Rank].setVisible(bVisible_Rank);
		if(bVisible_Rank){
			m_DispObj[(int)DispObjID.Spr_Rank_Text].setPosOffset(pos_x1, pos_y2);
			m_DispObj[(int)DispObjID.Spr_Rank_Rank].setPosOffset(pos_x2, pos_y2);
			// The rank sprite ID is 736 plus the rank's enum value.
			m_DispObj[(int)DispObjID.Spr_Rank_Rank].setSpriteDataID(736+(int)rank);
		}
		// This advance runs even when the rank row is hidden.
		pos_y2 += next_y;

		//ボーナス.
		bool bVisible_Bonus = (m_Type == Type.Phase);
		m_DispObj[(int)DispObjID.Spr_Bonus_Text].setVisible(bVisible_Bonus);
		m_DispObj[(int)DispObjID.Spr_Bonus_Mana1].setVisible(bVisible_Bonus);
		m_DispObj[(int)DispObjID.Spr_Bonus_Mana2].setVisible(bVisible_Bonus);
		// Only Phase shows the bonus row. RankS shows two 747 marks shifted 30 left, at 586 and
		// 646, RankA shows one 747 at 616, and RankB or RankC show one 746 at 616.
		if(bVisible_Bonus)
		{
			m_DispObj[(int)DispObjID.Spr_Bonus_Text].setPosOffset(pos_x1, pos_y2);
			switch(rank){
			case ResultRank.RankS:
				m_DispObj[(int)DispObjID.Spr_Bonus_Mana1].setPosOffset(pos_x2-30.0f+0,  pos_y2);
				m_DispObj[(int)DispObjID.Spr_Bonus_Mana2].setPosOffset(pos_x2-30.0f+60, pos_y2);
				m_DispObj[(int)DispObjID.Spr_Bonus_Mana1].setSpriteDataID(747);
				m_DispObj[(int)DispObjID.Spr_Bonus_Mana2].setSpriteDataID(747);
				m_DispObj[(int)DispObjID.Spr_Bonus_Mana1].setVisible(true);
				m_DispObj[(int)DispObjID.Spr_Bonus_Mana2].setVisible(true);
				break;
			case ResultRank.RankA:
				m_DispObj[(int)DispObjID.Spr_Bonus_Mana1].setPosOffset(pos_x2+0,  pos_y2);
				m_DispObj[(int)DispObjID.Spr_Bonus_Mana2].setPosOffset(pos_x2+60, pos_y2);
				m_DispObj[(int)DispObjID.Spr_Bonus_Mana1].setSpriteDataID(747);
				m_DispObj[(int)DispObjID.Spr_Bonus_Mana2].setSpriteDataID(747);
				m_DispObj[(int)DispObjID.Spr_Bonus_Mana1].setVisible(true);
				m_DispObj[(int)DispObjID.Spr_Bonus_Mana2].setVisible(false);
				break;
			case ResultRank.RankB:
			case ResultRank.RankC:
				m_DispObj[(int)DispObjID.Spr_Bonus_Mana1].setPosOffset(pos_x2, pos_y2);
				m_DispObj[(int)DispObjID.Spr_Bonus_Mana1].setSpriteDataID(746);
				m_DispObj[(int)DispObjID.Spr_Bonus_Mana1].setVisible(true);
				m_DispObj[(int)DispObjID.Spr_Bonus_Mana2].setVisible(false);
				break;
			}
		}
		pos_y2 += next_y*0.75f;
		{
			//配置APOなので、全て相対位置指定.
			TelvefenSpriteChildSimple spr = m_DispObj[(int)DispObjID.Spr_Item].getSprite();
			// Only these Types take an item sprite from itemdata, so itemdata may be null for the
			// others. The item stays hidden until the reward phase shows it.
			if(m_Type == Type.Stage || m_Type == Type.Congratulations){
				spr.setFromSpriteDataID(itemdata.getDB().m_SpriteDataID);
				spr.setPosOffset(480.0f, 398.0f);
			}
			spr.setVisible(false);
			bool bVisible_Civil = (m_Type == Type.Stage);
			Animation  anim = m_DispObj[(int)DispObjID.Anim_TreasureBox].getAnimation();
			// The box matching the Type gets its animation, is placed over the item at 1.5 scale,
			// and is shown. Both boxes are left paused and non-looping until a reward phase
			// releases one.
			if(bVisible_Civil){
				anim.changeAnim(267);
				anim.setPosOffset(480.0f, 398.0f);
				anim.setBaseScale(1.5f);
			}
			anim.setVisible(bVisible_Civil);
			anim.setLoopFlag(false);
			anim.setPauseFlag(true);			
			bool bVisible_Gold = (m_Type == Type.Congratulations);
			Animation  anim_gold = m_DispObj[(int)DispObjID.Anim_TreasureBoxGold].getAnimation();
			if(bVisible_Gold){
				anim_gold.changeAnim(268);
				anim_gold.setPosOffset(480.0f, 398.0f);
				anim_gold.setBaseScale(1.5f);
			}
			anim_gold.setVisible(bVisible_Gold);
			anim_gold.setLoopFlag(false);
			anim_gold.setPauseFlag(true);		

			//演出データ.
			m_Effect.setPos(480.0f, 334.0f, 0.0f);
		}

		// Drawing is turned back on for the new result, in case a caller hid it with setVisible.
		m_bVisible = true;
	}
}
