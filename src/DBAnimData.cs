/*
 * Decodes one fixed-size animation record from a database byte image: an index for its define
 * string, then eight frame and sprite-ID slots, and counts how many of those slots are in use.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

//スプライトアニメーションデータ定義
public class DBAnimData {
		
	public const int		SPR_NUM = 8;
	/// <summary>
	/// Parallel to m_SprDataID: slot i of each array is filled from the same pair in the record.
	/// </summary>
	public short[]			m_Frame = new short[SPR_NUM];
	public short[]			m_SprDataID = new short[SPR_NUM];
	public int				m_SprNum;
	
	public	string			m_DefineString = "";


	public	DBAnimData( TelvefenDatabase db , byte[] bytes , int offset  ){
		// The record is 4 + 8 × (2 + 2) = 36 bytes; offset is a local copy, so the caller has to
		// step its own position past the record.
		int def_num  = TelvefenUtility.BytesToS32( bytes , offset ); offset += 4;
		
		for( int i=0; i<m_SprDataID.Length; i++ ){
			m_Frame[i]     = TelvefenUtility.BytesToS16(bytes,offset); offset+=2;
			m_SprDataID[i] = TelvefenUtility.BytesToS16(bytes,offset); offset+=2;
		}
		
		db.getString( ref m_DefineString , def_num );
		
		// Counts slots up to the first terminator pair of frame 0 and ID -1. For example, slots
		// (4,10), (6,11), (0,-1) give 2, and with no terminator all 8 slots count.
		m_SprNum = 0;
		for( int i=0; i<m_SprDataID.Length; i++ ){
			if( m_Frame[i] == 0 && m_SprDataID[i] == -1 ){
				break;
			}else{
				m_SprNum++;
			}
		}
	}



}

/// <summary>
/// Animation IDs that the code names.
/// </summary>
public class DBAnimID {
	public const int	GeneratorCrystalFloat	= 249;

	public const int	Crystal_Small_Blue		= 254;
	public const int	Crystal_Small_Green		= 255;
	public const int	Crystal_Small_Red		= 256;
	public const int	Crystal_Small_Yellow	= 257;
	public const int	Crystal_Small_Purple	= 258;
	public const int	Tree01					= 259;
	public const int	Tree02					= 260;
	public const int	Tree03					= 261;
	public const int	Tree04					= 262;
	public const int	Tree05					= 263;
	public const int	Tree06					= 264;
	public const int	MapObj35				= 265;
}
