/*
 * Loads a whole database file into memory and parses its layout: a 16-byte header, one size and
 * count pair per database, the packed record blocks, then a pool of zero-terminated UTF-8 strings.
 * open creates the file object and calls procOpened, which reads the image and works out each
 * block's offset. The getters index into that parsed state, so open must run first. close drops
 * the image and the file object.
 */
using System.Text;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;

using Debug=Sce.PlayStation.Core.Utility.Debug;

/// <summary>
/// ファイルからデータベースを開いて、読み込み用の関数を提供する
/// </summary>
public class TelvefenDatabase
{
	/// <summary>
	/// Equals the 16-byte header length that procOpened steps over before the per-database entries.
	/// </summary>
	public const int RECORD_TOP_OFFSET = 16;

	private TelvefenFile m_File;		// ファイル操作オブジェクト
	public byte[] m_Image;		// 読み込まれたファイルイメージ

	private class Header
	{
		public int m_Identifier;
		public int m_Version;
		public int m_DBNum;
	}

	private class EachData
	{
		public int m_RecordSize;
		public int m_RecordNum;
		public int m_Offset;	// 各データベースの開始オフセット
	}

	private Header m_Header;			// ヘッダ部
	private EachData[] m_EachData;		// 各データベースの情報

	/// <summary>
	/// Byte position just after the last record block, where the string pool begins. getString
	/// offsets are relative to it.
	/// </summary>
	private int m_StringOffset;		// 文字列の開始オフセット



	//-----------------------
	// 基本制御
	//-----------------------
	public void open( string filename )
	{
		m_File = new TelvefenFile();
		m_File.open( TelvefenFile.AccessType.BinaryRead , filename );

		procOpened();
	}



	public void close()
	{
		// Returns at once when no file is open, so calls after the first do nothing.
		if( m_File == null )
		{
			return;
		}
		m_Image = null;

		m_File.close();
		m_File = null;
	}



	//-----------------------
	// 取得
	//-----------------------
	public int getDatabaseNum()
	{
		return m_Header.m_DBNum;
	}



	public byte[] getImage()
	{
		return m_Image;
	}



	public int getRecordSize( int db_no )
	{
		// db_no indexes the per-database table; a value outside 0 to getDatabaseNum() - 1 throws
		// IndexOutOfRangeException.
		return m_EachData[db_no].m_RecordSize;
	}



	public int getRecordNum( int db_no )
	{
		return m_EachData[db_no].m_RecordNum;
	}



	public int getImageOffset( int db_no )
	{
		// Absolute byte position of this database's first record within m_Image, as computed in
		// procOpened.
		return m_EachData[db_no].m_Offset;
	}



	//-----------------------
	// 補助
	//-----------------------
	public void getString( ref string dst , int offset )
	{
		// Makes two passes over the image. The first counts bytes up to the zero terminator to
		// size the buffer; the second copies them before UTF-8 decoding. Scanning stops at the
		// file size if no terminator is found. Example: with the pool at 200 and offset 5, bytes
		// 'A','B',0 give str_len 2 and "AB".
		int ci , scan;
		int str_len = 0;
		long fsize = m_File.getSize();
		//-- ヌル文字コードを探して長さを算出する
		//-- 読み込みもできるよということで堂々とファイルサイズを参照しておく
		ci = m_StringOffset + offset;
		while( ci < fsize )
		{
			if( m_Image[ci] == 0 )
			{
				break;
			}
			ci ++;
			str_len ++;
		}
		byte[] data = new byte[str_len];
		ci = m_StringOffset + offset;
		scan = 0;
		while( ci < fsize )
		{
			if( m_Image[ci] == 0 )
			{
				break;
			}
			data[scan] = m_Image[ci];
			ci ++;
			scan ++;
		}
		dst = System.Text.Encoding.UTF8.GetString( data );
	}



	//-----------------------
	// ファイルのOpen時に実行する
	//-----------------------
	public void procOpened()
	{
		// データベースファイル全体を読み込んでイメージを保存するメモリを確保
		int base_ofs = 0;
		// The whole file goes into memory at once. All later parsing reads from m_Image, not from
		// the file.
		int file_size = ( int )m_File.getSize();

		// バッファを確保してファイルを読み込む
		m_Image = new byte[file_size];
		m_File.read( ref m_Image , 0 , file_size );

		// ヘッダ部
		m_Header = new Header();
		// Header fields are read as 32-bit values through TelvefenUtility.BytesToU32, four bytes
		// apart.
		m_Header.m_Identifier = ( int )TelvefenUtility.BytesToU32( m_Image , base_ofs );
		base_ofs += 4;
		m_Header.m_Version = ( int )TelvefenUtility.BytesToU32( m_Image , base_ofs );
		base_ofs += 4;
		m_Header.m_DBNum = ( int )TelvefenUtility.BytesToU32( m_Image , base_ofs );
		base_ofs += 4;
		// The fourth header word is skipped unread, making the header 16 bytes.
		base_ofs += 4;

		// 各データベースの情報
		m_EachData = new EachData[m_Header.m_DBNum];
		// The per-database entries follow directly, 8 bytes each: record size, then record count.
		for( int db_no = 0 ; db_no < m_EachData.Length ; db_no ++ )
		{
			m_EachData[db_no] = new EachData();
			m_EachData[db_no].m_RecordSize = ( int )TelvefenUtility.BytesToU32( m_Image , base_ofs );
			base_ofs += 4;
			m_EachData[db_no].m_RecordNum = ( int )TelvefenUtility.BytesToU32( m_Image , base_ofs );
			base_ofs += 4;
		}

		// 各データベースのオフセット位置を計算
		for( int db_no = 0 ; db_no < m_EachData.Length ; db_no ++ )
		{
			// Record blocks lie back to back after the entry table. Example: 16 header bytes plus
			// two entries (16 bytes) put database 0 at 32. With size 12 and count 10 it spans 120
			// bytes, so database 1 starts at 152.
			m_EachData[db_no].m_Offset = base_ofs;
			base_ofs += ( m_EachData[db_no].m_RecordSize * m_EachData[db_no].m_RecordNum );
		}

		// 文字列の開始位置
		m_StringOffset = base_ofs;
	}
}
