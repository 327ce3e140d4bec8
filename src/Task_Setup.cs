/*
 * Runs the setup screen where the player equips a globe item, up to four stones, one expendable
 * item and four skills, split across an equip tab and a skill tab. onLoad advances through load
 * phases that build the touch hit boxes, sprites, indicators, the item list and the cursor frame,
 * then fades the screen in and enters category selection. Each onUpdate either waits on an alert
 * or runs the current state. Category selection moves a per-tab cursor over category buttons. List
 * selection applies the chosen UIItemList entry to the player data. The return state fades out,
 * saves if anything changed and hands control to the main menu sequence. changeCursor, updateInfo,
 * updateDetailInfo and updatePlayerStatusIndicator keep the icons, list contents and info panels
 * matched to the cursor and the equipped data.
 */
using Sce.PlayStation.Core;
//==========================================================
// タスク：セットアップ
//==========================================================
public class Task_Setup : TaskBase
{
	//==========================================================
	// 定数.
	//==========================================================
	// 点滅スピード
	private const float BLINK_SPEED = 180.0f;

	//==========================================================
	// 列挙.
	//==========================================================
	// 画像ID
	private enum DispObjID
	{
		/// <summary>
		/// Invalid is the starting value changeCursor uses for its display-object pick before a
		/// category is matched.
		/// </summary>
		Invalid	= -1,

		/// <summary>
		/// Values from Spr_Bg upward index m_DispObj directly. Several loops add an offset to the
		/// first member of a group, such as Spr_Ctg_Stone_Icon_1 + i, Panel_Ctg_Stone_Btn_1 + i,
		/// Spr_Ctg_Skill_Icon_1 + i and Spr_Ctg_Skill_Level_1 + i, so each group of four must stay
		/// consecutive and in this order.
		/// </summary>
		Spr_Bg = 0,						// 背景
		Spr_UpperBarBg,					// 上部バー背景
		Spr_Title,						// タイトル

		Spr_Btn_Return,					// 戻るボタン

		Spr_Btn_Tab_Equip,				// タブボタン：装備
		Spr_Btn_Tab_Skill,				// タブボタン：スキル

		Panel_Ctg_Weapon,				// カテゴリ：武器：枠
		Panel_Ctg_Weapon_Btn,			// カテゴリ：武器：ボタン
		Spr_Ctg_Weapon_Icon,			// カテゴリ：武器：アイコン

		Panel_Ctg_Expend,				// カテゴリ：消費アイテム：枠
		Panel_Ctg_Expend_Btn,			// カテゴリ：消費アイテム：ボタン
		Spr_Ctg_Expend_Icon,			// カテゴリ：消費アイテム：アイコン
		Spr_Ctg_Expend_HaveNum,			// カテゴリ：消費アイテム：所持数

		Panel_Ctg_Stone,				// カテゴリ：魔晶石：枠
		Panel_Ctg_Stone_Btn_1,			// カテゴリ：魔晶石：ボタン1
		Panel_Ctg_Stone_Btn_2,			// カテゴリ：魔晶石：ボタン2
		Panel_Ctg_Stone_Btn_3,			// カテゴリ：魔晶石：ボタン3
		Panel_Ctg_Stone_Btn_4,			// カテゴリ：魔晶石：ボタン4
		Spr_Ctg_Stone_Icon_1,			// カテゴリ：魔晶石：アイコン1
		Spr_Ctg_Stone_Icon_2,			// カテゴリ：魔晶石：アイコン2
		Spr_Ctg_Stone_Icon_3,			// カテゴリ：魔晶石：アイコン3
		Spr_Ctg_Stone_Icon_4,			// カテゴリ：魔晶石：アイコン4

		Panel_Ctg_Skill,				// カテゴリ：スキル：枠
		Panel_Ctg_Skill_Btn_1,			// カテゴリ：スキル：ボタン1
		Panel_Ctg_Skill_Btn_2,			// カテゴリ：スキル：ボタン2
		Panel_Ctg_Skill_Btn_3,			// カテゴリ：スキル：ボタン3
		Panel_Ctg_Skill_Btn_4,			// カテゴリ：スキル：ボタン4
		Spr_Ctg_Skill_Icon_1,			// カテゴリ：スキル：アイコン1
		Spr_Ctg_Skill_Icon_2,			// カテゴリ：スキル：アイコン2
		Spr_Ctg_Skill_Icon_3,			// カテゴリ：スキル：アイコン3
		Spr_Ctg_Skill_Icon_4,			// カテゴリ：スキル：アイコン4
		Spr_Ctg_Skill_Level_1,			// カテゴリ：スキル：レベル1
		Spr_Ctg_Skill_Level_2,			// カテゴリ：スキル：レベル2
		Spr_Ctg_Skill_Level_3,			// カテゴリ：スキル：レベル3
		Spr_Ctg_Skill_Level_4,			// カテゴリ：スキル：レベル4
		Spr_Ctg_Skill_Grade_1,			// カテゴリ：スキル：グレード1
		Spr_Ctg_Skill_Grade_2,			// カテゴリ：スキル：グレード2
		Spr_Ctg_Skill_Grade_3,			// カテゴリ：スキル：グレード3
		Spr_Ctg_Skill_Grade_4,			// カテゴリ：スキル：グレード4

		/// <summary>
		/// The arrow is shown only while a list entry is being chosen; changeState toggles its
		/// visibility.
		/// </summary>
		Spr_Allow,						// 矢印

		/// <summary>
		/// Num is the number of display objects and sets the length of m_DispObj in initSprite.
		/// </summary>
		Num,
	};

	// ロードタイプ
	private enum LoadType
	{
		Invalid = -1,
		Common = 0,

		Num
	};

	// ボタン割り当て
	private class BtnAssign
	{
		public const int Return    = 13;								// 戻る

		public const int Tab_Equip = 10;								// タブ：装着
		public const int Tab_Skill = 11;								// タブ：スキル

		public const int Globe     = 18;								// 地球器
		public const int Stone1    = 19;								// 魔晶石１
		public const int Stone2    = 20;								// 魔晶石２
		public const int Stone3    = 21;								// 魔晶石３
		public const int Stone4    = 22;								// 魔晶石４
		public const int Expend    = 23;								// 消費アイテム
		public const int Skill1    = 24;								// スキル１
		public const int Skill2    = 25;								// スキル２
		public const int Skill3    = 26;								// スキル３
		public const int Skill4    = 27;								// スキル４

		public const int List1     = 28;								// リスト：１
		public const int List2     = 29;								// リスト：２
		public const int List3     = 30;								// リスト：３
		public const int List4     = 31;								// リスト：４
		public const int List5     = 32;								// リスト：５
	};

	// リストID
	private enum ListID
	{
		Invalid = -1,

		/// <summary>
		/// Selects which UIItemList type changeCursor loads. All four stone slots share the Stone
		/// list, and all four skill slots share the Skill list.
		/// </summary>
		Globe   = 0,													// 地球器
		Stone,															// 魔晶石
		Expend,															// 消費アイテム
		Skill,															// スキル

		Num,
	};

	// カーソルID
	private enum CursorID
	{
		Invalid = -1,

		/// <summary>
		/// Globe through Skill4 are category buttons, and List1 through List5 are the five visible
		/// rows of the item list. Code tests List1 &lt;= cursor &lt;= List5 and subtracts Stone1,
		/// Skill1 or List1 to get slot, grade or row numbers, so the order must be kept. For
		/// example, Stone3 - Stone1 = 2 is stone slot 2.
		/// </summary>
		Globe   = 0,													// 地球器
		Stone1,															// 魔晶石１
		Stone2,															// 魔晶石２
		Stone3,															// 魔晶石３
		Stone4,															// 魔晶石４
		Expend,															// 消費アイテム
		Skill1,															// スキル１
		Skill2,															// スキル２
		Skill3,															// スキル３
		Skill4,															// スキル４

		/// <summary>
		/// List rows are only short-lived targets from touch input. They go to the item list's
		/// cursor and are never stored in m_Cursor, because only category values reach
		/// changeCursor.
		/// </summary>
		List1,															// リスト：１
		List2,															// リスト：２
		List3,															// リスト：３
		List4,															// リスト：４
		List5,															// リスト：５

		Num,
	};

	// カテゴリID
	private enum CategoryID
	{
		Invalid = -1,

		/// <summary>
		/// Mirrors the category part of CursorID; changeCursor records the last matched category in
		/// m_CategoryID.
		/// </summary>
		Globe   = 0,													// 地球器
		Stone1,															// 魔晶石１
		Stone2,															// 魔晶石２
		Stone3,															// 魔晶石３
		Stone4,															// 魔晶石４
		Expend,															// 消費アイテム
		Skill1,															// スキル１
		Skill2,															// スキル２
		Skill3,															// スキル３
		Skill4,															// スキル４

		Num,
	};

	// 状態
	private enum State
	{
		Invalid = -1,

		/// <summary>
		/// SelectCategory and SelectList alternate through changeState. Return only moves forward
		/// and ends the task.
		/// </summary>
		SelectCategory	= 0,											// カテゴリ選択
		SelectList,														// リスト選択

		Return,															// 戻る

		Num,
	};

	// 装着タブID
	private enum TabID
	{
		Invalid = -1,

		/// <summary>
		/// Equip and Skill are used as indices into m_Cursor, so each tab keeps its own remembered
		/// cursor.
		/// </summary>
		Equip	= 0,													// 装着
		Skill,															// スキル

		Num
	}
	
	//==========================================================
	// メンバ.
	//==========================================================
	// 親となるタスク
	private SequenceMan		m_ParentTask;											// 親タスク

	// 作業用
	private int				m_Phase;												// フェーズ番号

	/// <summary>
	/// Invalid matches no case in onUpdate's switch, so no state handler runs until changeState
	/// sets a real state.
	/// </summary>
	private State			m_State				= State.Invalid;					// 状態
	private TabID			m_TabID				= TabID.Invalid;					// タブID
	/// <summary>
	/// Holds one remembered cursor per tab, indexed by (int)TabID. It is allocated in load phase
	/// 200, before anything that reads it.
	/// </summary>
	private CursorID[]		m_Cursor;												// カーソル

	/// <summary>
	/// Indexed by (int)DispObjID. It is filled in initSprite and cleared and set to null in
	/// exitSprite.
	/// </summary>
	private DispObject[]	m_DispObj;												// 表示物

	private Indicator_PlayerStatus	m_Indicator_PlayerStatus;						// インジケータ：プレイヤーステータス
	/// <summary>
	/// SimpleInfo1 describes what is equipped in the focused category (see updateDetailInfo).
	/// SimpleInfo2 describes the highlighted list entry and is visible only in SelectList.
	/// </summary>
	private Indicator_SimpleInfo	m_Indicator_SimpleInfo1;						// インジケータ：シンプルな情報１
	private Indicator_SimpleInfo	m_Indicator_SimpleInfo2;						// インジケータ：シンプルな情報２

	private UIItemList		m_ItemList;												// リスト：アイテム

	/// <summary>
	/// A single frame shared by all category buttons; changeCursor moves it to the chosen button's
	/// position.
	/// </summary>
	private CursorFrame		m_CursorFrame;											// カーソルフレーム
	/// <summary>
	/// Updated by changeCursor only when the cursor maps to a category; otherwise the old value
	/// stays.
	/// </summary>
	private CategoryID		m_CategoryID		= CategoryID.Invalid;				// カテゴリID
	/// <summary>
	/// The list type currently loaded into m_ItemList. changeCursor compares against it so the same
	/// list is not rebuilt when moving between categories that use it.
	/// </summary>
	private ListID			m_ListID			= ListID.Invalid;					// リストID

	/// <summary>
	/// Along with the stone array, expend ID and skill ID array below, this caches what the
	/// category icons were last built from. updateInfo compares current player data against these
	/// caches and updates only the icons that changed.
	/// </summary>
	private ItemData		m_ItemData_Globe;										// 地球器データ
	private ItemData[]		m_ItemData_Stone = new ItemData[4];						// 魔晶石データ
	private ExpendItemID	m_ExpendItemID		= ExpendItemID.Invalid;				// 消費アイテムID
	/// <summary>
	/// Every entry is set to SkillID.Invalid in the constructor, so the first updateInfo treats any
	/// assigned skill as a change.
	/// </summary>
	private SkillID[]		m_SkillID = new SkillID[4];								// スキルID
	/// <summary>
	/// Scratch ItemData used during equip. The chosen inventory item is copied in before it is
	/// removed from the inventory list, then passed to equipGlobe or equipStone. It is cleared to
	/// empty a stone slot.
	/// </summary>
	private ItemData		m_ItemDataWork;											// データ保存用ワーク

	/// <summary>
	/// Angle in degrees that grows by frame time times BLINK_SPEED and wraps at 360 while the globe
	/// list is open.
	/// </summary>
	private float			m_BlinkCounter;											// 点滅カウンタ
	/// <summary>
	/// Clamped cosine of m_BlinkCounter, in the range 0 to 1. It is the lerp weight for blinking
	/// stone slot colours and is reset to 1 on state changes and list cursor moves.
	/// </summary>
	private float			m_BlinkAlpha;											// 点滅アルファ

	/// <summary>
	/// Asks for setupStoneSlotColor to run at the end of onUpdate, so several requests in one frame
	/// cost only one recolour.
	/// </summary>
	private bool			m_bUpdateStoneSlotColor;								// 魔晶石スロット色更新フラグ

	/// <summary>
	/// While true, onUpdate skips the state handlers and only waits for the message window to
	/// finish.
	/// </summary>
	private bool			m_bAlert;												// 警告表示フラグ
	/// <summary>
	/// Set by every successful equip change. It is read once in the Return state to decide whether
	/// to write save data.
	/// </summary>
	private bool			m_bRequestSave;											// セーブ要求フラグ
	//==========================================================
	// パブリック関数.
	//==========================================================
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="parent">親タスク</param>
	public Task_Setup( SequenceMan parent )
	{
		// 親タスクを保存
		m_ParentTask = parent;

		// 作業ワーク生成
		m_ItemData_Globe = new ItemData();
		for ( int i = 0 ; i < m_ItemData_Stone.Length ; i++ )
		{
			// The four cached stones match the four stone buttons and player slots 0 to 3.
			m_ItemData_Stone[i] = new ItemData();
		}
		for ( int i = 0 ; i < m_SkillID.Length ; i++ )
		{
			m_SkillID[i] = SkillID.Invalid;
		}
		m_ItemDataWork = new ItemData();
	}

	//----------------------------------------------------------
	// 初期化
	//----------------------------------------------------------
	public override void onInit()
	{
		// Base initialisation runs first, then loadStart begins the phased load that onLoad
		// carries out.
		base.onInit();

		// Nothing visible is created here; all display objects wait for load phase 200.
		loadStart();
	}

	//----------------------------------------------------------
	// 終了
	//----------------------------------------------------------
	public override void onExit()
	{
		// 破棄処理
		exitSprite();

		// This task's children are released before the base task's own cleanup.
		base.onExit();
	}
	//----------------------------------------------------------
	// 読み込み
	//----------------------------------------------------------
	public override void onLoad()
	{
		if ( !isLoading() )
		{
			// onLoad has no work once loadEnd has been called.
			return;
		}

		base.onLoad();
		// m_LoadPhase steps 0, 100, 200, 300, one step per call. Phases 0 and 100 only advance,
		// and any other value falls into default and waits.
		switch ( m_LoadPhase )
		{
		//--------------------------------------------------
		// 汎用
		//--------------------------------------------------
		case 0:
			// 次フェーズへ
			m_LoadPhase = 100;
			break;

		//--------------------------------------------------
		// ロード完了待ち
		//--------------------------------------------------
		case 100:
			// 次フェーズへ
			m_LoadPhase = 200;
			break;

		//--------------------------------------------------
		// オブジェクトの生成
		//--------------------------------------------------
		case 200:

			// バーチャルパッドの設定を行う
			setupVirtualPad();

			// 初期タブ
			m_TabID = TabID.Equip;

			// 初期カーソル
			m_Cursor = new CursorID[(int)TabID.Num];
			// Each tab starts on its first category: Globe on the equip tab and Skill1 on the
			// skill tab. m_Cursor must exist before changeTab and changeCursor run, because both
			// read m_Cursor[(int)m_TabID]. initSprite must run before updateInfo and changeTab,
			// which read m_DispObj and the indicators.
			m_Cursor[(int)TabID.Equip] = CursorID.Globe;
			m_Cursor[(int)TabID.Skill] = CursorID.Skill1;

			// 画像の初期化
			initSprite();

			// 情報の更新
			updateInfo();

			// タブ変更
			changeTab( m_TabID, true );

			// カーソル変更
			changeCursor( CursorID.Globe, true );

			// The phase moves on in the same call that built everything, so the short wait below
			// starts counting on the next call.
			m_LoadPhase = 300;
			break;

		//--------------------------------------------------
		// 演出を行う
		//--------------------------------------------------
		case 300:
			{
				const float LOAD_TIME = 0.1f;
				// Holds here until getLoadTime reaches 0.1. The objects already exist, but state
				// handling has not started.
				if ( getLoadTime() < LOAD_TIME )
				{
					// ゲーム開始までの処理
					break;
				}

				// The low filter is cleared and the full-screen filter is made fully opaque, then
				// a timed fade-out on the full-screen filter uncovers the screen.
				ScreenFilter.getInstance().setAlpha( ScreenFilter.Type.Low, 0.0f );
				ScreenFilter.getInstance().setAlpha( ScreenFilter.Type.All, 1.0f );
				ScreenFilter.getInstance().startFadeOut_Time( ScreenFilter.Type.All, 0.1f, 0.2f );

				// セットアップ状態へ
				changeState( State.SelectCategory );

				// ロード終了
				loadEnd();
			}
			break;

		//--------------------------------------------------
		// 待機
		//--------------------------------------------------
		default:
			break;
		}
	}

	//----------------------------------------------------------
	// 更新
	//----------------------------------------------------------
	public override void onUpdate()
	{
		base.onUpdate();

		// An open alert blocks all input handling here. The indicators, list and cursor frame
		// below still update every frame.
		if ( m_bAlert )
		{
			updateAlert();
		}
		else
		{
		switch ( m_State )
		{
		case State.SelectCategory:
			updateState_SelectCategory();
			break;

		case State.SelectList:
			updateState_SelectList();
			break;

		case State.Return:
			updateState_Return();
			break;
		}
		}

		// インジケータの更新
		m_Indicator_PlayerStatus.onUpdate();
		// These calls run in every state, including Return, so the panels keep animating during
		// the fade.
		m_Indicator_SimpleInfo1.onUpdate();
		m_Indicator_SimpleInfo2.onUpdate();

		// リストの更新
		m_ItemList.onUpdate();

		// カーソルフレームの更新
		m_CursorFrame.onUpdate();

		// Recolouring runs after the state handler and the list update, so it uses this frame's
		// list cursor and blink alpha.
		if ( m_bUpdateStoneSlotColor )
		{
			setupStoneSlotColor();
			m_bUpdateStoneSlotColor = false;
		}
	}

	//----------------------------------------------------------
	// 表示
	//----------------------------------------------------------
	public override void onRender()
	{
		base.onRender();

		// 表示物
		for(int i = 0; i < m_DispObj.Length; i++){
			// Draw order follows DispObjID order, then the indicators, the list and the cursor
			// frame draw on top.
			if(m_DispObj[i] != null){
				m_DispObj[i].onRender();
			}
		}

		// インジケータ
		m_Indicator_PlayerStatus.onRender();
		m_Indicator_SimpleInfo1.onRender();
		m_Indicator_SimpleInfo2.onRender();

		// リスト
		m_ItemList.onRender();

		// カーソルフレーム
		m_CursorFrame.onRender();
	}

	//----------------------------------------------------------
	// バーチャルパッドセットアップ
	//----------------------------------------------------------
	private void setupVirtualPad()
	{
		TelvefenSystem.getResolution( ResolutionType.Application );

		// クリアーする
		TelvefenVirtualPad.clearButtonDataAll();

		// 戻る
		TelvefenVirtualPad.setButtonData_Box( BtnID.Back	, 0f, 0f, 132f, 112f);

		// L, R
		const float OFS_X = 142f;
		const float SIZE_X = 148f;
		float x = 152f;
		// L and R sit side by side at x = 142 and 142 + 152 = 294. Each is 148 wide and 72 tall,
		// matching the tab sprites placed at 146 and 298.
		TelvefenVirtualPad.setButtonData_Box( BtnID.L, OFS_X + x * 0, 0f, SIZE_X, 72f );
		TelvefenVirtualPad.setButtonData_Box( BtnID.R, OFS_X + x * 1, 0f, SIZE_X, 72f );

		const float CTG_SIZE_X = 88f;
		const float CTG_SIZE_Y = 88f;
		// タブ：装備
		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_03	,  10f, 144f, CTG_SIZE_X, CTG_SIZE_Y );
		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_04	,  14f, 284f, CTG_SIZE_X, CTG_SIZE_Y );
		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_05	, 110f, 284f, CTG_SIZE_X, CTG_SIZE_Y );
		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_06	,  14f, 380f, CTG_SIZE_X, CTG_SIZE_Y );
		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_07	, 110f, 380f, CTG_SIZE_X, CTG_SIZE_Y );
		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_08	, 112f, 144f, CTG_SIZE_X, CTG_SIZE_Y );
		// タブ：スキル
		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_09	,  14f, 148f, CTG_SIZE_X, CTG_SIZE_Y );
		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_10	, 110f, 148f, CTG_SIZE_X, CTG_SIZE_Y );
		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_11	,  14f, 244f, CTG_SIZE_X, CTG_SIZE_Y );
		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_12	, 110f, 244f, CTG_SIZE_X, CTG_SIZE_Y );

		// リスト
		const float LIST_SIZE_X = 400f;
		const float LIST_SIZE_Y = 84f;
		const float LIST_OFS_Y  = 89f;
		float lx = 212f;
		float ly =  90f;
		// ly grows before each use, giving rows at y = 90, 179, 268, 357 and 446 for List1 to
		// List5 on Common_13 to Common_17.
		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_13, lx, (ly += 0f)         , LIST_SIZE_X, LIST_SIZE_Y );
		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_14, lx, (ly += LIST_OFS_Y), LIST_SIZE_X, LIST_SIZE_Y );
		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_15, lx, (ly += LIST_OFS_Y), LIST_SIZE_X, LIST_SIZE_Y );
		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_16, lx, (ly += LIST_OFS_Y), LIST_SIZE_X, LIST_SIZE_Y );
		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_17, lx, (ly += LIST_OFS_Y), LIST_SIZE_X, LIST_SIZE_Y );

		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Back	, true);
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_03	, true);
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_04	, true);
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_05	, true);
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_06	, true);
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_07	, true);
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_08	, true);
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_09	, true);
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_10	, true);
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_11	, true);
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_12	, true);
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_13	, true);
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_14	, true);
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_15	, true);
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_16	, true);
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_17	, true);

		// Turns off the per-button debug outlines set just above, for every button.
		TelvefenVirtualPad.setDebugDrawFlagAll( false );
	}

	//----------------------------------------------------------
	// 画像関連の初期化
	//----------------------------------------------------------
	private void initSprite()
	{
		int i;

		// 表示物の生成
		m_DispObj = new DispObject[(int)DispObjID.Num];
		// Every slot gets a DispObject before any is configured, so later loops and lookups find
		// no null entries.
		for(i = 0; i < m_DispObj.Length; i++){
			m_DispObj[i] = new DispObject();
		}

		// 画像：背景
		m_DispObj[(int)DispObjID.Spr_Bg].
			onInit_Sprite( SpriteListID.Main_Interface_1, 618, 0f, 0f );

		// 画像：上部バー背景
		m_DispObj[(int)DispObjID.Spr_UpperBarBg].
			onInit_Sprite( SpriteListID.System_Interface_High_1, 619, 96f, 0f );

		// 画像：タイトル
		m_DispObj[(int)DispObjID.Spr_Title].
			onInit_Sprite( SpriteListID.System_Interface_High_1, 630, 960f, 10f );

		// 画像：戻るボタン
		m_DispObj[(int)DispObjID.Spr_Btn_Return].
			onInit_Sprite( SpriteListID.System_Interface_High_1, 620, 0f, 0f );

		// 画像：タブボタン：装備
		m_DispObj[(int)DispObjID.Spr_Btn_Tab_Equip].
			onInit_Sprite( SpriteListID.System_Interface_High_1, 637, 146f, 2f );

		// 画像：タブボタン：スキル
		m_DispObj[(int)DispObjID.Spr_Btn_Tab_Skill].
			onInit_Sprite( SpriteListID.System_Interface_High_1, 638, 298f, 2f );

		// 画像：カテゴリ：武器：枠
		const float CTGFRAME_SIZE_X = 100f;
		const float CTGFRAME_SIZE_Y = 126f;
		const float BTN_SIZE_X = 88f;
		const float BTN_SIZE_Y = 88f;
		// Icon offsets point at the button centre: 6 + 44 = 50 across and 32 + 44 = 76 down from
		// the frame corner. With base (4, 112), the globe icon centre is (54, 188).
		const float ICON_OFS_X = 6f + (BTN_SIZE_X/2);
		const float ICON_OFS_Y = 32f + (BTN_SIZE_Y/2);

		float base_x;
		float base_y;

		base_x = 4f;
		base_y = 112f;
		m_DispObj[(int)DispObjID.Panel_Ctg_Weapon].
			onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CategoryPanel_Weapon,
						  base_x, base_y, CTGFRAME_SIZE_X, CTGFRAME_SIZE_Y );

		m_DispObj[(int)DispObjID.Panel_Ctg_Weapon_Btn].
			onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CommonButtonA,
						  base_x + 6f, base_y + 32f, BTN_SIZE_X, BTN_SIZE_Y );

		// The category icons start with -1 and receive their sprite ID in updateInfo from the
		// equipped item's database entry.
		m_DispObj[(int)DispObjID.Spr_Ctg_Weapon_Icon].
			onInit_Sprite( SpriteListID.Main_Interface_1, -1,
						   base_x + ICON_OFS_X, base_y + ICON_OFS_Y );

		// 画像：カテゴリ：消費アイテム：枠
		base_x = 106f;
		base_y = 112f;
		m_DispObj[(int)DispObjID.Panel_Ctg_Expend].
			onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CategoryPanel_Expend,
							base_x, base_y, CTGFRAME_SIZE_X, CTGFRAME_SIZE_Y );

		m_DispObj[(int)DispObjID.Panel_Ctg_Expend_Btn].
			onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CommonButtonA,
						  base_x + 6f, base_y + 32f, BTN_SIZE_X, BTN_SIZE_Y );

		m_DispObj[(int)DispObjID.Spr_Ctg_Expend_Icon].
			onInit_Sprite( SpriteListID.Main_Interface_1, -1,
						   base_x + ICON_OFS_X, base_y + ICON_OFS_Y );

		// The held-count sprite sits 28 to the right of and 24 above the expend icon's centre.
		m_DispObj[(int)DispObjID.Spr_Ctg_Expend_HaveNum].
			onInit_Sprite( SpriteListID.Main_Interface_1, -1,
						   base_x + ICON_OFS_X + 28f, base_y + ICON_OFS_Y - 24f );

		// 画像：カテゴリ：魔晶石：枠
		const float CTGFRAME_SIZE_XSTONE = 204f;
		const float CTGFRAME_SIZE_YSTONE = 230f;
		const float CTGFRAME_OFS_XSTONE  = 96f;
		const float CTGFRAME_OFS_YSTONE  = 96f;
		const float BTN_ICON_OFS_X = BTN_SIZE_X/2;
		const float BTN_ICON_OFS_Y = BTN_SIZE_Y/2;
		base_x = 4f;
		base_y = 248f;
		// The stone frame is 204 by 230 and holds a 2x2 grid of buttons 96 apart. Button 1 is at
		// (4 + 10, 248 + 36) = (14, 284) and button 4 is at (110, 380), matching the Common_04 to
		// Common_07 hit boxes.
		m_DispObj[(int)DispObjID.Panel_Ctg_Stone].
			onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CategoryPanel_Stone,
						  base_x, base_y, CTGFRAME_SIZE_XSTONE, CTGFRAME_SIZE_YSTONE );

		float offs_x;
		float offs_y;
		offs_x =  10f;
		offs_y =  36f;
		m_DispObj[(int)DispObjID.Panel_Ctg_Stone_Btn_1].
			onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CommonButtonA,
						  base_x + offs_x, base_y + offs_y, BTN_SIZE_X, BTN_SIZE_Y );

		m_DispObj[(int)DispObjID.Panel_Ctg_Stone_Btn_2].
			onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CommonButtonA,
						  base_x + offs_x + CTGFRAME_OFS_XSTONE, base_y + offs_y, BTN_SIZE_X, BTN_SIZE_Y );

		m_DispObj[(int)DispObjID.Panel_Ctg_Stone_Btn_3].
			onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CommonButtonA,
						  base_x + offs_x, base_y + offs_y + CTGFRAME_OFS_YSTONE, BTN_SIZE_X, BTN_SIZE_Y );

		m_DispObj[(int)DispObjID.Panel_Ctg_Stone_Btn_4].
			onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CommonButtonA,
						  base_x + offs_x + CTGFRAME_OFS_XSTONE, base_y + offs_y + CTGFRAME_OFS_YSTONE, BTN_SIZE_X, BTN_SIZE_Y );

		m_DispObj[(int)DispObjID.Spr_Ctg_Stone_Icon_1].
			onInit_Sprite( SpriteListID.Main_Interface_1, -1,
						   base_x + offs_x + BTN_ICON_OFS_X, base_y + offs_y + BTN_ICON_OFS_Y );

		m_DispObj[(int)DispObjID.Spr_Ctg_Stone_Icon_2].
			onInit_Sprite( SpriteListID.Main_Interface_1, -1,
						   base_x + offs_x + BTN_ICON_OFS_X + CTGFRAME_OFS_XSTONE, base_y + offs_y + BTN_ICON_OFS_Y );

		m_DispObj[(int)DispObjID.Spr_Ctg_Stone_Icon_3].
			onInit_Sprite( SpriteListID.Main_Interface_1, -1,
						   base_x + offs_x + BTN_ICON_OFS_X, base_y + offs_y + BTN_ICON_OFS_Y + CTGFRAME_OFS_YSTONE );

		m_DispObj[(int)DispObjID.Spr_Ctg_Stone_Icon_4].
			onInit_Sprite( SpriteListID.Main_Interface_1, -1,
						   base_x + offs_x + BTN_ICON_OFS_X + CTGFRAME_OFS_XSTONE, base_y + offs_y + BTN_ICON_OFS_Y + CTGFRAME_OFS_YSTONE );

		// 画像：カテゴリ：スキル：枠
		base_x = 4f;
		base_y = 112f;
		// The skill frame reuses the stone frame's size and grid but starts at y = 112, the area
		// the globe and expend panels use. Its buttons land at (14, 148), (110, 148), (14, 244)
		// and (110, 244), matching Common_09 to Common_12.
		m_DispObj[(int)DispObjID.Panel_Ctg_Skill].
			onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CategoryPanel_Skill,
						  base_x, base_y, CTGFRAME_SIZE_XSTONE, CTGFRAME_SIZE_YSTONE );

		offs_x =  10f;
		offs_y =  36f;
		float lv_offs_x = 16f;
		float lv_offs_y = 12f;
		float gr_offs_x = 24f;
		float gr_offs_y = 32f;
		m_DispObj[(int)DispObjID.Panel_Ctg_Skill_Btn_1].
			onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CommonButtonA,
						  base_x + offs_x, base_y + offs_y, BTN_SIZE_X, BTN_SIZE_Y );

		m_DispObj[(int)DispObjID.Panel_Ctg_Skill_Btn_2].
			onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CommonButtonA,
						  base_x + offs_x + CTGFRAME_OFS_XSTONE, base_y + offs_y, BTN_SIZE_X, BTN_SIZE_Y );

		m_DispObj[(int)DispObjID.Panel_Ctg_Skill_Btn_3].
			onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CommonButtonA,
						  base_x + offs_x, base_y + offs_y + CTGFRAME_OFS_YSTONE, BTN_SIZE_X, BTN_SIZE_Y );

		m_DispObj[(int)DispObjID.Panel_Ctg_Skill_Btn_4].
			onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CommonButtonA,
						  base_x + offs_x + CTGFRAME_OFS_XSTONE, base_y + offs_y + CTGFRAME_OFS_YSTONE, BTN_SIZE_X, BTN_SIZE_Y );

		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Icon_1].
			onInit_Sprite( SpriteListID.Main_Interface_1, -1,
						   base_x + offs_x + BTN_ICON_OFS_X, base_y + offs_y + BTN_ICON_OFS_Y );

		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Icon_2].
			onInit_Sprite( SpriteListID.Main_Interface_1, -1,
						   base_x + offs_x + BTN_ICON_OFS_X + CTGFRAME_OFS_XSTONE, base_y + offs_y + BTN_ICON_OFS_Y );

		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Icon_3].
			onInit_Sprite( SpriteListID.Main_Interface_1, -1,
						   base_x + offs_x + BTN_ICON_OFS_X, base_y + offs_y + BTN_ICON_OFS_Y + CTGFRAME_OFS_YSTONE );

		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Icon_4].
			onInit_Sprite( SpriteListID.Main_Interface_1, -1,
						   base_x + offs_x + BTN_ICON_OFS_X + CTGFRAME_OFS_XSTONE, base_y + offs_y + BTN_ICON_OFS_Y + CTGFRAME_OFS_YSTONE );

		// Level sprites sit 16 right of and 12 below each skill icon centre. Their sprite ID is
		// set later in updateInfo.
		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Level_1].
			onInit_Sprite( SpriteListID.Main_Interface_1, -1,
						   base_x + offs_x + BTN_ICON_OFS_X + lv_offs_x, base_y + offs_y + BTN_ICON_OFS_Y + lv_offs_y );

		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Level_2].
			onInit_Sprite( SpriteListID.Main_Interface_1, -1,
						   base_x + offs_x + BTN_ICON_OFS_X + CTGFRAME_OFS_XSTONE + lv_offs_x, base_y + offs_y + BTN_ICON_OFS_Y + lv_offs_y );

		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Level_3].
			onInit_Sprite( SpriteListID.Main_Interface_1, -1,
						   base_x + offs_x + BTN_ICON_OFS_X + lv_offs_x, base_y + offs_y + BTN_ICON_OFS_Y + CTGFRAME_OFS_YSTONE + lv_offs_y );

		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Level_4].
			onInit_Sprite( SpriteListID.Main_Interface_1, -1,
						   base_x + offs_x + BTN_ICON_OFS_X + CTGFRAME_OFS_XSTONE + lv_offs_x, base_y + offs_y + BTN_ICON_OFS_Y + CTGFRAME_OFS_YSTONE + lv_offs_y );

		// Grade marks get fixed sprite IDs here. In the left column they sit 24 left of the icon
		// centre and in the right column 24 right, and all sit 32 above it.
		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Grade_1].
			onInit_Sprite( SpriteListID.Main_Interface_1, 665,
						   base_x + offs_x + BTN_ICON_OFS_X - gr_offs_x, base_y + offs_y + BTN_ICON_OFS_Y - gr_offs_y );

		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Grade_2].
			onInit_Sprite( SpriteListID.Main_Interface_1, 666,
						   base_x + offs_x + BTN_ICON_OFS_X + CTGFRAME_OFS_XSTONE + gr_offs_x, base_y + offs_y + BTN_ICON_OFS_Y - gr_offs_y );

		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Grade_3].
			onInit_Sprite( SpriteListID.Main_Interface_1, 667,
						   base_x + offs_x + BTN_ICON_OFS_X - gr_offs_x, base_y + offs_y + BTN_ICON_OFS_Y + CTGFRAME_OFS_YSTONE - gr_offs_y );

		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Grade_4].
			onInit_Sprite( SpriteListID.Main_Interface_1, 668,
						   base_x + offs_x + BTN_ICON_OFS_X + CTGFRAME_OFS_XSTONE + gr_offs_x, base_y + offs_y + BTN_ICON_OFS_Y + CTGFRAME_OFS_YSTONE - gr_offs_y );

		// 画像：矢印
		m_DispObj[(int)DispObjID.Spr_Allow].
			onInit_Sprite( SpriteListID.Main_Interface_2, 654,
						   782f, 358f );

		// インジケータ：プレイヤーステータス
		m_Indicator_PlayerStatus = new Indicator_PlayerStatus();
		// Each indicator is created, initialised, placed in the right-hand column and opened. The
		// status panel is at y 90, SimpleInfo1 at y 206 and SimpleInfo2 at y 370.
		m_Indicator_PlayerStatus.onInit();
		m_Indicator_PlayerStatus.setPos( 616f, 90f );
		m_Indicator_PlayerStatus.open();

		// インジケータ：シンプルな情報１
		m_Indicator_SimpleInfo1 = new Indicator_SimpleInfo();
		m_Indicator_SimpleInfo1.onInit();
		m_Indicator_SimpleInfo1.setPos( 616f, 206f );
		m_Indicator_SimpleInfo1.open();
		m_Indicator_SimpleInfo1.setVisibleExpendHaveNum( true );

		// インジケータ：シンプルな情報２
		m_Indicator_SimpleInfo2 = new Indicator_SimpleInfo();
		m_Indicator_SimpleInfo2.onInit();
		m_Indicator_SimpleInfo2.setPos( 616f, 370f );
		m_Indicator_SimpleInfo2.open();
		m_Indicator_SimpleInfo2.setVisibleExpendHaveNum( true );

		// リスト：アイテム
		m_ItemList = new UIItemList();
		m_ItemList.onInit();

		// カーソルフレーム
		m_CursorFrame = new CursorFrame();
		// The frame takes the 88 by 88 button size with the same true flag used for immediate
		// moves, so later changeCursor calls only change its position.
		m_CursorFrame.onInit( CursorFrame.Type.Common, SpriteListID.Main_Interface_3 );
		m_CursorFrame.startChange_Size( 88, 88, true );
	}

	//----------------------------------------------------------
	// 画像関連の破棄
	//----------------------------------------------------------
	private void exitSprite()
	{
		int i;

		// 表示物の破棄
		if(m_DispObj != null)
		{
			// Each member is checked for null before release and set to null afterwards, so
			// exitSprite still runs if onExit comes before initSprite built anything.
			for(i = 0; i < m_DispObj.Length; i++)
			{
				if(m_DispObj[i] != null)
				{
					m_DispObj[i].onExit();
					m_DispObj[i] = null;
				}
			}
			m_DispObj = null;
		}

		// インジケータ：プレイヤーステータス
		if ( m_Indicator_PlayerStatus != null )
		{
			m_Indicator_PlayerStatus.onExit();
			m_Indicator_PlayerStatus = null;
		}

		// インジケータ：シンプルな情報１
		if ( m_Indicator_SimpleInfo1 != null )
		{
			m_Indicator_SimpleInfo1.onExit();
			m_Indicator_SimpleInfo1 = null;
		}

		// インジケータ：シンプルな情報２
		if ( m_Indicator_SimpleInfo2 != null )
		{
			m_Indicator_SimpleInfo2.onExit();
			m_Indicator_SimpleInfo2 = null;
		}

		// リスト：アイテム
		if ( m_ItemList != null )
		{
			m_ItemList.onExit();
			m_ItemList = null;
		}

		// カーソルフレーム
		if ( m_CursorFrame != null )
		{
			m_CursorFrame.onExit();
			m_CursorFrame = null;
		}
	}

	/// <summary>
	/// 状態変更
	/// </summary>
	/// <param name="state">状態</param>
	private void changeState( State state )
	{
		// m_Phase restarts at 0, so the Return state always begins with its fade step.
		m_State = state;
		m_Phase = 0;

		// 状態ごとに変更処理
		switch ( m_State )
		{
		// Back in category selection, the frame moves again, the list stops taking input and hides
		// its own frame, the status preview is cleared, and SimpleInfo2 and the arrow are hidden.
		case State.SelectCategory:
			m_CursorFrame.pause( false );
			m_ItemList.setActive( false );
			m_ItemList.setVisibleCursorFrame(false );
			m_Indicator_PlayerStatus.resetPlayerStatusData();
			m_Indicator_SimpleInfo2.setVisible( false );
			m_DispObj[(int)DispObjID.Spr_Allow].setVisible( false );
			break;
		case State.SelectList:
			// In list selection the category frame is paused and the list takes over.
			// updatePlayerStatusIndicator fills the preview and SimpleInfo2 from the highlighted
			// entry.
			m_CursorFrame.pause( true, 1.0f );
			m_ItemList.setActive( true );
			m_ItemList.setVisibleCursorFrame(true );
			updatePlayerStatusIndicator();
			m_Indicator_SimpleInfo2.setVisible( true );
			m_DispObj[(int)DispObjID.Spr_Allow].setVisible( true );
			break;
		}

		// ワーク初期化
		m_BlinkCounter = 0.0f;
		// With alpha 1, blinking stone slots start from their current state. Slots the highlighted
		// globe would drop show COLOR_NORMAL, and slots it would add show COLOR_INVALID.
		m_BlinkAlpha = 1.0f;

		// 魔晶石スロット色の更新
		m_bUpdateStoneSlotColor = true;

		// 詳細情報の更新
		updateDetailInfo();
	}

	//----------------------------------------------------------
	// 選択
	//----------------------------------------------------------
	private void updateState_SelectCategory()
	{
		// 戻る
		if ( TelvefenVirtualPad.isRelease( BtnID.Back ) )
		{
			// Back is checked before the busy test below, so the player can leave even while the
			// list is busy.
			TelvefenSoundMan.playSe( SeID.cancel );
			changeState( State.Return );
			return;
		}

		// リストのビジー状態を確認
		if ( m_ItemList.isBusyUI() )
		{
			// All tab and cursor input below waits while the list reports busy.
			return;
		}

		// L, R
		if ( TelvefenVirtualPad.isRelease( BtnID.L ) )
		{
			// L on the equip tab, or R on the skill tab, does nothing. The matching branch was
			// taken, so the cursor-movement else is skipped for that frame.
			if ( m_TabID != TabID.Equip )
			{
				changeTab( TabID.Equip, false );
				return;
			}
		}
		else if ( TelvefenVirtualPad.isRelease( BtnID.R ) )
		{
			if ( m_TabID != TabID.Skill )
			{
				changeTab( TabID.Skill, false );
				return;
			}
		}
		else
		{
		// カーソルを移動
		CursorID cursor = CursorID.Invalid;
		// cursor stays Invalid unless some input chooses a target. cursor_old is this tab's
		// remembered cursor.
		CursorID cursor_old = m_Cursor[(int)m_TabID];

		// タッチ処理
		if ( TelvefenTouch.isOn() || TelvefenTouch.isRelease() )
		{
			// Only the current tab's buttons and the list rows are tested, and the first released
			// button wins. Each break leaves the switch right away.
			switch ( m_TabID )
			{
			case TabID.Equip:
				if ( TelvefenVirtualPad.isRelease( BtnID.Common_03 ) )
				{
					cursor = CursorID.Globe;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_04 ) )
				{
					cursor = CursorID.Stone1;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_05 ) )
				{
					cursor = CursorID.Stone2;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_06 ) )
				{
					cursor = CursorID.Stone3;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_07 ) )
				{
					cursor = CursorID.Stone4;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_08 ) )
				{
					cursor = CursorID.Expend;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_13 ) )
				{
					cursor = CursorID.List1;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_14 ) )
				{
					cursor = CursorID.List2;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_15 ) )
				{
					cursor = CursorID.List3;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_16 ) )
				{
					cursor = CursorID.List4;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_17 ) )
				{
					cursor = CursorID.List5;
					break;
				}
				break;
			case TabID.Skill:
				if ( TelvefenVirtualPad.isRelease( BtnID.Common_09 ) )
				{
					cursor = CursorID.Skill1;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_10 ) )
				{
					cursor = CursorID.Skill2;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_11 ) )
				{
					cursor = CursorID.Skill3;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_12 ) )
				{
					cursor = CursorID.Skill4;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_13 ) )
				{
					cursor = CursorID.List1;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_14 ) )
				{
					cursor = CursorID.List2;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_15 ) )
				{
					cursor = CursorID.List3;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_16 ) )
				{
					cursor = CursorID.List4;
					break;
				}

				if ( TelvefenVirtualPad.isRelease( BtnID.Common_17 ) )
				{
					cursor = CursorID.List5;
					break;
				}
				break;
			}
		}

		// ボタン処理
		else
		{
			// 選択
			if ( TelvefenVirtualPad.isRelease( BtnID.Enter ) )
			{
				// Enter reselects the current cursor, which the code below treats as confirming
				// that category.
				cursor = cursor_old;
			}
			// 上
			else if ( TelvefenVirtualPad.isOnRepeat( BtnID.Up ) )
			{
				// The equip layout has Globe above the left stone column and Expend above the
				// right one, so Up from Globe wraps to Stone3 and Up from Stone1 goes to Globe.
				// Skill cursors only have two rows, so Up and Down give the same result.
				switch ( cursor_old )
				{
				case CursorID.Globe:   cursor = CursorID.Stone3; break;
				case CursorID.Stone1:  cursor = CursorID.Globe; break;
				case CursorID.Stone2:  cursor = CursorID.Expend; break;
				case CursorID.Stone3:  cursor = CursorID.Stone1; break;
				case CursorID.Stone4:  cursor = CursorID.Stone2; break;
				case CursorID.Expend:  cursor = CursorID.Stone4; break;
				case CursorID.Skill1:  cursor = CursorID.Skill3; break;
				case CursorID.Skill2:  cursor = CursorID.Skill4; break;
				case CursorID.Skill3:  cursor = CursorID.Skill1; break;
				case CursorID.Skill4:  cursor = CursorID.Skill2; break;
				}
			}
			// 下
			else if ( TelvefenVirtualPad.isOnRepeat( BtnID.Down ) )
			{
				// Down mirrors Up. Globe goes to Stone1, Stone3 wraps back to Globe, and Stone4
				// wraps to Expend.
				switch ( cursor_old )
				{
				case CursorID.Globe:   cursor = CursorID.Stone1; break;
				case CursorID.Stone1:  cursor = CursorID.Stone3; break;
				case CursorID.Stone2:  cursor = CursorID.Stone4; break;
				case CursorID.Stone3:  cursor = CursorID.Globe; break;
				case CursorID.Stone4:  cursor = CursorID.Expend; break;
				case CursorID.Expend:  cursor = CursorID.Stone2; break;
				case CursorID.Skill1:  cursor = CursorID.Skill3; break;
				case CursorID.Skill2:  cursor = CursorID.Skill4; break;
				case CursorID.Skill3:  cursor = CursorID.Skill1; break;
				case CursorID.Skill4:  cursor = CursorID.Skill2; break;
				}
			}
			// 左,右
			else if ( (TelvefenVirtualPad.isOnRepeat( BtnID.Left )) || (TelvefenVirtualPad.isOnRepeat( BtnID.Right )) )
			{
				// Each row has two entries, so Left and Right both swap to the other one: Globe
				// with Expend, Stone1 with Stone2, Stone3 with Stone4, Skill1 with Skill2, and
				// Skill3 with Skill4.
				switch ( cursor_old )
				{
				case CursorID.Globe:   cursor = CursorID.Expend; break;
				case CursorID.Stone1:  cursor = CursorID.Stone2; break;
				case CursorID.Stone2:  cursor = CursorID.Stone1; break;
				case CursorID.Stone3:  cursor = CursorID.Stone4; break;
				case CursorID.Stone4:  cursor = CursorID.Stone3; break;
				case CursorID.Expend:  cursor = CursorID.Globe; break;
				case CursorID.Skill1:  cursor = CursorID.Skill2; break;
				case CursorID.Skill2:  cursor = CursorID.Skill1; break;
				case CursorID.Skill3:  cursor = CursorID.Skill4; break;
				case CursorID.Skill4:  cursor = CursorID.Skill3; break;
				}
			}
		}

		// カーソルを変更
		if ( cursor != CursorID.Invalid )
		{
			// カーソル変更
			if ( cursor != cursor_old )
			{
				// A touched list row goes to the item list. cursor - List1 gives the row from 0 to
				// 4; for example, List3 gives 2.
				if ( (CursorID.List1 <= cursor) && (cursor <=  CursorID.List5) )
				{
					// リストが有効かチェック
					if ( isEnableSelect( cursor, cursor_old ) )
					{
						m_ItemList.getCursor();
						m_ItemList.getCursorOffset();

						// リストカーソルを変更
						bool bCursorChange
							= m_ItemList.setCursorRelative( (int)cursor - (int)CursorID.List1,
															true );
						// The list is entered only when setCursorRelative reports a change. The
						// sound and the state change depend on that result.
						if ( bCursorChange )
						{
							// 効果音
							TelvefenSoundMan.playSe( SeID.decide );

							// 状態変更
							changeState( State.SelectList );
						}
					}
				}
				else
				{
					// A different category button only moves the cursor. Entering its list takes a
					// second press on the same button or Enter, which arrives with cursor equal to
					// cursor_old.
					changeCursor( cursor, false );
				}
			}
			// 決定
			else
			{
				// リストが有効かチェック
				if ( isEnableSelect( cursor, cursor_old ) )
				{
					// 効果音
					TelvefenSoundMan.playSe( SeID.decide );

					// 状態変更
					changeState( State.SelectList );
				}
			}
		}
		}
	}

	//----------------------------------------------------------
	// リスト選択
	//----------------------------------------------------------
	private void updateState_SelectList()
	{
		// 戻る
		if ( TelvefenVirtualPad.isRelease( BtnID.Back ) )
		{
			// Back returns to category selection; changes already applied in this state stay
			// applied.
			TelvefenSoundMan.playSe( SeID.cancel );

			// カテゴリ選択へ
			changeState( State.SelectCategory );
		}
		// L, R
		else if ( TelvefenVirtualPad.isRelease( BtnID.L ) )
		{
			// L and R switch tabs and drop back to category selection, even when the requested tab
			// is already current.
			changeTab( TabID.Equip, false );
			changeState( State.SelectCategory );
		}
		else if ( TelvefenVirtualPad.isRelease( BtnID.R ) )
		{
			changeTab( TabID.Skill, false );
			changeState( State.SelectCategory );
		}
		else
		{
		// カテゴリ、リスト切り替えをチェック
		bool bCommonCheck = false;
		// bCvrCursor marks a list cursor move that needs a sound and a preview refresh.
		// bCommonCheck marks a confirm of the highlighted entry.
		bool bCvrCursor = false;
		if ( TelvefenTouch.isOn() || TelvefenTouch.isRelease() )
		{
			// リストのビジー状態を確認
			if ( !m_ItemList.isBusyUI() )
			{
				// Touching any category button moves the category cursor there and returns to
				// category selection in the same frame.
				CursorID touchCursor = CursorID.Invalid;

				// カテゴリ切り替えをチェック
				if ( TelvefenVirtualPad.isRelease( BtnID.Common_03 ) )
				{
					touchCursor = CursorID.Globe;
				}
				else if ( TelvefenVirtualPad.isRelease( BtnID.Common_04 ) )
				{
					touchCursor = CursorID.Stone1;
				}
				else if ( TelvefenVirtualPad.isRelease( BtnID.Common_05 ) )
				{
					touchCursor = CursorID.Stone2;
				}
				else if ( TelvefenVirtualPad.isRelease( BtnID.Common_06 ) )
				{
					touchCursor = CursorID.Stone3;
				}
				else if ( TelvefenVirtualPad.isRelease( BtnID.Common_07 ) )
				{
					touchCursor = CursorID.Stone4;
				}
				else if ( TelvefenVirtualPad.isRelease( BtnID.Common_08 ) )
				{
					touchCursor = CursorID.Expend;
				}
				else if ( TelvefenVirtualPad.isRelease( BtnID.Common_09 ) )
				{
					touchCursor = CursorID.Skill1;
				}
				else if ( TelvefenVirtualPad.isRelease( BtnID.Common_10 ) )
				{
					touchCursor = CursorID.Skill2;
				}
				else if ( TelvefenVirtualPad.isRelease( BtnID.Common_11 ) )
				{
					touchCursor = CursorID.Skill3;
				}
				else if ( TelvefenVirtualPad.isRelease( BtnID.Common_12 ) )
				{
					touchCursor = CursorID.Skill4;
				}

				if ( touchCursor != CursorID.Invalid )
				{
					changeCursor( touchCursor, false );
					changeState( State.SelectCategory );
				}

				// リスト切り替えをチェック
				if ( m_State == State.SelectList )
				{
					// List rows are tested only if no category touch above has already left this
					// state.
					touchCursor = CursorID.Invalid;
					if ( TelvefenVirtualPad.isRelease( BtnID.Common_13 ) )
					{
						touchCursor = CursorID.List1;
					}
					else if ( TelvefenVirtualPad.isRelease( BtnID.Common_14 ) )
					{
						touchCursor = CursorID.List2;
					}
					else if ( TelvefenVirtualPad.isRelease( BtnID.Common_15 ) )
					{
						touchCursor = CursorID.List3;
					}
					else if ( TelvefenVirtualPad.isRelease( BtnID.Common_16 ) )
					{
						touchCursor = CursorID.List4;
					}
					else if ( TelvefenVirtualPad.isRelease( BtnID.Common_17 ) )
					{
						touchCursor = CursorID.List5;
					}

					if ( touchCursor != CursorID.Invalid )
					{
						int focus = m_ItemList.getCursor();
						int offset = m_ItemList.getCursorOffset();
						// Converts the list's absolute cursor into a visible row. For example,
						// with cursor 7 and offset 5 the focused row is List1 + 2 = List3.
						CursorID dispFocus = (CursorID)((int)CursorID.List1 + focus - offset);
						if ( touchCursor != dispFocus )
						{
							// Touching a different row moves the list cursor. Touching the focused
							// row confirms it, the same as Enter.
							bCvrCursor = m_ItemList.setCursorRelative( (int)touchCursor - (int)CursorID.List1, false );
						}
						else
						{
							bCommonCheck = true;
						}
					}
				}
			}
		}
		else if ( TelvefenVirtualPad.isRelease( BtnID.Enter ) )
		{
			bCommonCheck = true;
		}
		else if ( TelvefenVirtualPad.isOnRepeat( BtnID.Up ) )
		{
			// 上
			bCvrCursor = m_ItemList.moveCursor( 2, false );
		}
		else if ( TelvefenVirtualPad.isOnRepeat( BtnID.Down ) )
		{
			// 下
			bCvrCursor = m_ItemList.moveCursor( 3, false );
		}

		// 更新
		if ( (bCvrCursor) || (m_ItemList.getCursor() != m_ItemList.getCursorPrev()) )
		{
			// The preview and blink are refreshed after a touch move, or whenever the list cursor
			// differs from its previous value. The second test also covers moves made by Up and
			// Down.
			updatePlayerStatusIndicator();

			// ワーク初期化
			m_BlinkCounter = 0.0f;
			m_BlinkAlpha = 1.0f;
		}

		// 効果音
		if ( bCvrCursor )
		{
			// 効果音
			TelvefenSoundMan.playSe( SeID.cursor_1 );
		}

		// 共通チェック
		if ( bCommonCheck )
		{
			// 選択処理
			bool bAlert = false;
			// The remembered category cursor decides what the confirmed entry is applied to.
			CursorID cursor = m_Cursor[(int)m_TabID];
			UiObject_Common listObj = m_ItemList.getCurrentObject();
			PlayerStatusData psd = PlayData.getPlayerStatusData();
			switch ( cursor )
			{
			// 地球器装着（装着、外す共通）
			case CursorID.Globe:
				{
					// The entry's object ID is used as an index into the globe inventory list.
					int objectID = listObj.getObjectID();
					ItemList itemList = PlayData.getItemList( ItemType.GLOBE );
					ItemData itemData = itemList.getItemDataFromIndex( objectID );
					// The globe swap runs only when isEnableEquipGlobe allows it; otherwise bAlert
					// is set and the alert below is shown.
					if ( psd.isEnableEquipGlobe( itemData ) )
					{
						// The item is copied into the work buffer before it is removed from the
						// inventory, and that copy is what equipGlobe receives.
						m_ItemDataWork.copy( itemData );
						itemList.removeItemFromIndex( objectID );
						psd.equipGlobe( m_ItemDataWork );
						m_ItemList.resetItemList( false );

						// 効果音
						TelvefenSoundMan.playSe( SeID.equip );

						// セーブ要求
						m_bRequestSave = true;
					}
					else
					{
						bAlert = true;
					}
				}
				break;

			// 魔晶石１～４装着(外す共通）
			case CursorID.Stone1:
			case CursorID.Stone2:
			case CursorID.Stone3:
			case CursorID.Stone4:
				{
					// The slot runs from 0 to 3; for example, Stone4 - Stone1 = 3.
					int slot = (int)cursor - (int)CursorID.Stone1;
					// Any entry other than the Unequip entry moves that stone from the inventory
					// into this slot.
					if ( listObj.getType() != UiObject_Common.Type.Unequip )
					{
						int objectID = listObj.getObjectID();
						ItemList itemList = PlayData.getItemList( ItemType.STONE );
						m_ItemDataWork.copy( itemList.getItemDataFromIndex( objectID ) );
						itemList.removeItemFromIndex( objectID );

						psd.equipStone( slot, m_ItemDataWork );
						m_ItemList.resetItemList( true );

						// 効果音
						TelvefenSoundMan.playSe( SeID.equip );

						// セーブ要求
						m_bRequestSave = true;

					}
					else
					{
						// Removing a stone equips a cleared ItemData into the slot, and only when
						// isEnableUnequipStone allows it.
						if ( psd.isEnableUnequipStone() )
						{
							m_ItemDataWork.clear();
							psd.equipStone( slot, m_ItemDataWork );
							m_ItemList.resetItemList( false );

							// 効果音
							TelvefenSoundMan.playSe( SeID.unequip );

							// セーブ要求
							m_bRequestSave = true;
						}
						else
						{
							bAlert = true;
						}
					}
				}
				break;

			// 消費アイテム
			case CursorID.Expend:
				{
					// For expendables, the entry's object ID is cast to ExpendItemID and equipped
					// directly, with no inventory removal.
					ExpendItemID expendItem = (ExpendItemID)listObj.getObjectID();
					PlayData.getPlayerStatusData().equipExpendItem( expendItem );

					// 効果音
					TelvefenSoundMan.playSe( SeID.equip );

					// セーブ要求
					m_bRequestSave = true;
				}
				break;

			// スキル
			case CursorID.Skill1:
			case CursorID.Skill2:
			case CursorID.Skill3:
			case CursorID.Skill4:
				{
					SkillID skillID = listObj.getSkillID();
					// Skill buttons map to ActionGrade by position, Skill1 to grade 0 through
					// Skill4 to grade 3.
					ActionGrade grade = (ActionGrade)((int)cursor - (int)CursorID.Skill1);
					PlayData.setSkillID( grade, skillID );

					// 効果音
					TelvefenSoundMan.playSe( SeID.equip );

					// セーブ要求
					m_bRequestSave = true;
				}
				break;
			}

			// 情報の更新
			if ( !bAlert )
			{
				// After a successful change, stats and icons are refreshed and the list closes.
				// After a failure the list stays open behind the alert.
				updateInfo();

				// カテゴリ選択へ
				changeState( State.SelectCategory );
			}
			else
			{
				startAlert( DBParam.getText( TextID.WantItemSpaceUnequip ));
			}
		}
		}

		// 地球器リスト表示時は点滅処理を行う。
		if ( m_State == State.SelectList )
		{
			// While globes are listed, the stone slot colours animate to show which slots the
			// highlighted globe would add or remove.
			if ( m_ListID == ListID.Globe )
			{
				if ( m_State == State.SelectList )
				{
					// The counter wraps at 360. The cosine clamped to 0..1 gives alpha 1 at 0
					// degrees, falls to 0 at 90, stays at 0 up to 270 and rises back to 1 at 360.
					m_BlinkCounter += TelvefenSystem.getFrameTimeF() * BLINK_SPEED;
					if ( m_BlinkCounter >= 360.0f )
					{
						m_BlinkCounter -= 360.0f;
					}
					m_BlinkAlpha = TelvefenUtility.LIMIT_F( FMath.Cos( TelvefenUtility.DegToRad( m_BlinkCounter ) ), 0.0f, 1.0f );
				}

				// The recolour is requested every frame in the globe list so the colours follow
				// the changing alpha.
				m_bUpdateStoneSlotColor = true;
			}
		}
		
	}

	//----------------------------------------------------------
	// 戻る
	//----------------------------------------------------------
	private void updateState_Return()
	{
		// Phases run one step per update: start the fade, wait until the filter finishes, save if
		// anything changed, then hand over to the main menu.
		switch ( m_Phase )
		{
		// フェード開始
		case 0:
			ScreenFilter.getInstance().startFadeIn_Time( ScreenFilter.Type.All, 0.2f );
			m_Phase++;
			break;

		// フェード待ち
		case 1:
			if ( ScreenFilter.getInstance().isEndAll() )
			{
				m_Phase++;
			}
			break;

		// セーブ処理
		case 2:
			if ( m_bRequestSave )
			{
				// A failed save is reported through the parent's system alert, but the phase still
				// advances to the transition.
				SaveData.Result saveResult = SaveData.save();
				if ( saveResult != SaveData.Result.Success )
				{
					// ファイル関係のエラーなら
					m_ParentTask.startSystemAlert( DBParam.getText(TextID.SaveError_), saveResult );
				}
			}
			m_Phase++;
			break;

		// 遷移
		case 3:
			// The next sequence is set before end(), so the parent knows where to go when this
			// task finishes.
			m_ParentTask.setNextSequence( SequenceID.MainMenu, 0 );
			end();
			break;
		}
	}

	//----------------------------------------------------------
	// 警告
	//----------------------------------------------------------
	private void startAlert( string str )
	{
		// The message window is a shared instance. m_bAlert stays true until updateAlert sees the
		// window finish.
		MessageWindow mw = MessageWindow.getInstance();
		mw.setAlert( str );
		mw.open();

		TelvefenSoundMan.playSe( SeID.error_01 );

		// フラグセット
		m_bAlert = true;
	}

	private void updateAlert()
	{
		if ( !m_bAlert )
		{
			return;
		}

		MessageWindow mw = MessageWindow.getInstance();
		if ( mw.isEnd() )
		{
			// Clearing the flag lets onUpdate resume the current state handler on the next frame.
			m_bAlert = false;
		}
	}

	/// <summary>
	/// タブ切り替え
	/// </summary>
	/// <param name="tab_id">タブID</param>
	private void changeTab( TabID tab_id, bool bNow )
	{
		// バーチャルパッド切り替え
		bool bEquip = (tab_id == TabID.Equip);
		// Only the selected tab's category buttons stay valid, because both tabs' hit boxes share
		// screen space.
		bool bSkill = (tab_id == TabID.Skill);
		TelvefenVirtualPad.setValidFlag( BtnID.Common_03, bEquip );
		TelvefenVirtualPad.setValidFlag( BtnID.Common_04, bEquip );
		TelvefenVirtualPad.setValidFlag( BtnID.Common_05, bEquip );
		TelvefenVirtualPad.setValidFlag( BtnID.Common_06, bEquip );
		TelvefenVirtualPad.setValidFlag( BtnID.Common_07, bEquip );
		TelvefenVirtualPad.setValidFlag( BtnID.Common_08, bEquip );
		TelvefenVirtualPad.setValidFlag( BtnID.Common_09, bSkill );
		TelvefenVirtualPad.setValidFlag( BtnID.Common_10, bSkill );
		TelvefenVirtualPad.setValidFlag( BtnID.Common_11, bSkill );
		TelvefenVirtualPad.setValidFlag( BtnID.Common_12, bSkill );

		// カテゴリボタンの表示設定
		m_DispObj[(int)DispObjID.Panel_Ctg_Weapon].setVisible( bEquip );
		m_DispObj[(int)DispObjID.Panel_Ctg_Weapon_Btn].setVisible( bEquip );
		m_DispObj[(int)DispObjID.Spr_Ctg_Weapon_Icon].setVisible( bEquip );

		m_DispObj[(int)DispObjID.Panel_Ctg_Expend].setVisible( bEquip );
		m_DispObj[(int)DispObjID.Panel_Ctg_Expend_Btn].setVisible( bEquip );
		m_DispObj[(int)DispObjID.Spr_Ctg_Expend_Icon].setVisible( bEquip );
		m_DispObj[(int)DispObjID.Spr_Ctg_Expend_HaveNum].setVisible( bEquip );

		m_DispObj[(int)DispObjID.Panel_Ctg_Stone].setVisible( bEquip );
		m_DispObj[(int)DispObjID.Panel_Ctg_Stone_Btn_1].setVisible( bEquip );
		m_DispObj[(int)DispObjID.Panel_Ctg_Stone_Btn_2].setVisible( bEquip );
		m_DispObj[(int)DispObjID.Panel_Ctg_Stone_Btn_3].setVisible( bEquip );
		m_DispObj[(int)DispObjID.Panel_Ctg_Stone_Btn_4].setVisible( bEquip );
		m_DispObj[(int)DispObjID.Spr_Ctg_Stone_Icon_1].setVisible( bEquip );
		m_DispObj[(int)DispObjID.Spr_Ctg_Stone_Icon_2].setVisible( bEquip );
		m_DispObj[(int)DispObjID.Spr_Ctg_Stone_Icon_3].setVisible( bEquip );
		m_DispObj[(int)DispObjID.Spr_Ctg_Stone_Icon_4].setVisible( bEquip );

		m_DispObj[(int)DispObjID.Panel_Ctg_Skill].setVisible( bSkill );
		m_DispObj[(int)DispObjID.Panel_Ctg_Skill_Btn_1].setVisible( bSkill );
		m_DispObj[(int)DispObjID.Panel_Ctg_Skill_Btn_2].setVisible( bSkill );
		m_DispObj[(int)DispObjID.Panel_Ctg_Skill_Btn_3].setVisible( bSkill );
		m_DispObj[(int)DispObjID.Panel_Ctg_Skill_Btn_4].setVisible( bSkill );
		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Icon_1].setVisible( bSkill );
		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Icon_2].setVisible( bSkill );
		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Icon_3].setVisible( bSkill );
		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Icon_4].setVisible( bSkill );
		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Level_1].setVisible( bSkill );
		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Level_2].setVisible( bSkill );
		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Level_3].setVisible( bSkill );
		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Level_4].setVisible( bSkill );
		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Grade_1].setVisible( bSkill );
		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Grade_2].setVisible( bSkill );
		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Grade_3].setVisible( bSkill );
		m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Grade_4].setVisible( bSkill );

		// タブボタンの切り替え設定
		switch ( tab_id )
		{
		case TabID.Equip:
			// The active tab sprite takes COLOR_ACTIVE and the other takes COLOR_INACTIVE.
			m_DispObj[(int)DispObjID.Spr_Btn_Tab_Equip].setColor( AppDef.COLOR_ACTIVE );
			m_DispObj[(int)DispObjID.Spr_Btn_Tab_Skill].setColor( AppDef.COLOR_INACTIVE );			
			break;
		case TabID.Skill:
			m_DispObj[(int)DispObjID.Spr_Btn_Tab_Equip].setColor( AppDef.COLOR_INACTIVE );
			m_DispObj[(int)DispObjID.Spr_Btn_Tab_Skill].setColor( AppDef.COLOR_ACTIVE );
			break;
		}

		// タブ変更
		m_TabID = tab_id;
		if ( !bNow )
		{
			// The sound plays only for player-driven switches; the first setup during load passes
			// bNow true.
			TelvefenSoundMan.playSe( SeID.cursor_2 );
		}
		// The tab's remembered cursor is reapplied with bNow true. This reloads the list for that
		// category and snaps the frame into place without a cursor sound.
		changeCursor( m_Cursor[(int)m_TabID], true );

		// プレイヤーステータスインジケータを更新
		updatePlayerStatusIndicator();
	}

	/// <summary>
	/// カーソル切り替え
	/// </summary>
	/// <param name="cursor">カーソルID</param>
	private void changeCursor( CursorID cursor, bool bNow )
	{
		// 枠
		bool bActive = false;
		// objID, listID and ctgID are filled for each category. bActive stays false except for
		// stones, where it is true when the slot already holds a valid stone.
		DispObjID objID = DispObjID.Invalid;
		ListID listID	= ListID.Invalid;
		CategoryID ctgID = CategoryID.Invalid;
		switch ( cursor )
		{
		// 地球器
		case CursorID.Globe:
			objID	= DispObjID.Panel_Ctg_Weapon_Btn;
			ctgID	= CategoryID.Globe;
			listID	= ListID.Globe;
			break;

		// 魔晶石１～４
		case CursorID.Stone1:
		case CursorID.Stone2:
		case CursorID.Stone3:
		case CursorID.Stone4:
			switch ( cursor )
			{
			case CursorID.Stone1: objID = DispObjID.Panel_Ctg_Stone_Btn_1; ctgID = CategoryID.Stone1; break;
			case CursorID.Stone2: objID = DispObjID.Panel_Ctg_Stone_Btn_2; ctgID = CategoryID.Stone2; break;
			case CursorID.Stone3: objID = DispObjID.Panel_Ctg_Stone_Btn_3; ctgID = CategoryID.Stone3; break;
			case CursorID.Stone4: objID = DispObjID.Panel_Ctg_Stone_Btn_4; ctgID = CategoryID.Stone4; break;
			}
			listID	= ListID.Stone;

			// 魔晶石の所持チェック
			{
				int slot = (int)cursor - (int)CursorID.Stone1;
				ItemData stoneData = PlayData.getPlayerStatusData().getEquipStone( slot );
				// bActive is compared with isEnableUnequip below and passed to setItemList, so a
				// filled slot gives a stone list with the unequip setting on.
				bActive = stoneData.isValid();
			}
			break;

		// 消費アイテム
		case CursorID.Expend:
			objID	= DispObjID.Panel_Ctg_Expend_Btn;
			ctgID	= CategoryID.Expend;
			listID	= ListID.Expend;
			break;

		// スキル
		case CursorID.Skill1:
		case CursorID.Skill2:
		case CursorID.Skill3:
		case CursorID.Skill4:
			switch ( cursor )
			{
			case CursorID.Skill1: objID = DispObjID.Panel_Ctg_Skill_Btn_1; ctgID = CategoryID.Skill1; break;
			case CursorID.Skill2: objID = DispObjID.Panel_Ctg_Skill_Btn_2; ctgID = CategoryID.Skill2; break;
			case CursorID.Skill3: objID = DispObjID.Panel_Ctg_Skill_Btn_3; ctgID = CategoryID.Skill3; break;
			case CursorID.Skill4: objID = DispObjID.Panel_Ctg_Skill_Btn_4; ctgID = CategoryID.Skill4; break;
			}
			listID	= ListID.Skill;
			break;
		}

		// カーソルフレームの位置を変更
		bool bImmediate = bNow || (m_Cursor[(int)m_TabID] == CursorID.Invalid );
		// The frame jumps when bNow is set or no cursor was remembered yet; otherwise it moves
		// toward the button. m_Cursor is read here before it is overwritten below.
		Vector3 pos = m_DispObj[(int)objID].getPosOffset();
		m_CursorFrame.startChange_Pos( pos.X, pos.Y, bImmediate );

		// カテゴリ更新
		if ( ctgID != CategoryID.Invalid )
		{
			// Left unchanged when the cursor matched no category.
			m_CategoryID = ctgID;
		}

		// リスト変更
		if ( (listID != m_ListID) || (m_ItemList.isEnableUnequip() != bActive) )
		{
			// リスト変更
			m_ListID = listID;
			// The list is rebuilt when the list type changes, or between stone slots when the
			// unequip setting flips. For example, moving from a filled Stone1 to an empty Stone2
			// rebuilds the stone list.
			UIItemList.Type itemlstType = UIItemList.Type.Invalid;
			switch ( m_ListID )
			{
			case ListID.Globe:		itemlstType = UIItemList.Type.Have_Globe;		break;
			case ListID.Stone:		itemlstType = UIItemList.Type.Have_Stone;		break;
			case ListID.Expend:		itemlstType = UIItemList.Type.Have_Expend;		break;
			case ListID.Skill:		itemlstType = UIItemList.Type.Have_Skill;		break;
			}
			// An unmatched ListID leaves the type as Invalid, which is what gets passed here in
			// that case.
			m_ItemList.setItemList( itemlstType, bActive );
		}

		// カーソル位置更新
		m_Cursor[(int)m_TabID] = cursor;

		// 効果音
		if ( !bNow )
		{
			// Sound only for player-driven moves; initial and tab-switch placements pass bNow
			// true.
			TelvefenSoundMan.playSe( SeID.cursor_1 );
		}

		// 詳細情報の更新
		updateDetailInfo();
	}

	/// <summary>
	/// Decides whether a category or list row may be entered. It is never allowed with an empty
	/// list, and not for a stone slot the equipped globe does not provide.
	/// </summary>
	private bool isEnableSelect( CursorID cursor, CursorID cursor_old )
	{
		// 中身が無い時はリストが選択できない
		if ( m_ItemList.getObjectNum() <= 0 )
		{
			return false;
		}

		// リストの時は、現在のカーソルで確認するように書き換える。
		if ( cursor == CursorID.List1 || cursor == CursorID.List2 || cursor == CursorID.List3 ||
			 cursor == CursorID.List4 || cursor == CursorID.List5 )
		{
			if ( cursor_old == CursorID.Stone1 || cursor_old == CursorID.Stone2 ||
			     cursor_old == CursorID.Stone3 || cursor_old == CursorID.Stone4 )
			{
				// A list row touched while a stone category is current is checked as that stone
				// slot.
				cursor = cursor_old;				
			}
		}

		// 魔晶石装着スロットが無い場合は装着できない。
		if ( cursor == CursorID.Stone1 || cursor == CursorID.Stone2 ||
			 cursor == CursorID.Stone3 || cursor == CursorID.Stone4 )
		{
			// 魔晶石装着スロットチェック
			ItemData globeData = PlayData.getPlayerStatusData().getEquipGlobe();
			int slotMax = globeData.getGlobeStoneSlot();
			int slotIndex = (int)cursor - (int)CursorID.Stone1;
			// slotIndex counts from 0, so a globe with 2 slots allows Stone1 and Stone2 but
			// rejects Stone3, whose index is 2.
			if ( slotMax <= slotIndex)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// 情報の更新
	/// </summary>
	private void updateInfo()
	{
		// 装着更新
		PlayerStatusData psd = PlayData.getPlayerStatusData();

		// 能力値の再計算
		PlayData.calcPlayerParam();
		// Parameters are recomputed before the status indicator and list refresh below, so both
		// read the values after the change.
		PlayData.resetPlayerParam();

		// プレイヤーステータスインジケータを更新
		m_Indicator_PlayerStatus.updateInfo();

		// リストを更新
		m_ItemList.updateInfo();

		// 地球器
		ItemData globeData = psd.getEquipGlobe();
		// The icon is rebuilt only when the equipped globe differs from the cached copy. No
		// database entry hides the icon.
		if ( !globeData.isEqual( m_ItemData_Globe ) )
		{
			DBItemData dbGlobe = globeData.getDB();
			if ( dbGlobe != null )
			{
				m_DispObj[(int)DispObjID.Spr_Ctg_Weapon_Icon].setSpriteDataID( dbGlobe.m_SpriteDataID );
			}
			m_DispObj[(int)DispObjID.Spr_Ctg_Weapon_Icon].setVisible( (dbGlobe != null) );
			m_ItemData_Globe.copy( globeData );
		}

		// 魔晶石
		for ( int i = 0 ; i < m_ItemData_Stone.Length ; i++ )
		{
			ItemData stoneData = psd.getEquipStone( i );
			if ( !stoneData.isEqual( m_ItemData_Stone[i] ) )
			{
				DBItemData dbItem = stoneData.getDB();
				if ( dbItem != null )
				{
					// The stone icon for slot i is Spr_Ctg_Stone_Icon_1 + i, which relies on the
					// four icon IDs being consecutive.
					m_DispObj[(int)DispObjID.Spr_Ctg_Stone_Icon_1 + i].setSpriteDataID( dbItem.m_SpriteDataID );
				}
				m_DispObj[(int)DispObjID.Spr_Ctg_Stone_Icon_1 + i].setVisible( (dbItem != null) );
				m_ItemData_Stone[i].copy( stoneData );
			}
		}

		// 消費アイテム
		ExpendItemID expeItemID = psd.getEquipExpendItem();
		if ( expeItemID != m_ExpendItemID )
		{
			DBItemData dbExpItem = DBParam.getItemData( PlayData.getItemIDFromExpendItemID( expeItemID ) );
			if ( dbExpItem != null )
			{
				m_DispObj[(int)DispObjID.Spr_Ctg_Expend_Icon].setSpriteDataID( dbExpItem.m_SpriteDataID );

				int haveNum = PlayData.getExpendItemHaveNum( expeItemID );
				// The held count is added to a base sprite ID, so each count selects its own
				// sprite. It is refreshed only when the equipped expend item changes.
				m_DispObj[(int)DispObjID.Spr_Ctg_Expend_HaveNum].setSpriteDataID( 932 + haveNum );
			}
			m_DispObj[(int)DispObjID.Spr_Ctg_Expend_Icon].setVisible( (dbExpItem != null) );
			m_DispObj[(int)DispObjID.Spr_Ctg_Expend_HaveNum].setVisible( (dbExpItem != null) );
			m_ExpendItemID = expeItemID;
		}

		// スキル
		for ( int i = 0 ; i < m_SkillID.Length ; i++ )
		{
			// ActionGrade i matches skill button i + 1, the same mapping used when a skill is set.
			SkillID skillID = PlayData.getSkillIDFromActionGrade( (ActionGrade)i );
			if ( skillID != m_SkillID[i] )
			{
				DBSkillData dbSkill = DBParam.getSkillData( skillID );
				if ( dbSkill != null )
				{
					m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Icon_1 + i].setSpriteDataID( dbSkill.m_SpriteDataID );
					// The level sprite is a base ID plus level minus one, so level 1 uses the base
					// ID itself.
					m_DispObj[(int)DispObjID.Spr_Ctg_Skill_Level_1 + i].setSpriteDataID( 783 + dbSkill.m_Level - 1 );
				}
				m_SkillID[i] = skillID;
			}
		}
	}

	/// <summary>
	/// 詳細情報を更新
	/// </summary>
	private void updateDetailInfo()
	{
		// カーソル取得
		CursorID cursor = m_Cursor[(int)m_TabID];

		// Uses the tab's remembered cursor, so SimpleInfo1 always describes what is equipped in
		// the focused category.
		PlayerStatusData psd = PlayData.getPlayerStatusData();

		switch ( cursor )
		{
		case CursorID.Globe:
			{
				ItemData globeData	= psd.getEquipGlobe();
				m_Indicator_SimpleInfo1.setType( Indicator_SimpleInfo.Type.Globe );
				m_Indicator_SimpleInfo1.setItemData( globeData );
				m_Indicator_SimpleInfo1.setVisible( true );
			}
			break;

		case CursorID.Stone1:
		case CursorID.Stone2:
		case CursorID.Stone3:
		case CursorID.Stone4:
			{
				int slot = (int)cursor - (int)CursorID.Stone1;
				// A stone slot the globe does not enable hides SimpleInfo1 instead of showing
				// empty data.
				bool bEnableSlot = psd.isEnableStoneSlot( slot );
				if ( bEnableSlot )
				{
					ItemData stoneData	= psd.getEquipStone( slot );
					m_Indicator_SimpleInfo1.setType( Indicator_SimpleInfo.Type.Stone );
					m_Indicator_SimpleInfo1.setItemData( stoneData );
				}
				m_Indicator_SimpleInfo1.setVisible( bEnableSlot );
			}
			break;

		case CursorID.Expend:
			{
				ExpendItemID itemID = psd.getEquipExpendItem();
				m_Indicator_SimpleInfo1.setType( Indicator_SimpleInfo.Type.Expend );
				m_Indicator_SimpleInfo1.setExpendItemID( itemID );
				m_Indicator_SimpleInfo1.setVisible( true );
			}
			break;

		case CursorID.Skill1:
		case CursorID.Skill2:
		case CursorID.Skill3:
		case CursorID.Skill4:
			{
				ActionGrade grade = (ActionGrade)((int)cursor - (int)CursorID.Skill1);
				SkillID skillID = PlayData.getSkillIDFromActionGrade( grade );
				m_Indicator_SimpleInfo1.setType( Indicator_SimpleInfo.Type.Skill );
				m_Indicator_SimpleInfo1.setSkillID( skillID );
				m_Indicator_SimpleInfo1.setVisible( true );
			}
			break;
		}
	}

	/// <summary>
	/// プレイヤーステータスインジケータ更新
	/// </summary>
	private void updatePlayerStatusIndicator()
	{
		// クリア
		m_Indicator_PlayerStatus.resetPlayerStatusData();

		// リスト選択時のみ
		if ( m_State == State.SelectList )
		{
			// 装着判定
			if ( m_ListID == ListID.Globe )
			{
				// Outside SelectList only the reset runs, so the status panel shows current values
				// with no preview. In the globe list it previews the highlighted globe.
				UiObject_Common listObj = m_ItemList.getCurrentObject();
				if ( listObj != null )
				{
					m_Indicator_PlayerStatus.setTryEquipGlobe( listObj.getItemData() );
				}
			}
			else if ( m_ListID == ListID.Stone )
			{
				CursorID stoneCursor = m_Cursor[(int)m_TabID];
				// The slot comes from the remembered stone cursor; for example, Stone2 gives slot
				// 1.
				int slot = (int)stoneCursor - (int)CursorID.Stone1;
				UiObject_Common listObj = m_ItemList.getCurrentObject();
				if ( listObj != null )
				{
					m_Indicator_PlayerStatus.setTryEquipStone( slot, listObj.getItemData() );
				}
			}

			// シンプルインジケータ表示
			{
				// SimpleInfo2 mirrors the highlighted entry. Skills pass a SkillID, and the other
				// list types pass the entry's ItemData.
				UiObject_Common listObj = m_ItemList.getCurrentObject();
				if ( listObj != null )
				{
					switch( m_ListID )
					{
					case ListID.Globe:
						m_Indicator_SimpleInfo2.setType( Indicator_SimpleInfo.Type.Globe );
						m_Indicator_SimpleInfo2.setItemData( listObj.getItemData() );
						break;
					case ListID.Stone:
						m_Indicator_SimpleInfo2.setType( Indicator_SimpleInfo.Type.Stone );
						m_Indicator_SimpleInfo2.setItemData( listObj.getItemData() );
						break;
					case ListID.Expend:
						m_Indicator_SimpleInfo2.setType( Indicator_SimpleInfo.Type.Expend );
						m_Indicator_SimpleInfo2.setItemData( listObj.getItemData() );
						break;
					case ListID.Skill:
						m_Indicator_SimpleInfo2.setType( Indicator_SimpleInfo.Type.Skill );
						m_Indicator_SimpleInfo2.setSkillID( listObj.getSkillID() );
						break;
					}
				}
			}
		}
	}

	// 魔晶石スロット色の設定
	private void setupStoneSlotColor()
	{
		// While browsing globes, each of the four slots is coloured by comparing the equipped
		// globe's slot count with the highlighted globe's.
		if ( (m_ListID == ListID.Globe) && (m_State == State.SelectList) )
		{
			UiObject_Common listObj = m_ItemList.getCurrentObject();
			if ( listObj != null )
			{
				int slotMax = (PlayData.getPlayerStatusData().getEquipGlobe().getGlobeStoneSlot());
				int slotLimit = listObj.getItemData().getGlobeStoneSlot();
				for ( int i = 0 ; i < 4 ; i++ )
				{
					Vector4 color = TelvefenWork.Vector4.work1;
					// Slots both globes have stay normal. Slots only the equipped globe has fade
					// toward invalid as alpha falls, and slots only the highlighted globe has fade
					// toward normal. For example, equipped 2 and highlighted 3 gives slots 0 and 1
					// normal, slot 2 blinking, and slot 3 invalid.
					if ( (i < slotMax) && (i < slotLimit) )
					{
						color = ItemDef.COLOR_NORMAL;
					}
					else if ( (i < slotMax) )
					{
						Vector4.Lerp( ref ItemDef.COLOR_INVALID, ref ItemDef.COLOR_NORMAL,
									  m_BlinkAlpha,
									  out color );
					}
					else if ( (i < slotLimit) )
					{
						Vector4.Lerp( ref ItemDef.COLOR_NORMAL, ref ItemDef.COLOR_INVALID,
									  m_BlinkAlpha,
									  out color );
					}
					else
					{
						color = ItemDef.COLOR_INVALID;
					}
					// The button panel and its icon always receive the same colour.
					m_DispObj[(int)DispObjID.Panel_Ctg_Stone_Btn_1 + i].setColor( color );
					m_DispObj[(int)DispObjID.Spr_Ctg_Stone_Icon_1 + i].setColor( color );
				}
			}
		}
		else
		{
			// Outside the globe list, the colours simply show which of the four slots the equipped
			// globe provides.
			int slotMax = (PlayData.getPlayerStatusData().getEquipGlobe().getGlobeStoneSlot());
			for ( int i = 0 ; i < 4 ; i++ )
			{
				Vector4 color = TelvefenWork.Vector4.work1;
				if ( (i < slotMax) )
				{
					color = ItemDef.COLOR_NORMAL;
				}
				else
				{
					color = ItemDef.COLOR_INVALID;
				}
				m_DispObj[(int)DispObjID.Panel_Ctg_Stone_Btn_1 + i].setColor( color );
				m_DispObj[(int)DispObjID.Spr_Ctg_Stone_Icon_1 + i].setColor( color );
			}
		}
	}
}
