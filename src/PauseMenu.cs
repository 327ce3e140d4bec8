/*
 * Shows a pause menu with two items, back to the game and back to the lobby, each drawn as a panel
 * with a label sprite and a movable cursor frame over them. The caller runs onInit once, then
 * open(), then onUpdate and onRender every frame until isEnd() is true, then reads getResult();
 * onExit releases everything. The state runs End, Open, Wait, Close and back to End. Open and
 * Close last until both panels finish animating. Input, including the on-screen touch boxes, is
 * handled only in Wait.
 */
using System;
using Sce.PlayStation.Core;



public class PauseMenu
{

	//!定数

	// 座標
	public const int LIST_X			= 480;					// 一覧開始 X 位置
	public const int LIST_Y			= 160;					// 一覧開始 Y 位置
	public const int LIST_ITEM_W	= 360;					// 一覧アイテム幅
	public const int LIST_ITEM_H	= 120;					// 一覧アイテム高さ
	public const int LIST_INTERVAL_Y	= 136;				// 一覧アイテムの間隔（ Y 方向）	




//! 仮想パッドボタン定義

	private class BtnAssign
	{
		/// <summary>
		/// These values are the touch boxes that setupVirtualPad places over the two panels, so
		/// tapping a panel picks that item.
		/// </summary>
		public const int	Return = (int)BtnID.Common_10;
		public const int	Abort = (int)BtnID.Common_11;		
	};







	//!列挙体

	// 処理状態
	public enum State
	{
		Invalid = -1,
	
		/// <summary>
		/// onInit sets this state, so onUpdate and onRender do nothing until open() moves the menu
		/// to Open.
		/// </summary>
		End = 0,			// 表示終了
		Open,				// 表示開始
		Close,				// 表示終了
	
		Wait,				// 待機
	
		Num,
	};
	
	// 処理結果
	public enum Result
	{
		Invalid = -1,
	
		Return = 0,			// 戻る
		Abort,				// ロビーに戻る
		Config,				// 設定変更
	
		Num,
	};

	// 表示物管理ＩＤ
	private enum DispObjID
	{
		Invalid	= -1,
		
		/// <summary>
		/// The render loop draws in index order, so the panels come before their label sprites.
		/// </summary>
		Panel_Return = 0,
		Panel_Abort,
		
		Spr_Return,
		Spr_Abort,
		
  
		Num,
	};


	// カーソルＩＤ
	public enum CursorID
	{
		Invalid = -1,
		
		Return = 0,			// 戻る
		Abort,				// ロビーに戻る
		
		/// <summary>
		/// Num minus one is the upper bound of the cursor range in changeCursor, so a new item
		/// needs a new entry here.
		/// </summary>
		Num,
	};



	//!メンバ変数	

	// 表示物管理
	private DispObject[]			m_DispObj;
	
	// カーソル
	private CursorFrame				m_CursorFrame;
		
	// 処理状態
	private State					m_State	= State.Invalid;
	// 処理結果
	private Result					m_Result = Result.Invalid;
	
	// カーソルＩＤ
	private CursorID				m_CursorID = CursorID.Invalid;





	// 初期化
	public void onInit()
	{
		
		// 初期化
		m_State		= State.End;
		m_Result	= Result.Invalid;
		m_CursorID	= CursorID.Return;
	

		
		
		// 表示物

		m_DispObj = new DispObject[(int)DispObjID.Num];

		for ( int i=0; i<m_DispObj.Length; i++ )
		{
			m_DispObj[i] = new DispObject();
		}
		
		float	panelW = LIST_ITEM_W;
		float	panelH = LIST_ITEM_H ;
	
		// LIST_X and LIST_Y are panel centres. Here px = 480 - 180 = 300 and py = 160 - 60 = 100,
		// and the second panel sits 136 lower at y = 236.
		float	px = LIST_X - panelW*0.5f;
		float	py = LIST_Y - panelH*0.5f;
		
		m_DispObj[(int)DispObjID.Panel_Return].onInit_PanelEx( SpriteListID.System_Interface_Low_1, Panel.Type.CommonPanelB,
															   0.0f, 0.0f,
															   panelW, panelH,
															   32.0f, 32.0f ); // パネル

		m_DispObj[(int)DispObjID.Panel_Abort].onInit_PanelEx( SpriteListID.System_Interface_Low_1, Panel.Type.CommonPanelB,
															   0.0f, 0.0f,
															   panelW, panelH,
															   32.0f, 32.0f ); // パネル

		m_DispObj[(int)DispObjID.Panel_Return].setPos(px, py + (0f) );// 戻る
		m_DispObj[(int)DispObjID.Panel_Abort].setPos(px, py + (LIST_INTERVAL_Y) );// ロビー
	
		
		// 項目テキスト座標
		float	x = LIST_X;
		float	y = LIST_Y;
		
		// 戻る
		m_DispObj[(int)DispObjID.Spr_Return].onInit_Sprite( SpriteListID.System_Interface_Low_2, 728, x, y );
		y += LIST_INTERVAL_Y;				

		// ロビー
		m_DispObj[(int)DispObjID.Spr_Abort].onInit_Sprite( SpriteListID.System_Interface_Low_2, 729, x, y );
		y += LIST_INTERVAL_Y;				
	

		// カーソル
		m_CursorFrame = new CursorFrame();

		m_CursorFrame.onInit( CursorFrame.Type.Common, SpriteListID.System_Interface_Low_3);	
		m_CursorFrame.startChange_Size( LIST_ITEM_W, LIST_ITEM_H, true );
		// m_CursorID is already Return (0), so adding 0 keeps it there. bNow = true places the
		// frame at once without playing a sound.
		changeCursor( (int)CursorID.Return, true );


		// 仮想パッド
		setupVirtualPad();
	}
	
	
	// 終了
	public void onExit()
	{		
		// 表示物
		if ( m_DispObj!=null )
		{
			for ( int i=0; i<m_DispObj.Length; i++ )
			{
				m_DispObj[i].onExit();
				m_DispObj[i] = null;
			}
		
			m_DispObj = null;
		}	
		

		// カーソル
		m_CursorFrame.onExit();
		m_CursorFrame = null;

	}
	
	
	// 更新
	public void onUpdate()
	{	
		// Once the menu has closed, neither the panels nor the cursor advance.
		if ( isEnd() )	return;
		
		
		for ( int i=0; i<m_DispObj.Length; i++ )
		{
			m_DispObj[i].onUpdate();
		}
		
		
		float	alpha = 0.0f;

		// Each label copies its panel's alpha, so the text fades in and out with the panel
		// animation.
		alpha = m_DispObj[(int)DispObjID.Panel_Return].getPanelEx().getObjectAlpha();
		m_DispObj[(int)DispObjID.Spr_Return].setAlpha( alpha );
		
		alpha = m_DispObj[(int)DispObjID.Panel_Abort].getPanelEx().getObjectAlpha();
		m_DispObj[(int)DispObjID.Spr_Abort].setAlpha( alpha );


		m_CursorFrame.onUpdate();	
		

		switch ( m_State )
		{
		
			case State.Open:
				if ( isEndAnim() )	changeState( State.Wait );
				break;


			case State.Close:
				if ( isEndAnim() )	changeState( State.End );
				break;


			case State.Wait:
			
				// Start or Back cancels with the Return result. It is tested first, so it wins
				// over any other input in the same frame.
				if (TelvefenVirtualPad.isTrigger(BtnID.Start) ||  TelvefenVirtualPad.isTrigger(BtnID.Back))	//キャンセル
				{
					TelvefenSoundMan.playSe(SeID.cancel, 1.0f);
					m_Result = Result.Return;
					changeState(State.Close);
				}
				else if (TelvefenVirtualPad.isRelease((BtnID)BtnAssign.Return))
				{
					// A tap picks its item when the finger is lifted, whatever item the cursor is
					// on.
					TelvefenSoundMan.playSe(SeID.decide, 1.0f);
					m_Result = Result.Return;
					changeState(State.Close);
				}
				else if (TelvefenVirtualPad.isRelease((BtnID)BtnAssign.Abort))
				{
					TelvefenSoundMan.playSe(SeID.decide, 1.0f);
					m_Result = Result.Abort;
					changeState(State.Close);
				}

				else if ( TelvefenVirtualPad.isTrigger( BtnID.Enter ) )
				{
					TelvefenSoundMan.playSe( SeID.decide, 1.0f );

					// Enter picks whichever item the cursor is on.
					switch( m_CursorID )
					{
						case CursorID.Return: m_Result = Result.Return;	break;
						case CursorID.Abort: m_Result = Result.Abort;		break;
					}

					changeState( State.Close );
				}
				else if ( TelvefenVirtualPad.isOnRepeat( BtnID.Up ) )
				{
					// The new index is passed to LIMIT_I with the range 0 to Num-1. bNow = false
					// plays the cursor sound and lets the frame move rather than jump.
					changeCursor( -1, false );
				}
				else if ( TelvefenVirtualPad.isOnRepeat( BtnID.Down ) )
				{
					changeCursor( 1, false );
				}
				
				break;
		}
	}
	
	
	// 描画
	public void onRender()
	{	
		if ( isEnd() )	return;
			
		for ( int i=0; i<m_DispObj.Length; i++ )
		{
			m_DispObj[i].onRender();
		}
		
		m_CursorFrame.onRender();
	}


	//! 仮想パッド設定
	private void setupVirtualPad()
	{
		float	x = LIST_X - LIST_ITEM_W*0.5f;
		float	y = LIST_Y - LIST_ITEM_H*0.5f;

		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_10, x, y, LIST_ITEM_W, LIST_ITEM_H ); // 戻る
		y += LIST_INTERVAL_Y;		

		TelvefenVirtualPad.setButtonData_Box( BtnID.Common_11, x, y, LIST_ITEM_W, LIST_ITEM_H ); // ロビー
		y += LIST_INTERVAL_Y;		
	

		bool	debugDraw = false;
		
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_10, debugDraw );
		TelvefenVirtualPad.setDebugDrawFlag( BtnID.Common_11, debugDraw );
		

		// The touch boxes start disabled, and changeState turns them on only when entering Wait.
		setValidVirtualPad( false );
	}
	
	// 仮想パッド設定（ 有効性 ）
	private void setValidVirtualPad( bool bFlag )
	{
		TelvefenVirtualPad.setValidFlag( BtnID.Common_10, bFlag );
		TelvefenVirtualPad.setValidFlag( BtnID.Common_11, bFlag );
	}

	
	// 状態変更
	private void changeState( State state )
	{	
		State	oldState = m_State;

		
		// Leaving Wait turns the touch boxes off, so taps made while the menu closes are ignored.
		if ( oldState==State.Wait )
		{
			setValidVirtualPad( false );
		}
		

		switch ( state )
		{
		
			case State.Open:
				// Each opening starts on the first item and snaps the frame there. The cursor
				// therefore does not keep its position between openings.
				m_CursorID = CursorID.Return;
				
				changeCursor( 0, true );

				m_DispObj[(int)DispObjID.Panel_Return].getPanelEx().open();
				m_DispObj[(int)DispObjID.Panel_Abort].getPanelEx().open();
				
				break;


			case State.Close:
				m_DispObj[(int)DispObjID.Panel_Return].getPanelEx().close();
				m_DispObj[(int)DispObjID.Panel_Abort].getPanelEx().close();
				m_CursorFrame.close( 0.1f );
				break;
				
				
			case State.Wait:
			
				// The cursor frame appears only in Wait, which begins after the panels have
				// finished opening.
				m_CursorFrame.open( 0.25f );
				 
				setValidVirtualPad( true );
				break;
				
		}

		m_State = state;
	}
	
	
	// カーソル変更
	private void changeCursor( int val, bool bNow )
	{
		m_CursorID = (CursorID)TelvefenUtility.LIMIT_I( ( (int)m_CursorID + val ), 0, (int)CursorID.Num-1 );


		if ( !bNow )
		{
			TelvefenSoundMan.playSe( SeID.cursor_1, 1.0f );
		}
			// Frame top-left y = LIST_Y - 60 + 136 × index. For Abort (1) that is 100 + 136 = 236,
			// the same as the second panel.
			m_CursorFrame.startChange_Pos( LIST_X - LIST_ITEM_W*0.5f, LIST_Y - LIST_ITEM_H*0.5f + ( LIST_INTERVAL_Y * (int)m_CursorID ), bNow );

	}



	//!動作
		
	// 表示開始
	public void open()
	{
		// This needs onInit to have run first, because changeState uses m_DispObj and
		// m_CursorFrame.
		TelvefenSoundMan.playSe( SeID.pause_menu, 1.0f );
		
		changeState( State.Open );
	}




	//!状態



	// 表示終了状態
	public bool isEnd()
	{
		return ( m_State==State.End );
	}			




	//!アニメーション再生中状態

	private bool isEndAnim()
	{
		// Only the two panels are checked, so Close can reach End while the cursor frame is still
		// closing.
		if ( m_DispObj[(int)DispObjID.Panel_Return].getPanelEx().isBusy() )	return false;
		if ( m_DispObj[(int)DispObjID.Panel_Abort].getPanelEx().isBusy() )	return false;

		return true;
	}





	//!取得

	// 処理結果の取得
	public Result getResult()
	{
		// This stays Invalid until an item is chosen in Wait, so read it once isEnd() is true.
		return m_Result;
	}		
}
