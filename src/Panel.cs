/*
 * Configures one TelvefenPanel for a chosen Panel.Type and passes position, size, colour, alpha
 * and visibility calls straight through to it. onInit must run first. It stores the type, picks
 * the panel layout (Panel9, Panel8, Panel3H or Panel3V) and hands over a fixed block of nine
 * sprite data IDs for that type. Every other method only forwards to the wrapped panel.
 */
using Sce.PlayStation.Core;


/// <summary>
/// Wraps one TelvefenPanel and maps each Type to a panel layout and its set of sprite data IDs.
/// </summary>
public class Panel
{
	////////////////////////////////////////////////////////////
	// enum
	////////////////////////////////////////////////////////////
	public enum Type
	{
	    Invalid = -1,
	    CommonPanelA = 0,
	    CommonPanelB,
		MessageWindow,
		CommonButtonA,
		CommonButtonB,
		CursorFrame,
		CommonItemPanel,
	    CategoryPanel_Weapon,
	    CategoryPanel_Stone,
	    CategoryPanel_Expend,
	    CategoryPanel_Skill,
	    ItemGetWindow,
		TitleBgLine,
	    Num,
	}


	////////////////////////////////////////////////////////////
	// variable
	////////////////////////////////////////////////////////////
	private Panel.Type	m_Type = Type.Invalid;

	/// <summary>
	/// Created together with the Panel and never reassigned here, so the forwarding methods can
	/// call it directly. onInit gives it its layout and sprites.
	/// </summary>
	private TelvefenPanel	m_Panel = new TelvefenPanel();
	
	
	////////////////////////////////////////////////////////////
	// method
	////////////////////////////////////////////////////////////
	public Panel()
	{
	}

	/// <summary>
	/// Each case calls m_Panel.onInit before setSpriteFromSpriteDataID, so the layout is chosen
	/// before sprites are attached. The nine IDs are passed as three rows of three, and layouts
	/// that need fewer slots fill the rest with -1. Invalid, Num or any other value match no case,
	/// so only m_Type is stored and the wrapped panel gets no layout or sprites.
	/// </summary>
	public void		onInit( Panel.Type type, SpriteListID sl_id )
	{
	    m_Type	= type;
	
	    switch( type )
	    {
	        case Type.CommonPanelA:
	            m_Panel.onInit( TelvefenPanel.Type.Panel9, sl_id );
				m_Panel.setSpriteFromSpriteDataID( 527, 528, 529,
												   530, 531, 532,
												   533, 534, 535 );
	            break;

	        case Type.CommonPanelB:
	            m_Panel.onInit( TelvefenPanel.Type.Panel9, sl_id );
				m_Panel.setSpriteFromSpriteDataID( 536, 537, 538,
												   539, 540, 541,
												   542, 543, 544 );
	            break;

	        case Type.MessageWindow:
	            m_Panel.onInit( TelvefenPanel.Type.Panel9, sl_id );
				m_Panel.setSpriteFromSpriteDataID( 545, 546, 547,
												   548, 549, 550,
												   551, 552, 553 );
	            break;

	        case Type.CommonButtonA:
	            m_Panel.onInit( TelvefenPanel.Type.Panel9, sl_id );
				m_Panel.setSpriteFromSpriteDataID( 554, 555, 556,
												   557, 558, 559,
												   560, 561, 562 );
	            break;
	
	        case Type.CommonButtonB:
	            m_Panel.onInit( TelvefenPanel.Type.Panel9, sl_id );
				m_Panel.setSpriteFromSpriteDataID( 563, 564, 565,
												   566, 567, 568,
												   569, 570, 571);
	            break;
	
	        case Type.CursorFrame:
	            // CursorFrame uses the eight-slot layout, and the centre slot of its nine IDs is
	            // -1.
	            m_Panel.onInit( TelvefenPanel.Type.Panel8, sl_id );
				m_Panel.setSpriteFromSpriteDataID( 572, 573, 574,
												   575,  -1, 577,
												   578, 579, 580 );
	            break;
	
			case Type.CommonItemPanel:
	            // Panel3H types supply only the first three IDs; the remaining six are -1.
	            m_Panel.onInit( TelvefenPanel.Type.Panel3H, sl_id );
				m_Panel.setSpriteFromSpriteDataID( 581, 582, 583,
												   -1, -1, -1,
												   -1, -1, -1 );
	            break;

	        case Type.CategoryPanel_Weapon:
	            m_Panel.onInit( TelvefenPanel.Type.Panel9, sl_id );
				m_Panel.setSpriteFromSpriteDataID( 584, 585, 586,
												   587, 588, 589,
												   590, 591, 592 );
			    break;

	        case Type.CategoryPanel_Stone:
	            m_Panel.onInit( TelvefenPanel.Type.Panel9, sl_id );
				m_Panel.setSpriteFromSpriteDataID( 593, 594, 595,
												   596, 597, 598,
												   599, 600, 601 );
			    break;

	        case Type.CategoryPanel_Expend:
	            // The vertical three-part layout takes its IDs from the first column (602, 603,
	            // 604), with -1 in the other six slots.
	            m_Panel.onInit( TelvefenPanel.Type.Panel3V, sl_id );
				m_Panel.setSpriteFromSpriteDataID( 602,  -1,  -1,
												   603,  -1,  -1,
												   604,  -1,  -1 );
			    break;

	        case Type.CategoryPanel_Skill:
	            m_Panel.onInit( TelvefenPanel.Type.Panel9, sl_id );
				m_Panel.setSpriteFromSpriteDataID( 605, 606, 607,
												   608, 609, 610,
												   611, 612, 613 );
			    break;

	        case Type.ItemGetWindow:
	            m_Panel.onInit( TelvefenPanel.Type.Panel3H, sl_id );
				m_Panel.setSpriteFromSpriteDataID( 614, 615, 616,
												   -1, -1, -1,
												   -1, -1, -1 );
			    break;

	        case Type.TitleBgLine:
	            m_Panel.onInit( TelvefenPanel.Type.Panel3H, sl_id );
				// The same sprite data ID 617 is used for all three slots of this horizontal
				// layout.
				m_Panel.setSpriteFromSpriteDataID( 617, 617, 617,
												   -1, -1, -1,
												   -1, -1, -1 );
			    break;
	    }
	}
	
	public void		onExit()
	{
	    m_Panel.onExit();
	}

	public void		onRender()
	{
	    if( m_Panel != null )
	    {
	        m_Panel.onRender();
	    }
	}
	
	public void		setPos( float x, float y )
	{
	    m_Panel.setPos( x, y );
	}
	
	public Vector3	getPos()
	{
	    return m_Panel.getPos();
	}
	
	public void		setPosOffset( float x, float y )
	{
	    m_Panel.setPosOffset( x, y );
	}
	
	public Vector3	getPosOffset()
	{
	    return m_Panel.getPosOffset();
	}
	
	public void		setSize( float w, float h )
	{
	    m_Panel.setSize( w, h );
	}
	
	public Vector2	getSize()
	{
	    return m_Panel.getSize();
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
}
