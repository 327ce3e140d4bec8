/*
 * Decodes one 20-byte sprite definition from a database byte image: texture rectangle, display
 * size, draw offset, sprite-list ID and a horizontal-flip flag. Its define string is looked up in
 * the database by index.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

//スプライトデータ構造体
public class DBSpriteData {
	
	public	SpriteListID	m_SprListID = SpriteListID.Invalid;
	
	public	string			m_DefineString = "";
	public	bool			m_bFlipH;
	public	short			m_TexU;
	public	short 			m_TexV;
	public	short 			m_TexW;
	public	short 			m_TexH;
	public	short 			m_DispW;
	public	short 			m_DispH;
	public	short 			m_OffsetX;
	public	short 			m_OffsetY;

	public	DBSpriteData( TelvefenDatabase db , byte[] bytes , int offset  ){
		// Layout is an S16 string index, an S8 list ID, an S8 flip flag, then eight S16 fields,
		// for 2 + 1 + 1 + 16 = 20 bytes; offset is a local copy.
		short def_num  = TelvefenUtility.BytesToS16(bytes,offset); offset+=2;
		sbyte listid   = TelvefenUtility.BytesToS8 (bytes,offset); offset++;
		sbyte flip_ind = TelvefenUtility.BytesToS8 (bytes,offset); offset++;
		
		m_TexU    = TelvefenUtility.BytesToS16(bytes,offset); offset+=2;
		m_TexV    = TelvefenUtility.BytesToS16(bytes,offset); offset+=2;
		m_TexW    = TelvefenUtility.BytesToS16(bytes,offset); offset+=2;
		m_TexH    = TelvefenUtility.BytesToS16(bytes,offset); offset+=2;
		m_DispW   = TelvefenUtility.BytesToS16(bytes,offset); offset+=2;
		m_DispH   = TelvefenUtility.BytesToS16(bytes,offset); offset+=2;
		m_OffsetX = TelvefenUtility.BytesToS16(bytes,offset); offset+=2;
		m_OffsetY = TelvefenUtility.BytesToS16(bytes,offset); offset+=2;
		
		// The string is resolved after every field is read, so the lookup does not depend on
		// offset.
		db.getString( ref m_DefineString , def_num );
		
		// The signed byte is cast directly to the enum, with no range check.
		m_SprListID = (SpriteListID)listid;
		// Any nonzero flag byte means flipped, not only 1.
		m_bFlipH    = (flip_ind==0)?false:true;
	}

}
