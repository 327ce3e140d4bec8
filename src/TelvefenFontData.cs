/// <summary>
/// フォントデータ
/// </summary>
public class TelvefenFontData
{
	public ushort	m_Code;			//!< 文字コード.
	public ushort	m_TexU;			//!< テクスチャ座標.
	public ushort	m_TexV;			//!< 〃.
	public byte		m_DispW;		//!< 表示幅.
	public byte		m_DispH;		//!< 表示高さ.
	public byte		m_TexW;			//!< テクスチャ上での幅.
	public byte		m_TexH;			//!< テクスチャ上での高さ.
	public byte		m_OffsetU;		//!< テクスチャ座標Uのオフセット値.
	public sbyte	m_OffsetX;		//!< 描画のＸ座標オフセット値.

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name="db">データベース.</param>
	/// <param name="bytes">配列.</param>
	/// <param name="offset">オフセット.</param>
	public TelvefenFontData( TelvefenDatabase db, byte[] bytes, int offset )
	{
		// Reads one 12-byte glyph record: three 16-bit values, then six single bytes, in an order
		// that differs from the order the fields are declared.
		m_Code		= TelvefenUtility.BytesToU16( bytes, offset );	offset += 2;
		ushort tu	= TelvefenUtility.BytesToU16( bytes, offset );	offset += 2;
		ushort tv	= TelvefenUtility.BytesToU16( bytes, offset );	offset += 2;
		m_OffsetU	= TelvefenUtility.BytesToU8 ( bytes, offset );	offset += 1;
		m_OffsetX	= TelvefenUtility.BytesToS8 ( bytes, offset );	offset += 1;
		m_TexW		= TelvefenUtility.BytesToU8 ( bytes, offset );	offset += 1;
		m_TexH		= TelvefenUtility.BytesToU8 ( bytes, offset );	offset += 1;
		m_DispW		= TelvefenUtility.BytesToU8 ( bytes, offset );	offset += 1;
		m_DispH		= TelvefenUtility.BytesToU8 ( bytes, offset );	offset += 1;

		// The stored U coordinate is shifted by m_OffsetU and cast back to 16 bits, so 100 plus 3
		// gives 103, and a sum past 65535 wraps around.
		m_TexU = (ushort)(tu + m_OffsetU);
		m_TexV = (ushort)tv;
	}
}
