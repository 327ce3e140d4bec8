/*
 * Animates a Panel open and closed. Opening widens it from zero to full width, grows its height
 * from a minimum to full, then fades an object alpha in; closing runs the same steps backwards.
 * open() and close() set the starting fade values through changeState. onUpdate must be called
 * each frame to advance the fades and phases, and onRender draws the panel centred inside the
 * rectangle from setPos and setSize. open() leads through Open to Wait and close() through Close
 * to End, which callers poll with isWait and isEnd.
 */
using Sce.PlayStation.Core;


public class PanelEx
{
	////////////////////////////////////////////////////////////
	// enum
	////////////////////////////////////////////////////////////
	public enum State
	{
	    Invalid	= -1,
		End		= 0,
		Open,
		Close,
		Wait,
	    Num,
	}


	////////////////////////////////////////////////////////////
	// variable
	////////////////////////////////////////////////////////////
	private PanelEx.State		m_State = State.Invalid;

	
	/// <summary>
	/// Step inside the current Open or Close sequence, 0 to 3; changeState resets it to 0.
	/// </summary>
	private int					m_Phase;

	
	private Panel				m_Panel;
	
	
	private Vector3				m_Pos	= new Vector3();
	private Vector2				m_Size	= new Vector2();
	
	/// <summary>
	/// Only Y is read. It is the height the panel starts from when opening and shrinks back to when
	/// closing.
	/// </summary>
	private Vector2				m_SizeMin	= new Vector2();


	private TelvefenFade				m_FadeSizeW = new TelvefenFade();
	private TelvefenFade				m_FadeSizeH = new TelvefenFade();
	/// <summary>
	/// Never applied to m_Panel here; callers read it through getObjectAlpha.
	/// </summary>
	private TelvefenFade				m_FadeObjAlpha = new TelvefenFade();

	/// <summary>
	/// setSize sets both to 0.05, so call setSize before open(); otherwise they keep their default
	/// of 0.
	/// </summary>
	private float				m_FadeTimeW;
	private float				m_FadeTimeH;

	
	////////////////////////////////////////////////////////////
	// method
	////////////////////////////////////////////////////////////
	public PanelEx()
	{
		
	}

	/// <summary>
	/// Starts in End, so onUpdate and onRender do nothing until open() is called.
	/// </summary>
	public void		onInit( Panel.Type type, SpriteListID sl_id )
	{
	    m_State				= State.End;
	
	    m_Panel				= new Panel();
	    m_Panel.onInit( type, sl_id );
	    
	    m_FadeSizeW.setValue1( 0.0f );
	    m_FadeSizeH.setValue1( 0.0f );
	    m_FadeObjAlpha.setValue1( 0.0f );
	}
	
	public void		onExit()
	{
	    if( m_Panel != null )
	    {
	        m_Panel.onExit();
	        m_Panel = null;
	    }
	}
	
	/// <summary>
	/// Fades are advanced before the phase switch, so a fade started in one call is first checked
	/// for its end on a later call. Each call moves at most one phase, so a full open or close
	/// takes at least four calls.
	/// </summary>
	public void		onUpdate()
	{
	    if( isEnd() )
		{
	        return;
	    }
	    
	    m_FadeSizeW.onUpdate();
	    m_FadeSizeH.onUpdate();
	    m_FadeObjAlpha.onUpdate();
	
	    switch( m_State )
	    {
	        case State.Open:
	            // Open: width 0 to m_Size.X, then height m_SizeMin.Y to m_Size.Y, then object
	            // alpha 0 to 1 over 0.05, then Wait.
	            switch( m_Phase )	
	            {
	                case 0:
	                    m_FadeSizeW.startFade_Time1( m_FadeTimeW,
	                                                 m_Size.X );
	                    m_Phase++;
	                    break;
	                    
	                case 1:
	                    if( m_FadeSizeW.isEnd() ) {
	                        m_FadeSizeH.startFade_Time1( m_FadeTimeH,
	                                                     m_Size.Y );
	                        m_Phase++;
	                    }
	                    break;
	                                     
	                case 2:
	                    if( m_FadeSizeH.isEnd() ) {
	                        m_FadeObjAlpha.startFade_Time1( 0.05f,
	                                                        1.0f );
	                        m_Phase++;
	                    }
	                    break;
	                    
	                case 3:
	                    if( m_FadeObjAlpha.isEnd() ) {
	                        changeState( State.Wait );
	                    }
	                    break;
	            }
	            break;
	
	        case State.Close:
	            // Close mirrors it: alpha to 0, height to m_SizeMin.Y, width to 0, then End.
	            switch( m_Phase )
	            {
	                case 0:
	                    m_FadeObjAlpha.startFade_Time1( 0.05f, 0.0f );
	                    m_Phase++;
	                    break;
	                    
	                case 1:
	                    if( m_FadeObjAlpha.isEnd() ) {
	                        m_FadeSizeH.startFade_Time1( m_FadeTimeH,
	                                                     m_SizeMin.Y );
	                        m_Phase++;
	                    }
	                    break;
	                    
	                case 2:
	                    if( m_FadeSizeH.isEnd() ) {
	                        m_FadeSizeW.startFade_Time1( m_FadeTimeW,
	                                                     0.0f );
	                        m_Phase++;
	                    }
	                    break;
	                    
	                case 3:
	                    if( m_FadeSizeW.isEnd() ) {
	                        changeState( State.End );
	                    }
	                    break;
	            }
	            break;
	    }
	}
	
	public void		onRender()
	{
	    if( isEnd() )
		{
	        return;
	    }
	    
	    // Nothing is drawn while either size is 0, such as at the start of opening.
	    if( m_FadeSizeW.getValue(0) > 0 && m_FadeSizeH.getValue( 0 ) > 0 )
		{
			float		w;
			float		h;
			float		x;
			float		y;
			
			w	= m_FadeSizeW.getValue( 0 );
			h	= m_FadeSizeH.getValue( 0 );
			
			// Keeps the panel centred in the full rectangle. With m_Pos.X 100, m_Size.X 200 and a
			// current width of 50, x = 100 + (200 - 50) * 0.5 = 175.
			x	= m_Pos.X + ( m_Size.X - w) * 0.5f;
			y	= m_Pos.Y + ( m_Size.Y - h) * 0.5f;
			
	        m_Panel.setPos( x, y );
	        m_Panel.setSize( w,	h );
	        m_Panel.onRender();
	    }
	}

	public void		open()
	{
		changeState( State.Open );
	}
	
	public void		close()
	{
		changeState( State.Close );
	}
	
	public void		setPos( float x, float y )
	{
		m_Pos.X	= x;
		m_Pos.Y	= y;
		m_Pos.Z	= 0.0f;
	}
	
	public Vector3	getPos()
	{
		return m_Pos;
	}
	
	public void		setSize( float w, float h )
	{
		m_Size.X		= w;
		m_Size.Y		= h;
		
		m_FadeTimeW		= 0.05f;
		m_FadeTimeH		= 0.05f;
	}
	
	public void 	setMinSize( float w, float h )
	{
		m_SizeMin.X		= w;
		m_SizeMin.Y		= h;
	}
	
	public void		setAlpha( float a )
	{
	    m_Panel.setAlpha( a );
	}
	
	public void		setColor( Vector4 color )
	{
	    m_Panel.setColor( color );
	}
	
	public void		setVisible( bool bVisible )
	{
	    m_Panel.setVisible( bVisible );
	}
	
	public bool		isVisible()
	{
	    return m_Panel.isVisible();
	}


	public bool		isWait()
	{
	    return m_State == State.Wait;
	}
	
	public bool		isEnd()
	{
	    return m_State == State.End;
	}

	public bool		isBusy()
	{
		// True in Open and Close, and also in Invalid before onInit.
		return( m_State != State.Wait )&&( m_State != State.End );
	}
	
	public float	getObjectAlpha()
	{
		return m_FadeObjAlpha.getValue( 0 );
	}


	/// <summary>
	/// Open and Close reset the fade start values so a sequence begins from a known size even if
	/// the previous one was cut short. Wait and End keep the current values, and m_Phase is reset
	/// for every state.
	/// </summary>
	private void	changeState( State state )
	{
	    switch( state )
	    {
	        case State.Open:
	            m_FadeSizeW.setValue1( 0 );
	            m_FadeSizeH.setValue1( m_SizeMin.Y );
	            m_FadeObjAlpha.setValue1( 0 );
	            break;
	            
	        case State.Close:
	            m_FadeSizeW.setValue1( m_Size.X );
	            m_FadeSizeH.setValue1( m_Size.Y );
	            m_FadeObjAlpha.setValue1( 1.0f );
	            break;

	        case State.Wait:
	            break;
	    }
	    
	    m_State		= state;
	    m_Phase		= 0;
	}
}
