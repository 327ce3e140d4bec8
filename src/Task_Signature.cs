/*
 * Shows the publisher logo on a white off-screen clear, runs a screen filter fade before and after
 * it, and then moves to the title sequence. onLoad creates the logo texture in resource category 2
 * and waits for it. It then builds a sprite list from that texture and the single display object,
 * and sets the filters before entering State.Signature. updateState_Signature walks m_Phase
 * through 0, 100, 101, 200, 300, 301 and 400, using m_Timer to hold the logo for 0.5 to 2 seconds.
 * onExit frees the sprite first, then deletes the category 2 sprite lists and textures.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

/// <summary>
/// シグネチャ画面.
/// </summary>
public class Task_Signature : TaskBase
{
	//==============================================================
	// 関数.
	//==============================================================
	/** コンストラクタ.
	 *  @param parent : 親のシーケンスマネージャ.
	 */
	public Task_Signature( SequenceMan parent )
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
		// The sprite list built from the texture is deleted before the texture itself.
		TelvefenSpriteMan.deleteSpriteListFromResCtg( 2 );
		TelvefenTextureMan.deleteTextureFromResCtg( 2 );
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
			TelvefenTextureMan.createTextureFromFileName( 2, "/Application/res/drawable/logo_publisher_01.png", TextureFilterMode.Linear );
			m_LoadPhase = 100;
			break;
		case 100:
			// Polled every frame; once ready, the sprite list gets the texture handle, looked up
			// by the same file name.
			if( TelvefenTextureMan.isReadyAll() )
			{
				TelvefenSpriteMan.createSpriteList( 2, SpriteListID.Main_Publisher, TelvefenSpriteList.Type.Normal, TelvefenTextureMan.getTexHandleFromFileName( "/Application/res/drawable/logo_publisher_01.png" ), 8 );
				m_LoadPhase = 200;
			}
			break;
		case 200:
			initSprite();

			ScreenFilter.getInstance().setAlpha( ScreenFilter.Type.Low, 0.0f );
			ScreenFilter.getInstance().setAlpha( ScreenFilter.Type.All, 1.0f );
			// The off-screen clear is set to white here, where the boot task set it to black.
			Sweeper.AppMain.setClearColor_OffScreen( 255.0f, 255.0f, 255.0f );
			changeState( State.Signature );
		
			m_LoadPhase = 300;
			break;
		case 300:
			// loadEnd comes one frame after the sprite, filters and state have been set up.
			loadEnd();
			break;
		default:
			break;
		}
	}

	/** 更新 */
	public override void onUpdate()
	{
		switch( m_State )
		{
		case State.Signature:
			updateState_Signature();
			break;
		default:
			break;
		}
	}

	/** 描画 */
	public override void onRender()
	{
		// Needs m_DispObj from initSprite in load phase 200.
		for( int i=0; i<m_DispObj.Length; i++ )
		{
			m_DispObj[i].onRender();
		}
	}

	//--------------------------------------------------------------
	// 処理.
	//--------------------------------------------------------------
	// 仮想パッドのセットアップ.
	private void setupVirtualPad()
	{
		TelvefenVirtualPad.setDebugDrawFlagAll( true );
	}

	// スプライトの初期化.
	private void initSprite()
	{
		// オブジェクト.
		{
			m_DispObj = new DispObject[(int)DispObjID.Num];
			for( int i=0; i<m_DispObj.Length; i++ )
			{
				m_DispObj[i] = new DispObject();
			}

			m_DispObj[(int)DispObjID.Spr_Logo_Publisher].onInit_Sprite( SpriteListID.Main_Publisher, 655, 0.0f, 0.0f );
		}
	}

	// スプライトの解放.
	private void exitSprite()
	{
		if( m_DispObj != null )
		{
			for( int i=0; i<m_DispObj.Length; i++ )
			{
				m_DispObj[i].onExit();
				m_DispObj[i] = null;
			}
			m_DispObj = null;
		}
	}

	// ステート変更.
	private void changeState( State state )
	{
		m_State = state;
		m_Phase = 0;
		m_Timer = 0.0f;
	}

	//--------------------------------------------------------------
	// 更新.
	//--------------------------------------------------------------
	// シグネチャ.
	private void updateState_Signature()
	{
		switch( m_Phase )
		{
		case 0:
			// Phase 0 only moves on to 100, so the fade starts one frame after the state is
			// entered.
			m_Phase = 100;
			break;
		case 100:
			// Starts the All filter fade from the alpha 1.0 set in onLoad, over 0.25 seconds.
			ScreenFilter.getInstance().startFadeOut_Time( ScreenFilter.Type.All, SIGNATURE_FADE_TIME );
			m_Phase++;
			break;
		case 101:
			if( ScreenFilter.getInstance().isEndAll() )
			{
				// The hold is timed from the end of the first fade, not from state entry.
				m_Timer = 0.0f;
				m_Phase = 200;
			}
			break;
		case 200:
			{
				float dt = TelvefenSystem.getFrameTimeF();
				m_Timer += dt;
				// After 2.0 seconds the logo moves on without input. From 0.5 seconds, a new touch
				// or a press of Enter, Back or Start ends it early: a tap at 0.3 s is ignored,
				// while one at 0.7 s moves to phase 300.
				if( m_Timer >= WAIT_TIME_SIGNATURE_MAX )
				{
					m_Phase = 300;
				}
				else if( m_Timer >= WAIT_TIME_SIGNATURE_MIN && 
						( TelvefenTouch.isTrigger() || TelvefenVirtualPad.isTrigger( BtnID.Enter ) || TelvefenVirtualPad.isTrigger( BtnID.Back ) || TelvefenVirtualPad.isTrigger( BtnID.Start ) ) )
				{
					m_Phase = 300;
				}
			}
			break;
		case 300:
			// The closing fade also takes 0.25 seconds, and phase 301 holds the sequence switch
			// until it ends.
			ScreenFilter.getInstance().startFadeIn_Time( ScreenFilter.Type.All, SIGNATURE_FADE_TIME );
			m_Phase++;
			break;
		case 301:
			if( ScreenFilter.getInstance().isEndAll() )
			{
				m_Phase = 400;
			}
			break;
		case 400:
			// Queues the title sequence and ends the task in the same frame.
			m_ParentTask.setNextSequence( SequenceID.Title, 0 );
			end();
			break;
		default:
			break;
		}
	}

	//==============================================================
	// 変数.
	//==============================================================
	// ID.
	// オブジェクト.
	private enum DispObjID
	{
		Invalid = -1,
		Spr_Logo_Publisher = 0,

		Num
	};
	// 状態.
	private enum State
	{
		Invalid	= -1,
		Signature	= 0,
		End,

		Num
	};

	// 定数.
	public const float WAIT_TIME_SIGNATURE_MIN = 0.5f;	// シグネチャの表示待ち最小時間.
	public const float WAIT_TIME_SIGNATURE_MAX = 2.0f;	// シグネチャの表示待ち最大時間.
	public const float SIGNATURE_FADE_TIME = 0.25f;		// シグネチャのフェード時間.

	// 参照.
	private SequenceMan m_ParentTask;	// 親のシーケンスマネージャ.

	// リソース.
	private DispObject[] m_DispObj;		// オブジェクト.
	
	// パラメータ.
	private State m_State = State.Invalid;
	private int m_Phase;
	private float m_Timer;
}
