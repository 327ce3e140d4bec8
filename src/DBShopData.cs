/// <summary>
/// Holds one shop record as an array of 16-bit values read from a byte buffer, and gives typed
/// views over its slots. The constructor reads ParamID.Num (18) consecutive signed 16-bit values,
/// 36 bytes, in enum order, so the order of ParamID is the record layout. The group getters copy
/// slots into one of three static holder objects and return that object. Because the holders are
/// static, each call on any instance overwrites and returns the same object, so a caller must use
/// the result before the next call to the same getter.
/// </summary>
public class DBShopData
{
	public short[]	m_Param	= new short[ (int)ParamID.Num ];

	private static ParamGlobe		m_ParamGlobe	= new ParamGlobe();
	private static ParamStone		m_ParamStone	= new ParamStone();
	private static ParamGrimoire	m_ParamGrimoire	= new ParamGrimoire();

	//--------------------------------------------------------------//
	// クラス定義
	//--------------------------------------------------------------//
	/// 解放条件
	public class ParamGlobe
	{
		/// <summary>
		/// Two slots, filled from Globe1 and Globe2 by getParamGlobe; until then they hold Invalid.
		/// </summary>
		public ItemID[] m_ItemID = new ItemID[2];

		/// コンストラクタ
		public ParamGlobe()
		{
			// Invalid marks a slot that no getter has filled yet.
			for( int i=0; i<m_ItemID.Length; i++ ) m_ItemID[i] = ItemID.Invalid;
		}
	}
	public class ParamStone
	{
		public ItemID[] m_ItemID = new ItemID[4];
		/// <summary>
		/// Drop rates as fractions, filled by getParamStone with the stored value divided by 100.
		/// </summary>
		public float[]	m_Rate	 = new float[4];

		/// コンストラクタ
		public ParamStone()
		{
			for( int i=0; i<m_ItemID.Length; i++ ) m_ItemID[i] = ItemID.Invalid;
			for( int i=0; i<m_Rate.Length; i++  ) m_Rate[i]	   = 0.0f;
		}
	}
	public class ParamGrimoire
	{
		public ItemID[] m_ItemID = new ItemID[4];

		/// コンストラクタ
		public ParamGrimoire()
		{
			for( int i=0; i<m_ItemID.Length; i++ ) m_ItemID[i] = ItemID.Invalid;
		}
	}

	/// <summary>
	/// Each entry is a slot index into m_Param and stands for one 16-bit field of the record, so
	/// adding or reordering entries changes how every later field is read.
	/// </summary>
	enum ParamID
	{
		Invalid = -1,

		Condition_StageID = 0,
		Condition_ClearStageNum,

		Globe1,
		Globe2,

		Stone1,			//!< 所持金石ID.
		Stone1_Rate,	//!< 所持金石ドロップ率.
		Stone2,
		Stone2_Rate,
		Stone3,
		Stone3_Rate,
		Stone4,
		Stone4_Rate,

		Expend1,

		Blank,

		Grimoire1,
		Grimoire2,
		Grimoire3,
		Grimoire4,

		Num,
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="db"></param>
	/// <param name="bytes"></param>
	/// <param name="offset"></param>
	public DBShopData( TelvefenDatabase db, byte[] bytes, int offset )
	{
		for( int i=0; i<m_Param.Length; i++ )
		{
			// Each value takes 2 bytes, so offset advances by 2 and the buffer must hold at least
			// 36 bytes from the starting offset.
			m_Param[i]	= TelvefenUtility.BytesToS16( bytes, offset );	offset += 2;
		}
	}

	/// <summary> 開放条件ステージIDを取得 </summary>
	public StageID	getConditionStageID	() { return (StageID)m_Param[ (int)ParamID.Condition_StageID ]; }
	/// <summary> 開放条件クリアステージ数を取得 </summary>
	public short	getConditionClearStageNum() { return m_Param[ (int)ParamID.Condition_ClearStageNum ]; }

	/// <summary> グローブパラメータを取得 </summary>
	public ParamGlobe		getParamGlobe	() { m_ParamGlobe.m_ItemID[0] = (ItemID)m_Param[ (int)ParamID.Globe1 ];
												 m_ParamGlobe.m_ItemID[1] = (ItemID)m_Param[ (int)ParamID.Globe2 ];
												 return m_ParamGlobe; }
	/// <summary> 金石パラメータを取得 </summary>
	public ParamStone		getParamStone	() { m_ParamStone.m_ItemID[0] = (ItemID)m_Param[ (int)ParamID.Stone1 ];
												 m_ParamStone.m_ItemID[1] = (ItemID)m_Param[ (int)ParamID.Stone2 ];
												 m_ParamStone.m_ItemID[2] = (ItemID)m_Param[ (int)ParamID.Stone3 ];
												 m_ParamStone.m_ItemID[3] = (ItemID)m_Param[ (int)ParamID.Stone4 ];
												 // Stored in hundredths: a stored 25 becomes 0.25f
												 // and a stored 100 becomes 1.0f.
												 m_ParamStone.m_Rate[0] = m_Param[ (int)ParamID.Stone1_Rate ] / 100.0f;
												 m_ParamStone.m_Rate[1] = m_Param[ (int)ParamID.Stone2_Rate ] / 100.0f;
												 m_ParamStone.m_Rate[2] = m_Param[ (int)ParamID.Stone3_Rate ] / 100.0f;
												 m_ParamStone.m_Rate[3] = m_Param[ (int)ParamID.Stone4_Rate ] / 100.0f;
												 return m_ParamStone; }

	/// <summary> 必要な金石アイテム種類を取得 </summary>
	public ItemID	getParamExpend	() { return (ItemID)m_Param[ (int)ParamID.Expend1 ]; }
	
	/// <summary> グリモワールパラメータを取得 </summary>
	public ParamGrimoire	getParamGrimoire () { m_ParamGrimoire.m_ItemID[0] = (ItemID)m_Param[ (int)ParamID.Grimoire1 ];
												  m_ParamGrimoire.m_ItemID[1] = (ItemID)m_Param[ (int)ParamID.Grimoire2 ];
												  m_ParamGrimoire.m_ItemID[2] = (ItemID)m_Param[ (int)ParamID.Grimoire3 ];
												  m_ParamGrimoire.m_ItemID[3] = (ItemID)m_Param[ (int)ParamID.Grimoire4 ];
												  return m_ParamGrimoire; }
}
