/*
 * Decodes one fixed-layout map record from a byte buffer into public fields: header values, four
 * scroll layers, and two per-difficulty tables of enemy spawn, level and item drop rates. The
 * constructor moves a local offset forward field by field, so the byte layout is set entirely by
 * the order of reads and by the lengths of the nested arrays it loops over. The two file names are
 * stored as 16-bit indices and turned into strings through the database only after all bytes are
 * read.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

//-----------------------------------------------
public class DBMapData
{
	/// <summary>
	/// The offset is a copy, so the caller cannot see how far it advanced; one record spans 13
	/// header bytes, 24 layer bytes, 3 skipped bytes and two 64-byte difficulty blocks, 168 bytes
	/// in all.
	/// </summary>
	public DBMapData(TelvefenDatabase db, byte[] bytes, int offset)
	{
		// Held as an index in a local until the end of the constructor, where it becomes
		// m_FileNameGraphic.
		int fileNameGraphic = TelvefenUtility.BytesToS16( bytes, offset );
		offset += 2;
		int fileNameMap = TelvefenUtility.BytesToS16( bytes, offset );
		offset += 2;
		m_StageNo = TelvefenUtility.BytesToU8( bytes, offset );
		offset += 1;
		m_AreaNo = TelvefenUtility.BytesToU8( bytes, offset );
		offset += 1;
		m_PhaseNo = TelvefenUtility.BytesToU8( bytes, offset );
		offset += 1;
		m_LimitTime = TelvefenUtility.BytesToU8( bytes, offset );
		offset += 1;
		m_RegularTime = TelvefenUtility.BytesToU8( bytes, offset );
		// Advances two bytes though only one is read, so the byte after the regular time is
		// skipped.
		offset += 2;
		m_ClearColorR = TelvefenUtility.BytesToU8( bytes, offset );
		offset += 1;
		m_ClearColorG = TelvefenUtility.BytesToU8( bytes, offset );
		offset += 1;
		m_ClearColorB = TelvefenUtility.BytesToU8( bytes, offset );
		offset += 1;
		// Each of the four layers takes six bytes: three layer types, X and Y scroll, and a loop
		// flag.
		for(int i=0;i<m_LayerData.Length;i++)
		{
			m_LayerData[i] = new LayerData();
			m_LayerData[i].m_LayerType[0] = (MapLayerType)TelvefenUtility.BytesToS8( bytes, offset );
			offset += 1;
			m_LayerData[i].m_LayerType[1] = (MapLayerType)TelvefenUtility.BytesToS8( bytes, offset );
			offset += 1;
			m_LayerData[i].m_LayerType[2] = (MapLayerType)TelvefenUtility.BytesToS8( bytes, offset );
			offset += 1;
			m_LayerData[i].m_ScrollValueX = TelvefenUtility.BytesToS8( bytes, offset );
			offset += 1;
			m_LayerData[i].m_ScrollValueY = TelvefenUtility.BytesToS8( bytes, offset );
			offset += 1;
			// Any nonzero byte turns looping on.
			int b = TelvefenUtility.BytesToS8( bytes, offset );
			offset += 1;
			m_LayerData[i].m_bLoop = ( b != 0 );
		}
		// Skips three bytes between the last layer and the first difficulty block.
		offset += 3;
		m_DiffData = new DifficultyData[2];
		for(int i=0;i<m_DiffData.Length;i++)
		{
			DifficultyData data = new DifficultyData();
			m_DiffData[i] = data;
			// Loop counts come from the array sizes declared in DifficultyData, so resizing any of
			// those arrays shifts every later field in the record.
			for(int jj=0;jj<data.m_EnemyGenerateData.Length;jj++)
			{
				data.m_EnemyGenerateData[jj] = new EnemyGenerateData();
				data.m_EnemyGenerateData[jj].m_Rate = TelvefenUtility.BytesToS16( bytes, offset );
				offset += 2;
				data.m_EnemyGenerateData[jj].m_ObjectID = TelvefenUtility.BytesToS16( bytes, offset );
				offset += 2;
			}
			// Filled row by row, [0,0], [0,1], [0,2], [1,0] and so on, with the second index
			// changing fastest.
			for(int i1=0;i1<data.m_MapLevelRate_Globe.GetLength(0);i1++)
			{
				for(int i2=0;i2<data.m_MapLevelRate_Globe.GetLength(1);i2++)
				{
					data.m_MapLevelRate_Globe[i1,i2] = TelvefenUtility.BytesToS8( bytes, offset );
					offset += 1;
				}
			}
			for(int i1=0;i1<data.m_EnemyLevelRate_Globe.Length;i1++)
			{
				data.m_EnemyLevelRate_Globe[i1] = TelvefenUtility.BytesToS8( bytes, offset );
				offset += 1;
			}
			for(int i1=0;i1<data.m_EnemyLevelRate_Stone.Length;i1++)
			{
				data.m_EnemyLevelRate_Stone[i1] = TelvefenUtility.BytesToS8( bytes, offset );
				offset += 1;
			}
			// Each drop entry takes two bytes, a rate then a rank, so the three drop tables use 6,
			// 8 and 8 bytes.
			for(int i1=0;i1<data.m_IDD_Expend.Length;i1++)
			{
				data.m_IDD_Expend[i1] = new ItemDropData();
				data.m_IDD_Expend[i1].m_Rate = TelvefenUtility.BytesToS8( bytes, offset );
				offset += 1;
				data.m_IDD_Expend[i1].m_ItemRank = (ItemRank)TelvefenUtility.BytesToS8( bytes, offset );
				offset += 1;
			}
			for(int i1=0;i1<data.m_IDD_Globe.Length;i1++)
			{
				data.m_IDD_Globe[i1] = new ItemDropData();
				data.m_IDD_Globe[i1].m_Rate = TelvefenUtility.BytesToS8( bytes, offset );
				offset += 1;
				data.m_IDD_Globe[i1].m_ItemRank = (ItemRank)TelvefenUtility.BytesToS8( bytes, offset );
				offset += 1;
			}
			for(int i1=0;i1<data.m_IDD_Stone.Length;i1++)
			{
				data.m_IDD_Stone[i1] = new ItemDropData();
				data.m_IDD_Stone[i1].m_Rate = TelvefenUtility.BytesToS8( bytes, offset );
				offset += 1;
				data.m_IDD_Stone[i1].m_ItemRank = (ItemRank)TelvefenUtility.BytesToS8( bytes, offset );
				offset += 1;
			}
			data.m_ItemDropRate_SP1 = TelvefenUtility.BytesToS8( bytes, offset );
			offset += 1;
			data.m_ItemDropRate_SP2 = TelvefenUtility.BytesToS8( bytes, offset );
			offset += 1;
		}
		// Strings are resolved only after every byte is read, replacing the empty defaults through
		// ref.
		db.getString( ref m_FileNameGraphic, fileNameGraphic );
		db.getString( ref m_FileNameMap, fileNameMap );
	}
	public byte m_StageNo;				// ギャラリーのステージ番号
	public byte m_AreaNo;				// ギャラリーのエリア番号
	public byte m_PhaseNo;				// 出現条件
	public byte m_LimitTime;			// リミット時間（秒）
	public byte m_RegularTime;			// 通常時間（秒）
	public byte m_ClearColorR;			// クリア時の背景クリア色
	public byte m_ClearColorG;			// クリア時の背景クリア色
	public byte m_ClearColorB;			// クリア時の背景クリア色
	public string m_FileNameGraphic = "";
	public string m_FileNameMap = "";

	public class LayerData
	{
		public MapLayerType[] m_LayerType = new MapLayerType[3];
		public sbyte m_ScrollValueX;
		public sbyte m_ScrollValueY;
		public bool m_bLoop;
	}
	public LayerData[] m_LayerData = new LayerData[4];
	public class EnemyGenerateData
	{
		public short m_Rate;
		public short m_ObjectID = -1;
	}
	public class ItemDropData
	{
		public sbyte m_Rate;						// アイテム発生確率
		public ItemRank	m_ItemRank = ItemRank.Invalid;					// アイテムの強さ
	}
	public class DifficultyData
	{
		public EnemyGenerateData[] m_EnemyGenerateData = new EnemyGenerateData[6];
		public sbyte[,] m_MapLevelRate_Globe = new sbyte[3,3];				// 高密度の出現可能エリアレベル[レベルで選択されたエリアレベル][1～3のエリア]
		public sbyte[] m_EnemyLevelRate_Globe = new sbyte[3];			// 高密度の出現倍率（エリアレベル）
		public sbyte[] m_EnemyLevelRate_Stone = new sbyte[4];			// 通常密度の出現倍率（エリアレベル）
		public ItemDropData[] m_IDD_Expend = new ItemDropData[3];			// アイテム１
		public ItemDropData[] m_IDD_Globe = new ItemDropData[4];			// アイテム２
		public ItemDropData[] m_IDD_Stone = new ItemDropData[4];			// アイテム３
		public sbyte m_ItemDropRate_SP1;
		public sbyte m_ItemDropRate_SP2;
	}
	public DifficultyData[] m_DiffData;
}
