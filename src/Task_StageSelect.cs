/*
 * Runs the stage-select screen. onLoad works through a phased loader that loads the BGM and builds
 * the sprites, two difficulty panels, two cursor frames and a vertical list of unlocked stages.
 * onUpdate then dispatches to one updateState_ method per State. changeState owns every side
 * effect of a transition: pausing and showing cursors, laying out the difficulty overlay,
 * switching which virtual-pad boxes and list rows are valid, and resetting m_Phase so the new
 * state starts at phase 0. Stage choice opens the difficulty overlay, which either commits stage
 * and difficulty to PlayData and moves to the main game, or closes again. onUpdate and onRender
 * use the list, panels, cursors and fade without null checks, so they need the objects that load
 * phase 200 creates.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

public class Task_StageSelect : TaskBase {
	/// <summary>
	/// List geometry: row i's box starts at y = 120 + 136 * i, so the three visible rows sit at y
	/// 120, 256 and 392, each 540x128.
	/// </summary>
	private const int LIST_X				= 210;
	private const int LIST_Y				= 120;
	private const int LIST_W				= 540;
	private const int LIST_H				= 128;
	private const int LIST_ITEM_NUM			= 3;
	private const int LIST_INTERVAL_Y		= 136;
	private const int LIST_AREA_W			= 540;
	private const int LIST_AREA_H			= 384;
	
	/// <summary>
	/// Difficulty panels are 300x200 at y 172; Normal sits at x 144 and Hard at 144 + 372 = 516.
	/// </summary>
	private const float SELECT_DIFF_FADE_TIME	= 0.2f;
	private const int SELECT_DIFF_PANEL_X		= 144;
	private const int SELECT_DIFF_PANEL_Y		= 172;
	private const int SELECT_DIFF_PANEL_W		= 300;
	private const int SELECT_DIFF_PANEL_H		= 200;
	private const int SELECT_DIFF_PANEL_X_INTERVAL = 372;
	private const float CURSOR_FRAME_FADE_TIME = 0.2f;

	private SequenceMan				m_ParentTask;
	/// <summary>
	/// Step counter inside the current state; changeState resets it to 0 on every transition.
	/// </summary>
	private int						m_Phase;
	private State					m_State = State.Invalid;

	private StageID					m_StageID;
	private DifficultyType			m_DiffType;
	/// <summary>
	/// Last CursorID applied by changeCursor, indexed by CursorType. For the stage cursor it holds
	/// the visible row (List1..List3), not the stage index.
	/// </summary>
	private CursorID[]				m_Cursor;

	private TelvefenUiMan				m_UiMan;
	private DispObject[]			m_DispObj;
	private PanelEx[]				m_PanelEx;
	private CursorFrame[]			m_CursorFrame;
	private TelvefenFade					m_Fade;
	
	/// <summary>
	/// Set each time SelectDifficulty is entered; it decides between the two-panel and centred
	/// one-panel layouts and gates every Hard input.
	/// </summary>
	private bool					m_bSelectableHardMode;

	private class BtnAssign {
		public const int Return			= 13;
		public const int List1			= 16;
		public const int List2			= 17;
		public const int List3			= 18;
		public const int Diff_Normal	= 19;
		public const int Diff_Hard		= 20;
	}

	private enum State {
		Invalid = -1,
		SelectStage = 0,	// ステージ選択
		SelectDifficulty,	// 難易度選択
		GoMainGame,			// メイン画面へ進行
		Return,				// メインメニューへ戻る
		Num,
	}

	private enum DispObjID {
		Invalid = -1,
		Spr_Bg = 0,			// 背景
		Spr_UpperBarBg,		// 上バーの背景
		Spr_Title,			// タイトル文字
		Spr_Btn_Return,		// 戻るボタン
		Spr_Diff_Normal,	// ノーマルの文字
		Spr_Diff_Hard,		// ハードの文字
		Num,
	}
	private enum PanelExID {
		Invalid = -1,
		Normal = 0,
		Hard,
		Num,
	}
	private enum CursorType {
		Invalid = -1,
		SelectStage = 0,
		SelectDifficulty,
		Num,
	}
	/// <summary>
	/// List1..List3 are visible list rows 0..2 and match the stage cursor's row arithmetic; Normal
	/// is 3 and Hard is 4, so cursor - Normal gives the difficulty panel index.
	/// </summary>
	private enum CursorID {
		Invalid = -1,
		List1 = 0,
		List2,
		List3,
		Normal,
		Hard,
		Num,
	}

	public Task_StageSelect(SequenceMan parent) {
		m_ParentTask = parent;
		
		// One slot per CursorType: stage cursor and difficulty cursor.
		m_Cursor = new CursorID[(int)CursorType.Num];
	}

	public override void onInit() {
		base.onInit();
		
		loadStart();
	}
	
	public override void onExit() {
		exitSprite();
		exitUi();

		// バックグラウンドを止める
		TelvefenSoundMan.stopAll(0.0f);
		
		// 読み込み済みのBGM、SEをすべて破棄する
		TelvefenSoundMan.unloadBgmAll();

		// タスク内で読み込んだリソースをすべて破棄
		TelvefenSpriteMan.deleteSpriteListFromResCtg(1);
		
		// スクリーンフィルターの状態を初期化しておく
		ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.Low, 1.0f);
		ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.All, 0.0f);
		
		PlayData.setClearS3A4HardFlag(false);

		base.onExit();
	}

	public override void onLoad() {
		if(!isLoading()) return;
		
		base.onLoad();

		// Phases: 0 requests the BGM, 100 waits until it is ready, 200 builds every object, and
		// 300 waits 0.1 s before starting music and the first state.
		switch (m_LoadPhase) {
			case 0:
				TelvefenSoundMan.loadBgm(BgmID.stage_select);
				m_LoadPhase = 100;
				break;
			
			case 100:
				if(TelvefenSoundMan.isReadyBgm()) {
					m_LoadPhase = 200;
				}
				break;
			
			case 200:
				for(int i = 0; i < m_Cursor.Length; i++) {
					// Invalid differs from every real cursor, so the first changeCursor for each
					// type is never skipped as unchanged.
					m_Cursor[i] = CursorID.Invalid;		// フェードインを反映させる
				}
				setupVirtualPad();
				initSprite();
				initUi();
				m_Fade = new TelvefenFade();
				m_Fade.setValue1(0.0f);
				// bNow = true places both cursors at once and plays no cursor sound. At this point
				// m_bSelectableHardMode is still false, so the difficulty cursor goes to the
				// centred x 330 until changeState recomputes it.
				changeCursor(CursorType.SelectStage, CursorID.List1, true, true);
				changeCursor(CursorType.SelectDifficulty, CursorID.Normal, true, true);
				m_LoadPhase = 300;
				break;
			
			case 300:
				// フェードインが終わるまで待つ
				if(getLoadTime() >= 0.1f) {
					// BGM再生
					TelvefenSoundMan.playBgm(0, 1.0f, true);

					// ローポリフィルターを表示しておく
					ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.Low, 0.0f);
					// The All filter is first set fully opaque and then faded out, so the screen
					// appears from covered instead of popping in.
					ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.All, 1.0f);
					ScreenFilter.getInstance().startFadeOut_Time(ScreenFilter.Type.All, 0.1f, 0.2f);
					changeState(State.SelectStage);
					loadEnd();
				}
				break;
		}
	}
	
	public override void onUpdate() {
		base.onUpdate();

		// In Invalid (before loading ends) and Num no state logic runs, but the helper updates
		// below still do.
		switch(m_State) {
			case State.SelectStage:			updateState_SelectStage();		break;
			case State.SelectDifficulty:	updateState_SelectDifficulty();	break;
			case State.GoMainGame:			updateState_GoMainGame();		break;
			case State.Return:				updateState_Return();			break;
		}

		// 内部アクションなど
		m_UiMan.onUpdate();
		// Panels, cursor frames and the fade animate every frame, whatever the state.
		for(int i = 0; i < m_PanelEx.Length; i++) m_PanelEx[i].onUpdate();
		for(int i = 0; i < m_CursorFrame.Length; i++) m_CursorFrame[i].onUpdate();
		m_Fade.onUpdate();
	}

	public override void onRender() {
		base.onRender();
		
		// The fade's value doubles as the alpha of the Normal/Hard labels. It is 0 from load,
		// rises to 1 in difficulty phase 1 and falls back in phase 200.
		float alpha = m_Fade.getValue(0);
		m_DispObj[(int)DispObjID.Spr_Diff_Normal].setAlpha(alpha);
		m_DispObj[(int)DispObjID.Spr_Diff_Hard].setAlpha(alpha);
	
		// Draw order puts sprites at the back, then panels, then the list, with the cursor frames
		// on top.
		for(int i = 0; i < (int)DispObjID.Num; i++) m_DispObj[i].onRender();
		for(int i = 0; i < m_PanelEx.Length; i++) m_PanelEx[i].onRender();
		m_UiMan.onRender();
		for(int i = 0; i < m_CursorFrame.Length; i++) m_CursorFrame[i].onRender();
	}
	
	// 仮想ボタンの生成
	private void setupVirtualPad() {
		
		// 座標は現在の解像度に依存しています
		TelvefenSystem.getResolution(ResolutionType.Application);

		// キー情報をクリア
		TelvefenVirtualPad.clearButtonDataAll();

		// 戻る
		TelvefenVirtualPad.setButtonData_Box(BtnID.Back,		     0, 0,	132, 112);

		// 各項目選択
		float x = LIST_X, y = LIST_Y;
		// Touch boxes mirror the three list rows: Common_01 at y 120, Common_02 at 256, Common_03
		// at 392.
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_01,		     x, y,	LIST_W, LIST_H);
		y += LIST_INTERVAL_Y;
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_02,		     x, y,	LIST_W, LIST_H);
		y += LIST_INTERVAL_Y;
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_03,		     x, y,	LIST_W, LIST_H);
		y += LIST_INTERVAL_Y;
		
		// 難易度選択
		x = SELECT_DIFF_PANEL_X;
		y = SELECT_DIFF_PANEL_Y;
		// Common_04 and Common_05 cover the two difficulty panels; changeState rebuilds them each
		// time the overlay opens.
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_04,	     x, y,	SELECT_DIFF_PANEL_W, SELECT_DIFF_PANEL_H);
		x += SELECT_DIFF_PANEL_X_INTERVAL;
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_05,		     x, y,	SELECT_DIFF_PANEL_W, SELECT_DIFF_PANEL_H);
		x += SELECT_DIFF_PANEL_X_INTERVAL;

		// デバッグ表示はOFFにしておく
		TelvefenVirtualPad.setDebugDrawFlagAll(false);
	}

	private void initSprite() {
		// スプライト表示の初期化
		m_DispObj = new DispObject[(int)DispObjID.Num];
		for(int i = 0; i < m_DispObj.Length; i++) {
			m_DispObj[i] = new DispObject();
		}
		
		// スプライトを初期化
		m_DispObj[(int)DispObjID.Spr_Bg]			.onInit_Sprite	(SpriteListID.Main_Interface_1		, 618	,	0,   0);
		m_DispObj[(int)DispObjID.Spr_UpperBarBg]	.onInit_Sprite	(SpriteListID.System_Interface_High_1, 619	,  96,   0);
		m_DispObj[(int)DispObjID.Spr_Title]			.onInit_Sprite	(SpriteListID.System_Interface_High_1, 632	, 960,  10);
		m_DispObj[(int)DispObjID.Spr_Btn_Return]	.onInit_Sprite	(SpriteListID.System_Interface_High_1, 620	,   0,   0);
		m_DispObj[(int)DispObjID.Spr_Diff_Normal]	.onInit_Sprite	(SpriteListID.System_Interface_High_2, 679	, 166, 194);
		m_DispObj[(int)DispObjID.Spr_Diff_Hard]		.onInit_Sprite	(SpriteListID.System_Interface_High_2, 680	, 538, 194);

		// パネル初期化
		m_PanelEx = new PanelEx[(int)PanelExID.Num];
		for(int i = 0; i < m_PanelEx.Length; i++) {
			m_PanelEx[i] = new PanelEx();
		}
		{
			PanelEx p;
			for(int i = 0; i < m_PanelEx.Length; i++) {
				// Panel i goes at x = 144 + 372 * i, so index 0 (Normal) is at 144 and index 1
				// (Hard) at 516.
				float x = SELECT_DIFF_PANEL_X + SELECT_DIFF_PANEL_X_INTERVAL * i;
				float y = SELECT_DIFF_PANEL_Y;
			
				p = m_PanelEx[i];
				p.onInit(Panel.Type.CommonPanelB, SpriteListID.System_Interface_High_1);
				p.setPos(x, y);
				p.setSize(SELECT_DIFF_PANEL_W, SELECT_DIFF_PANEL_H);
				p.setMinSize(32, 32);
			}
		}
	
		// カーソル初期化
		m_CursorFrame = new CursorFrame[(int)CursorType.Num];
		for(int i = 0; i < m_CursorFrame.Length; i++) {
			m_CursorFrame[i] = new CursorFrame();
		}
		{
			CursorFrame f;
			f = m_CursorFrame[(int)CursorType.SelectStage];
			f.onInit(CursorFrame.Type.Common, SpriteListID.Main_Interface_3);
			f.startChange_Pos(LIST_X, LIST_Y, true);
			f.startChange_Size(LIST_W, LIST_H, true);

			f = m_CursorFrame[(int)CursorType.SelectDifficulty];
			f.onInit(CursorFrame.Type.Common, SpriteListID.System_Interface_High_1);
			// This starting y of 144 does not last: load phase 200 calls changeCursor with bNow,
			// which moves the frame to y 172.
			f.startChange_Pos(SELECT_DIFF_PANEL_X, 144, true);
			f.startChange_Size(SELECT_DIFF_PANEL_W, SELECT_DIFF_PANEL_H, true);
		}
	}
	
	/// <summary>
	/// The null checks let onExit run even when load phase 200 never created these objects; each
	/// object gets onExit before its reference is dropped.
	/// </summary>
	private void exitSprite() {
		
		// 表示オブジェクトを破棄
		if (m_DispObj != null){
			for (int i = 0; i < m_DispObj.Length; i++){
				m_DispObj[i].onExit();
				m_DispObj[i] = null;
			}
			m_DispObj = null;
		}

		// パネルを破棄
		if (m_PanelEx != null){
			for (int i = 0; i < m_PanelEx.Length; i++){
				m_PanelEx[i].onExit();
				m_PanelEx[i] = null;
			}
			m_PanelEx = null;
		}
		
		// カーソルを破棄
		if (m_CursorFrame != null){
			for (int i = 0; i < m_CursorFrame.Length; i++){
				m_CursorFrame[i].onExit();
				m_CursorFrame[i] = null;
			}
			m_CursorFrame = null;
		}	
	}
	
	private void initUi() {
		// まずは出現済みのステージ数を取得する
		int n = 0;
		// The row count comes from stage progress. Values up to 15 get one added, so a progress of
		// 3 gives 4 rows (stages 0..3). Larger values are used as they are, so 15 and 16 both give
		// 16 rows.
		n = (int)PlayData.getStageProgress();
		if(n <= 15) n++;	// 最終ステージの０もこっちでは１とみなす
		
		// UIを作成
		m_UiMan = new TelvefenUiMan(null, 0);
		m_UiMan.onInit(TelvefenUiMan.Type.Vertical);
		m_UiMan.createObjectList(n);
		m_UiMan.setPos(LIST_X, LIST_Y);
		m_UiMan.setAlpha(1.0f);
		m_UiMan.setItemParam(LIST_INTERVAL_Y, LIST_ITEM_NUM, LIST_AREA_W, LIST_AREA_H);
		m_UiMan.setFlickParam(0.9f, 30, 8);
		
		// UIオブジェクトを作成
		for(int i = 0; i < n; i++) {
			UiObject_StageSelect ui = new UiObject_StageSelect(m_UiMan, i);
			ui.onInit();
			// Row i is bound to StageID i, so list index and stage id coincide.
			StageID id = (StageID)i;
			ui.setParam(id);
			m_UiMan.addObject(ui);
		}
	}
	
	/// <summary>
	/// Null check lets onExit run before initUi has created the list.
	/// </summary>
	private void exitUi() {
		if(m_UiMan != null) {
			m_UiMan.onExit();
			m_UiMan = null;
		}
	}
	
	/// <summary>
	/// bForce re-applies even an unchanged cursor. bNow jumps the frame instead of animating and
	/// also suppresses the cursor sound effect.
	/// </summary>
	private void changeCursor(CursorType type, CursorID cursor, bool bNow, bool bForce) {
		// 通常の場合には、前回と異なる場合に処理を行う。
		// 強制フラグを立てると、前回と同じでも必ず動く。
		if(!bForce && cursor == m_Cursor[(int)type]) return;
		
		m_Cursor[(int)type] = cursor;
		float x, y;
		CursorFrame f = m_CursorFrame[(int)type];
		int n;
		switch(type) {
			case CursorType.SelectStage:
				x = LIST_X;
				// Example: List3 (row 2) gives y = 120 + 2 * 136 = 392.
				y = LIST_Y + (int)cursor * LIST_INTERVAL_Y;
				f.startChange_Pos(x, y, bNow);
				break;
			
			case CursorType.SelectDifficulty:
				// Example: Hard gives n = 1 and x = 144 + 372 = 516. When Hard is locked, x stays
				// 330 whatever the cursor is.
				n = (int)cursor-(int)CursorID.Normal;	// 0 = Normal, 1 = Hard
				if(m_bSelectableHardMode) {
					x = SELECT_DIFF_PANEL_X + n * SELECT_DIFF_PANEL_X_INTERVAL;
					y = SELECT_DIFF_PANEL_Y;
				} else {
					// 「HARDMODE」の文字を中央に寄せる
					x = 330;
					y = SELECT_DIFF_PANEL_Y;
				}
				f.startChange_Pos(x, y, bNow);
				break;
		}

		if(!bNow) {
			TelvefenSoundMan.playSe(SeID.cursor_1, 1.0f);
		}
	}
	
	/// <summary>
	/// Reads the list's absolute cursor index and returns that row's StageID, or StageID.Invalid
	/// when there is no object at that index.
	/// </summary>
	private StageID getSelectStageID() {
		StageID id = StageID.Invalid;

		// セレクト中の番号からステージ番号を割り出す
		int n = m_UiMan.getCursor();
		UiObject_StageSelect ui = (UiObject_StageSelect)m_UiMan.getObjectFromIndex(n);
		if(ui != null) {
			id = ui.getStageID();
		}

		return id;
	}
	
	/// <summary>
	/// Any cursor other than Normal or Hard maps to DifficultyType.Invalid.
	/// </summary>
	private DifficultyType getSelectDifficultyType() {
		// 難易度のカーソル位置から参照する
		CursorID cursor_diff = m_Cursor[(int)CursorType.SelectDifficulty];
		
		// タイプに対応する難易度を参照
		DifficultyType difficulty = DifficultyType.Invalid;
		switch(cursor_diff) {
			case CursorID.Normal:	difficulty = DifficultyType.Normal;	break;
			case CursorID.Hard:		difficulty = DifficultyType.Hard;	break;
		}

		return difficulty;
	}
	
	/// <summary>
	/// The exit block and the entry block both compare against the old m_State, which is why
	/// m_State is assigned only after them.
	/// </summary>
	private void changeState(State state) {
		// 前回のステートから抜ける処理
		switch(m_State) {
			case State.SelectStage:
				if(state == State.SelectDifficulty) {
					// Freezes the stage cursor while the difficulty overlay is open; it is
					// unpaused on return.
					m_CursorFrame[(int)CursorType.SelectStage].pause(true, 1.0f);
				}
				break;
				
			case State.SelectDifficulty:
				// The sum equals zero only when the new state is SelectStage.
				if((int)state+(int)State.SelectStage == 0) {
					// ステージ選択への復帰
					m_CursorFrame[(int)CursorType.SelectDifficulty].pause(true, 0.0f);
					m_CursorFrame[(int)CursorType.SelectDifficulty].setVisible(true);	// カーソルを表示
				}
				break;
		}

		// ステートの切り替え時の処理
		switch(state) {
			case State.SelectStage:
				if(m_State == State.SelectDifficulty) {
					// 難易度選択からの復帰
					m_CursorFrame[(int)CursorType.SelectStage].pause(false, float.NaN);	// ステージ選択のカーソルの停止を解除
				}
				m_CursorFrame[(int)CursorType.SelectDifficulty].setVisible(false);	// カーソルを非表示
				break;

			case State.SelectDifficulty:
				// 選択できるハードモードが存在するか
				m_bSelectableHardMode = PlayData.isPlayableDifficultyType(m_StageID, DifficultyType.Hard);

				// 項目数を減らしたので４，５の仮想キーの位置を変更しておく
				if(m_bSelectableHardMode) {
					float x, y;
					x = SELECT_DIFF_PANEL_X;
					y = SELECT_DIFF_PANEL_Y;
					TelvefenVirtualPad.setButtonData_Box(BtnID.Common_04,	     x, y,	SELECT_DIFF_PANEL_W, SELECT_DIFF_PANEL_H);
					x += SELECT_DIFF_PANEL_X_INTERVAL;
					TelvefenVirtualPad.setButtonData_Box(BtnID.Common_05,		     x, y,	SELECT_DIFF_PANEL_W, SELECT_DIFF_PANEL_H);
					x += SELECT_DIFF_PANEL_X_INTERVAL;
				} else {
					// 無理やりカーソルを中央に寄せる
					float x, y;
					x = 330;
					y = SELECT_DIFF_PANEL_Y;
					TelvefenVirtualPad.setButtonData_Box(BtnID.Common_04,	     x, y,	SELECT_DIFF_PANEL_W, SELECT_DIFF_PANEL_H);
					TelvefenVirtualPad.clearButtonData(BtnID.Common_05);
				}

				// 文字の削除・表示切り替え
				if(m_bSelectableHardMode){
					// Two labels sit at x 166 and 166 + 372 = 538. With Hard locked, only the
					// Normal label shows, at x 352.
					float x = 166, y = 206;		// 制作用工程表に書かれている座標表記
					m_DispObj[(int)DispObjID.Spr_Diff_Normal].setPosOffset(x, y);
					x += SELECT_DIFF_PANEL_X_INTERVAL;
					m_DispObj[(int)DispObjID.Spr_Diff_Hard] .setPosOffset(x, y);
					m_DispObj[(int)DispObjID.Spr_Diff_Hard] .setVisible(true);
				} else {
					// がっつり位置調整
					float x = 352, y = 206;
					m_DispObj[(int)DispObjID.Spr_Diff_Normal].setPosOffset(x, y);
					x += SELECT_DIFF_PANEL_X_INTERVAL;
					m_DispObj[(int)DispObjID.Spr_Diff_Hard] .setVisible(false);
				}
				
				// ハードモードが未解放ならば、ノーマルモードへの選択枠を中央に配置する
				if(m_bSelectableHardMode) {
					float x, y;

					x = SELECT_DIFF_PANEL_X;
					y = SELECT_DIFF_PANEL_Y;
					m_PanelEx[(int)PanelExID.Normal].setPos(x, y);

					x += SELECT_DIFF_PANEL_X_INTERVAL;
					m_PanelEx[(int)PanelExID.Hard]  .setPos(x, y);
					m_PanelEx[(int)PanelExID.Hard]  .setVisible(true);
				} else {
					float x, y;

					x = 330;
					y = SELECT_DIFF_PANEL_Y;
					m_PanelEx[(int)PanelExID.Normal].setPos(x, y);
					m_PanelEx[(int)PanelExID.Hard]  .setVisible(false);
				}
				
				// カーソルは必ず通常モードにリセット
				changeCursor(CursorType.SelectDifficulty, CursorID.Normal, true, true);
				break;
			
			case State.GoMainGame:
				// 選んだステージ番号と難易度を大域情報にセットする
				PlayData.setStageID(m_StageID);
				// The choice is written to PlayData here, before the fade-out;
				// updateState_GoMainGame only switches sequence.
				PlayData.setDifficultyType(m_DiffType);
				break;
		}
		
		m_State = state;
		m_Phase = 0;

		// 仮想パッドのボタンの有効フラグを変更する
		{
			bool b;
			
			// List boxes are valid only in SelectStage. Boxes 04 and 05 are valid in every other
			// state, including GoMainGame and Return.
			b = (state == State.SelectStage);
			TelvefenVirtualPad.setValidFlag(BtnID.Common_01,   b);
			TelvefenVirtualPad.setValidFlag(BtnID.Common_02,   b);
			TelvefenVirtualPad.setValidFlag(BtnID.Common_03,   b);
			
			b = (state != State.SelectStage);
			TelvefenVirtualPad.setValidFlag(BtnID.Common_04, b);
			TelvefenVirtualPad.setValidFlag(BtnID.Common_05,   b);
		}
		
		// UIの詳細処理切り替え（UI内のオブジェクトのvalidフラグも連動して切り替わる）
		{
			// The list and each of its rows are enabled only while stage selection is active.
			bool b = (state == State.SelectStage);
			for(int i = 0; i < m_UiMan.getObjectNum(); i++) {
				TelvefenUiObjectBase o = m_UiMan.getObjectFromIndex(i);
				o.setValid(b);
			}
			m_UiMan.setValid(b);
		}
	}
	
	private void updateState_SelectStage() {
		// 戻る
		if(TelvefenVirtualPad.isTrigger(BtnID.Back)) {
			TelvefenSoundMan.playSe(SeID.cancel, 1.0f);
			changeState(State.Return);
			return;
		}
		
		// No input is read while the list is busy, for example during a scroll action.
		if(!m_UiMan.isBusyUI(true)) {
			bool b_decide			= false;	// コンテンツ確定
			bool b_return			= false;	// 前のシーンに戻る
			bool b_cursorChange 	= false;	// カーソル操作で方向キーやリストクリックをしていたらtrue
			
			CursorID cursor_new;
			// Touch and button input are handled separately in each frame: touch handling runs
			// while a touch is on or released, and otherwise the buttons are read.
			if(TelvefenTouch.isOn() || TelvefenTouch.isRelease()) {
				if(m_UiMan.getState() == TelvefenUiMan.State.Idle) {
					cursor_new = CursorID.Invalid;
					if(TelvefenVirtualPad.isRelease(BtnID.Common_01)) {
						cursor_new = CursorID.List1;
					} else if(TelvefenVirtualPad.isRelease(BtnID.Common_02)) {
						cursor_new = CursorID.List2;
					} else if(TelvefenVirtualPad.isRelease(BtnID.Common_03)) {
						cursor_new = CursorID.List3;
					}
					
					if(cursor_new != CursorID.Invalid) {
						int cursor		= m_UiMan.getCursor();
						int cursorOffset	= m_UiMan.getCursorOffset();
						// cursor - offset gives the visible row. Example: absolute cursor 5 with
						// offset 3 gives row 2 = List3. Tapping the row that is already selected
						// counts as decide.
						CursorID cursor_old	= (CursorID)(cursor - cursorOffset);
						
						// 前回の選択位置と同じなら、決定と同じ動作をする
						if(cursor_new != cursor_old) {
							b_cursorChange = m_UiMan.startAction_SetCursorRelative((int)cursor_new, false, false); 
						} else {
							b_decide = true;	
						}
					}
				}
			} else {
				// 決定
				if(TelvefenVirtualPad.isTrigger(BtnID.Enter)) {
					b_decide = true;
				}
				// 拡張決定
				// ・キャンセル
				else if(TelvefenVirtualPad.isTrigger(BtnID.Back)) {
					b_return = true;
				}
				// ・上
				else if(TelvefenVirtualPad.isOnRepeat(BtnID.Up)) {
					b_cursorChange = m_UiMan.startAction_MoveCursor(AppDef.DIR_TYPE_UP, false);
				}
				// ・下
				else if(TelvefenVirtualPad.isOnRepeat(BtnID.Down)) {
					b_cursorChange = m_UiMan.startAction_MoveCursor(AppDef.DIR_TYPE_DOWN, false);
				}
			}
			
			if(b_cursorChange) {
				TelvefenSoundMan.playSe(SeID.cursor_1, 1.0f);
			}
			
			// カーソルを合わせているコンテンツが変わったら、
			StageID id_old = m_StageID;
			// m_StageID is refreshed every frame. The cursor frame moves, animated and with a
			// sound, only when the selected stage has changed.
			m_StageID = getSelectStageID();
			if(m_StageID != id_old) {
				int cursor		= m_UiMan.getCursor();
				int cursorOffset	= m_UiMan.getCursorOffset();
				CursorID cursor_old	= (CursorID)(cursor - cursorOffset);
				changeCursor(CursorType.SelectStage, cursor_old, false, false);
			}
			
			if(b_decide) {
				// プレイ可能なステージかどうかを判定
				if(PlayData.isPlayableStage(m_StageID)) {
					TelvefenSoundMan.playSe(SeID.decide, 1.0f);
					changeState(State.SelectDifficulty);
				} else {
					TelvefenSoundMan.playSe(SeID.error_01, 1.0f);
				}
			}
			
			if(b_return) {
				changeState(State.Return);
			}
		}
	}
	
	private void updateState_SelectDifficulty() {
		// Phases: 0 opens, 1 waits for the panels and filter, 2 waits for the label fade, 100
		// takes input, 200 starts closing, 201 waits for the close, and 999 returns to stage
		// selection.
		switch(m_Phase) {
		case 0:
			{
				// スクリーンフィルタでRSX演算を削減しておく
				ScreenFilter.getInstance().startFade_Time(ScreenFilter.Type.Low, 0, SELECT_DIFF_FADE_TIME, 0.5f);

				// パネルを開く
				for(int i = 0; i < m_PanelEx.Length; i++) {
					m_PanelEx[i].open();
				}
				
				m_CursorFrame[(int)CursorType.SelectDifficulty].setVisible(true);	// カーソルを表示する
				m_CursorFrame[(int)CursorType.SelectDifficulty].pause(false, 0.0f);
				m_CursorFrame[(int)CursorType.SelectDifficulty].open(CURSOR_FRAME_FADE_TIME);
				
				m_Phase++;
			}
			break;
		
		case 1:
			{
				// パネルの開き待ち
				bool b = true;
				for(int i = 0; i < m_PanelEx.Length; i++) {
					// All panels must report isWait before the overlay counts as open.
					if(!m_PanelEx[i].isWait()) {
						b = false;
						break;
					}
				}
				
				// それとスクリーンフィルターのフェードが働いていることも待つ必要がある
				if(b && ScreenFilter.getInstance().isEndAll()) {
					// 文字の表示
					m_Fade.startFade_Time1(0.05f, 1.0f);
					m_Phase++;
				}
			}
			break;
		
		case 2:
			// フェードイン終了まで待つ
			if(!m_Fade.isEnd()) break;

			// 値調整用に使用している変数なので、ここで値を入れるのは正しい。
			m_Phase = 100;
			break;

		case 100:
			// 難易度選択の処理
			{
				// 戻る
				if(TelvefenVirtualPad.isTrigger(BtnID.Back)) {
					TelvefenSoundMan.playSe(SeID.cancel, 1.0f);
					m_Phase = 200;
					break;
				}
				
				// カーソル移動や選択があったかどうか
				bool b_decide			= false;	// コンテンツ確定
				bool b_return			= false;	// 前のシーンに戻る
				
				// カーソルの操作や決定ボタンを押した時の動作
				CursorID cursor = m_Cursor[(int)CursorType.SelectDifficulty];
				CursorID cursor_new = cursor;
				
				// タッチ
				if(TelvefenTouch.isOn() || TelvefenTouch.isRelease()) {
					if(m_UiMan.getState() == TelvefenUiMan.State.Idle) {
						// One tap on a panel both selects and decides that difficulty.
						if(TelvefenVirtualPad.isRelease(BtnID.Common_04))		{
							cursor_new = CursorID.Normal;
							b_decide = true;
						} else if(TelvefenVirtualPad.isRelease(BtnID.Common_05) && m_bSelectableHardMode)	{
							cursor_new = CursorID.Hard;
							b_decide = true;
						}
					}
				} else {
					// 決定
					if(TelvefenVirtualPad.isTrigger(BtnID.Enter)) {
						b_decide = true;
					}
					
					// キャンセル
					else if(TelvefenVirtualPad.isTrigger(BtnID.Back)) {
						b_return = true;
					}
					
					// ハードモードモードが解放されたかどうか
					else if(m_bSelectableHardMode) {
						if(TelvefenVirtualPad.isOnRepeat(BtnID.L) || TelvefenVirtualPad.isOnRepeat(BtnID.Left)) {
							cursor_new = CursorID.Normal;
						} else if(TelvefenVirtualPad.isOnRepeat(BtnID.R) || TelvefenVirtualPad.isOnRepeat(BtnID.Right)) {
							cursor_new = CursorID.Hard;
						}
					}
				}
				if(cursor_new != cursor) {
					changeCursor(CursorType.SelectDifficulty, cursor_new, false, false);
				}

				// Recomputed every frame from the cursor, so a tap that changed the cursor this
				// frame decides with the new difficulty.
				m_DiffType = getSelectDifficultyType();
				if(b_decide) {
					// プレイ可能な難易度かどうかを判定
					if(PlayData.isPlayableDifficultyType(m_StageID, m_DiffType)) {
						TelvefenSoundMan.playSe(SeID.decide, 1.0f);
						changeState(State.GoMainGame);
					} else {
						TelvefenSoundMan.playSe(SeID.error_01, 1.0f);
					}
				}
				
				if(b_return) {
					// This path leaves for the main menu, whereas the Back check at the top of
					// this phase only closes the overlay through phase 200.
					changeState(State.Return);
					break;
				}
			}
			break;
		
		case 200:
			// パネルを閉じる
			m_Fade.startFade_Time1(0.05f, 0f);
			for(int i = 0; i < m_PanelEx.Length; i++) {
				m_PanelEx[i].close();
			}
			m_CursorFrame[(int)CursorType.SelectDifficulty].close(CURSOR_FRAME_FADE_TIME);	// カーソルを閉じる
			
			// スクリーンフィルター
			ScreenFilter.getInstance().startFade_Time(ScreenFilter.Type.Low, 0.0f, SELECT_DIFF_FADE_TIME, 0.0f);
			
			m_Phase++;
			break;
		
		case 201:
			{
				bool b = true;
				
				// パネルの閉じ待ち
				for(int i = 0; i < m_PanelEx.Length; i++) {
					if(!m_PanelEx[i].isEnd()) {
						b = false;
						break;
					}
				}
				
				// 文字の非表示
				// 文字フェードの終了待ち
				if(b && m_Fade.isEnd() && ScreenFilter.getInstance().isEndAll()) {
					// Phase 999 runs the changeState to SelectStage on the next frame.
					m_Phase = 999;
				}
			}
			break;
		
		// 完了
		case 999:
			changeState(State.SelectStage);
			break;
		}
	}
	
	private void updateState_GoMainGame() {
		switch(m_Phase) {
		case 0:
			// Covers the screen and fades out all sound over 0.2 s; phase 1 waits for the filter
			// before leaving.
			ScreenFilter.getInstance().startFadeIn_Time(ScreenFilter.Type.All, 0.2f);
			// BGMを止める
			TelvefenSoundMan.stopAll(0.2f);
			m_Phase++;
			break;
		
		case 1:
			if(ScreenFilter.getInstance().isEndAll()) {
				// 新規出現マークをすべて消しておく
				PlayData.resetNewFlagAll();
				
				// The stage and difficulty were already stored in PlayData by changeState.
				m_ParentTask.setNextSequence(SequenceID.MainGame, 0);
				end();
			}
			break;
		}
	}
	
	private void updateState_Return() {
		switch(m_Phase) {
		case 0:
			ScreenFilter.getInstance().startFadeIn_Time(ScreenFilter.Type.All, 0.2f);
			// BGMを止める
			TelvefenSoundMan.stopAll(0.2f);
			m_Phase++;
			break;
		
		case 1:
			if(ScreenFilter.getInstance().isEndAll()) {
				// The sequence switch happens one frame after the fade ends, in phase 2.
				m_Phase++;
			}
			break;
		
		case 2:
			m_ParentTask.setNextSequence(SequenceID.MainMenu, 0);
			end();
			break;
		}
	}
}
