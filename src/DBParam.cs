/*
 * Loads the game's binary databases into static tables and answers lookups by id. onInit calls
 * readDatabase once per table. For each table it builds a path, using a per-language folder for
 * localized tables, opens the file and cuts its image into fixed-size records. Each record class
 * parses its own record from a given offset. The item-text and skill-text passes add text to
 * records that are already loaded, so they must run after their data tables. Getters check the id
 * against a bound and return null, "INVALID", -1 or ItemID.Invalid when it is out of range.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;

public class DBParam 
{
	/// <summary>
	/// Selects which static table readDatabase fills. onInit passes every member except Invalid and
	/// Num.
	/// </summary>
	enum Type
	{
		Invalid = -1,

		Font_16 = 0,
		Font_22,
		SeData,
		BgmData,
		Text,
		ObjectData,
		ItemData,
		ItemText,
		SpStatusData,
		SkillData,
		SkillText,
		SpriteData,
		AnimData,
		MapData,
		ShopData,

		Num,
	};
	
	/// <summary>
	/// Each table below stays null until onInit reads it and is indexed by record position in its
	/// file. Getters hand out the stored elements themselves, so all callers share the same record
	/// instances.
	/// </summary>
	private static TelvefenFontData[]	m_FontData16;			//!< フォントデータ(16dot)
	private static TelvefenFontData[]	m_FontData22;			//!< フォントデータ(22dot)
	private static DBSeData[]		m_SeData;				//!< SEデータ
	private static DBBgmData[]		m_BgmData;				//!< BGMデータ
	private static DBTextData[]		m_TextData;				//!< テキストデータ
	private static DBObjectData[]	m_ObjData;				//!< オブジェクトデータ
	private static DBItemData[]		m_ItemData;				//!< アイテムデータ
	private static DBSpStatusData[]	m_SpStatusData;			//!< 特殊状態データ
	private static DBSkillData[]	m_SkillData;			//!< スキルデータ
	private static DBSpriteData[]	m_SpriteData;			//!< テクスチャ
	private static DBAnimData[]		m_AnimData;				//!< アニメーションデータ
	private static DBMapData[]		m_MapData;				//!< マップデータ
	private static DBShopData[]		m_ShopData;				//!< ショップデータ

	
	/// <summary>
	/// Order matters: ItemText follows ItemData and SkillText follows SkillData, because those
	/// passes write into arrays made by the earlier ones. Localized tables take the language that
	/// is configured at the moment this runs.
	/// </summary>
	public static void onInit()
	{
		readDatabase(DBParam.Type.Font_16,		false, "db_font_data_16.idb");
		readDatabase(DBParam.Type.Font_22,		true,  "db_font_data_22.idb");
		readDatabase(DBParam.Type.SeData,		false, "db_se_data.idb");
		readDatabase(DBParam.Type.BgmData,		false, "db_bgm_data.idb");
		readDatabase(DBParam.Type.Text,			true,  "db_text.idb");
		readDatabase(DBParam.Type.ObjectData,	false, "db_object_data.idb");
		readDatabase(DBParam.Type.ItemData,		false, "db_item_data.idb");
		readDatabase(DBParam.Type.ItemText,		true,  "db_item_text.idb");
		readDatabase(DBParam.Type.SpStatusData,	true,  "db_sp_status_data.idb");
		readDatabase(DBParam.Type.SkillData,	false, "db_skill_data.idb");
		readDatabase(DBParam.Type.SkillText,	true,  "db_skill_text.idb");
		readDatabase(DBParam.Type.SpriteData,	false, "db_sprite_data.idb");
		readDatabase(DBParam.Type.AnimData,		false, "db_anim_data.idb");
		readDatabase(DBParam.Type.MapData,		false, "db_map_data.idb");
		readDatabase(DBParam.Type.ShopData,		false, "db_shop_data.idb");
	}
	
	public static void onExit()
	{
	}
	

	/// <summary>
	/// データベースに登録されているフォントのデータ配列を取得
	/// </summary>
	/// <param name="font_type"> フォントの種類</param>
	/// <returns>フォントのデータ配列</returns>
	public static TelvefenFontData[] getFontDataArray( FontType font_type )
	{
		FontType	type = font_type;
		
		switch( type )
		{
		case FontType.S16:
			return m_FontData16;
		case FontType.S22:
			return m_FontData22;
		default:
			break;
		}
		
		// Any FontType other than S16 and S22 yields null.
		return null;
	}

	
	/// <summary>
	/// データベースに登録されているSEのデータを取得
	/// </summary>
	/// <param name="se_id">SEのID</param>
	/// <returns>SEのデータ</returns>
	public static DBSeData getSeData( SeID se_id )
	{
		// The enum's integer value is the array index. Ids below zero or past the loaded record
		// count return null instead of throwing. The table must already be loaded by onInit, since
		// Length is read without a null check; the getters below follow the same pattern.
		if( (int)se_id >= 0 && (int)se_id < m_SeData.Length)
		{
			return m_SeData[(int)se_id];
		}
		
		return null;
	}
	
	/// <summary>
	/// データベースに登録されているBGMのデータを取得
	/// </summary>
	/// <param name="bgm_id">BGMのID</param>
	/// <returns>BGMのデータ</returns>
	public static DBBgmData getBgmData( BgmID bgm_id )
	{
		if( (int)bgm_id >= 0 && (int)bgm_id < m_BgmData.Length)
		{
			return m_BgmData[(int)bgm_id];
		}
		
		return null;
	}

	/// <summary>
	/// データベースに登録されているテキストのデータを取得
	/// </summary>
	/// <param name="txt_id">テキストのID</param>
	/// <returns>テキストのデータ</returns>
	public static DBTextData getTextData( TextID txt_id )
	{
		if( (int)txt_id >= 0 && (int)txt_id < m_TextData.Length)
		{
			return m_TextData[(int)txt_id];
		}
		
		return null;
	}
	
	/// <summary>
	/// テキストデータベースに登録されているテキストのデータを取得
	/// </summary>
	/// <param name="txt_id">テキストのID</param>
	/// <returns> テキスト </returns>
	public static string getText( TextID txt_id )
	{
		// Returns null when the id is out of range; otherwise it returns the text loaded from the
		// language folder chosen during onInit.
		DBTextData	d = getTextData(txt_id);
		
		if( d != null )
		{
			return d.m_Text;
		}
	
		return null;
	}
	
	/// <summary>
	/// データベースに登録されているオブジェクトデータを取得
	/// </summary>
	/// <param name="obj_id">オブジェクトのID</param>
	/// <returns>オブジェクトデータ</returns>
	public static DBObjectData getObjectData( int obj_id )
	{
		if( obj_id >= 0 && obj_id < m_ObjData.Length)
		{
			return m_ObjData[obj_id];
		}
		
		return null;
	}
	
	/// <summary>
	/// オブジェクトデータベースに登録されているオブジェクトのファイル名を取得
	/// </summary>
	/// <param name="obj_id">オブジェクトのID</param>
	/// <returns> 定義文字列 </returns>
	public static string getObjectDataDefineString( int obj_id )
	{
		if( obj_id >= 0 && obj_id < m_ObjData.Length)
		{
			return m_ObjData[obj_id].m_DefineString;
		}
		
		// Out-of-range ids give the literal "INVALID" rather than null, so the result is never
		// null for a bad id.
		return "INVALID";
	}
	
	
	/// <summary>
	/// オブジェクト定義文字列からオブジェクトID取得
	/// </summary>
	/// <param name="def_str">オブジェクト定義文字列</param>
	/// <returns> オブジェクトID </returns>
	public static int getObjectIDFromDefineString( string def_str )
	{
		// Stays -1 when no record matches, including when the table is empty.
		int	obj_id = -1;
		
		// 総当りで探す
		for( int i = 0; i < m_ObjData.Length; i++ )
		{
			// String == compares contents. The search stops at the first match, so a define string
			// that occurs twice resolves to the lower index.
			if( def_str == m_ObjData[i].m_DefineString )
			{
				obj_id = i;
				break;
			}
		}
		
		return obj_id;
	}
	
	/// <summary>
	/// データベースに登録されているオブジェクトのパラメータを更新
	/// </summary>
	/// <param name="diffType">難易度タイプ</param>
	public static void updateDifficultyData( DifficultyType diffType )
	{
		// Passes the same difficulty to each loaded object record in index order. The records
		// change in place, and what changes is decided by DBObjectData.
		for( int i = 0; i < m_ObjData.Length; i++ )
		{
			m_ObjData[i].updateDifficultyData( diffType );
		}
	}
	
	/// <summary>
	/// データベースに登録されているアイテムのデータを取得
	/// </summary>
	/// <param name="item_id">アイテムのID</param>
	/// <returns>アイテムのデータ</returns>
	public static DBItemData getItemData( ItemID item_id )
	{
		// Unlike the other getters, this one also covers the unloaded case: before ItemData is
		// read it returns null instead of failing on Length.
		if( m_ItemData == null ) return null;
		
		if( (int)item_id >= 0 && (int)item_id < m_ItemData.Length)
		{
			return m_ItemData[(int)item_id];
		}
		
		return null;
	}
	
	/// <summary>
	/// アイテムデータベースに登録されている、タイプ以外有効なデータの個数を取得
	/// </summary>
	/// <param name="item_type">アイテムタイプ</param>
	/// <returns>アイテムデータの個数</returns>
	public static int getItemKindNum( ItemType item_type )
	{
		int			num = 0;
		DBItemData	d;
		
		// Scans the fixed id range 0 to 210 rather than the loaded length. The result of
		// getItemData is used without a null check, so every id in that range is expected to have
		// a loaded record. Records whose m_bValid is false are skipped before the type test.
		for( short i = 0; i < 211; i++ )
		{
			d = getItemData( (ItemID)i );
			
			if( d.m_bValid == false ) continue;
			if( item_type != d.m_ItemType ) continue;
			
			num++;
		}
	
		return num;
	}
	
	/// <summary>
	/// アイテムデータベースに登録されている、タイプ、ランク有効なデータの個数を取得
	/// </summary>
	/// <param name="item_type">アイテムタイプ</param>
	/// <param name="item_rank">アイテムランク</param>
	/// <returns>アイテムデータの個数</returns>
	public static int getItemKindNum( ItemType item_type, ItemRank item_rank )
	{
		int			num = 0;
		DBItemData	d;
		
		for( short i = 0; i < 211; i++ )
		{
			d = getItemData( (ItemID)i );
			
			if( d.m_bValid == false ) continue;
			if( d.m_ItemType != item_type ) continue;
			// Type and rank must both match. For example, with three valid items of the type, one
			// of which has the given rank, the count is 1.
			if( d.m_ItemRank != item_rank ) continue;
			
			num++;
		}
	
		return num;
	}
	
	/// <summary>
	/// アイテムデータベースに登録されている、有効なID取得
	/// </summary>
	/// <param name="item_type">アイテムタイプ</param>
	/// <param name="idx">番号</param>
	/// <returns>アイテムID</returns>
	public static ItemID getItemDataID( ItemType item_type, int idx )
	{
		int	cnt = 0;
		DBItemData	d;
		
		for( short i = 0; i < 211; i++ )
		{
			d = getItemData( (ItemID)i );
			
			if( d.m_bValid == false ) continue;
			if( item_type != d.m_ItemType ) continue;
			
			// idx is a zero-based position among the matching valid items in id order. If ids 3, 7
			// and 12 match, idx 0 gives 3 and idx 2 gives 12. Idx 3, or any negative idx, falls
			// through to ItemID.Invalid.
			if(cnt == idx) return (ItemID)i;
			
			cnt++;
		}
	
		return ItemID.Invalid;
	}
	
	/// <summary>
	/// アイテムデータベースに登録されている、有効なID取得
	/// </summary>
	/// <param name="item_type">アイテムタイプ</param>
	/// <param name="item_rank">アイテムランク</param>
	/// <param name="idx">番号</param>
	/// <returns>アイテムID</returns>
	public static ItemID getItemDataID( ItemType item_type, ItemRank item_rank, int idx )
	{
		int	cnt = 0;
		DBItemData	d;
		
		for( short i = 0; i < 211; i++ )
		{
			d = getItemData( (ItemID)i );
			
			if( d.m_bValid == false ) continue;
			if( d.m_ItemType != item_type ) continue;
			if( d.m_ItemRank != item_rank ) continue;
			
			// Works like the two-argument overload, with rank as an extra filter. cnt counts only
			// records that pass all three tests.
			if(cnt == idx) return (ItemID)i;
			
			cnt++;
		}
	
		return ItemID.Invalid;
	}
	
	/// <summary>
	/// データベースに登録されている特殊状態データを取得
	/// </summary>
	/// <param name="type">特殊状態の種類</param>
	/// <returns>特殊状態データ</returns>
	public static DBSpStatusData getSpStatusData( SpStatusType type )
	{
		if( (int)type >= 0 && (int)type < m_SpStatusData.Length)
		{
			return m_SpStatusData[(int)type];
		}
		
		return null;
	}
	
	/// <summary>
	/// 特殊状態データベースに登録されている特殊状態のInfo文字列を取得
	/// </summary>
	/// <param name="type">特殊状態の種類</param>
	/// <returns>特殊状態のInfo文字列</returns>
	public static string getSpStatusInfo( SpStatusType type )
	{
		// Returns null when the type is outside the loaded table; otherwise it returns the
		// record's info string.
		DBSpStatusData	d = getSpStatusData(type);
		
		if( d != null )
		{
			return d.m_Info;
		}
		
		return null;
	}
	
	/// <summary>
	/// データベースに登録されているスキルデータを取得
	/// </summary>
	/// <param name="skill_id">スキルのID</param>
	/// <returns>スキルデータ</returns>
	public static DBSkillData getSkillData( SkillID skill_id )
	{
		// Accepts only ids 0 to 35, a fixed bound rather than the loaded record count.
		if ((int)skill_id > -1 && (int)skill_id < 36)
		{
			return m_SkillData[(int)skill_id];
		}
		
		return null;
	}
	
	/// <summary>
	/// テクスチャデータベースに登録されているテクスチャのデータを取得
	/// </summary>
	/// <param name="spr_id">テクスチャのID</param>
	/// <returns>テクスチャデータ</returns>
	public static DBSpriteData getSpriteData( int spr_id )
	{
		if( spr_id >= 0 && spr_id < m_SpriteData.Length)
		{
			return m_SpriteData[spr_id];
		}
		
		return null;
	}
	
	/// <summary>
	/// テクスチャデータベースに登録されているテクスチャのファイル名を取得
	/// </summary>
	/// <param name="spr_id">テクスチャのID</param>
	/// <returns>定義文字列</returns>
	public static string getSpriteDataDefineString( int spr_id )
	{
		if( spr_id >= 0 && spr_id < m_SpriteData.Length)
		{
			return m_SpriteData[spr_id].m_DefineString;
		}
		
		return "INVALID";
	}
	
	/// <summary>
	/// アニメーションデータベースに登録されているアニメのデータを取得
	/// </summary>
	/// <param name="anim_id">アニメーションのID</param>
	/// <returns>アニメーションのデータ</returns>
	public static DBAnimData getAnimData( int anim_id )
	{
		if( anim_id >= 0 && anim_id < m_AnimData.Length)
		{
			return m_AnimData[anim_id];
		}
		
		return null;
	}
	
	/// <summary>
	/// アニメデータベースに登録されているアニメーションのファイル名を取得
	/// </summary>
	/// <param name="anim_id">アニメーションのID</param>
	/// <returns>定義文字列</returns>
	public static string getAnimDataDefineString( int anim_id )
	{
		if( anim_id >= 0 && anim_id < m_AnimData.Length)
		{
			return m_AnimData[anim_id].m_DefineString;
		}
		
		return "INVALID";
	}
	
	
	/// <summary>
	/// データベースに登録されているマップのデータを取得
	/// </summary>
	/// <param name="map_id">マップのID</param>
	/// <returns> マップのデータ </returns>
	public static DBMapData getMapData( MapID map_id )
	{
		// Two bounds apply: the fixed range 0 to 52 and the loaded record count, and an id must
		// pass both. For example, id 40 returns null if only 30 maps were loaded.
		if ((int)map_id > -1 && (int)map_id < 53)
		{
			if( (int)map_id >= 0 && (int)map_id < m_MapData.Length)
			{
				return m_MapData[(int)map_id];
			}
			
			return null;
		}
		
		return null;
	}
	
	/// <summary>
	/// データベースに登録されているマップの難易度データを取得
	/// </summary>
	/// <param name="map_id">マップのID</param>
	/// <param name="diff_type">難易度タイプ</param>
	/// <returns>難易度データ</returns>
	public static DBMapData.DifficultyData getMapDifficultyData( MapID map_id, DifficultyType diff_type )
	{
		DBMapData	d = getMapData( map_id );
		
		if( d != null )
		{
			// The difficulty's integer value indexes the record's per-difficulty array. When the
			// map id is invalid, null is returned and diff_type is never used.
			return d.m_DiffData[(int)diff_type];
		}
		
		return null;
	}
	
	/// <summary>
	/// 登録されているマップデータ個数を取得
	/// </summary>
	/// <returns> マップデータ個数 </returns>
	public static int getMapDataNum()
	{
		// This is the count of records read from the map file, which can differ from the fixed
		// bound used in getMapData.
		return m_MapData.Length;
	}
	
	
	/// <summary>
	/// ショップデータベースに登録されているショップラインナップのデータを取得
	/// </summary>
	/// <returns> ショップラインナップのデータ </returns>
	public static DBShopData getShopData( ShopLineupID sl_id )
	{
		if ((int)sl_id >= 0 && (int)sl_id < m_ShopData.Length)
		{
			return m_ShopData[(int)sl_id];
		}
		
		return null;
	}
	
	/// <summary>
	/// データベースデータを読み込み
	/// </summary>
	private static void readDatabase( Type type, bool bLocalize, string filename )
	{
		int		recordNum;			// データ数
		int		recordSize;			// データ1個のサイズ
		int		recordOfs;			// データ開始位置
		
		byte[]	imageData = null;

		string	filePath = null;
		TelvefenDatabase	inudb = null;
		
		LanguageID	lang;
		
		// 読み込むファイルパスを作成
		if( bLocalize )
		{
			lang = ConfigData.getLanguageID();

			filePath = "/Application/res/raw/database/" + lang.ToString() + "/" + filename;
		}
		else
		{
			filePath = "/Application/res/raw/database/" + filename;
		}
		
		// ファイルオープン
		inudb = new TelvefenDatabase();
		inudb.open( filePath );

		// Only table 0 of the file is used: its record count, its record size and its starting
		// offset within the shared image.
		imageData = inudb.getImage();
		
		recordNum = inudb.getRecordNum(0);
		recordSize = inudb.getRecordSize(0);
		recordOfs  = inudb.getImageOffset(0);
		
		// データをバイナリクラスに設定

		switch( type )
		{
		// Each case allocates recordNum entries and gives each record class the whole image plus
		// its own offset. Records are contiguous: with a start offset of 16 and a size of 32,
		// record 2 begins at 16 + 2*32 = 80.
		case Type.Font_16 :
			m_FontData16 = new TelvefenFontData[ recordNum ];
			for( int i = 0; i < m_FontData16.Length; i++ )
			{
				m_FontData16[i] = new TelvefenFontData( inudb, imageData, recordOfs );
				recordOfs += recordSize;
			}
			break;
		case Type.Font_22 :
			m_FontData22 = new TelvefenFontData[ recordNum ];
			for( int i = 0; i < m_FontData22.Length; i++ )
			{
				m_FontData22[i] = new TelvefenFontData( inudb, imageData, recordOfs );
				recordOfs += recordSize;
			}
			break;

		case Type.SeData :
			m_SeData = new DBSeData[ recordNum ];
			for( int i = 0; i < m_SeData.Length; i++ )
			{
				m_SeData[i] = new DBSeData( inudb, imageData, recordOfs );
				recordOfs += recordSize;
			}
			break;

		case Type.BgmData :
			m_BgmData = new DBBgmData[ recordNum ];
			for( int i = 0; i < m_BgmData.Length; i++ )
			{
				m_BgmData[i] = new DBBgmData( inudb, imageData, recordOfs );
				recordOfs += recordSize;
			}
			break;

		case Type.Text :
			m_TextData = new DBTextData[ recordNum ];
			for( int i = 0; i < m_TextData.Length; i++ )
			{
				m_TextData[i] = new DBTextData( inudb, imageData, recordOfs );
				recordOfs += recordSize;
			}
			break;

		case Type.ObjectData :
			m_ObjData = new DBObjectData[ recordNum ];
			for( int i = 0; i < m_ObjData.Length; i++ )
			{
				m_ObjData[i] = new DBObjectData( inudb, imageData, recordOfs );
				recordOfs += recordSize;
			}
			break;

		case Type.ItemData :
			m_ItemData = new DBItemData[ recordNum ];
			for( int i = 0; i < m_ItemData.Length; i++ )
			{
				m_ItemData[i] = new DBItemData( inudb, imageData, recordOfs );
				recordOfs += recordSize;
			}
			break;
			
		// Adds text to the existing item records instead of creating new ones, so ItemData must be
		// read first. The loop count comes from the item array, so the text file is expected to
		// hold one record per item in the same order.
		case Type.ItemText :
			for( int i = 0; i < m_ItemData.Length; i++ )
			{
				m_ItemData[i].setItemText( inudb, imageData, recordOfs );
				recordOfs += recordSize;
			}
			break;

		case Type.SpStatusData :
			m_SpStatusData = new DBSpStatusData[ recordNum ];
			for( int i = 0; i < m_SpStatusData.Length; i++ )
			{
				m_SpStatusData[i] = new DBSpStatusData( inudb, imageData, recordOfs );
				recordOfs += recordSize;
			}
			break;
			
		case Type.SkillData :
			m_SkillData = new DBSkillData[ recordNum ];
			for( int i = 0; i < m_SkillData.Length; i++ )
			{
				m_SkillData[i] = new DBSkillData( inudb, imageData, recordOfs );
				recordOfs += recordSize;
			}
			break;
			
		// Same pattern as ItemText: writes text into skill records that the SkillData pass
		// created, one text record per skill in order.
		case Type.SkillText :
			for( int i = 0; i < m_SkillData.Length; i++ )
			{
				m_SkillData[i].setSkillText( inudb, imageData, recordOfs );
				recordOfs += recordSize;
			}
			break;
			
		case Type.SpriteData :
			m_SpriteData = new DBSpriteData[ recordNum ];
			for( int i = 0; i < m_SpriteData.Length; i++ )
			{
				m_SpriteData[i] = new DBSpriteData( inudb, imageData, recordOfs );
				recordOfs += recordSize;
			}
			break;
			
		case Type.AnimData :
			m_AnimData = new DBAnimData[ recordNum ];
			for( int i = 0; i < m_AnimData.Length; i++ )
			{
				m_AnimData[i] = new DBAnimData( inudb, imageData, recordOfs );
				recordOfs += recordSize;
			}
			break;
			
		case Type.MapData :
			m_MapData = new DBMapData[ recordNum ];
			for( int i = 0; i < m_MapData.Length; i++ )
			{
				m_MapData[i] = new DBMapData( inudb, imageData, recordOfs );
				recordOfs += recordSize;
			}
			break;
			
		case Type.ShopData :
			m_ShopData = new DBShopData[ recordNum ];
			for( int i = 0; i < m_ShopData.Length; i++ )
			{
				m_ShopData[i] = new DBShopData( inudb, imageData, recordOfs );
				recordOfs += recordSize;
			}
			break;
		}

		// Closed only after every record is built; the record constructors are passed the open
		// database object.
		inudb.close();
	}
}
