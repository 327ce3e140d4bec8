/*
 * Draws one list row for an item, a skill or the unequip entry, covering the owned, shop and sell
 * lists of globes, stones and expend items, the grimoire shop and the skill list. The caller sets
 * the row type and, where needed, the item data or skill ID, then calls reset, which hides every
 * display object and lets setup show and place only those that type uses. Each frame onUpdate
 * pushes the combined position, alpha and colour to all objects and onRender draws them; both skip
 * their work when alpha is exactly zero. Owned and sell rows of globes and stones re-read their
 * item from the player's lists by m_ObjectID whenever getItemData runs.
 */
using Sce.PlayStation.Core;

public class UiObject_Common : TelvefenUiObjectBase
{
	/// <summary>
	/// Row size in pixels, used for both background panels.
	/// </summary>
	public const int LIST_ITEM_W = 400;
	public const int LIST_ITEM_H = 84;

	/// <summary>
	/// Chooses the background, which fields setup fills and where getItemData gets the item from.
	/// </summary>
	public enum Type
	{
		Invalid = -1,
		Have_Globe = 0,			// 所有グローブ(+装備グローブ)
		Have_Stone,				// 所有オーブ
		Have_Expend,			// 所有消費アイテム
		Skill,					// 所有スキル
		Buy_Globe,				// ショップグローブ
		Buy_Stone,				// ショップオーブ
		Buy_Expend,				// ショップ消費アイテム
		Buy_Grimoire,			// ショップ本
		Sell_Globe,				// 売却グローブ
		Sell_Stone,				// 売却オーブ
		Sell_Expend,			// 売却消費アイテム
		Unequip,				// 外すだけのもの
		Num,
	}
	/// <summary>
	/// Each value is an index into m_DispObj. Font_Param1 to Font_Param7 must stay consecutive
	/// because getUsableFontDispObject walks that range as a pool.
	/// </summary>
	private enum DispObjID
	{
		Invalid = -1,
		Panel_Common = 0,
		Panel_Unequip,
		Spr_Bg,
		Spr_Icon,
		Spr_SpIcon,
		Spr_Lv,
		Spr_HaveNum,
		Spr_NewIcon,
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

	private DispObject[]	m_DispObj;
	private Type			m_Type				= Type.Invalid;
	/// <summary>
	/// The row's own item: setItemData copies into it, getItemData overwrites it for globe, stone
	/// and expend types, and setup clears it for Unequip.
	/// </summary>
	private ItemData		m_ItemData			= new ItemData();
	private SkillID			m_SkillID			= SkillID.Invalid;
	private bool			m_bVisibleHaveNum;

	public UiObject_Common( TelvefenUiObjectBase parent, int idx ) : base( parent, idx )
	{
		// none
	}

	//------------------------------------------------------------------
	// TelvefenUiObjectBase
	//------------------------------------------------------------------
	public override void onInit()
	{
		base.onInit();

		// All objects start at offset 0,0 with placeholder sprites, and setup gives each one its
		// real sprite, text and offset. onInit must run before reset, onUpdate or onRender.
		m_DispObj = new DispObject[(int)DispObjID.Num];
		for ( int i = 0; i < m_DispObj.Length; i++ ) {
			m_DispObj[i] = new DispObject();
		}

		// リストアイテム
		m_DispObj[(int)DispObjID.Panel_Common].onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CommonItemPanel, 0, 0, LIST_ITEM_W, LIST_ITEM_H );
		m_DispObj[(int)DispObjID.Panel_Unequip].onInit_Panel( SpriteListID.Main_Interface_1, Panel.Type.CommonButtonA, 0, 0, LIST_ITEM_W, LIST_ITEM_H );
		m_DispObj[(int)DispObjID.Spr_Bg].onInit_Sprite( SpriteListID.Main_Interface_1, 639, 0, 0 );
		m_DispObj[(int)DispObjID.Spr_Icon].onInit_Sprite( SpriteListID.Main_Interface_1, 852, 0, 0 );
		m_DispObj[(int)DispObjID.Spr_SpIcon].onInit_Sprite( SpriteListID.Main_Interface_1, 641, 0, 0 );
		m_DispObj[(int)DispObjID.Spr_Lv].onInit_Sprite( SpriteListID.Main_Interface_1, 783, 0, 0 );
		m_DispObj[(int)DispObjID.Spr_HaveNum].onInit_Sprite( SpriteListID.Main_Interface_1, 932, 0, 0 );
		m_DispObj[(int)DispObjID.Spr_NewIcon].onInit_Sprite( SpriteListID.Main_Interface_1, 623, 0, 0 );
		m_DispObj[(int)DispObjID.Font_Name].onInit_Font( SpriteListID.Main_Font24_1, FontType.S22, true, 0, 0 );
		m_DispObj[(int)DispObjID.Font_Param1].onInit_Font( SpriteListID.Main_Font24_1, FontType.S22, true, 0, 0 );
		m_DispObj[(int)DispObjID.Font_Param2].onInit_Font( SpriteListID.Main_Font24_1, FontType.S22, true, 0, 0 );
		m_DispObj[(int)DispObjID.Font_Param3].onInit_Font( SpriteListID.Main_Font24_1, FontType.S22, true, 0, 0 );
		m_DispObj[(int)DispObjID.Font_Param4].onInit_Font( SpriteListID.Main_Font24_1, FontType.S22, true, 0, 0 );
		m_DispObj[(int)DispObjID.Font_Param5].onInit_Font( SpriteListID.Main_Font24_1, FontType.S22, true, 0, 0 );
		m_DispObj[(int)DispObjID.Font_Param6].onInit_Font( SpriteListID.Main_Font24_1, FontType.S22, true, 0, 0 );
		m_DispObj[(int)DispObjID.Font_Param7].onInit_Font( SpriteListID.Main_Font24_1, FontType.S22, true, 0, 0 );
	}

	public override void onExit()
	{
		if ( m_DispObj != null ) {
			for ( int i = 0; i < m_DispObj.Length; i++ ) {
				if ( m_DispObj[i] != null ) {
					m_DispObj[i].onExit();
					m_DispObj[i] = null;
				}
			}
			m_DispObj = null;
		}
		base.onExit();
	}

	public override void onUpdate()
	{
		// With alpha exactly zero the position update is skipped, so a hidden row keeps its last
		// position until alpha rises again.
		if ( m_Alpha == 0.0f ) {
			return;
		}

		// 計算した座標を設定
		float x = m_Pos.X + m_PosOffset.X;
		float y = m_Pos.Y + m_PosOffset.Y;
		// Every object gets the same row position, alpha and colour each frame, so m_Color
		// replaces any per-object colour.
		for ( int i = 0; i < m_DispObj.Length; i++ ) {
			if ( m_DispObj[i] != null ) {
				m_DispObj[i].setPos( x, y );
				m_DispObj[i].setAlpha( m_Alpha );
				m_DispObj[i].setColor( m_Color );
			}
		}
	}

	public override void onRender()
	{
		if ( m_Alpha == 0.0f ) {
			return;
		}

		for ( int i = 0; i < m_DispObj.Length; i++ ) {
			if ( m_DispObj[i] != null )
			{m_DispObj[i].onRender();}
		}
	}

	public void setType( Type type )
	{
		m_Type = type;
	}

	public Type getType()
	{
		return m_Type;
	}

	public void setItemData( ItemData itemdata )
	{
		m_ItemData.copy( itemdata );
	}

	public void setSkillID( SkillID skill_id )
	{
		m_SkillID = skill_id;
	}

	public void setVisibleHaveNumFlag( bool bVisibleHaveNum )
	{
		m_bVisibleHaveNum = bVisibleHaveNum;
	}

	/// <summary>
	/// Call this after setType and after setItemData or setSkillID. Hiding everything first matters
	/// because getUsableFontDispObject hands out the first hidden parameter font; without unset, a
	/// second setup would find the slots still visible from the last one.
	/// </summary>
	public void reset()
	{
		// いったん解除
		unset();

		// 再設定
		setup();
	}

	/// <summary>
	/// Owned and sell globe and stone rows reload from the player's list at index m_ObjectID.
	/// Expend rows rebuild the item with ID 131 + m_ObjectID, so object 2 gives ID 133. Buy and
	/// Unequip rows return what setItemData stored, and Skill or Invalid return null. The result is
	/// this row's own m_ItemData, not a copy.
	/// </summary>
	public ItemData getItemData()
	{
		// アイテムデータを取得
		ItemData itemdata = null;
		switch ( m_Type ) {
			case Type.Have_Globe:
			case Type.Sell_Globe:
				ItemList itemlist_globe = PlayData.getItemList( ItemType.GLOBE );
				m_ItemData.copy( itemlist_globe.getItemDataFromIndex( m_ObjectID ) );
				itemdata = m_ItemData;
				break;
			case Type.Have_Stone:
			case Type.Sell_Stone:
				ItemList itemlist_stone = PlayData.getItemList( ItemType.STONE );
				m_ItemData.copy( itemlist_stone.getItemDataFromIndex( m_ObjectID ) );
				itemdata = m_ItemData;
				break;
			case Type.Have_Expend:
			case Type.Sell_Expend:
				m_ItemData.clear();
				m_ItemData.setItemID( (ItemID)(131 + m_ObjectID) );
				itemdata = m_ItemData;
				break;

			case Type.Buy_Globe:
			case Type.Buy_Stone:
			case Type.Buy_Expend:
			case Type.Buy_Grimoire:
				itemdata = m_ItemData;
				break;

			case Type.Unequip:
				itemdata = m_ItemData;
				break;
		}

		return itemdata;
	}

	public SkillID getSkillID()
	{
		return m_SkillID;
	}

	/// <summary>
	/// Assumes unset ran first. It fills the background and then the fields for the type; anything
	/// not touched here stays hidden.
	/// </summary>
	private void setup()
	{
		DispObject dispobj;

		// 背景
		if ( m_Type == Type.Have_Stone || m_Type == Type.Buy_Stone || m_Type == Type.Sell_Stone ||
			 m_Type == Type.Have_Expend || m_Type == Type.Buy_Expend || m_Type == Type.Buy_Grimoire || m_Type == Type.Sell_Expend ) {
			dispobj = getDispObject( DispObjID.Panel_Common );
			dispobj.setVisible( true );
		}
		else if ( m_Type == Type.Unequip ) {
			dispobj = getDispObject( DispObjID.Panel_Unequip );
			dispobj.setVisible( true );
		}
		else {
			int resid = -1;
			switch ( m_Type ) {
				case Type.Have_Globe:
				case Type.Buy_Globe:
				case Type.Sell_Globe:
					resid = 639;
					break;
				case Type.Skill:
					resid = 640;
					break;
			}

			// Globe rows use background sprite 639 and skill rows 640.
			dispobj = getDispObject( DispObjID.Spr_Bg );
			dispobj.getSprite().setFromSpriteDataID( resid );
			dispobj.setPosOffset( 0, 0 );
			dispobj.setVisible( true );
		}

		// 共通情報
		switch ( m_Type ) {
			case Type.Have_Globe:
			case Type.Have_Stone:
			case Type.Have_Expend:
			case Type.Buy_Globe:
			case Type.Buy_Stone:
			case Type.Buy_Expend:
			case Type.Buy_Grimoire:
			case Type.Sell_Globe:
			case Type.Sell_Stone:
			case Type.Sell_Expend:
				ItemData itemdata = getItemData();
				DBItemData dbitemdata = itemdata.getDB();
				// Without a database entry, only the background is shown.
				if ( dbitemdata != null ) {

					// 名前
					dispobj = getDispObject( DispObjID.Font_Name );
					dispobj.getFont().setText( itemdata.getItemName() );
					dispobj.setPosOffset( 80, 6 );
					dispobj.setVisible( true );

					// アイコン
					dispobj = getDispObject( DispObjID.Spr_Icon );
					dispobj.getSprite().setFromSpriteDataID( dbitemdata.m_SpriteDataID );
					dispobj.setPosOffset( 44,		44 );
					dispobj.setVisible( true );

					// グローブ
					if ( m_Type == Type.Have_Globe || m_Type == Type.Buy_Globe || m_Type == Type.Sell_Globe ) {
						// 攻撃値
						dispobj = getUsableFontDispObject();
						dispobj.getFont().setText( string.Format( "{0,3}", itemdata.getGlobeAttack() ) );
						dispobj.setPosOffset( 159, 31 );
						dispobj.setVisible( true );
						// Numeric fields switch back to non-proportional after
						// getUsableFontDispObject made them proportional, so padded digits keep a
						// fixed width.
						dispobj.getFont().setProportionalFlag( false );

						// ストーンスロット数
						dispobj = getUsableFontDispObject();
						dispobj.getFont().setText( string.Format( "{0,1}", itemdata.getGlobeStoneSlot() ) );
						dispobj.setPosOffset( 342, 31 );
						dispobj.setVisible( true );
						dispobj.getFont().setProportionalFlag( false );

						// スキル発動率
						for ( int i = 0; i < 4; i++ ) {
							dispobj = getUsableFontDispObject();
							dispobj.getFont().setText( itemdata.getGlobeSkillRate( (ActionGrade)i ).ToString( "F2" ) );
							// Rates sit 78 pixels apart, at x = 113, 191, 269 and 347 for G1 to
							// G4, and stay proportional.
							dispobj.setPosOffset( 113 + 78 * i, 55 );
							dispobj.setVisible( true );
						}

						// スペシャルステータス
						DBItemData.ParamGlobe param_globe = dbitemdata.getParamGlobe();
						// The special-status icon appears only when the globe has a special status
						// type.
						if ( param_globe.m_SpStatusType != SpStatusType.Invalid ) {
							dispobj = getDispObject( DispObjID.Spr_SpIcon );
							dispobj.setPosOffset( 367, 30 );
							dispobj.setVisible( true );
						}
					}

					// 値段
					if ( m_Type == Type.Buy_Globe || m_Type == Type.Buy_Stone || m_Type == Type.Buy_Expend || m_Type == Type.Buy_Grimoire ||
						 m_Type == Type.Sell_Globe || m_Type == Type.Sell_Stone || m_Type == Type.Sell_Expend ) {
						// Sell rows show a tenth of the price, truncated, so 1234 becomes 123.4
						// and then 123. {0,5} pads the number to five characters before the
						// currency sign.
						int val = m_ItemData.getPrice();
						if ( m_Type == Type.Sell_Globe || m_Type == Type.Sell_Stone || m_Type == Type.Sell_Expend ) {
							val = (int)((float)val * 0.1f);	// 売却価格 = 通常の10%
						}

						dispobj = getUsableFontDispObject();
						dispobj.getFont().setText( string.Format( "{0,5}＄", val ) );
						dispobj.setPosOffset( 326, 6 );
						dispobj.setVisible( true );
						dispobj.getFont().setProportionalFlag( false );
					}

					// オーブ
					if ( m_Type == Type.Have_Stone || m_Type == Type.Buy_Stone || m_Type == Type.Sell_Stone ) {
						DBItemData.ParamStone param_stone = dbitemdata.getParamStone();
						// The stone's info text is a format string for its special-status type,
						// filled in with the stone's value.
						string info = DBParam.getSpStatusInfo( param_stone.m_SpStatusType );
						dispobj = getUsableFontDispObject();
						dispobj.getFont().setText( string.Format( info, itemdata.getStoneSpStatusValue() ) );
						dispobj.setPosOffset( 80, 31 );
						dispobj.setVisible( true );
					}

					// 消費アイテム
					if ( m_Type == Type.Have_Expend || m_Type == Type.Buy_Expend || m_Type == Type.Sell_Expend ) {
					
						DBItemData.ParamExpend param_expend = dbitemdata.getParamExpend();
						dispobj = getUsableFontDispObject();
						// The item's info text is used as a format string, with HP recovery as {0}
						// and MP recovery as {1}.
						dispobj.getFont().setText( string.Format( dbitemdata.m_Info, param_expend.m_RecoveryHp, param_expend.m_RecoveryMp ) );
						dispobj.setPosOffset( 80,31 );
						dispobj.setVisible( true );
					}

					// グリモワール
					if ( m_Type == Type.Buy_Grimoire ) {
						dispobj = getUsableFontDispObject();
						dispobj.getFont().setText( dbitemdata.m_Info );
						dispobj.setPosOffset( 80,31 );
						dispobj.setVisible( true );
					}

					// 所持数
					if ( m_Type == Type.Have_Expend || m_Type == Type.Buy_Expend || m_Type == Type.Sell_Expend ) {
						// The item ID is first mapped to its expend item ID. The count sprite is
						// 932 plus the number held, so holding 3 selects sprite 935.
						int val = PlayData.getExpendItemHaveNum( PlayData.getExpendItemIDFromItemID( m_ItemData.getItemID() ) );
						dispobj = getDispObject( DispObjID.Spr_HaveNum );
						dispobj.getSprite().setFromSpriteDataID( 932 + val );
						dispobj.setPosOffset( 71, 17 );
						dispobj.setVisible( true );
					}

					// グリモワールのレベル
					if ( m_Type == Type.Buy_Grimoire ) {
						DBItemData.ParamGrimoire param_grimoire = dbitemdata.getParamGrimoire();
						dispobj = getDispObject( DispObjID.Spr_Lv );
						// Level 1 selects sprite 783, level 2 selects 784, and so on.
						dispobj.getSprite().setFromSpriteDataID( 783 + param_grimoire.m_SkillLevel - 1 );
						dispobj.setPosOffset( 54,52 );
						dispobj.setVisible( true );
					}

					// Newフラグ
					bool newflag = false;
					dispobj = getDispObject( DispObjID.Spr_NewIcon );
					switch ( m_Type ) {
						case Type.Have_Globe:
						case Type.Have_Stone:
						case Type.Have_Expend:
						case Type.Sell_Globe:
						case Type.Sell_Stone:
						case Type.Sell_Expend:
							newflag = m_ItemData.getNewFlag();
							break;
					}
					dispobj.setPosOffset( 26, 16 );
					dispobj.setVisible( newflag );
				}
				break;

			case Type.Skill:
				DBSkillData dbskilldata = DBParam.getSkillData( m_SkillID );
				if ( dbskilldata != null ) {
					// The attack shown is main plus sub attack from the skill's object data, so 20
					// + 5 shows " 25".
					DBObjectData dbobjectdata = DBParam.getObjectData( dbskilldata.m_ObjectID );

					// 名前
					dispobj = getDispObject( DispObjID.Font_Name );
					dispobj.getFont().setText( dbskilldata.m_Name );
					dispobj.setPosOffset( 80, 6 );
					dispobj.setVisible( true );

					// アイコン
					dispobj = getDispObject( DispObjID.Spr_Icon );
					dispobj.getSprite().setFromSpriteDataID( dbskilldata.m_SpriteDataID );
					dispobj.setPosOffset( 44,		44 );
					dispobj.setVisible( true );

					// Level
					dispobj = getDispObject( DispObjID.Spr_Lv );
					dispobj.getSprite().setFromSpriteDataID( 783 + dbskilldata.m_Level - 1 );
					dispobj.setPosOffset( 54,		52 );
					dispobj.setVisible( true );

					// 攻撃値
					dispobj = getUsableFontDispObject();
					dispobj.getFont().setText( string.Format( "{0,3}", dbobjectdata.m_Attack_Main + dbobjectdata.m_Attack_Sub ) );
					dispobj.setPosOffset( 159, 31 );
					dispobj.setVisible( true );
					dispobj.getFont().setProportionalFlag( false );

					// 必要MP
					dispobj = getUsableFontDispObject();
					dispobj.getFont().setText( string.Format( "{0,3}", dbskilldata.m_UseMP ) );
					dispobj.setPosOffset( 295, 31 );
					dispobj.setVisible( true );
					dispobj.getFont().setProportionalFlag( false );

					// 情報
					dispobj = getUsableFontDispObject();
					dispobj.getFont().setText( dbskilldata.m_Info1 );
					dispobj.setPosOffset( 80, 55 );
					dispobj.setVisible( true );
				}
				break;

			case Type.Unequip:
				dispobj = getDispObject( DispObjID.Font_Name );
				dispobj.getFont().setText( DBParam.getText( TextID.UnequipStone ) );
				dispobj.setPosOffset( 128, 29 );
				dispobj.setVisible( true );
				break;
		}

		// Cleared only after the label is set, so getItemData then returns the cleared item for
		// this row.
		if ( m_Type == Type.Unequip ) {
			m_ItemData.clear();
		}
	}

	private void unset()
	{
		// アイテム情報
		for ( int i = 0; i < m_DispObj.Length; i++ ) {
			m_DispObj[i].setVisible( false );
		}
	}

	private DispObject getDispObject( DispObjID do_id )
	{
		return m_DispObj[(int)do_id];
	}

	/// <summary>
	/// Returns the first hidden font from Font_Param1 to Font_Param7, reset to proportional, or
	/// null when all seven are visible. Because the caller sets each one visible, successive calls
	/// within one setup take the slots in order.
	/// </summary>
	private DispObject getUsableFontDispObject()
	{
		for ( int i = (int)DispObjID.Font_Param1; i <= (int)DispObjID.Font_Param7; i++ ) {
			if ( !m_DispObj[i].isVisible() ) {
				m_DispObj[i].getFont().setProportionalFlag( true );
				return m_DispObj[i];
			}
		}
		return null;
	}
}
