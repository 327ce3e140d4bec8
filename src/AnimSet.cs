/*
 * Holds a 5-by-4 table of animation IDs, read elsewhere by animation state and facing direction,
 * plus a loop flag; clear marks every slot -1 and turns looping on.
 */
using Sce.PlayStation.Core;

public class AnimSet{
	public class Data{
		public short[]	m_AnimID = new short[4];
	}
	public Data[]		m_Data = new Data[5];
	
	public bool			m_bLoop = true;
	
	public AnimSet(){
		m_Data = new Data[5];
		for(int cnt = 0 ; cnt < m_Data.Length ; cnt++){
			m_Data[cnt] = new Data();
		}
		clear();
	}
	
	public void clear(){
		for(int cnt = 0 ; cnt < m_Data.Length ; cnt++){
			for(int cnt2 = 0 ; cnt2 < m_Data[cnt].m_AnimID.Length ; cnt2++){
				m_Data[cnt].m_AnimID[cnt2] = -1;
			}
		}
		m_bLoop = true;
	}
}
