/*
 * Wraps one drawable element, which may be a pooled sprite, an animation, a font object, a panel
 * or an extended panel, behind a single interface. One of the onInit_* methods chooses the kind,
 * records it in m_Type and builds the matching object. Every later call switches on m_Type and
 * forwards to that object. Calls that have no meaning for the current kind are quietly ignored.
 * onExit releases whatever objects exist and returns the wrapper to Type.Invalid, which turns the
 * forwarding methods into no-ops.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.GameEngine2D;

public class DispObject
{
	/// <summary>
	/// Invalid marks a wrapper before any onInit_* call and after onExit; Num only counts the kinds
	/// and is never assigned to m_Type here.
	/// </summary>
	public enum Type
	{
		Invalid = -1,

		Sprite = 0,
		Animation,
		Font,
		Panel,
		PanelEx,
		
		Num,
	}

	/// <summary>
	/// Decides which of the five fields below each forwarding method touches; the other fields are
	/// not consulted by those methods.
	/// </summary>
	private Type m_Type = Type.Invalid;
	
	private TelvefenSpriteChildSimple m_Spr;
	private Animation m_Anim;
	private TelvefenFontObject m_Font;
	private Panel m_Panel;
	private PanelEx m_PanelEx;

	public DispObject()
	{
	}

	public void onInit_Sprite( SpriteListID sl_id, int sd_id, float offset_x = 0.0f, float offset_y = 0.0f )
	{
		m_Type = Type.Sprite;

		// The sprite comes from the sprite manager's pool for this sprite list instead of being
		// constructed, which is why onExit gives it back with onDestroy rather than onExit.
		m_Spr = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID( sl_id );
		// Position starts at the origin; owners place the element with setPos, while the offset
		// set in setupSprite keeps its local placement.
		m_Spr.setPos( 0.0f, 0.0f );

		setupSprite( sd_id, offset_x, offset_y );
	}
	
	public void onInit_Animation( SpriteListID sl_id, int ad_id, float offset_x = 0.0f, float offset_y = 0.0f )
	{
		m_Type = Type.Animation;

		m_Anim = new Animation();
		m_Anim.onInit( sl_id );
		m_Anim.setPos( 0.0f, 0.0f );

		setupAnimation( ad_id, offset_x, offset_y );
	}
	
	public void onInit_Font( SpriteListID sl_id, FontType font_type, bool bProportional, float offset_x, float offset_y )
	{
		m_Type = Type.Font;

		m_Font = new TelvefenFontObject();
		m_Font.onInit( font_type );
		m_Font.setPos( 0.0f, 0.0f );
		m_Font.setSpriteListID( sl_id );
		m_Font.setProportionalFlag( bProportional );

		// Passing null skips setText, so the font starts with no text assigned and only its offset
		// and visibility are applied.
		setupFont( null, offset_x, offset_y );
	}

	public void onInit_Panel( SpriteListID sl_id, Panel.Type type, float offset_x, float offset_y, float size_w, float size_h )
	{
		m_Type = Type.Panel;

		m_Panel = new Panel();
		m_Panel.onInit( type, sl_id );
		m_Panel.setPos( 0.0f, 0.0f );
		// Panels take their offset here; for PanelEx the two-argument setPosOffset later does
		// nothing.
		m_Panel.setPosOffset( offset_x, offset_y );
		m_Panel.setSize( size_w, size_h );
		m_Panel.setVisible( true );
	}
	
	public void onInit_PanelEx( SpriteListID sl_id, Panel.Type type, float offset_x, float offset_y, float size_w, float size_h, float min_size_w, float min_size_h )
	{
		m_Type = Type.PanelEx;
		
		m_PanelEx = new PanelEx();
		m_PanelEx.onInit( type, sl_id );
		m_PanelEx.setPos( 0.0f, 0.0f );
		m_PanelEx.setSize( size_w, size_h );
		m_PanelEx.setMinSize( min_size_w, min_size_h );
		m_PanelEx.setVisible( true );
	}
	
	/// <summary>
	/// Checks each field rather than m_Type, so every object that was created gets released; a
	/// second call finds all fields null and only resets m_Type.
	/// </summary>
	public void onExit()
	{
		if( m_Spr != null ) {
			m_Spr.onDestroy();
			m_Spr = null;
		}
		if( m_Anim != null ) {
			m_Anim.onExit();
			m_Anim = null;
		}
		if( m_Font != null ) {
			m_Font.onExit();
			m_Font = null;
		}
		if( m_Panel != null ) {
			m_Panel.onExit();
			m_Panel = null;
		}
		if( m_PanelEx != null ) {
			m_PanelEx.onExit();
			m_PanelEx = null;
		}
		m_Type = Type.Invalid;
	}

	/// <summary>
	/// Font and Panel have no per-frame step; only Sprite, Animation and PanelEx are updated.
	/// </summary>
	public void onUpdate()
	{
		if( m_Type == Type.Invalid ) {
			return;
		}

		switch( m_Type )
		{
		case Type.Sprite:
			m_Spr.onUpdate();
			break;
		case Type.Animation:
			m_Anim.onUpdate();
			break;
		case Type.Font:
			break;
		case Type.Panel:
			break;
		case Type.PanelEx:
			m_PanelEx.onUpdate();
			break;
		}
	}
	
	public void onRender()
	{
		if( m_Type == Type.Invalid ) {
			return;
		}

		switch( m_Type )
		{
		case Type.Sprite:
			m_Spr.onRender();
			break;
		case Type.Animation:
			m_Anim.onRender();
			break;
		case Type.Font:
			m_Font.onRender( -1 );
			break;
		case Type.Panel:
			m_Panel.onRender();
			break;
		case Type.PanelEx:
			m_PanelEx.onRender();
			break;
		}
	}

	public Type getType()
	{
		return m_Type;
	}
	
	public TelvefenSpriteChildSimple getSprite()
	{
		return m_Spr;
	}
	
	public Animation getAnimation()
	{
		return m_Anim;
	}
	
	public TelvefenFontObject getFont()
	{
		return m_Font;
	}

	public Panel getPanel()
	{
		return m_Panel;
	}
	
	public PanelEx getPanelEx()
	{
		return m_PanelEx;
	}

	public void setPos( float x, float y )
	{
		if( m_Type == Type.Invalid ) {
			return;
		}

		switch( m_Type )
		{
		case Type.Sprite:
			m_Spr.setPos( x, y );
			break;
		case Type.Animation:
			m_Anim.setPos( x, y );
			break;
		case Type.Font:
			m_Font.setPos( x, y );
			break;
		case Type.Panel:
			m_Panel.setPos( x, y ); 
			break;
		case Type.PanelEx:
			m_PanelEx.setPos( x, y ); 
			break;
		}
	}
	
	/// <summary>
	/// Font and Invalid have no case, so for them the zero vector from getZero is returned
	/// unchanged.
	/// </summary>
	public Vector3 getPos()
	{
		Vector3 ret = TelvefenWork.Vector3.getZero();

		switch( m_Type )
		{
		case Type.Sprite:
			ret = m_Spr.getPos();
			break;
		case Type.Animation:
			ret = m_Anim.getPos();
			break;
		case Type.Panel:
			ret = m_Panel.getPos(); 
			break;
		case Type.PanelEx:
			ret = m_PanelEx.getPos(); 
			break;
		}

		return ret;
	}

	/// <summary>
	/// Applies to every kind except PanelEx, whose case is empty.
	/// </summary>
	public void setPosOffset( float x, float y )
	{
		if( m_Type == Type.Invalid ) {
			return;
		}
		
		switch( m_Type )
		{
		case Type.Sprite:
			m_Spr.setPosOffset( x, y );
			break;
		case Type.Animation:
			m_Anim.setPosOffset( x, y );
			break;
		case Type.Font:
			m_Font.setPosOffset( x, y );
			break;
		case Type.Panel:
			m_Panel.setPosOffset( x, y );
			break;
		case Type.PanelEx:
			break;
		}
	}
	
	/// <summary>
	/// Only Sprite and Animation accept a depth offset; the other kinds ignore the call.
	/// </summary>
	public void setPosOffset( float x, float y, float z )
	{
		if( m_Type == Type.Invalid ) {
			return;
		}
		
		switch( m_Type )
		{
		case Type.Sprite:
			m_Spr.setPosOffset( x, y, z );
			break;
		case Type.Animation:
			m_Anim.setPosOffset( x, y, z );		
			break;
		case Type.Font:
			break;
		case Type.Panel:
			break;
		case Type.PanelEx:
			break;
		}
	}
	
	/// <summary>
	/// Returns the zero vector for Font, PanelEx and Invalid, because those cases do not read an
	/// offset.
	/// </summary>
	public Vector3 getPosOffset()
	{
		Vector3 ret = TelvefenWork.Vector3.getZero();
		
		switch( m_Type )
		{
		case Type.Sprite:
			ret = m_Spr.getPosOffset();
			break;
		case Type.Animation:
			ret = m_Anim.getPosOffset();
			break;
		case Type.Font:
			break;
		case Type.Panel:
			ret = m_Panel.getPosOffset();
			break;
		case Type.PanelEx:
			break;
		}
		
		return ret;
	}

	public void setRotate( float rot )
	{
		if( m_Type == Type.Invalid ) {
			return;
		}
		
		switch( m_Type )
		{
		case Type.Sprite:
			m_Spr.setRotate( rot );
			break;
		case Type.Animation:
			m_Anim.setRotate( rot );
			break;
		case Type.Font:
			break;
		case Type.Panel:
			break;
		case Type.PanelEx:
			break;
		}
	}

	public void setScale( float scale )
	{
		if( m_Type == Type.Invalid ) {
			return;
		}
		
		switch( m_Type )
		{
		case Type.Sprite:
			m_Spr.setScale( scale );
			break;
		case Type.Animation:
			m_Anim.setScale( scale );	
			break;
		case Type.Font:
			m_Font.setScale( scale );
			break;
		case Type.Panel:
			break;
		case Type.PanelEx:
			break;
		}
	}

	/// <summary>
	/// Only Sprite and Panel are resized; Animation, Font and PanelEx ignore the call.
	/// </summary>
	public void setSize( float w, float h )
	{
		if( m_Type == Type.Invalid ) {
			return;
		}
		
		switch( m_Type )
		{
		case Type.Sprite:
			m_Spr.setSize( w, h );
			break;
		case Type.Panel:
			m_Panel.setSize( w, h );	
			break;
		case Type.Animation:
			break;
		case Type.Font:
			break;
		case Type.PanelEx:
			break;
		}
	}
	
	public void setAlpha( float alpha )
	{
		if( m_Type == Type.Invalid ) {
			return;
		}
		
		switch( m_Type )
		{
		case Type.Sprite:
			m_Spr.setAlpha( alpha );
			break;
		case Type.Animation:
			m_Anim.setAlpha( alpha );
			break;
		case Type.Font:
			m_Font.setAlpha( alpha );
			break;
		case Type.Panel:
			m_Panel.setAlpha( alpha );
			break;
		case Type.PanelEx:
			m_PanelEx.setAlpha( alpha );	
			break;
		}
	}
	
	public void setColor( Vector4 color )
	{
		if( m_Type == Type.Invalid ) {
			return;
		}
		
		switch( m_Type )
		{
		case Type.Sprite:
			m_Spr.setColor( color );
			break;
		case Type.Animation:
			m_Anim.setColor( color );
			break;
		case Type.Font:
			m_Font.setColor( color );
			break;
		case Type.Panel:
			m_Panel.setColor( color );
			break;
		case Type.PanelEx:
			m_PanelEx.setColor( color );	
			break;
		}
	}

	public void setVisible( bool bVisible )
	{
		if( m_Type == Type.Invalid ) {
			return;
		}
		
		switch( m_Type )
		{
		case Type.Sprite:
			m_Spr.setVisible( bVisible );
			break;
		case Type.Animation:
			m_Anim.setVisible( bVisible );
			break;
		case Type.Font:
			m_Font.setVisible( bVisible );
			break;
		case Type.Panel:
			m_Panel.setVisible( bVisible );
			break;
		case Type.PanelEx:
			m_PanelEx.setVisible( bVisible );	
			break;
		}
	}

	/// <summary>
	/// Invalid reports false. Indicator_SimpleInfo treats an invisible font wrapper as free for
	/// reuse, so this result also decides which slot gets picked.
	/// </summary>
	public bool isVisible()
	{
		if( m_Type == Type.Invalid ) {
			return false;
		}
		
		switch( m_Type )
		{
		case Type.Sprite:
			return m_Spr.isVisible();
		case Type.Animation:
			return m_Anim.isVisible();

		case Type.Font:
			return m_Font.isVisible();
		case Type.Panel:
			return m_Panel.isVisible();
		case Type.PanelEx:
			return m_PanelEx.isVisible();
		}

		return false;
	}

	/// <summary>
	/// An sd_id of -1 keeps the sprite's current data, so a wrapper can be made visible and placed
	/// before a sprite is chosen.
	/// </summary>
	public void setupSprite( int sd_id, float offset_x, float offset_y )
	{
		if( sd_id != -1 ) {
			m_Spr.setFromSpriteDataID( sd_id );
		}
		m_Spr.setPosOffset( offset_x, offset_y );
		m_Spr.setVisible( true );
	}
	
	/// <summary>
	/// Makes no check on m_Type and uses m_Spr directly, so it is only meant for wrappers set up
	/// with onInit_Sprite.
	/// </summary>
	public void setSpriteDataID( int sd_id )
	{
		m_Spr.setFromSpriteDataID( sd_id );
	}

	/// <summary>
	/// An ad_id of -1 leaves the current animation; offset and visibility are still applied.
	/// </summary>
	public void setupAnimation( int ad_id, float offset_x, float offset_y )
	{
		if( ad_id != -1 ) {
			m_Anim.changeAnim( ad_id );
		}
		m_Anim.setPosOffset( offset_x, offset_y );
		m_Anim.setVisible( true );
	}

	/// <summary>
	/// Uses m_Anim without checking m_Type; only for wrappers set up with onInit_Animation.
	/// </summary>
	public void setAnimationDataID( int ad_id )
	{
		m_Anim.changeAnim( ad_id );
	}

	public void setupFont( string text, float offset_x, float offset_y )
	{
		if( text != null ) {
			m_Font.setText( text );
		}
		m_Font.setPosOffset( offset_x, offset_y );
		m_Font.setVisible( true );
	}

	/// <summary>
	/// Uses m_Font without checking m_Type; only for wrappers set up with onInit_Font.
	/// </summary>
	public void setText( string text )
	{
		m_Font.setText( text );
	}
}
