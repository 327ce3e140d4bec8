/*
 * Builds a fixed-size information box for one item, which may be a globe, stone, expendable or
 * grimoire, or for one skill. The box is made from a reusable pool of DispObject wrappers: a
 * background panel, twelve sprites and eight font objects. setType chooses the layout.
 * setItemData, setExpendItemID or setSkillID then hides every wrapper with unset and calls setup,
 * which makes visible only the wrappers that layout needs. Free text slots are found by
 * visibility. A small state machine (Open, Wait, Close, End) is driven by onUpdate and gates both
 * updating and rendering.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

public class Indicator_SimpleInfo
{
	/// <summary>
	/// Panel size given to the background at onInit; the layout offsets in setup are measured
	/// inside this box.
	/// </summary>
	public const float SIZE_W = 336.0f;
	public const float SIZE_H = 160.0f;

	/// <summary>
	/// Indices into m_DispObj. onInit hard-codes 1–12 as sprites and 13–20 as fonts, so inserting
	/// or reordering entries means updating those loops as well.
	/// </summary>
	private enum DispObjID
	{
		Invalid = -1,

		Panel_Bg = 0,
		Spr_IconBg,
		Spr_Icon,
		Spr_Attack,
		Spr_UseMp,
		Spr_StoneSlot,
		Spr_Grade1,
		Spr_Grade2,
		Spr_Grade3,
		Spr_Grade4,
		Spr_SpIcon,
		Spr_Lv,
		Spr_HaveNum,

		Font_Name,
		Font_Param1,
		Font_Param2,
		Font_Param3,
		Font_Param4,
		Font_Param5,
		Font_Param6,
		Font_Param7,

		Num,
	}

	/// <summary>
	/// m_State starts at Invalid, which is not End, so the box renders before open() is called;
	/// Open and Close each last a single onUpdate.
	/// </summary>
	private enum State
	{
		Invalid = -1,

		End = 0,
		Open,
		Close,
		Wait,

		Num,
	}
	
	public enum Type
	{
		Invalid = -1,

		Globe = 0,
		Stone,
		Expend,
		Grimoire,
		Skill,

		Num,
	}

	private DispObject[]	m_DispObj 				= null;
	private State			m_State 				= State.Invalid;
	private Type			m_Type 					= Type.Invalid;
	
	private Vector2			m_Pos					= new Vector2();

	/// <summary>
	/// A private copy of the shown item, so that later changes to the caller's object do not alter
	/// the display.
	/// </summary>
	private ItemData		m_ItemData				= new ItemData();
	/// <summary>
	/// The caller's object reference, kept only for the fast same-object test in setItemData.
	/// </summary>
	private ItemData		m_ItemDataAddr			= null;
	private SkillID			m_SkillID 				= SkillID.Invalid;
	
	private bool			m_bVisible 				= true;
	/// <summary>
	/// Read only inside setup, so changing it takes effect at the next setItemData or
	/// setExpendItemID that actually rebuilds.
	/// </summary>
	private bool			m_bVisibleHaveNum 		= false;

	public Indicator_SimpleInfo()
	{
	}

	/// <summary>
	/// Must run before any other method, because they all index m_DispObj; sprites start with data
	/// ID -1 and get their sprite data in setup.
	/// </summary>
	public void onInit()
	{
		m_Pos.X = 0;
		m_Pos.Y = 0;
		
		m_DispObj = new DispObject[ (int)DispObjID.Num ];
		for( int i = 0; i < m_DispObj.Length; i++ ) {
			m_DispObj[ i ] = new DispObject();
		}
		
		// パネル
		m_DispObj[ (int)DispObjID.Panel_Bg ].onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CommonPanelA, 0, 0, SIZE_W, SIZE_H );
	
		// スプライト
		for( int i = 1; i <= 12; i++ ) {
			m_DispObj[ i ].onInit_Sprite( SpriteListID.Main_Interface_1, -1, 0.0f, 0.0f );
		}
		
		for( int i = 13; i <= 20; i++ ) {
			m_DispObj[ i ].onInit_Font( SpriteListID.Main_Font24_1, FontType.S22, true, 0.0f, 0.0f );
		}
	}
	
	public void onExit()
	{
		if( m_DispObj != null ) {
			for( int i = 0; i < m_DispObj.Length; i++ ) {
				m_DispObj[ i ].onExit();
				m_DispObj[ i ] = null;
			}
			m_DispObj = null;
		}
	}

	/// <summary>
	/// Open moves to Wait on the first update after open(); Close moves to End on the next update,
	/// after which updating and rendering stop.
	/// </summary>
	public void onUpdate()
	{
		if( isEnd() ) {
			return;
		}

		switch( m_State )
		{
		case State.Open:
			changeState( State.Wait );
			break;
		case State.Close:
			changeState( State.End );
			break;
		case State.Wait:
			break;
		}
	}

	public void onRender()
	{
		if( isEnd() ) {
			return;
		}

		if( m_bVisible == false ) {
			return;
		}
		
		for( int i = 0; i < m_DispObj.Length; i++ ) {
			m_DispObj[ i ].onRender();
		}
	}

	public void open()
	{
		changeState( State.Open );
	}
	
	public void close()
	{
		changeState( State.Close );
	}

	/// <summary>
	/// A real type change calls unset, which clears the stored item and skill, so the content has
	/// to be set again after setType.
	/// </summary>
	public void setType( Type type)
	{
		if( m_Type == type ) {
			return;
		}
		
		m_Type = type;
		
		unset();
	}

	/// <summary>
	/// Shared by every instance as a scratch value for setExpendItemID; setItemData copies it into
	/// m_ItemData, so it only needs to hold the value for the duration of that call.
	/// </summary>
	private static ItemData s_WorkItemData = new ItemData();
	public void setItemData( ItemData itemdata )
	{
		// A rebuild is skipped only when the same object is passed and its content still matches.
		// From setExpendItemID the reference is always s_WorkItemData, so the content comparison
		// decides.
		if( itemdata == m_ItemDataAddr && m_ItemData.isEqual( itemdata ) ) {
			return;
		}
		
		// unset has to come before copy, since unset clears m_ItemData and the stored reference.
		unset();
		m_ItemData.copy( itemdata );
		m_ItemDataAddr = itemdata;
		setup();
	}

	public void setExpendItemID( ExpendItemID ei_id )
	{
		s_WorkItemData.clear();
		s_WorkItemData.setItemID( PlayData.getItemIDFromExpendItemID( ei_id ) );
		setItemData( s_WorkItemData );
	}
	
	/// <summary>
	/// An unchanged ID is a no-op. unset resets m_SkillID to Invalid, so a skill can be re-shown
	/// after a type change.
	/// </summary>
	public void setSkillID( SkillID skill_id )
	{
		if( m_SkillID == skill_id ) {
			return;
		}
		unset();
		m_SkillID = skill_id;
		setup();
	}

	/// <summary>
	/// Pushes the box origin to every wrapper; each wrapper's offset keeps its position relative to
	/// that origin.
	/// </summary>
	public void setPos( float x, float y )
	{
		m_Pos.X = x;
		m_Pos.Y = y;
		for( int i = 0; i < m_DispObj.Length; i++ ) {
			m_DispObj[ i ].setPos( x, y );
		}
	}
	
	public void setVisible( bool bVisible )
	{
		m_bVisible = bVisible;
	}
	
	public void setVisibleExpendHaveNum( bool bVisible )
	{
		m_bVisibleHaveNum = bVisible;
	}

	public bool isWait()
	{
		return ( m_State == State.Wait );
	}

	public bool isEnd()
	{
		return ( m_State == State.End );
	}
	
	private void changeState( State state )
	{
		m_State = state;
	}

	/// <summary>
	/// Relies on unset having hidden everything first. getUsableFontDispObject hands out the first
	/// hidden Font_Param slot, so text fills Param1 onward in the order of these calls.
	/// </summary>
	private void setup()
	{
		m_DispObj[ (int)DispObjID.Panel_Bg ].setVisible( true ); 

		switch( m_Type )
		{
		case Type.Globe:
		case Type.Stone:
		case Type.Expend:
		case Type.Grimoire:
		{
			DBItemData idb = m_ItemData.getDB();
			// With no database entry, only the background panel is shown.
			if( idb != null ) {
				m_DispObj[ (int)DispObjID.Font_Name ].setupFont( m_ItemData.getItemName(), 84.0f, 8.0f );
				m_DispObj[ (int)DispObjID.Spr_IconBg ].setupSprite( 642, 44.0f, 44.0f );
				m_DispObj[ (int)DispObjID.Spr_Icon ].setupSprite( idb.m_SpriteDataID, 46.0f, 46.0f );

				switch( m_Type )
				{
				case Type.Globe:
				{
					DBItemData.ParamGlobe param_w = idb.getParamGlobe();
					
					m_DispObj[ (int)DispObjID.Spr_Attack ].setupSprite( 650, 84.0f, 32.0f );
					DispObject font_obj;
					font_obj = getUsableFontDispObject();
					font_obj.setText( String.Format( "{0,3}", m_ItemData.getGlobeAttack() ) );
					// 84+134 gives x = 218. "{0,3}" right-aligns in three characters, so 7 becomes
					// "  7", and turning proportional spacing off keeps the digits in columns.
					font_obj.setPosOffset( 84+134, 32 );
					font_obj.setVisible( true );
					font_obj.getFont().setProportionalFlag( false );

					m_DispObj[ (int)DispObjID.Spr_StoneSlot ].setupSprite( 652, 84.0f, 56.0f );
					font_obj = getUsableFontDispObject();
					font_obj.setText( String.Format( "{0,3}", m_ItemData.getGlobeStoneSlot() ) );
					font_obj.setPosOffset( 84+134, 56 );
					font_obj.setVisible( true );
					font_obj.getFont().setProportionalFlag( false );
					
					// Columns are 82 apart. Grade sprites use data IDs 643–646 at x = 9, 91, 173,
					// 255, and rate text sits at x = 41, 123, 205, 287. "F2" turns 1.5 into
					// "1.50".
					for( int a = 0; a < 4; a++ ) {
						DispObject disp_obj = m_DispObj[ (int)DispObjID.Spr_Grade1 + a ];
						disp_obj.getSprite().setFromSpriteDataID( 643+a );
						disp_obj.setPosOffset( 9+82*a, 80 );
						disp_obj.setVisible( true );
						
						font_obj = getUsableFontDispObject();
						font_obj.getFont().setText( m_ItemData.getGlobeSkillRate( (ActionGrade)a ).ToString("F2") );
						font_obj.setPosOffset( 41+82*a, 80 );
						font_obj.setVisible( true );
					}
					
					// With this line a globe fills all seven Font_Param slots: attack, slot count,
					// four rates and this one.
					if( param_w.m_SpStatusType != SpStatusType.Invalid ) {
						DispObject disp_obj = m_DispObj[ (int)DispObjID.Spr_SpIcon ];
						disp_obj.getSprite().setFromSpriteDataID( 653 );
						disp_obj.setPosOffset( 9, 105 );
						disp_obj.setVisible( true );
						
						string vstr = DBParam.getSpStatusInfo( param_w.m_SpStatusType );
						
						font_obj = getUsableFontDispObject();
						// The text from getSpStatusInfo acts as the format string, and the value
						// is inserted at its placeholder.
						font_obj.setText( String.Format( vstr, param_w.m_SpStatusValue ) );
						font_obj.setPosOffset( 33, 104 );
						font_obj.setVisible( true );
					}

					break;
				}
				case Type.Stone:
				{
					DBItemData.ParamStone param_s = idb.getParamStone();
					
					string vstr = DBParam.getSpStatusInfo( param_s.m_SpStatusType );
					
					DispObject font_obj;
					font_obj = getUsableFontDispObject();
					font_obj.setText( String.Format( vstr, m_ItemData.getStoneSpStatusValue() ) );
					font_obj.setPosOffset( 9, 80 );
					font_obj.setVisible( true );
					break;
				}
				case Type.Expend:
				{
					DBItemData.ParamExpend param_e = idb.getParamExpend();
					
					DispObject font_obj;
					
					font_obj = getUsableFontDispObject();
					// m_Info is used as a format string that receives the HP and MP recovery
					// amounts as arguments 0 and 1.
					font_obj.getFont().setText( String.Format( idb.m_Info, param_e.m_RecoveryHp, param_e.m_RecoveryMp ) );
					font_obj.setPosOffset( 9, 80 );
					font_obj.setVisible( true );
					
					if( m_bVisibleHaveNum ) {
						int have_num = PlayData.getExpendItemHaveNum( PlayData.getExpendItemIDFromItemID( m_ItemData.getItemID() ) );
						
						DispObject disp_obj;
						disp_obj = m_DispObj[ (int)DispObjID.Spr_HaveNum ];
						// The sprite data ID is offset by the count, so a count of 3 selects 935.
						disp_obj.getSprite().setFromSpriteDataID( 932 + have_num );
						disp_obj.setPosOffset( 73, 19 );
						disp_obj.setVisible( true );
					}
					break;
				}
				case Type.Grimoire:
				{
					if( m_Type == Type.Grimoire ) {
						DBItemData.ParamGrimoire param_s = idb.getParamGrimoire();

						DispObject disp_obj;
						disp_obj = m_DispObj[ (int)DispObjID.Spr_Lv ];
						// Level 1 maps to 783 and level 3 to 785.
						disp_obj.getSprite().setFromSpriteDataID( 783 + ( param_s.m_SkillLevel - 1 ) );
						disp_obj.setPosOffset( 56, 54 );
						disp_obj.setVisible( true );

						DispObject font_obj;
						font_obj = getUsableFontDispObject();
						font_obj.getFont().setText( idb.m_Info );
						font_obj.setPosOffset( 9, 80 );
						font_obj.setVisible( true );
					}
					break;
				}
				}
			}
			break;
		}
		case Type.Skill:
		{
			DBSkillData db = DBParam.getSkillData( m_SkillID );
			if( db != null ) {
				DBObjectData db_obj = DBParam.getObjectData( db.m_ObjectID );
				
				m_DispObj[ (int)DispObjID.Font_Name ].setupFont( db.m_Name, 84.0f, 8.0f );
				m_DispObj[ (int)DispObjID.Spr_IconBg ].setupSprite( 642, 46.0f, 46.0f );
				m_DispObj[ (int)DispObjID.Spr_Icon ].setupSprite( db.m_SpriteDataID, 46.0f, 46.0f );
				
				DispObject disp_obj;
				disp_obj = m_DispObj[ (int)DispObjID.Spr_Lv ];
				disp_obj.getSprite().setFromSpriteDataID( 783 + ( db.m_Level - 1 ) );
				disp_obj.setPosOffset( 56, 54 );
				disp_obj.setVisible( true );
				
				disp_obj = m_DispObj[ (int)DispObjID.Spr_Attack ];
				disp_obj.getSprite().setFromSpriteDataID( 650 );
				disp_obj.setPosOffset( 84, 32 );
				disp_obj.setVisible( true );
				
				DispObject font_obj;
				font_obj = getUsableFontDispObject();
				// The attack figure shown is the sum of the object's main and sub attack values.
				font_obj.getFont().setText( String.Format( "{0,3}", db_obj.m_Attack_Main + db_obj.m_Attack_Sub ) );
				font_obj.setPosOffset( 84+134, 32 );
				font_obj.setVisible( true );
				font_obj.getFont().setProportionalFlag( false );
				
				disp_obj = m_DispObj[ (int)DispObjID.Spr_UseMp ];
				disp_obj.getSprite().setFromSpriteDataID( 649 );
				disp_obj.setPosOffset( 84, 56 );
				disp_obj.setVisible( true );

				font_obj = getUsableFontDispObject();
				font_obj.getFont().setText( String.Format( "{0,3}", db.m_UseMP ) );
				font_obj.setPosOffset( 84+134, 56 );
				font_obj.setVisible( true );
				font_obj.getFont().setProportionalFlag( false );
				
				font_obj = getUsableFontDispObject();
				// Both info strings are shown as two lines in one font object.
				font_obj.setText( String.Format( "{0}\n{1}", db.m_Info1, db.m_Info2 ) );
				font_obj.setPosOffset( 9, 80 );
				font_obj.setVisible( true );
			}
			break;
		}
		}
	}
	
	/// <summary>
	/// Hides every wrapper, including the background panel, and forgets the item and skill, so that
	/// setup starts from empty and the same-value checks in the setters no longer match.
	/// </summary>
	private void unset()
	{
		for( int i = 0; i < m_DispObj.Length; i++ ) {
			m_DispObj[ i ].setVisible( false );
		}
		m_ItemData.clear();
		m_ItemDataAddr = null;
		m_SkillID = SkillID.Invalid;
	}
	
	/// <summary>
	/// Scans only Font_Param1 to Font_Param7 and returns the first hidden one, or null when all
	/// seven are visible. Proportional spacing is reset to true because an earlier layout may have
	/// turned it off.
	/// </summary>
	private DispObject getUsableFontDispObject()
	{
		for( int i = (int)DispObjID.Font_Param1; i <= (int)DispObjID.Font_Param7; i++ ) {
			if( m_DispObj[ i ].isVisible() == false ) {
				m_DispObj[ i ].getFont().setProportionalFlag( true );
				return m_DispObj[ i ];
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Larger val1 gives COLOR_VALUE_DOWN, smaller gives COLOR_VALUE_UP; for example 10 and 12 give
	/// COLOR_VALUE_UP, and equal values give COLOR_NORMAL.
	/// </summary>
	private Vector4 getCompareColor( float val1, float val2 )
	{
		if( val1 > val2 ) {
			return ItemDef.COLOR_VALUE_DOWN;
		}
		if( val1 < val2 ) {
			return ItemDef.COLOR_VALUE_UP;
		}
		return ItemDef.COLOR_NORMAL;
	}
}
