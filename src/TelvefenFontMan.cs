/*
 * Owns the shared text resources: 16 font slots and a pool of 1024 sprites used to draw glyphs.
 * onInit fills both arrays and registers this object as the singleton returned by getInstance,
 * which TelvefenFont and TelvefenFontObject rely on. onExit destroys every sprite, shuts down
 * every font and clears the singleton.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;


public class TelvefenFontMan {
    private const int	SPR_NUM			= 1024;
    private const int	FONT_NUM		= 16;

    private TelvefenFont[]                 m_FontList;
    private TelvefenSpriteChildSimple[]    m_SprList;
    private int			              m_SprListIndex;

    private static TelvefenFontMan         s_Instance;


    ////////////////////////////////////////////////////////////
    // method
    ////////////////////////////////////////////////////////////
    public TelvefenFontMan() {
        
    }

    public void    onInit() {
        s_Instance		= this;

        m_FontList		= new TelvefenFont[FONT_NUM];
        int i;
        for( i = 0; i < m_FontList.Length; i++ ) {
            m_FontList[i] = new TelvefenFont();
        }

        m_SprList		= new TelvefenSpriteChildSimple[SPR_NUM];
        {
            TelvefenSpriteChildSimple	spr;
            for( i = 0; i < m_SprList.Length; i++ ) {
                spr				= new TelvefenSpriteChildSimple();
                m_SprList[i]	= spr;
            }
        }

        m_SprListIndex	= 0;
    }

    public void    onExit() {
        int             i;


        for( i = 0; i < m_SprList.Length; i++ ) {
            m_SprList[i].onDestroy();
            m_SprList[i]	= null;
        }
		
		m_SprList		= null;
        m_SprListIndex	= 0;

        for( i = 0; i < m_FontList.Length; i++ ) {
            m_FontList[i].onExit();
            m_FontList[i]	= null;
        }
        m_FontList	= null;

        s_Instance = null;
    }

    /// <summary>
    /// Calls onDestroy on each sprite in use and rewinds the search cursor to 0, so the next
    /// getUsableSprite scan starts from the first sprite.
    /// </summary>
    public void    resetSprite() {
        int		i;

        for( i = 0; i < m_SprList.Length; i++ ) {
            if( m_SprList[i].isUsed() ) {
                m_SprList[i].onDestroy();
            }
        }

        m_SprListIndex	= 0;
    }
    
    /// <summary>
    /// Uses the first slot whose font is not initialised, so slots freed by removeFont can be
    /// reused.
    /// </summary>
    public TelvefenFont    addFont( int font_type, TelvefenFontData[] font_data_array, bool bSpNewLineCode ) {
        TelvefenFont         font;
        int             i;

        font	= null;
        for( i = 0; i < m_FontList.Length; i++ ) {
            if( m_FontList[i].isInitialized() == false ) {
                font	= m_FontList[i];
                break;
            }
        }

        font.onInit( font_type, font_data_array );
        font.setSpNewLineCode( bSpNewLineCode );

        return font;
    }

    public void    removeFont( int font_type ) {
        TelvefenFont		font;

        font	= getFont( font_type );
        font.onExit();
    }

    /// <summary>
    /// Matches only initialised fonts; if several share font_type, the lowest slot wins, and null
    /// means none match.
    /// </summary>
    public TelvefenFont    getFont( int font_type ) {
        int     i;
        for( i = 0; i < m_FontList.Length; i++ ) {
            if( m_FontList[i].isInitialized() ){
                if( m_FontList[i].getFontType() == font_type ) {
                    return m_FontList[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Searches at most one full circle from the cursor for a sprite not in use, wrapping at the
    /// end, and moves the cursor just past the one returned. For example, if the cursor is at 1023
    /// and that sprite is free, it is returned and the cursor wraps to 0. Returns null when all
    /// 1024 are in use.
    /// </summary>
    public TelvefenSpriteChildSimple    getUsableSprite() {
        int						idx;
        int						count;

        TelvefenSpriteChildSimple    spr;

        idx		= m_SprListIndex;
        count	= 0;
        spr		= null;

        while( count < m_SprList.Length ) {
            if( m_SprList[idx].isUsed() ) {
                idx++;
                if( idx >= m_SprList.Length ) { idx = 0; }
            } else {
                spr				= m_SprList[idx];

                m_SprListIndex	= idx + 1;
                if( m_SprListIndex >= m_SprList.Length ) { m_SprListIndex = 0; }

                break;
            }

            count++;
        }

        return spr;
    }

    public int     getUsableSpriteNum() {
        return SPR_NUM - m_SprListIndex;
    }

    public static TelvefenFontMan    getInstance() {
        return s_Instance;
    }
}
