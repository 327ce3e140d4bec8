/*
 * Loads a tile map from a database file. Block 0 is a header with chip counts and chip size, and
 * each later block fills one layer as a row-major grid of tile types. onInit releases any earlier
 * load first, and onExit clears the header and layers so onInit can run again.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

public class MapData {
	//ヘッダ
	public	class Header {
		public	float	m_Version;
		public	short	m_ChipNumW;
		public	short	m_ChipNumH;
		public	short	m_ChipSizeW;
		public	short	m_ChipSizeH;
	}
	
	//レイヤーごとのデータ
	public	class LayerData {
		public	MapTileType[]		m_MapTileType;
	}
	
	public	Header				m_Header;
	public	LayerData[] 		m_LayerData;
	/// <summary>
	/// True between a completed onInit and onExit; onExit does nothing while it is false.
	/// </summary>
	public	bool				m_bInit;

	public	void	onInit( string filename ){
		if( m_bInit ){
			onExit();
		}
		int i,entry_num,db_num,offset;
		byte[] image;
		TelvefenDatabase df;
		df = new TelvefenDatabase();
		df.open( filename );
		image = df.getImage();
		db_num = df.getDatabaseNum();
		
		//レイアウトレコードの初期化
		m_Header       = new Header();
		// Nine layer slots; database block i fills slot i - 1.
		m_LayerData = new LayerData[9]; 
		for( i=0; i<m_LayerData.Length; i++ ){
			m_LayerData[i] = new LayerData();
		}
		
		for( i=0; i<db_num; i++ ){
			entry_num = df.getRecordNum(i);
			// The returned size is not used.
			df.getRecordSize(i);
			offset    = df.getImageOffset(i);
			// The header must be block 0, because later blocks size their grids from m_ChipNumW
			// and m_ChipNumH.
			if( i == 0 ){
				//ヘッダ
				m_Header.m_Version   = TelvefenUtility.BytesToF32(image,offset); offset += 4;
				m_Header.m_ChipNumW  = TelvefenUtility.BytesToS16(image,offset); offset += 2;
				m_Header.m_ChipNumH  = TelvefenUtility.BytesToS16(image,offset); offset += 2;
				m_Header.m_ChipSizeW = TelvefenUtility.BytesToS16(image,offset); offset += 2;
				m_Header.m_ChipSizeH = TelvefenUtility.BytesToS16(image,offset); offset += 2;
			}else{
				//レイヤー
				LayerData layer = m_LayerData[i-1];
				if( entry_num > 0 ){
					//地面配置タイプ用
					layer.m_MapTileType = new MapTileType[m_Header.m_ChipNumH*m_Header.m_ChipNumW];
					for( int j=0; j<m_Header.m_ChipNumH; j++ ){
						for( int k=0; k<m_Header.m_ChipNumW; k++ ){
							// Each S16 is stored minus 1, so a stored 0 becomes -1, which
							// MapLayerGroup skips as an empty chip.
							layer.m_MapTileType[j*m_Header.m_ChipNumW+k]=(MapTileType)(TelvefenUtility.BytesToS16(image,offset)-1);offset+=2;
						}
					}
				}else{
					// A block with no records leaves a null grid; MapLayerGroup skips such layers.
					layer.m_MapTileType = null;
				}
			}
		}		
		
		df.close();
		m_bInit = true;
	}

	public	void	onExit(){
		if( !m_bInit ){
			return;
		}
		int i;

		//レイアウトレコードの開放
		m_Header = null;
		for( i=0; i<m_LayerData.Length; i++ ){
			m_LayerData[i].m_MapTileType     = null;
			m_LayerData[i] = null;
		}
		m_bInit = false;	
	}
	
	public	Header	getHeader(){
		return m_Header;
	}
	
	public	LayerData[]	getLayerData(){
		return m_LayerData;
	}

}
