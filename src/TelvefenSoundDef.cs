/*
 * Decodes fixed-layout sound database records. Each constructor reads its numeric fields from a
 * byte array starting at offset and turns two 16-bit string indices into text through
 * TelvefenDatabase.getString. An SE record takes 12 bytes: define-string index, file-name index,
 * category and channel count as 16-bit values, then a 4-byte float volume. A BGM record takes 8
 * bytes: the two indices and then the volume.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Imaging;

public class TelvefenSoundDef {
}



public class DBSeData {
	public short m_ChannelNum = 0; // チャンネルの個数
	public SeCategory  m_Category = SeCategory.Invalid;
	public float  m_Volume = 1.0f; // 全体SE音量調整
	public string m_DefineString = ""; // 定義ファイルにある文字列
	public string m_FileName = ""; // 実際のファイル名
	
	// コンストラクタ
	public DBSeData(TelvefenDatabase db, byte[] bytes, int offset) {
		// SE定義文字列
		int seString = TelvefenUtility.BytesToS16(bytes, offset); offset += 2;

		// SEファイル名文字列
		int fileString = TelvefenUtility.BytesToS16(bytes, offset); offset += 2;

		// SEカテゴリ
		short seCategory = TelvefenUtility.BytesToS16(bytes, offset); offset += 2;

		// チャンネル数
		this.m_ChannelNum = TelvefenUtility.BytesToS16(bytes, offset); offset += 2;
		
		// SE音量調整（パーセント）
		this.m_Volume = TelvefenUtility.BytesToF32(bytes, offset); offset += 4;

		// The strings are resolved after every numeric field has been read. offset is a by-value
		// copy, so the caller's offset does not move.
		db.getString(ref m_DefineString, seString);
		db.getString(ref m_FileName, fileString);

		// The raw 16-bit value is cast straight to SeCategory.
		m_Category = (SeCategory)seCategory;
	}
}




public class DBBgmData {
	public float  m_Volume = 1.0f; // 全体BGM音量調整
	public string m_DefineString = ""; // 定義ファイルにある文字列
	public string m_FileName = ""; // 実際のファイル名

	// コンストラクタ
	public DBBgmData(TelvefenDatabase db, byte[] bytes, int offset) {
		// BGM定義文字列
		int bgmString = TelvefenUtility.BytesToS16(bytes, offset); offset += 2;

		// BGMファイル名文字列
		int fileString = TelvefenUtility.BytesToS16(bytes, offset); offset += 2;

		// BGM音量調整（パーセント）
		this.m_Volume = TelvefenUtility.BytesToF32(bytes, offset); offset += 4;
		
		// Same string resolution as the SE record, after a two-index-plus-volume layout.
		db.getString(ref m_DefineString, bgmString);
		db.getString(ref m_FileName, fileString);
	}
}
