/*
 * Shows the credits screen: it loads and plays background music, lays out titled blocks of text
 * over panels in two columns, and returns to the title sequence on input. onLoad moves m_LoadPhase
 * through 0, 100, 200 and 300 across frames. The display objects are built only once textures and
 * music are ready, and the music and a fade start once at least 0.1 seconds of load time have
 * passed. onUpdate then waits in Idle for a button or touch release, and in End fades the screen
 * and sound and hands over when the fade is done. onExit frees sprites and fonts and unloads all
 * BGM.
 */
using System;

/// <summary>
/// クレジット画面.
/// </summary>
public class Task_Credit : TaskBase
{
	//==============================================================
	// 関数.
	//==============================================================
	/** コンストラクタ */
	public Task_Credit( SequenceMan parent )
	{
		m_ParentTask = parent;
	}

	//--------------------------------------------------------------
	// タスク制御.
	//--------------------------------------------------------------
	/** 初期化 */
	public override void onInit()
	{
		base.onInit();
		loadStart();
	}

	/** 終了 */
	public override void onExit()
	{
		exitSprite();
		TelvefenSoundMan.stopAll( 0.0f );
		TelvefenSoundMan.unloadBgmAll();
		base.onExit();
	}

	/** ロード */
	public override void onLoad()
	{
		if( !isLoading() )
		{
			return;
		}
		base.onLoad();

		switch( m_LoadPhase )
		{
		case 0:
			TelvefenSoundMan.loadBgm( BgmID.credit );
			m_LoadPhase = 100;
			break;
		case 100:
			// Waits for every texture as well as the BGM, not just the credit track.
			if( TelvefenTextureMan.isReadyAll() && TelvefenSoundMan.isReadyBgm() )
			{
				m_LoadPhase = 200;
			}
			break;
		case 200:
			{
				setupVirtualPad();
				// setupVirtualPad clears all button data before the sprites and fonts are built.
				initSprite();

				m_LoadPhase = 300;
				break;
			}
		case 300:
			{
				float loadTime = getLoadTime();
				// Below 0.1 seconds of load time the task stays loading, and the next onLoad call
				// checks again.
				if( loadTime >= 0.1f )
				{
					TelvefenSoundMan.playBgm( 0, 1.0f, true );

					ScreenFilter.getInstance().setAlpha( ScreenFilter.Type.Low, 0.0f );
					ScreenFilter.getInstance().setAlpha( ScreenFilter.Type.All, 1.0f );

					// The All filter fades from the alpha 1.0 set just above, while the Low filter
					// is already at 0.
					ScreenFilter.getInstance().startFadeOut_Time( ScreenFilter.Type.All, 0.1f, 0.2f );
					changeState( State.Idle );
					loadEnd();
				}
			}
			break;
		default:
			break;
		}
	}

	/** 更新 */
	public override void onUpdate()
	{
		base.onUpdate();

		switch( m_State )
		{
		case State.Idle:
			// The input lock counts down only while m_Timer is positive and is clamped at 0, so
			// the next frame falls through to the input check; with m_Timer at 0, input is read at
			// once.
			if( m_Timer > 0.0f )
			{
				float dt = TelvefenSystem.getFrameTimeF();
				m_Timer -= dt;
				if( m_Timer < 0.0f )
				{
					m_Timer = 0.0f;
				}
			}
			else if( TelvefenVirtualPad.isRelease( BtnID.Enter ) ||
				TelvefenVirtualPad.isRelease( BtnID.Back ) ||
				TelvefenTouch.isRelease() )
			{
				// A release, not a press, of Enter or Back, or a touch release, leaves the screen.
				changeState( State.End );
			}
			break;
		case State.End:
			switch( m_Phase )
			{
			case 0:
				// Phase 0 runs once; the screen fade and the sound fade both take 0.2 seconds, and
				// phase 1 then polls the filter each frame.
				ScreenFilter.getInstance().startFadeIn_Time( ScreenFilter.Type.All, 0.2f );
				TelvefenSoundMan.stopAll( 0.2f );
				m_Phase++;
				break;
			case 1:
				if( ScreenFilter.getInstance().isEndAll() )
				{
					// The switch to the title waits until the fade reports it has ended.
					m_ParentTask.setNextSequence( SequenceID.Title, 0 );
					end();
				}
				break;
			default:
				break;
			}
			break;
		default:
			break;
		}
	}

	/** 描画 */
	public override void onRender()
	{
		base.onRender();

		// Both arrays come from initSprite in load phase 200, and all 48 font objects get
		// onRender, hidden or not.
		for( int i=0; i<m_DispObj.Length; i++ )
		{
			m_DispObj[i].onRender();
		}
		for( int i=0; i<m_Font.Length; i++ )
		{
			m_Font[i].onRender( -1 );
		}
	}

	//--------------------------------------------------------------
	// 処理.
	//--------------------------------------------------------------
	// ステート変更.
	private void changeState( State state )
	{
		m_State = state;
		// Only state and phase are reset; m_Timer carries over.
		m_Phase = 0;
	}

	// 仮想パッドのセットアップ.
	private void setupVirtualPad()
	{
		TelvefenSystem.getResolution( ResolutionType.Application );
		TelvefenVirtualPad.clearButtonDataAll();
		TelvefenVirtualPad.setDebugDrawFlagAll( false );
	}

	// スプライトの初期化.
	private void initSprite()
	{
		// オブジェクト.
		{
			// DispObjID.Num sizes the array, so each enum value from Spr_Bg to Panel_Se indexes
			// one object.
			m_DispObj = new DispObject[(int)DispObjID.Num];
			for( int i=0; i<m_DispObj.Length; i++ )
			{
				m_DispObj[i] = new DispObject();
			}

			m_DispObj[(int)DispObjID.Spr_Bg].onInit_Sprite( SpriteListID.Main_Interface_1, 618, 0.0f, 0.0f );
			m_DispObj[(int)DispObjID.Spr_Bg].getSprite().setColor( 64.0f, 96.0f, 192.0f, 255.0f );
			m_DispObj[(int)DispObjID.Spr_Title].onInit_Sprite( SpriteListID.Main_Interface_1, 689, 480.0f, 56.0f );
			// Each panel sits 6 pixels left of, and 16 below the top of, its block title; for
			// example the Main1 text at (140, 100) gets its panel at (134, 116). Panel width and
			// height are set after the text is measured.
			m_DispObj[(int)DispObjID.Panel_Main1].onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.TitleBgLine, 134.0f, 116.0f, 0.0f, 0.0f );
			m_DispObj[(int)DispObjID.Panel_Main2].onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.TitleBgLine, 134.0f, 214.0f, 0.0f, 0.0f );
			m_DispObj[(int)DispObjID.Panel_Icon].onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.TitleBgLine, 134.0f, 286.0f, 0.0f, 0.0f );
			m_DispObj[(int)DispObjID.Panel_Font].onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.TitleBgLine, 134.0f, 446.0f, 0.0f, 0.0f );
			m_DispObj[(int)DispObjID.Panel_Map].onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.TitleBgLine, 534.0f, 116.0f, 0.0f, 0.0f );
			m_DispObj[(int)DispObjID.Panel_Bgm].onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.TitleBgLine, 534.0f, 192.0f, 0.0f, 0.0f );
			m_DispObj[(int)DispObjID.Panel_Se].onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.TitleBgLine, 534.0f, 352.0f, 0.0f, 0.0f );
		}


		{
			// The 48 font objects start hidden; setFont claims them in order, and this layout uses
			// 35 of them.
			m_Font = new TelvefenFontObject[FONT_OBJ_NUM];
			for( int i=0; i<m_Font.Length; i++ )
			{
				m_Font[i] = new TelvefenFontObject();
				m_Font[i].onInit( FontType.S22 );
				m_Font[i].setSpriteListID( SpriteListID.Main_Font24_1 );
				m_Font[i].setProportionalFlag( true );
				m_Font[i].setVisible( false );
			}

			// Each block starts with a title row. y advances 24 after a title, 22 after a name
			// placed at x+22, and 18 after a 0.75-scale URL placed at x+44.
			float x, y, w;

			// Main1
			x = 140.0f;
			y = 100.0f;
			w = setFont( x, y, 1.0f, DBParam.getText( TextID.Credit_Main1_Title ) );
			y += 24.0f;
			setFont( x+22.0f, y, 1.0f, DBParam.getText( TextID.Credit_Main1_Name_1 ) );
			y += 22.0f;
			setFont( x+44.0f, y, 0.75f, DBParam.getText( TextID.Credit_Main1_Url_1 ) );
			y += 18.0f;
			setFont( x+44.0f, y, 0.75f, DBParam.getText( TextID.Credit_Main1_Url_2 ) );
			y += 18.0f;
			// The panel width is the title width plus 12, so it reaches 6 pixels past each end of
			// the title; a 200-wide title gives a 212 by 8 panel.
			m_DispObj[(int)DispObjID.Panel_Main1].setSize( w+12.0f, 8.0f );

			// Main2
			y = 198.0f;
			w = setFont( x, y, 1.0f, DBParam.getText( TextID.Credit_Main2_Title ) );
			y += 24.0f;
			setFont( x+22.0f, y, 1.0f, DBParam.getText( TextID.Credit_Main2_Name_1 ) );
			y += 22.0f;
			m_DispObj[(int)DispObjID.Panel_Main2].setSize( w+12.0f, 8.0f );

			// Icon
			y = 270.0f;
			w = setFont( x, y, 1.0f, DBParam.getText( TextID.Credit_Icon_Title ) );
			y += 24.0f;
			setFont( x+22.0f, y, 1.0f, DBParam.getText( TextID.Credit_Icon_Name_1 ) );
			y += 22.0f;
			setFont( x+44.0f, y, 0.75f, DBParam.getText( TextID.Credit_Icon_Url_1 ) );
			y += 18.0f;
			setFont( x+22.0f, y, 1.0f, DBParam.getText( TextID.Credit_Icon_Name_2 ) );
			y += 22.0f;
			setFont( x+44.0f, y, 0.75f, DBParam.getText( TextID.Credit_Icon_Url_2 ) );
			y += 18.0f;
			setFont( x+22.0f, y, 1.0f, DBParam.getText( TextID.Credit_Icon_Name_3 ) );
			y += 22.0f;
			setFont( x+44.0f, y, 0.75f, DBParam.getText( TextID.Credit_Icon_Url_3 ) );
			y += 18.0f;
			m_DispObj[(int)DispObjID.Panel_Icon].setSize( w+12.0f, 8.0f );

			// Font
			y = 430.0f;
			w = setFont( x, y, 1.0f, DBParam.getText( TextID.Credit_Font_Title ) );
			y += 24.0f;
			setFont( x+22.0f, y, 1.0f, DBParam.getText( TextID.Credit_Font_Name_1 ) );
			y += 22.0f;
			setFont( x+44.0f, y, 0.75f, DBParam.getText( TextID.Credit_Font_Url_1 ) );
			y += 18.0f;
			m_DispObj[(int)DispObjID.Panel_Font].setSize( w+12.0f, 8.0f );

			// Map
			x = 540.0f;
			y = 100.0f;
			w = setFont( x, y, 1.0f, DBParam.getText( TextID.Credit_Map_Title ) );
			y += 24.0f;
			setFont( x+22.0f, y, 1.0f, DBParam.getText( TextID.Credit_Map_Name_1 ) );
			y += 22.0f;
			setFont( x+44.0f, y, 0.75f, DBParam.getText( TextID.Credit_Map_Url_1 ) );
			y += 18.0f;
			m_DispObj[(int)DispObjID.Panel_Map].setSize( w+12.0f, 8.0f );

			// Bgm
			y = 176.0f;
			w = setFont( x, y, 1.0f, DBParam.getText( TextID.Credit_Bgm_Title ) );
			y += 24.0f;
			setFont( x+22.0f, y, 1.0f, DBParam.getText( TextID.Credit_Bgm_Name_1 ) );
			y += 22.0f;
			setFont( x+44.0f, y, 0.75f, DBParam.getText( TextID.Credit_Bgm_Url_1 ) );
			y += 18.0f;
			setFont( x+22.0f, y, 1.0f, DBParam.getText( TextID.Credit_Bgm_Name_2 ) );
			y += 22.0f;
			setFont( x+44.0f, y, 0.75f, DBParam.getText( TextID.Credit_Bgm_Url_2 ) );
			y += 18.0f;
			setFont( x+22.0f, y, 1.0f, DBParam.getText( TextID.Credit_Bgm_Name_3 ) );
			y += 22.0f;
			setFont( x+44.0f, y, 0.75f, DBParam.getText( TextID.Credit_Bgm_Url_3 ) );
			y += 18.0f;
			m_DispObj[(int)DispObjID.Panel_Bgm].setSize( w+12.0f, 8.0f );

			// Se
			y = 336.0f;
			w = setFont( x, y, 1.0f, DBParam.getText( TextID.Credit_Se_Title ) );
			y += 24.0f;
			setFont( x+22.0f, y, 1.0f, DBParam.getText( TextID.Credit_Se_Name_1 ) );
			y += 22.0f;
			setFont( x+44.0f, y, 0.75f, DBParam.getText( TextID.Credit_Se_Url_1 ) );
			y += 18.0f;
			setFont( x+22.0f, y, 1.0f, DBParam.getText( TextID.Credit_Se_Name_2 ) );
			y += 22.0f;
			setFont( x+44.0f, y, 0.75f, DBParam.getText( TextID.Credit_Se_Url_2 ) );
			y += 18.0f;
			setFont( x+22.0f, y, 1.0f, DBParam.getText( TextID.Credit_Se_Name_3 ) );
			y += 22.0f;
			setFont( x+44.0f, y, 0.75f, DBParam.getText( TextID.Credit_Se_Url_3 ) );
			y += 18.0f;
			setFont( x+22.0f, y, 1.0f, DBParam.getText( TextID.Credit_Se_Name_4 ) );
			y += 22.0f;
			setFont( x+44.0f, y, 0.75f, DBParam.getText( TextID.Credit_Se_Url_4 ) );
			y += 18.0f;
			m_DispObj[(int)DispObjID.Panel_Se].setSize( w+12.0f, 8.0f );
		}
	}

	// スプライトの解放.
	private void exitSprite()
	{
		// The null checks let onExit run even when loading never reached phase 200.
		if( m_DispObj != null )
		{
			for( int i=0; i<m_DispObj.Length; i++ )
			{
				m_DispObj[i].onExit();
				m_DispObj[i] = null;
			}
			m_DispObj = null;
		}

		if( m_Font != null )
		{
			for( int i=0; i<m_Font.Length; i++ )
			{
				m_Font[i].onExit();
				m_Font[i] = null;
			}
			m_Font = null;
		}
	}

	// フォントのセット.
	private float setFont( float x, float y, float scale, string text )
	{
		// Takes the first hidden font object, so calls fill the pool in order. It returns that
		// text's width at the given scale, or 0 once all 48 are in use, which would leave the
		// block's panel 12 wide.
		for( int i=0; i<m_Font.Length; i++ )
		{
			if( !m_Font[i].isVisible() )
			{
				m_Font[i].setPos( x, y );
				m_Font[i].setScale( scale );
				m_Font[i].setText( text );
				m_Font[i].setVisible( true );
				return m_Font[i].getStringSizeW( scale );
			}
		}
		return 0.0f;
	}

	//==============================================================
	// 変数.
	//==============================================================
	// ID.
	// ボタン.
	private class BtnAssign
	{
		public const int Return		= 13;	// 戻る.
	}
	// オブジェクト.
	private enum DispObjID
	{
		Invalid = -1,
		Spr_Bg = 0,
		Spr_Title,
		Panel_Main1,
		Panel_Main2,
		Panel_Map,
		Panel_Icon,
		Panel_Font,
		Panel_Bgm,
		Panel_Se,

		Num
	};
	// 状態.
	private enum State
	{
		Invalid	= -1,
		Idle	= 0,
		End,

		Num
	};

	// 定数.
	private const int FONT_OBJ_NUM = 48;

	// 参照.
	private SequenceMan m_ParentTask;
	
	// リソース.
	private DispObject[] m_DispObj;			// オブジェクト.
	private TelvefenFontObject[] m_Font;			// フォント.

	// パラメータ.
	private State m_State = State.Invalid;	// 現在の状態.
	private int m_Phase = 0;				// フェーズ.
	private float m_Timer;					// タイマー.
}
