/*
 * Runs an options screen where the player sets music and effect volume in six steps, the operate
 * type and the language, by touch or by pad. The parent sequence drives it through onInit, the
 * onLoad phases, onUpdate and onRender. Loading fetches this screen's music, builds the touch
 * boxes and sprites, and turns the stored volume rates into six-step IDs. Each Idle frame turns
 * input into changes on ConfigData and on the volume IDs, recolours the chosen options, and may
 * open a restart alert when the language changes. Leaving fades out, saves common data if the save
 * flag is set, and hands over to the title sequence.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

public class Task_Config : TaskBase
{
	// 共通レイアウト
	public const float PANEL_X	= 64.0f;
	public const float PANEL_Y	= 122.0f;
	public const float PANEL_W	= 832.0f;
	public const float PANEL_H	= 96.0f;
	public const float BASE_X_L	= 80.0f;
	public const float BASE_X_R	= 280.0f;
	/// <summary>
	/// Touch boxes for the volume rows start at y 124, two pixels below the panel top; the second
	/// row adds SHIFT_Y to reach 224.
	/// </summary>
	public const float BASE_Y	= 124.0f;
	public const float SHIFT_X_1	= 104.0f;
	public const float SHIFT_X_2	= 288.0f;
	public const float SHIFT_Y	= 100.0f;

	/// <summary>
	/// The order of these values sets the up and down navigation range, from VolumeBgm to Language,
	/// and each value picks one panel background for the cursor frame.
	/// </summary>
	private enum CursorID{
		Invalid = -1,
		VolumeBgm = 0,		// 音量（ＢＧＭ）
		VolumeSe,			// 音量（ＳＥ）
		DispOperate,		// フリック
		Language,			// 言語
		Num,
	}

	/// <summary>
	/// Index i stands for a rate of i * 0.2, so Volume_3 means 0.6; see getVolumeRateFromVolumeID.
	/// </summary>
	private enum VolumeID{
		Invalid = -1,

		Volume_0 = 0,
		Volume_1,
		Volume_2,
		Volume_3,
		Volume_4,
		Volume_5,

		Num,
	}

	/// <summary>
	/// Each state has its own sub-steps counted in m_Phase, which changeState resets to zero.
	/// </summary>
	private enum State{
		Invalid = -1,

		Idle = 0,	// 入力受付中
		Alert,		// ダイアログ表示中
		End,		// 終了待機中

		Num,
	}

	// 描画物
	private enum DispObjID{
		Invalid = -1,

		Spr_Bg = 0,
		Spr_UpperBarBg,
		Spr_Title,

		Spr_Btn_Return,

		Panel_Bg_VolumeBgm,
		Panel_Bg_VolumeSe,
		Panel_Bg_DispOperate,
		Panel_Bg_Language,

		Spr_Text_VolumeBgm,
		Spr_Text_VolumeSe,
		Spr_Text_DispOperate,
		Spr_Text_Language,

		Spr_Value_VolumeBgm_0,
		Spr_Value_VolumeBgm_1,
		Spr_Value_VolumeBgm_2,
		Spr_Value_VolumeBgm_3,
		Spr_Value_VolumeBgm_4,
		Spr_Value_VolumeBgm_5,

		Spr_Value_VolumeSe_0,
		Spr_Value_VolumeSe_1,
		Spr_Value_VolumeSe_2,
		Spr_Value_VolumeSe_3,
		Spr_Value_VolumeSe_4,
		Spr_Value_VolumeSe_5,

		Spr_Value_DispOperate_1,
		Spr_Value_DispOperate_2,

		Spr_Value_Language_1,
		Spr_Value_Language_2,
		
		Num,
	}

	/// <summary>
	/// setupVirtualPad casts these numbers to BtnID and adds the loop index to the first one of
	/// each group, so every group must stay consecutive.
	/// </summary>
	private class BtnAssign{
		public const int Return = 13;

		public const int VolumeBgm_0 = 16;
		public const int VolumeBgm_1 = 17;
		public const int VolumeBgm_2 = 18;
		public const int VolumeBgm_3 = 19;
		public const int VolumeBgm_4 = 20;
		public const int VolumeBgm_5 = 21;

		public const int VolumeSe_0 = 22;
		public const int VolumeSe_1 = 23;
		public const int VolumeSe_2 = 24;
		public const int VolumeSe_3 = 25;
		public const int VolumeSe_4 = 26;
		public const int VolumeSe_5 = 27;

		public const int DispOperate_Pad = 28;
		public const int DispOperate_TouchPanel = 29;

		public const int Language_English = 30;
		public const int Language_Japanese = 31;
	}

	/// <summary>
	/// Owning sequence, used to show the save error alert and to choose the next sequence on exit.
	/// </summary>
	private SequenceMan m_ParentTask;
	private State m_State = State.Invalid;
	/// <summary>
	/// Sub-step inside m_State; the Alert and End branches of onUpdate advance it.
	/// </summary>
	private int m_Phase;
	private CursorID m_Cursor = CursorID.Invalid;
	/// <summary>
	/// Working copies of the two volume levels; updateVolume turns them into the rates kept in
	/// ConfigData.
	/// </summary>
	private VolumeID m_VolumeID_Bgm;
	private VolumeID m_VolumeID_Se;
	private DispObject[] m_DispObj;
	private CursorFrame m_CursorFrame;
	/// <summary>
	/// Set by any Idle frame that changes the cursor, a volume, the operate type or the language;
	/// when set, the End state calls SaveData.saveCommon.
	/// </summary>
	private bool m_bRequestSave;

	// コンストラクタ
	public Task_Config( SequenceMan parent )
	{
		this.m_ParentTask = parent;
	}

	// ロード
	public override void onInit()
	{
		base.onInit();
		this.loadStart();
	}

	// 解放
	public override void onExit()
	{
		// Sprites are released first; exitSprite tolerates a load that never reached initSprite.
		this.exitSprite();

		// Sound stops with a zero time before the music for this screen is unloaded.
		TelvefenSoundMan.stopAll(0.0f);
		TelvefenSoundMan.unloadBgmAll();
		
		base.onExit();
	}

	public override void onLoad()
	{
		// Load steps run only while the base task reports loading; after loadEnd this method does
		// nothing.
		if(!this.isLoading()){
			return;
		}
		base.onLoad();

		// Phases go 0, 100, 200, 300. Phase 100 waits until the music is ready, and phase 300
		// waits until at least 0.1 of load time has passed before playing it and starting the
		// fade.
		switch(this.m_LoadPhase){
		case 0:
			TelvefenSoundMan.loadBgm(BgmID.config);

			this.m_LoadPhase = 100;
			break;
		case 100:
			if(!TelvefenSoundMan.isReadyBgm())	break;
			this.m_LoadPhase = 200;
			break;
		case 200:
			// initSprite must come before changeCursor, which reads panel positions from m_DispObj
			// and moves m_CursorFrame.
			this.setupVirtualPad();
			this.initSprite();
			// True is passed on load, while input in onUpdate passes false.
			this.changeCursor(CursorID.VolumeBgm, true);
			// A stored rate is quantized here, and updateVolume then writes the quantized rate
			// back to ConfigData; for example 0.55 becomes Volume_3 and is stored again as 0.6.
			this.m_VolumeID_Bgm = this.getVolumeIDFromVolumeRate(ConfigData.m_Volume_Bgm);
			this.m_VolumeID_Se = this.getVolumeIDFromVolumeRate(ConfigData.m_Volume_Se);
			this.updateVolume();
			this.updateSprite();

			this.m_LoadPhase = 300;
			break;
		case 300:
			if(this.getLoadTime()<0.1f)	break;

			TelvefenSoundMan.playBgm(0, 1.0f, true);

			// The whole screen filter starts fully opaque and fades out through startFadeOut_Time,
			// uncovering the screen built in phase 200.
			ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.Low, 0.0f);
			ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.All, 1.0f);
			ScreenFilter.getInstance().startFadeOut_Time(ScreenFilter.Type.All, 0.1f, 0.2f);

			this.changeState(State.Idle);
			this.loadEnd();
			break;
		}
	}

	// 更新
	public override void onUpdate()
	{
		base.onUpdate();
		
		switch(this.m_State){
		case State.Idle:
			{
				// Values are taken before input is read, so the checks after the input code can
				// tell whether this frame changed anything.
				CursorID next_cursor = CursorID.Invalid;
				VolumeID bgm_next = this.m_VolumeID_Bgm;
				VolumeID se_next = this.m_VolumeID_Se;
				OperateType operate_type = ConfigData.m_OperateType;
				LanguageID language_id = ConfigData.getLanguageIDSave();
	
				bool is_left = false;
				bool is_right = false;

				bool is_end = false;
				bool is_dialog = false;
				bool is_update_ui = false;
				bool is_change_vol = false;

				// Touch input is checked first, and only one button is handled per frame because
				// the checks form a single else-if chain. Each volume button sets that row's level
				// directly and moves the cursor to that row.
				if(TelvefenTouch.isOn() || TelvefenTouch.isRelease()){
					// 戻る
					if(TelvefenVirtualPad.isTrigger(BtnID.Back)){
						is_end = true;
					// ＢＧＭ
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Common_01)){
						next_cursor = CursorID.VolumeBgm;
						this.m_VolumeID_Bgm = VolumeID.Volume_0;
						is_change_vol = true;
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Common_02)){
						next_cursor = CursorID.VolumeBgm;
						this.m_VolumeID_Bgm = VolumeID.Volume_1;
						is_change_vol = true;
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Common_03)){
						next_cursor = CursorID.VolumeBgm;
						this.m_VolumeID_Bgm = VolumeID.Volume_2;
						is_change_vol = true;
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Common_04)){
						next_cursor = CursorID.VolumeBgm;
						this.m_VolumeID_Bgm = VolumeID.Volume_3;
						is_change_vol = true;
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Common_05)){
						next_cursor = CursorID.VolumeBgm;
						this.m_VolumeID_Bgm = VolumeID.Volume_4;
						is_change_vol = true;
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Common_06)){
						next_cursor = CursorID.VolumeBgm;
						this.m_VolumeID_Bgm = VolumeID.Volume_5;
						is_change_vol = true;
					// ＳＥ
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Common_07)){
						next_cursor = CursorID.VolumeSe;
						this.m_VolumeID_Se = VolumeID.Volume_0;
						is_change_vol = true;
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Common_08)){
						next_cursor = CursorID.VolumeSe;
						this.m_VolumeID_Se = VolumeID.Volume_1;
						is_change_vol = true;
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Common_09)){
						next_cursor = CursorID.VolumeSe;
						this.m_VolumeID_Se = VolumeID.Volume_2;
						is_change_vol = true;
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Common_10)){
						next_cursor = CursorID.VolumeSe;
						this.m_VolumeID_Se = VolumeID.Volume_3;
						is_change_vol = true;
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Common_11)){
						next_cursor = CursorID.VolumeSe;
						this.m_VolumeID_Se = VolumeID.Volume_4;
						is_change_vol = true;
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Common_12)){
						next_cursor = CursorID.VolumeSe;
						this.m_VolumeID_Se = VolumeID.Volume_5;
						is_change_vol = true;
					// フリック
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Common_13)){
						next_cursor = CursorID.DispOperate;
						ConfigData.m_OperateType = OperateType.Pad;
						is_update_ui = true;
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Common_14)){
						next_cursor = CursorID.DispOperate;
						ConfigData.m_OperateType = OperateType.TouchPanel;
						is_update_ui = true;
					// 言語
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Common_15)){
						next_cursor = CursorID.Language;
						// The alert and sprite refresh come only when setLanguageIDSave returns
						// true; otherwise only the cursor moves.
						if(ConfigData.setLanguageIDSave(LanguageID.en)){
							is_update_ui = true;
							is_dialog = true;
						}
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Common_16)){
						next_cursor = CursorID.Language;
						if(ConfigData.setLanguageIDSave(LanguageID.jp)){
							is_dialog = true;
							is_update_ui = true;
						}
					}
				// パッド入力
				} else if(!TelvefenVirtualPad.isTrigger(BtnID.Enter) &&
					!TelvefenVirtualPad.isTrigger(BtnID.Start))
				{
					// 終了
					if(TelvefenVirtualPad.isTrigger(BtnID.Back)){
						is_end = true;
					// カーソル移動
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Up)){
						// The cursor moves one step up or down and is passed through LOOP_I with
						// VolumeBgm and Language as bounds.
						next_cursor = (CursorID)TelvefenUtility.LOOP_I((int)this.m_Cursor-1, (int)CursorID.VolumeBgm, (int)CursorID.Language);
					} else if(TelvefenVirtualPad.isTrigger(BtnID.Down)){
						next_cursor = (CursorID)TelvefenUtility.LOOP_I((int)this.m_Cursor+1, (int)CursorID.VolumeBgm, (int)CursorID.Language);
					// 値変更
					} else if(TelvefenVirtualPad.isOnRepeat(BtnID.Left)){
						is_left = true;
					} else if(TelvefenVirtualPad.isOnRepeat(BtnID.Right)){
						is_right = true;
					}
				}

				// 左右
				if(is_left){
					switch(this.m_Cursor){
					case CursorID.VolumeBgm:
						// LIMIT_I holds the level between Volume_0 and Volume_5. At Volume_0 a
						// left press leaves the level unchanged, so bgm_next still matches and no
						// sound or save request follows.
						this.m_VolumeID_Bgm = (VolumeID)TelvefenUtility.LIMIT_I((int)this.m_VolumeID_Bgm-1, (int)VolumeID.Volume_0, (int)VolumeID.Volume_5);
						is_change_vol = true;
						break;
					case CursorID.VolumeSe:
						this.m_VolumeID_Se = (VolumeID)TelvefenUtility.LIMIT_I((int)this.m_VolumeID_Se-1, (int)VolumeID.Volume_0, (int)VolumeID.Volume_5);
						is_change_vol = true;
						break;
					case CursorID.DispOperate:
						ConfigData.m_OperateType = OperateType.Pad;
						is_update_ui = true;
						break;
					case CursorID.Language:
						// Left picks English and right picks Japanese, the same order as the two
						// language buttons.
						if(ConfigData.setLanguageIDSave(LanguageID.en)){
							is_dialog = true;
							is_update_ui = true;
						}
						break;
					}
				} else if(is_right){
					switch(this.m_Cursor){
					case CursorID.VolumeBgm:
						this.m_VolumeID_Bgm = (VolumeID)TelvefenUtility.LIMIT_I((int)this.m_VolumeID_Bgm+1, (int)VolumeID.Volume_0, (int)VolumeID.Volume_5);
						is_change_vol = true;
						break;
					case CursorID.VolumeSe:
						this.m_VolumeID_Se = (VolumeID)TelvefenUtility.LIMIT_I((int)this.m_VolumeID_Se+1, (int)VolumeID.Volume_0, (int)VolumeID.Volume_5);
						is_change_vol = true;
						break;
					case CursorID.DispOperate:
						ConfigData.m_OperateType = OperateType.TouchPanel;
						is_update_ui = true;
						break;
					case CursorID.Language:
						if(ConfigData.setLanguageIDSave(LanguageID.jp)){
							is_dialog = true;
							is_update_ui = true;
						}
						break;
					}
				}

				// 通常系
				if((next_cursor != CursorID.Invalid	&& next_cursor != this.m_Cursor)
				|| bgm_next != this.m_VolumeID_Bgm
				|| se_next != this.m_VolumeID_Se
				|| operate_type != ConfigData.m_OperateType
				|| language_id != ConfigData.getLanguageIDSave()){
					TelvefenSoundMan.playSe(SeID.cursor_1, 1.0f);
					this.m_bRequestSave = true;
				}
				// This must follow the check above, which compares next_cursor with the cursor as
				// it was before this frame.
				if(next_cursor != CursorID.Invalid){
					this.changeCursor(next_cursor, false);
				}
				if(is_end){
					this.changeState(State.End);
				}

				// ダイアログ系
				if(is_dialog){
					// A changed language triggers a message asking for a game restart, and input
					// pauses in Alert until the window reports it has ended.
					MessageWindow.getInstance().setAlert( DBParam.getText(TextID.WantGameRestart) );
					MessageWindow.getInstance().open();
					this.changeState(State.Alert);
				}
				// Rates reach ConfigData and the sound manager only when a volume level changed.
				if(is_change_vol){
					this.updateVolume();
				}
				// 描画物の更新
				if(is_update_ui || is_change_vol){
					this.updateSprite();
				}
			}
			break;

		case State.Alert:
			switch(this.m_Phase){
			case 0:
				if(!MessageWindow.getInstance().isEnd())	break;
				this.changeState(State.Idle);
				break;
			}
			break;

		case State.End:
			switch(this.m_Phase){
			case 0:
				// Fade-in and sound stop share 0.2 so both finish together; phase 1 then waits for
				// the filter to end.
				ScreenFilter.getInstance().startFadeIn_Time(ScreenFilter.Type.All, 0.2f);
				TelvefenSoundMan.stopAll(0.2f);
				this.m_Phase++;
				break;
			case 1:
				if( !ScreenFilter.getInstance().isEndAll() )	break;
				this.m_Phase++;
				break;
			case 2:
				// Saving happens only after the screen is fully covered. A failed save opens the
				// parent's system alert with the result, but the phase still moves on to the title
				// sequence.
				if(this.m_bRequestSave){
					SaveData.Result result = SaveData.saveCommon();
					if(result != SaveData.Result.Success){
						this.m_ParentTask.startSystemAlert( DBParam.getText(TextID.SaveError_), result);
					}
				}
				this.m_Phase++;
				break;
			case 3:
				this.m_ParentTask.setNextSequence(SequenceID.Title, 0);
				this.end();
				break;
			}
			break;
		}
		// The cursor frame updates every frame in every state, so its motion keeps running during
		// the alert and the exit fade.
		this.m_CursorFrame.onUpdate();
	}

	// 描画
	public override void onRender()
	{
		base.onRender();

		for(int i=0; i<this.m_DispObj.Length; i++){
			this.m_DispObj[i].onRender();
		}

		// The cursor frame is drawn last, so it sits over every panel and sprite.
		this.m_CursorFrame.onRender();
	}

	private void changeState(State state)
	{
		this.m_State = state;
		this.m_Phase = 0;
	}

	// カーソル切り替え
	private void changeCursor(CursorID cursor, bool bNow)
	{
		// Nothing happens when the cursor does not change, which keeps the frame still when an
		// already selected row is tapped again.
		if(cursor == this.m_Cursor)	return;

		this.m_Cursor = cursor;

		// 切り替え先
		DispObject target = null;
		switch(this.m_Cursor){
		case CursorID.VolumeBgm:	target = this.m_DispObj[(int)DispObjID.Panel_Bg_VolumeBgm];		break;
		case CursorID.VolumeSe:		target = this.m_DispObj[(int)DispObjID.Panel_Bg_VolumeSe];		break;
		case CursorID.DispOperate:	target = this.m_DispObj[(int)DispObjID.Panel_Bg_DispOperate];	break;
		case CursorID.Language:		target = this.m_DispObj[(int)DispObjID.Panel_Bg_Language];		break;
		}

		// Only a valid cursor ID has a panel, so for Invalid the cursor is stored but the frame
		// stays where it is.
		if(target == null)	return;

		// カーソル演出開始
		Vector3 pos = target.getPanel().getPos();
		Vector3 ofs = target.getPanel().getPosOffset();
		Vector2 size = target.getPanel().getSize();
		// The frame target is the panel position plus its offset, with the panel size; for the
		// first row that starts at 64, 122 with size 832 by 96, plus whatever offset the panel
		// reports.
		this.m_CursorFrame.startChange_All(pos.X+ofs.X, pos.Y+ofs.Y, size.X, size.Y, bNow);
	}

	// バーチャルパッド初期化
	private void setupVirtualPad()
	{
		TelvefenSystem.getResolution(ResolutionType.Application);
		// Existing boxes are cleared before this screen's set is laid out.
		TelvefenVirtualPad.clearButtonDataAll();

		TelvefenVirtualPad.setButtonData_Box(BtnID.Back, 0.0f, 0.0f, 128.0f+4.0f, 112.0f);

		for(int i=0; i<6; i++){
			// Box i of the music row starts at x 280 + 104*i and is 96 wide and 88 tall; for i = 2
			// that is x 488.
			TelvefenVirtualPad.setButtonData_Box( (BtnID)(BtnAssign.VolumeBgm_0+i), BASE_X_R+SHIFT_X_1*i, BASE_Y, PANEL_H, 88.0f );
		}
		for(int i=0; i<6; i++){
			TelvefenVirtualPad.setButtonData_Box( (BtnID)(BtnAssign.VolumeSe_0+i), BASE_X_R+SHIFT_X_1*i, BASE_Y+SHIFT_Y, PANEL_H, 88.0f );
		}
		for(int i=0; i<2; i++){
			// The operate type and language rows use two 256-wide boxes 288 apart, at x 300 and
			// 588.
			TelvefenVirtualPad.setButtonData_Box( (BtnID)(BtnAssign.DispOperate_Pad+i), 300.0f + SHIFT_X_2*i, 324.0f, 256.0f, 88.0f );
		}
		for(int i=0; i<2; i++){
			TelvefenVirtualPad.setButtonData_Box( (BtnID)(BtnAssign.Language_English+i), 300.0f + SHIFT_X_2*i, 424.0f, 256.0f, 88.0f );
		}

		TelvefenVirtualPad.setDebugDrawFlagAll(false);
	}

	private void initSprite()
	{
		// One DispObject is created for every DispObjID, so each enum index is valid in m_DispObj.
		this.m_DispObj = new DispObject[(int)DispObjID.Num];
		for(int i=0; i<this.m_DispObj.Length; i++){
			this.m_DispObj[i] = new DispObject();
		}

		// ボタンパネル
		this.m_DispObj[(int)DispObjID.Panel_Bg_VolumeBgm].onInit_Panel(SpriteListID.Main_Interface_1, Panel.Type.CommonPanelB, 
			0.0f, 0.0f, PANEL_W, PANEL_H);
		this.m_DispObj[(int)DispObjID.Panel_Bg_VolumeSe].onInit_Panel(SpriteListID.Main_Interface_1, Panel.Type.CommonPanelB, 
			0.0f, 0.0f, PANEL_W, PANEL_H);
		this.m_DispObj[(int)DispObjID.Panel_Bg_DispOperate].onInit_Panel(SpriteListID.Main_Interface_1, Panel.Type.CommonPanelB, 
			0.0f, 0.0f, PANEL_W, PANEL_H);
		this.m_DispObj[(int)DispObjID.Panel_Bg_Language].onInit_Panel(SpriteListID.Main_Interface_1, Panel.Type.CommonPanelB, 
			0.0f, 0.0f, PANEL_W, PANEL_H);
		// Each panel sits SHIFT_Y below the one before it, giving y 122, 222, 322 and 422.
		this.m_DispObj[(int)DispObjID.Panel_Bg_VolumeBgm].setPos(PANEL_X, PANEL_Y);
		this.m_DispObj[(int)DispObjID.Panel_Bg_VolumeSe].setPos(PANEL_X, PANEL_Y+SHIFT_Y*1);
		this.m_DispObj[(int)DispObjID.Panel_Bg_DispOperate].setPos(PANEL_X, PANEL_Y+SHIFT_Y*2);
		this.m_DispObj[(int)DispObjID.Panel_Bg_Language].setPos(PANEL_X, PANEL_Y+SHIFT_Y*3);
		
		// 固定描画
		this.m_DispObj[(int)DispObjID.Spr_Bg].onInit_Sprite(SpriteListID.Main_Interface_1, 
			618, 0.0f, 0.0f);
		this.m_DispObj[(int)DispObjID.Spr_UpperBarBg].onInit_Sprite(SpriteListID.Main_Interface_1, 
			619, PANEL_H, 0.0f);
		this.m_DispObj[(int)DispObjID.Spr_Title].onInit_Sprite(SpriteListID.Main_Interface_1, 
			633, 960.0f, 10.0f);
		this.m_DispObj[(int)DispObjID.Spr_Btn_Return].onInit_Sprite(SpriteListID.Main_Interface_1, 
			620, 0.0f, 0.0f);
		
		// 項目名
		this.m_DispObj[(int)DispObjID.Spr_Text_VolumeBgm].onInit_Sprite(SpriteListID.Main_Interface_1, 
			681, BASE_X_L, PANEL_Y+16.0f);
		this.m_DispObj[(int)DispObjID.Spr_Text_VolumeSe].onInit_Sprite(SpriteListID.Main_Interface_1, 
			682, BASE_X_L, PANEL_Y+16.0f+SHIFT_Y);
		this.m_DispObj[(int)DispObjID.Spr_Text_DispOperate].onInit_Sprite(SpriteListID.Main_Interface_1, 
			683, BASE_X_L, PANEL_Y+16.0f+SHIFT_Y*2);
		this.m_DispObj[(int)DispObjID.Spr_Text_Language].onInit_Sprite(SpriteListID.Main_Interface_1, 
			684, BASE_X_L, PANEL_Y+16.0f+SHIFT_Y*3);
		// 値
		this.m_DispObj[(int)DispObjID.Spr_Value_VolumeBgm_0].onInit_Sprite(SpriteListID.Main_Interface_1, 
			624, BASE_X_R+SHIFT_X_1*0+32.0f, BASE_Y+20);
		this.m_DispObj[(int)DispObjID.Spr_Value_VolumeBgm_1].onInit_Sprite(SpriteListID.Main_Interface_1, 
			625, BASE_X_R+SHIFT_X_1*1+32.0f, BASE_Y+20);
		this.m_DispObj[(int)DispObjID.Spr_Value_VolumeBgm_2].onInit_Sprite(SpriteListID.Main_Interface_1, 
			626, BASE_X_R+SHIFT_X_1*2+32.0f, BASE_Y+20);
		this.m_DispObj[(int)DispObjID.Spr_Value_VolumeBgm_3].onInit_Sprite(SpriteListID.Main_Interface_1, 
			627, BASE_X_R+SHIFT_X_1*3+32.0f, BASE_Y+20);
		this.m_DispObj[(int)DispObjID.Spr_Value_VolumeBgm_4].onInit_Sprite(SpriteListID.Main_Interface_1, 
			628, BASE_X_R+SHIFT_X_1*4+32.0f, BASE_Y+20);
		this.m_DispObj[(int)DispObjID.Spr_Value_VolumeBgm_5].onInit_Sprite(SpriteListID.Main_Interface_1, 
			629, BASE_X_R+SHIFT_X_1*5+32.0f, BASE_Y+20);
		this.m_DispObj[(int)DispObjID.Spr_Value_VolumeSe_0].onInit_Sprite(SpriteListID.Main_Interface_1, 
			624, BASE_X_R+SHIFT_X_1*0+32.0f, BASE_Y+20+SHIFT_Y);
		this.m_DispObj[(int)DispObjID.Spr_Value_VolumeSe_1].onInit_Sprite(SpriteListID.Main_Interface_1, 
			625, BASE_X_R+SHIFT_X_1*1+32.0f, BASE_Y+20+SHIFT_Y);
		this.m_DispObj[(int)DispObjID.Spr_Value_VolumeSe_2].onInit_Sprite(SpriteListID.Main_Interface_1, 
			626, BASE_X_R+SHIFT_X_1*2+32.0f, BASE_Y+20+SHIFT_Y);
		this.m_DispObj[(int)DispObjID.Spr_Value_VolumeSe_3].onInit_Sprite(SpriteListID.Main_Interface_1, 
			627, BASE_X_R+SHIFT_X_1*3+32.0f, BASE_Y+20+SHIFT_Y);
		this.m_DispObj[(int)DispObjID.Spr_Value_VolumeSe_4].onInit_Sprite(SpriteListID.Main_Interface_1, 
			628, BASE_X_R+SHIFT_X_1*4+32.0f, BASE_Y+20+SHIFT_Y);
		this.m_DispObj[(int)DispObjID.Spr_Value_VolumeSe_5].onInit_Sprite(SpriteListID.Main_Interface_1, 
			629, BASE_X_R+SHIFT_X_1*5+32.0f, BASE_Y+20+SHIFT_Y);

		// ボタン
		this.m_DispObj[(int)DispObjID.Spr_Value_DispOperate_1].onInit_Sprite(SpriteListID.Main_Interface_1, 
			685, 300.0f, 346.0f);
		this.m_DispObj[(int)DispObjID.Spr_Value_DispOperate_2].onInit_Sprite(SpriteListID.Main_Interface_1, 
			686, 300.0f+SHIFT_X_2*1, 346.0f);
		this.m_DispObj[(int)DispObjID.Spr_Value_Language_1].onInit_Sprite(SpriteListID.Main_Interface_1, 
			687, 300.0f+SHIFT_X_2*0, 446.0f);
		this.m_DispObj[(int)DispObjID.Spr_Value_Language_2].onInit_Sprite(SpriteListID.Main_Interface_1, 
			688, 300.0f+SHIFT_X_2*1, 446.0f);

		// カーソル
		this.m_CursorFrame = new CursorFrame();
		this.m_CursorFrame.onInit( CursorFrame.Type.Common, SpriteListID.System_Interface_Low_1 );
	}

	// 描画バッファ解放
	private void exitSprite()
	{
		if(this.m_DispObj != null){
			// Each DispObject is released and cleared, and then the array itself is set to null.
			for(int i=0; i<this.m_DispObj.Length; i++){
				this.m_DispObj[i].onExit();
				this.m_DispObj[i] = null;
			}
			this.m_DispObj = null;
		}

		if(this.m_CursorFrame != null){
			this.m_CursorFrame.onExit();
			this.m_CursorFrame = null;
		}
	}

	/// <summary>
	/// Each option row gets the highlight colour on the entry that matches the current value and
	/// white on the rest; it must run after the volume IDs or ConfigData change.
	/// </summary>
	private void updateSprite()
	{
		// 音量（ＢＧＭ）
		for(int i=0; i<6; i++){
			int obj_id = (int)DispObjID.Spr_Value_VolumeBgm_0 + i;
			bool f = (i==(int)this.m_VolumeID_Bgm);
			this.m_DispObj[obj_id].setColor( f ? TelvefenDef.COLOR_LIGHT_BLUE : TelvefenDef.COLOR_WHITE );
		}
		// 音量（ＳＥ）
		for(int i=0; i<6; i++){
			int obj_id = (int)DispObjID.Spr_Value_VolumeSe_0 + i;
			bool f = (i==(int)this.m_VolumeID_Se);
			this.m_DispObj[obj_id].setColor( f ? TelvefenDef.COLOR_LIGHT_BLUE : TelvefenDef.COLOR_WHITE );
		}
		// 操作タイプ（フリック）
		for(int i=0; i<2; i++){
			int obj_id = (int)DispObjID.Spr_Value_DispOperate_1 + i;
			// The entry is chosen by the integer value of the operate type, so the order of the
			// two sprites must match that enum.
			bool f = (i==(int)ConfigData.m_OperateType);
			this.m_DispObj[obj_id].setColor( f ? TelvefenDef.COLOR_LIGHT_BLUE : TelvefenDef.COLOR_WHITE );
		}
		// 言語
		for(int i=0; i<2; i++){
			int obj_id = (int)DispObjID.Spr_Value_Language_1 + i;
			bool f = (i==(int)ConfigData.getLanguageIDSave());
			this.m_DispObj[obj_id].setColor( f ? TelvefenDef.COLOR_LIGHT_BLUE : TelvefenDef.COLOR_WHITE );
		}
	}

	// 音量を数値にする
	private float getVolumeRateFromVolumeID(VolumeID vol_id)
	{
		// Any value outside Volume_0 to Volume_5, such as Invalid, falls back to full volume.
		float RET = 1.0f;

		switch(vol_id){
		case VolumeID.Volume_0:	RET = 0.0f;	break;
		case VolumeID.Volume_1:	RET = 0.2f;	break;
		case VolumeID.Volume_2:	RET = 0.4f;	break;
		case VolumeID.Volume_3:	RET = 0.6f;	break;
		case VolumeID.Volume_4:	RET = 0.8f;	break;
		case VolumeID.Volume_5:	RET = 1.0f;	break;
		}

		return RET;
	}

	// 数値を音量にする
	private VolumeID getVolumeIDFromVolumeRate(float vol_rate)
	{
		VolumeID RET;

		// Each boundary sits halfway between two steps, so a rate maps to the nearest step: 0.25
		// gives Volume_1 and 0.35 gives Volume_2. Anything above 0.9, including rates over 1,
		// gives Volume_5, and anything at or below 0.1, including negative rates, gives Volume_0.
		if(vol_rate <= 0.1f){
			RET = VolumeID.Volume_0;
		} else if(vol_rate <= 0.3f){
			RET = VolumeID.Volume_1;
		} else if(vol_rate <= 0.5f){
			RET = VolumeID.Volume_2;
		} else if(vol_rate <= 0.7f){
			RET = VolumeID.Volume_3;
		} else if(vol_rate <= 0.9f){
			RET = VolumeID.Volume_4;
		} else {
			RET = VolumeID.Volume_5;
		}

		return RET;
	}

	// 音量更新
	private void updateVolume()
	{
		ConfigData.m_Volume_Bgm = this.getVolumeRateFromVolumeID(this.m_VolumeID_Bgm);
		ConfigData.m_Volume_Se = this.getVolumeRateFromVolumeID(this.m_VolumeID_Se);

		// Both rates are written to ConfigData first, and then the sound manager is told to pick
		// up the new parameters.
		TelvefenSoundMan.updateParam();
	}
}
