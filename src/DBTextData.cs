/*
 * Both record types decode one entry from a database byte buffer: each reads a 32-bit value at the
 * given offset and hands it to the database's string lookup, which fills the type's single string
 * field.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;

/// <summary>
/// SPステータス
/// </summary>
public class DBSpStatusData
{
    public string m_Info = "";	//!< 説明文

    public DBSpStatusData( TelvefenDatabase db, byte[] bytes, int offset )
    {
        int offset_old = offset;

        int str_offset;

        // The 4-byte value is a string offset, not text; getString resolves it and writes the
        // result into m_Info by reference.
        str_offset = TelvefenUtility.BytesToS32( bytes, offset );
        offset += 4;

        db.getString( ref m_Info, str_offset );
    }
};

/// <summary>
/// テキスト
/// </summary>
public class DBTextData
{
    public string m_Text = "";	//!< テキスト

    public DBTextData(TelvefenDatabase db, byte[] bytes, int offset)
    {
        int offset_old = offset;

        int str_offset;

        str_offset = TelvefenUtility.BytesToS32(bytes, offset);
        offset += 4;

        db.getString(ref m_Text, str_offset);
    }
};
