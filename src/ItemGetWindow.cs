/*
 * Shows one timed notice: a panel sized to a text string that fades in, stays, fades out and then
 * reports itself ended. open sets the text and enters Open. onUpdate advances two interpolators,
 * one for alpha and one for vertical offset, and moves through Open, Wait, Close and End as the
 * alpha fades finish or the wait timer runs out. move pushes a showing notice one more step down,
 * and abort ends it at once without a fade. Nothing is updated or drawn once the state is End.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;

public class ItemGetWindow
{
	public enum State
	{
		Invalid = -1,

		End,
		Open,
		Close,
		Wait,

		Num,
	}

	
	/// <summary>
	/// Length of each fade and of each downward move, in the same time units as the frame time
	/// added up during Wait.
	/// </summary>
	public const float		FADE_TIME		= 0.25f;
	public const float		WAIT_TIME		= 3.00f;
	public const float		PANEL_H			= 32.0f;
	public const float		BASE_POS_X		= 24.0f;
	public const float		BASE_POS_Y		= 108.0f;
	public const float		POS_INTERVAL_Y	= 34.0f;

	private State			m_State  = State.Invalid;
	private Vector2			m_Pos	 = new Vector2();

	private Panel			m_Panel	 = new Panel();
	private TelvefenFontObject	m_Font	 = new TelvefenFontObject();

	private TelvefenInterpolate	m_Itpl_Move	 = new TelvefenInterpolate();
	private TelvefenInterpolate	m_Itpl_Alpha = new TelvefenInterpolate();

	private float			m_Timer;
	private int				m_Index;



	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ItemGetWindow()
	{
	}



	/// <summary>
	/// 初期化処理
	/// </summary>
	public void		onInit					()
	{
		// Starts in End, so a fresh window counts as free for reuse until open is called.
		m_State					= State.End;
		m_Timer					= 0.0f;
		m_Pos.X					= 0.0f;
		m_Pos.Y					= 0.0f;
		m_Index					= 0;
		m_Panel.onInit( Panel.Type.ItemGetWindow, SpriteListID.System_Interface_Low_1 );
		m_Font	.onInit( FontType.S22 );

		m_Itpl_Move	.setValue( 0.0f );
		m_Itpl_Alpha.setValue( 0.0f );
	}
	/// <summary>
	/// 解放処理
	/// </summary>
	public void		onExit					()
	{
		m_Panel.onExit();
		m_Font .onExit();
	}
	/// <summary>
	/// 更新処理
	/// </summary>
	public void		onUpdate				()
	{
		// An ended window neither updates nor draws, so leftover interpolator values are ignored
		// until open resets them.
		if( isEnd() ) return;

		m_Itpl_Move .onUpdate();
		m_Itpl_Alpha.onUpdate();

		switch( m_State )
		{
			// Each fade state lasts until its alpha interpolation finishes; Wait then adds up
			// frame time until it reaches WAIT_TIME.
			case State.Open:	if( m_Itpl_Alpha.isEnd() ){ changeState( State.Wait ); }	break;
			case State.Close:	if( m_Itpl_Alpha.isEnd() ){ changeState( State.End	); }	break;
			case State.Wait:
				m_Timer += TelvefenSystem.getFrameTimeF();
				if( m_Timer >= WAIT_TIME ){ changeState( State.Close ); }
				break;
		}
	}
	/// <summary>
	/// 描画処理
	/// </summary>
	public void		onRender				()
	{
		if( isEnd() ) return;

		if( m_Itpl_Alpha.getValue() < 0.0f ){ return; }

		// Pushes older notices down.
		float offset_y = m_Itpl_Move.getValue();
		float alpha = m_Itpl_Alpha.getValue();

		m_Panel.setPos	 ( m_Pos.X, m_Pos.Y + offset_y );
		m_Panel.setAlpha ( alpha );
		m_Panel.onRender();

		m_Font.setPos	( m_Pos.X + 6.0f, m_Pos.Y + offset_y + 5.0f );
		m_Font.setAlpha	( alpha );
		m_Font.onRender	( -1 );
	}


	/// <summary>
	/// 開く
	/// </summary>
	public void		open	( string str )
	{
		m_Index		= 0;
		m_Pos.X		= BASE_POS_X;
		m_Pos.Y		= BASE_POS_Y;
		float xsize = m_Font.getStringSizeW( 1.0f, str );
		// Adds 12 to the text width, matching the 6-unit text inset used in onRender, so the text
		// has 6 units of margin on each side.
		m_Panel.setSize( xsize + 12.0f, PANEL_H );
		m_Font	.setInfo( SpriteListID.System_Font24_Low, 0.0f, 0.0f, 1.0f, str );

		// The window is reused after it ends, so both interpolators are stopped and zeroed to drop
		// any offset or alpha left from the last use.
		m_Itpl_Move .end();	m_Itpl_Move .setValue( 0.0f );
		m_Itpl_Alpha.end();	m_Itpl_Alpha.setValue( 0.0f );

		changeState( State.Open );
	}
	/// <summary>
	/// 表示位置変更
	/// </summary>
	public void		move	()
	{
		m_Index++;
		// The target offset grows with each call: after two moves it animates to 2 × 34 = 68 below
		// the base position.
		m_Itpl_Move.start( TelvefenInterpolate.Type.Normal, 0.0f, FADE_TIME, m_Index * POS_INTERVAL_Y );
	}
	/// <summary>
	/// 中断
	/// </summary>
	public void		abort	()
	{
		changeState( State.End );
	}
	/// <summary>
	/// 終了したか
	/// </summary>
	public bool		isEnd	()	{ return ( m_State == State.End ); }


	/// <summary>
	/// ステートを変更する
	/// </summary>
	private void		changeState		( State state )
	{
		switch( state )
		{
			case State.Open:	m_Itpl_Alpha.start( TelvefenInterpolate.Type.Normal, 0.0f, FADE_TIME, 1.0f );	break;
			case State.Close:	m_Itpl_Alpha.start( TelvefenInterpolate.Type.Normal, 0.0f, FADE_TIME, 0.0f );	break;
			case State.Wait:	break;
		}

		// Resetting the timer here makes Wait count its full WAIT_TIME from the moment it is
		// entered.
		m_State		= state;
		m_Timer		= 0.0f;
	}
}
