/*
 * Runs the title screen as a task. It loads a language-specific logo and shows a blinking prompt
 * until the player taps or presses a start button. It then fades in a menu of three save-file
 * buttons plus credit and config buttons. onLoad steps through numbered load phases and finally
 * picks the opening state. onUpdate applies shared fade values to every drawn object and then
 * advances the current state's phase machine, and onRender draws the low layer, file buttons, high
 * layer and cursor frames in that order. Picking a file loads or creates save data and hands the
 * parent the next screen, while holding a file button or pressing Triangle opens a confirm dialog
 * that overwrites that slot with fresh play data.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
/// <summary>
/// The parent tells which screen came before and receives the next one, and while it shows a system
/// alert no state of this task advances.
/// </summary>
public class Task_Title : TaskBase
{

	/// <summary>
	/// Geometry shared by setupVirtualPad, initSprite and changeCursor1, so touch boxes, panels and
	/// the cursor frame line up; the file rows sit at Y 24, 156 and 288 (24 + 132 × row).
	/// </summary>
	public const float MENU_A_X = 224.0f;
	public const float MENU_A_Y = 24.0f;
	public const float MENU_A_W = 512.0f;
	public const float MENU_A_H = 128.0f;
	public const float MENU_A_INTERVAL_Y = 132.0f;
	/// <summary>
	/// The lower row holds credit and config; config sits one interval to the right, at X 224 + 260
	/// = 484.
	/// </summary>
	public const float MENU_B_X = 224.0f;
	public const float MENU_B_Y = 424.0f;
	public const float MENU_B_W = 252.0f;
	public const float MENU_B_H = 96.0f;
	public const float MENU_B_INTERVAL_X = 260.0f;

	/// <summary>
	/// Boxes of the delete dialog's Yes and No buttons; No sits at X 312 + 176 = 488.
	/// </summary>
	public const float YES_NO_X = 312.0f;
	public const float YES_NO_Y = 256.0f;
	public const float YES_NO_W = 160.0f;
	public const float YES_NO_H = 120.0f;
	public const float YES_NO_INTERVAL_X = 176.0f;

	/// <summary>
	/// Seconds; the fade time drives the full-screen filter, and the move time drives the menu
	/// fade-in and the low filter's half-dim.
	/// </summary>
	public const float TITLE_FADE_TIME = 0.25f;
	public const float TITLE_WAIT_TIME = 0.25f;
	public const float TITLE_MOVE_TIME = 0.25f;
	public const float MENU_WAIT_TIME = 0.5f;
	/// <summary>
	/// Seconds between a menu decision and the start of the closing full-screen fade.
	/// </summary>
	private const float CLOSE_WAIT_TIME = 0.1f;
	/// <summary>
	/// Seconds a file button must be held before the delete dialog opens.
	/// </summary>
	private const float FILE_DELETE_INPUT_TIME = 1.0f;
	/// <summary>
	/// Seconds for the delete dialog's background and button fades, in and out.
	/// </summary>
	public const float FILE_DELETE_FADE_TIME = 0.1f;

	private enum State : int
	{
		Invalid = -1,

		Title = 0,		//タイトルロゴアニメ〜入力待ち
		Menu,			//メインメニュー
		DeleteFile,		//ファイル削除
		GoMainMenu,		//メインメニューへ
		
		Num
	}

	/// <summary>
	/// File1 to File3 must stay 0 to 2, because the code casts between cursor values, save indices
	/// and m_UiFile indices. Credit and Config follow so the lower row's X offset comes from the
	/// difference to Credit, and Yes and No work the same way.
	/// </summary>
	private enum CursorID : int
	{
		Invalid = -1,

		File1 = 0,
		File2,
		File3,

		Credit,
		Config,

		Yes,
		No,

		Num,
	}

	/// <summary>
	/// Indices into m_DispObj. onRender draws LayerLow_Begin to LayerLow_End (0 to 6) before the
	/// file buttons and LayerHigh_Begin to LayerHigh_End (7 to 11) after them, so the dialog covers
	/// the menu. A new entry is drawn only if it falls inside one of these ranges.
	/// </summary>
	private enum DispObjID : int
	{
		Invalid = -1,

		//---Low---
		LayerLow_Begin = 0,

		Spr_Logo_Title = 0,	//タイトルロゴ
		Font_PushStart,
		Font_Version,
		Panel_Btn_Credit,
		Panel_Btn_Config,
		Spr_Btn_Credit,
		Spr_Btn_Config,

		LayerLow_End = Spr_Btn_Config,

		//---High---
		LayerHigh_Begin,

		Spr_FileDeleteBg = LayerHigh_Begin,
		Panel_Btn_Yes,
		Panel_Btn_No,
		Spr_Btn_Yes,
		Spr_Btn_No,

		LayerHigh_End = Spr_Btn_No,

		Num,

		//---Tail---
		Tail = Num
	}

	//---------------------------------------------------
	//ボタン判定用の定義
	private class BtnAssign
	{
		public const int File1 = 16;
		public const int File2 = 17;
		public const int File3 = 18;
		public const int Credit = 19;
		public const int Config = 20;
		public const int Yes = 21;
		public const int No = 22;
	}

	//---------------------------------------------------

	//ステート
	private State m_State = State.Invalid;

	//メインタスク
	private SequenceMan m_ParentTask = null;

	/// <summary>
	/// Step within the current state's phase machine; step groups jump in hundreds, and changeState
	/// sets it back to 0.
	/// </summary>
	private int m_Phase = 0;
	/// <summary>
	/// Counts up from 0 on the title screen and down from CLOSE_WAIT_TIME when the menu closes;
	/// changeState zeroes it.
	/// </summary>
	private float m_Timer = 0.0f;

	//メニューカーソル
	private CursorID m_Cursor1 = CursorID.Invalid;
	/// <summary>
	/// Cursor of the delete dialog, Yes or No once the dialog has opened.
	/// </summary>
	private CursorID m_Cursor2 = CursorID.Invalid;

	//ファイル選択ボタンのファイルインデックス
	private int m_FileIndex = -1;

	//アルファ補間
	private TelvefenInterpolate m_Itpl1 = new TelvefenInterpolate();	//全体フェードイン
	/// <summary>
	/// Degrees, advanced by 2 each title frame and wrapped below 360.
	/// </summary>
	private float m_AlphaAngle = 0.0f;	//「PushStart」点滅

	//ファイル削除演出用
	private TelvefenInterpolate m_Itpl2 = new TelvefenInterpolate();	//メニュー以外をフェードアウト
	/// <summary>
	/// m_Itpl2 fades the dialog background and hides the menu cursor frame; m_Itpl3 is multiplied
	/// in for the Yes/No buttons and their cursor, so the buttons can vanish before the background
	/// does.
	/// </summary>
	private TelvefenInterpolate m_Itpl3 = new TelvefenInterpolate();	//削除ボタンパネルをフェードアウト

	//描画オブジェクト
	private DispObject[] m_DispObj = null;

	//セーブファイルボタンUI
	private UiObject_FileSelect[] m_UiFile = null;

	//カーソルフレーム
	private CursorFrame m_CursorFrame1;
	/// <summary>
	/// m_CursorFrame1 marks the menu choice, m_CursorFrame2 the Yes/No choice.
	/// </summary>
	private CursorFrame m_CursorFrame2;

	//画面遷移ID
	private SequenceID m_NextSequence = SequenceID.Invalid;

	//セーブファイル削除キャンセルフラグ
	private bool m_bAbortedDeleteFile = false;

	//---------------------------------------------------

	//コンストラクタ
	public Task_Title(SequenceMan parent)
	{
		m_ParentTask = parent;
	}

	//初期化
	public override void onInit()
	{
		base.onInit();

		//ロード開始
		loadStart();
	}

	//終了処理
	public override void onExit()
	{
		//描画オブジェクトを解放
		exitSprite();

		//スプライトリストを解放
		TelvefenSpriteMan.deleteSpriteListFromResCtg(AppDef.RES_CTG_MAIN);

		//テクスチャを解放
		TelvefenTextureMan.deleteTextureFromResCtg(AppDef.RES_CTG_MAIN);

		// Drawn objects are released first, then the sprite lists and textures of RES_CTG_MAIN
		// they draw from, and base cleanup runs last.
		base.onExit();
	}

	//ロード
	public override void onLoad()
	{
		// Once loading has finished this returns at once, so the phase steps below run only while
		// loading.
		if (!isLoading())
		{
			return;
		}

		base.onLoad();

		//----------------------------------------
		switch (m_LoadPhase)
		{
			//--------
			case 0:
				//テクスチャを作成する
				{
					// The logo texture name carries the language ID, so each language loads its
					// own logo file.
					string name = "/Application/res/drawable/logo_title_" + ConfigData.getLanguageID().ToString() + ".png";
					TelvefenTextureMan.createTextureFromFileName(AppDef.RES_CTG_MAIN, name, TextureFilterMode.Linear);
				}
				// Phase 100 waits for this texture before anything uses it.
				m_LoadPhase = 100;
				break;

			//--------
			case 100:
				//ロードチェック
				if (!TelvefenTextureMan.isReadyAll()) break;

				//スプライトリストを作る
				{
					// The same name is rebuilt to look up the handle of the texture created in
					// phase 0.
					string name = "/Application/res/drawable/logo_title_" + ConfigData.getLanguageID().ToString() + ".png";
					TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_MAIN, SpriteListID.Main_Title, TelvefenSpriteList.Type.Normal, TelvefenTextureMan.getTexHandleFromFileName(name), 8);
				}
				m_LoadPhase = 200;
				break;

			//--------
			case 200:
				//シーケンスIDを取得
				SequenceID parentNext = m_ParentTask.getSequenceID_Prev();

				//仮想パッドを設定
				setupVirtualPad();

				//描画オブジェクトを初期化
				initSprite();

				//画面オールフェードに即フェードアウト
				ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.Low, 0.0f);
				// The full-screen filter starts fully covering and fades away over TITLE_FADE_TIME
				// while the low filter starts clear; the title state's phase 100 waits for this
				// fade.
				ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.All, 1.0f);
				ScreenFilter.getInstance().startFadeOut_Time(ScreenFilter.Type.All, TITLE_FADE_TIME);

				//クリアカラーを白にする
				Sweeper.AppMain.setClearColor_OffScreen(255.0f, 255.0f, 255.0f);

				//タイトル全体フェード値を初期化
				m_Itpl1.setValue(0.0f);

				//初期カーソルを設定
				CursorID cursor = CursorID.Invalid;
				// Returning from credit or config puts the cursor on that button. Otherwise it
				// goes to the last used save slot, or to File1 when the index is -1; the cast
				// relies on File1 to File3 being 0 to 2.
				switch (parentNext)
				{
					//--------
					case SequenceID.Credit:
						cursor = CursorID.Credit;
						break;

					//--------
					case SequenceID.Config:
						cursor = CursorID.Config;
						break;

					//--------
					default:
						{
							int index = GameData.getSaveDataIndex();
							if (index == -1)
							{
								cursor = CursorID.File1;
							}
							else
							{
								cursor = (CursorID)GameData.getSaveDataIndex();
							}
							break;
						}
				}
				// bNow places the frame without animation or sound.
				changeCursor1(cursor, true);

				//--------
				if (parentNext == SequenceID.Credit || parentNext == SequenceID.Config)
				{
					//メッセージ復帰(フェード省略)
					m_Itpl1.setValue(1.0f);
					// Skipping the title sets the menu's end values directly, matching where the
					// title's phase 400 fade ends: menu alpha 1 and low filter 0.5.
					ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.Low, 0.5f);
					changeState(State.Menu);
				}
				else
				{
					//タイトルステートへ
					changeState(State.Title);
				}

				// Phase 300 finishes loading on the following call.
				m_LoadPhase = 300;
				break;

			//--------
			case 300:
				loadEnd();
				break;

		}//switch

	}

	//アップデート
	public override void onUpdate()
	{
		base.onUpdate();

		//----------------------------------------
		//各種アルファ補間取得
		float itpl1 = m_Itpl1.getValue();
		// These are read before the interpolators advance further down, so objects get the values
		// from before this frame's step.
		float itpl2 = m_Itpl2.getValue();
		float itpl3 = m_Itpl3.getValue();

		//----------------------------------------
		//ボタン更新
		for (int j = 0; j < m_UiFile.Length; j++)
		{
			// File buttons follow only the menu fade.
			m_UiFile[j].setAlpha(itpl1);
			m_UiFile[j].onUpdate();
		}

		//カーソルフレーム更新
		m_CursorFrame1.setAlpha(itpl1 * (1.0f - itpl2));
		// The menu cursor fades in with the menu and fades out as the dialog background (itpl2)
		// rises. The dialog cursor needs both dialog values, so it vanishes as soon as itpl3
		// drops.
		m_CursorFrame1.onUpdate();
		m_CursorFrame2.setAlpha(itpl2 * itpl3);
		m_CursorFrame2.onUpdate();

		//補間更新
		m_Itpl1.onUpdate();
		m_Itpl2.onUpdate();
		m_Itpl3.onUpdate();

		//オブジェクトアルファ確定
		for (int i = 0; i < (int)DispObjID.Num; i++)
		{
			switch ((DispObjID)i)
			{
				//-----
				case DispObjID.Spr_Logo_Title:
					// Logo and version text get no alpha here and keep whatever they had at setup.
					break;

				//-----
				case DispObjID.Font_Version:
					break;

				//-----
				default:
					if (i == (int)DispObjID.Font_PushStart)
					{
						// For the blink, |cos| of the angle maps to a factor between 0.5 and 1;
						// for example, 60° gives 0.5 and so a factor of 0.75. |cos| repeats every
						// 180° and the angle moves 2° a frame, so one blink takes 90 frames. The
						// (1 − itpl1) term fades the prompt out as the menu fades in.
						float t = FMath.Abs(FMath.Cos(TelvefenUtility.DegToRad(m_AlphaAngle)));
						float factor = 0.5f + (t * 0.5f);
						m_DispObj[i].setAlpha((1.0f - itpl1) * factor);
					}
					else if (i == (int)DispObjID.Spr_FileDeleteBg)
					{
						// The dialog background follows itpl2 alone, so it stays up while the
						// buttons fade on itpl3.
						m_DispObj[i].setAlpha(itpl2);
					}
					else if (i >= (int)DispObjID.Spr_FileDeleteBg && i <= (int)DispObjID.Spr_Btn_No)
					{
						// The background index is caught by the branch above, so this range acts
						// on the Yes/No panels and sprites.
						m_DispObj[i].setAlpha(itpl2 * itpl3);
					}
					else
					{
						// Everything else, meaning the credit and config panels and sprites,
						// follows the menu fade.
						m_DispObj[i].setAlpha(itpl1);
					}
					break;
			}
		}

		//----------------------------------------
		//システムアラートメッセージ中はスキップ
		if (!m_ParentTask.isSystemAlert())
		{
			//アップデートステート
			switch (m_State)
			{
				//----------------------------------------
				default:
					// States without a phase machine do nothing. The whole switch is skipped while
					// the parent shows a system alert, which also holds the menu's closing steps
					// until a load error alert is gone.
					break;

				//----------------------------------------
				case State.Title:
					updateState_Title();
					break;

				//----------------------------------------
				case State.Menu:
					updateState_Menu();
					break;

				//----------------------------------------
				case State.DeleteFile:
					updateState_DeleteFile();
					break;
					
			}//switch

		}//if
	}

	//描画
	public override void onRender()
	{
		base.onRender();

		//Low
		for (int i = (int)DispObjID.LayerLow_Begin; i <= (int)DispObjID.LayerLow_End; i++)
		{
			// The file buttons drawn between the two layers appear above the low layer and below
			// the dialog.
			m_DispObj[i].onRender();
		}

		//メニューボタン
		for (int i = 0; i < m_UiFile.Length; i++)
		{
			m_UiFile[i].onRender();
		}

		//High
		for (int i = (int)DispObjID.LayerHigh_Begin; i <= (int)DispObjID.LayerHigh_End; i++)
		{
			m_DispObj[i].onRender();
		}

		//カーソルフレーム
		m_CursorFrame1.onRender();
		// Cursor frames go last so they sit on top of the dialog.
		m_CursorFrame2.onRender();

	}

	//--------------------------
	//仮想パッド初期化

	private void setupVirtualPad()
	{
		//全ボタンデータをクリア
		TelvefenVirtualPad.clearButtonDataAll();

		// Common_01 to 03 are the file rows, 04 and 05 are credit and config, and 06 and 07 are
		// the dialog's Yes and No. The boxes use the same numbers as the cursor frames and panels,
		// so touch areas match what is drawn, and changeState decides which of them respond.
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_01, MENU_A_X,										MENU_A_Y,												MENU_A_W,	MENU_A_H);
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_02, MENU_A_X,										MENU_A_Y + MENU_A_INTERVAL_Y * 1,						MENU_A_W,	MENU_A_H);
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_03, MENU_A_X,										MENU_A_Y + MENU_A_INTERVAL_Y * 2,						MENU_A_W,	MENU_A_H);
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_04, MENU_A_X,										MENU_B_Y,												MENU_B_W,	MENU_B_H);
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_05, MENU_A_X + MENU_B_INTERVAL_X,					MENU_B_Y,												MENU_B_W,	MENU_B_H);
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_06, YES_NO_X,										YES_NO_Y,												YES_NO_W,	YES_NO_H);
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_07, YES_NO_X + YES_NO_INTERVAL_X,					YES_NO_Y,												YES_NO_W,	YES_NO_H);


		//範囲デバッグ表示
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_01, true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_02, true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_03, true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_04, true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_05, true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_06, true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_07, true);
		TelvefenVirtualPad.setDebugDrawFlagAll(false);
	}

	//--------------------------
	//描画オブジェクト初期化

	private void initSprite()
	{
		//----------------------------------------
		//描画オブジェクトを作る
		m_DispObj = new DispObject[(int)DispObjID.Num];
		// Every slot is filled before any setup, so the loops in onUpdate, onRender and exitSprite
		// can touch each index.
		for (int i = 0; i < (int)DispObjID.Num; i++)
		{
			m_DispObj[i] = new DispObject();
		}

		//----------------------------------------
		//クレジットボタン
		m_DispObj[(int)DispObjID.Panel_Btn_Credit].onInit_Panel(SpriteListID.System_Interface_High_1, Panel.Type.CommonPanelB, MENU_A_X, MENU_B_Y, MENU_B_W, MENU_B_H);

		//コンフィグボタン
		m_DispObj[(int)DispObjID.Panel_Btn_Config].onInit_Panel(SpriteListID.System_Interface_High_1, Panel.Type.CommonPanelB, MENU_A_X + MENU_B_INTERVAL_X, MENU_B_Y, MENU_B_W, MENU_B_H);
		
		//ファイル削除「はい」ボタン
		m_DispObj[(int)DispObjID.Panel_Btn_Yes].onInit_Panel(SpriteListID.System_Interface_High_2, Panel.Type.CommonPanelB, YES_NO_X, YES_NO_Y, YES_NO_W, YES_NO_H);

		//ファイル削除「いいえ」ボタン
		m_DispObj[(int)DispObjID.Panel_Btn_No].onInit_Panel(SpriteListID.System_Interface_High_2, Panel.Type.CommonPanelB, YES_NO_X + YES_NO_INTERVAL_X, YES_NO_Y, YES_NO_W, YES_NO_H);

		//----------------------------------------
		//画面全体フィルタ背景
		Vector4 colorWork = TelvefenWork.Vector4.work1;
		// Black tint for the dialog background; onUpdate then drives its alpha from itpl2.
		colorWork.R = 0.0f;
		colorWork.G = 0.0f;
		colorWork.B = 0.0f;
		colorWork.A = MENU_A_H;

		//タイトルロゴ
		m_DispObj[(int)DispObjID.Spr_Logo_Title].onInit_Sprite(SpriteListID.Main_Title, 656, 0.0f, 0.0f );

		//ファイル削除画面全体フィルタ
		m_DispObj[(int)DispObjID.Spr_FileDeleteBg].onInit_Sprite( SpriteListID.System_Interface_High_2, 1, 0.0f, 0.0f );
		m_DispObj[(int)DispObjID.Spr_FileDeleteBg].setSize( 962.0f, 546.0f );
		m_DispObj[(int)DispObjID.Spr_FileDeleteBg].setColor(colorWork);
		m_DispObj[(int)DispObjID.Spr_FileDeleteBg].setAlpha( 0.0f );

		//クレジットボタン
		m_DispObj[(int)DispObjID.Spr_Btn_Credit].onInit_Sprite(SpriteListID.System_Interface_High_2, 658, 350.0f, 472.0f);

		//コンフィグボタン
		m_DispObj[(int)DispObjID.Spr_Btn_Config].onInit_Sprite(SpriteListID.System_Interface_High_2, 657, 610.0f, 472.0f);

		//ファイル削除「はい」ボタン
		m_DispObj[(int)DispObjID.Spr_Btn_Yes].onInit_Sprite( SpriteListID.System_Interface_High_2, 659, 392.0f, 316.0f);
		
		//ファイル削除「いいえ」ボタン
		m_DispObj[(int)DispObjID.Spr_Btn_No].onInit_Sprite( SpriteListID.System_Interface_High_2, 660, 568.0f, 316.0f);

		//----------------------------------------
		//「PushStart」フォント
		float btnX = 348.0f;
		float btnY = 464.0f;
		m_DispObj[(int)DispObjID.Font_PushStart].onInit_Font(SpriteListID.System_Font24_Low, FontType.S22, true, btnX, btnY);
		m_DispObj[(int)DispObjID.Font_PushStart].setText(DBParam.getText(TextID.PushStart));

		//バージョン表記用フォント
		btnX = 848.0f;
		btnY = 498.0f;
		m_DispObj[(int)DispObjID.Font_Version].onInit_Font(SpriteListID.System_Font24_High_1, FontType.S22, false, btnX, btnY);
		m_DispObj[(int)DispObjID.Font_Version].setText("Ver 1.20");

		//----------------------------------------
		//ファイルボタン
		m_UiFile = new UiObject_FileSelect[3];
		for (int i = 0; i < m_UiFile.Length; i++)
		{
			// One button per save slot, given its slot index. setParam fills in its display and is
			// called again after that slot is deleted.
			m_UiFile[i] = new UiObject_FileSelect(null, i);
			m_UiFile[i].onInit();
			m_UiFile[i].setParam();
		}

		//----------------------------------------
		//カーソルフレーム
		m_CursorFrame1 = new CursorFrame();
		// Both frames share type and sprite list; changeCursor1 and changeCursor2 set their
		// positions later.
		m_CursorFrame1.onInit(CursorFrame.Type.Common, SpriteListID.System_Interface_High_2);

		m_CursorFrame2 = new CursorFrame();
		m_CursorFrame2.onInit(CursorFrame.Type.Common, SpriteListID.System_Interface_High_2);

	}

	//--------------------------
	//描画オブジェクト終了

	private void exitSprite()
	{
		// m_DispObj stays null until load phase 200 runs initSprite, so an exit before that skips
		// this release.
		if (m_DispObj != null)
		{
			for (int i = 0; i < (int)DispObjID.Num; i++)
			{
				m_DispObj[i].onExit();
				m_DispObj[i] = null;
			}
			m_DispObj = null;
		}
	}

	//--------------------------
	//ステート切り替え

	private void changeState(State state)
	{
		//仮想パッドの有効状態切り替え
		bool bEnableMenu	= (state == State.Menu);
		// Only the boxes of the incoming state respond. In Title every box is off, so a tap counts
		// only through TelvefenTouch.
		bool bEnableDelete	= (state == State.DeleteFile);

		TelvefenVirtualPad.setValidFlag(BtnID.Common_01, bEnableMenu);
		TelvefenVirtualPad.setValidFlag(BtnID.Common_02, bEnableMenu);
		TelvefenVirtualPad.setValidFlag(BtnID.Common_03, bEnableMenu);
		TelvefenVirtualPad.setValidFlag(BtnID.Common_04, bEnableMenu);
		TelvefenVirtualPad.setValidFlag(BtnID.Common_05, bEnableMenu);

		TelvefenVirtualPad.setValidFlag(BtnID.Common_06, bEnableDelete);
		TelvefenVirtualPad.setValidFlag(BtnID.Common_07, bEnableDelete);

		//ステート切り替え時の初期処理
		switch (state)
		{
			case State.Menu:
				break;

			case State.DeleteFile:
				// Each dialog opens with No selected, and bNow snaps the frame there silently.
				changeCursor2(CursorID.No, true);	//デフォルトカーソル
				break;
		}

		// Zeroing phase and timer lets each state machine start from its first step, which is how
		// callers inside a state's switch leave the old phase behind.
		m_State = state;
		m_Phase = 0;
		m_Timer = 0.0f;
	}

	//--------------------------
	//カーソル切り替え

	private void changeCursor1(CursorID cursor, bool bNow)
	{
		// Picking the current cursor again does nothing: the frame does not move, no sound plays
		// and the file index does not change.
		if (cursor == m_Cursor1)
		{
			return;
		}
		m_Cursor1 = cursor;

		//----------------------------------------
		//カーソルフレームを動かす
		float pX = 0.0f, pY = 0.0f, pW = 0.0f, pH = 0.0f;
		switch (cursor)
		{
			case CursorID.File1:
			case CursorID.File2:
			case CursorID.File3:
				pX = MENU_A_X;
				// File rows stack down by the interval; for example, File3 (2) gives 24 + 132 × 2
				// = 288.
				pY = MENU_A_Y + MENU_A_INTERVAL_Y * (int)cursor;
				pW = MENU_A_W;
				pH = MENU_A_H;
				break;

			case CursorID.Credit:
			case CursorID.Config:
				// Credit (3) gives X 224, and Config (4) gives 224 + 260 = 484.
				pX = MENU_A_X + MENU_B_INTERVAL_X * ((int)cursor - (int)CursorID.Credit);
				pY = MENU_B_Y;
				pW = MENU_B_W;
				pH = MENU_B_H;
				break;
		}

		m_CursorFrame1.startChange_Pos(pX, pY, bNow);
		m_CursorFrame1.startChange_Size(pW, pH, bNow);

		// Only animated moves play the cursor sound.
		if (!bNow)
		{
			TelvefenSoundMan.playSe(SeID.cursor_1, 1.0f);
		}

		//----------------------------------------
		//ファイルインデックス設定
		if ((int)cursor >= (int)CursorID.File1 && (int)cursor <= (int)CursorID.File3)
		{
			// m_FileIndex is the slot used for loading and deleting; it is -1 on the credit and
			// config buttons.
			m_FileIndex = (int)cursor;
		}
		else
		{
			m_FileIndex = -1;
		}
	}

	private void changeCursor2(CursorID cursor, bool bNow)
	{
		if (cursor == m_Cursor2)
		{
			return;
		}
		m_Cursor2 = cursor;

		//----------------------------------------
		//カーソルフレームを動かす
		float pX = 0.0f, pY = 0.0f, pW = 0.0f, pH = 0.0f;
		switch (cursor)
		{
			case CursorID.Yes:
			case CursorID.No:
				// Yes (5) gives X 312, and No (6) gives 312 + 176 = 488.
				pX = YES_NO_X + YES_NO_INTERVAL_X * ((int)cursor - (int)CursorID.Yes);
				pY = YES_NO_Y;
				pW = YES_NO_W;
				pH = YES_NO_H;
				break;
		}

		m_CursorFrame2.startChange_Pos(pX, pY, bNow);
		m_CursorFrame2.startChange_Size(pW, pH, bNow);

		if (!bNow)
		{
			TelvefenSoundMan.playSe(SeID.cursor_1, 1.0f);
		}
	}

	//アップデート更新：タイトル処理
	private void updateState_Title()
	{
		switch (m_Phase)
		{
			//--------
			case 0:
				// Resetting the angle starts the prompt at full brightness, since cos 0 gives a
				// factor of 1.
				m_Phase = 100;
				m_AlphaAngle = 0.0f;
				break;

			//画面フィルタフェードインまで待機
			//--------
			case 100:
				// Waits for the full-screen fade begun in onLoad.
				if (ScreenFilter.getInstance().isEndAll())
				{
					m_Phase = 200;
				}
				break;

			//スタートボタン押され待ち
			//--------
			case 200:
				//----------------------------------------
				//アルファ点滅更新
				m_AlphaAngle += 2.0f;
				// Keeps the angle within 0 to 360.
				if (m_AlphaAngle >= 360.0f)
				{
					m_AlphaAngle -= 360.0f;
				}

				//----------------------------------------
				//決定ボタンが押されたら次ステップへ
				if (TelvefenTouch.isTrigger() || TelvefenVirtualPad.isTrigger(BtnID.Enter) || TelvefenVirtualPad.isTrigger(BtnID.Back) || TelvefenVirtualPad.isTrigger(BtnID.Start))
				{
					// Any tap, or Enter, Back or Start, moves on.
					TelvefenSoundMan.playSe(SeID.title_start, 1.0f);
					m_Phase = 300;
				}
				break;

			//スタートボタン後ウェイト
			//--------
			case 300:
				// Phase 300 lasts one frame before the wait.
				m_Phase++;
				break;

			//--------
			case 301:
				// m_Timer is still 0 from changeState, so this waits TITLE_WAIT_TIME seconds of
				// frame time.
				m_Timer += TelvefenSystem.getFrameTimeF();
				if (m_Timer >= TITLE_WAIT_TIME)
				{
					m_Phase = 400;
				}
				break;

			//全体フェード
			//--------
			case 400:
				// Menu alpha rises from 0 to 1 and the low filter from 0 to 0.5 over the same
				// time, while the prompt fades by 1 − itpl1.
				m_Itpl1.start(TelvefenInterpolate.Type.Normal, 0.0f, TITLE_MOVE_TIME, 1.0f);
				ScreenFilter.getInstance().startFade_Time(ScreenFilter.Type.Low, 0.0f, TITLE_MOVE_TIME, 0.5f);
				m_Phase++;
				break;

			//--------
			case 401:
				if (m_Itpl1.isEnd() && ScreenFilter.getInstance().isEndAll())
				{
					m_Phase = 500;
				}
				break;

			//メインメニューへ
			//--------
			case 500:
				// changeState resets the phase, so Menu starts at its phase 0.
				changeState(State.Menu);
				break;
		}
	}

	//アップデート更新：メニュー
	private void updateState_Menu()
	{
		switch (m_Phase)
		{
			//--------
			case 0:
				// Entry goes straight to input capture, because the title fade or onLoad has
				// already brought the menu to full alpha.
				m_Phase = 200;
				break;

			//全体フェード
			//--------
			case 100:
				m_Itpl1.start(TelvefenInterpolate.Type.Normal, 0.0f, TITLE_MOVE_TIME, 1.0f);
				ScreenFilter.getInstance().startFade_Time(ScreenFilter.Type.Low, 0.0f, TITLE_MOVE_TIME, 0.5f);
				ScreenFilter.getInstance().startFadeOut_Time(ScreenFilter.Type.All, TITLE_FADE_TIME);
				m_Phase++;
				break;

			//--------
			case 101:
				if (m_Itpl1.isEnd() && ScreenFilter.getInstance().isEndAll())
				{
					m_Phase = 200;
				}
				break;

			//入力捕捉
			//--------
			case 200:
				//----------------------------------------
				CursorID cursor = CursorID.Invalid;
				// bEnterMain means choose the highlighted item; bEnterSub means ask to delete that
				// file.
				bool bEnterMain			= false;
				bool bEnterSub			= false;

				if (TelvefenTouch.isTrigger())
				{
					// A fresh touch clears the abort flag, so a refused delete blocks only the
					// rest of that one touch.
					m_bAbortedDeleteFile = false;
				}
				else
				if (TelvefenTouch.isOn() || TelvefenTouch.isRelease())
				{
					// After a delete was refused for a new-game file, neither the release nor
					// further holding in that touch counts, so lifting the finger does not then
					// open the file.
					if (!m_bAbortedDeleteFile)
					{
						//ファイルを選ぶ
						if (TelvefenVirtualPad.isRelease(BtnID.Common_01))
						{
							cursor = CursorID.File1;
							bEnterMain = true;
						}
						else
						if (TelvefenVirtualPad.isRelease(BtnID.Common_02))
						{
							cursor = CursorID.File2;
							bEnterMain = true;
						}
						else
						if (TelvefenVirtualPad.isRelease(BtnID.Common_03))
						{
							cursor = CursorID.File3;
							bEnterMain = true;
						}
						else
						if (TelvefenVirtualPad.isRelease(BtnID.Common_04))
						{
							cursor = CursorID.Credit;
							bEnterMain = true;
						}
						else
						if (TelvefenVirtualPad.isRelease(BtnID.Common_05))
						{
							cursor = CursorID.Config;
							bEnterMain = true;
						}
						else
						//長押し：ファイル削除
						if (TelvefenVirtualPad.isOnTimerRange(BtnID.Common_01, FILE_DELETE_INPUT_TIME))
						{
							// Reached only when no box was released this frame; the hold on a file
							// box is compared with FILE_DELETE_INPUT_TIME.
							cursor = CursorID.File1;
							bEnterSub = true;
						}
						else
						if (TelvefenVirtualPad.isOnTimerRange(BtnID.Common_02, FILE_DELETE_INPUT_TIME))
						{
							cursor = CursorID.File2;
							bEnterSub = true;
						}
						else
						if (TelvefenVirtualPad.isOnTimerRange(BtnID.Common_03, FILE_DELETE_INPUT_TIME))
						{
							cursor = CursorID.File3;
							bEnterSub = true;
						}
					}
				}
				else
				//決定ボタン
				if (TelvefenVirtualPad.isTrigger(BtnID.Enter))
				{
					// Keys act on the current cursor, so cursor stays Invalid and the frame does
					// not move.
					bEnterMain = true;
				}
				else
				//切り替えボタン：ファイル削除
				if (TelvefenVirtualPad.isTrigger(BtnID.Triangle))
				{
					// Triangle asks to delete the highlighted item; on credit or config the check
					// below drops the request.
					cursor = m_Cursor1;
					bEnterSub = true;
				}
				else
				{
					//カーソル移動
					if (TelvefenVirtualPad.isOnRepeat(BtnID.Up))
					{
						// Up from File1 goes to Config and from either lower button to File3; Down
						// from File3 goes to Config and from either lower button to File1.
						switch (m_Cursor1)
						{
							case CursorID.File1:
								cursor = CursorID.Config;	//ループ
								break;

							case CursorID.File2:
								cursor = CursorID.File1;
								break;

							case CursorID.File3:
								cursor = CursorID.File2;
								break;

							case CursorID.Credit:
								cursor = CursorID.File3;	//ループ
								break;

							case CursorID.Config:
								cursor = CursorID.File3;
								break;
						}
					}
					else
					if (TelvefenVirtualPad.isOnRepeat(BtnID.Down))
					{
						switch (m_Cursor1)
						{
							case CursorID.File1:
								cursor = CursorID.File2;
								break;

							case CursorID.File2:
								cursor = CursorID.File3;
								break;

							case CursorID.File3:
								cursor = CursorID.Config;	//ループ
								break;

							case CursorID.Credit:
								cursor = CursorID.File1;	//ループ
								break;

							case CursorID.Config:
								cursor = CursorID.File1;
								break;
						}
					}
					else
					if (TelvefenVirtualPad.isOnRepeat(BtnID.Left) || TelvefenVirtualPad.isOnRepeat(BtnID.Right))
					{
						switch (m_Cursor1)
						{
							case CursorID.File1:
							case CursorID.File2:
							case CursorID.File3:
								// Left and right do nothing on the file rows and swap between
								// credit and config.
								cursor = CursorID.Invalid;
								break;

							case CursorID.Credit:
								cursor = CursorID.Config;	//ループ
								break;

							case CursorID.Config:
								cursor = CursorID.Credit;	//ループ
								break;
						}
					}
				}

				//----------------------------------------
				if (bEnterSub)
				{
					//ニューゲームファイルは削除不可
					int index = (int)cursor;
					// Only the three file slots can be deleted; cursor values 3 and up are dropped
					// without a sound.
					if (index < 0 || index >= m_UiFile.Length)
					{
						bEnterSub = false;
					}
					else
					if (m_UiFile[index].isNewGame())
					{
						// A new-game slot cannot be deleted, so the error sound plays and the
						// abort flag blocks the rest of this touch.
						TelvefenSoundMan.playSe(SeID.error_01, 1.0f);
						bEnterSub = false;
						m_bAbortedDeleteFile = true;
					}
				}

				//----------------------------------------
				if (cursor != CursorID.Invalid)
				{
					// Moves the frame with sound; changeCursor1 ignores a repeat of the same
					// cursor.
					changeCursor1(cursor, false);
				}

				//----------------------------------------
				if (bEnterMain || bEnterSub)
				{
					// The decide sound plays for a delete request too.
					TelvefenSoundMan.playSe(SeID.decide, 1.0f);
				}

				//----------------------------------------
				//決定
				if (bEnterMain)
				{
					switch (m_Cursor1)
					{
						case CursorID.File1:
						case CursorID.File2:
						case CursorID.File3:
							{
								//----------------------------------------
								//セーブファイルロード
								bool bNewGame = false;
								// The chosen slot becomes the save index before loading, so
								// loadFile reads that slot; m_FileIndex matches m_Cursor1 because
								// changeCursor1 set both.
								GameData.setSaveDataIndex(m_FileIndex);
								SaveData.Result loadResult = SaveData.loadFile();
            					if (loadResult == SaveData.Result.Success)
								{
              						bNewGame = PlayData.isNewGame();
								}
								else
								{
									//エラー
									m_ParentTask.startSystemAlert(DBParam.getText(TextID.LoadError_NewGame), loadResult);
									bNewGame = true;
								}
								
								//----------------------------------------
      							//データ作成か、ロード
								if (bNewGame)
								{
									//新規ゲームの場合、初期設定
      								PlayData.setupNewGame();
									
      								//新規ゲーム終了
      								PlayData.setNewGameFlag(false);
								}

								//----------------------------------------
								//メインメニューへ
								m_NextSequence = SequenceID.MainMenu;
							}
							break;

						case CursorID.Credit:
							m_NextSequence = SequenceID.Credit;
							break;

						case CursorID.Config:
							m_NextSequence = SequenceID.Config;
							break;
					}
					// Every main decision moves on to the closing phases with m_NextSequence set.
					m_Phase = 300;
				}
				else
				//サブ
				if (bEnterSub)
				{
					// changeState opens the dialog with No selected and enables only the Yes/No
					// boxes.
					changeState(State.DeleteFile);
				}
				break;

			//シーケンス終了
			//--------
			case 300:
				// The timer counts down from CLOSE_WAIT_TIME, a 0.1 second pause before the
				// full-screen filter starts to cover the screen.
				m_Timer = CLOSE_WAIT_TIME;
				m_Phase++;
				break;

			//--------
			case 301:
				m_Timer -= TelvefenSystem.getFrameTimeF();
				if (m_Timer <= 0.0f)
				{
					// The screen is fully covered before the sequence switches.
					ScreenFilter.getInstance().startFadeIn_Time(ScreenFilter.Type.All, TITLE_FADE_TIME);
					m_Phase++;
				}
				break;

			//--------
			case 302:
				if (ScreenFilter.getInstance().isEndAll())
				{
					m_Phase = 400;
				}
				break;

			//次シーケンスへ
			//--------
			case 400:
				// Hands the chosen screen to the parent and ends this task.
				m_ParentTask.setNextSequence(m_NextSequence, 0);
				end();
				break;
		}
	}

	//アップデート更新：セーブファイル削除
	private void updateState_DeleteFile()
	{
		switch (m_Phase)
		{
			//メニューへいったんフェードアウト

			//--------
			case 0:
				m_Phase = 100;
				break;

			//--------
			case 100:
				// Background and buttons fade in together over FILE_DELETE_FADE_TIME, and as itpl2
				// rises the menu cursor fades out.
				m_Itpl2.start(TelvefenInterpolate.Type.Normal, 0.0f, FILE_DELETE_FADE_TIME, 1.0f);
				m_Itpl3.start(TelvefenInterpolate.Type.Normal, 0.0f, FILE_DELETE_FADE_TIME, 1.0f);
				m_Phase++;
				break;

			//--------
			case 101:
				if (m_Itpl2.isEnd() && m_Itpl3.isEnd())
				{
					m_Phase = 200;
				}
				break;

			//削除確認メッセージ
			//--------
			case 200:
				MessageWindow msg = MessageWindow.getInstance();
				if (msg != null)
				{
					// The slot is shown counting from 1, so m_FileIndex 1 is shown as file 2.
					string text = string.Format(DBParam.getText(TextID.FileDeleteConfirm), m_FileIndex + 1);
					msg.setAlert(480.0f, 144.0f, text);
					msg.setWaitTime(-1.0f, -1.0f);
					// With auto close off, the window stays until this code closes it after a
					// choice.
					msg.setAutoCloseFlag(false);
					msg.open();
				}
				m_Phase++;
				break;

			//--------
			case 201:
				// Input is taken only once the window reports it is waiting.
				if (MessageWindow.getInstance().isWait())
				{
					m_Phase = 300;
				}
				break;

			//入力捕捉
			//--------
			case 300:
				//----------------------------------------
				CursorID cursor = CursorID.Invalid;
				bool bEnterMain = false;
				bool bEnterSub = false;

				// A touch chooses by releasing on the Yes or No box, which also moves the cursor
				// there.
				if (TelvefenTouch.isOn() || TelvefenTouch.isRelease())
				{
					//はい
					if (TelvefenVirtualPad.isRelease(BtnID.Common_06))
					{
						cursor = CursorID.Yes;
						bEnterMain = true;
					}
					else
					//いいえ
					if (TelvefenVirtualPad.isRelease(BtnID.Common_07))
					{
						cursor = CursorID.No;
						bEnterMain = true;
					}
				}
				else
				//決定ボタン
				if (TelvefenVirtualPad.isTrigger(BtnID.Enter))
				{
					// Enter confirms whichever of Yes or No is highlighted.
					bEnterMain = true;
				}
				else
				//キャンセルボタン
				if (TelvefenVirtualPad.isTrigger(BtnID.Back))
				{
					bEnterSub = true;
				}
				else
				//カーソル移動
				if (TelvefenVirtualPad.isTrigger(BtnID.Left))
				{
					// Left picks Yes and Right picks No directly, since there are only two
					// choices.
					cursor = CursorID.Yes;
				}
				else
				if (TelvefenVirtualPad.isTrigger(BtnID.Right))
				{
					cursor = CursorID.No;
				}

				if (cursor != CursorID.Invalid)
				{
					changeCursor2(cursor, false);
				}

				//----------------------------------------
				if (bEnterMain)
				{
					switch (m_Cursor2)
					{
						case CursorID.Yes:
							m_Phase = 400;
							break;

						case CursorID.No:
							// Choosing No is handled as a cancel, so it takes the same path and
							// sound as Back.
							bEnterMain = false;
							bEnterSub = true;
							break;
					}
				}

				if (bEnterSub)
				{
					m_Phase = 600;
				}

				//----------------------------------------
				if (bEnterMain || bEnterSub)
				{
					// Either outcome closes the window and fades the Yes/No buttons out, leaving
					// the background for the later fade.
					MessageWindow mw = MessageWindow.getInstance();
					if (mw != null)
					{
						mw.close();
					}
					m_Itpl3.start(TelvefenInterpolate.Type.Normal, 0.0f, FILE_DELETE_FADE_TIME, 0.0f);
				}

				//----------------------------------------
				if (bEnterMain)
				{
					TelvefenSoundMan.playSe(SeID.decide, 1.0f);
				}
				else
				if (bEnterSub)
				{
					TelvefenSoundMan.playSe(SeID.cancel, 1.0f);
				}
				break;

			//メッセージ終了を待って、ファイル削除
			//--------
			case 400:
				if (MessageWindow.getInstance().isEnd())
				{
					// The delete writes fresh new-game play data into the chosen slot by setting
					// it up, selecting the slot and saving; this replaces the play data held in
					// memory.
					PlayData.setupNewGame();
					GameData.setSaveDataIndex(m_FileIndex);
					SaveData.save();
					m_Phase++;
				}
				break;

			//--------
			case 401:
				if (!SaveData.isBusy())
				{
					// Waits for the save to finish before refreshing that slot's button, so the
					// button reflects the overwritten slot.
					m_UiFile[m_FileIndex].setParam();
					m_Phase = 500;
				}
				break;

			//削除完了メッセージ
			//--------
			case 500:
				msg = MessageWindow.getInstance();
				if (msg != null)
				{
					// The notice uses the same slot number counting from 1.
					string notice = string.Format(DBParam.getText(TextID.FileDeleteNotice), m_FileIndex + 1);
					msg.setAlert(notice);
					msg.setWaitTime(1.0f, -1.0f);
					msg.setAutoCloseFlag(false);
					msg.open();
				}
				m_Phase++;
				break;

			//--------
			case 501:
				// The window is closed once it is ready, and the next phase waits for it to end.
				if (MessageWindow.getInstance().isWaitClose())
				{
					msg = MessageWindow.getInstance();
					if (msg != null)
					{
						msg.close();
					}
					m_Phase++;
				}
				break;

			//--------
			case 502:
				if (MessageWindow.getInstance().isEnd())
				{
					m_Phase = 600;
				}
				break;

			//メニューへ
			//--------
			case 600:
				// Only itpl2 is started here, because itpl3 was already sent to 0 when the choice
				// was made; the next phase waits for both.
				m_Itpl2.start(TelvefenInterpolate.Type.Normal, 0.0f, FILE_DELETE_FADE_TIME, 0.0f);
				m_Phase++;
				break;

			//--------
			case 601:
				if (m_Itpl2.isEnd() && m_Itpl3.isEnd())
				{
					m_Phase = 999;
				}
				break;

			//--------
			case 999:
				// Back to Menu input with the menu still fully visible, since itpl1 never changed
				// in the dialog.
				changeState(State.Menu);
				break;
		}
	}

}
