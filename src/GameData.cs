/// <summary>
/// Keeps summary info for three save slots plus the index of the slot in use. onInit must run first
/// to create the slot objects. setSaveDataIndex selects a slot, and setSaveDataInfoFromPlayData
/// copies the current PlayData values into that slot. setSaveDataInfo writes any slot directly, and
/// getSaveDataInfo returns the stored object itself, so a caller's edits change the slot.
/// </summary>
public class GameData 
{
	public class SaveDataInfo
	{
		public GameProgress			m_GameProgress;
		public short				m_ItemNum_Weapon;
		public short				m_ItemNum_Stone;
		public int					m_Money;
		public uint					m_TotalPlayTime;
	};

	/// <summary>
	/// -1 means no slot is chosen. setSaveDataIndex stores any value without a range check, so an
	/// index outside 0 to 2 makes later slot access throw.
	/// </summary>
	static int					m_SaveDataIndex = -1;
	/// <summary>
	/// Fixed at three slots; the entries stay null until onInit fills them.
	/// </summary>
	static SaveDataInfo[]		m_SaveDataInfo = new SaveDataInfo[ 3 ];


	/// <summary>
	/// ゲームデータクラスを初期化
	/// </summary>
	public static void onInit()
	{
		// ゲームデータ群を作成
		for( int i = 0; i < m_SaveDataInfo.Length; i++ )
		{
			m_SaveDataInfo[i] = new SaveDataInfo();
		}
	}
	
	/// <summary>
	/// ゲームデータクラスの終了処理
	/// </summary>
	public static void onExit()
	{
	}
	
	/// <summary>
	/// 現在選択しているセーブデータ番号を設定
	/// </summary>
	/// <param name="idx">セーブデータ番号</param>
	public static void setSaveDataIndex( int idx )
	{
		m_SaveDataIndex = idx;
		
	}
	
	/// <summary>
	/// 現在選択しているセーブデータ番号を取得
	/// </summary>
	public static int getSaveDataIndex()
	{
		return m_SaveDataIndex;
	}
	
	/// <summary>
	/// 現在のゲームデータをセーブデータ情報に設定
	/// </summary>
	public static void setSaveDataInfoFromPlayData()
	{
		// セーブデータ番号が選択されていない場合は何もしない
		if( m_SaveDataIndex == -1 ) return;
		
		SaveDataInfo	s = m_SaveDataInfo[ m_SaveDataIndex ];
		
		s.m_GameProgress = PlayData.getGameProgress();
		// Both counts are narrowed to short. The weapon count is taken from ItemType.GLOBE items.
		s.m_ItemNum_Weapon = (short)PlayData.getItemKindNum( ItemType.GLOBE );
		s.m_ItemNum_Stone =(short)PlayData.getItemKindNum( ItemType.STONE );
		s.m_Money = PlayData.getMoney();
		s.m_TotalPlayTime = (uint)PlayData.getPlayTime_Total();
	}
	
	/// <summary>
	/// セーブデータ情報を設定
	/// </summary>
	/// <param name="idx">スロット番号</param>
	/// <param name="prog">進行状況</param>
	/// <param name="itemNumWeapon">武器数</param>
	/// <param name="itemNumStone">石数</param>
	/// <param name="money">お金</param>
	/// <param name="totalPlayTime">プレイ時間</param>
	public static void setSaveDataInfo( int idx, GameProgress prog, short itemNumWeapon, short itemNumStone, int money, uint totalPlayTime )
	{
		SaveDataInfo	s = m_SaveDataInfo[ idx ];
		
		s.m_GameProgress = prog;
		s.m_ItemNum_Weapon = itemNumWeapon;
		s.m_ItemNum_Stone = itemNumStone;
		s.m_Money = money;
		s.m_TotalPlayTime = totalPlayTime;
	}
	
	/// <summary>
	/// セーブデータ情報を取得
	/// </summary>
	/// <param name="idx">スロット番号</param>
	public static SaveDataInfo getSaveDataInfo( int idx )
	{
		// Returns the shared instance rather than a copy; idx must be 0 to 2.
		return m_SaveDataInfo[ idx ];
	}
}
