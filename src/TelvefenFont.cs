/*
 * Lays out, draws and measures text glyph by glyph from a table of TelvefenFontData. Each
 * character code is sorted into a glyph to draw, a space, a line break or a wait mark. Drawing
 * takes one sprite per glyph from the TelvefenFontMan singleton, so that manager must exist first.
 * onInit caches the space and fallback glyphs that give the monospaced widths and line height.
 * Every draw and measure call sets the monospaced flag from its own bProportional argument, so
 * getTexW and getDispW follow the mode of the call in progress.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

public class TelvefenFont {
    ////////////////////////////////////////////////////////////
    // enum
    ////////////////////////////////////////////////////////////
    public enum FontDataType {
        Invalid = -1,
        Set = 0,
        Space,
        NewLine,
        Wait,
        Num,
    }


    ////////////////////////////////////////////////////////////
    // variable
    ////////////////////////////////////////////////////////////
    private int m_FontType = -1;
    private TelvefenFontData[] m_FontDataArray;
    private TelvefenFontData m_FontDataSpaceHan;
    private TelvefenFontData m_FontDataSpaceZen;
    private TelvefenFontData m_FontDataDummy;
    private float m_IntervalY;
    private bool m_bInit;

    private float m_MonospacedWidthHan;
    private float m_MonospacedWidthZen;

    /// <summary>
    /// When set, '$' also counts as a line break; TelvefenFontMan.addFont sets it.
    /// </summary>
    private bool m_bSpNewLineCode;
    private bool m_bMonospaced;

    /// <summary>
    /// Static scratch vector shared by all fonts for getStringSizeW(scale, str) and getStringSizeH;
    /// each call overwrites it.
    /// </summary>
    private static Vector2 s_Work_Size = new Vector2();


    public class CharaData
	{
        public TelvefenSpriteChildSimple m_Spr;
		public uint m_Code;
    }


    ////////////////////////////////////////////////////////////
    // method
    ////////////////////////////////////////////////////////////
    public const uint CODE_SPACE_HAN = 32;
    public const uint CODE_SPACE_ZEN = 12288;
    public const uint CODE_NEW_LINE = 10;
    public const uint CODE_WAIT = 10;
    public const uint CODE_DUMMY = 42;

    public const uint CODE_MONEY_G = 0xFF04;


    public void    onInit( int font_type, TelvefenFontData[] font_data_array ) {
        m_FontType = font_type;
        m_FontDataArray	= font_data_array;

        m_FontDataSpaceHan = getFontData( CODE_SPACE_HAN );
        m_FontDataSpaceZen = getFontData( CODE_SPACE_ZEN );
        m_FontDataDummy = getFontData( CODE_DUMMY );

        // Monospaced widths come from the CODE_SPACE_ZEN glyph: its display height is the full
        // advance and half of it the half advance. Without that glyph both stay 0.
        if( m_FontDataSpaceZen != null ) {
            m_MonospacedWidthHan = m_FontDataSpaceZen.m_DispH * 0.5f;
            m_MonospacedWidthZen = m_FontDataSpaceZen.m_DispH;
        }

        // Line spacing is the CODE_DUMMY glyph's height, or 0 if the table lacks it; setIntervalY
        // can override it.
        m_IntervalY = (m_FontDataDummy == null)? 0f: m_FontDataDummy.m_DispH;

        m_bInit = true;
    }

    public void    onExit() {
        if( m_bInit == false ) {
            return;
        }

        m_FontType = -1;

        m_bInit = false;
    }

    /// <summary>
    /// Converts the string to a char array and draws it with the array overload.
    /// </summary>
    public void    addDrawText( SpriteListID sl_id, float x, float y, float scale_x, float scale_y
                              , float r, float g, float b, float a, float alpha
                              , string str, bool bCenteringW, int chr_num, bool bProportional ) {
        if( m_bInit == false ) {
            return;
        }

        char[]	str_buf;
        str_buf	= str.ToCharArray();

        addDrawText( sl_id, x, y, scale_x, scale_y, 255, 255, 255, 255, alpha, str_buf, bCenteringW, chr_num, bProportional );
    }

    /// <summary>
    /// Walks buf once with a pen at x, y. chr_num limits output: glyphs, spaces and wait marks
    /// count one each, line breaks count nothing, and -1 means no limit. For example, with chr_num
    /// 3, "AB^C" counts A, B and ^ and stops, so only A and B are drawn.
    /// </summary>
    public void    addDrawText( SpriteListID sl_id, float x, float y, float scale_x, float scale_y
                              , float r, float g, float b, float a, float alpha
                              , char[] buf, bool bCenteringW, int chr_num, bool bProportional ) {
        if( m_bInit == false ) {
            return;
        }

        int             idx;
        int             len;
        int	            now_chr_num;
        int             line_num;

        uint            code;
        bool            bNewStart;
        float           ofs_x;

        TelvefenFontMan      font_man;
        TelvefenFontData     font_data;

        FontDataType    type;
        TelvefenSpriteChildSimple            spr;

        float           base_x;

        
        base_x	= x;
        
        setMonospacedFlag( !bProportional );

        idx				= 0;
        len             = buf.Length;
        
        now_chr_num		= 0;
        line_num        = 0;
        bNewStart   	= true;
        ofs_x			= 0.0f;
        
        font_man		= TelvefenFontMan.getInstance();
        while( idx < len ) {
            // At each line start the line's width is measured and x shifted left by half, so the
            // given x is the centre of every line.
            if( bCenteringW ) {
                if( bNewStart ) {
                    float		size_w;
                    size_w	= getStringSizeW( scale_x, buf, line_num, bProportional );
                    ofs_x	= -size_w * 0.5f;
                    bNewStart	= false;
                }
            }

            code	= buf[idx];
            idx++;
            
            type	= getFontData( out font_data, code );
            // Only Set codes get a sprite, and unknown codes draw the CODE_DUMMY glyph. If the
            // pool has no free sprite, the rest of the text is dropped.
            if( type == FontDataType.Set ) {
                spr	= font_man.getUsableSprite();
                if( spr == null ) {
                    break;
                }
                
                // The glyph's X offset stays in x, so it also shifts every later character on the
                // line.
                if( bProportional ) {
                    x	+= font_data.m_OffsetX * scale_x;
                }

                spr.onStart();
                spr.setSpriteList( sl_id );
                spr.setPos( x + ofs_x, y );
                if( bProportional ) {
                    spr.setSize( font_data.m_DispW * scale_x, font_data.m_DispH * scale_y );
                    spr.setTexCoord( font_data.m_TexU, font_data.m_TexV, font_data.m_TexW, font_data.m_TexH );
                } else {
                    float		tex_w;
                    tex_w	= getTexW( font_data );
                    spr.setSize( tex_w * scale_x, font_data.m_DispH * scale_y );
                    spr.setTexCoord( font_data.m_TexU - font_data.m_OffsetU, font_data.m_TexV, tex_w, font_data.m_TexH );
                }
                spr.setColor( r, g, b, a );
                spr.setAlpha( alpha );
                spr.onRender();
            }
            
            // Returns x to the starting x (before any centring offset), moves y down by the scaled
            // interval, and triggers measuring of the next line.
            if( type == FontDataType.NewLine ) {
                x	= base_x;
                y	+= m_IntervalY * scale_y;
                
                line_num++;
                bNewStart	= true;
            } else if( type == FontDataType.Wait ) {
                now_chr_num++;
            } else {
                x		+= getDispW( font_data ) * scale_x;
                now_chr_num++;
            }

            if( chr_num != -1 ) {
                if( now_chr_num >= chr_num ) {
                    break;
                }
            }
        }
    }

    public void    getStringSize( ref Vector2 size, float scale_x, float scale_y, string str, bool bProportional ) {
        char[]		str_buf;
        str_buf		= str.ToCharArray();

        getStringSize( ref size, scale_x, scale_y, str_buf, bProportional );
    }

    /// <summary>
    /// Returns the widest line's width and the total height. Height starts at the CODE_DUMMY
    /// glyph's height and grows by the scaled interval per line break. For example, in monospaced
    /// mode at scale 1 with a full-width space 24 high, "ab\nc" is 24 wide (12 per character) and
    /// the dummy height plus one interval tall.
    /// </summary>
    public void    getStringSize( ref Vector2 size, float scale_x, float scale_y, char[] buf, bool bProportional ) {
        int             idx;
        int             len;

        uint            code;
        float           x;
        float           y;
        FontDataType    type;

        TelvefenFontData     font_data;


        idx		        = 0;
        len             = buf.Length;
        
        x				= 0.0f;
        y				= m_FontDataDummy.m_DispH;

        font_data       = null;
        setMonospacedFlag( !bProportional );


        size.X	= x;
        size.Y	= y;

        while( idx < len ) {
            code	= buf[idx];
            idx++;
            
            type	= getFontData( out font_data, code );

            if( type == TelvefenFont.FontDataType.NewLine ) {
                x				= 0.0f;
                y				+= m_IntervalY * scale_y;

                size.Y			= FMath.Max( y, size.Y );

            } else if( type == TelvefenFont.FontDataType.Wait ) {
                continue;

            } else {
                if( bProportional ) {
                    x		+= font_data.m_OffsetX * scale_x;
                }
                
                x		+= getDispW( font_data ) * scale_x;
                
                size.X	= FMath.Max( x, size.X );
            }
        }
    }

    /// <summary>
    /// Measures only line number line (0-based), with the same advances and offsets as addDrawText,
    /// stopping at the break that ends it. A line past the last one gives 0.
    /// </summary>
    public float    getStringSizeW( float scale_x, char[] buf, int line, bool bProportional ) {
        int             idx;
        int             len;

        int             line_work;
        uint            code;
        float           x;
        FontDataType    type;

        TelvefenFontData     font_data;


        idx		        = 0;
        len             = buf.Length;
        line_work       = 0;
        
        x				= 0.0f;

        font_data       = null;
        setMonospacedFlag( !bProportional );


        while( idx < len ) {
            code	= buf[idx];
            idx++;
                    
            type	= getFontData( out font_data, code );

            if( type == TelvefenFont.FontDataType.NewLine ) {
                if( line == line_work ) {
                    break;
                } else {
                    line_work++;
                }

            } else if( type == TelvefenFont.FontDataType.Wait ) {
                continue;

            } else if( line == line_work ) {
                if( bProportional ) {
                    x	+= font_data.m_OffsetX * scale_x;
                }

                x	+= getDispW( font_data ) * scale_x;
            }
        }

        return x;
    }

    public float    getHeight() {
        return m_FontDataDummy.m_DispH;
    }

	/// <summary>
	/// getStringSizeH passes false for bProportional; the height depends only on line breaks.
	/// </summary>
	public float    getStringSizeW( float scale, string str, bool bProportional ) {
        getStringSize( ref s_Work_Size, scale, scale, str, bProportional );
        return s_Work_Size.X;
    }

    public float    getStringSizeH( float scale, string str ) {
        getStringSize( ref s_Work_Size, scale, scale, str, false );
        return s_Work_Size.Y;
    }

    /// <summary>
    /// Counts every character except line breaks, the same counting addDrawText uses, so passing
    /// the result as chr_num draws the whole string.
    /// </summary>
    public int      getCharaNum( string str ) {
        int             num;
        char[]		    str_buf;

        int             idx;
        int             len;
        uint            code;
        FontDataType    type;

        TelvefenFontData     font_data;


        num		        = 0;
        str_buf			= str.ToCharArray();

		idx				= 0;
        len             = str_buf.Length;

		font_data       = null;
        while( idx < len ) {
            code	= str_buf[idx];
            idx++;
            
            type	= getFontData( out font_data, code );
            
            if( type != TelvefenFont.FontDataType.NewLine ) {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// An index outside the string throws IndexOutOfRangeException.
    /// </summary>
    public FontDataType    getFontDataTypeFromIndex( string str, int idx ) {
        char[]		    str_buf;
        uint            code;

        str_buf			= str.ToCharArray();
        code            = str_buf[idx];

        return getFontDataTypeFromCode( code );
    }
    
    /// <summary>
    /// Same classification as the private getFontData(out, code), without looking up glyph data.
    /// </summary>
    public FontDataType    getFontDataTypeFromCode( uint code ) {
        FontDataType	ret;

        ret	= FontDataType.Invalid;

        if( code == CODE_SPACE_HAN ||
            code == 0x007C ) {	// '|'
            ret	= FontDataType.Space;
        } else if( code == CODE_SPACE_ZEN ) {
            ret	= FontDataType.Space;
        } else if( code == CODE_NEW_LINE ) {
            ret	= FontDataType.NewLine;
        } else if( m_bSpNewLineCode && (code == 0x0024) ) {	// '$'
            ret	= FontDataType.NewLine;
        } else if( code == 0x005E ) {	// '^'
            ret	= FontDataType.Wait;
        } else {
            ret	= FontDataType.Set;
        }

        return ret;
    }

    public int     getFontType() {
        return m_FontType;
    }

    public void    setIntervalY( float val ) {
        m_IntervalY = val;
    }

    public void    setSpNewLineCode( bool bFlag ) {
        m_bSpNewLineCode	= bFlag;
    }

    public void     setMonospacedFlag( bool bFlag ) {
        m_bMonospaced	= bFlag;
    }
	
    public bool     isInitialized() {
        return m_bInit;
    }
	
    /// <summary>
    /// Linear search returning the first entry with a matching m_Code, or null.
    /// </summary>
    private TelvefenFontData    getFontData( uint code ) {
        int             i;
        for( i = 0; i < m_FontDataArray.Length; i++ ) {
            if( m_FontDataArray[i].m_Code == code ) {
                return m_FontDataArray[i];
            }
        }
        return null;
    }
    
    /// <summary>
    /// Any code not matched as space, break or wait is Set, and falls back to the CODE_DUMMY glyph
    /// when the table lacks it. fd is null only if the glyph chosen for the case is missing.
    /// </summary>
    private FontDataType   getFontData( out TelvefenFontData fd, uint code ) {
        FontDataType	ret;

        ret	= FontDataType.Invalid;

        if( code == CODE_SPACE_HAN ||
            code == 0x007C ) {	// '|'
            fd	= m_FontDataSpaceHan;
            ret	= FontDataType.Space;
        } else if( code == CODE_SPACE_ZEN ) {
            fd	= m_FontDataSpaceZen;
            ret	= FontDataType.Space;
        } else if( code == CODE_NEW_LINE ) {
            fd	= m_FontDataDummy;
            ret	= FontDataType.NewLine;
        } else if( m_bSpNewLineCode && (code == 0x0024) ) {	// '$'
            fd	= m_FontDataDummy;
            ret	= FontDataType.NewLine;
        } else if( code == 0x005E ) {	// '^'
            fd	= m_FontDataDummy;
            ret	= FontDataType.Wait;
        } else {
            fd	= getFontData( code );
            if( fd == null ) {
                fd	= m_FontDataDummy;
            }
            ret	= FontDataType.Set;
        }

        return ret;
    }
	
    /// <summary>
    /// In monospaced mode, codes up to 0xFF and CODE_MONEY_G take the half width and all others the
    /// full width. getDispW below uses the same split but falls back to the display width rather
    /// than the texture width.
    /// </summary>
    private float  getTexW( TelvefenFontData fd ) {
        float		    w;

        if( m_bMonospaced ) {
            if( (fd.m_Code <= 0xFF) || (fd.m_Code == 0xFF04) ) {
                w	= m_MonospacedWidthHan;
            } else {
                w	= m_MonospacedWidthZen;
            }
        } else {
            w	= fd.m_TexW;
        }

        return w;
    }
    
    private float  getDispW( TelvefenFontData fd ) {
        float		    w;

        if( m_bMonospaced ) {
            if( (fd.m_Code <= 0xFF) || (fd.m_Code == 0xFF04) ) {
                w	= m_MonospacedWidthHan;
            } else {
                w	= m_MonospacedWidthZen;
            }
        } else {
            w	= fd.m_DispW;
        }

        return w;
    }
}
