/*
 * Runs the shop screen, where the player buys and sells items with a Buy tab and a Sell tab.
 * onLoad moves through load phases: it prepares the BGM, registers touch areas on the virtual pad,
 * builds the sprites, item list and cursor frame, and then enters the SelectItem state. Each
 * onUpdate dispatches to one state handler. SelectItem picks an item category on the left.
 * SelectList picks and confirms an entry in the UIItemList, which changes PlayData money and
 * items. Return fades out, saves if any trade happened, and hands control back to the parent
 * SequenceMan. The per-tab cursor array, m_Category and m_ListID are shared by changeCategory and
 * changeCursor, and these decide which list UIItemList shows.
 */
using System;
using Sce.PlayStation.Core;					// Vector3

/// <summary>
/// 타스크:상점
/// </summary>
public class Task_Shop : TaskBase
{
	/** 선택 항목 */
	private enum CursorID
	{
		Invalid = -1,

		/// <summary>
		/// The four left-hand categories take the values 0 to 3. The cursor code does arithmetic on
		/// them, so their order matters.
		/// </summary>
		Globe,			/**< 구체 */
		Stone,			/**< 돌 */
		Expend,			/**< 소비 아이템 */
		Grimoire,		/**< 마도서 */

		/// <summary>
		/// List1 to List5 stand for the five visible list rows. Subtracting List1 gives a row
		/// offset from 0 to 4, which is passed to setCursorRelative.
		/// </summary>
		List1,
		List2,
		List3,
		List4,
		List5,

		Num,
	};

	//-------------------------------------------------------------
	// Variables
	//-------------------------------------------------------------
	/** 상태 */
	private State					m_State = State.Invalid;
	/** 버튼 배치용 아날로그 */
	private class BtnAssign
	{
		public const int		Return = 13;
		public const int		Tab_Buy = 10;
		public const int		Tab_Sell = 11;

		/// <summary>
		/// Globe to Grimoire must stay consecutive because setupVirtualPad and initSprite cast
		/// BtnAssign.Globe + i to BtnID. That covers the four category buttons, values 18 to 21.
		/// </summary>
		public const int		Globe = 18;
		public const int		Stone = 19;
		public const int		Expend = 20;
		public const int		Grimoire = 21;

		public const int		List1 = 25;
		public const int		List2 = 26;
		public const int		List3 = 27;
		public const int		List4 = 28;
		public const int		List5 = 29;
	}
	/// <summary>
	/// Degrees added to m_BlinkCounter per unit returned by getFrameTimeF. At 180, the counter
	/// wraps past 360 after 2 units.
	/// </summary>
	private const float			BLINK_SPEED = 180.0f;

	/** 상위 타스크 */
	private SequenceMan			m_ParentTask;
	/** 위상 */
	private int					m_Phase;
	/** 커서(탭 별 보관) */
	private CursorID[]				m_Cursor;
	/** 탭 */
	private Category				m_Category = Category.Invalid;

	/** 표시물 */
	private DispObject[]			m_DispObj;
	/** 번호 */
	private enum DispObjID
	{
		Invalid = -1,

		/// <summary>
		/// onRender draws m_DispObj in index order, so the order of these values is also the draw
		/// order.
		/// </summary>
		Spr_Bg,					// bg
		Spr_UpperBarBg,				// 상부 바
		Spr_Title,					// 타이틀 로고
		Spr_Chara,					// 캐릭터
		Spr_Btn_Return,				// 돌아가기
		Spr_Btn_Tab_Buy,			// 구입
		Spr_Btn_Tab_Sell,			// 판매

		Panel_Globe,			// 구체 배경
		Spr_Globe_Icon,			// @icon
		Spr_Globe_Text,			// 구체

		Panel_Stone,			// 돌 배경
		Spr_Stone_Icon,			// @icon
		Spr_Stone_Text,			// 돌

		Panel_Expend,			// 소비 아이템 배경
		Spr_Expend_Icon,			// @icon
		Spr_Expend_Text,			// 소비 아이템

		Panel_Grimoire,			// 마도서 배경
		Spr_Grimoire_Icon,			// @icon
		Spr_Grimoire_Text,			// 마도서

		Num,
	};

	/** 소재금화 표시용 수치 */
	private Indicator_Money		m_Indicator_Money;

	/** 상품 목록 */
	private UIItemList				m_ItemList;
	/** 아이템 목록용 번호 */
	private enum ListID
	{
		Invalid = -1,

		/// <summary>
		/// Sell has no Grimoire list. changeCursor maps a Grimoire cursor on the Sell tab to
		/// Sell_Expend.
		/// </summary>
		Buy_Globe,		/**< 구체(구입) */
		Buy_Stone,		/**< 돌(구입) */
		Buy_Expend,		/**< 소비 아이템(구입) */
		Buy_Grimoire,	/**< 마도서(구입) */

		Sell_Globe,		/**< 구체(판매) */
		Sell_Stone,		/**< 돌(판매) */
		Sell_Expend,	/**< 소비 아이템(판매) */

		Num,
	};
	/** 아이템 목록 번호 */
	private ListID					m_ListID = ListID.Invalid;

	/** 커서 틀 */
	private CursorFrame			m_CursorFrame;

	/** 구체 데이터 */
	private ItemData				m_ItemData_Globe;
	/** 돌 데이터 */
	private ItemData[]				m_ItemData_Stone;
	/** 마도서 */
	private SkillID[]				m_SkillID;
	/** 작업용 */
	private ItemData				m_ItemDataWork;

	/** 깜빡거림 카운터 */
	private float					m_BlinkCounter;
	/** 깜빡거림 알파 */
	private float					m_BlinkAlpha;

	/** 알림 출력 중?(S_SelectItem) */
	private bool					m_bAlert;

	/** 상품 구입/판매로 인한 저장 필요 여부 */
	private bool					m_bRequestSave;

	/** 상태 */
	private enum State
	{
		/// <summary>
		/// m_Phase restarts at 0 on every changeState, and only Return steps through phases.
		/// </summary>
		Invalid = -1,

		SelectItem,	// S_SelectItem : 상품 선택
		SelectList,	// S_SelectList : 상품 목록 선택
		Return,		// S_Return : 복귀

		Num,
	}
	/** 상태 - 구입/판매 */
	private enum Category
	{
		Invalid = -1,

		/// <summary>
		/// Buy = 0 and Sell = 1 are used directly as indices into the two-element m_Cursor array.
		/// </summary>
		Buy,		// Category_Buy
		Sell,		// Category_Sell

		Num,
	}

	// 로드:종류
	private enum LoadType
	{
		Invalid = -1,

		Common,

		Num
	};


	//-------------------------------------------------------------
	// Methods
	//-------------------------------------------------------------

	/**
	 * 생성자
	 * @param	parent		상위 타스크
	 */
	public Task_Shop(SequenceMan parent)
	{
		// Allocates four stone ItemData slots and four SkillIDs, all preset to SkillID.Invalid,
		// plus a single globe and work ItemData.
		m_ParentTask = parent;

		m_ItemData_Globe = new ItemData();
		m_ItemData_Stone = new ItemData[4];
		for (int i = 0; i < m_ItemData_Stone.Length; i++)
		{
			m_ItemData_Stone[i] = new ItemData();
		}
		m_SkillID = new SkillID[4];
		for (int i = 0; i < m_SkillID.Length; i++)
		{
			m_SkillID[i] = SkillID.Invalid;
		}
		m_ItemDataWork = new ItemData();
	}

	/**
	 * 초기화
	 */
	public override void onInit()
	{
		base.onInit();
		// loadStart only begins loading. The actual setup happens across later onLoad calls,
		// driven by m_LoadPhase.
		loadStart();
	}
	/**
	 * 종료
	 */
	public override void onExit()
	{
		exitSprite();
		// Sprites are released before sounds are stopped and the BGM unloaded. base.onExit runs
		// last.
		TelvefenSoundMan.stopAll(0.00f);
		TelvefenSoundMan.unloadBgmAll();
		base.onExit();
	}

	/**
	 * 로드
	 */
	public override void onLoad()
	{
		// Once loadEnd has been called, isLoading is false and this method does nothing.
		if (isLoading() == false)
		{
			return;
		}
		base.onLoad();
		// The phases are 0 (request shop BGM), 100 (wait until it is ready), 200 (build UI) and
		// 300 (wait 0.1 of load time, then start). A phase that is not ready breaks out and is
		// retried on the next call.
		switch (m_LoadPhase)
		{
		case 0:
			TelvefenSoundMan.loadBgm(BgmID.shop);

			m_LoadPhase = 100;
			break;
		case 100:
			if (TelvefenSoundMan.isReadyBgm() == false)
			{
				break;
			}

			m_LoadPhase = 200;
			break;
		case 200:
			// 가상 패드 버튼 설정
			setupVirtualPad();

			// 탭
			m_Category = Category.Buy;

			// One remembered cursor per tab, both starting on Globe, so that switching tabs
			// restores each tab's last choice.
			m_Cursor = new CursorID[2];
			m_Cursor[0] = CursorID.Globe;
			m_Cursor[1] = CursorID.Globe;

			// initSprite reads the button boxes registered by setupVirtualPad. changeCategory and
			// changeCursor below use the sprites, item list and cursor frame created here, so this
			// order is required.
			initSprite();

			// 항목 목록 업뎃
			updateInfo();

			// 기본탭은 구입
			changeCategory(Category.Buy, true);
			// 기본 항목은 구체
			changeCursor(CursorID.Globe, true);

			m_LoadPhase = 300;
			break;
		case 300:
			// Once at least 0.1 of load time has passed, the shop BGM starts looping, the Low
			// filter is cleared, and the fully opaque All filter begins fading out.
			if (getLoadTime() < 0.1f)
			{
				return;
			}

			TelvefenSoundMan.playBgm(0, 1.0f, true);

			ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.Low, 0.0f);
			ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.All, 1.0f);
			ScreenFilter.getInstance().startFadeOut_Time(ScreenFilter.Type.All, 0.1f, 0.20f);

			// The SelectItem state becomes active before loadEnd, so the first onUpdate already
			// has a valid state.
			changeState(State.SelectItem);

			loadEnd();
			break;
		}
	}

	/**
	 * 정보 갱신
	 */
	public override void onUpdate()
	{
		base.onUpdate();

		// 깜빡거림 카운터
		m_BlinkCounter += TelvefenSystem.getFrameTimeF() * BLINK_SPEED;
		// Wraps the counter into 0 to 360. The cosine is clamped to 0 to 1, so the alpha is above
		// zero only while the counter is below 90 or above 270, which is half of each cycle.
		if (m_BlinkCounter >= 360.0f)
		{
			m_BlinkCounter -= 360.0f;
		}
		// 깜빡거림 알파
		m_BlinkAlpha = TelvefenUtility.LIMIT_F(FMath.Cos(TelvefenUtility.DegToRad(m_BlinkCounter)), 0.0f, 1.0f);

		// While an alert window is open, no state handler runs, so taps and buttons are ignored.
		// The item list and cursor frame still animate below.
		if (m_bAlert == true)
		{
			updateAlert();
		}
		else
		{
			switch(m_State)
			{
			case State.SelectItem:	updateState_SelectItem();	break;
			case State.SelectList:	updateState_SelectList();	break;
			case State.Return:		updateState_Return();		break;
			}
		}
		// These run every frame in any state, including Return and while an alert is showing.
		m_ItemList.onUpdate();
		m_CursorFrame.onUpdate();
	}

	/**
	 * 그리기
	 */
	public override void onRender()
	{
		base.onRender();

		// 이들은 상품 목록 아래
		for (int i = 0; i < m_DispObj.Length; i++)
		{
			// The null check lets rendering skip slots that exitSprite has already cleared.
			if (m_DispObj[i] != null)
			{
				m_DispObj[i].onRender();
			}
		}

		// 금화
		m_Indicator_Money.onRender();

		// 상품 목록
		m_ItemList.onRender();

		// 커서 틀
		m_CursorFrame.onRender();

		return;
	}

	/**
	 * 버튼 위치/사이즈 설정
	 */
	private void setupVirtualPad()
	{
		TelvefenSystem.getResolution(ResolutionType.Application);

		// 가상 패드 초기화
		TelvefenVirtualPad.clearButtonDataAll();

		// 돌아가기 버튼
		TelvefenVirtualPad.setButtonData_Box(BtnID.Back, 0.0f, 0.0f, 132.0f, 112.0f);

		// 구입/판매 탭 버튼
		{
			// The two tab boxes are 148 by 72 and placed 152 apart: Buy at x = 142 and Sell at x =
			// 294, both at the top edge.
			float radix = 152.0f;
			TelvefenVirtualPad.setButtonData_Box(BtnID.L, 142.0f + radix * 0, 0.0f, 148.0f, 72.0f);
			TelvefenVirtualPad.setButtonData_Box(BtnID.R, 142.0f + radix * 1, 0.0f, 148.0f, 72.0f);
		}

		// 좌측 항목 버튼
		{
			int id;
			// The four category boxes are 104 by 104 at x = 32. Their y values run 116, 222, 328
			// and 434, stepping by 106.
			float cx = 32.0f;
			float cy = 104.0f + 12.0f;
			float offs = 106.0f;
			for (id = BtnAssign.Globe; id <= BtnAssign.Grimoire; id++)
			{
				TelvefenVirtualPad.setButtonData_Box((BtnID)id, cx, cy, 104.0f, 104.0f);
				cy += offs;
			}
		}

		{
			// The five list row boxes are 400 by 84 at x = 212, with y at 90, 179, 268, 357 and
			// 446. These are the touch targets for List1 to List5.
			float start_x = 212.0f;
			float start_y = 90.0f;
			float size_x = 400.0f;
			float size_y = 84.0f;
			float space_y = 89.0f;

			TelvefenVirtualPad.setButtonData_Box(BtnID.Common_10, start_x, start_y, size_x, size_y);
			start_y += space_y;
			TelvefenVirtualPad.setButtonData_Box(BtnID.Common_11, start_x, start_y, size_x, size_y);
			start_y += space_y;
			TelvefenVirtualPad.setButtonData_Box(BtnID.Common_12, start_x, start_y, size_x, size_y);
			start_y += space_y;
			TelvefenVirtualPad.setButtonData_Box(BtnID.Common_13, start_x, start_y, size_x, size_y);
			start_y += space_y;
			TelvefenVirtualPad.setButtonData_Box(BtnID.Common_14, start_x, start_y, size_x, size_y);
			start_y += space_y;
		}

		// 디버그 표시
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Back, true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_03, true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_04, true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_05, true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_06, true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_10, true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_11, true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_12, true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_13, true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_14, true);
		TelvefenVirtualPad.setDebugDrawFlagAll(false);

		return;
	}

	/**
	 * 그리기 대상 초기화
	 */
	private void initSprite()
	{
		// 그리기할 오브젝트 만들기
		m_DispObj = new DispObject[(int)DispObjID.Num];
		// Every slot gets an object, so changeCategory and changeCursor can index any DispObjID
		// without null checks.
		for (int i = 0; i < m_DispObj.Length; i++)
		{
			m_DispObj[i] = new DispObject();
		}

		// 배경
		//-----------------------------------------------------------------
		m_DispObj[(int)DispObjID.Spr_Bg].onInit_Sprite(SpriteListID.Main_Interface_1, 618, 0.0f, 0.0f);
		m_DispObj[(int)DispObjID.Spr_UpperBarBg].onInit_Sprite(SpriteListID.System_Interface_High_1, 619, 96.0f, 0.0f);
		m_DispObj[(int)DispObjID.Spr_Title].onInit_Sprite(SpriteListID.System_Interface_High_1, 631, 960.0f, 10.0f);
		m_DispObj[(int)DispObjID.Spr_Chara].onInit_Sprite(SpriteListID.System_Interface_High_1, 673, 672.0f, 96.0f);

		m_DispObj[(int)DispObjID.Spr_Btn_Return].onInit_Sprite(SpriteListID.System_Interface_High_1, 620, 0.0f, 0.0f);

		m_DispObj[(int)DispObjID.Spr_Btn_Tab_Buy].onInit_Sprite(SpriteListID.System_Interface_High_1, 635, 146.0f, 2.0f);
		m_DispObj[(int)DispObjID.Spr_Btn_Tab_Sell].onInit_Sprite(SpriteListID.System_Interface_High_1, 636, 298.0f, 2.0f);

		// 버튼 배경
		//-----------------------------------------------------------------
		for (int i = 0; i < 4; i++)
		{
			int id_icon = -1;
			int id_string = -1;

			DispObjID disp_icon = DispObjID.Invalid;
			DispObjID disp_string = DispObjID.Invalid;
			// Looks up the touch box registered for this category button so the icon and label
			// follow the pad layout.
			BtnID btn = (BtnID)(BtnAssign.Globe + i);
			TelvefenBox box = TelvefenVirtualPad.getButtonData_AreaBox(btn);

			switch(i)
			{
			case 0:
				disp_icon = DispObjID.Spr_Globe_Icon;
				disp_string = DispObjID.Spr_Globe_Text;
				id_icon = 802;
				id_string = 669;
				break;

			case 1:
				disp_icon = DispObjID.Spr_Stone_Icon;
				disp_string = DispObjID.Spr_Stone_Text;
				id_icon = 834;
				id_string = 670;
				break;

			case 2:
				disp_icon = DispObjID.Spr_Expend_Icon;
				disp_string = DispObjID.Spr_Expend_Text;
				id_icon = 852;
				id_string = 671;
				break;

			case 3:
				disp_icon = DispObjID.Spr_Grimoire_Icon;
				disp_string = DispObjID.Spr_Grimoire_Text;
				id_icon = 858;
				id_string = 672;
				break;
			}

			// 아이콘
			//-------------------------------------------------------------
			m_DispObj[(int)disp_icon].onInit_Sprite(SpriteListID.Main_Interface_3, id_icon, 0.0f, 0.0f);
			// The icon sits 52 in and 64 down from the box corner. For Globe, with its box at (32,
			// 116), that puts the icon at (84, 180).
			m_DispObj[(int)disp_icon].setPos(box.x + 52.0f, box.y + 52.0f + 12.0f);

			// 명칭
			//-------------------------------------------------------------
			m_DispObj[(int)disp_string].onInit_Sprite(SpriteListID.Main_Interface_3, id_string, 0.0f, 0.0f);
			// The label sits 8 in and 12 down from the same corner, which is (40, 128) for Globe.
			m_DispObj[(int)disp_string].setPos(box.x + 8.0f, box.y + 12.0f);
		}

		for (int i = 0; i < 4; i++)
		{
			DispObjID disp_button = DispObjID.Invalid;
			BtnID btn = (BtnID)(BtnAssign.Globe + i);
			TelvefenBox box = TelvefenVirtualPad.getButtonData_AreaBox(btn);

			switch(i)
			{
			case 0:
				disp_button = DispObjID.Panel_Globe;
				break;

			case 1:
				disp_button = DispObjID.Panel_Stone;
				break;

			case 2:
				disp_button = DispObjID.Panel_Expend;
				break;

			case 3:
				disp_button = DispObjID.Panel_Grimoire;
				break;
			}

			// 버튼 배경
			//-------------------------------------------------------------
			m_DispObj[(int)disp_button].onInit_Panel(SpriteListID.Main_Interface_2, Panel.Type.CommonButtonB, 0.0f, 0.0f, box.w, box.h);
			m_DispObj[(int)disp_button].setPos(box.x, box.y);
		}

		// 보유금 표시용 수치
		m_Indicator_Money = new Indicator_Money();
		// The money indicator is opened right away, so the player's money shows during SelectItem.
		m_Indicator_Money.onInit();
		m_Indicator_Money.open();

		// 상품 목록
		m_ItemList = new UIItemList();
		m_ItemList.onInit();

		// 커서 틀
		m_CursorFrame = new CursorFrame();
		m_CursorFrame.onInit(CursorFrame.Type.Common, SpriteListID.Main_Interface_3);
		// The cursor frame is sized to match a category box immediately. Its position is set later
		// by changeCursor.
		m_CursorFrame.startChange_Size(104.0f, 104.0f, true);

		return;
	}

	/**
	 * 스프라이트 배열 파괴
	 */
	private void exitSprite()
	{
		// 표시물
		if (m_DispObj != null)
		{
			// Each object gets onExit before its slot is cleared, and the array itself is then
			// dropped. That makes a second call a no-op.
			for(int i = 0; i < m_DispObj.Length; i++)
			{
				if (m_DispObj[i] != null)
				{
					m_DispObj[i].onExit();
					m_DispObj[i] = null;
				}
			}
			m_DispObj = null;
		}

		// 금화
		if (m_Indicator_Money != null)
		{
			m_Indicator_Money.onExit();
			m_Indicator_Money = null;
		}

		// 상품 목록
		if( m_ItemList != null )
		{
			m_ItemList.onExit();
			m_ItemList = null;
		}

		// 커서
		if (m_CursorFrame != null)
		{
			m_CursorFrame.onExit();
			m_CursorFrame = null;
		}

		return;
	}

	/**
	 * 상태 변경
	 * @param		state		상태
	 */
	private void changeState(Task_Shop.State state)
	{
		// 뭔가 있으면 여기서 세팅
		m_State = state;
		// Resetting the phase makes the Return state start its fade at phase 0 each time it is
		// entered.
		m_Phase = 0;

		switch(state)
		{
		case State.SelectItem:
			// SelectItem lets the category cursor animate again, and hands input back from the
			// item list by hiding and deactivating its cursor.
			m_CursorFrame.pause(false, float.NaN);
			m_ItemList.setActive(false);
			m_ItemList.setVisibleCursorFrame(false);

			// 소지금 갱신
			m_Indicator_Money.updateInfo();
			break;

		case State.SelectList:
			// SelectList pauses the category frame and activates the item list with its own cursor
			// visible.
			m_CursorFrame.pause(true, 1.0f);
			m_ItemList.setActive(true);
			m_ItemList.setVisibleCursorFrame(true);
			break;
		}

		return;
	}

	/**
	 * 정보 갱신 - 상품 선택
	 */
	private void updateState_SelectItem()
	{
		// 돌아가기
		if (TelvefenVirtualPad.isRelease(BtnID.Back))
		{
			// The Back button is checked before the busy test, so leaving the shop works even
			// while the list is busy.
			TelvefenSoundMan.playSe(SeID.cancel, 1.0f);
			changeState(State.Return);
			return;
		}

		// Tabs and category selection are ignored while UIItemList reports that it is busy.
		if (m_ItemList.isBusyUI() == false)
		{
			// 항목 탭
			if (TelvefenVirtualPad.isRelease(BtnID.L))
			{
				if (m_Category != Category.Buy)
				{
					changeCategory(Category.Buy, false);
				}
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.R))
			{
				if (m_Category != Category.Sell)
				{
					changeCategory(Category.Sell, false);
				}
			}
			// 항목 선택
			else
			{
				CursorID cursorSelect = CursorID.Invalid;
				// The cursor remembered for the current tab. Choosing it again counts as a
				// decision, not a move.
				CursorID cursorNow = m_Cursor[ (int)m_Category ];

				// 터치
				if (TelvefenTouch.isOn() == true || TelvefenTouch.isRelease() == true)
				{
					if (TelvefenVirtualPad.isRelease(BtnID.Common_03))
					{
						cursorSelect = CursorID.Globe;
					}
					else if (TelvefenVirtualPad.isRelease(BtnID.Common_04))
					{
						cursorSelect = CursorID.Stone;
					}
					else if (TelvefenVirtualPad.isRelease(BtnID.Common_05))
					{
						cursorSelect = CursorID.Expend;
					}
					else if (TelvefenVirtualPad.isRelease(BtnID.Common_06))
					{
						cursorSelect = CursorID.Grimoire;
					}
					// 리스트 직접 선택
					else
					{
						CursorID cursor = CursorID.Invalid;
						if (TelvefenVirtualPad.isRelease(BtnID.Common_10))
						{
							cursor = CursorID.List1;
						}
						else if (TelvefenVirtualPad.isRelease(BtnID.Common_11))
						{
							cursor = CursorID.List2;
						}
						else if (TelvefenVirtualPad.isRelease(BtnID.Common_12))
						{
							cursor = CursorID.List3;
						}
						else if (TelvefenVirtualPad.isRelease(BtnID.Common_13))
						{
							cursor = CursorID.List4;
						}
						else if (TelvefenVirtualPad.isRelease(BtnID.Common_14))
						{
							cursor = CursorID.List5;
						}

						if (cursor != CursorID.Invalid)
						{
							int cursorInternal = m_ItemList.getCursor();
							int cursorOffset = m_ItemList.getCursorOffset();

							// Tapping a visible list row moves the list cursor to that row and
							// enters SelectList directly, without the isEnableSelect check.
							m_ItemList.setCursorRelative((int)(cursor - CursorID.List1), true);

							TelvefenSoundMan.playSe(SeID.cursor_1, 1.0f);
							changeState(State.SelectList);
						}
					}
				}
				else if (TelvefenVirtualPad.isRelease(BtnID.Enter))
				{
					// Enter reuses the current cursor, so the equal-cursor branch below treats it
					// as a decision.
					cursorSelect = cursorNow;
				}
				// 선택 이동
				else
				{
					// Up and Down step through the CursorID values. Buy allows Globe to Grimoire
					// (0 to 3); Sell allows Globe to Expend (0 to 2), because Sell has no Grimoire
					// entry.
					int cursorTmp = (int)cursorNow;
					bool bQuery = false;
					if (TelvefenVirtualPad.isOnRepeat(BtnID.Up))
					{
						cursorTmp--;
						bQuery = true;
					}
					else if (TelvefenVirtualPad.isOnRepeat(BtnID.Down))
					{
						cursorTmp++;
						bQuery = true;
					}

					if (bQuery == true)
					{
						switch(m_Category)
						{
						case Category.Buy:
							cursorTmp = TelvefenUtility.LOOP_I(cursorTmp, (int)CursorID.Globe, (int)CursorID.Grimoire);
							break;
						case Category.Sell:
							cursorTmp = TelvefenUtility.LOOP_I(cursorTmp, (int)CursorID.Globe, (int)CursorID.Expend);
							break;
						}
						cursorSelect = (CursorID)cursorTmp;
					}
				}

				// A different category moves the cursor. The same category confirms it, but only
				// when the current list has at least one entry.
				if (cursorSelect != CursorID.Invalid)
				{
					if (cursorSelect != cursorNow)
					{
						// 커서 변경
						changeCursor(cursorSelect, false);
					}
					else
					{
						// 결정 가능 여부
						if (isEnableSelect(cursorSelect) == false)
						{
							return;
						}

						// 결정
						TelvefenSoundMan.playSe(SeID.decide, 1.0f);
						changeState(State.SelectList);
					}
				}
			}
		}
		return;
	}

	/**
	 * 정보 갱신 - 상품 목록 선택
	 */
	private void updateState_SelectList()
	{
		// 돌아가기
		if (TelvefenVirtualPad.isRelease(BtnID.Back))
		{
			// Backing out returns to category selection and keeps the current tab and list.
			TelvefenSoundMan.playSe(SeID.cancel, 1.0f);
			changeState(State.SelectItem);
			return;
		}

		// 항목 탭
		if (TelvefenVirtualPad.isRelease(BtnID.L))
		{
			// The tab buttons switch category even if it is the current one, which also plays the
			// tab sound. They always return to SelectItem.
			changeCategory(Category.Buy, false);
			changeState(State.SelectItem);
			return;
		}
		else if (TelvefenVirtualPad.isRelease(BtnID.R))
		{
			changeCategory(Category.Sell, false);
			changeState(State.SelectItem);
			return;
		}

		// 항목 선택
		bool bDecide = false;
		bool bMove = false;

		// As in SelectItem, touch input takes priority over Enter and Up/Down for this frame.
		if (TelvefenTouch.isOn() == true || TelvefenTouch.isRelease() == true)
		{
			if (m_ItemList.isBusyUI() == false)
			{
				CursorID cursor = CursorID.Invalid;
				if (TelvefenVirtualPad.isRelease(BtnID.Common_03))
				{				cursor = CursorID.Globe;
				}
				else if (TelvefenVirtualPad.isRelease(BtnID.Common_04))
				{				cursor = CursorID.Stone;
				}
				else if (TelvefenVirtualPad.isRelease(BtnID.Common_05))
				{				cursor = CursorID.Expend;
				}
				else if (TelvefenVirtualPad.isRelease(BtnID.Common_06))
				{				cursor = CursorID.Grimoire;
				}

				// Tapping a category button while in the list changes the list and drops back to
				// SelectItem.
				if (cursor != CursorID.Invalid)
				{
					changeCursor(cursor, false);
					changeState(State.SelectItem);
				}

				// Skips row handling if the category tap above has just left SelectList.
				if (m_State == State.SelectList)
				{
					CursorID cursorMove = CursorID.Invalid;
					if (TelvefenVirtualPad.isRelease(BtnID.Common_10))
					{
						cursorMove = CursorID.List1;
					}
					else if (TelvefenVirtualPad.isRelease(BtnID.Common_11))
					{
						cursorMove = CursorID.List2;
					}
					else if (TelvefenVirtualPad.isRelease(BtnID.Common_12))
					{
						cursorMove = CursorID.List3;
					}
					else if (TelvefenVirtualPad.isRelease(BtnID.Common_13))
					{
						cursorMove = CursorID.List4;
					}
					else if (TelvefenVirtualPad.isRelease(BtnID.Common_14))
					{
						cursorMove = CursorID.List5;
					}
					
					if (cursorMove != CursorID.Invalid)
					{
						int cursorInternal = m_ItemList.getCursor();
						int cursorOffset = m_ItemList.getCursorOffset();
						// The visible row of the current entry is the internal cursor minus the
						// scroll offset. For example, cursor 7 with offset 5 is row 2, which is
						// List3.
						CursorID cursorNow = (CursorID)(CursorID.List1 + cursorInternal - cursorOffset);
						if (cursorMove != cursorNow)
						{
							// Tapping another row only moves the cursor. Tapping the row that is
							// already selected confirms it.
							bMove = m_ItemList.setCursorRelative((int)(cursorMove - CursorID.List1), false);
						}
						else
						{
							bDecide = true;
						}
					}
				}
			}
		}
		else if (TelvefenVirtualPad.isRelease(BtnID.Enter))
		{
			bDecide = true;
		}
		else if (TelvefenVirtualPad.isOnRepeat(BtnID.Up))
		{
			bMove = m_ItemList.moveCursor(2, false);
		}
		else if (TelvefenVirtualPad.isOnRepeat(BtnID.Down))
		{
			bMove = m_ItemList.moveCursor(3, false);
		}

		// The move sound plays only when the list reports that the cursor actually moved.
		if (bMove == true)
		{
			TelvefenSoundMan.playSe(SeID.cursor_1, 1.0f);
		}

		if (bDecide == false)
		{
			return;
		}

		bool bError = false;
		// A trade happens only when the list has a current object. Otherwise nothing changes and
		// updateInfo is skipped.
		UiObject_Common objCurrent = m_ItemList.getCurrentObject();
		if (objCurrent != null)
		{
			switch(m_Category)
			{
				// 구입
			case Category.Buy:
				{
					ItemData itemData = objCurrent.getItemData();
					int price = itemData.getPrice();
					
					// A purchase is refused when the price is greater than the money held, so a
					// price exactly equal to the money held is allowed.
					if( price > PlayData.getMoney() )
					{
						// 소지금이 모자라다
						bError = true;
						startAlert(DBParam.getText(TextID.WantMoney));
					}
					else
					{
						// Checks inventory space before any money is taken, so a refused purchase
						// leaves PlayData unchanged.
						if( PlayData.isAddItem(itemData) == false )
						{
							// 아이템 공간이 없다
							bError = true;
							startAlert(DBParam.getText(TextID.WantItemSpaceBuy));
						}
						else
						{
							// 마도서
							if (itemData.getDB().m_ItemType == ItemType.GRIMOIRE)
							{
								// 해금
								SkillID skillID = ItemData.getSkillIDFromItemID(itemData.getItemID());
								// A grimoire purchase unlocks a skill instead of being added to
								// the item list. The price is still deducted below.
								PlayData.acquireSkill(skillID);
							}
							// 일반
							else
							{
								// 신규 플래그 설정
								itemData.setNewFlag(true);
							
								// 구입 완료
								PlayData.addItem(itemData);
							}

							// Money is deducted after the item or skill has been granted. Then the
							// list, money display and save flag are refreshed.
							PlayData.subMoney( itemData.getPrice() );
							
							// 구입 확정 SE
							TelvefenSoundMan.playSe(SeID.register, 0.75f);
							
							// 목록 갱신
							m_ItemList.resetItemList(false);
							// 금화 갱신
							m_Indicator_Money.updateInfo();

							// 저장 필요
							m_bRequestSave = true;
						}
					}
				}
				break;

				// 판매
			case Category.Sell:
				{
					// For Globe and Stone, the object ID is the index in the player's item list.
					// For Expend, it is cast to ExpendItemID.
					int index = objCurrent.getObjectID();
					ItemData itemData = objCurrent.getItemData();
					// The sell price is one tenth of the item price, truncated. A price of 250
					// sells for 25, and a price of 9 sells for 0.
					int price = (int)(itemData.getPrice() * 0.1f);

					CursorID cursorNow = m_Cursor[(int)m_Category];
					switch(cursorNow)
					{
					case CursorID.Globe:
						PlayData.getItemList(ItemType.GLOBE).removeItemFromIndex(index);
						break;

					case CursorID.Stone:
						PlayData.getItemList(ItemType.STONE).removeItemFromIndex(index);
						break;

					case CursorID.Expend:
						// A consumable is only sold while its count is above zero. Otherwise an
						// alert is shown and no money is added.
						ExpendItemID expendItemID = (ExpendItemID)index;
						if(PlayData.getExpendItemHaveNum(expendItemID) <= 0)
						{
							// 가지고 있지 않다
							bError = true;
							startAlert(DBParam.getText(TextID.DoNotHave));
						}
						else
						{
							PlayData.decExpendItemHaveNum(expendItemID);
						}
						break;
					}

					// Money, sound, list reset and the save flag are applied only when no alert
					// was raised in the switch above.
					if (bError == false)
					{
						PlayData.addMoney(price);
						TelvefenSoundMan.playSe(SeID.register, 0.75f);

						m_ItemList.resetItemList(false);
						m_Indicator_Money.updateInfo();

						// 저장 필요
						m_bRequestSave = true;
					}
				}
				break;
			}
			
			// 목록 표시 갱신
			updateInfo();
		}
		return;
	}

	/**
	 * 정보 갱신 - 돌아가기
	 */
	private void updateState_Return()
	{
		// The phases are 0 (start a 0.2 screen fade and stop all sounds), 1 (wait for both to
		// finish), 2 (save if needed) and 3 (switch to MainMenu and end the task).
		switch(m_Phase)
		{
		case 0:
			// 돌아감
			ScreenFilter.getInstance().startFadeIn_Time(ScreenFilter.Type.All, 0.20f);
			TelvefenSoundMan.stopAll(0.2f);
			m_Phase++;
			break;
		case 1:
			// Waits until the All filter has finished and no BGM is still fading out.
			if (ScreenFilter.getInstance().isEndAll() == false || TelvefenSoundMan.isFadeoutBgmAll() == true)
			{
				return;
			}
			m_Phase++;
			break;

		case 2:
			// 저장
			if (m_bRequestSave == true)
			{
				// Saving happens once on leaving, not per trade, and only if a purchase or sale
				// set m_bRequestSave. A failed save is reported through the parent task along with
				// the result code.
				SaveData.Result result = SaveData.save();
				if (result != SaveData.Result.Success)
				{
					m_ParentTask.startSystemAlert(DBParam.getText(TextID.SaveError_), result);
				}
			}
			m_Phase++;
			break;

		case 3:
			// The next sequence is set before end() so the parent knows where to go after this
			// task finishes.
			m_ParentTask.setNextSequence(SequenceID.MainMenu, 0);
			end();
			break;
		}
	}

	/**
	 * 알림
	 * @param		str		표시할 알림 문자
	 */
	private void startAlert(string str)
	{
		// 알림창 표시
		MessageWindow mes = MessageWindow.getInstance();
		// The window is shared through getInstance. m_bAlert set below makes onUpdate poll it
		// through updateAlert until it closes.
		mes.setAlert(str);
		mes.open();

		// 알림 SE
		TelvefenSoundMan.playSe(SeID.error_01, 1.0f);

		// 알림 표시
		m_bAlert = true;
		
		return;
	}
	/**
	 * 알림 갱신
	 */
	private void updateAlert()
	{
		if( m_bAlert == false )
		{
			return;
		}

		MessageWindow mes = MessageWindow.getInstance();
		// Clears the alert once the window reports that it has ended, which hands input back to
		// the current state on the next frame.
		if (mes.isEnd() == true)
		{
			m_bAlert = false;
		}
		return;
	}

	/**
	 * 탭 변경
	 * @param		ctg			변경 지점
	 * @param		bNow		즉시 변경(SE 없음)
	 */
	private void changeCategory(Category ctg, bool bNow)
	{
		// 구입인가?
		bool bBuy = (ctg == Category.Buy);
		// BtnID.Common_06 is enabled only on the Buy tab, matching the grimoire panel, icon and
		// label hidden below for Sell.
		TelvefenVirtualPad.setValidFlag(BtnID.Common_06, bBuy);

		// 버튼 표시
		switch(ctg)
		{
		case Category.Buy:
			m_DispObj[(int)DispObjID.Spr_Btn_Tab_Buy].setColor(AppDef.COLOR_ACTIVE);
			m_DispObj[(int)DispObjID.Spr_Btn_Tab_Sell].setColor(AppDef.COLOR_INACTIVE);
			break;

		case Category.Sell:
			m_DispObj[(int)DispObjID.Spr_Btn_Tab_Buy].setColor(AppDef.COLOR_INACTIVE);
			m_DispObj[(int)DispObjID.Spr_Btn_Tab_Sell].setColor(AppDef.COLOR_ACTIVE);
			break;
		}
		// Hiding the grimoire sprites on Sell goes with the Sell cursor range stopping at Expend.
		m_DispObj[(int)DispObjID.Spr_Grimoire_Icon].setVisible(bBuy);
		m_DispObj[(int)DispObjID.Spr_Grimoire_Text].setVisible(bBuy);
		m_DispObj[(int)DispObjID.Panel_Grimoire].setVisible(bBuy);

		// 보관
		m_Category = ctg;

		// SE
		if (bNow == false)
		{
			TelvefenSoundMan.playSe(SeID.cursor_2, 1.0f);
		}

		// 커서
		changeCursor(m_Cursor[ (int)m_Category ], true);
		return;
	}

	/**
	 * 커서 변경
	 * @param		cursor		커서
	 * @param		bNow		즉시 변경(SE 없음)
	 */
	private void changeCursor(CursorID cursor, bool bNow)
	{
		// Maps the cursor and the current tab to the panel where the frame moves and the list to
		// display. On Sell, Grimoire falls back to the Expend panel and the Sell_Expend list.
		bool bBuy = (m_Category == Category.Buy);
		DispObjID dispID = DispObjID.Invalid;
		ListID listID = ListID.Invalid;
		switch(cursor)
		{
		case CursorID.Globe:
			dispID = DispObjID.Panel_Globe;
			listID = (bBuy == true) ? ListID.Buy_Globe : ListID.Sell_Globe;
			break;

		case CursorID.Stone:
			dispID = DispObjID.Panel_Stone;
			listID = (bBuy == true) ? ListID.Buy_Stone : ListID.Sell_Stone;
			break;

		case CursorID.Expend:
			dispID = DispObjID.Panel_Expend;
			listID = (bBuy == true) ? ListID.Buy_Expend : ListID.Sell_Expend;
			break;

		case CursorID.Grimoire:
			if (bBuy == true)
			{
				dispID = DispObjID.Panel_Grimoire;
				listID = ListID.Buy_Grimoire;
			}
			else
			{
				dispID = DispObjID.Panel_Expend;
				listID = ListID.Sell_Expend;
			}
			break;
		}

		// The frame jumps without animation when bNow is set or when the tab has no stored cursor
		// yet. Otherwise it moves to the panel.
		bool bNowCursor = (bNow == true || m_Cursor[(int)m_Category] == CursorID.Invalid);
		Vector3 pos = m_DispObj[(int)dispID].getPos();
		m_CursorFrame.startChange_Pos(pos.X, pos.Y, bNowCursor);

		// The list is rebuilt only when the list ID changes, so reselecting the same category
		// keeps the list as it is.
		if (listID != m_ListID)
		{
			m_ListID = listID;
			UIItemList.Type type = UIItemList.Type.Invalid;
			switch(m_ListID)
			{
			case ListID.Buy_Globe:
				type = UIItemList.Type.Buy_Globe;
				break;

			case ListID.Buy_Stone:
				type = UIItemList.Type.Buy_Stone;
				break;

			case ListID.Buy_Expend:
				type = UIItemList.Type.Buy_Expend;
				break;

			case ListID.Buy_Grimoire:
				type = UIItemList.Type.Buy_Grimoire;
				break;

			case ListID.Sell_Globe:
				type = UIItemList.Type.Sell_Globe;
				break;

			case ListID.Sell_Stone:
				type = UIItemList.Type.Sell_Stone;
				break;

			case ListID.Sell_Expend:
				type = UIItemList.Type.Sell_Expend;
				break;
			}

			m_ItemList.setItemList(type, false);
		}
		// The new cursor is stored after the checks above, because bNowCursor reads the previous
		// value for this tab.
		m_Cursor[ (int)m_Category ] = cursor;

		// SE
		if (bNow == false)
		{
			TelvefenSoundMan.playSe(SeID.cursor_1, 1.0f);
		}

		return;
	}

	/**
	 * 결정 가능 여부 구하기
	 * @param		cursor		커서
	 * @return		bool		true나 false를 돌려준다
	 */
	private bool isEnableSelect(Task_Shop.CursorID cursor)
	{
		// The result depends only on whether the current list has at least one object; an empty
		// list blocks entering SelectList.
		if (m_ItemList.getObjectNum() <= 0)
		{
			return false;
		}
		return true;
	}

	/**
	 * 정보 갱신
	 */
	private void updateInfo()
	{
		// 리스트 갱신
		m_ItemList.updateInfo();
		return;
	}
}
