/// <summary>
/// Decodes one fixed-layout script record from a database image: a 16-bit command, seven 16-bit
/// parameters, a 32-bit float time and a 32-bit text offset that the database turns into the
/// record's text.
/// </summary>
public class DBScriptData
{
	public ScriptCommand m_Cmd = ScriptCommand.Invalid;
	public short[] m_Param = new short[7];
	public float m_Time;
	public string m_Text;
	public DBScriptData(TelvefenDatabase db, byte[] bytes, int offset)
	{
		short cmd = TelvefenUtility.BytesToS16(bytes, offset);
		offset += 2;
		this.m_Param[0] = TelvefenUtility.BytesToS16(bytes, offset);
		offset += 2;
		this.m_Param[1] = TelvefenUtility.BytesToS16(bytes, offset);
		offset += 2;
		this.m_Param[2] = TelvefenUtility.BytesToS16(bytes, offset);
		offset += 2;
		this.m_Param[3] = TelvefenUtility.BytesToS16(bytes, offset);
		offset += 2;
		this.m_Param[4] = TelvefenUtility.BytesToS16(bytes, offset);
		offset += 2;
		this.m_Param[5] = TelvefenUtility.BytesToS16(bytes, offset);
		offset += 2;
		this.m_Param[6] = TelvefenUtility.BytesToS16(bytes, offset);
		offset += 2;
		this.m_Time = TelvefenUtility.BytesToF32(bytes, offset);
		offset += 4;
		// A record takes 24 bytes from the start offset; the text itself is stored elsewhere, and
		// only its offset sits in the record.
		int textOffset = TelvefenUtility.BytesToS32(bytes, offset);
		offset += 4;
		this.m_Cmd = (ScriptCommand)cmd;
		db.getString(ref this.m_Text, textOffset);
	}
}
