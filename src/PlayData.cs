/*
 * Holds the state of one game in static fields that every caller shares: play timers, the current
 * stage and map, best records and ranks per stage and difficulty, per-phase result flags,
 * action-slot skills, items, money, event variables and unlock flags. clear() must run before
 * anything else, because it builds the arrays once through constructor() and then resets them;
 * setupNewGame() calls clear() and then fills in a starting loadout. The stage and map lookups
 * convert between StageID and MapID. A stage's phase count comes from counting DBParam map entries
 * that share its stage and area numbers, and the time-limit, next-map and rank code all use that
 * count. addPlayTime() is meant to run once per frame, and it turns timer start requests into
 * running timers one call late.
 */
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;

/// <summary>
/// プレイデータクラス.<br>
/// </summary>
public class PlayData
{
	/// <summary>
	/// A best result for one stage and difficulty. clear() resets each one to ushort.MaxValue and
	/// RankD, so the first real result stored through the setters replaces both.
	/// </summary>
	public class SaveResultData
	{
		/// <summary>クリアタイム</summary>
		public ushort m_RecordTime;
		/// <summary>採点</summary>
		public ResultRank m_ResultRank;
	}

	/// <summary>
	/// Per-phase flags for the stage being played. setTempResultData fills them, and
	/// getStageResultRank and getPhaseResultRank read them to derive ranks.
	/// </summary>
	public class TempResultData
	{
		/// <summary>ステージ相化攻略</summary>
		public bool m_bClear;
		/// <summary>規定時間内クリア</summary>
		public bool m_bOnRegularTime;
		/// <summary>全滅</summary>
		public bool m_bDestroyAllEnemy;
	}

	/// <summary>
	/// Running timers fed by addPlayTime(). The total timer keeps counting while the game is
	/// paused; the area and phase timers do not.
	/// </summary>
	static float m_PlayTime_Total = 0.0f;
	static float m_PlayTime_Area = 0.0f;
	static float m_PlayTime_Phase = 0.0f;
	static bool m_bAddPlayTime_Total = false;
	static bool m_bAddPlayTime_Area = false;
	static bool m_bAddPlayTime_Phase = false;
	/// <summary>
	/// Start requests set by setAddPlayTimeFlag_* with true. addPlayTime() moves each request into
	/// its matching m_bAddPlayTime flag only after adding this frame's time, so a timer started in
	/// one frame first grows on the next call.
	/// </summary>
	static bool m_bRequestAddPlayTime_Total = false;
	static bool m_bRequestAddPlayTime_Area = false;
	static bool m_bRequestAddPlayTime_Phase = false;
	/// <summary>
	/// The sum of DBParam limit times for the rest of the current stage. setTotalLimitTime sets it
	/// and getRestTime reads it.
	/// </summary>
	static float m_TotalLimitTime = 0.0f;
	static StageID m_StageID = StageID.S1A1;
	static MapID m_MapID = MapID.S1A1P1;
	static DifficultyType m_DiffType = DifficultyType.Invalid;
	private static int m_EnemyDestroyCount = 0;
	private static bool m_bGamePause = false;
	private static bool m_bEventSkip = false;

	/// <summary>
	/// The furthest stage reached. isPlayableStage and getGameProgress compare against it, which
	/// relies on the order of the StageID enum.
	/// </summary>
	private static StageID m_StageProgress = StageID.Invalid;
	/// <summary>
	/// Indexed as [(int)StageID, (int)DifficultyType] and sized 16 by 2 in constructor(), so both
	/// enum values passed to the record methods must stay inside those bounds.
	/// </summary>
	private static SaveResultData[,] m_SaveResultData = null;
	/// <summary>
	/// Indexed by zero-based phase number. It has eight slots, so a stage can have at most eight
	/// phases for getStageResultRank to read.
	/// </summary>
	private static TempResultData[] m_TempResultData = null;
	private static bool m_bClearS3A4Hard = false;

	private static PlayerStatusData m_PlayerStatusData = null;
	/// <summary>
	/// Four slots indexed by (int)ActionGrade; each slot pairs an ActionType with a SkillID.
	/// </summary>
	private static PlayerActionData[] m_ActionData = null;
	private static bool m_bEnableAutoLockOn = true;

	/// <summary>
	/// Indexed by (int)SkillID. acquireSkill sets entries, and clear() grants four fixed indices.
	/// </summary>
	private static bool[] m_bAcquiredSkill = null;

	private static ItemList m_ItemList_Globe = null;
	private static ItemList m_ItemList_Stone = null;
	/// <summary>
	/// Six counters indexed by (int)ExpendItemID. incExpendItemHaveNum and decExpendItemHaveNum
	/// keep them within 0..9, but setExpendItemHaveNum writes any value. m_bGetExpendItem marks
	/// each kind that has been picked up at least once.
	/// </summary>
	private static int[] m_ExpendItemHaveNum = null;
	private static bool[] m_bGetExpendItem = null;

	private static int m_Money = 0;

	private static EventVariableValue[] m_EventVariable = null;

	private static bool[] m_bUnlock = null;

	/// <summary>
	/// Starts true and is set to false by clear(). setupNewGame() sets it back to true as its last
	/// step, so getGameProgress reports NewGame until something calls setNewGameFlag(false).
	/// </summary>
	private static bool m_bNewGame = true;

	/// <summary>
	/// Makes sure clear() calls constructor() only once.
	/// </summary>
	private static bool m_bInit = false;

	/// <summary>
	/// Allocates every array and object this class keeps. It runs once, from clear(). Calling it
	/// again would replace objects that callers may already hold, such as the PlayerStatusData
	/// returned by getPlayerStatusData, and the new arrays would not yet have the reset values set
	/// by clear().
	/// </summary>
	public static void constructor()
	{
		m_SaveResultData = new SaveResultData[16, 2];
		for( int i=0; i<m_SaveResultData.GetLength(0); i++ )
		{
			for( int j=0; j<m_SaveResultData.GetLength(1); j++ )
			{
				PlayData.m_SaveResultData[i, j] = new SaveResultData();
			}
		}

		m_TempResultData = new TempResultData[8];
		for( int i=0; i<m_TempResultData.Length; i++ )
		{
			PlayData.m_TempResultData[i] = new TempResultData();
		}

		m_PlayerStatusData = new PlayerStatusData();

		m_ActionData = new PlayerActionData[4];
		for( int i=0; i<m_ActionData.Length; i++ )
		{
			PlayData.m_ActionData[i] = new PlayerActionData();
		}

		m_bAcquiredSkill = new bool[(int)SkillID.Num];
		for( int i=0; i<m_bAcquiredSkill.Length; i++ )
		{
			m_bAcquiredSkill[i] = false;
		}

		m_ItemList_Globe = new ItemList();
		m_ItemList_Stone = new ItemList();
		m_ExpendItemHaveNum = new int[6];
		m_bGetExpendItem =new bool[6];

		m_EventVariable = new EventVariableValue[(int)EventVariableID.Num];
		for( int i=0; i<m_EventVariable.Length; i++ )
		{
			m_EventVariable[i] = EventVariableValue.None;
		}

		m_bUnlock = new bool[(int)UnlockID.Num];
		for( int i=0; i<m_bUnlock.Length; i++ )
		{
			m_bUnlock[i] = false;
		}
	}

	/// <summary>
	/// Resets progress to an empty-save state, calling constructor() first on the very first call.
	/// It leaves m_StageID, m_MapID, m_DiffType, m_bClearS3A4Hard, m_bEnableAutoLockOn and the
	/// action slots as they were, so callers must set those separately. It ends by clearing the
	/// player status and recomputing player parameters from it, which needs m_PlayerStatusData to
	/// exist already.
	/// </summary>
	public static void clear()
	{
		if( !m_bInit )
		{
			constructor();
			m_bInit = true;
		}
		setStageProgress( StageID.S1A1 );

		clearPlayTimeAll();

		m_bAddPlayTime_Total = false;
		m_bAddPlayTime_Area = false;
		m_bAddPlayTime_Phase = false;
		m_bRequestAddPlayTime_Total = false;
		m_bRequestAddPlayTime_Area = false;
		m_bRequestAddPlayTime_Phase = false;

		m_TotalLimitTime = 0;

		for( int i=0; i<m_SaveResultData.GetLength(0); i++ )
		{
			for( int j=0; j<m_SaveResultData.GetLength(1); j++ )
			{
				// MaxValue stands for "no record". setRecordTime stores only smaller times, so any
				// real time below it replaces it.
				m_SaveResultData[i, j].m_RecordTime = ushort.MaxValue;
				m_SaveResultData[i, j].m_ResultRank = ResultRank.RankD;
			}
		}

		clearTempResultData();

		for( int i=0; i<m_bAcquiredSkill.Length; i++ )
		{
			m_bAcquiredSkill[i] = false;
		}
		// These four skill indices start as acquired after every reset.
		m_bAcquiredSkill[0] = true;
		m_bAcquiredSkill[9] = true;
		m_bAcquiredSkill[18] = true;
		m_bAcquiredSkill[27] = true;

		m_ItemList_Globe.clear();
		m_ItemList_Stone.clear();
		for( int i=0; i<m_ExpendItemHaveNum.Length; i++ )
		{
			m_ExpendItemHaveNum[i] = 0;
		}
		for( int i=0; i<m_bGetExpendItem.Length; i++ )
		{
			m_bGetExpendItem[i] = false;
		}

		m_Money = 0;

		m_EnemyDestroyCount = 0;
		m_bGamePause = false;
		m_bEventSkip = false;

		for( int i=0; i<m_EventVariable.Length; i++ )
		{
			m_EventVariable[i] = EventVariableValue.None;
		}

		for( int i=0; i<m_bUnlock.Length; i++ )
		{
			m_bUnlock[i] = false;
		}

		// clear() sets this to false and setupNewGame sets it back, so calling clear() on its own
		// does not count as starting a new game.
		m_bNewGame = false;

		m_PlayerStatusData.clear();
		calcPlayerParam();
	}

	/// <summary>
	/// Resets best times and ranks only from SP2 to the end of the record table, plus every unlock
	/// flag. Records for stages before SP2 are kept.
	/// </summary>
	public static void clearVer120()
	{
		// STAGE_SP2以降を初期化
		for( int i=(int)StageID.SP2; i<m_SaveResultData.GetLength( 0 ); i++ )
		{
			for( int j=0; j<m_SaveResultData.GetLength( 1 ); j++ )
			{
				m_SaveResultData[i, j].m_RecordTime = ushort.MaxValue;
				m_SaveResultData[i, j].m_ResultRank = ResultRank.RankD;
			}
		}

		for( int i=0; i<m_bUnlock.Length; i++ )
		{
			m_bUnlock[i] = false;
		}
	}

	/// <summary>
	/// Builds a fresh game. It calls clear(), then equips the starting globe, assigns four
	/// button-to-skill slots, adds three herbs and 300 money, and enables the prologue and
	/// first-stage events. The work ItemData is cleared and given the starting globe ID before
	/// equipGlobe receives it.
	/// </summary>
	public static void setupNewGame()
	{
		clear();
		setStageProgress( StageID.S1A1 );

		ItemData item = ItemData.getWork();
		PlayerStatusData player_status = getPlayerStatusData();
		
		item.clear();
		item.setItemID( ItemID.Globe_01_N );
		player_status.equipGlobe( item );

		setActionType( ActionGrade.G1, ActionType.Square );
		setSkillID( ActionGrade.G1, SkillID.MagicRay_Lv1 );
		setActionType( ActionGrade.G2, ActionType.Cross );
		setSkillID( ActionGrade.G2, SkillID.FireBall_Lv1 );
		setActionType( ActionGrade.G3, ActionType.Triangle );
		setSkillID( ActionGrade.G3, SkillID.IceNeedle_Lv1 );
		setActionType( ActionGrade.G4, ActionType.Circle );
		setSkillID( ActionGrade.G4, SkillID.ThunderBolt_Lv1 );

		ItemData item_data = new ItemData();
		item_data.setItemID( ItemID.Expend_Herb );
		// Each addItem call goes through incExpendItemHaveNum, so the herb count goes 0→1→2→3,
		// well under the limit of 9.
		for( int i=0; i<3; i++ )
		{
			addItem( item_data );
		}

		addMoney( 300 );

		// prologue available
		setEventVariable( EventVariableID.Prologue, EventVariableValue.EnableBoot );
		// start the game from stage 1
		setEventVariable( EventVariableID.S1A1P1, EventVariableValue.EnableBoot );
		// newgame-flag on
		m_bNewGame = true;
	}

	public static void setNewGameFlag( bool bFlag )
	{
		m_bNewGame = bFlag;
	}

	public static bool isNewGame()
	{
		return m_bNewGame;
	}

	/// <summary>
	/// Adds this frame's time from TelvefenSystem.getFrameTimeF to each running timer. The total is
	/// capped at 359999 and the area and phase timers at 3599. Pending start requests are applied
	/// after the additions, which defers them by one call.
	/// </summary>
	public static void addPlayTime()
	{
		float add_time = TelvefenSystem.getFrameTimeF();
		if( m_bAddPlayTime_Total )
		{
			m_PlayTime_Total += add_time;
			if( m_PlayTime_Total > 359999.0f ){ m_PlayTime_Total = 359999.0f; }
		}
		if( m_bAddPlayTime_Area && !m_bGamePause )
		{
			m_PlayTime_Area+= add_time;
			if( m_PlayTime_Area > 3599.0f ){ m_PlayTime_Area = 3599.0f; }
		}
		if( m_bAddPlayTime_Phase && !m_bGamePause )
		{
			m_PlayTime_Phase += add_time;
			if( m_PlayTime_Phase > 3599.0f ){ m_PlayTime_Phase = 3599.0f; }
		}

		// Requests are applied last, so a request made before this call adds no time until the
		// next call.
		if( m_bRequestAddPlayTime_Total ){ m_bAddPlayTime_Total = true; m_bRequestAddPlayTime_Total = false; }
		if( m_bRequestAddPlayTime_Area ){ m_bAddPlayTime_Area = true; m_bRequestAddPlayTime_Area = false; }
		if( m_bRequestAddPlayTime_Phase ){ m_bAddPlayTime_Phase = true; m_bRequestAddPlayTime_Phase = false; }
	}

	public static float getPlayTime_Total()
	{
		return m_PlayTime_Total;
	}

	public static float getPlayTime_Area()
	{
		return m_PlayTime_Area;
	}

	public static float getPlayTime_Phase()
	{ 
		return m_PlayTime_Phase;
	}

	/// <summary>
	/// Loads a total from a whole number. Unlike addPlayTime, no cap is applied here.
	/// </summary>
	public static void setPlayTime_Total( uint time )
	{ 
		m_PlayTime_Total = (float)time;
	}

	public static void setAddPlayTimeFlagAll( bool bFlag )
	{
		setAddPlayTimeFlag_Total( bFlag );
		setAddPlayTimeFlag_Area( bFlag );
		setAddPlayTimeFlag_Phase( bFlag );
	}

	/// <summary>
	/// true only queues a start for the next addPlayTime call. false stops counting at once but
	/// keeps the value and leaves any pending request in place, so true followed by false before
	/// addPlayTime runs still starts the timer on that call.
	/// </summary>
	public static void setAddPlayTimeFlag_Total( bool bFlag )
	{
		if( bFlag ){ m_bRequestAddPlayTime_Total = true; }
		else{ m_bAddPlayTime_Total = false; }
	}

	public static void setAddPlayTimeFlag_Area( bool bFlag )
	{
		if( bFlag ){ m_bRequestAddPlayTime_Area = true; }
		else{ m_bAddPlayTime_Area = false; }
	}

	public static void setAddPlayTimeFlag_Phase( bool bFlag )
	{
		if( bFlag ){ m_bRequestAddPlayTime_Phase = true; }
		else{ m_bAddPlayTime_Phase = false; }
	}

	public static void clearPlayTimeAll()
	{
		m_PlayTime_Total = 0.0f;
		m_PlayTime_Area = 0.0f;
		m_PlayTime_Phase = 0.0f;
	}

	public static void clearPlayTime_Total()
	{
		m_PlayTime_Total = 0.0f;
	}

	public static void clearPlayTime_Area()
	{
		m_PlayTime_Area = 0.0f;
	}

	public static void clearPlayTime_Phase()
	{ 
		m_PlayTime_Phase = 0.0f;
	}

	/// <summary>
	/// Home gets a fixed 999. For any other map it adds m_LimitTime for each map from map_id up to
	/// the stage's last phase, skipping maps that have no DBParam data. Example: starting from
	/// S1A1P2 in a three-phase stage sums the P2 and P3 limits, and starting from P1 sums all
	/// three. This relies on a stage's map IDs being consecutive.
	/// </summary>
	public static void setTotalLimitTime( MapID map_id )
	{
		m_TotalLimitTime = 0;

		if( map_id == MapID.Home )
		{
			m_TotalLimitTime	= 999;
			return;
		}

		StageID stage_id = getStageIDFromMapID( map_id );
		int phase_num = getStagePhaseNum( stage_id );
		MapID start_map_id = getMapIDFromStageID( stage_id );
		for( ; map_id < start_map_id + phase_num; map_id++ )
		{
			DBMapData map_data = DBParam.getMapData( map_id );
			if( map_data != null )
			{
				m_TotalLimitTime += map_data.m_LimitTime;
			}
		}
	}

	public static float getTotalLimitTime()
	{
		return m_TotalLimitTime;
	}

	public static bool isEnableLimitTime()
	{
		return true;
	}

	/// <summary>
	/// Both values are truncated to whole numbers before subtracting, and the difference goes to
	/// LIMIT_I with the range 0 to limit. Example: limit 180 and area time 12.7 give 180 − 12 =
	/// 168.
	/// </summary>
	public static float getRestTime()
	{
		int area_time = (int)m_PlayTime_Area;
		int limit_time = (int)m_TotalLimitTime;
		float rest_time = TelvefenUtility.LIMIT_I( limit_time - area_time, 0, limit_time );

		return rest_time;
	}

	public static void setStageProgress( StageID progress )
	{
		m_StageProgress = progress;
	}

	public static StageID getStageProgress()
	{
		return m_StageProgress;
	}

	/// <summary>
	/// Uses StageID order: every stage at or before the recorded progress is playable.
	/// </summary>
	public static bool isPlayableStage( StageID stage )
	{
		return m_StageProgress >= stage;
	}

	/// <summary>
	/// Also moves the map to the stage's first phase, so call setMapID afterwards if a later phase
	/// is wanted.
	/// </summary>
	public static void setStageID( StageID stage )
	{
		m_StageID = stage;
		setMapID( getMapIDFromStageID( stage ) );
	}

	public static StageID getStageID()
	{
		return m_StageID;
	}

	public static void setMapID( MapID map_id )
	{
		m_MapID = map_id;
	}

	public static MapID getMapID()
	{
		return m_MapID;
	}

	/// <summary>
	/// Stages with no case, such as Invalid, get the text "Unknown" without a DB lookup.
	/// </summary>
	public static string getStageName( StageID stage )
	{
		TextID text_id = TextID.Invalid;
		switch( stage )
		{
			case StageID.S1A1:	text_id = TextID.StageName_S1A1; break;
			case StageID.S1A2:	text_id = TextID.StageName_S1A2; break;
			case StageID.S1A3:	text_id = TextID.StageName_S1A3; break;
			case StageID.S1A4:	text_id = TextID.StageName_S1A4; break;
			case StageID.S2A1:	text_id = TextID.StageName_S2A1; break;
			case StageID.S2A2:	text_id = TextID.StageName_S2A2; break;
			case StageID.S2A3:	text_id = TextID.StageName_S2A3; break;
			case StageID.S2A4:	text_id = TextID.StageName_S2A4; break;
			case StageID.S3A1:	text_id = TextID.StageName_S3A1; break;
			case StageID.S3A2:	text_id = TextID.StageName_S3A2; break;
			case StageID.S3A3:	text_id = TextID.StageName_S3A3; break;
			case StageID.S3A4:	text_id = TextID.StageName_S3A4; break;
			case StageID.EX1:	text_id = TextID.StageName_EX1; break;
			case StageID.SP1:	text_id = TextID.StageName_SP1; break;
			case StageID.SP2:	text_id = TextID.StageName_SP2; break;
			case StageID.SP3:	text_id = TextID.StageName_SP3; break;
		}

		if( text_id != TextID.Invalid )
		{
			return DBParam.getText( text_id );
		}
		else
		{
			return "Unknown";
		}
	}

	/// <summary>
	/// Home counts as stage S1A1. Map IDs with no case return StageID.Invalid.
	/// </summary>
	public static StageID getStageIDFromMapID( MapID map_id )
	{
		StageID stage_id = StageID.Invalid;
		switch( map_id )
		{
				case MapID.Home:
				stage_id = StageID.S1A1;
				break;

			// STAGE 1-1
			case MapID.S1A1P1:
			case MapID.S1A1P2:
			case MapID.S1A1P3:
				stage_id = StageID.S1A1;
				break;
			// STAGE 1-2
			case MapID.S1A2P1:
			case MapID.S1A2P2:
			case MapID.S1A2P3:
				stage_id = StageID.S1A2;
				break;
			// STAGE 1-3
			case MapID.S1A3P1:
			case MapID.S1A3P2:
			case MapID.S1A3P3:
				stage_id = StageID.S1A3;
				break;
			// STAGE 1-4
			case MapID.S1A4P1:
			case MapID.S1A4P2:
			case MapID.S1A4P3:
				stage_id = StageID.S1A4;
				break;

			// STAGE 2-1
			case MapID.S2A1P1:
			case MapID.S2A1P2:
			case MapID.S2A1P3:
				stage_id = StageID.S2A1;
				break;
			// STAGE 2-2
			case MapID.S2A2P1:
			case MapID.S2A2P2:
			case MapID.S2A2P3:
				stage_id = StageID.S2A2;
				break;
			// STAGE 2-3
			case MapID.S2A3P1:
			case MapID.S2A3P2:
			case MapID.S2A3P3:
				stage_id = StageID.S2A3;
				break;
			// STAGE 2-4
			case MapID.S2A4P1:
			case MapID.S2A4P2:
			case MapID.S2A4P3:
				stage_id = StageID.S2A4;
				break;

			// STAGE 3-1
			case MapID.S3A1P1:
			case MapID.S3A1P2:
			case MapID.S3A1P3:
				stage_id = StageID.S3A1;
				break;
			// STAGE 3-2
			case MapID.S3A2P1:
			case MapID.S3A2P2:
			case MapID.S3A2P3:
				stage_id = StageID.S3A2;
				break;
			// STAGE 3-3
			case MapID.S3A3P1:
			case MapID.S3A3P2:
			case MapID.S3A3P3:
				stage_id = StageID.S3A3;
				break;
			// STAGE 3-4
			case MapID.S3A4P1:
			case MapID.S3A4P2:
			case MapID.S3A4P3:
				stage_id = StageID.S3A4;
				break;

			// STAGE EX1
			case MapID.EX1P1:
			case MapID.EX1P2:
			case MapID.EX1P3:
			case MapID.EX1P4:
				stage_id = StageID.EX1;
				break;

			// STAGE SP1
			case MapID.SP1P1:
			case MapID.SP1P2:
			case MapID.SP1P3:
			case MapID.SP1P4:
				stage_id = StageID.SP1;
				break;

			// STAGE SP2
			case MapID.SP2P1:
			case MapID.SP2P2:
			case MapID.SP2P3:
			case MapID.SP2P4:
				stage_id = StageID.SP2;
				break;

			// STAGE SP3
			case MapID.SP3P1:
			case MapID.SP3P2:
			case MapID.SP3P3:
			case MapID.SP3P4:
				stage_id = StageID.SP3;
				break;
		}
		return stage_id;
	}

	/// <summary>
	/// Returns a stage's first-phase map. Later phases are found by offsets from it, as in
	/// getNextMapID, getPhaseNo and setTotalLimitTime.
	/// </summary>
	public static MapID getMapIDFromStageID( StageID stage )
	{
		MapID map_id = MapID.Invalid;
		switch( stage )
		{
			case StageID.S1A1: map_id = MapID.S1A1P1; break;
			case StageID.S1A2: map_id = MapID.S1A2P1; break;
			case StageID.S1A3: map_id = MapID.S1A3P1; break;
			case StageID.S1A4: map_id = MapID.S1A4P1; break;

			case StageID.S2A1: map_id = MapID.S2A1P1; break;
			case StageID.S2A2: map_id = MapID.S2A2P1; break;
			case StageID.S2A3: map_id = MapID.S2A3P1; break;
			case StageID.S2A4: map_id = MapID.S2A4P1; break;

			case StageID.S3A1: map_id = MapID.S3A1P1; break;
			case StageID.S3A2: map_id = MapID.S3A2P1; break;
			case StageID.S3A3: map_id = MapID.S3A3P1; break;
			case StageID.S3A4: map_id = MapID.S3A4P1; break;

			case StageID.EX1: map_id = MapID.EX1P1; break;

			case StageID.SP1: map_id = MapID.SP1P1; break;
			case StageID.SP2: map_id = MapID.SP2P1; break;
			case StageID.SP3: map_id = MapID.SP3P1; break;

			case StageID.Num: map_id = MapID.Invalid; break;
		}
		return map_id;
	}

	/// <summary>
	/// Returns the next consecutive map ID if it is still within this stage's phase range,
	/// otherwise Invalid. Example: S1A1 has three phases starting at S1A1P1, so P2 gives P3 and P3
	/// gives Invalid.
	/// </summary>
	public static MapID getNextMapID( StageID stage_id, MapID map_id )
	{
		MapID next_map_id = MapID.Invalid;
		int phase_num = getStagePhaseNum( stage_id );
		MapID start_map_id = getMapIDFromStageID( stage_id );
		map_id++;
		if( map_id < start_map_id + phase_num )
		{
			next_map_id = map_id;
		}
		else
		{
			next_map_id = MapID.Invalid;
		}

		return next_map_id;
	}

	/// <summary>
	/// True on a stage's last phase, because getNextMapID returns Invalid there.
	/// </summary>
	public static bool isFinalMapID( StageID stage_id, MapID map_id )
	{
		MapID next_map_id = getNextMapID( stage_id, map_id );
		return (next_map_id == MapID.Invalid);
	}

	/// <summary>
	/// Zero-based: the stage's first map gives 0, matching the phase index used for
	/// m_TempResultData.
	/// </summary>
	public static int getPhaseNo()
	{
		MapID start_map_id_x = getMapIDFromStageID( m_StageID );
		return m_MapID - start_map_id_x;
	}

	/// <summary>
	/// Counts every DBParam map entry whose stage and area numbers match those of the stage's first
	/// map, reading indices 0 to getMapDataNum()−1 as MapID values. Time limits, next-map checks
	/// and rank loops all depend on this count, so the map table must give every phase of a stage
	/// the same stage and area numbers.
	/// </summary>
	public static int getStagePhaseNum( StageID stage )
	{
		int phase_num = 0;

		// STAGE_NUM取得
		int map_num = DBParam.getMapDataNum();

		// 指定StageIDの先頭MapIDを取得
		MapID start_map_id = getMapIDFromStageID( stage );

		// 取得したMapIDのマップデータを参照し、そのマップのStageNo、AreaNoを参照
		DBMapData d_data = DBParam.getMapData( start_map_id );
		int stage_no = d_data.m_StageNo;
		int area_no = d_data.m_AreaNo;

		// STAGE_NUM分ループ
		for( int i=0; i<map_num; i++ )
		{
			// MapDataを参照して、前記2種を取得。
			d_data = DBParam.getMapData( (MapID)i );
			if( d_data.m_StageNo == stage_no && d_data.m_AreaNo == area_no )
			{
				// 一致したら、フェーズ数加算
				phase_num++;
			}
		}

		return phase_num;
	}

	/// <summary>
	/// Also passes the difficulty to DBParam.updateDifficultyData, so the DB-side data follows
	/// every change made through this setter.
	/// </summary>
	public static void setDifficultyType( DifficultyType diffType )
	{
		m_DiffType = diffType;

		DBParam.updateDifficultyData( diffType );
	}

	public static DifficultyType getDifficultyType()
	{
		return m_DiffType;
	}

	/// <summary>
	/// Keeps only a smaller time. Example: stored 65535 and new 120 store 120; a later 150 is
	/// ignored, and an equal time changes nothing.
	/// </summary>
	public static void setRecordTime( StageID stage, DifficultyType diff_type, ushort time )
	{
		if( time < m_SaveResultData[(int)stage, (int)diff_type].m_RecordTime )
		{ 
			m_SaveResultData[(int)stage, (int)diff_type].m_RecordTime = time; 
		}
	}

	public static ushort getRecordTime( StageID stage, DifficultyType diff_type )
	{
		return m_SaveResultData[(int)stage, (int)diff_type].m_RecordTime;
	}

	public static ResultRank getResultRank( StageID stage, DifficultyType diff_type )
	{
		return m_SaveResultData[(int)stage, (int)diff_type].m_ResultRank;
	}

	/// <summary>
	/// Keeps the rank with the lower enum value. Starting from RankD, a new rank replaces the
	/// stored one only when it compares lower.
	/// </summary>
	public static void setResultRank( StageID stage, DifficultyType diff_type, ResultRank rank )
	{
		if( rank < m_SaveResultData[(int)stage, (int)diff_type].m_ResultRank )
		{
			m_SaveResultData[(int)stage, (int)diff_type].m_ResultRank = rank;
		}
	}

	/// <summary>
	/// RankC counts as played but not cleared; RankD, the reset value, counts as neither.
	/// </summary>
	public static bool isPlayedStage( StageID stage, DifficultyType diff_type )
	{
		ResultRank rank = getResultRank( stage, diff_type );
		if( rank == ResultRank.RankS || rank == ResultRank.RankA || rank == ResultRank.RankB || rank == ResultRank.RankC )
		{
			return true;
		}
		return false;
	}

	public static bool isClearedStage( StageID stage, DifficultyType diff_type )
	{
		ResultRank rank = getResultRank( stage, diff_type );
		if( rank == ResultRank.RankS || rank == ResultRank.RankA || rank == ResultRank.RankB )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The previous stage is stage − 1, bounded to S1A1..SP3 by LIMIT_I. For S1A1 that gives S1A1
	/// itself, so only its own Normal clear is needed. For any other stage, Hard needs the previous
	/// stage cleared on Hard and this stage cleared on Normal. Example: Hard on S1A3 needs S1A2
	/// Hard and S1A3 Normal both cleared.
	/// </summary>
	public static bool isEnablePlayHard( StageID stage )
	{
		StageID pre_stage = (StageID)TelvefenUtility.LIMIT_I( (int)stage - 1, (int)StageID.S1A1, (int)StageID.SP3 );

		if( stage != pre_stage )
		{
			if( !isClearedStage( pre_stage, DifficultyType.Hard ) ){ return false; }
		}

		if( !isClearedStage( stage, DifficultyType.Normal ) ){ return false; }

		return true;
	}

	/// <summary>
	/// EX1 depends only on progress and ignores the type. Other stages need progress at or past
	/// them; then Normal is always open, Hard goes through isEnablePlayHard, and any other type
	/// returns false.
	/// </summary>
	public static bool isPlayableDifficultyType( StageID stage, DifficultyType type )
	{
		bool is_playable = false;
		if( stage == StageID.EX1 )
		{
			if( m_StageProgress >= StageID.EX1 )
			{
				is_playable = true;
			}
		}
		else
		{
			if( isPlayableStage( stage ) )
			{
				switch( type )
				{
					case DifficultyType.Normal: is_playable = true; break;
					case DifficultyType.Hard: is_playable = isEnablePlayHard( stage ); break;
				}
			}
		}
		return is_playable;
	}

	/// <summary>
	/// Counts stage-and-difficulty pairs at rank B or better, so one stage cleared on both
	/// difficulties counts twice.
	/// </summary>
	public static short getClearStageNum()
	{
		short clear_stage_num = 0;
		for( int i=0; i<(int)StageID.Num; i++ )
		{
			for( int j=0; j<(int)DifficultyType.Num; j++ )
			{
				if( isClearedStage( (StageID)i, (DifficultyType)j ) )
				{
					clear_stage_num ++;
				}
			}
		}
		return clear_stage_num;
	}

	/// <summary>
	/// phase must lie within 0..7, since the array has eight slots.
	/// </summary>
	public static void setTempResultData( int phase, bool bClear, bool bOnRegularTime, bool bDestroyAllEnemy )
	{
		m_TempResultData[phase].m_bClear = bClear;
		m_TempResultData[phase].m_bOnRegularTime = bOnRegularTime;
		m_TempResultData[phase].m_bDestroyAllEnemy = bDestroyAllEnemy;
	}

	public static void clearTempResultData()
	{
		for( int i=0; i<m_TempResultData.Length; i++ )
		{
			m_TempResultData[i].m_bClear = false;
			m_TempResultData[i].m_bOnRegularTime = false;
			m_TempResultData[i].m_bDestroyAllEnemy = false;
		}
	}

	/// <summary>
	/// Reads only the first phase_num slots, using the current stage's phase count. If any phase
	/// was not cleared, the result is C. Otherwise the result is S when every phase was on time and
	/// destroyed all enemies, A when one of those held in every phase, and B when neither did.
	/// Example: three phases cleared, all on time, one without destroy-all gives A.
	/// </summary>
	public static ResultRank getStageResultRank()
	{
		int phase_num = getStagePhaseNum( m_StageID );

		bool bPerfectClearFlag = true;
		bool bRegularTimeFlag = true;
		bool bDestroyAllFlag = true;
		for( int i=0; i<phase_num; i++ )
		{
			TempResultData tRData = m_TempResultData[i];

			if( !tRData.m_bClear ){ bPerfectClearFlag = false; }
			if( !tRData.m_bOnRegularTime ){ bRegularTimeFlag = false; }
			if( !tRData.m_bDestroyAllEnemy ){ bDestroyAllFlag = false; }
		}

		// S>A>Bの順で判定
		if( bPerfectClearFlag )
		{
			if( bRegularTimeFlag && bDestroyAllFlag ){ return ResultRank.RankS; }
			if( bRegularTimeFlag || bDestroyAllFlag ){ return ResultRank.RankA; }
			if( !bRegularTimeFlag && !bDestroyAllFlag ){ return ResultRank.RankB; }
		}

		return ResultRank.RankC;
	}

	/// <summary>
	/// Applies the same rules to a single phase slot.
	/// </summary>
	public static ResultRank getPhaseResultRank( int phase )
	{
		TempResultData tRData = m_TempResultData[phase];
		
		if( tRData.m_bClear )
		{
			if( tRData.m_bOnRegularTime && tRData.m_bDestroyAllEnemy ){ return ResultRank.RankS; }
			if( tRData.m_bOnRegularTime || tRData.m_bDestroyAllEnemy ){ return ResultRank.RankA; }
			return ResultRank.RankB;
		}

		return ResultRank.RankC;
	}

	public static void setClearS3A4HardFlag( bool bFlag )
	{
		m_bClearS3A4Hard = bFlag;
	}

	public static bool getClearS3A4HardFlag()
	{
		return m_bClearS3A4Hard;
	}


	public static void clearEnemyDestroyCount()
	{
		m_EnemyDestroyCount = 0;
	}

	public static void incEnemyDestroyCount()
	{
		m_EnemyDestroyCount++;
	}

	public static int getEnemyDestroyCount()
	{
		return m_EnemyDestroyCount;
	}

	public static void setGamePause( bool bFlag )
	{
		m_bGamePause = bFlag;
	}

	public static bool isGamePause()
	{
		return m_bGamePause;
	}

	public static void setEventSkip( bool bFlag )
	{
		m_bEventSkip = bFlag;
	}

	public static bool isEventSkip()
	{
		return m_bEventSkip;
	}

	public static PlayerStatusData getPlayerStatusData()
	{
		return m_PlayerStatusData;
	}

	public static void resetPlayerParam()
	{
		m_PlayerStatusData.resetPlayerParam();
	}

	public static void calcPlayerParam()
	{
		m_PlayerStatusData.calcPlayerParam();
	}

	/// <summary>
	/// Returns false if the grade is above the player's grade. With bCheckMp it also returns false
	/// when the slot has no skill data or when the cost exceeds current MP; the cost is UseMP ×
	/// UseMpRate truncated to int. Example: 30 × 0.5 = 15, so 15 MP is enough and 14 is not.
	/// </summary>
	public static bool isUsableSkillFromActionGrade( ActionGrade act_grade, bool bCheckMp )
	{
		// graderより上位判定
		if( act_grade > m_PlayerStatusData.getGrade() )
		{
			return false;
		}

		// MP判定
		if( bCheckMp )
		{
			DBSkillData skill_data = getSkillDataFromActionGrade( act_grade );
			if( skill_data == null )
			{
				return false;
			}
			int use_mp = (int)( skill_data.m_UseMP * m_PlayerStatusData.m_UseMpRate );
			if( use_mp > m_PlayerStatusData.m_Mp )
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// A type not assigned to any slot maps to Invalid and returns false.
	/// </summary>
	public static bool isUsableSkillFromActionType( ActionType act_type, bool bCheckMp = true )
	{
		ActionGrade act_grade = getActionGradeFromActionType( act_type );
		return ( act_grade != ActionGrade.Invalid && isUsableSkillFromActionGrade( act_grade, bCheckMp ) );
	}

	public static void setSkillID( ActionGrade grade, SkillID skill_id )
	{
		m_ActionData[(int)grade].setSkillID( skill_id );
	}

	public static DBSkillData getSkillDataFromActionType( ActionType act_type )
	{
		ActionGrade act_grade = getActionGradeFromActionType( act_type );
		if( act_grade != ActionGrade.Invalid )
		{
			return m_ActionData[(int)act_grade].getSkillData();
		}
		return null;
	}

	public static DBSkillData getSkillDataFromActionGrade( ActionGrade grade )
	{
		return m_ActionData[(int)grade].getSkillData();
	}

	public static SkillID getSkillIDFromActionType( ActionType act_type )
	{
		ActionGrade act_grade = getActionGradeFromActionType( act_type );
		if( act_grade != ActionGrade.Invalid )
		{
			return getSkillIDFromActionGrade( act_grade );
		}
		return SkillID.Invalid;
	}

	public static SkillID getSkillIDFromActionGrade( ActionGrade grade )
	{
		return m_ActionData[(int)grade].getSkillID();
	}

	public static void setActionType( ActionGrade grade, ActionType act_type )
	{
		m_ActionData[(int)grade].setActionType( act_type );
	}

	public static ActionType getActionType( ActionGrade grade )
	{
		return m_ActionData[(int)grade].getActionType();
	}

	/// <summary>
	/// Searches the four slots in order and the first match wins, so a type assigned twice resolves
	/// to the lower grade.
	/// </summary>
	public static ActionGrade getActionGradeFromActionType( ActionType act_type )
	{
		for( int i=0; i<m_ActionData.Length; i++ )
		{
			if( m_ActionData[i].getActionType() == act_type )
			{
				return (ActionGrade)i;
			}
		}
		return ActionGrade.Invalid;
	}

	public static BtnID getBtnID( ActionType act_type )
	{
		ActionGrade act_grade = getActionGradeFromActionType( act_type );
		if( act_grade != ActionGrade.Invalid )
		{
			return m_ActionData[(int)act_grade].getBtnID();
		}
		return BtnID.Invalid;
	}

	public static void setEnableAutoLockOn( bool bFlag )
	{
		m_bEnableAutoLockOn = bFlag;
	}

	public static bool isEnableAutoLockOn()
	{
		// A pause turns lock-on off without changing the stored setting.
		if( m_bGamePause ) { return false; }
		return m_bEnableAutoLockOn;
	}

	/// <summary>
	/// Returns true only on the first acquisition; a skill already held gives false.
	/// </summary>
	public static bool acquireSkill( SkillID skill_id )
	{
		if( !isAcquiredSkill( skill_id ) )
		{
			m_bAcquiredSkill[(int)skill_id] = true;
			return true;
		}
		return false;
	}

	public static bool isAcquiredSkill( SkillID skill_id )
	{
		return m_bAcquiredSkill[(int)skill_id];
	}

	/// <summary>
	/// Consumables go to their counter, which stops at 9. Other items go to the list for their
	/// type, where GLOBE and BRACELET share one list. Types with no list return false.
	/// </summary>
	public static bool addItem( ItemData item_data )
	{
		ItemID item_id = item_data.getItemID();

		DBItemData db_item = DBParam.getItemData( item_id );
		if( db_item == null ){ return false; }

		if( db_item.m_ItemType == ItemType.EXPEND )
		{
			ExpendItemID e_item_id = getExpendItemIDFromItemID( item_id );
			return incExpendItemHaveNum( e_item_id );
		}
		else
		{
			ItemList list_holder = getItemList( db_item.m_ItemType );
			if ( list_holder != null ) { return list_holder.addItem( item_data ); }
		}

		return false;
	}

	public static void cleanupItemList( ItemType type )
	{
		ItemList list = getItemList( type );
		if ( list != null ) { list.cleanup(); }
	}

	/// <summary>
	/// Checks without adding: consumables pass while their count is below 9, GRIMOIRE always
	/// passes, and listed types pass while the list holds fewer than 100 kinds.
	/// </summary>
	public static bool isAddItem( ItemData item_data )
	{
		ItemID item_id = item_data.getItemID();

		DBItemData db_item = DBParam.getItemData( item_id );
		if( db_item == null ) { return false; }

		if( db_item.m_ItemType == ItemType.EXPEND )
		{
			ExpendItemID e_item_id = getExpendItemIDFromItemID( item_id );
			if( isAddExpendItem( e_item_id ) ) { return true; }
		}
		else if( db_item.m_ItemType == ItemType.GRIMOIRE ) { return true; }
		else
		{
			ItemList list_holder = getItemList( db_item.m_ItemType );
			if ( list_holder != null && list_holder.getItemKindNum() < 100 ) { return true; }
		}

		return false;
	}

	/// <summary>
	/// BRACELET items share the globe list, so kind counts and cleanup for either type act on both.
	/// </summary>
	public static ItemList getItemList( ItemType item_type )
	{
		switch( item_type )
		{
			case ItemType.GLOBE: return m_ItemList_Globe;
			case ItemType.BRACELET: return m_ItemList_Globe;
			case ItemType.STONE: return m_ItemList_Stone;
			case ItemType.EXPEND: return null;
			default: return null;
		}
	}
	/// <summary>
	/// For EXPEND this returns the number of consumable kinds, not how many are held.
	/// </summary>
	public static int getItemKindNum( ItemType item_type )
	{
		ItemList list = getItemList( item_type );
		if( list != null )
		{
			return list.getItemKindNum();
		}
		else
		{
			if( item_type == ItemType.EXPEND ){ return (int)ExpendItemID.Num; }
			return 0;
		}
	}

	public static int getItemKindNumMax( ItemType item_type )
	{
		ItemList list = getItemList( item_type );
		if( list != null )
		{
			return list.getItemKindNumMax();
		}
		else
		{
			if( item_type == ItemType.EXPEND ){ return m_ExpendItemHaveNum.Length; }
			return 0;
		}
	}


	/// <summary>
	/// Returns −1 when DBParam has no such item. For consumables it subtracts 131 from the item ID
	/// and range-checks the result before reading the counter; every other case returns 0.
	/// </summary>
	public static int getItemHaveNum( ItemID item_id )
	{
		DBItemData db_item = DBParam.getItemData( item_id );
		if( db_item == null ) { return -1; }

		if( db_item.m_ItemType == ItemType.EXPEND )
		{
			int id = (int)item_id - 131;
			if( id >= 0 && id < (int)ExpendItemID.Num )
			{
				return m_ExpendItemHaveNum[id];
			}
		}
		else
		{
			ItemList list_holder = getItemList( db_item.m_ItemType );
		}

		return 0;
	}

	public static int getExpendItemHaveNum( ExpendItemID ei_id )
	{
		return m_ExpendItemHaveNum[(int)ei_id];
	}

	public static void setExpendItemHaveNum( ExpendItemID ei_id, int num )
	{
		m_ExpendItemHaveNum[(int)ei_id] = num;
	}

	/// <summary>
	/// At 9 it returns false with no change. Otherwise it increments the count and sets the
	/// picked-up flag.
	/// </summary>
	public static bool incExpendItemHaveNum( ExpendItemID ei_id )
	{
		if( m_ExpendItemHaveNum[(int)ei_id] < 9 )
		{
			m_ExpendItemHaveNum[(int)ei_id]++;
			m_bGetExpendItem[(int)ei_id] = true;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Never goes below 0; at 0 it returns false.
	/// </summary>
	public static bool decExpendItemHaveNum( ExpendItemID ei_id )
	{
		if( m_ExpendItemHaveNum[(int)ei_id] > 0 )
		{
			m_ExpendItemHaveNum[(int)ei_id]--;
			return true;
		}
		return false;
	}

	public static bool isAddExpendItem( ExpendItemID ei_id )
	{
		return m_ExpendItemHaveNum[(int)ei_id] < 9;
	}

	/// <summary>
	/// Any item ID that is not a consumable returns ExpendItemID.Invalid.
	/// </summary>
	public static ExpendItemID getExpendItemIDFromItemID( ItemID item_id )
	{
		ExpendItemID e_item_id = ExpendItemID.Invalid;
		switch( item_id )
		{
			case ItemID.Expend_Herb: 	e_item_id = ExpendItemID.Herb; break;
			case ItemID.Expend_Potion: 	e_item_id = ExpendItemID.Potion; break;
			case ItemID.Expend_Ether: 	e_item_id = ExpendItemID.Ether; break;
			case ItemID.Expend_Carrot: 	e_item_id = ExpendItemID.Carrot; break;
			case ItemID.Expend_Panacea:	e_item_id = ExpendItemID.Panacea; break;
			case ItemID.Expend_Elixir: 	e_item_id = ExpendItemID.Elixir; break;
		}
		return e_item_id;
	}

	public static ItemID getItemIDFromExpendItemID( ExpendItemID ei_id )
	{
		ItemID item_id = ItemID.Invalid;
		switch( ei_id )
		{
			case ExpendItemID.Herb: 	item_id = ItemID.Expend_Herb; break;
			case ExpendItemID.Potion: 	item_id = ItemID.Expend_Potion; break;
			case ExpendItemID.Ether: 	item_id = ItemID.Expend_Ether; break;
			case ExpendItemID.Carrot: 	item_id = ItemID.Expend_Carrot; break;
			case ExpendItemID.Panacea:	item_id = ItemID.Expend_Panacea; break;
			case ExpendItemID.Elixir: 	item_id = ItemID.Expend_Elixir; break;
		}
		return item_id;
	}

	public static void setGetExpendItemFlag( ExpendItemID ei_id, bool bFlag )
	{
		m_bGetExpendItem[(int)ei_id] = bFlag;
	}

	public static bool isGetExpendItem( ExpendItemID ei_id )
	{
		return m_bGetExpendItem[(int)ei_id];
	}

	public static void resetNewFlagAll()
	{
		m_ItemList_Globe.resetNewFlagAll();
		m_ItemList_Stone.resetNewFlagAll();
		m_PlayerStatusData.resetNewFlagAll();
	}

	public static void setMoney( int money )
	{
		// The amount goes to LIMIT_I with the range 0 to 99999999; addMoney and subMoney pass the
		// result of their arithmetic through the same range.
		m_Money = TelvefenUtility.LIMIT_I( money, 0, 99999999 );
	}

	public static void addMoney( int money )
	{
		m_Money += money;
		m_Money = TelvefenUtility.LIMIT_I( m_Money, 0, 99999999 );
	}

	public static void subMoney( int money )
	{
		m_Money -= money;
		m_Money = TelvefenUtility.LIMIT_I( m_Money, 0, 99999999 );
	}

	public static int getMoney()
	{
		return m_Money;
	}

	public static void setEventVariable( EventVariableID val_id, EventVariableValue val )
	{
		m_EventVariable[(int)val_id] = val;
	}

	public static EventVariableValue getEventVariable( EventVariableID val_id )
	{
		return m_EventVariable[(int)val_id];
	}

	/// <summary>
	/// True only when the variable holds EnableBoot.
	/// </summary>
	public static bool isEnableBootEvent( EventVariableID val_id )
	{
		return m_EventVariable[(int)val_id] == EventVariableValue.EnableBoot;
	}

	public static ShopLineupID getShopLineupID()
	{
		// Stage progress is bounded between S1A1 and 25 by LIMIT_I, then cast to ShopLineupID.
		return (ShopLineupID)TelvefenUtility.LIMIT_I( (int)getStageProgress(), (int)StageID.S1A1, 25 );
	}

	/// <summary>
	/// Draws a value with RAND_BS(0, rndMax) and reports a drop when that value is below val. If
	/// bStatus is set, val first gains the player's m_AddItemDropRandomValue. The overloads below
	/// pass 100 or 200 as rndMax.
	/// </summary>
	public static bool isDropItem( int val, int rndMax, bool bStatus )
	{
		int randam_value = TelvefenUtility.RAND_BS( 0, rndMax );
		if( bStatus ){ val += m_PlayerStatusData.m_AddItemDropRandomValue; }
		return randam_value < val;
	}

	public static bool isDropItem( int val, bool bStatus )
	{
		return isDropItem( val, 100, bStatus );
	}

	public static bool isDropItemSP( int val, bool bStatus )
	{
		return isDropItem( val, 200, bStatus );
	}

	/// <summary>
	/// Adds RAND_BS(90, 10), the player's m_AddDropCoinRate and the difficulty bonus, which is 25
	/// on Hard and 0 otherwise.
	/// </summary>
	public static int getCoinDropRandomValue()
	{
		int drop_random_value = 0;
		drop_random_value += TelvefenUtility.RAND_BS( 90, 10 );
		drop_random_value += m_PlayerStatusData.m_AddDropCoinRate;
		drop_random_value += getAddDropCoinRateFromDifficultyType( m_DiffType );
		return drop_random_value;
	}

	public static int getAddDropCoinRateFromDifficultyType( DifficultyType diff_type )
	{
		int add_rate = 0;
		switch( diff_type )
		{
			case DifficultyType.Normal: add_rate = 0; break;
			case DifficultyType.Hard: add_rate = 25; break;
		}
		return add_rate;
	}

	/// <summary>
	/// The new-game flag takes priority over progress. Stage 3 progress splits on whether S3A4 has
	/// been cleared on Normal, and Num maps to SP3. Values with no case, such as Invalid, leave
	/// GameProgress.Invalid.
	/// </summary>
	public static GameProgress getGameProgress()
	{
		GameProgress progress = GameProgress.Invalid;
		if( isNewGame() )
		{
			progress = GameProgress.NewGame;
		}
		else
		{
			switch( m_StageProgress )
			{
				case StageID.S1A1:
				case StageID.S1A2:
				case StageID.S1A3:
				case StageID.S1A4:
					progress = GameProgress.S1;
					break;
				case StageID.S2A1:
				case StageID.S2A2:
				case StageID.S2A3:
				case StageID.S2A4:
					progress = GameProgress.S2;
					break;
				case StageID.S3A1:
				case StageID.S3A2:
				case StageID.S3A3:
				case StageID.S3A4:
					if( isClearedStage( StageID.S3A4, DifficultyType.Normal ) ){ progress = GameProgress.S3B; }
					else{ progress = GameProgress.S3A; }
					break;
				case StageID.EX1:
					progress = GameProgress.EX1;
					break;
				case StageID.SP1:
					progress = GameProgress.SP1;
					break;
				case StageID.SP2:
					progress = GameProgress.SP2;
					break;
				case StageID.SP3:
				case StageID.Num:
					progress = GameProgress.SP3;
					break;
			}
		}
		return progress;
	}

	public static void setUnlockFlag( UnlockID u_id, bool bFlag )
	{
		// Indexed by (int)UnlockID; both clear() and clearVer120 reset every entry.
		m_bUnlock[(int)u_id] = bFlag;
	}

	public static bool getUnlockFlag( UnlockID u_id )
	{
		return m_bUnlock[(int)u_id];
	}
}
