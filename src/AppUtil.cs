/// <summary>
/// アプリ共通.
/// </summary>
public class AppUtil
{
	/** シーケンスIDを文字列から取得 */
	public static SequenceID getSequenceIDFromString( string str )
	{
		// Tries enum values 0 through 13 by their ToString names; a null or unmatched string gives
		// SequenceID.Invalid.
		for( int i=0; i<14; i++ )
		{
			SequenceID sequenceID = (SequenceID)i;
			if( str == sequenceID.ToString() )
			{
				return sequenceID;
			}
		}
		return SequenceID.Invalid;
	}
}
