/*
 * Holds one piece of text with its position, offset, scale, colour, alpha, centring and
 * visibility, and draws it with a font from the TelvefenFontMan singleton. onInit looks the font
 * up by FontType, so the manager must exist and the font must have been added first. onRender
 * needs setText and a sprite list before it draws anything. Size queries forward to the same font
 * with this object's proportional flag.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;


public class TelvefenFontObject {
    ////////////////////////////////////////////////////////////
    // variable
    ////////////////////////////////////////////////////////////
    private SpriteListID	m_SprListID = SpriteListID.Invalid;

    private Vector2			m_Pos = new Vector2();
    private Vector2			m_PosOffset = new Vector2();
    private Vector2			m_Scale = new Vector2();
    private Vector4			m_Color = new Vector4();
    private float			m_Alpha = 1;
    
	private string		m_Str;
    private char[]		m_Text;
    private bool		m_bCenteringW;
	private bool		m_bProportional;

    private TelvefenFont		m_Font;
    private bool		m_bInit;
	
  	private bool		m_bVisible = true;


    ////////////////////////////////////////////////////////////
    // method
    ////////////////////////////////////////////////////////////
    public void		onInit( FontType font_type ) {
        // The int value must match the font_type given to TelvefenFontMan.addFont; with no match
        // m_Font is null.
        m_Font		= TelvefenFontMan.getInstance().getFont( (int)font_type );

        clear();

        m_bInit		= true;
    }

    public void		onExit() {
        if( !m_bInit ) {
            return;
        }

        m_Font		= null;

        clear();
        
        m_bInit		= false;
    }
	
    /// <summary>
    /// Returns without drawing when the object is not initialised, hidden, transparent through
    /// m_Color.A or m_Alpha, has no text, or has no sprite list. chr_num goes to addDrawText, where
    /// the default -1 draws the whole text.
    /// </summary>
    public void		onRender( int chr_num = -1 ) {
        if( !m_bInit ) {
            return;
        }
        if( !m_bVisible ) {
            return;
        }
        if( m_Color.A == 0.0f ) {
            return;
        }
        if( m_Alpha == 0.0f ) {
            return;
        }

        if( m_Text == null ) {
            return;
        }
        if( m_SprListID == SpriteListID.Invalid ) {
            return;
        }

        m_Font.addDrawText( m_SprListID, 
                                     m_Pos.X + m_PosOffset.X, m_Pos.Y + m_PosOffset.Y, 
                                     m_Scale.X, m_Scale.Y, 
                                     m_Color.R, m_Color.G, m_Color.B, m_Color.A,
                                     m_Alpha,
                                     m_Text,
                                     m_bCenteringW,
                                     chr_num,
                                     m_bProportional );
    }
	
    /// <summary>
    /// Resets text, sprite list, position, offset, scale to 1, colour channels to 255, alpha to 1,
    /// centring and visibility. m_bProportional and m_Font are left as they are.
    /// </summary>
    public void 	clear() {
        m_SprListID		= SpriteListID.Invalid;
        
        m_Str			= null;
        m_Text			= null;
        
        m_Pos.X			= 0.0f;
        m_Pos.Y			= 0.0f;

        m_PosOffset.X	= 0.0f;
        m_PosOffset.Y	= 0.0f;

        m_Scale.X		= 1.0f;
        m_Scale.Y		= 1.0f;

        m_Color.R		= 255.0f;
        m_Color.G		= 255.0f;
        m_Color.B		= 255.0f;
        m_Color.A		= 255.0f;

        m_Alpha			= 1.0f;

        m_bCenteringW	= false;
		
		m_bVisible		= true;
    }

    /// <summary>
    /// Because clear runs first, scale, colour, offset and centring return to defaults, so set them
    /// after this call.
    /// </summary>
    public void		setInfo( SpriteListID sl_id, float x, float y, float alpha, string str ) {
        clear();

        setSpriteListID( sl_id );
        setPos( x, y );
        setAlpha( alpha );
        setText( str );
    }

    public void		setSpriteListID( SpriteListID sl_id ) {
        m_SprListID		= sl_id;
    }

    /// <summary>
    /// The char array is cached for onRender, and m_Str is kept for getText and the size helpers. A
    /// null str throws.
    /// </summary>
    public void		setText( string str ) {
        m_Str	= str;
        m_Text	= str.ToCharArray();
    }

    public void		setPos( float x, float y ) {
        m_Pos.X	= x;
        m_Pos.Y	= y;
    }

    public void		setPosOffset( float x, float y ) {
        m_PosOffset.X	= x;
        m_PosOffset.Y	= y;
    }

    public void		setScale( float scale ) {
        m_Scale.X	= scale;
        m_Scale.Y	= scale;
    }
    public void		setScale( float scale_x, float scale_y ) {
        m_Scale.X	= scale_x;
        m_Scale.Y	= scale_y;
    }

    public void		setColor( Vector4 color ) {
        m_Color.R	= color.R;
        m_Color.G	= color.G;
        m_Color.B	= color.B;
        m_Color.A	= color.A;
    }

    public void		setAlpha( float alpha ) {
        m_Alpha		= alpha;
    }
    
    public void		setCenteringW( bool bCentering ) {
        m_bCenteringW	= bCentering;
    }

    public void		setProportionalFlag( bool bProportional ) {
        m_bProportional	= bProportional;
    }

    public void    	setVisible( bool bVisible ) {
        m_bVisible		= bVisible;
    }



    public TelvefenFont    getFont() {
        return m_Font;
    }

	public string	getText() {
		return m_Str;
	}
	
    public char[]	getTextArray() {
        return m_Text;
    }

    public Vector2 getPos() {
        return m_Pos;
    }

    public Vector2 getPosOffset() {
        return m_PosOffset;
    }
	
    public bool isVisible() {
        return m_bVisible;
    }

    public float	getHeight() {
        return m_Font.getHeight();
    }

    public void    getStringSize( ref Vector2 size, float scale, string str ) {
        m_Font.getStringSize( ref size, scale, scale, str, m_bProportional );
    }
    
    public float    getStringSizeW( float scale, string str ) {
        return m_Font.getStringSizeW( scale, str, m_bProportional );
    }

    /// <summary>
    /// Measures the stored text, so setText must have been called.
    /// </summary>
    public float    getStringSizeW( float scale ) {
        return getStringSizeW( scale, m_Str );
    }
    
    public float    getStringSizeH( float scale, string str ) {
        return m_Font.getStringSizeH( scale, str );
    }

    public float    getStringSizeH( float scale ) {
        return getStringSizeH( scale, m_Str );
    }	
}
