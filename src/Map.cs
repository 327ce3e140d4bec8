// -------------------------------------------------------------------------------------------------
// マップクラス
// -------------------------------------------------------------------------------------------------
public class Map
{
	// -------------------------------------------------------------------------------------------------
	// 定数
	// -------------------------------------------------------------------------------------------------
	private const	int		ENEMY_POINT_DATA_NUM			=	16;
	/// <summary>
	/// Fixed capacity of the event point array; entries below m_EventPointDataNum are live, and the
	/// rest stay reset with m_No of -1.
	/// </summary>
	private const	int		EVENT_POINT_DATA_NUM			=	48;
	private const	int		SP_MAP_OBJ_NUM					=	16;

	// -------------------------------------------------------------------------------------------------
	// 構造体
	// -------------------------------------------------------------------------------------------------
	public class EnemyPointData
	{
		/// <summary>
		/// Spawn type taken from the tile's offset from MapTileType.Enemy1, so 0 or 1 for the two
		/// enemy tiles; -1 marks an unused slot, and createObject_Generator skips those.
		/// </summary>
		public int						m_No					=	-1;												// @0
		/// <summary>
		/// World position of the centre of the chip the spawn tile sits on.
		/// </summary>
		public Sce.PlayStation.Core.Vector2			m_Pos					=	new Sce.PlayStation.Core.Vector2();				// @4
	};
	// -------------------------------------------------------------------------------------------------
	public class EventPointData
	{
		/// <summary>
		/// Event number 0 to 7, mapped from Event1 to Event8; pairing matches each even number with
		/// the next odd one, such as 0 with 1 and 2 with 3.
		/// </summary>
		public int						m_No					=	-1;												// @0
		/// <summary>
		/// Serial assigned in scan order from m_EventPointSerialCount; m_ConnectNo of a partner
		/// refers to this value, not to an array index.
		/// </summary>
		public int						m_SerialNo				=	-1;												// @4
		/// <summary>
		/// Serial of the paired partner point, or -1 while unpaired.
		/// </summary>
		public int						m_ConnectNo				=	-1;												// @8
		/// <summary>
		/// Chip-sized box covering the event tile; callers add w_half and h_half to x and y to get
		/// its centre.
		/// </summary>
		public TelvefenBoxEx					m_Box					=	new TelvefenBoxEx();									// @c
	};

	// -------------------------------------------------------------------------------------------------
	// 変数
	// -------------------------------------------------------------------------------------------------
	private	MapData					m_MapData				=	new MapData();									// マップデータ

	/// <summary>
	/// Database entry for the current map; it supplies the file name and the per-layer types,
	/// scroll and loop settings. It is null whenever no map is built.
	/// </summary>
	private	DBMapData				m_DBMapData;
	private	MapID					m_MapID					=	MapID.Invalid;
	/// <summary>
	/// Derived from the map id in buildMap; it selects the ambient effect.
	/// </summary>
	private	StageID					m_StageID				=	StageID.Invalid;
	/// <summary>
	/// Set from the PlayerStart tile by initEventPoint. If the map has no such tile, it keeps its
	/// last value, which is (0,0) after exitEventPoint.
	/// </summary>
	private	Sce.PlayStation.Core.Vector2			m_PlayerPos_Start		=	new Sce.PlayStation.Core.Vector2();				// プレイヤー初期配置
	private	Sce.PlayStation.Core.Vector2			m_PlayerPos_End			=	new Sce.PlayStation.Core.Vector2();				// プレイヤー終了位置
	/// <summary>
	/// Five groups, but update, render, phased build and setColor only touch groups 0 to 3. Group 4
	/// is only initialised, destroyed and exited.
	/// </summary>
	private	MapLayerGroup[]			m_LayerGroup;																// マップレイヤーグループ
	/// <summary>
	/// One slot per map chip in row-major order (ChipNumW * y + x). A null slot means no obstacle
	/// there, and every collision query skips it even if the tile type says otherwise.
	/// </summary>
	private	TelvefenBox[]				m_ColBox;														// 障害物インデックステーブル
	private	EnemyPointData[]		m_EnemyPointData;												// 敵生成ポイントデータ配列
	private	int						m_EnemyPointDataNum;											// 敵生成ポイント数
	private	EventPointData[]		m_EventPointData;												// イベントポイントデータ配列
	private	int						m_EventPointDataNum;											// イベントポイント数
	/// <summary>
	/// Only reset in onInit, so event serials keep rising across successive buildMap calls.
	/// </summary>
	private	int						m_EventPointSerialCount;

	private	bool					m_bInit;														// 初期化済みか？
	/// <summary>
	/// Set at the end of buildMap; onRenderEx uses it to start the phased layer build.
	/// </summary>
	private	bool					m_bBuildMap;													// マップ構築済みか？
	/// <summary>
	/// Set only when the phased build in onRenderEx reaches its last phase. Update, render and
	/// isReady all wait for it.
	/// </summary>
	private	bool					m_bBuildMapLayer;												// マップレイヤー構築済みか？
	/// <summary>
	/// Current step, 0 to 7, of the layer build in onRenderEx; one step runs per call.
	/// </summary>
	private	int						m_BuildMapLayerPhase;											// マップレイヤー構築処理フェーズ

	/// <summary>
	/// Ambient effect spawned periodically at the camera centre; Invalid disables it.
	/// </summary>
	private	EffectID				m_EffectID				=	EffectID.Invalid;
	/// <summary>
	/// Countdown in frame-time units until the next spawn. buildMap starts it at 0, so the first
	/// effect appears on the first update after the layers are built.
	/// </summary>
	private	float					m_EffectTimer;
	private	float					m_EffectInterval;

	// -------------------------------------------------------------------------------------------------
	// ワーク
	// -------------------------------------------------------------------------------------------------
	private	static Sce.PlayStation.Core.Vector2				s_Work_Vector2_1		=	new Sce.PlayStation.Core.Vector2();
	/// <summary>
	/// Shared scratch objects reused by every call. A value left in one is overwritten by the next
	/// method that uses the same object, so none may be held across calls.
	/// </summary>
	private	static Sce.PlayStation.Core.Vector3				s_Work_Vector3_1		=	new Sce.PlayStation.Core.Vector3();

	private	static TelvefenBoxEx					s_Work_Box1				=	new TelvefenBoxEx();
	private	static TelvefenBoxEx					s_Work_Box2				=	new TelvefenBoxEx();
	/// <summary>
	/// Obstacle circle used by checkThroughCollision.
	/// </summary>
	private	static TelvefenCircle				s_Work_Circle			=	new TelvefenCircle();
	/// <summary>
	/// Movement segment tested by both segment-based collision checks.
	/// </summary>
	private	static TelvefenCapsule				s_Work_Capsule1			=	new TelvefenCapsule();
	/// <summary>
	/// Obstacle face segment for the normal-vector checkCollision; only its endpoints change per
	/// face.
	/// </summary>
	private	static TelvefenCapsule				s_Work_Capsule2			=	new TelvefenCapsule();

	/// <summary>
	/// Four directions kept sorted by squared distance; together with s_LengthTable it forms a
	/// small insertion-sorted list for each obstacle.
	/// </summary>
	private	static MapColDir[]				s_ColDirTable			=	new MapColDir[4];
	private	static float[]					s_LengthTable			=	new float[4];
	/// <summary>
	/// Obstacle chip indices sorted nearest first by createIndexTable. Entries past the returned
	/// count are -1, and readers must stop at that count.
	/// </summary>
	private	static int[]					s_IndexTable			=	new int[128];

	/// <summary>
	/// Set by onInit and cleared by onExit; getInstance returns null outside that window, and the
	/// last instance initialised wins.
	/// </summary>
	private	static Map						s_Instance				=	null;


	// -------------------------------------------------------------------------------------------------
	// メソッド
	// -------------------------------------------------------------------------------------------------


	/**
	 * コンストラクタ
	 */
	public Map()
	{
	}



	/**
	 * 初期化処理
	 */
	public void onInit()
	{
		// Registered first so that getInstance works as soon as initialisation starts.
		s_Instance = this;

		// マップレイヤーグループ作成
		m_LayerGroup	=	new MapLayerGroup[5];			// 0：背景階層１、1：背景階層２、2：メイン階層１、3：メイン階層２、4：壊せる壁
		// Every group is created and initialised here, including group 4; buildMapLayer later
		// works on these same objects.
		for(int i=0; i<m_LayerGroup.Length; i++)
		{
			m_LayerGroup[i] = new MapLayerGroup();
			m_LayerGroup[i].onInit();
		}


		// 敵生成ポイントデータ配列
		m_EnemyPointData	=	new EnemyPointData[ENEMY_POINT_DATA_NUM];
		for(int i=0; i<m_EnemyPointData.Length; i++)
		{
			m_EnemyPointData[i] = new EnemyPointData();
		}
		// The enemy and event counts start at zero; initEventPoint appends from these counts, so
		// they must be zero before a map is read.
		m_EnemyPointDataNum	=	0;

		// イベントポイントデータ配列
		m_EventPointData	=	new EventPointData[EVENT_POINT_DATA_NUM];
		for(int i=0; i<m_EventPointData.Length; i++)
		{
			m_EventPointData[i] = new EventPointData();
		}
		m_EventPointDataNum		=	0;
		m_EventPointSerialCount	=	0;

		// マップフラグ
		m_bBuildMap			=	false;
		m_bBuildMapLayer	=	false;
		// Phase 0 makes the first onRenderEx after buildMap start with background layer 1.
		m_BuildMapLayerPhase=	0;

		m_bInit				=	true;
	}



	/**
	 * 終了処理
	 */
	public void onExit()
	{
		// Makes a second onExit, or one without onInit, a no-op.
		if(m_bInit == false)
		{
			return;
		}

		// マップデータ破棄
		destroyMap();
		// destroyMap returns early when no map is built, so collision is released here as well.
		// exitCollision checks for null, so a second call does nothing.
		exitCollision();

		// 敵生成ポイントデータ配列
		m_EnemyPointData	=	null;

		// イベントポイントデータ配列
		m_EventPointData	=	null;

		// マップレイヤー
		if(m_LayerGroup != null)
		{
			for(int i=0; i<m_LayerGroup.Length; i++)
			{
				m_LayerGroup[i].onExit();
				m_LayerGroup[i] = null;
			}
			m_LayerGroup	=	null;
		}

		// マップデータ
		if(m_MapData != null)
		{
			// Normally destroyMap has already nulled this field; this branch releases a MapData
			// that no build replaced.
			m_MapData.onExit();
			m_MapData	=	null;
		}

		// マップデータベース
		if(m_DBMapData != null)
		{
			m_DBMapData	=	null;
		}

		// インスタンス解除
		s_Instance	=	null;

		// フラグOFF
		m_bInit				=	false;
	}



	/**
	 * 更新処理
	 */
	public void onUpdate()
	{
		if(m_bInit == false)
		{
			return;
		}

		// Nothing updates until buildMap has loaded data and onRenderEx has finished every build
		// phase.
		if(m_bBuildMap == false)
		{
			return;
		}

		if(m_bBuildMapLayer != true)
		{
			return;
		}

		// Only groups 0 to 3 animate; group 4 is never updated.
		m_LayerGroup[0].onUpdate();
		m_LayerGroup[1].onUpdate();
		m_LayerGroup[2].onUpdate();
		m_LayerGroup[3].onUpdate();

		// エフェクト発生
		if(m_EffectID != EffectID.Invalid)
		{
			float			delta_time	=	TelvefenSystem.getFrameTimeF();
			// Counts down by the frame time; spawning happens once the timer reaches zero or
			// below.
			m_EffectTimer	-=	delta_time;
			if(m_EffectTimer <= 0.0f)
			{
				Sce.PlayStation.Core.Vector3					cam_pos		=	Camera.getPosCenter();

				Object_Effect	obj;
				// The returned object may be null, so the position is only set when creation
				// succeeded.
				obj = ObjectMan.getInstance().addEffect(m_EffectID, 1000, 0.0f);
				if(obj != null)
				{
					obj.setPos(cam_pos.X, cam_pos.Y);
				}

				// Randomises the next gap between half and the full interval, provided getRandRate
				// returns 0 to 1. With an interval of 1.6 the next spawn comes after 0.8 to 1.6.
				m_EffectTimer	=	m_EffectInterval * (0.5f + TelvefenUtility.getRandRate() * 0.5f);
			}
		}
	}



	/**
	 * 描画処理
	 */
	public void onRender()
	{
		if(m_bInit == false)
		{
			return;
		}

		// Same gating as onUpdate; rendering starts only after the last build phase.
		if(m_bBuildMap == false)
		{
			return;
		}

		if(m_bBuildMapLayer != true)
		{
			return;
		}

		// Drawn in index order, background groups 0 and 1 before main groups 2 and 3.
		m_LayerGroup[0].onRender();
		m_LayerGroup[1].onRender();
		m_LayerGroup[2].onRender();
		m_LayerGroup[3].onRender();
	}



	/**
	 * 描画処理（ロー・デフォルト表示リスト用）
	 */
	public void onRenderEx()
	{
		if(m_bInit == false)
		{
			return;
		}

		if(m_bBuildMap == false)
		{
			return;
		}

		// マップレイヤー構築処理
		if(m_bBuildMapLayer == false)
		{
			// Splits layer construction across calls, one phase per call, so one map takes eight
			// calls to finish. Each case increments the phase, and only case 7 marks the build
			// complete.
			switch(m_BuildMapLayerPhase)
			{
				// 背景階層１構築
				case	0:
						// Each group is built from m_MapData with its own sprite list and the
						// three layer types from the same-numbered database layer entry.
						m_LayerGroup[0].buildMapLayer(m_MapData, SpriteListID.Sub_Map_Low_1, m_DBMapData.m_LayerData[0].m_LayerType[0], m_DBMapData.m_LayerData[0].m_LayerType[1], m_DBMapData.m_LayerData[0].m_LayerType[2]);
						m_BuildMapLayerPhase++;
						break;
				// 背景階層２構築
				case	1:
						m_LayerGroup[1].buildMapLayer(m_MapData, SpriteListID.Sub_Map_Low_2, m_DBMapData.m_LayerData[1].m_LayerType[0], m_DBMapData.m_LayerData[1].m_LayerType[1], m_DBMapData.m_LayerData[1].m_LayerType[2]);
						m_BuildMapLayerPhase++;
						break;
				// メイン階層１構築
				case	2:
						m_LayerGroup[2].buildMapLayer(m_MapData, SpriteListID.Sub_Map_High_1, m_DBMapData.m_LayerData[2].m_LayerType[0], m_DBMapData.m_LayerData[2].m_LayerType[1], m_DBMapData.m_LayerData[2].m_LayerType[2]);
						m_BuildMapLayerPhase++;
						break;
				// メイン階層２構築
				case	3:
						m_LayerGroup[3].buildMapLayer(m_MapData, SpriteListID.Sub_Map_High_2, m_DBMapData.m_LayerData[3].m_LayerType[0], m_DBMapData.m_LayerData[3].m_LayerType[1], m_DBMapData.m_LayerData[3].m_LayerType[2]);
						m_BuildMapLayerPhase++;
						break;
				// 前景階層構築
				case	4:
						// Foreground phase with no work; group 4 is never built here.
						m_BuildMapLayerPhase++;
						break;
				// 各種パラメータ設定
				case	5:
						// 自動スクロール設定とループフラグ設定
						for(int i=0; i<=3; i++)
						{
							DBMapData.LayerData	data	=	m_DBMapData.m_LayerData[i];
							// 自動スクロール
							if(data.m_ScrollValueX != 0 || data.m_ScrollValueY != 0)
							{
								m_LayerGroup[i].setScrollParam(data.m_ScrollValueX, data.m_ScrollValueY);
							}
							// ループフラグ
							if(data.m_bLoop == true)
							{
								m_LayerGroup[i].setLoopFlag(true);
							}
						}

						m_BuildMapLayerPhase++;
						break;
				// ガーベージコレクション
				case	6:
						// Runs once, after all layer data has been built.
						TelvefenSystem.gc();
						m_BuildMapLayerPhase++;
						break;
				// 終了
				case	7:
						// Resets the phase so a later rebuild after destroyMap starts again from
						// phase 0.
						m_BuildMapLayerPhase	=	0;
						m_bBuildMapLayer	=	true;
						break;
				// Not reached, since the phase stays between 0 and 7.
				default:
						break;
			}
		}
	}



	/**
	 * マップ構築処理
	 */
	public void buildMap(MapID map_id)
	{
		// buildMap appends event and enemy points to the current counts, so destroyMap (or onInit)
		// must have run since the last build.
		m_DBMapData		=	DBParam.getMapData(map_id);

		m_MapID			=	map_id;
		m_StageID		=	PlayData.getStageIDFromMapID(map_id);

		m_EffectID		=	EffectID.Invalid;
		m_EffectTimer	=	0.0f;
		// Clears any effect left from the previous map; only the stages listed below set one
		// again.
		m_EffectInterval=	0.0f;

		// マップデータ読み込み
		m_MapData = new MapData();
		// A fresh MapData is loaded from the database file name plus ".idb"; initCollision and
		// initEventPoint below both read its header and layers, so this load must come first.
		m_MapData.onInit(string.Format("/Application/res/raw/database/map/" + m_DBMapData.m_FileNameMap + ".idb"));

		// Builds obstacle boxes from layer 7 of the data just loaded.
		initCollision();

		// イベントポイント初期化
		initEventPoint();

		// エフェクト設定
		switch(m_StageID)
		{
			// These stages get a fire-spark effect every 1.6 on average; every other stage keeps
			// Invalid, and onUpdate then skips spawning.
			case	StageID.S3A1:
			case	StageID.S3A2:
			case	StageID.S3A3:
			case	StageID.S3A4:
			case	StageID.EX1:
			case	StageID.SP1:
			case	StageID.SP2:
			case	StageID.SP3:
					m_EffectID		=	EffectID.FireSparks_Map;
					m_EffectInterval=	1.6f;
					break;
		}

		// Set last, so onRenderEx only starts the phased layer build once data, collision and
		// events exist.
		m_bBuildMap	=	true;
	}



	/**
	 * マップ破棄処理
	 */
	public void destroyMap()
	{
		// Does nothing if no map is built, which also makes repeated calls harmless.
		if(m_bBuildMap == false)
		{
			return;
		}

		// イベントポイント破棄
		exitEventPoint();

		exitCollision();

		// マップレイヤー破棄
		for(int i=0; i<m_LayerGroup.Length; i++)
		{
			// All five groups, including group 4, release their layer data.
			m_LayerGroup[i].destroyMapLayer();
		}

		// マップデータ破棄
		if(m_MapData != null)
		{
			m_MapData.onExit();
			m_MapData	=	null;
		}

		m_DBMapData		=	null;
		m_MapID			=	MapID.Invalid;
		m_StageID		=	StageID.Invalid;

		// フラグOFF
		m_bBuildMapLayer	=	false;
		m_bBuildMap			=	false;
		// With the phase back at 0 and both flags off, update and render stop until the next
		// buildMap finishes building.
		m_BuildMapLayerPhase=	0;
	}



	/**
	 * 発生機オブジェクト生成処理
	 */
	public void createObject_Generator()
	{
		// Defaults equal the S1A1 pair; a stage not listed below keeps them.
		int					obj_id_no1		=	226;
		int					obj_id_no2		=	227;

		int					IMPACT_NUM		=	m_EnemyPointDataNum;
		Sce.PlayStation.Core.Vector3		pos				=	s_Work_Vector3_1;

		// ステージごとに分岐
		StageID	stage_id	=	PlayData.getStageID();
		switch(stage_id)
		{
			case	StageID.S1A1:
					obj_id_no1	=	226;
					obj_id_no2	=	227;
					break;
			case	StageID.S1A2:
					obj_id_no1	=	228;
					obj_id_no2	=	229;
					break;
			case	StageID.S1A3:
					obj_id_no1	=	230;
					obj_id_no2	=	231;
					break;
			case	StageID.S1A4:
					obj_id_no1	=	232;
					obj_id_no2	=	233;
					break;

			case	StageID.S2A1:
					obj_id_no1	=	234;
					obj_id_no2	=	235;
					break;
			case	StageID.S2A2:
					obj_id_no1	=	236;
					obj_id_no2	=	237;
					break;
			case	StageID.S2A3:
					obj_id_no1	=	238;
					obj_id_no2	=	239;
					break;
			case	StageID.S2A4:
					obj_id_no1	=	240;
					obj_id_no2	=	241;
					break;

			case	StageID.S3A1:
					obj_id_no1	=	242;
					obj_id_no2	=	243;
					break;
			case	StageID.S3A2:
					obj_id_no1	=	244;
					obj_id_no2	=	245;
					break;
			case	StageID.S3A3:
					obj_id_no1	=	246;
					obj_id_no2	=	247;
					break;
			case	StageID.S3A4:
					obj_id_no1	=	248;
					obj_id_no2	=	249;
					break;

			case	StageID.EX1:
					obj_id_no1	=	250;
					obj_id_no2	=	251;
					break;

			case	StageID.SP1:
					obj_id_no1	=	252;
					obj_id_no2	=	253;
					break;
			case	StageID.SP2:
					obj_id_no1	=	254;
					obj_id_no2	=	255;
					break;
			case	StageID.SP3:
					obj_id_no1	=	256;
					obj_id_no2	=	257;
					break;
		}


		// オブジェクト生成
		for(int i=0; i<IMPACT_NUM; i++)
		{
			EnemyPointData	point		=	m_EnemyPointData[i];
			Object_Generator	obj			=	null;

			// Skips reset slots whose m_No is -1.
			if(point.m_No >= 0)
			{
				// 座標設定
				pos.X	=	point.m_Pos.X;
				pos.Y	=	point.m_Pos.Y;
				pos.Z	=	0.0f;

				// Spawn type 0 uses the stage's first id and type 1 the second; any other value
				// leaves obj null and places nothing.
				switch(point.m_No)
				{
					case	0:
							obj	=	(Object_Generator)ObjectMan.getInstance().addObject(ObjectType.Generator, obj_id_no1, 1000, 0.0f);
							break;
					case	1:
							obj	=	(Object_Generator)ObjectMan.getInstance().addObject(ObjectType.Generator, obj_id_no2, 1000, 0.0f);
							break;
				}


				if(obj != null)
				{
					obj.setPos(pos.X, pos.Y, pos.Z);
				}
			}
		}
	}



	/**
	 * マップオブジェクト生成処理
	 */
	public void createObject_MapObject()
	{
		int				obj_id;
		float			chip_size;

		Sce.PlayStation.Core.Vector2	pos				=	s_Work_Vector2_1;

		MapData.Header	map_header		=	m_MapData.getHeader();
		MapData.LayerData[]	map_layer		=	m_MapData.getLayerData();

		// 座標補正用
		// チップサイズ（データ上のマップチップ１つ分のサイズはチップサイズから見ると２倍）
		int				chip_width		=	map_header.m_ChipNumW;
		int				chip_height		=	map_header.m_ChipNumH;
		chip_size						=	map_header.m_ChipSizeW * 2.0f;
		  
		// マップオブジェクトデータ検索
		for(int i=0; i<chip_height; i++)
		{
			for(int j=0; j<chip_width; j++)
			{
				int						idx				=	0;
				int						mapchip_index;
				// Layer 6 holds the object placement tiles.
				MapData.LayerData		layer			=	map_layer[6];
				MapTileType				mapchip_type	=	MapTileType.Invalid;

				// マップチップのインデックス算出
				mapchip_index	=	chip_width * i + j;

				// マップチップタイプテーブルのポインタ取得
				idx						=	mapchip_index;
				mapchip_type			=	(MapTileType)(layer.m_MapTileType[idx]);

				// マップチップタイプによって処理を分ける
				if(mapchip_type == MapTileType.Invalid)
				{
					continue;
				}

				// -1 marks tiles with no object; the switch below replaces it for known object
				// tiles.
				obj_id	=	-1;

				// 盤面配置オブジェクト出現設定
				bool	enable_box	=	true;
				float	proc_time	=	0.0f;
				switch(mapchip_type)
				{
					case	MapTileType.MapObj_Barrel:
							obj_id	=	262;
							break;
	
					case	MapTileType.MapObj_Pot:
							obj_id	=	263;
							break;
	
					case	MapTileType.MapObj_WoodenBox:
							obj_id	=	264;
							break;
	
					case	MapTileType.MapObj_Ruby_01:
							obj_id	=	267;
							break;
	
					case	MapTileType.MapObj_Ruby_02:
							obj_id	=	268;
							break;

					case	MapTileType.MapObj_TreasureBox_S1:
							obj_id	=	269;
							break;
	
					case	MapTileType.MapObj_TreasureBox_S2:
							obj_id	=	270;
							break;

					case	MapTileType.MapObj_TreasureBox_S3:
							obj_id	=	271;
							break;

					case	MapTileType.MapObj_TreasureBox_EX2:
							obj_id	=	272;
							break;

					// Lava gets a random start time of up to 3 (when getRandRate is 0 to 1) and no
					// collision box, so objects pass over it.
					case	MapTileType.MapObj_Lava_01:
							obj_id	=	273;
							proc_time	=	TelvefenUtility.getRandRate() * 3.0f;
							enable_box	=	false;
							break;

					default:
							break;
				}

				// 出現マップチップなどの場合は以降の処理は行わない。
				if(obj_id == -1)
				{
					continue;
				}

				// オブジェクトの座標はデータに定義された左下座標からの相対座標
				pos.X	=	j * chip_size + chip_size * 0.5f;
				pos.Y	=	i * chip_size + chip_size * 0.5f;

				// オブジェクト生成

				Object_MapObject	obj;
				obj	=	(Object_MapObject)ObjectMan.getInstance().addObject(ObjectType.MapObject, obj_id, 1000, proc_time);
				obj.setPos(pos.X, pos.Y);

				// マップチップインデックスを持たせる（ターゲット用に使用する）
				if(enable_box == true)
				{
					// The object gets the same cell index that deleteCollision takes, so removing
					// the object can clear its obstacle.
					obj.setMapCollisionIndex(mapchip_index);

					// あとで削除するのでコリジョンも確保
					createCollision(j, i, MapTileType.Col_All_UDLR);
				}
			}
		}
	}



	/**
	 * その他処理
	 */
	public void procEtc()
	{
		// Only the listed maps show a portal base effect, placed at the centre of every event
		// point. It needs initEventPoint to have run, so call it after buildMap.
		switch(m_MapID)
		{
			case	MapID.SP1P2:
			case	MapID.SP2P1:
			case	MapID.SP2P3:
			case	MapID.SP3P2:
			case	MapID.SP3P3:
					// イベントポイントに「魔方陣」エフェクト発生
					ObjectMan	obj_man			=	ObjectMan.getInstance();
					for(int i=0; i<m_EventPointDataNum; i++)
					{
						EventPointData	point	=	m_EventPointData[i];
						float			x	=	point.m_Box.x + point.m_Box.w_half;
						float			y	=	point.m_Box.y + point.m_Box.h_half;
						Object_Effect	obj	=	obj_man.addEffect(EffectID.WarpPortal_Base, 0, 0.0f);
						if(obj != null)
						{
							obj.setPos(x, y);
						}
					}
					break;
		}
	}


	public bool checkCollision(TelvefenCapsule capsule)
	{
		return false;
	}

	/**
	 * マップ障害物コリジョンチェック処理
	 */
	public bool checkCollision(ref Sce.PlayStation.Core.Vector3 rColPos, TelvefenCollisionData col, uint colChkBit)
	{
		// Tests the chips under the bounding box of col against layer 7 obstacles. It returns true
		// on the first hit, and later cells are not tested.
		int			map_idx;
		int			mapchip_size;
		uint		colchk_bit;
		MapTileType	map_type;

		MapData.Header	map_header	=	m_MapData.getHeader();
		MapData.LayerData	layer		=	m_MapData.getLayerData()[7];

		mapchip_size			=	(int)(map_header.m_ChipSizeW * 2.0f);

		// Converts the box to a chip range. With x=70, w=20 and size 32: left=2, right = 2 +
		// (20+31)/32 = 3.
		int				left_idx		=	(int)(col.m_BoudingBox.x / mapchip_size);
		int				top_idx			=	(int)(col.m_BoudingBox.y / mapchip_size);
		int				right_idx		=	left_idx + (int)(col.m_BoudingBox.w + mapchip_size - 1) / mapchip_size;
		int				bottom_idx		=	top_idx + (int)(col.m_BoudingBox.h + mapchip_size - 1) / mapchip_size;

		// Clamps the range to the map, so a box partly off the map still tests the cells inside
		// it.
		if(left_idx < 0)
		{
			left_idx	=	0;
		}
		if(top_idx < 0)
		{
			top_idx		=	0;
		}
		if(right_idx > map_header.m_ChipNumW - 1)
		{
			right_idx	=	map_header.m_ChipNumW - 1;
		}
		if(bottom_idx > map_header.m_ChipNumH - 1)
		{
			bottom_idx	=	map_header.m_ChipNumH - 1;
		}

		for(int i=top_idx; i<=bottom_idx; i++)
		{
			for(int j=left_idx; j<=right_idx; j++)
			{
				map_idx		=	map_header.m_ChipNumW * i + j;
				map_type	=	layer.m_MapTileType[map_idx];
				if(map_type != MapTileType.Invalid)
				{
					// A cell counts only when its per-type check bits share a bit with the
					// caller's mask and its box exists.
					colchk_bit	=	MapDef.tblColCheckBit[(int)map_type];

					if((colChkBit & colchk_bit) != 0 && m_ColBox[map_idx] != null)
					{
						// rColPos is passed straight to TelvefenCollision.check, so the caller
						// sees whatever the first hit writes there.
						if(TelvefenCollision.check(ref rColPos, m_ColBox[map_idx], col) == true)
						{
							// ヒット
	 						return true;
						}
					}
				}
			}
		}

		return false;
	}



	/**
	 * 座標から近い順にインデックス作成処理
	 */
	public int createIndexTable(MapData.Header header, Sce.PlayStation.Core.Vector3 pos, int idx_x_begin, int idx_y_begin, int idx_x_end, int idx_y_end, uint colChkBit)
	{
		// 矩形の合計
		int		idx_total	=	(idx_x_end - idx_x_begin) + (idx_y_end - idx_y_begin);

		// ワーク初期化
		int			i;
		int			map_idx;
		int			index_count	=	0;
		int			index_no;
		float		length;
		float		length_min;
		float		length_limit	=	0.0f;
		uint		colchk_bit;
		Sce.PlayStation.Core.Vector2		work_vec	=	s_Work_Vector2_1;
		MapTileType	map_type;
		MapData.LayerData	layer		=	m_MapData.getLayerData()[7];

		// Clears the whole table so stale indices from an earlier query never survive.
		for(i=0; i<s_IndexTable.Length; i++)
		{
			s_IndexTable[i] = -1;
		}

		// 最初の数個の障害物データインデックスを算出（後で判定が早く終了するようにするため）
		for(i=0; i<idx_total; i++)
		{
			// Large sentinel; if no candidate beats it in a pass, index_no stays -1 and nothing is
			// added.
			length_min		=	1e+8f;
			index_no		=	-1;
			for(int ii=idx_y_begin; ii<=idx_y_end; ii++)
			{
				for(int jj=idx_x_begin; jj<=idx_x_end; jj++)
				{
					map_idx		=	header.m_ChipNumW * ii + jj;
					map_type	=	layer.m_MapTileType[map_idx];
					if(map_type != MapTileType.Invalid)
					{
						colchk_bit	=	MapDef.tblColCheckBit[(int)map_type];
					
						if((colChkBit & colchk_bit) != 0 && m_ColBox[map_idx] != null)
						{
							TelvefenBox		box		=	m_ColBox[map_idx];
							// Squared distance from pos to the obstacle centre; squared values
							// keep the order without a square root.
							work_vec.X		=	pos.X - (box.x + box.w * 0.5f);
							work_vec.Y		=	pos.Y - (box.y + box.h * 0.5f);
							length			=	work_vec.LengthSquared();
	
							// 最初に算出したインデックスデータより還離でないといけない。
							if(length < length_min && length > length_limit)
							{
								index_no	=	map_idx;
								length_min	=	length;
							}
						}
					}
				}
			}
	
			if(index_no != -1)
			{
				s_IndexTable[index_count] = index_no;
				index_count++;
				// Raising the limit to the distance just picked forces the next pass to find the
				// next nearest obstacle.
				length_limit = length_min;
			}
		}

		return index_count;
	}



	/**
	 * マップ障害物コリジョンチェック処理（法線ベクトルを補正値として求める方法）
	 */
	public bool checkCollision(ref Sce.PlayStation.Core.Vector3 rColVec, ObjectBase obj, TelvefenCollisionData col, uint colChkBit)
	{
		// Finds a push-out vector for obj by sweeping its last movement against the chip faces.
		// Hits accumulate into rColVec, and true means at least one face was hit.
		int			idx;
		int			l;
		int			left_idx;
		int			top_idx;
		int			right_idx;
		int			bottom_idx;
		int			map_chip_size;
		int			map_chip_size_half;
		float		cx, cy;
		int			index_count;
		bool		ret				=	false;

		MapTileType	map_type;
		Sce.PlayStation.Core.Vector3					pos;
		Sce.PlayStation.Core.Vector3					hit_pos		=	s_Work_Vector3_1;

		MapData.Header	map_header	=	m_MapData.getHeader();
		MapData.LayerData	layer		=	m_MapData.getLayerData()[7];

		// ワーク初期化
		pos				=	obj.getPos();

		// Only X and Y are zeroed and accumulated; rColVec.Z keeps the caller's value.
		rColVec.X		=	0;
		rColVec.Y		=	0;

		map_chip_size			=	(int)(map_header.m_ChipSizeW * 2.0f);		// マップチップサイズ
		// Half chip via shift: 32 gives 16.
		map_chip_size_half		=	map_chip_size >> 1;							// マップチップサイズの半分

		// The cast applies to x before division here, while the position-based overload casts the
		// quotient.
		left_idx		=	(int)col.m_BoudingBox.x / map_chip_size;
		top_idx			=	(int)col.m_BoudingBox.y / map_chip_size;
		right_idx		=	left_idx + (int)(col.m_BoudingBox.w + map_chip_size - 1) / map_chip_size;
		bottom_idx		=	top_idx + (int)(col.m_BoudingBox.h + map_chip_size - 1) / map_chip_size;

		if(left_idx < 0)
		{
			left_idx	=	0;
		}
		if(top_idx < 0)
		{
			top_idx		=	0;
		}
		if(right_idx > map_header.m_ChipNumW - 1)
		{
			right_idx	=	map_header.m_ChipNumW - 1;
		}
		if(bottom_idx > map_header.m_ChipNumH - 1)
		{
			bottom_idx	=	map_header.m_ChipNumH - 1;
		}

		// カプセルは線分になるので現在の座標と過去の座標を線分にして当たり判定を行う
		Sce.PlayStation.Core.Vector3	pos_prev	=	obj.getPosPrev();
		// An unchanged position may come from a forced move, so the segment is rebuilt from the
		// last move vector instead of staying zero length.
		if(pos == pos_prev)
		{
			// 同じであれば移動していないのではなく強制的に移動した可能性があるので移動ベクトルから線分を作らせる。
			Sce.PlayStation.Core.Vector3	move_vector	=	obj.getMoveVectorLast();

			pos_prev.X		=	pos.X - move_vector.X;
			pos_prev.Y		=	pos.Y - move_vector.Y;
			pos_prev.Z		=	pos.Z;
		}

		// ワールド座標線分カプセル作成
		s_Work_Capsule1.x0		=	pos_prev.X;
		s_Work_Capsule1.y0		=	pos_prev.Y;
		s_Work_Capsule1.x1		=	pos.X;
		s_Work_Capsule1.y1		=	pos.Y;
		// The thickness is also subtracted or added in every push below, keeping a gap of
		// thickness plus normal_len from the face.
		s_Work_Capsule1.thick	=	1.0f;

		// 障害物 線分カプセル作成
		s_Work_Capsule2.thick	=	1.0f;

		// 障害物物データのインデックステーブル作成
		// これにより近い障害物から判定を行う事により処理高速化
		index_count	=	createIndexTable(map_header, pos_prev, left_idx, top_idx, right_idx, bottom_idx, colChkBit);

		// コリジョンの数分ループ
		for(l=0; l<col.m_Num; l++)
		{
			TelvefenBoxEx		box		=	col.m_Box[l];

			// 構築済みの障害物インデックステーブルに記録されたマップチップ障害物としてループ
			for(int j=0; j<index_count; j++)
			{
				idx			=	s_IndexTable[j];
				TelvefenBox		map_box		=	m_ColBox[idx];
				float		left_x		=	map_box.x;
				float		up_y		=	map_box.y;
				float		right_x		=	map_box.x + map_box.w;
				float		down_y		=	map_box.y + map_box.h;
				// Uses half a chip rather than half of w; the two agree because every box in
				// m_ColBox is chip-sized.
				float		center_x	=	map_box.x + map_chip_size_half;
				float		center_y	=	map_box.y + map_chip_size_half;
				float		normal_len	=	0.5f;

				map_type	=	layer.m_MapTileType[idx];
				// Per-type face bits as used below: 1 enables U, 2 D, 8 L and 4 R.
				int			collision_bit	=	MapDef.tblCollisionBit[(int)map_type];

				// 各方面要への最短距離テーブル初期化
				for(int ii=0; ii<4; ii++)
				{
					s_ColDirTable[ii]	=	MapColDir.Invalid;
					s_LengthTable[ii]	=	1e+6f;
				}

				// 中心点を算出して障害物の近い方面から最短を算出
				cx	=	center_x;
				cx	=	TelvefenUtility.LIMIT_F(cx, box.x, box.x + box.w);
				cy	=	center_y;
				cy	=	TelvefenUtility.LIMIT_F(cy, box.y, box.y + box.h);

				// If both clamps left the centre unchanged, the chip centre lies inside the object
				// box; the reference point is then moved to the box's top-left plus half a chip.
				if(cx == center_x && cy == center_y)
				{
					cx	=	box.x + map_chip_size_half;
					cy	=	box.y + map_chip_size_half;
				}

				// 物体からマップチップの面までの長さを距離が近い順にソート
				for(int ii=0; ii<4; ii++)
				{
					float	px, py;
					float	length	=	0.0f;

					Sce.PlayStation.Core.Vector2	work_vec	=	s_Work_Vector2_1;
					MapColDir	dir	=	(MapColDir)ii;
					switch(dir)
					{
							case	MapColDir.U:	px = center_x;	py = up_y;		break;
							case	MapColDir.D:	px = center_x;	py = down_y;	break;
							case	MapColDir.L:	px = left_x;	py = center_y;	break;
							case	MapColDir.R:	px = right_x;	py = center_y;	break;
							default:	px = 0.0f;	py = 0.0f;	break;
					}

					work_vec.X	=	cx - px;
					work_vec.Y	=	cy - py;
					length		=	work_vec.LengthSquared();

					for(int jj=0; jj < 4; jj++)
					{
						if(length < s_LengthTable[jj])
						{
							// Shifts farther entries down one slot before inserting; the fourth
							// entry falls off, though with four directions and four slots all
							// stay.
							for(int kk = 3; kk > jj; kk--)
							{
								s_ColDirTable[kk]	=	s_ColDirTable[kk - 1];
								s_LengthTable[kk]	=	s_LengthTable[kk - 1];
							}

							s_ColDirTable[jj]	=	dir;
							s_LengthTable[jj]	=	length;
							break;
						}
					}
				}

				// 各障害物方向に対して基準方向のある障害物とチェック
				for(int i=0; i<s_ColDirTable.Length; i++)
				{
					switch(s_ColDirTable[i])
					{
						case	MapColDir.U:
								// Inside the switch, continue moves on to the next direction,
								// skipping a face whose bit is off.
								if((collision_bit & 1) == 0)		continue;
								// The top edge is widened by half the object width on each side
								// and raised by half its height, so the object's centre path can
								// be tested as a plain segment.
								s_Work_Capsule2.x0	=	left_x - box.w_half;
								s_Work_Capsule2.y0	=	up_y - box.h_half;
								s_Work_Capsule2.x1	=	right_x + box.w_half;
								s_Work_Capsule2.y1	=	up_y - box.h_half;
								if(TelvefenCollision.checkLineLine(ref hit_pos, s_Work_Capsule1, s_Work_Capsule2) == true)
								{
									// ヒット
									rColVec.Y	+=	(hit_pos.Y - pos.Y) - s_Work_Capsule1.thick - normal_len;
									// Shortens the movement segment by the correction so later
									// faces test the already corrected end point.
									s_Work_Capsule1.y1	+=	rColVec.Y;
									ret	=	true;
								}
								break;

						case	MapColDir.D:
								if((collision_bit & 2) == 0)		continue;
								// The bottom edge is widened the same way and lowered by half the
								// object height; a hit pushes Y downward past the edge.
								s_Work_Capsule2.x0	=	right_x + box.w_half;
								s_Work_Capsule2.y0	=	down_y + box.h_half;
								s_Work_Capsule2.x1	=	left_x - box.w_half;
								s_Work_Capsule2.y1	=	down_y + box.h_half;
								if(TelvefenCollision.checkLineLine(ref hit_pos, s_Work_Capsule1, s_Work_Capsule2) == true)
								{
									// ヒット
									rColVec.Y	+=	(hit_pos.Y - pos.Y) + s_Work_Capsule1.thick + normal_len;
									s_Work_Capsule1.y1	+=	rColVec.Y;
									ret	=	true;
								}
								break;

						case	MapColDir.L:
								if((collision_bit & 8) == 0)		continue;
								// For L the tested segment is the chip's right edge moved out by
								// half the object width; a hit moves X in the positive direction.
								s_Work_Capsule2.x0	=	right_x + box.w_half;
								s_Work_Capsule2.y0	=	up_y - box.h_half;
								s_Work_Capsule2.x1	=	right_x + box.w_half;
								s_Work_Capsule2.y1	=	down_y + box.h_half;
								if(TelvefenCollision.checkLineLine(ref hit_pos, s_Work_Capsule1, s_Work_Capsule2) == true)
								{
									// ヒット
									rColVec.X	+=	(hit_pos.X - pos.X) + s_Work_Capsule1.thick + normal_len;
									s_Work_Capsule1.x1	+=	rColVec.X;
									ret	=	true;
								}
								break;

						case	MapColDir.R:
								// break here acts like continue in the other cases, since nothing
								// follows the switch in the loop.
								if((collision_bit & 4) == 0)		break;
								// For R the segment is the chip's left edge moved out by half the
								// object width; a hit moves X in the negative direction.
								s_Work_Capsule2.x0	=	left_x - box.w_half;
								s_Work_Capsule2.y0	=	down_y + box.h_half;
								s_Work_Capsule2.x1	=	left_x - box.w_half;
								s_Work_Capsule2.y1	=	up_y - box.h_half;
								if(TelvefenCollision.checkLineLine(ref hit_pos, s_Work_Capsule1, s_Work_Capsule2) == true)
								{
									// ヒット
									rColVec.X	+=	(hit_pos.X - pos.X) - s_Work_Capsule1.thick - normal_len;
									s_Work_Capsule1.x1	+=	rColVec.X;
									ret	=	true;
								}
								break;
					}
				}
			}
		}

		return ret;
	}



	/// <summary>
	/// Sweeps a thick segment from pos_begin to pos_end against a circle around each obstacle chip.
	/// On the first hit it returns true with that circle's centre; otherwise it returns false with
	/// rColPos at zero.
	/// </summary>
	public bool checkThroughCollision(out Sce.PlayStation.Core.Vector3 rColPos, Sce.PlayStation.Core.Vector3 pos_begin, Sce.PlayStation.Core.Vector3 pos_end, float thick, uint colChkBit)
	{
		int			idx;
		int			map_chip_size;
		int			map_chip_size_half;
		int			index_count;
		bool		ret				=	false;

		TelvefenBox		box;
		TelvefenCircle	circle			=	s_Work_Circle;
		TelvefenCapsule	capsule			=	s_Work_Capsule1;

		MapData.Header	map_header	=	m_MapData.getHeader();
		MapData.LayerData	layer		=	m_MapData.getLayerData()[7];

		// ワーク初期化
		rColPos.X		=	0;
		rColPos.Y		=	0;
		rColPos.Z		=	0;

		map_chip_size			=	(int)(map_header.m_ChipSizeW * 2.0f);		// マップチップサイズ
		map_chip_size_half		=	map_chip_size >> 1;							// マップチップサイズの半分

		// 上下左右インデックス算出
		int		left_idx;
		int		top_idx;
		int		right_idx;
		int		bottom_idx;

		// Orders the endpoints so the chip range runs from the smaller to the larger coordinate,
		// whichever way the segment points.
		if(pos_begin.X <= pos_end.X)
		{
			left_idx		=	(int)pos_begin.X / map_chip_size;
			right_idx		=	(int)pos_end.X / map_chip_size;
		}
		else
		{
			left_idx		=	(int)pos_end.X / map_chip_size;
			right_idx		=	(int)pos_begin.X / map_chip_size;
		}

		if(pos_begin.Y <= pos_end.Y)
		{
			top_idx			=	(int)pos_begin.Y / map_chip_size;
			bottom_idx		=	(int)pos_end.Y / map_chip_size;
		}
		else
		{
			top_idx			=	(int)pos_end.Y / map_chip_size;
			bottom_idx		=	(int)pos_begin.Y / map_chip_size;
		}

		if(left_idx < 0)		left_idx	=	0;
		if(top_idx < 0)			top_idx		=	0;
		if(right_idx > map_header.m_ChipNumW - 1)	right_idx	=	map_header.m_ChipNumW - 1;
		if(bottom_idx > map_header.m_ChipNumH - 1)	bottom_idx	=	map_header.m_ChipNumH - 1;

		// 現在の座標と過去の座標を線分にして当たり判定を行う
		capsule.x0		=	pos_begin.X;
		capsule.y0		=	pos_begin.Y;
		capsule.x1		=	pos_end.X;
		capsule.y1		=	pos_end.Y;
		capsule.thick	=	thick;

		// 障害物物データのインデックステーブル作成
		// これにより近い障害物から判定を行う事により処理高速化
		index_count	=	createIndexTable(map_header, pos_begin, left_idx, top_idx, right_idx, bottom_idx, colChkBit);

		// Radius of three quarters of a chip; with 32 that is 24, wider than the 16 half-width, so
		// circles of neighbouring chips overlap.
		circle.r	=	map_chip_size * 0.75f;

		// 構築済みの障害物インデックステーブルに記録されたマップチップ障害物としてループ
		for(int j=0; j<index_count; j++)
		{
			idx		=	s_IndexTable[j];
			box		=	m_ColBox[idx];

			circle.x	=	box.x + map_chip_size_half;
			circle.y	=	box.y + map_chip_size_half;


			if(TelvefenCollision.check(circle, capsule) == true)
			{
				rColPos.X	=	circle.x;
				rColPos.Y	=	circle.y;
				rColPos.Z	=	0.0f;
				return true;
			}
		}

		// Only reached when no circle was hit, so the result is false.
		return ret;
	}



	/**
	 * イベントポイントとのコリジョンチェック
	 */
	public EventPointData checkEventCollision(TelvefenCollisionData col)
	{
		// Only the first box of the collision data is tested.
		TelvefenBox		target	=	col.m_Box[0];
		float		length;
		float		length_min	=	1e+8f;
		Sce.PlayStation.Core.Vector2		work_vec	=	s_Work_Vector2_1;
		EventPointData	point;
		EventPointData	result		=	null;

		for(int i=0; i<m_EventPointDataNum; i++)
		{
			point	=	m_EventPointData[i];
			// Among overlapping event points, the one whose centre is nearest the target centre
			// wins; with no overlap the result is null.
			if(TelvefenCollision.isOnArea2D(point.m_Box, target) == true)
			{
				work_vec.X		=	(target.x + target.w * 0.5f) - (point.m_Box.x + point.m_Box.w_half);
				work_vec.Y		=	(target.y + target.h * 0.5f) - (point.m_Box.y + point.m_Box.h_half);
				length			=	work_vec.LengthSquared();
				if(length < length_min)
				{
					result		=	point;
					length_min	=	length;
				}

			}
		}

		return result;
	}



	// -------------------------------------------------------------------------------------------------
	// ゲッター群
	// -------------------------------------------------------------------------------------------------
	public static Map getInstance()
	{
		return s_Instance;
	}
	public MapData getMapData()					// マップデータ取得処理
	{
		return m_MapData;
	}
	/// <summary>
	/// Same three conditions that gate onUpdate and onRender.
	/// </summary>
	public bool isReady()
	{
		if(m_bInit == false)
		{
			return false;
		}

		if(m_bBuildMap == false)
		{
			return false;
		}

		if(m_bBuildMapLayer == false)
		{
			return false;
		}

		return true;
	}

	public void getPlayerStartPos(out Sce.PlayStation.Core.Vector3 oPos)
	{
		// Z is always 0, since the map stores only 2D positions.
		oPos.X	=	m_PlayerPos_Start.X;
		oPos.Y	=	m_PlayerPos_Start.Y;
		oPos.Z	=	0.0f;
	}

	public void getPlayerEndPos(out Sce.PlayStation.Core.Vector3 oPos)
	{
		oPos.X	=	m_PlayerPos_End.X;
		oPos.Y	=	m_PlayerPos_End.Y;
		oPos.Z	=	0.0f;
	}
	// -------------------------------------------------------------------------------------------------
	// コリジョン作成処理
	// -------------------------------------------------------------------------------------------------
	public void createCollision(int x, int y, MapTileType type)
	{
		MapData.Header	map_header		=	m_MapData.getHeader();
		MapData.LayerData	layer			=	m_MapData.getLayerData()[7];
		int				idx;
		float			chip_size;

		// Row-major index; only the combined index is range-checked.
		idx				=	map_header.m_ChipNumW * y + x;
		chip_size		=	map_header.m_ChipSizeW * 2.0f;

		if(idx >= 0 && idx < m_ColBox.Length)
		{
			// An existing box and its tile type are left as they are; only an empty slot gets a
			// chip-sized box.
			if(m_ColBox[idx] == null)
			{
				m_ColBox[idx] = new TelvefenBox();
				m_ColBox[idx].x = x * chip_size;
				m_ColBox[idx].y = y * chip_size;
				m_ColBox[idx].w = chip_size;
				m_ColBox[idx].h = chip_size;

				// The collision layer tile is rewritten too, because the checks read the tile type
				// to decide whether the cell applies.
				layer.m_MapTileType[idx]	=	type;
			}
		}
	}



	/**
	 * コリジョン削除処理
	 * @param	idx	インデックス
	 */
	public void deleteCollision(int idx)
	{
		if(idx >= 0 && idx < m_ColBox.Length)
		{
			if(m_ColBox[idx] != null)
			{
				// Only the box is removed; the tile type stays, but every check also requires a
				// box, so the cell is ignored.
				m_ColBox[idx] = null;
			}
		}
	}



	public void setColor(float r, float g, float b)
	{
		// Only groups 0 to 3 are tinted.
		m_LayerGroup[0].setColor(r, g, b);
		m_LayerGroup[1].setColor(r, g, b);
		m_LayerGroup[2].setColor(r, g, b);
		m_LayerGroup[3].setColor(r, g, b);
	}

	public EventPointData getEventPointDataFromSerialNo(int serial)
	{
		// Linear search over live entries; null when no point has that serial.
		for(int i=0; i<m_EventPointDataNum; i++)
		{
			if(m_EventPointData[i].m_SerialNo == serial)
			{
				return m_EventPointData[i];
			}
		}
		
		return null;
	}


	/// <summary>
	/// Returns the idx-th point (from 0) with event number no, in scan order. With points numbered
	/// 0,1,0, the call (0,1) returns the third entry.
	/// </summary>
	public EventPointData getEventPointData(int no, int idx)
	{
		int	count	=	0;
		for(int i=0; i<m_EventPointDataNum; i++)
		{
			if(m_EventPointData[i].m_No == no)
			{
				if(count  == idx)
				{
					return m_EventPointData[i];
				}
				else
				{
					count++;
				}
			}
		}
		
		return null;
	}

	public int getEventPointNum(int no)
	{
		int		num		=	0;
		for(int i=0; i<m_EventPointDataNum; i++)
		{
			if(m_EventPointData[i].m_No == no)
			{
				num++;
			}
		}
		
		return num;
	}

	/**
	 * コリジョン初期化処理
	 */
	private void initCollision()
	{
		int					idx;
		float				chip_size;
		MapTileType			type;
		MapData.Header		map_header		=	m_MapData.getHeader();
		MapData.LayerData		layer			=	m_MapData.getLayerData()[7];

		chip_size	=	map_header.m_ChipSizeW * 2.0f;
		// Sized to one slot per chip of the loaded map, replacing any earlier table.
		m_ColBox	=	new TelvefenBox[map_header.m_ChipNumW * map_header.m_ChipNumH];
		for(int i=0; i<m_ColBox.Length; i++)
		{
			m_ColBox[i]	=	null;
		}
		for(int i=0; i<map_header.m_ChipNumH; i++)
		{
			for(int j=0; j<map_header.m_ChipNumW; j++)
			{
				idx		=	map_header.m_ChipNumW * i + j;
				type	=	layer.m_MapTileType[idx];

				// Every cell whose layer 7 tile value is not negative gets a chip-sized box at its
				// position.
				if((int)type > -1)
				{
					m_ColBox[idx]		=	new TelvefenBox();
					m_ColBox[idx].x		=	j * chip_size;
					m_ColBox[idx].y		=	i * chip_size;
					m_ColBox[idx].w		=	chip_size;
					m_ColBox[idx].h		=	chip_size;
				}
			}
		}
	}



	/**
	 * コリジョン終了処理
	 */
	private void exitCollision()
	{
		if(m_ColBox != null)
		{
			for(int i=0; i<m_ColBox.Length; i++)
			{
				m_ColBox[i]	=	null;
			}
			m_ColBox	=	null;
		}
	}



	/**
	 * イベントポイント初期化処理
	 */
	private void initEventPoint()
	{
		int			idx;
		float		chip_size;
		MapTileType	tile;
		MapData.Header				map_header		=	m_MapData.getHeader();
		// Layer 8 holds the player, enemy and event placement tiles.
		MapData.LayerData				layer			=	m_MapData.getLayerData()[8];
		Sce.PlayStation.Core.Vector2					pos				=	s_Work_Vector2_1;

		chip_size	=	map_header.m_ChipSizeW * 2.0f;
		for(int i=0; i<map_header.m_ChipNumH; i++)
		{
			for(int j=0; j<map_header.m_ChipNumW; j++)
			{
				idx		=	map_header.m_ChipNumW * i + j;
				tile	=	layer.m_MapTileType[idx];

				if(tile != MapTileType.Invalid)
				{
					// Cell centre, used for player and enemy positions; event points store the
					// cell box instead.
					pos.X	=	j * chip_size + chip_size * 0.5f;
					pos.Y	=	i * chip_size + chip_size * 0.5f;
					switch(tile)
					{
						// プレイヤー配置
						case	MapTileType.PlayerStart:
								m_PlayerPos_Start.X		=	pos.X;
								m_PlayerPos_Start.Y		=	pos.Y;
								break;

						// プレイヤー終了
						case	MapTileType.PlayerEnd:
								m_PlayerPos_End.X		=	pos.X;
								m_PlayerPos_End.Y		=	pos.Y;
								break;

						// 敵配置
						case	MapTileType.Enemy1:
						case	MapTileType.Enemy2:
								int		no	=	(int)tile - (int)MapTileType.Enemy1;
								// Appended at the current count, which must be below the array
								// capacity of 16.
								m_EnemyPointData[m_EnemyPointDataNum].m_No		=	no;
								m_EnemyPointData[m_EnemyPointDataNum].m_Pos.X	=	pos.X;
								m_EnemyPointData[m_EnemyPointDataNum].m_Pos.Y	=	pos.Y;
								m_EnemyPointDataNum++;
								break;

						// 次のステージへ移動
						case	MapTileType.Event1:
						case	MapTileType.Event2:
						case	MapTileType.Event3:
						case	MapTileType.Event4:
						// ワープポイント
						case	MapTileType.Event5:
						case	MapTileType.Event6:
						case	MapTileType.Event7:
						case	MapTileType.Event8:
								int	idx2	=	0;
								switch(tile)
								{
									case	MapTileType.Event1:		idx2	=	0;		break;
									case	MapTileType.Event2:		idx2	=	1;		break;
									case	MapTileType.Event3:		idx2	=	2;		break;
									case	MapTileType.Event4:		idx2	=	3;		break;
									case	MapTileType.Event5:		idx2	=	4;		break;
									case	MapTileType.Event6:		idx2	=	5;		break;
									case	MapTileType.Event7:		idx2	=	6;		break;
									case	MapTileType.Event8:		idx2	=	7;		break;
								}

								// データ設定
								m_EventPointData[m_EventPointDataNum].m_No		=	idx2;
								m_EventPointData[m_EventPointDataNum].m_SerialNo=	m_EventPointSerialCount;
								m_EventPointData[m_EventPointDataNum].m_ConnectNo		=	-1;
								m_EventPointData[m_EventPointDataNum].m_Box.x	=	j * chip_size;
								m_EventPointData[m_EventPointDataNum].m_Box.y	=	i * chip_size;
								m_EventPointData[m_EventPointDataNum].m_Box.w	=	chip_size;
								m_EventPointData[m_EventPointDataNum].m_Box.h	=	chip_size;
								// Run after the size is set, before the box is read elsewhere.
								m_EventPointData[m_EventPointDataNum].m_Box.calc();
								m_EventPointDataNum++;

								m_EventPointSerialCount++;
								break;

						default:
								break;
					}
				}
			}
		}

		// イベントポイント同士の接続処理
		if(m_EventPointDataNum > 0)
		{
			// Holds the candidate partner indices for one point.
			int[]	work_table					=	new int[16];

			for(int i=0; i<m_EventPointDataNum; i++)
			{
				// 未接続で偶数のポイントのみチェック
				if((m_EventPointData[i].m_No % 2 != 1) && (m_EventPointData[i].m_ConnectNo == -1))
				{
					int		connect_base_no	=	m_EventPointData[i].m_No + 1;
					int		num				=	0;
					for(int j=0; j<m_EventPointDataNum; j++)
					{
						if((i != j) && (m_EventPointData[j].m_No == connect_base_no) && (m_EventPointData[j].m_ConnectNo == -1))
						{
							work_table[num]	=	j;
							num++;
						}
					}

					if(num > 0)
					{
						int				rand_no;
						EventPointData	point1;
						EventPointData	point2;

						// Picks one candidate at random, so which of several equal partners gets
						// linked can differ between builds.
						rand_no			=	TelvefenUtility.RAND_BS(0, num);
						point1			=	m_EventPointData[i];
						point2			=	m_EventPointData[work_table[rand_no]];

						// Links both ways by serial, so either point can find the other with
						// getEventPointDataFromSerialNo.
						point1.m_ConnectNo	=	point2.m_SerialNo;
						point2.m_ConnectNo	=	point1.m_SerialNo;
					}
				}
			}
		}
	}



	/**
	 * イベントポイント終了処理
	 */
	private void exitEventPoint()
	{
		m_PlayerPos_Start.X	=	0.0f;
		m_PlayerPos_Start.Y	=	0.0f;

		m_PlayerPos_End.X	=	0.0f;
		m_PlayerPos_End.Y	=	0.0f;

		// Resets every slot, not just the used ones, so createObject_Generator sees -1 in all of
		// them.
		for(int i=0; i<m_EnemyPointData.Length; i++)
		{
			m_EnemyPointData[i].m_No	=	-1;
			m_EnemyPointData[i].m_Pos.X	=	0.0f;
			m_EnemyPointData[i].m_Pos.Y	=	0.0f;
		}
		m_EnemyPointDataNum	=	0;

		// Resets m_No and the box; serial and connect values are overwritten when initEventPoint
		// reuses the slot.
		for(int i=0; i<m_EventPointData.Length; i++)
		{
			m_EventPointData[i].m_No	=	-1;
			m_EventPointData[i].m_Box.clear();
		}
		m_EventPointDataNum	=	0;
	}
}
