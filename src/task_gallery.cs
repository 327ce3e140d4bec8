/*
 * Runs a picture gallery screen: a 7 by 2 grid of thumbnails with a cursor frame, an info panel
 * that shows text for the highlighted entry, and a full-screen view of an unlocked entry. onLoad
 * works in one of two modes chosen by m_LoadType: Common loads the thumbnail texture and
 * background music and builds every display object, while Detail swaps in the full image for the
 * current cursor. onUpdate advances the detail image's alpha and hands off to one of three state
 * handlers, each stepping through m_Phase values that changeState resets to 0. Menu reads touch
 * and pad input, Detail dims the screen, reloads and shows the image until a release, and Return
 * fades out and passes control back to the parent sequence.
 */
using System;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

using Sce.PlayStation.Core.Imaging;

public class Task_Gallery : TaskBase
{
	/// <summary>
	/// Top-level mode driving onUpdate: Menu browses the grid, Detail shows one full image, Return
	/// leaves the screen; Invalid only holds until loading finishes.
	/// </summary>
	private enum State
	{
		Invalid	= -1,
		Menu,
		Detail,
		Return,
		Num
	}
	
	/// <summary>
	/// Origin and tile size of the thumbnail grid; the same numbers place the touch boxes, the
	/// thumbnails and the cursor frame, so changing them here moves all three together.
	/// </summary>
	public const float  MENU_X				= 36.0f;
	public const float	MENU_Y				= 160.0f;
	public const float	MENU_W				= 120.0f;
	public const float	MENU_H				= 120.0f;
			
	public const float	MENU_INTERVAL_X		= 128.0f;				// 要素間の横間隔.
	public const float	MENU_INTERVAL_Y		= 128.0f;				// 要素間の縦間隔.

	/// <summary>
	/// Row width used by changeCursor and the Up/Down handling to turn a cursor index into a column
	/// and row; 7 times 2 must equal the 14 entries in CursorID.
	/// </summary>
	public const int	MENU_NUM_X			= 7;					// 1行の要素数.
	public const int	MENU_NUM_Y			= 2;					// 1列の要素数.

	private enum LoadType
	{
		Invalid = -1,
		Common,
		Detail,
		Num
	}
	
	/// <summary>
	/// Indexes into m_DispObj. The Spr_Menu_* entries must stay contiguous and in the same order as
	/// CursorID, because initSprite reaches a thumbnail by adding a cursor index to
	/// Spr_Menu_SplashScreen_01.
	/// </summary>
	private enum DispObjID
	{
		Invalid	= -1,
		Spr_Bg = 0,
		Spr_UpperBarBg,
		Spr_Title,
		Panel_Info,
		Font_Info,
		Spr_Menu_SplashScreen_01,
		Spr_Menu_Congratulations_01,
		Spr_Menu_Congratulations_02,
		Spr_Menu_Emil_01,
		Spr_Menu_Emil_02,
		Spr_Menu_Emil_03,
		Spr_Menu_Emil_04,
		Spr_Menu_Emil_05,
		Spr_Menu_Emil_06,
		Spr_Menu_Emil_07,
		Spr_Menu_Fizz_01,
		Spr_Menu_Fizz_02,
		Spr_Menu_Monster_01,
		Spr_Menu_Dot_01,
		Spr_Btn_Return,
		Num
	}

	public const float	PANEL_W				= 420.0f;
	public const float	PANEL_H				= 60.0f;
	/// <summary>
	/// Centres the info panel on a 960-wide screen: 480 - 210 = 270, and puts it 120 above the 544
	/// bottom edge at 424.
	/// </summary>
	public const float	PANEL_X				= (960.0f/2)-(PANEL_W/2);
	public const float	PANEL_Y				= 544.0f-120.0f;
	
	/// <summary>
	/// Centre point of the panel, (480, 454); changeCursor lifts the text's y by half its height so
	/// the text sits centred on this point.
	/// </summary>
	public const float	FONT_X				= PANEL_X+(PANEL_W/2);
	public const float	FONT_Y				= (PANEL_Y+(PANEL_H/2));

	private class BtnAssign
	{
		public const int	Return				= 13;
		public const int	SplashScreen_01		= 16;
		public const int	Congratulations_01	= 17;
		public const int	Congratulations_02	= 18;
		public const int	Emil_01				= 19;
		public const int	Emil_02				= 20;
		public const int	Emil_03				= 21;
		public const int	Emil_04				= 22;
		public const int	Emil_05				= 23;
		public const int	Emil_06				= 24;
		public const int	Emil_07				= 25;
		public const int	Fizz_01				= 26;
		public const int	Fizz_02				= 27;
		public const int	Monster_01			= 28;
		public const int	Dot_01				= 29;
	}
	
	/// <summary>
	/// Order matches the grid row-major (indexes 0-6 on the top row, 7-13 on the bottom), the
	/// Common_01 to Common_14 touch boxes and the Spr_Menu_* display objects; detail sprite IDs and
	/// grid positions are computed from this index.
	/// </summary>
	private enum CursorID
	{
		Invalid	= -1,

		SplashScreen_01,
		Congratulations_01,	
		Congratulations_02,	
		Emil_01,
		Emil_02,
		Emil_03,
		Emil_04,
		Emil_05,
		Emil_06,
		Emil_07,
		Fizz_01,
		Fizz_02,		
		Monster_01,
		Dot_01,
		
		Num
	}
	
	/// <summary>
	/// Duration of every fade and alpha interpolation on this screen.
	/// </summary>
	public	const float	GALLERY_FADE_TIME	= 0.2f;

	// ------------------------------------------------
			
	SequenceMan			m_ParentTask;
	
	/// <summary>
	/// Invalid until the Common load finishes, so onUpdate runs no state handler while loading.
	/// </summary>
	private State			m_State			= State.Invalid;
	private LoadType		m_LoadType;
	/// <summary>
	/// Starts Invalid so that the first changeCursor call (to SplashScreen_01) is not skipped by
	/// its same-cursor check.
	/// </summary>
	private CursorID		m_Cursor = CursorID.Invalid;	
	/// <summary>
	/// Sub-step within the current state; changeState zeroes it, and each state handler moves it
	/// forward.
	/// </summary>
	private int				m_Phase;
	
	private DispObject[]	m_DispObj;
	/// <summary>
	/// Full-size image shown in Detail; it is re-initialised on every Detail load and released
	/// after each fade-out.
	/// </summary>
	private DispObject		m_DispObjEx;
	private CursorFrame		m_CursorFrame;
	
	/// <summary>
	/// Path picked in Detail load phase 0 and read again in phase 100 to look up the texture handle
	/// once it is ready.
	/// </summary>
	private	string			m_TexFileName;
	
	/// <summary>
	/// Alpha driver for m_DispObjEx, copied onto it every frame in onUpdate.
	/// </summary>
	private	TelvefenInterpolate	m_Itpl_Alpha = new TelvefenInterpolate();

	// ------------------------------------------------
	
	public Task_Gallery(SequenceMan parent)
	{
		// The parent is kept so that updateState_Return can request the next sequence.
		m_ParentTask = parent;
	}

	public override void onInit()
	{
		base.onInit();	
		// m_LoadType defaults to Common here, so the first pass through onLoad takes the Common
		// branch.
		loadStart();
	}
	
	public override void onExit()
	{
		// Display objects are torn down before the sprite lists and textures they draw from are
		// deleted.
		exitSprite();
		TelvefenSpriteMan.deleteSpriteListFromResCtg(AppDef.RES_CTG_MAIN);
		TelvefenSpriteMan.deleteSpriteListFromResCtg(AppDef.RES_CTG_EX);		

		TelvefenTextureMan.deleteTextureFromResCtg(AppDef.RES_CTG_MAIN);
		TelvefenTextureMan.deleteTextureFromResCtg(AppDef.RES_CTG_EX);

		// Stops all sounds before unloading the BGM that the Common load brought in.
		TelvefenSoundMan.stopAll(0.0f);
		TelvefenSoundMan.unloadBgmAll();

		base.onExit();
	}
	
	public override void onLoad()
	{
		// onLoad is only active between loadStart and loadEnd; this same method is reused later
		// for the Detail reload.
		if (!isLoading())
		{
			return;
		}
		base.onLoad();

		switch (m_LoadType)
		{
		case LoadType.Common:
			switch (m_LoadPhase)
			{
			// Phase 0 requests the thumbnail texture and the credit BGM, then waits in phase 100
			// until both report ready before building the sprite list from that texture.
			case 0:
				TelvefenTextureMan.createTextureFromFileName(AppDef.RES_CTG_MAIN, "/Application/res/drawable/gallery_thumbnail_01.png", TextureFilterMode.Linear);

				TelvefenSoundMan.loadBgm(BgmID.credit);

				m_LoadPhase = 100;
				break;

			case 100:
				if (TelvefenTextureMan.isReadyAll() && TelvefenSoundMan.isReadyBgm())
				{
					TelvefenSpriteMan.createSpriteList(	AppDef.RES_CTG_MAIN,
													SpriteListID.Main_Title,
													TelvefenSpriteList.Type.Normal,
													TelvefenTextureMan.getTexHandleFromFileName("/Application/res/drawable/gallery_thumbnail_01.png"),
													32);
			
					m_LoadPhase = 200;
				}
				break;
			
			case 200:
				// Touch boxes and display objects are built only after the sprite list exists,
				// because initSprite references Main_Title sprites.
				setupVirtualPad();
				initSprite();

				// bNow is true, so the cursor frame is placed at once and no cursor sound plays on
				// entry.
				changeCursor(CursorID.SplashScreen_01, true);

				m_LoadPhase = 300;	
				break;
		
			case 300:
				// Waits at least 0.1 of load time, then starts the music, clears the Low filter,
				// sets the All filter fully opaque and fades it out over GALLERY_FADE_TIME to
				// reveal the screen before entering Menu.
				if (getLoadTime() >= 0.1f)
				{
					TelvefenSoundMan.playBgm(0, 1.0f, true);

					ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.Low, 0.0f);

					ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.All, 1.0f);
					ScreenFilter.getInstance().startFadeOut_Time(ScreenFilter.Type.All, 0.1f, GALLERY_FADE_TIME);

					m_Itpl_Alpha.setValue(0.0f);

					changeState(State.Menu);

					loadEnd();
				}
				break;
			}
			break;

		case LoadType.Detail:
			switch (m_LoadPhase)
			{
			case 0:
				// Frees the previous detail image and the EX category's sprites and textures, so
				// that only one full image is held at a time.
				m_DispObjEx.onExit();
				TelvefenSpriteMan.deleteSpriteListFromResCtg(AppDef.RES_CTG_EX);		
				TelvefenTextureMan.deleteTextureFromResCtg(AppDef.RES_CTG_EX);

				// Each of the 14 CursorID values maps to one image path; a cursor outside these
				// cases would leave the previous path in place.
				switch (m_Cursor)
				{
					case CursorID.SplashScreen_01:		m_TexFileName = "/Application/res/system/sys_splash.png";	break;

					case CursorID.Congratulations_01:	m_TexFileName = "/Application/res/drawable/congratulations_01.png";									break;
					case CursorID.Congratulations_02:	m_TexFileName = "/Application/res/drawable/congratulations_02.png";									break;

					case CursorID.Emil_01:				m_TexFileName = "/Application/res/drawable/gallery_sp_emil_01.png";	break;
					case CursorID.Emil_02:				m_TexFileName = "/Application/res/drawable/gallery_sp_emil_02.png";	break;
					case CursorID.Emil_03:				m_TexFileName = "/Application/res/drawable/gallery_sp_emil_03.png";	break;
					case CursorID.Emil_04:				m_TexFileName = "/Application/res/drawable/gallery_sp_emil_04.png";	break;
					case CursorID.Emil_05:				m_TexFileName = "/Application/res/drawable/gallery_sp_emil_05.png";	break;
					case CursorID.Emil_06:				m_TexFileName = "/Application/res/drawable/gallery_sp_emil_06.png";	break;
					case CursorID.Emil_07:				m_TexFileName = "/Application/res/drawable/gallery_sp_emil_07.png";	break;
					
					case CursorID.Fizz_01:				m_TexFileName = "/Application/res/drawable/gallery_sp_fizz_01.png";		break;
					case CursorID.Fizz_02:				m_TexFileName = "/Application/res/drawable/gallery_sp_fizz_02.png";		break;

					case CursorID.Monster_01:			m_TexFileName = "/Application/res/drawable/gallery_sp_monster_01.png";	break;
					case CursorID.Dot_01:				m_TexFileName = "/Application/res/drawable/gallery_sp_dot_01.png";		break;

				}
				TelvefenTextureMan.createTextureFromFileName(AppDef.RES_CTG_EX, m_TexFileName, TextureFilterMode.Linear);
				
				m_LoadPhase = 100;
				break;

			case 100:
				// Waits for the texture, then builds a two-entry sprite list on it and places the
				// image at (480, 272), the centre of the 960x544 screen.
				if (TelvefenTextureMan.isReadyAll())
				{
					TelvefenSpriteMan.createSpriteList(	AppDef.RES_CTG_EX,
													SpriteListID.System_Congratulations_2,
													TelvefenSpriteList.Type.Normal,
													TelvefenTextureMan.getTexHandleFromFileName(m_TexFileName),
													2);
	
					// The detail sprite ID follows the cursor index: SplashScreen_01 (0) gives
					// 767, and Fizz_01 (10) gives 777.
					int sprID = 767+(int)m_Cursor;
					m_DispObjEx.onInit_Sprite(	SpriteListID.System_Congratulations_2,
												sprID,
												480.0f,
												272.0f);
					// Starts invisible; the interpolation begun in updateState_Detail raises the
					// alpha.
					m_DispObjEx.setAlpha(0.0f);

					m_Itpl_Alpha.setValue(0.0f);

					m_LoadPhase = 200;
				}
				break;
			case 200:
				m_LoadPhase = 300;
				break;

			case 300:
				loadEnd();
				break;
			}
			break;
		}
	}
	
	public override void onUpdate()
	{
		base.onUpdate();	

		// Runs every frame in every state, so the detail image's alpha follows the interpolation
		// even while the screen is loading or fading out.
		m_Itpl_Alpha.onUpdate();
		m_DispObjEx.setAlpha(m_Itpl_Alpha.getValue());

		m_CursorFrame.onUpdate();

		switch (m_State)
		{
		case	State.Menu:
			updateState_Menu();
			break;
			
		case	State.Detail:
			updateState_Detail();
			break;

		case	State.Return:
			updateState_Return();
			break;
		}
	}
	
	public override void onRender()
	{
		base.onRender();	

		// The Spr_Menu_* thumbnails come later in DispObjID than the background and panel entries,
		// so they draw over them.
		for (int i = 0; i < m_DispObj.Length; i++)
		{
			if (m_DispObj[i] != null)
			{
				m_DispObj[i].onRender();
			}
		}
		if (m_DispObjEx != null)
		{
			// The detail image draws only while the Low filter alpha is at least 0.5, the value
			// the Detail fade-in ends on, so it hides again once the fade-out lowers that alpha.
			if (ScreenFilter.getInstance().getAlpha(ScreenFilter.Type.Low) >= 0.5f)
			{
				m_DispObjEx.onRender();
			}
		}		

		// The cursor frame renders last, on top of the thumbnails.
		m_CursorFrame.onRender();
	}

	/// <summary>
	/// In Detail mode the task reports ready even while the image is reloading; only the first
	/// Common load holds readiness back.
	/// </summary>
	public override bool isReady()
	{
		if (!isInitialized())
		{
			return false;
		}
		else
		{
			bool ret = false;
			switch (m_LoadType)
			{
			case LoadType.Common:	ret = !isLoading();	break;
			case LoadType.Detail:	ret = true;			break;
			}
			return ret;
		}
	}
	
	private void	setupVirtualPad()
	{
		TelvefenVirtualPad.clearButtonDataAll();
	
		// The Back box covers the top-left 132x112 corner of the screen.
		TelvefenVirtualPad.setButtonData_Box(BtnID.Back,				0.0f,		0.0f,		132.0f,		112.0f	);

		// Grid boxes sit at x = 36 + 128*col and y = 160 + 128*row, each 120x120, which leaves an
		// 8-pixel gap; for example Common_11 (col 3, row 1) spans from (420, 288).
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_01,		Task_Gallery.MENU_X+									0.0f,		Task_Gallery.MENU_Y+					0.0f,	MENU_W, MENU_H);										
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_02,		Task_Gallery.MENU_X+  MENU_INTERVAL_X*1+ 0.0f,		Task_Gallery.MENU_Y+					0.0f,	MENU_W, MENU_H);	
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_03,		Task_Gallery.MENU_X+	MENU_INTERVAL_X*2+ 0.0f,		Task_Gallery.MENU_Y+					0.0f,	MENU_W, MENU_H);	
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_04,		Task_Gallery.MENU_X+	MENU_INTERVAL_X*3+ 0.0f,	Task_Gallery.MENU_Y+					0.0f,	MENU_W, MENU_H);	
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_05,		Task_Gallery.MENU_X+	MENU_INTERVAL_X*4+ 0.0f,		Task_Gallery.MENU_Y+					0.0f,	MENU_W, MENU_H);	
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_06,		Task_Gallery.MENU_X+	MENU_INTERVAL_X*5+ 0.0f,		Task_Gallery.MENU_Y+					0.0f,	MENU_W, MENU_H);	
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_07,		Task_Gallery.MENU_X+	MENU_INTERVAL_X*6+ 0.0f,		Task_Gallery.MENU_Y+					0.0f,	MENU_W, MENU_H);	

		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_08,		Task_Gallery.MENU_X+									0.0f,		Task_Gallery.MENU_Y+ MENU_INTERVAL_Y*1+ 0.0f,	MENU_W, MENU_H);										
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_09,		Task_Gallery.MENU_X+  MENU_INTERVAL_X*1+ 0.0f,		Task_Gallery.MENU_Y+ MENU_INTERVAL_Y*1+ 0.0f,	MENU_W, MENU_H);	
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_10,		Task_Gallery.MENU_X+	MENU_INTERVAL_X*2+ 0.0f,		Task_Gallery.MENU_Y+ MENU_INTERVAL_Y*1+ 0.0f,	MENU_W, MENU_H);	
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_11,		Task_Gallery.MENU_X+	MENU_INTERVAL_X*3+ 0.0f,	Task_Gallery.MENU_Y+ MENU_INTERVAL_Y*1+ 0.0f,	MENU_W, MENU_H);	
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_12,		Task_Gallery.MENU_X+	MENU_INTERVAL_X*4+ 0.0f,		Task_Gallery.MENU_Y+ MENU_INTERVAL_Y*1+ 0.0f,	MENU_W, MENU_H);	
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_13,		Task_Gallery.MENU_X+	MENU_INTERVAL_X*5+ 0.0f,		Task_Gallery.MENU_Y+ MENU_INTERVAL_Y*1+ 0.0f,	MENU_W, MENU_H);	
		TelvefenVirtualPad.setButtonData_Box(BtnID.Common_14,		Task_Gallery.MENU_X+	MENU_INTERVAL_X*6+ 0.0f,		Task_Gallery.MENU_Y+ MENU_INTERVAL_Y*1+ 0.0f,	MENU_W, MENU_H);	

		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Back,			true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_01,		true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_02,		true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_03,		true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_04,		true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_05,		true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_06,		true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_07,		true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_08,		true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_09,		true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_10,		true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_11,		true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_12,		true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_13,		true);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Common_14,		true);



		// This final call sets every debug-draw flag to false, whatever the calls above set.
		TelvefenVirtualPad.setDebugDrawFlagAll(false);
	}
	
	private void	initSprite()
	{
		// -----------------------
		// 画像の位置とか.
		// -----------------------
		m_DispObj = new DispObject[(int)DispObjID.Num];
		
		// Every slot gets an object, including Spr_Bg through Font_Info, before any of them is
		// initialised, so later indexed calls and onRender find no null entries.
		for (int i = 0; i < m_DispObj.Length; i++)
		{
			m_DispObj[i] = new DispObject();
		}

		m_DispObj[(int)DispObjID.Spr_Bg		].onInit_Sprite(SpriteListID.Main_Interface_1, 618,	 0.0f, 0.0f);
		m_DispObj[(int)DispObjID.Spr_UpperBarBg		].onInit_Sprite(SpriteListID.System_Interface_Low_1, 619,		96.0f, 0.0f);
		m_DispObj[(int)DispObjID.Spr_Title			].onInit_Sprite(SpriteListID.System_Interface_Low_1, 634,	 960.0f,	   10.0f);
																																															 

		m_DispObj[(int)DispObjID.Spr_Btn_Return				].onInit_Sprite(SpriteListID.System_Interface_Low_1, 620,	 0.0f,	0.0f);

		// Thumbnail sprite IDs run from 753 to 766 in CursorID order, at the same grid positions
		// used for the touch boxes.
		m_DispObj[(int)DispObjID.Spr_Menu_SplashScreen_01	].onInit_Sprite(SpriteListID.Main_Title, 753,	 Task_Gallery.MENU_X+									0.0f,		Task_Gallery.MENU_Y+				0.0f);
		m_DispObj[(int)DispObjID.Spr_Menu_Congratulations_01].onInit_Sprite(SpriteListID.Main_Title, 754,	 Task_Gallery.MENU_X+  MENU_INTERVAL_X*1+ 0.0f,		Task_Gallery.MENU_Y+				0.0f);
		m_DispObj[(int)DispObjID.Spr_Menu_Congratulations_02].onInit_Sprite(SpriteListID.Main_Title, 755,	 Task_Gallery.MENU_X+  MENU_INTERVAL_X*2+ 0.0f,		Task_Gallery.MENU_Y+				0.0f);
		m_DispObj[(int)DispObjID.Spr_Menu_Emil_01			].onInit_Sprite(SpriteListID.Main_Title, 756,	 Task_Gallery.MENU_X+  MENU_INTERVAL_X*3+ 0.0f,	Task_Gallery.MENU_Y+				0.0f);
		m_DispObj[(int)DispObjID.Spr_Menu_Emil_02			].onInit_Sprite(SpriteListID.Main_Title, 757,	 Task_Gallery.MENU_X+  MENU_INTERVAL_X*4+ 0.0f,		Task_Gallery.MENU_Y+				0.0f);
		m_DispObj[(int)DispObjID.Spr_Menu_Emil_03			].onInit_Sprite(SpriteListID.Main_Title, 758,	 Task_Gallery.MENU_X+  MENU_INTERVAL_X*5+ 0.0f,		Task_Gallery.MENU_Y+				0.0f);
		m_DispObj[(int)DispObjID.Spr_Menu_Emil_04			].onInit_Sprite(SpriteListID.Main_Title, 759,	 Task_Gallery.MENU_X+  MENU_INTERVAL_X*6+ 0.0f,		Task_Gallery.MENU_Y+				0.0f);

		m_DispObj[(int)DispObjID.Spr_Menu_Emil_05			].onInit_Sprite(SpriteListID.Main_Title, 760,	 Task_Gallery.MENU_X+									0.0f,		Task_Gallery.MENU_Y+ MENU_INTERVAL_Y*1+ 0.0f);
		m_DispObj[(int)DispObjID.Spr_Menu_Emil_06			].onInit_Sprite(SpriteListID.Main_Title, 761,	 Task_Gallery.MENU_X+  MENU_INTERVAL_X*1+ 0.0f,		Task_Gallery.MENU_Y+ MENU_INTERVAL_Y*1+ 0.0f);
		m_DispObj[(int)DispObjID.Spr_Menu_Emil_07			].onInit_Sprite(SpriteListID.Main_Title, 762,	 Task_Gallery.MENU_X+  MENU_INTERVAL_X*2+ 0.0f,		Task_Gallery.MENU_Y+ MENU_INTERVAL_Y*1+ 0.0f);
		m_DispObj[(int)DispObjID.Spr_Menu_Fizz_01			].onInit_Sprite(SpriteListID.Main_Title, 763,	 Task_Gallery.MENU_X+  MENU_INTERVAL_X*3+ 0.0f,	Task_Gallery.MENU_Y+ MENU_INTERVAL_Y*1+ 0.0f);
		m_DispObj[(int)DispObjID.Spr_Menu_Fizz_02			].onInit_Sprite(SpriteListID.Main_Title, 764,	 Task_Gallery.MENU_X+  MENU_INTERVAL_X*4+ 0.0f,	Task_Gallery.MENU_Y+ MENU_INTERVAL_Y*1+ 0.0f);
		m_DispObj[(int)DispObjID.Spr_Menu_Monster_01		].onInit_Sprite(SpriteListID.Main_Title, 765,	 Task_Gallery.MENU_X+  MENU_INTERVAL_X*5+ 0.0f,	Task_Gallery.MENU_Y+ MENU_INTERVAL_Y*1+ 0.0f);
		m_DispObj[(int)DispObjID.Spr_Menu_Dot_01			].onInit_Sprite(SpriteListID.Main_Title, 766,	 Task_Gallery.MENU_X+  MENU_INTERVAL_X*6+ 0.0f,		Task_Gallery.MENU_Y+ MENU_INTERVAL_Y*1+ 0.0f);
	
		// Locked entries have their thumbnail swapped to sprite 752; for example, with Gallery_SP
		// unset, Emil_01 (cursor 3) changes DispObjID 5 + 3 = 8, which is Spr_Menu_Emil_01.
		for (int i = 0; i < (int)CursorID.Num; i++)
		{
			CursorID cursor = (CursorID)i;
			if (!isEnableShowDetail(cursor))
			{
				DispObjID dispObj = (DispObjID)((int)DispObjID.Spr_Menu_SplashScreen_01+i);

				m_DispObj[(int)dispObj].setSpriteDataID(752);
			}
		}




		// Builds the info panel and its font object; their text and position are set per cursor in
		// changeCursor.
		m_DispObj[(int)DispObjID.Panel_Info	].onInit_Panel(	SpriteListID.System_Interface_Low_2, Panel.Type.MessageWindow,
															PANEL_X,
															PANEL_Y,
															PANEL_W,
															PANEL_H);
		m_DispObj[(int)DispObjID.Font_Info	].onInit_Font(	SpriteListID.System_Font24_Low,
															FontType.S22,
															true,
															0, 0);
		// Centres the text horizontally on the x passed to setPos, which is why changeCursor
		// passes the panel's centre FONT_X.
		m_DispObj[(int)DispObjID.Font_Info	].getFont().setCenteringW(true);


		// Created empty here and filled by the Detail load; onUpdate and onRender expect it to be
		// non-null from this point on.
		m_DispObjEx = new DispObject();

		// -----------------------
		// カーソル初期化.
		// -----------------------		
		m_CursorFrame = new CursorFrame();
		// The cursor frame draws from the same System_Interface_Low_1 list as the title and return
		// button.
		m_CursorFrame.onInit(CursorFrame.Type.Common, SpriteListID.System_Interface_Low_1);
	}
	
	private void	exitSprite()
	{
		// -----------------------
		// 画像の位置とか.
		// -----------------------
		if (m_DispObj != null)
		{
			// Each entry gets onExit before the array is dropped; this loop expects every slot to
			// be non-null, which initSprite ensures.
			for (int i = 0; i < m_DispObj.Length; i++)
			{
				m_DispObj[i].onExit();
				m_DispObj[i] = null;
			}
			m_DispObj = null;
		}
		if (m_DispObjEx != null)
		{
			m_DispObjEx.onExit();
			m_DispObjEx = null;
		}

		if (m_CursorFrame != null)
		{
			m_CursorFrame.onExit();
			m_CursorFrame = null;
		}
	}

	//------------------
	private void	changeState(State state)
	{
		// Resetting m_Phase means each state handler starts from its first case every time it is
		// entered.
		m_State = state;
		m_Phase = 0;
	}

	private void	changeCursor(CursorID cursor, bool bNow)
	{
		// Reselecting the current cursor does nothing, so no sound plays and the text is not
		// rebuilt.
		if (cursor == m_Cursor)
		{
			return;
		}
		else
		{
			m_Cursor = cursor;

			// Row-major index to grid cell: Fizz_01 (10) gives col 3 and row 1, so the frame moves
			// to (36 + 384, 160 + 128) = (420, 288).
			int x = (int)cursor % MENU_NUM_X;
			int y = (int)cursor / MENU_NUM_X;

			float cursorX = MENU_X + MENU_INTERVAL_X*x;
			float cursorY = MENU_Y + MENU_INTERVAL_Y*y;

			m_CursorFrame.startChange_Pos(	cursorX,
											cursorY,
											bNow);

			m_CursorFrame.startChange_Size(	MENU_W,
											MENU_H,
											bNow);	




			// Gallery_Info_Locked is only the starting value: each of the 14 cursors replaces it,
			// and the text is picked whether or not the entry is unlocked.
			TextID textID = TextID.Gallery_Info_Locked;
			switch (cursor)
			{
				case CursorID.SplashScreen_01:			textID = TextID.Gallery_Info_SplashScreen_01;	break;

				case CursorID.Congratulations_01:		textID = TextID.Gallery_Info_Congratulations_01;	break;
				case CursorID.Congratulations_02:		textID = TextID.Gallery_Info_Congratulations_02;	break;
			
				case CursorID.Emil_01:					textID = TextID.Gallery_Info_Emil_01;	break;
				case CursorID.Emil_02:					textID = TextID.Gallery_Info_Emil_02;	break;
				case CursorID.Emil_03:					textID = TextID.Gallery_Info_Emil_03;	break;
				case CursorID.Emil_04:					textID = TextID.Gallery_Info_Emil_04;	break;
				case CursorID.Emil_05:					textID = TextID.Gallery_Info_Emil_05;	break;
				case CursorID.Emil_06:					textID = TextID.Gallery_Info_Emil_06;	break;
				case CursorID.Emil_07:					textID = TextID.Gallery_Info_Emil_07;	break;

				case CursorID.Fizz_01:					textID = TextID.Gallery_Info_Fizz_01;	break;
				case CursorID.Fizz_02:					textID = TextID.Gallery_Info_Fizz_02;	break;

				case CursorID.Monster_01:				textID = TextID.Gallery_Info_Monster_01;	break;
				case CursorID.Dot_01:					textID = TextID.Gallery_Info_Dot_01;		break;

			}
			
			string text = DBParam.getText(textID);
			
			// Measures the text height at scale 1 so it can be centred vertically; for example, a
			// height of 24 gives fontY = 454 - 12 = 442.
			float sizeY = m_DispObj[(int)DispObjID.Font_Info].getFont().getStringSizeH( 1.0f, text);

			float fontX = FONT_X;
			float fontY = FONT_Y-sizeY/2;
			m_DispObj[(int)DispObjID.Font_Info].setPos( fontX, fontY );
			m_DispObj[(int)DispObjID.Font_Info].setText( text );

			// Only cursor moves made by the user play the sound; the initial placement passes bNow
			// = true.
			if (!bNow)
			{
				TelvefenSoundMan.playSe(SeID.cursor_1, 1.0f);
			}	
		}
	}

	private bool	isEnableShowDetail(CursorID cursor)
	{
		// Invalid or any other value outside the cases returns false, which makes a selection play
		// the error sound.
		bool ret = false;

		switch (cursor)
		{
			// The splash and the two congratulations images each have their own unlock flag.
			case CursorID.SplashScreen_01:			ret = PlayData.getUnlockFlag(UnlockID.Gallery_Splash);	break;
			
			case CursorID.Congratulations_01:		ret = PlayData.getUnlockFlag(UnlockID.Gallery_Cng1);	break;
			case CursorID.Congratulations_02:		ret = PlayData.getUnlockFlag(UnlockID.Gallery_Cng2);	break;
			
			// The remaining eleven entries all share the single Gallery_SP flag.
			case CursorID.Emil_01:		ret = PlayData.getUnlockFlag(UnlockID.Gallery_SP);	break;
			case CursorID.Emil_02:		ret = PlayData.getUnlockFlag(UnlockID.Gallery_SP);	break;
			case CursorID.Emil_03:		ret = PlayData.getUnlockFlag(UnlockID.Gallery_SP);	break;
			case CursorID.Emil_04:		ret = PlayData.getUnlockFlag(UnlockID.Gallery_SP);	break;
			case CursorID.Emil_05:		ret = PlayData.getUnlockFlag(UnlockID.Gallery_SP);	break;
			case CursorID.Emil_06:		ret = PlayData.getUnlockFlag(UnlockID.Gallery_SP);	break;
			case CursorID.Emil_07:		ret = PlayData.getUnlockFlag(UnlockID.Gallery_SP);	break;

			
			case CursorID.Fizz_01:		ret = PlayData.getUnlockFlag(UnlockID.Gallery_SP);	break;
			case CursorID.Fizz_02:		ret = PlayData.getUnlockFlag(UnlockID.Gallery_SP);	break;


			case CursorID.Monster_01:	ret = PlayData.getUnlockFlag(UnlockID.Gallery_SP);	break;
			case CursorID.Dot_01:		ret = PlayData.getUnlockFlag(UnlockID.Gallery_SP);	break;
		}
		return ret;
	}
	//------------------

	private void updateState_Menu()
	{
		// Input is checked in a fixed priority: Back first, then touch, then Enter, then direction
		// keys; only one of these branches runs per frame.
		CursorID	reqCursor = CursorID.Invalid;
		bool		bSelect = false;

		if (TelvefenVirtualPad.isRelease(BtnID.Back))
		{
			TelvefenSoundMan.playSe(SeID.cancel, 1.0f);

			changeState(State.Return);
		}
		else if (TelvefenTouch.isOn() || TelvefenTouch.isRelease())
		{
			// A tap on a tile moves the cursor there; a tap on the tile already highlighted
			// selects it, because bSelect is compared with m_Cursor before changeCursor updates
			// it.
			if (TelvefenVirtualPad.isRelease(BtnID.Common_01))
			{
				reqCursor = CursorID.SplashScreen_01;
				bSelect = (reqCursor == m_Cursor);	
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_02))
			{
				reqCursor = CursorID.Congratulations_01;
				bSelect = (reqCursor == m_Cursor);	
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_03))
			{
				reqCursor = CursorID.Congratulations_02;
				bSelect = (reqCursor == m_Cursor);	
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_04))
			{
				reqCursor = CursorID.Emil_01;
				bSelect = (reqCursor == m_Cursor);	
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_05))
			{
				reqCursor = CursorID.Emil_02;
				bSelect = (reqCursor == m_Cursor);	
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_06))
			{
				reqCursor = CursorID.Emil_03;
				bSelect = (reqCursor == m_Cursor);	
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_07))
			{
				reqCursor = CursorID.Emil_04;
				bSelect = (reqCursor == m_Cursor);	
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_08))
			{
				reqCursor = CursorID.Emil_05;
				bSelect = (reqCursor == m_Cursor);	
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_09))
			{
				reqCursor = CursorID.Emil_06;
				bSelect = (reqCursor == m_Cursor);	
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_10))
			{
				reqCursor = CursorID.Emil_07;
				bSelect = (reqCursor == m_Cursor);	
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_11))
			{
				reqCursor = CursorID.Fizz_01;
				bSelect = (reqCursor == m_Cursor);	
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_12))
			{
				reqCursor = CursorID.Fizz_02;
				bSelect = (reqCursor == m_Cursor);	
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_13))
			{
				reqCursor = CursorID.Monster_01;
				bSelect = (reqCursor == m_Cursor);	
			}
			else if (TelvefenVirtualPad.isRelease(BtnID.Common_14))
			{
				reqCursor = CursorID.Dot_01;
				bSelect = (reqCursor == m_Cursor);	
			}
		}
		else if (TelvefenVirtualPad.isTrigger(BtnID.Enter))
		{
			// Enter selects whatever the cursor is on, and leaves reqCursor Invalid.
			bSelect = true;
		}
		else
		{
			// With only two rows, Up and Down both switch to the other row in the same column: 3
			// goes to 10, and 10 gives 17, which is at least 14, so it becomes 3.
			if (TelvefenVirtualPad.isOnRepeat(BtnID.Up) || TelvefenVirtualPad.isOnRepeat(BtnID.Down))
			{
				int cursor = (int)m_Cursor + MENU_NUM_X;	// 同じ列の下のものを選択.
				if (cursor >= (int)CursorID.Num)
				{
					cursor = (int)m_Cursor - MENU_NUM_X;	// 同じ列の上のものを選択.
				}
				reqCursor = (CursorID)cursor;
			}
			else if (TelvefenVirtualPad.isOnRepeat(BtnID.Left) )
			{
				// Left and Right step the index by one through LOOP_I, bounded by 0 and 13, so
				// they run along the whole list and cross rows instead of staying in a single row.
				reqCursor = (CursorID)TelvefenUtility.LOOP_I((int)m_Cursor-1, 0, ((int)CursorID.Num)-1);
			}
			else if (TelvefenVirtualPad.isOnRepeat(BtnID.Right) )
			{
				reqCursor = (CursorID)TelvefenUtility.LOOP_I((int)m_Cursor+1, 0, ((int)CursorID.Num)-1);
			}
		}
		if (reqCursor != CursorID.Invalid)
		{
			changeCursor(reqCursor, false);
		}
		if (bSelect)
		{
			// Locked entries only play an error sound and stay in Menu.
			if (isEnableShowDetail(m_Cursor))
			{
				TelvefenSoundMan.playSe(SeID.decide, 1.0f);
		
				changeState(State.Detail);
			}
			else
			{
				TelvefenSoundMan.playSe(SeID.error_01, 1.0f);
			}
		}
	}

	private void updateState_Detail()
	{
		switch (m_Phase)
		{
		// Phase 100 starts the Low filter fading toward 0.5 and phase 101 waits for it, so the
		// menu is dimmed before the image is loaded.
		case 0:
			m_Phase = 100;
			break;

		case 100:
			// FadeIn
			ScreenFilter.getInstance().startFade_Time(ScreenFilter.Type.Low, 0.0f, GALLERY_FADE_TIME, 0.5f);
			m_Phase++;
			break;
		case 101:
			if (ScreenFilter.getInstance().isEnd(ScreenFilter.Type.Low))
			{
				m_Phase = 200;
			}
			break;

		case 200:
			// Setting LoadType.Detail and resetting m_LoadPhase before loadStart makes onLoad run
			// the Detail branch, which picks its image from the current m_Cursor.
			m_LoadType = LoadType.Detail;
			m_LoadPhase = 0;
			loadStart();
			m_Phase++;
			break;

		case 201:
			// Starts raising the image alpha toward 1 over GALLERY_FADE_TIME; phase 202 waits for
			// this to end before input is accepted.
			m_Itpl_Alpha.start(TelvefenInterpolate.Type.Normal, 0.0f, GALLERY_FADE_TIME, 1.0f);
			m_Phase++;
			break;

		case 202:
			if (m_Itpl_Alpha.isEnd())
			{
				m_Phase = 300;
			}
			break;

		case 300:
			// Any touch release or a release of Enter or Back closes the image.
			if (TelvefenTouch.isRelease() || TelvefenVirtualPad.isRelease(BtnID.Enter) || TelvefenVirtualPad.isRelease(BtnID.Back))
			{
				TelvefenSoundMan.playSe(SeID.decide, 1.0f);

				m_Phase = 400;
			}
			break;
		
		case 400:
			// FadeOut
			m_Itpl_Alpha.start(TelvefenInterpolate.Type.Normal, 0.0f, GALLERY_FADE_TIME, 0.0f);
			ScreenFilter.getInstance().startFade_Time(ScreenFilter.Type.Low, 0.0f, GALLERY_FADE_TIME, 0.0f);

			m_Phase++;
			break;
		case 401:
			if (m_Itpl_Alpha.isEnd() && ScreenFilter.getInstance().isEnd(ScreenFilter.Type.Low))
			{
				// Releases the detail image here, and the next Detail load also clears the EX
				// category before it loads a new one.
				m_DispObjEx.onExit();

				m_Phase = 999;
			}
			break;

		case 999:
			// changeState(State.Menu) resets m_Phase to 0, so the next time Detail is entered it
			// starts again from phase 0.
			changeState(State.Menu);
			break;
		}
	}

	private void updateState_Return()
	{
		switch (m_Phase)
		{
		case 0:
			// Covers the whole screen with the All filter, then waits in phase 1 until every
			// filter has finished.
			ScreenFilter.getInstance().startFadeIn_Time(ScreenFilter.Type.All, GALLERY_FADE_TIME);
			m_Phase++;
			break;

		case 1:
			if (ScreenFilter.getInstance().isEndAll())
			{
				m_Phase++;
			}
			break;

		// Phase 2 only spends one extra frame before the sequence switch.
		case 2:
			m_Phase++;
			break;

		case 3:
			// Asks the parent to move to the main menu and ends this task, which leads to onExit
			// releasing the gallery's resources.
			m_ParentTask.setNextSequence(SequenceID.MainMenu, 0);
			end();
			break;
		}
	}
}
