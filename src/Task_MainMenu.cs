/*
 * Runs the main menu screen as a task owned by a SequenceMan parent. Loading is a phased step
 * machine in onLoad: it loads town BGM if none is playing, configures touch boxes, builds the
 * display objects, places the cursor from the previous sequence, then fades in and enters Select.
 * onUpdate dispatches on m_State. Select turns touch or pad input into a cursor move and a
 * decision, and sets m_Result. Close waits, fades and then hands the next SequenceID to the
 * parent. onUpdate and onRender index m_DispObj and m_CursorFrame, which exist only once load
 * phase 200 has run initSprite.
 */
using System;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;

/*	Task_MainMenu
 *		メインメニュー
 */
public class Task_MainMenu : TaskBase
{
	// --------------------.
	// 定数.
	// --------------------.
	private const float MENU_X = 40.0f;
	/// <summary>
	/// Top edge of the first menu row; changeCursor puts row n at MENU_Y + MENU_INTERVAL_Y * n, for
	/// example Shop (2) at 120 + 208 = 328, the same y that initSprite gives Panel_Btn_Shop.
	/// </summary>
	private const float MENU_Y = 120.0f;
	private const float MENU_W = 320.0f;
	private const float MENU_H = 96.0f;
	/// <summary>
	/// Row pitch shared by the cursor formula and the touch-box heights in setupVirtualPad, so
	/// rows, boxes and cursor stay aligned only while all three use this value.
	/// </summary>
	private const float MENU_INTERVAL_Y = 104.0f;

	// 閉じる際の待ち時間
	private const float CLOSE_WAIT_TIME = 0.1f;

	// ボタン.
	private class BtnAssign
	{
		public const int Return = 13;

		public const int StageSelect	= 16;
		public const int Setup			= 17;
		public const int Shop			= 18;
		public const int Gallery		= 19;
	}


	// カーソル
	enum CursorID
	{
		/// <summary>
		/// Valid values 0 to 3 double as the row index in changeCursor and as LOOP_I bounds, so
		/// their order must match the panels from top to bottom.
		/// </summary>
		Invalid	= -1,		// 無効値.
		StageSelect,		// ステージセレクト
		Setup,				// セットアップ
		Shop,				// ショップ
		Gallery,			// ギャラリー

		Num
	}


	// 状態.
	private enum State
	{
		Invalid	= -1,	// 無効値.

		Unlock,			// 解放演出中
		Select,			// 選択中
		Close,			// 閉じてるところ

		Num
	}


	// 結果.
	private enum Result
	{
		Invalid	= -1,	// 無効値.

		GoTitle,
		GoStageSelect,
		GoSetup,
		GoShop,
		GoGallery,

		Num
	}


	// 表示オブジェクト.
	private enum DispObjID
	{
		Invalid = -1,		// 無効値.

		/// <summary>
		/// onRender walks this enum in order, so Spr_Bg is drawn first each frame and the info
		/// texts last.
		/// </summary>
		Spr_Bg,						// 背景
		Panel_Btn_StageSelect,		// ボタンパネル
		Panel_Btn_Setup,			// ボタンパネル
		Panel_Btn_Shop,				// ボタンパネル
		Panel_Btn_Gallery,			// ボタンパネル

		Spr_Btn_Return,				// ボタン文字
		Spr_Btn_StageSelect,		// ボタン文字
		Spr_Btn_Setup,				// ボタン文字
		Spr_Btn_Shop,				// ボタン文字
		Spr_Btn_Gallery,			// ボタン文字

		Panel_Info,					// プレイアー情報
		Font_PlayTime_Text,			// プレイアー情報
		Font_PlayTime_Value,		// プレイアー情報
		Font_Money_Text,			// プレイアー情報
		Font_Money_Value,			// プレイアー情報
		Font_WeaponNum_Text,		// プレイアー情報
		Font_WeaponNum_Value1,		// プレイアー情報
		Font_WeaponNum_Value2,		// プレイアー情報
		Font_StoneNum_Text,			// プレイアー情報
		Font_StoneNum_Value1,		// プレイアー情報
		Font_StoneNum_Value2,		// プレイアー情報

		/// <summary>
		/// Num sizes m_DispObj; each ID above is an index into that array.
		/// </summary>
		Num
	}


	// --------------------.
	// クラス定義.
	// --------------------.
	SequenceMan		m_ParentTask;

	// --------------------.
	// メンバ変数.
	// --------------------.
	private State		m_State		= State.Invalid;		// 状態
	/// <summary>
	/// Sub-step inside the current state; changeState resets it to 0.
	/// </summary>
	private int			m_Phase;							// 状態遷移用フェイズ
	/// <summary>
	/// Countdown used by the Close state, loaded in phase 0 and decremented by frame time in phase
	/// 1.
	/// </summary>
	private float		m_Timer;							// 時間計測用タイマー
	/// <summary>
	/// Chosen in updateState_Select and read by updateState_Close to pick the next sequence.
	/// </summary>
	private Result		m_Result	= Result.Invalid;		// リザルト情報
	/// <summary>
	/// Starts as Invalid so the first changeCursor call during loading differs from it and is not
	/// skipped by the equality check.
	/// </summary>
	private CursorID	m_Cursor	= CursorID.Invalid;		// カーソル

	// 表示オブジェクト.
	private DispObject[]	m_DispObj;

	// カーソルフレーム.
	private CursorFrame		m_CursorFrame;

	// 総プレイ時間
	private uint			m_TotalPlayTime;


	// --------------------.
	// メンバ関数.
	// --------------------.
	// 初期化.
	public Task_MainMenu(SequenceMan parent)
	{
		// クラス定義
		m_ParentTask = parent;
	}


	// 初期化.
	public override void onInit()
	{
		// Base initialisation runs before loadStart, which puts the task into the loading path
		// that onLoad then steps through.
		base.onInit();

		// 使用リソース初期化.
		loadStart();
	}


	// 終了処理.
	public override void onExit()
	{
		// リソース開放
		exitSprite();

		// 音の停止と開放
		if (!TelvefenSoundMan.isPlayingBgmAll()) {
			// Sound is stopped and unloaded here only when no BGM is reported playing; otherwise
			// it is left running.
			TelvefenSoundMan.stopAll();
			TelvefenSoundMan.unloadBgmAll();
		}

		base.onExit();
	}


	// リソースの読み込み中処理.
	public override void onLoad()
	{
		// onLoad does nothing once loading has ended, so the phases below run only during loading.
		if (!isLoading()) {
			return;
		}

		base.onLoad();

		switch (m_LoadPhase) {
		case 0:
			// BGM読み込み
			if (!TelvefenSoundMan.isPlayingBgmAll()) {
				// A town track is loaded only when no BGM is playing, so music carried over from
				// the previous screen continues; the random value is added as an offset from
				// town_1.
				int index = TelvefenUtility.RAND_BS(0, 4);
				TelvefenSoundMan.loadBgm((BgmID)(BgmID.town_1 + index));
			}
			// Phases advance 0 → 100 → 200 → 300, and each phase is handled on its own call.
			m_LoadPhase = 100;
			break;
		case 100:
			// SE/BGM読み込み完了待ち
			if (TelvefenSoundMan.isReadyBgm()) {
				// Stays in phase 100 until the BGM reports ready, so phase 200 never runs before
				// it.
				m_LoadPhase = 200;
			}
			break;
		case 200:
			// 仮想パッドの設定
			setupVirtualPad();

			// スプライト初期化
			initSprite();

			// カーソルを移動
			CursorID newCursorID = CursorID.Invalid;
			// The cursor opens on the row of the screen just left; MainGame, StageSelect and any
			// other previous sequence open on StageSelect.
			switch (m_ParentTask.getSequenceID_Prev()) {
			case SequenceID.MainGame:
				newCursorID = CursorID.StageSelect;
				break;
			case SequenceID.StageSelect:
				newCursorID = CursorID.StageSelect;
				break;
			case SequenceID.Setup:
				newCursorID = CursorID.Setup;
				break;
			case SequenceID.Shop:
				newCursorID = CursorID.Shop;
				break;
			case SequenceID.Gallery:
				newCursorID = CursorID.Gallery;
				break;
			default:
				newCursorID = CursorID.StageSelect;
				break;
			}
			// bNow true snaps the frame into place and skips the cursor sound, which changeCursor
			// plays only when bNow is false.
			changeCursor(newCursorID, true);

			m_LoadPhase = 300;
			break;
		case 300:
			// 一定時間は待つ
			if (getLoadTime() >= CLOSE_WAIT_TIME) {
				// The Low filter is cleared and the All filter is set fully opaque before its
				// timed fade-out starts, so the screen begins covered.
				ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.Low, 0.0f);
				ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.All, 1.0f);
				ScreenFilter.getInstance().startFadeOut_Time(ScreenFilter.Type.All, CLOSE_WAIT_TIME, 0.2f);

				// Select is entered before loadEnd; changeState starts BGM slot 0 here if nothing
				// is playing.
				changeState(State.Select);

				loadEnd();
			}
			break;
		}
	}


	// 更新.
	public override void onUpdate()
	{
		// 基底クラスの更新
		base.onUpdate();

		// カーソル更新
		m_CursorFrame.onUpdate();

		// ギャラリー解放フラグ反映
		bool unlockGallery = PlayData.getUnlockFlag(UnlockID.GalleryMode);
		// The unlock flag is applied every frame, so Gallery's panel, label and touch box appear
		// as soon as the flag is set, with no rebuild.
		m_DispObj[(int)DispObjID.Panel_Btn_Gallery].setVisible(unlockGallery);
		m_DispObj[(int)DispObjID.Spr_Btn_Gallery].setVisible(unlockGallery);
		TelvefenVirtualPad.setValidFlag(BtnID.Common_04, unlockGallery);

		// Only Select and Close have per-frame work; in any other state onUpdate stops after the
		// cursor and Gallery updates.
		switch (m_State) {
		case State.Select:
			updateState_Select();
			break;
		case State.Close:
			updateState_Close();
			break;
		}
	}


	// 描画.
	public override void onRender()
	{
		base.onRender();

		// プレイアー情報の更新
		{
			// 総プレイ時間
			uint value = (uint)PlayData.getPlayTime_Total();
			// Text is re-formatted only when the total changes, or while the cached value is still
			// 0, which covers the first frame. For example, 3725 gives hh = 1, mm = 2, ss = 5 → "
			// 1:02:05". Hours are padded to width 2, and 100 hours or more widen the text.
			if (value != m_TotalPlayTime  ||  m_TotalPlayTime == 0) {
				uint hh = value / (60 * 60);
				uint mm = (value / 60) % 60;
				uint ss = value % 60;
				m_DispObj[(int)DispObjID.Font_PlayTime_Value].setText(string.Format("{0,2}:{1:D2}:{2:D2}", hh, mm, ss));
				m_TotalPlayTime = value;
			}
		}

		// 表示オブジェクト
		for (int i = 0; i < m_DispObj.Length; ++i) {
			// Drawn in DispObjID order; later entries come after earlier ones.
			m_DispObj[i].onRender();
		}

		// カーソルフレーム
		m_CursorFrame.onRender();
	}


	// --------------------.
	// 独自.
	// --------------------.
	// 仮想パッドの設定.
	private void setupVirtualPad()
	{
		TelvefenSystem.getResolution(ResolutionType.Application);

		TelvefenVirtualPad.clearButtonDataAll();
		// Back is a 132×112 box in the top-left corner. The row boxes start at x 36 and y 116 with
		// width 328 and pitch 104, so each one reaches 4 px past its panel (40,120 to 360,216) and
		// the boxes sit edge to edge.
		TelvefenVirtualPad.setButtonData_Box(BtnID.Back,			0,	0,		132,	112);
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_01,	36,	116,	328,	MENU_INTERVAL_Y);
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_02,	36,	220,	328,	MENU_INTERVAL_Y);
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_03,	36,	324,	328,	MENU_INTERVAL_Y);
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_04,	36,	428,	328,	MENU_INTERVAL_Y);

		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Back,		true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_01,	true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_02,	true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_03,	true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_04,	true);
		TelvefenVirtualPad.setDebugDrawFlagAll(false);
	}


	// スプライト初期化.
	private void initSprite()
	{
		// 表示オブジェクト生成
		m_DispObj = new DispObject[(int)DispObjID.Num];
		// Every slot gets an object before any is initialised, so the render and exit loops can
		// call into each entry.
		for (int i = 0; i < m_DispObj.Length; ++i) {
			m_DispObj[i] = new DispObject();
		}

		// パネル
		m_DispObj[(int)DispObjID.Panel_Btn_StageSelect	].onInit_Panel(SpriteListID.Main_Interface_1, Panel.Type.CommonPanelB,		0,	0,	MENU_W,	MENU_H);
		m_DispObj[(int)DispObjID.Panel_Btn_Setup		].onInit_Panel(SpriteListID.Main_Interface_1, Panel.Type.CommonPanelB,		0,	0,	MENU_W,	MENU_H);
		m_DispObj[(int)DispObjID.Panel_Btn_Shop			].onInit_Panel(SpriteListID.Main_Interface_1, Panel.Type.CommonPanelB,		0,	0,	MENU_W,	MENU_H);
		m_DispObj[(int)DispObjID.Panel_Btn_Gallery		].onInit_Panel(SpriteListID.Main_Interface_1, Panel.Type.CommonPanelB,		0,	0,	MENU_W,	MENU_H);

		m_DispObj[(int)DispObjID.Panel_Info	].onInit_Panel(SpriteListID.Main_Interface_1, Panel.Type.MessageWindow,				0,	0,	256,	112);

		// These y values are 120, 224, 328 and 432, which is MENU_Y plus n × 104; they must move
		// together with the cursor formula and the touch boxes.
		m_DispObj[(int)DispObjID.Panel_Btn_StageSelect	].setPos(MENU_X,	MENU_Y);
		m_DispObj[(int)DispObjID.Panel_Btn_Setup		].setPos(MENU_X,	224);
		m_DispObj[(int)DispObjID.Panel_Btn_Shop			].setPos(MENU_X,	328);
		m_DispObj[(int)DispObjID.Panel_Btn_Gallery		].setPos(MENU_X,	432);
		m_DispObj[(int)DispObjID.Panel_Info				].setPos(672,		400);

		m_DispObj[(int)DispObjID.Panel_Btn_StageSelect	].setAlpha(0.9f);
		m_DispObj[(int)DispObjID.Panel_Btn_Setup		].setAlpha(0.9f);
		m_DispObj[(int)DispObjID.Panel_Btn_Shop			].setAlpha(0.9f);
		m_DispObj[(int)DispObjID.Panel_Btn_Gallery		].setAlpha(0.9f);
		m_DispObj[(int)DispObjID.Panel_Info				].setAlpha(0.9f);

		// 背景
		m_DispObj[(int)DispObjID.Spr_Bg				].onInit_Sprite(SpriteListID.Main_Interface_1,	618,	0,		0);
		m_DispObj[(int)DispObjID.Spr_Btn_Return		].onInit_Sprite(SpriteListID.Main_Interface_1,	620,	0,		0);

		// Each label sits 8 px below the top of its panel.
		m_DispObj[(int)DispObjID.Spr_Btn_StageSelect].onInit_Sprite(SpriteListID.Main_Interface_1,	661,	MENU_X,	128);
		m_DispObj[(int)DispObjID.Spr_Btn_Setup		].onInit_Sprite(SpriteListID.Main_Interface_1,	662,	MENU_X,	232);
		m_DispObj[(int)DispObjID.Spr_Btn_Shop		].onInit_Sprite(SpriteListID.Main_Interface_1,	663,	MENU_X,	336);
		m_DispObj[(int)DispObjID.Spr_Btn_Gallery	].onInit_Sprite(SpriteListID.Main_Interface_1,	664,	MENU_X,	440);

		// プレイアー情報
		{
			// The text rows start 8 px inside Panel_Info at (672, 400) and are 24 px apart; labels
			// use x 680 and values use fixed right-hand x positions.
			float x = 680;
			float y = 404 + 4;
			m_DispObj[(int)DispObjID.Font_PlayTime_Text	].onInit_Font(SpriteListID.Main_Font24_1, FontType.S22, true,	x,	y);
			m_DispObj[(int)DispObjID.Font_PlayTime_Value].onInit_Font(SpriteListID.Main_Font24_1, FontType.S22, false,	832,y);
			y += 24;
			m_DispObj[(int)DispObjID.Font_Money_Text	].onInit_Font(SpriteListID.Main_Font24_1, FontType.S22, true,	x,	y);
			m_DispObj[(int)DispObjID.Font_Money_Value	].onInit_Font(SpriteListID.Main_Font24_1, FontType.S22, false,	821,y);
			y += 24;
			m_DispObj[(int)DispObjID.Font_WeaponNum_Text	].onInit_Font(SpriteListID.Main_Font24_1, FontType.S22, true,	x,		y);
			m_DispObj[(int)DispObjID.Font_WeaponNum_Value1	].onInit_Font(SpriteListID.Main_Font24_1, FontType.S22, false,	843,	y);
			m_DispObj[(int)DispObjID.Font_WeaponNum_Value2	].onInit_Font(SpriteListID.Main_Font24_1, FontType.S22, false,	876,	y);
			y += 24;
			m_DispObj[(int)DispObjID.Font_StoneNum_Text	 ].onInit_Font(SpriteListID.Main_Font24_1, FontType.S22, true,	x,		y);
			m_DispObj[(int)DispObjID.Font_StoneNum_Value1].onInit_Font(SpriteListID.Main_Font24_1, FontType.S22, false,	843,	y);
			m_DispObj[(int)DispObjID.Font_StoneNum_Value2].onInit_Font(SpriteListID.Main_Font24_1, FontType.S22, false,	876,	y);
			y += 24;

			m_DispObj[(int)DispObjID.Font_PlayTime_Text	].setText(string.Format(DBParam.getText(TextID.PlayTime)));
			m_DispObj[(int)DispObjID.Font_Money_Text	].setText(string.Format(DBParam.getText(TextID.Money)));
			// Money and the two item counts are set once here and are not refreshed by onRender,
			// unlike play time.
			m_DispObj[(int)DispObjID.Font_Money_Value	].setText(string.Format("{0,8}＄", PlayData.getMoney()));
			m_DispObj[(int)DispObjID.Font_WeaponNum_Text	].setText(string.Format(DBParam.getText(TextID.WeaponNum)));
			m_DispObj[(int)DispObjID.Font_WeaponNum_Value1	].setText(string.Format("{0,3}", PlayData.getItemKindNum(ItemType.GLOBE)));
			m_DispObj[(int)DispObjID.Font_WeaponNum_Value2	].setText(string.Format("/{0,3}", 100));
			m_DispObj[(int)DispObjID.Font_StoneNum_Text	 ].setText(string.Format(DBParam.getText(TextID.StoneNum)));
			m_DispObj[(int)DispObjID.Font_StoneNum_Value1].setText(string.Format("{0,3}", PlayData.getItemKindNum(ItemType.STONE)));
			m_DispObj[(int)DispObjID.Font_StoneNum_Value2].setText(string.Format("/{0,3}", 100));

			// Colour depends on how many remain below the fixed 100: fewer than 10 remaining
			// (count 91 or more) is red, fewer than 20 is yellow, otherwise white. For example,
			// count 85 leaves 15, which gives yellow.
			if ( (100 - PlayData.getItemKindNum(ItemType.GLOBE)) < 10 ) {
				m_DispObj[(int)DispObjID.Font_WeaponNum_Value1].setColor(TelvefenDef.COLOR_RED);
			}
			else if ( (100 - PlayData.getItemKindNum(ItemType.GLOBE)) < 20 ) {
				m_DispObj[(int)DispObjID.Font_WeaponNum_Value1].setColor(TelvefenDef.COLOR_YELLOW);
			}
			else {
				m_DispObj[(int)DispObjID.Font_WeaponNum_Value1].setColor(TelvefenDef.COLOR_WHITE);
			}
			if ( (100 - PlayData.getItemKindNum(ItemType.STONE)) < 10 ) {
				m_DispObj[(int)DispObjID.Font_StoneNum_Value1].setColor(TelvefenDef.COLOR_RED);
			}
			else if ( (100 - PlayData.getItemKindNum(ItemType.STONE)) < 20 ) {
				m_DispObj[(int)DispObjID.Font_StoneNum_Value1].setColor(TelvefenDef.COLOR_YELLOW);
			}
			else {
				m_DispObj[(int)DispObjID.Font_StoneNum_Value1].setColor(TelvefenDef.COLOR_WHITE);
			}
		}

		// カーソル
		m_CursorFrame = new CursorFrame();
		// The frame is first sized and snapped to the top row; changeCursor then moves it to the
		// chosen row.
		m_CursorFrame.onInit(CursorFrame.Type.Common, SpriteListID.Main_Interface_3);
		m_CursorFrame.startChange_Pos(MENU_X, MENU_Y, true);
		m_CursorFrame.startChange_Size(MENU_W, MENU_H, true);
	}


	// リソース開放.
	private void exitSprite()
	{
		// 描画オブジェクト
		if (m_DispObj != null) {
			// The null checks let this run even if initSprite never ran; entries are released and
			// the array is dropped.
			for (int i = 0; i < m_DispObj.Length; ++i) {
				m_DispObj[i].onExit();
				m_DispObj[i] = null;
			}
			m_DispObj = null;
		}

		// カーソルフレーム
		if (m_CursorFrame != null) {
			m_CursorFrame.onExit();
			m_CursorFrame = null;
		}
	}


	// カーソル変更.
	private void changeCursor(CursorID cursor, bool bNow)
	{
		// Re-selecting the current row neither moves the frame nor plays the cursor sound.
		if (cursor == m_Cursor) {
			return;
		}

		m_Cursor = cursor;

		float x = MENU_X;
		// Cursor row index times pitch; for example, Gallery (3) gives y = 120 + 312 = 432.
		float y = MENU_Y + (MENU_INTERVAL_Y * (int)cursor);

		m_CursorFrame.startChange_Pos(x, y, bNow);
		if (!bNow) {
			// カーソル移動音
			TelvefenSoundMan.playSe(SeID.cursor_1);
		}
	}


	// 状態を変更.
	private void changeState(State state)
	{
		// Every state begins at phase 0 with a zeroed timer.
		m_State   = state;
		m_Phase   = 0;
		m_Timer   = 0.0f;

		switch (state) {
		case State.Select:
			// Entering Select starts BGM only if nothing is playing, so music kept from earlier
			// carries on.
			if (!TelvefenSoundMan.isPlayingBgmAll()) {
				TelvefenSoundMan.playBgm(0, 1.0f, true);
			}
			break;
		}
	}


	// 更新処理.選択中.
	private void updateState_Select()
	{
		// 戻る
		if (TelvefenVirtualPad.isRelease(BtnID.Back)) {
			// Back is checked first and returns, so it overrides any other input in the same
			// frame.
			TelvefenSoundMan.playSe(SeID.cancel);
			m_Result = Result.GoTitle;
			changeState(State.Close);
			return;
		}

		// カーソル操作.
		CursorID newCursorID = CursorID.Invalid;
		bool isDecide = false;
		// On the touch path a hit both moves the cursor and confirms in the same frame. Rows 1 to
		// 3 react on trigger first, then on release; Gallery reacts only on release, and its box
		// is validity-gated in onUpdate.
		if (TelvefenTouch.isOn()  ||  TelvefenTouch.isRelease()) {
			if (TelvefenVirtualPad.isTrigger(BtnID.Common_01)) {
				newCursorID = CursorID.StageSelect;
				isDecide = true;
			}
			else if (TelvefenVirtualPad.isTrigger(BtnID.Common_02)) {
				newCursorID = CursorID.Setup;
				isDecide = true;
			}
			else if (TelvefenVirtualPad.isTrigger(BtnID.Common_03)) {
				newCursorID = CursorID.Shop;
				isDecide = true;
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_01)) {
				newCursorID = CursorID.StageSelect;
				isDecide = true;
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_02)) {
				newCursorID = CursorID.Setup;
				isDecide = true;
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_03)) {
				newCursorID = CursorID.Shop;
				isDecide = true;
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_04)) {
				newCursorID = CursorID.Gallery;
				isDecide = true;
			}
		}
		else if (TelvefenVirtualPad.isTrigger(BtnID.Enter)) {
			// Enter confirms the row the cursor is already on without moving it.
			isDecide = true;
		}
		else {
			int move = 0;
			if (TelvefenVirtualPad.isOnRepeat(BtnID.Up)) {			move = -1;	}
			else if (TelvefenVirtualPad.isOnRepeat(BtnID.Down)) {	move = 1;	}
			if (move != 0) {
				// The upper bound passed to LOOP_I is Gallery when it is unlocked and Shop
				// otherwise, so keyboard movement leaves the hidden Gallery row out of that range.
				if (PlayData.getUnlockFlag(UnlockID.GalleryMode)) {
					newCursorID = (CursorID)TelvefenUtility.LOOP_I((int)m_Cursor + move , (int)CursorID.StageSelect, (int)CursorID.Gallery);
				}
				else {
					newCursorID = (CursorID)TelvefenUtility.LOOP_I((int)m_Cursor + move , (int)CursorID.StageSelect, (int)CursorID.Shop);
				}
			}
		}

		if (newCursorID != CursorID.Invalid) {
			changeCursor(newCursorID, false);
		}
		if (isDecide) {
			TelvefenSoundMan.playSe(SeID.decide);
		}

		// This reads m_Cursor after changeCursor, so a touched row is the one that gets confirmed.
		switch (m_Cursor) {
		case CursorID.StageSelect:
			if (isDecide) {
				m_Result = Result.GoStageSelect;
				changeState(State.Close);
			}
			break;
		case CursorID.Setup:
			if (isDecide) {
				m_Result = Result.GoSetup;
				changeState(State.Close);
			}
			break;
		case CursorID.Shop:
			if (isDecide) {
				m_Result = Result.GoShop;
				changeState(State.Close);
			}
			break;
		case CursorID.Gallery:
			if (isDecide) {
				m_Result = Result.GoGallery;
				changeState(State.Close);
			}
			break;
		}
	}


	// 更新処理.終了.
	private void updateState_Close()
	{
		// Phase 0 loads the timer, phase 1 counts it down by frame time, and phase 2 waits for
		// fades before leaving.
		switch (m_Phase)
		{
		case 0:
			m_Timer = CLOSE_WAIT_TIME;
			m_Phase ++;
			break;

		case 1:
			m_Timer -= TelvefenSystem.getFrameTimeF();
			if(m_Timer <= 0.0f) {
				ScreenFilter.getInstance().startFadeIn_Time(ScreenFilter.Type.All, 0.2f);

				// Setup is not in this list, so BGM keeps playing into Setup while the other
				// destinations fade it out over 0.2.
				if (m_Result==Result.GoTitle  ||  m_Result==Result.GoStageSelect  ||  m_Result==Result.GoShop  ||  m_Result==Result.GoGallery) {
					// Bgmフェードアウト
					TelvefenSoundMan.stopAll(0.2f);
				}
				m_Phase ++;
			}
			break;

		case 2:
			// フェードアウト完了チェック＆ステート設定
			if (ScreenFilter.getInstance().isEndAll()  &&  !TelvefenSoundMan.isFadeoutBgmAll()) {
				switch (m_Result) {
				case Result.GoTitle:			m_ParentTask.setNextSequence(SequenceID.Title);				break;
				case Result.GoStageSelect:		m_ParentTask.setNextSequence(SequenceID.StageSelect);		break;
				case Result.GoSetup:			m_ParentTask.setNextSequence(SequenceID.Setup);				break;
				case Result.GoShop:				m_ParentTask.setNextSequence(SequenceID.Shop);				break;
				case Result.GoGallery:			m_ParentTask.setNextSequence(SequenceID.Gallery);			break;
				}
				end();
			}
			break;
		}
	}


	// 更新処理.イベント中.
	private void updateState_Event()
	{
		// The Event flow returns to Select once the script engine reports that it has finished.
		ScriptEngine engine = ScriptEngine.getInstance();
		switch (m_Phase) {
		case 0:
			if (engine.isEnd()) {
				changeState(State.Select);
			}
			break;
		}
	}
}
