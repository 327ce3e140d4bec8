/*
 * Runs one play session as a frame-driven state machine. onLoad works through staged loading:
 * common resources and subsystems once, then map-specific building each time a map starts.
 * onUpdate advances m_State, using m_Phase as a sub-step counter and m_Timer as a countdown;
 * changeState resets both. Control usually runs Loading, then StartEvent or ScriptEvent, then
 * Action, then EndEvent, StageClearEvent or GameOver, then the result states, the unlock notices
 * and finally End, which saves and ends the task. PhaseResult re-enters Loading through
 * changeStage, keeping the player object across maps, and onExit tears down the subsystems built
 * in load phase 200.
 */
using System;
using Sce.PlayStation.Core;

public class Task_MainGame :TaskBase
{
	// ==============================
	//	const
	// ==============================
	public const float END_TASK_WAIT_TIME_BEGIN	= 0.1f;
	/// <summary>
	/// Second pause after the stage result, taken in StageResult phase 999 before the unlock
	/// notices or End.
	/// </summary>
	public const float END_TASK_WAIT_TIME_END		= 0.2f;

	/// <summary>
	/// Hold after the screen is covered in EndEvent and GameOver; also passed to
	/// ScreenFilter.startFade_Time in the clear and result fades.
	/// </summary>
	public const float FADE_TIME					= 0.5f;

	/// <summary>
	/// Delay between loading a result BGM and playing it, so playBgm is not called right after
	/// loadBgm.
	/// </summary>
	public const float	RESULT_BGM_LOAD_WAIT_TIME = 0.3f;
	public const float	STAGE_CLEAR_WAIT_TIME	= 0.2f;

	/// <summary>
	/// How long the player must stay near the goal and nearly still, accumulated without a break,
	/// before the map counts as cleared.
	/// </summary>
	public const float	GOAL_WAIT_TIME				= 1.0f;
	/// <summary>
	/// Upper bound on m_PlayerMoveAvg, a running average of the squared move-vector length, for the
	/// player to count as standing still at the goal.
	/// </summary>
	public const float	GOAL_PLAYER_MOVE			= 1.0f;
	/// <summary>
	/// Squared so it can be compared with Vector2.LengthSquared without a square root: the goal
	/// counts as reached within 50 units.
	/// </summary>
	public const float	GOAL_RANGE_SQR				= 50.0f * 50.0f;

	/// <summary>
	/// Time the player must stand on an event point before it fires; if each frame takes 1/60, this
	/// is 15 frames.
	/// </summary>
	public const float	WARP_WAIT_TIME				= 0.25f;
	/// <summary>
	/// Compared with the squared length of the player's move vector; at or below this the player
	/// counts as stopped on an event point.
	/// </summary>
	public const float	WARP_PLAYER_MOVE			= 1.0f;

	/// <summary>
	/// The next-map arrow is shown only while the goal is farther than 128 units; closer than that
	/// the goal portal itself is in view range.
	/// </summary>
	public const float NEXT_ICON_VISIBLE_DISTANCE_SQR = 128.0f * 128.0f;

	// ==============================
	//	enum
	// ==============================
	public enum LoadType
	{
		Invalid = -1,
			
		Common = 0,
		Stage,

		Num,
	}

	/// <summary>
	/// Each value from Loading to End has its own updateState_ handler; the states that are reached
	/// after play share m_Phase and m_Timer, which changeState resets.
	/// </summary>
	public enum State
	{
		Invalid = -1,

		Loading = 0,

		StartEvent,
		Action,
		EndEvent,
		StageClearEvent,
		Branch,
		GameOver,
		PhaseResult,
		StageResult,
		FailedResult,
		UnlockStage,
		UnlockHardMode,
		ScriptEvent,

		EndTask,
		End,

		Num,
	}

	// ==============================
	//	var
	// ==============================
	private SequenceMan		m_ParentTask			= null;

	private ObjectMan		m_ObjMan				= null;
	private Camera			m_Camera				= null;
	private Map				m_Map					= null;
	private Guidance		m_Guidance				= null;
	private ItemGetWindowMan m_ItemGetWndMan		= null;
	private PauseMenu		m_PauseMenu				= null;
	private SkipButton		m_SkipButton			= null;
	private NumberObjectMan	m_NumObjMan				= null;

	/// <summary>
	/// Starts as Invalid and is set to Loading in onInit, so updateState dispatches nothing until
	/// loading has begun.
	/// </summary>
	private State			m_State					= State.Invalid;
	private LoadType		m_LoadType				= LoadType.Invalid;
	private MapID			m_NextMapID				= MapID.Invalid;
	private StageID			m_UnlockStageID			= StageID.Invalid;
	private StageID			m_UnlockHardMode		= StageID.Invalid;

	/// <summary>
	/// Sub-step within the current state; handlers jump in hundreds (0, 100, 200) and use +1 steps
	/// between them, so new steps can be inserted.
	/// </summary>
	private int				m_Phase					= 0;
	/// <summary>
	/// Countdown used by the waiting steps; each handler loads it and subtracts the frame time
	/// until it reaches zero.
	/// </summary>
	private float			m_Timer					= 0.0f;

	/// <summary>
	/// Rank from the last phase or stage result; saved by StageResult together with the area play
	/// time.
	/// </summary>
	private ResultRank		m_ResultRank			= ResultRank.Invalid;
	private ItemData		m_RewardItemData		= new ItemData();

	/// <summary>
	/// Set from the phase rank in PhaseResult (S gives 2, A gives 1) and spent in Action phase 0 of
	/// the next map, which drops one item per point at the player.
	/// </summary>
	private int				m_BonusMana				= 0;

	/// <summary>
	/// True from the moment load phase 200 rebuilds the map until phase 300 sees it ready; only
	/// then does onRenderEx forward to Map.onRenderEx.
	/// </summary>
	private bool			m_bMapRenderEx			= false;

	/// <summary>
	/// Enemy count captured when the goal or stage-clear event starts; zero means every enemy was
	/// defeated, which sets bNoDefeat in the result data.
	/// </summary>
	private int				m_EnemyNum				= 0;
	/// <summary>
	/// One flag per event point number, set by bootEvent(epd) on maps that do not warp; cleared at
	/// the start of each StartEvent. Event point numbers must stay below the array length of 8.
	/// </summary>
	private bool[]			m_bBootedEvent			= null;
	/// <summary>
	/// Number of the event point the player is touching, or -1; reset on load and whenever the
	/// player leaves all event points.
	/// </summary>
	private int				m_ContactEventCollisionNo	= -1;
	/// <summary>
	/// Time spent standing still on the current event point; it stops growing once it reaches
	/// WARP_WAIT_TIME, so an event fires only once until the player steps off.
	/// </summary>
	private float			m_ContactEventCollisionTimer	= 0.0f;

	/// <summary>
	/// Portal effect placed at the goal once the clear conditions hold; its non-null value also
	/// gates the next-map arrow in onUpdate.
	/// </summary>
	private Object_Effect	m_GoalEffectBase		= null;
	/// <summary>
	/// Extra portal effect that exists only while the player is within GOAL_RANGE_SQR of the goal.
	/// </summary>
	private Object_Effect	m_GoalEffectAdd			= null;
	private float			m_GoalTimer				= 0.0f;
	/// <summary>
	/// Halved each frame after adding the current squared move length; changeState resets it to
	/// 1.0, so one still frame brings it to 0.5, under GOAL_PLAYER_MOVE.
	/// </summary>
	private float			m_PlayerMoveAvg			= 0.0f;
	/// <summary>
	/// Goal position minus player position, refreshed every Action frame once the portal exists;
	/// onUpdate reads it to aim the arrow.
	/// </summary>
	private Vector2			m_GoalVector			= new Vector2();
	private float			m_GoalDistanceSqr		= 0.0f;
	private DispObject		m_DispObj_NextIcon		= null;
	/// <summary>
	/// Direction flag of the arrow's bounce: false pulls the arrow back toward -20, true eases it
	/// back to 0.
	/// </summary>
	private bool			m_bNextIconTurn			= true;
	private float			m_NextIconShift			= 0.0f;

	// ==============================
	//	public function
	// ==============================
	public	Task_MainGame(SequenceMan parent)
	{
		// Only stores the parent; all subsystems are created later in load phase 200, so the
		// fields stay null until loading has run.
		m_ParentTask = parent;

		// Eight flags, indexed by event point number in bootEvent(epd).
		m_bBootedEvent = new bool[8];
		for(int i = 0; i < m_bBootedEvent.Length; ++i)
		{
			m_bBootedEvent[i] = false;
		}
	}

	public override void onInit()
	{
		// m_BonusMana is cleared so no drop carries over from a previous session.
		base.onInit();

		m_BonusMana = 0;

		m_LoadType = LoadType.Common;
		// loadStart shows the loading overlay; onLoad then drives the loading phases each frame
		// until loadEnd in Stage phase 302.
		loadStart();
		changeState(State.Loading);
	}

	public override void onExit()
	{
		// Releases subsystems in roughly the reverse order of their creation in load phase 200,
		// nulling each so a second call does nothing.
		if(m_DispObj_NextIcon != null)
		{
			m_DispObj_NextIcon.onExit();
			m_DispObj_NextIcon = null;
		}

		if(m_NumObjMan != null)
		{
			m_NumObjMan.onExit();
			m_NumObjMan = null;
		}

		if(m_SkipButton != null)
		{
			m_SkipButton.onExit();
			m_SkipButton = null;
		}

		if(m_PauseMenu != null)
		{
			m_PauseMenu.onExit();
			m_PauseMenu = null;
		}

		if(m_ItemGetWndMan != null)
		{
			m_ItemGetWndMan.onExit();
			m_ItemGetWndMan = null;
		}

		if(m_Guidance != null)
		{
			m_Guidance.onExit();
			m_Guidance = null;
		}

		if(m_Map != null)
		{
			m_Map.onExit();
			m_Map = null;
		}

		if(m_Camera != null)
		{
			m_Camera.onExit();
			m_Camera = null;
		}

		if(m_ObjMan != null)
		{
			m_ObjMan.onExit();
			m_ObjMan = null;
		}

		// A script still running when the task ends is aborted so it does not continue into the
		// next sequence.
		if(!ScriptEngine.getInstance().isEnd())
		{
			ScriptEngine.getInstance().abort();
		}

		// Stops and unloads all sound and deletes every sprite list and texture in the main and
		// extra resource categories loaded by this task.
		TelvefenSoundMan.stopAll(0.0f);
		TelvefenSoundMan.unloadBgmAll();
		TelvefenSpriteMan.deleteSpriteListFromResCtg(AppDef.RES_CTG_MAIN);
		TelvefenSpriteMan.deleteSpriteListFromResCtg(AppDef.RES_CTG_EX);
		TelvefenTextureMan.deleteTextureFromResCtg(AppDef.RES_CTG_MAIN);
		TelvefenTextureMan.deleteTextureFromResCtg(AppDef.RES_CTG_EX);

		base.onExit();
	}

	public override void onLoad()
	{
		// Does nothing outside loading; changeStage and onInit re-enable it through loadStart.
		if(!isLoading())
		{
			return;
		}

		base.onLoad();

		switch(m_LoadType)
		{
		// Runs once per session: phase 0 requests the map texture and stage BGM, 100 waits for
		// them, 200 builds subsystems, 300 hands over to Stage loading.
		case LoadType.Common:
			switch(m_LoadPhase)
			{
			case 0:
				{
					MapID mapID = PlayData.getMapID();
					DBMapData mapDatabase = DBParam.getMapData(mapID);
					// The map's graphic file comes from the map database; the same path is rebuilt
					// in phase 100 to find the texture handle again.
					TelvefenTextureMan.createTextureFromFileName(
						AppDef.RES_CTG_MAIN,
						"/Application/res/drawable/" + mapDatabase.m_FileNameGraphic + ".png",
						Sce.PlayStation.Core.Graphics.TextureFilterMode.Disabled
					);

					StageID stageID = PlayData.getStageID();
					// BGM by stage group: S1 uses forest, S2 cave, S3 and all SP stages lava, and
					// EX1 escape. Stages not listed load no BGM here.
					switch(stageID)
					{
					case StageID.S1A1:
					case StageID.S1A2:
					case StageID.S1A3:
					case StageID.S1A4:
						TelvefenSoundMan.loadBgm(BgmID.map_forest);
						break;
					case StageID.S2A1:
					case StageID.S2A2:
					case StageID.S2A3:
					case StageID.S2A4:
						TelvefenSoundMan.loadBgm(BgmID.map_cave);
						break;
					case StageID.S3A1:
					case StageID.S3A2:
					case StageID.S3A3:
					case StageID.S3A4:
						TelvefenSoundMan.loadBgm(BgmID.map_lava);
						break;
					case StageID.EX1:
						TelvefenSoundMan.loadBgm(BgmID.escape);
						break;
					case StageID.SP1:
					case StageID.SP2:
					case StageID.SP3:
						TelvefenSoundMan.loadBgm(BgmID.map_lava);
						break;
					}

					m_LoadPhase = 100;
				}
				break;

			case 100:
				// Waits across frames until both the texture and the BGM report ready; breaking
				// out keeps m_LoadPhase at 100 for the next frame.
				if(!TelvefenTextureMan.isReadyAll() || !TelvefenSoundMan.isReadyBgm())
				{
					break;
				}

				{
					MapID mapID = PlayData.getMapID();
					DBMapData mapDatabase = DBParam.getMapData(mapID);
					TelvefenSpriteMan.createSpriteList(
						AppDef.RES_CTG_MAIN,
						SpriteListID.Sub_Map_Base,
						TelvefenSpriteList.Type.NoAlpha,
						TelvefenTextureMan.getTexHandleFromFileName("/Application/res/drawable/" + mapDatabase.m_FileNameGraphic + ".png"),
						3072
					);
				}

				m_LoadPhase = 200;
				break;

			case 200:
				// Runs before m_Guidance exists, so the null check at the end of setupOperate
				// skips the guidance step on this first call.
				setupVirtualPad();

				m_ObjMan = new ObjectMan();
				m_ObjMan.onInit();
				m_ObjMan.setParentTask(this);
				// Stock sizes are set per object type before any object is added; the single
				// player object is added right after, from the Player list.
				m_ObjMan.createStockList((int)ObjectType.Player, 1);
				m_ObjMan.createStockList((int)ObjectType.Npc, 2);
				m_ObjMan.createStockList((int)ObjectType.Effect, 128);
				m_ObjMan.createStockList((int)ObjectType.Item, 128);
				m_ObjMan.createStockList((int)ObjectType.Enemy, 128);
				m_ObjMan.createStockList((int)ObjectType.MapObject, 160);
				m_ObjMan.createStockList((int)ObjectType.Generator, 16);
				m_ObjMan.createStockList((int)ObjectType.Bullet, 64);
				ObjectBase objBase = m_ObjMan.addObject((int)ObjectType.Player, 0, 1000, 0.0f);
				objBase.setSubID((int)PlayerID.P1);
				m_ObjMan.onUpdate();

				m_Map = new Map();
				m_Map.onInit();

				m_Camera = new Camera();
				m_Camera.onInit();
				m_Camera.setObject(objBase);

				m_NumObjMan = new NumberObjectMan();
				m_NumObjMan.onInit();

				m_DispObj_NextIcon = new DispObject();
				m_DispObj_NextIcon.onInit_Sprite(SpriteListID.Main_Interface_1, SpriteDataID.NextIcon, 0.0f, 0.0f);

				m_Guidance = new Guidance();
				m_Guidance.onInit();

				m_ItemGetWndMan = new ItemGetWindowMan();
				m_ItemGetWndMan.onInit();

				m_PauseMenu = new PauseMenu();
				m_PauseMenu.onInit();

				m_SkipButton = new SkipButton();
				m_SkipButton.onInit();

				// Per-session play data is reset here: player parameters, area play time, temp
				// result data and the total time limit for the current map.
				PlayData.resetPlayerParam();
				PlayData.clearPlayTime_Area();
				PlayData.setTotalLimitTime(PlayData.getMapID());
				PlayData.clearTempResultData();

				// After the reset the camera is attached again to the player as returned by the
				// ObjectMan singleton.
				ObjectMan.getInstance().reset();
				Camera.getInstance().setObject(ObjectMan.getInstance().getPlayer());

				// Unpauses the game; StartEvent pauses it again while the opening event plays.
				PlayData.setGamePause(false);

				m_LoadPhase = 300;
				break;

			case 300:
				m_LoadType = LoadType.Stage;
				m_LoadPhase = 0;
				break;
			}
			break;

		// Runs at the start of every map: 0 deletes extra sprites, 100 waits for textures, 200
		// rebuilds the map, 300 spawns its objects, 301 waits for a result screen, 302 starts
		// play.
		case LoadType.Stage:
			switch(m_LoadPhase)
			{
			case 0:
				TelvefenSpriteMan.deleteSpriteListFromResCtg(AppDef.RES_CTG_EX);
				m_LoadPhase = 100;
				break;

			case 100:
				if(!TelvefenTextureMan.isReadyAll())
				{
					break;
				}

				m_LoadPhase = 200;
				break;

			case 200:
			{
				Map map = Map.getInstance();

				// The old map is destroyed before building the one PlayData now names; building is
				// finished only when isReady reports true in phase 300.
				map.destroyMap();
				map.buildMap(PlayData.getMapID());

				m_bMapRenderEx = true;

				m_LoadPhase = 300;
			}
				break;

			case 300:
			{
				Map map = Map.getInstance();
				if(!map.isReady())
				{
					break;
				}
				// Extra map rendering stops once the map is ready.
				m_bMapRenderEx = false;

				// Clearing the destroy count matters because Action only checks the goal after at
				// least one enemy is destroyed on this map.
				PlayData.clearEnemyDestroyCount();

				// Generators and map objects are spawned only after buildMap finishes; the
				// generator count later decides when the goal opens.
				map.createObject_Generator();
				map.createObject_MapObject();
				map.procEtc();

				{
					// ステージ固有の色に
					MapID mapID = PlayData.getMapID();
					DBMapData mapInfoDatabase = DBParam.getMapData(mapID);
					Sweeper.AppMain.setClearColor_OffScreen(mapInfoDatabase.m_ClearColorR, mapInfoDatabase.m_ClearColorG, mapInfoDatabase.m_ClearColorB);
				}

				PlayData.clearPlayTime_Phase();

				// Contact-event tracking starts fresh so a timer from the previous map cannot fire
				// a warp on arrival.
				m_ContactEventCollisionNo = -1;
				m_ContactEventCollisionTimer = 0.0f;
				m_LoadPhase++;
			}
				break;

			case 301:
			{
				// When arriving from PhaseResult, the phase result screen is still showing;
				// loading continues once it has ended or allows progress, and both cases step on
				// to 302.
				DispResult result = DispResult.getInstance();
				if(result.isEnd())
				{
					m_LoadPhase++;
				}
				else if(result.isEnableProgress())
				{
					m_LoadPhase++;
				}
			}
				break;

			case 302:
				// Holds the start until the load has taken at least END_TASK_WAIT_TIME_BEGIN.
				if(getLoadTime() >= END_TASK_WAIT_TIME_BEGIN)
				{
					changeState(State.StartEvent);

					// Only the first enabled event in this order is loaded. Each marks itself
					// Booted so it plays once; S2Begin and S3Begin also enable the first-phase
					// events that bootEvent() then plays after StartEvent.
					bool bBootEvent = false;
					ScriptEngine scriptEngine = ScriptEngine.getInstance();
					if(PlayData.isEnableBootEvent(EventVariableID.Prologue))
					{
						scriptEngine.load("db_event_data_Prologue.idb");
						PlayData.setEventVariable(EventVariableID.Prologue, EventVariableValue.Booted);
						bBootEvent = true;
					}
					else if(PlayData.isEnableBootEvent(EventVariableID.S2Begin))
					{
						scriptEngine.load("db_event_data_S2Begin.idb");
						PlayData.setEventVariable(EventVariableID.S2Begin, EventVariableValue.Booted);
						PlayData.setEventVariable(EventVariableID.S2A1P1, EventVariableValue.EnableBoot);
						bBootEvent = true;
					}
					else if(PlayData.isEnableBootEvent(EventVariableID.S3Begin))
					{
						scriptEngine.load("db_event_data_S3Begin.idb");
						PlayData.setEventVariable(EventVariableID.S3Begin, EventVariableValue.Booted);
						PlayData.setEventVariable(EventVariableID.S3A1P1, EventVariableValue.EnableBoot);
						bBootEvent = true;
					}
					else if(PlayData.isEnableBootEvent(EventVariableID.S3ClearNormal))
					{
						scriptEngine.load("db_event_data_S3ClearNormal.idb");
						PlayData.setEventVariable(EventVariableID.S3ClearNormal, EventVariableValue.Booted);
						bBootEvent = true;
					}
					else if(PlayData.isEnableBootEvent(EventVariableID.EX1ClearHard))
					{
						scriptEngine.load("db_event_data_EX1ClearHard.idb");
						PlayData.setEventVariable(EventVariableID.EX1ClearHard, EventVariableValue.Booted);
						bBootEvent = true;
					}
					else if(PlayData.isEnableBootEvent(EventVariableID.SP1Begin))
					{
						scriptEngine.load("db_event_data_SP1Begin.idb");
						PlayData.setEventVariable(EventVariableID.SP1Begin, EventVariableValue.Booted);
						bBootEvent = true;
					}
					else if(PlayData.isEnableBootEvent(EventVariableID.SP3ClearNormal))
					{
						scriptEngine.load("db_event_data_SP3ClearNormal.idb");
						PlayData.setEventVariable(EventVariableID.SP3ClearNormal, EventVariableValue.Booted);
						bBootEvent = true;
					}
					else if(PlayData.isEnableBootEvent(EventVariableID.SP3ClearHard))
					{
						scriptEngine.load("db_event_data_SP3ClearHard.idb");
						PlayData.setEventVariable(EventVariableID.SP3ClearHard, EventVariableValue.Booted);
						bBootEvent = true;
					}

					// ScriptEvent waits for the script to finish and acts on its result; a plain
					// End result returns to StartEvent.
					if(bBootEvent)
					{
						changeState(State.ScriptEvent);
					}
					else
					{
						changeState(State.StartEvent);
					}

					// Hides the loading overlay and lets a still-open result screen be skipped.
					loadEnd();
				}
				break;
			}
		break;

		default:
			break;
		}
	}

	public override void onUpdate()
	{
		base.onUpdate();

		// ---------------
		if(m_State == State.Action)
		{
			// Select and Start input is read only during Action and while the game is not paused,
			// so events and result screens cannot open the pause menu.
			if(!PlayData.isGamePause())
			{
				updateSystem();
			}
		}

		// ----------------
		bool bPauseProc = m_PauseMenu.isEnd();

		// Play time counts only while a player exists, is not in Event mode and the pause menu is
		// closed; both the area and phase timers get the same flag.
		bool bAddPlayTime = true;
		ObjectMan objMan = ObjectMan.getInstance();
		Object_Player player = objMan.getPlayer();
		if(player != null)
		{
			if(player.getMode() == Object_Player.Mode.Event)
			{
				bAddPlayTime = false;
			}
		}
		else
		{
			bAddPlayTime = false;
		}

		if(!bPauseProc)
		{
			bAddPlayTime = false;
		}
		PlayData.setAddPlayTimeFlag_Area(bAddPlayTime);
		PlayData.setAddPlayTimeFlag_Phase(bAddPlayTime);

		// ----------------
		if(bPauseProc)
		{
			Camera.getInstance().onUpdate();
			Map.getInstance().onUpdate();
			ObjectMan.getInstance().onUpdate();
			// updateState runs after the world objects have updated, so its checks see this
			// frame's player position and death state.
			updateState();
			m_NumObjMan.onUpdate();

			// The arrow appears only after the goal portal exists and the player is more than 128
			// units from the goal.
			if((m_GoalEffectBase != null)
			&& (m_GoalDistanceSqr > NEXT_ICON_VISIBLE_DISTANCE_SQR))
			{
				Object_Player p = ObjectMan.getInstance().getPlayer();
				Vector2 vec = TelvefenWork.Vector2.work1;
				Vector3 playerPos = p.getPos();
				Vector3 camPosShift = Camera.getPosShift();
				float playerBaseHeight = p.getObjectData().m_BaseHeight;

				// Rotation follows the goal direction from m_GoalVector, with 90 added to the
				// returned angle.
				float deg = TelvefenMath.Vector2.getRadianDeg(m_GoalVector) + 90.0f;

				// Bounce: the shift moves 0.5 per frame from 0 to -20 (40 frames), then closes 20%
				// of the gap each frame until it reaches -0.2 or above; from -20 that takes 21
				// frames, after which it snaps to 0 and the pull starts again.
				if(!m_bNextIconTurn)
				{
					m_NextIconShift -= 0.5f;
					if(m_NextIconShift <= -20.0f)
					{
						m_NextIconShift = -20.0f;
						m_bNextIconTurn = true;
					}
				}
				else
				{
					m_NextIconShift += (0.0f - m_NextIconShift) * 0.2f;
					if(m_NextIconShift >= -0.2f)
					{
						m_bNextIconTurn = false;
						m_NextIconShift = 0.0f;
					}
				}
				// The unit goal direction is scaled by the negative shift, so the arrow is pulled
				// back from the goal by up to 20 units and springs forward.
				TelvefenMath.Vector2.normalize(ref vec, m_GoalVector);
				vec.X *= m_NextIconShift;
				vec.Y *= m_NextIconShift;

				// Placed at the player position plus the camera shift and the bounce offset, at
				// the player's base height.
				m_DispObj_NextIcon.setPosOffset(
					playerPos.X + camPosShift.X + vec.X,
					playerPos.Y + camPosShift.Y + vec.Y,
					playerBaseHeight
				);
				m_DispObj_NextIcon.setRotate(deg);
				m_DispObj_NextIcon.setVisible(true);
				m_DispObj_NextIcon.onUpdate();
			}
			else
			{
				// The arrow is hidden whenever the portal is absent or the goal is within 128
				// units.
				m_DispObj_NextIcon.setVisible(false);

			}

			m_Guidance.onUpdate();
			m_ItemGetWndMan.onUpdate();
		}
		else
		{
			// While the menu is open only the menu updates; once it closes, Abort leads to
			// EndTask, and Return and Config resume play.
			m_PauseMenu.onUpdate();
			if(m_PauseMenu.isEnd())
			{
				PauseMenu.Result result = m_PauseMenu.getResult();
				switch(result)
				{
				case PauseMenu.Result.Return:
					break;

				case PauseMenu.Result.Abort:
					changeState(State.EndTask);
					break;

				case PauseMenu.Result.Config:
					break;
				}
			}
		}

		// The skip button updates whether or not the pause menu is open.
		m_SkipButton.onUpdate();
	}

	public override void onRender()
	{
		base.onRender();

		// Draw order: map, objects, damage numbers, next-map arrow, guidance, item window, pause
		// menu, then skip button last.
		Map.getInstance().onRender();
		{
			TelvefenSpeedTest.beginSpeedTest(ProcCategory.Render_Object);
			ObjectMan.getInstance().onRender();
			TelvefenSpeedTest.endSpeedTest(ProcCategory.Render_Object, false, true);
		}

		m_NumObjMan.onRender();

		m_DispObj_NextIcon.onRender();

		{
			TelvefenSpeedTest.beginSpeedTest(ProcCategory.Render_Guidance);
			m_Guidance.onRender();
			TelvefenSpeedTest.endSpeedTest(ProcCategory.Render_Guidance, false, true);
		}

		m_ItemGetWndMan.onRender();
		m_PauseMenu.onRender();

		m_SkipButton.onRender();
	}

	public override void onRenderEx()
	{
		// Forwards only while the map is being rebuilt during Stage loading.
		if(m_bMapRenderEx)
		{
			Map.getInstance().onRenderEx();
		}
	}

	// ----------------
	public void changeStage()
	{
		// Goal portal effects are aborted before the map changes so they do not remain on the next
		// map.
		if(m_GoalEffectBase != null)
		{
			m_GoalEffectBase.end(ObjectBase.EndType.Abort);
			m_GoalEffectBase = null;
		}
		if(m_GoalEffectAdd != null)
		{
			m_GoalEffectAdd.end(ObjectBase.EndType.Abort);
			m_GoalEffectAdd = null;
		}

		// Every object type except Player is removed, so the player object and its state carry
		// over to the next map.
		for(int i = 0; i < (int)ObjectType.Num; ++i)
		{
			if(i != (int)ObjectType.Player)
			{
				ObjectMan.getInstance().removeObjectFromObjectType(i);
			}
		}
		Map.getInstance().destroyMap();

		// Restarts Stage loading from phase 0; PhaseResult sets the next map ID before calling
		// this and switches to Loading right after.
		m_LoadType = LoadType.Stage;
		m_LoadPhase = 0;
		loadStart();
	}

	// ==============================
	//	private function
	// ==============================
	//	init
	private void setupVirtualPad()
	{
		// All button positions are relative to the application resolution; for a resolution of
		// 960x544 the stick sits at (80, 460) with radius 76.
		Vector2 resolution = TelvefenSystem.getResolution(ResolutionType.Application);

		TelvefenVirtualPad.clearButtonDataAll();
		TelvefenVirtualPad.setButtonData_Circle(BtnID.Stick, 80.0f, (float)resolution.Y - 80.0f - 4.0f, 76.0f);
		// The trackpad box is 300 wide and 250 high, anchored 8 from the left and bottom edges.
		TelvefenVirtualPad.setButtonData_Box(BtnID.Trackpad, 8.0f, (float)resolution.Y - 250.0f - 8.0f, 300.0f, 250.0f);
		TelvefenVirtualPad.setButtonData_Circle(BtnID.L, (float)resolution.X - 144.0f - 12.0f, 52.0f, 48.0f);
		TelvefenVirtualPad.setButtonData_Circle(BtnID.R, (float)resolution.X - 40.0f - 12.0f, 156.0f, 48.0f);
		TelvefenVirtualPad.setButtonData_Circle(BtnID.Start, (float)resolution.X - 40.0f - 12.0f, 52.0f, 48.0f);
		bool bInvisible = false;
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Cross,		bInvisible);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Circle,		bInvisible);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Triangle,	bInvisible);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Square,		bInvisible);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.L,			bInvisible);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.R,			bInvisible);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Start,		bInvisible);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Trackpad,	bInvisible);
		// The stick and trackpad positions are set again to the same values as their button data.
		TelvefenVirtualPad.setPos(BtnID.Stick, 80.0f, (float)resolution.Y - 80.0f - 4.0f);
		TelvefenVirtualPad.setPos(BtnID.Trackpad, 8.0f, (float)resolution.Y - 250.0f - 8.0f);
		TelvefenVirtualPad.setDebugDrawFlagAll(true);

		// The face buttons are placed in setupOperate, which also runs on its own when Select
		// switches the control type.
		setupOperate();
	}

	// ----------------
	private void setupOperate()
	{
		// Touch-panel layout uses larger circles (radius 74 for Square, 68 for the others) than
		// the pad layout (56), each inset from the bottom-right corner.
		bool b_TouchPanelOperate = ConfigData.m_OperateType == OperateType.TouchPanel;
		TouchOperateType touchOperateType = ConfigData.m_TouchOperateType;
		Vector2 resolution = TelvefenSystem.getResolution(ResolutionType.Application);

		if(b_TouchPanelOperate)
		{
			TelvefenVirtualPad.setButtonData_Circle(BtnID.Square,		(float)resolution.X - 64.0f - 24.0f - 8.0f,		(float)resolution.Y - 64.0f - 24.0f - 8.0f, 74.0f);
			TelvefenVirtualPad.setButtonData_Circle(BtnID.Cross,		(float)resolution.X - 208.0f - 24.0f - 8.0f,	(float)resolution.Y - 48.0f - 24.0f - 8.0f, 68.0f);
			TelvefenVirtualPad.setButtonData_Circle(BtnID.Triangle,		(float)resolution.X - 168.0f - 24.0f - 8.0f,	(float)resolution.Y - 168.0f - 24.0f - 8.0f, 68.0f);
			TelvefenVirtualPad.setButtonData_Circle(BtnID.Circle,		(float)resolution.X - 48.0f - 24.0f - 8.0f,		(float)resolution.Y - 208.0f - 24.0f - 8.0f,  68.0f);
		}
		else
		{
			TelvefenVirtualPad.setButtonData_Circle(BtnID.Square,		(float)resolution.X - 200.0f - 8.0f,	(float)resolution.Y - 124.0f - 8.0f, 56.0f);
			TelvefenVirtualPad.setButtonData_Circle(BtnID.Cross,		(float)resolution.X - 124.0f - 8.0f,	(float)resolution.Y - 48.0f - 8.0f, 56.0f);
			TelvefenVirtualPad.setButtonData_Circle(BtnID.Triangle,		(float)resolution.X - 124.0f - 8.0f,	(float)resolution.Y - 200.0f - 8.0f, 56.0f);
			TelvefenVirtualPad.setButtonData_Circle(BtnID.Circle,		(float)resolution.X - 48.0f - 8.0f,		(float)resolution.Y - 124.0f - 8.0f,  56.0f);
		}

		// The stick is disabled and the trackpad enabled in both layouts.
		TelvefenVirtualPad.setValidFlag(BtnID.Stick,	false);
		TelvefenVirtualPad.setValidFlag(BtnID.Trackpad,	true);

		bool bInvisible = false;
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Cross,		bInvisible);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Circle,		bInvisible);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Triangle,		bInvisible);
		TelvefenVirtualPad.setDebugDrawFlag(BtnID.Square,		bInvisible);

		// Guidance exists only after load phase 200, so the first call during loading skips it.
		if(m_Guidance != null)
		{
			m_Guidance.setupOperate();
		}
	}

	// ----------------
	//	change state
	private void changeState(State state)
	{
		// Entering any state resets the phase and timer, clears the goal timer and sets the
		// movement average to 1.0, so goal detection always starts fresh.
		m_State = state;

		m_Phase = 0;
		m_Timer = 0.0f;

		m_GoalTimer = 0.0f;
		m_PlayerMoveAvg = 1.0f;
	}

	// ------------------
	//	
	private void updateSystem()
	{
		// Select toggles between pad and touch-panel control and lays the buttons out again; Start
		// opens the pause menu only if it is closed.
		if(TelvefenVirtualPad.isTrigger(BtnID.Select))
		{
			switch(ConfigData.m_OperateType)
			{
			case OperateType.Pad:			ConfigData.m_OperateType = OperateType.TouchPanel;	break;
			case OperateType.TouchPanel:	ConfigData.m_OperateType = OperateType.Pad;			break;
			}

			setupOperate();
		}
		else if(TelvefenVirtualPad.isTrigger(BtnID.Start))
		{
			if(m_PauseMenu.isEnd())
			{
				m_PauseMenu.open();
			}
		}
	}

	// ------------------
	//	
	private void updateState()
	{
		// Timeout and death are checked only during Action, before the dispatch, so the GameOver
		// handler runs in the same frame it is entered.
		if(m_State == State.Action)
		{
			if(PlayData.isEnableLimitTime())
			{
				// The time limit counts only when PlayData has it enabled; a rest time of zero or
				// below ends the game.
				if(PlayData.getRestTime() <= 0.0f)
				{
					changeState(State.GameOver);
				}
			}

			Object_Player player = ObjectMan.getInstance().getPlayer();
			if(player.isDead())
			{
				changeState(State.GameOver);
			}
		}

		switch(m_State)
		{
		case State.Loading:			updateState_Loading();			break;

		case State.StartEvent:		updateState_StartEvent();		break;
		case State.Action:			updateState_Action();			break;
		case State.EndEvent:		updateState_EndEvent();			break;
		case State.StageClearEvent:	updateState_StageClearEvent();	break;
		case State.Branch:			updateState_Branch();			break;
		case State.GameOver:		updateState_GameOver();			break;
		case State.PhaseResult:		updateState_PhaseResult();		break;
		case State.StageResult:		updateState_StageResult();		break;
		case State.FailedResult:	updateState_FailedResult();		break;
		case State.UnlockStage:		updateState_UnlockStage();		break;
		case State.UnlockHardMode:	updateState_UnlockHardMode();	break;
		case State.ScriptEvent:		updateState_ScriptEvent();		break;

		case State.EndTask:			updateState_EndTask();			break;
		case State.End:				updateState_End();				break;

		default:													break;

		}
	}

	/// <summary>
	/// Empty because onLoad drives loading; the state leaves Loading from load phase 302.
	/// </summary>
	private void updateState_Loading()
	{
	}

	/// <summary>
	/// Opening sequence of each map: 0 sets up and uncovers the screen, 100 starts the player's
	/// entry, 200 waits for control, 300 plays an intro script, and 400 hands over to Action.
	/// </summary>
	private void updateState_StartEvent()
	{
		switch(m_Phase)
		{
		case 0:
		{
			//player
			Object_Player player = ObjectMan.getInstance().getPlayer();

			// BGM starts only if nothing is playing, so a track already running from the previous
			// map or script continues.
			if(!TelvefenSoundMan.isPlayingBgmAll())
			{
				TelvefenSoundMan.playBgm(0, 1.0f, true);
			}

			PlayData.setGamePause(true);
			PlayData.clearPlayTime_Phase();

			player.procEvent(ObjectEventID.Init, null, 0);

			// Event point flags are cleared for the new map or restart.
			for(int i = 0; i < m_bBootedEvent.Length; ++i)
			{
				m_bBootedEvent[i] = false;
			}

			ScreenFilter screenFilter = ScreenFilter.getInstance();
			// The low filter is set fully opaque and then faded out over 0.2, revealing the map.
			screenFilter.setAlpha(ScreenFilter.Type.Low, 1.0f);
			screenFilter.setAlpha(ScreenFilter.Type.All, 0.0f);
			screenFilter.startFadeOut_Time(ScreenFilter.Type.Low, 0.2f);

			m_Phase = 100;
		}
			break;

		case 100:
			if(ScreenFilter.getInstance().isEndAll())
			{
				Object_Player player = ObjectMan.getInstance().getPlayer();

				player.procEvent(ObjectEventID.Start, null, 0);
				m_Phase = 200;
			}
			break;

		case 200:
			{
				//player
				Object_Player player = ObjectMan.getInstance().getPlayer();
				// The intro script check runs only after the player's start event returns it to
				// Game mode.
				if((int)player.getMode() == (int)Object_Player.Mode.Game)
				{
					if(bootEvent())
					{
						m_Phase = 300;
					}
					else
					{
						m_Phase = 400;
					}
				}
			}
			break;

		case 300:
		{
			ScriptEngine scriptEngine = ScriptEngine.getInstance();
			// While the script runs, Start skips it once and closes the skip button; otherwise the
			// button is opened if it is not already waiting.
			if(!scriptEngine.isEnd())
			{
				if(!scriptEngine.isSkip())
				{
					if(TelvefenVirtualPad.isTrigger(BtnID.Start))
					{
						//skip
						scriptEngine.skip();

						if(!m_SkipButton.isEnd())
						{
							m_SkipButton.close();
						}
					}
					else
					{
						if(!m_SkipButton.isWait())
						{
							m_SkipButton.open();
						}
					}
				}
			}
			else
			{
				// The skip button is closed when the script ends, whether or not it was skipped.
				if(!m_SkipButton.isEnd())
				{
					m_SkipButton.close();
				}
				m_Phase = 400;
			}
		}
			break;

		case 400:
		{
			//guidance
			Guidance guidance = Guidance.getInstance();
			if(guidance != null)
			{
				// Guidance fades in only if it is fully hidden.
				if(guidance.getAlpha() == 0.0f)
				{
					guidance.procEvent(Guidance.EventID.FadeIn);
				}
			}

			PlayData.setGamePause(false);
			changeState(State.Action);
		}
			break;
		}
	}

	private void updateState_Action()
	{
		switch(m_Phase)
		{
		// Phase 0 runs once per entry to Action: it drops any bonus mana earned by the previous
		// phase rank, one item per point at the player's position.
		case 0:
		{
			//ボーナスマナを渡す
			if(m_BonusMana > 0)
			{
				// そのままドロップ
				ObjectMan objMan = ObjectMan.getInstance();

				Vector3 playerPos = objMan.getPlayer().getPos();
				for(int i = 0; i < m_BonusMana; ++i)
				{
					objMan.dropItemSimple(playerPos, 197, ItemID.Invalid, 16, true);
				}

				m_BonusMana = 0;
			}

			m_Phase++;
		}
			break;

		case 1:
		{
			//script
			ScriptEngine scriptEngine = ScriptEngine.getInstance();

			// Event and goal checks run only while no script is running; while one runs, only skip
			// input is handled.
			if(scriptEngine.isEnd())
			{
				if(!m_SkipButton.isEnd())
				{
					m_SkipButton.close();
				}

				Map map = Map.getInstance();
				ObjectMan objMan = ObjectMan.getInstance();

				Object_Player player = objMan.getPlayer();
				// Event points are checked only in Game mode and never on map SP3P4.
				if( ( (int)player.getMode() == (int)Object_Player.Mode.Game )
				&&	( PlayData.getMapID() != MapID.SP3P4 ) )
				{
					//イベント判定
					Map.EventPointData epd = Map.getInstance().checkEventCollision(player.getCollision_Chara());
					if(epd != null)
					{
						// The timer grows only while the player is nearly still on the event
						// point. It is not reset while the player stays on any event point, so the
						// event fires once until the player steps off all of them.
						if(m_ContactEventCollisionTimer < WARP_WAIT_TIME)
						{
							// 停止じゃなきゃダメ
							Vector3 moveVec = player.getMoveVector();
							if(moveVec.LengthSquared() <= WARP_PLAYER_MOVE)
							{
								m_ContactEventCollisionTimer += TelvefenSystem.getFrameTimeF();
								if(m_ContactEventCollisionTimer >= WARP_WAIT_TIME)
								{
									bootEvent(epd);
								}
							}
						}
						m_ContactEventCollisionNo = epd.m_No;
					}
					else
					{
						m_ContactEventCollisionNo = -1;
						m_ContactEventCollisionTimer = 0.0f;
					}
				}
				//clear
				if(PlayData.getEnemyDestroyCount() > 0)
				{
					if(	( objMan.getObjectNum((int)ObjectType.Generator) <= 0 )
					&&	( objMan.getObjectNumFromObjectSubType((int)ObjectType.Enemy, ObjectSubType.Boss) <= 0 )
					)
					{
						Vector3 goalPos = TelvefenWork.Vector3.work1;
						Vector3 playerPos = player.getPos();
						Vector3 playerMove = player.getPosPrev();

						map.getPlayerEndPos(out goalPos);
						// The base portal is created once and kept; if addEffect returns null it
						// is tried again on the next frame.
						if(m_GoalEffectBase == null)
						{
							m_GoalEffectBase = objMan.addEffect(EffectID.GoalPortal_Base, 1000, 0.0f);
							if(m_GoalEffectBase != null)
							{
								m_GoalEffectBase.setPos(goalPos);
							}
						}

						m_GoalVector.X = goalPos.X - playerPos.X;
						m_GoalVector.Y = goalPos.Y - playerPos.Y;
						m_GoalDistanceSqr = m_GoalVector.LengthSquared();

						// The average halves the sum each frame, so a stop after moving at squared
						// speed 4 gives 2, 1, 0.5, reaching the still threshold on the second
						// still frame.
						m_PlayerMoveAvg += player.getMoveVector().LengthSquared();
						m_PlayerMoveAvg *= 0.5f;

						// The extra portal exists only while the player is in range and is ended
						// as soon as the player leaves.
						if(m_GoalDistanceSqr <= GOAL_RANGE_SQR)
						{
							if(m_GoalEffectAdd == null)
							{
								m_GoalEffectAdd = objMan.addEffect(EffectID.GoalPortal_Add, 1000, 0.0f);
								if(m_GoalEffectAdd != null)
								{
									m_GoalEffectAdd.setPos(goalPos);
								}
							}
						}
						else
						{
							if(m_GoalEffectAdd != null)
							{
								m_GoalEffectAdd.end(ObjectBase.EndType.None);
								m_GoalEffectAdd = null;
							}
						}

						// Any frame out of range or moving resets the goal timer, so
						// GOAL_WAIT_TIME must pass in one unbroken stretch.
						if(	(m_PlayerMoveAvg <= GOAL_PLAYER_MOVE)
						&&	(m_GoalDistanceSqr <= GOAL_RANGE_SQR) )
						{
							m_GoalTimer += TelvefenSystem.getFrameTimeF();
							if(m_GoalTimer >= GOAL_WAIT_TIME)
							{
								// The stage's final map leads to StageClearEvent; any other map
								// leads to EndEvent and then PhaseResult.
								if(PlayData.isFinalMapID(PlayData.getStageID(), PlayData.getMapID()))
								{
									//stage clear
									changeState(State.StageClearEvent);
								}
								else
								{
									//phase clear
									changeState(State.EndEvent);
								}
							}
						}
						else
						{
							m_GoalTimer = 0.0f;
						}
					}
				}
			}
			else
			{
				if(!scriptEngine.isSkip())
				{
					if(TelvefenVirtualPad.isTrigger(BtnID.Start))
					{
						//skip
						scriptEngine.skip();

						if(!m_SkipButton.isEnd())
						{
							m_SkipButton.close();
						}
					}
					else
					{
						if(!m_SkipButton.isWait())
						{
							m_SkipButton.open();
						}
					}
				}
			}
		}
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// End of a non-final map: 0 starts the goal event and records the result inputs, 100 covers
	/// the screen once the player regains control, 200 waits for the cover, 300 holds before
	/// Branch.
	/// </summary>
	private void updateState_EndEvent()
	{
		switch(m_Phase)
		{
		case 0:
		{
			//player
			Object_Player player = ObjectMan.getInstance().getPlayer();
			player.procEvent(ObjectEventID.Goal, null, 0);

			//guidance
			Guidance guidance = Guidance.getInstance();
			if(guidance != null)
			{
				// Guidance fades out only if fully visible.
				if(guidance.getAlpha() == 1.0f)
				{
					guidance.procEvent(Guidance.EventID.FadeOut);
				}
			}

			//
			m_EnemyNum = ObjectMan.getInstance().getObjectNum((int)ObjectType.Enemy);
			// m_NextMapID decides what Branch does; Invalid here means there is no next map in
			// this stage.
			m_NextMapID = PlayData.getNextMapID(PlayData.getStageID(), PlayData.getMapID());
			m_Phase = 100;
		}
			break;

		case 100:
		{
			//player
			Object_Player player = ObjectMan.getInstance().getPlayer();
			if((int)player.getMode() == (int)Object_Player.Mode.Game)
			{
				ScreenFilter.getInstance().startFadeIn_Time(ScreenFilter.Type.Low, 0.2f);

				//music
				if(m_NextMapID == MapID.Invalid)
				{
					TelvefenSoundMan.stopAll(0.2f);
				}

				m_Phase = 200;
			}
		}
			break;

		case 200:
			if(ScreenFilter.getInstance().isEndAll())
			{
				if(m_NextMapID != MapID.Invalid)
				{
					m_Timer = FADE_TIME;
					m_Phase = 300;
				}
				else
				{
					// With no next map, the state also waits for the BGM fade to finish.
					if(!TelvefenSoundMan.isPlayingBgmAll())
					{
						m_Timer = FADE_TIME;
						m_Phase = 300;
					}
				}
			}
			break;

		case 300:
			m_Timer -= TelvefenSystem.getFrameTimeF();
			if(m_Timer <= 0.0f)
			{
				changeState(State.Branch);
			}
			break;
		}
	}

	/// <summary>
	/// End of the final map: 0 pauses and clears goal state, 1 waits for guidance and music to
	/// stop, 100 shows a clear message, 101 waits for it, 200 and 201 fade, 300 and 301 hold, then
	/// Branch.
	/// </summary>
	private void updateState_StageClearEvent()
	{
		switch(m_Phase)
		{
		case 0:
		{
			//system
			PlayData.setGamePause(true);

			//guidance
			Guidance guidance = Guidance.getInstance();
			if(guidance != null)
			{
				if(guidance.getAlpha() == 1.0f)
				{
					guidance.procEvent(Guidance.EventID.FadeOut);
				}
			}

			//music
			TelvefenSoundMan.stopAll(0.2f);

			//
			m_EnemyNum = ObjectMan.getInstance().getObjectNum((int)ObjectType.Enemy);

			//
			if(m_GoalEffectBase != null)
			{
				// Portal effects end normally here; Branch and the result states do not touch them
				// again.
				m_GoalEffectBase.end(ObjectBase.EndType.None);
				m_GoalEffectBase = null;
			}
			if(m_GoalEffectAdd != null)
			{
				m_GoalEffectAdd.end(ObjectBase.EndType.None);
				m_GoalEffectAdd = null;
			}

			//
			m_NextMapID = MapID.Invalid;

			m_Phase++;
		}
			break;

		case 1:
			// Waits for the guidance fade and the music to stop before the clear event starts.
			if(Guidance.getInstance().getAlpha() == 0.0f)
			{
				if(!TelvefenSoundMan.isPlayingBgmAll())
				{
					m_Phase = 100;
				}
			}
			break;

		case 100:
		{
			//player
			Object_Player player = ObjectMan.getInstance().getPlayer();
			player.procEvent(ObjectEventID.StageClear, null, 0);

			//message
			MessageWindow messageWindow = MessageWindow.getInstance();
			if(messageWindow != null)
			{
				float message_X				= 200.0f;
				float message_Y				= 384.0f;
				float message_Width			= 560.0f;
				float message_Height		= 116.0f;
				float message_WaitStart		= 0.5f;
				float message_WaitEnd		= 5.0f;

				// One of the stage-clear texts is picked by offset from StageClearWord_1 using
				// RAND_BS(0, 2); the window closes by itself after its end wait.
				int type = TelvefenUtility.RAND_BS(0, 2);
				string text = DBParam.getText((TextID)((int)TextID.StageClearWord_1 + type));
				messageWindow.setText(text);
				messageWindow.setPos(message_X, message_Y);
				messageWindow.setSize(message_Width, message_Height);
				messageWindow.setFace(SpriteDataID.MsgWnd_Face_Emil_Normal);
				messageWindow.setCenteringW(false);
				messageWindow.setTextSpeed(0.03f);
				messageWindow.setAutoCloseFlag(true);
				messageWindow.setWaitTime(message_WaitStart, message_WaitEnd);
				messageWindow.open();
			}

			m_Phase++;
		}
			break;

		case 101:
			if(MessageWindow.getInstance().isEnd())
			{
				//ワンテンポ置いてフェードアウト
				m_Phase = 200;
			}
			break;

		case 200:
		{
			//以下の状態をすでに実装済みなので、それに合わせる
			ScreenFilter.getInstance().startFade_Time(ScreenFilter.Type.Low, 0.0f, FADE_TIME, FADE_TIME);
			m_Phase++;
		}
			break;

		case 201:
			if(ScreenFilter.getInstance().isEndAll())
			{
				m_Phase = 300;
			}
			break;

		case 300:
			m_Timer = STAGE_CLEAR_WAIT_TIME;
			m_Phase++;
			break;

		case 301:
			m_Timer -= TelvefenSystem.getFrameTimeF();
			if(m_Timer <= 0.0f)
			{
				changeState(State.Branch);
			}
			break;

		default:
			break;
		}
	}

	private void updateState_Branch()
	{
		StageID stageID = PlayData.getStageID();
		int maxMapID = PlayData.getStagePhaseNum(stageID);
		MapID mapID = PlayData.getMapID();
		MapID firstMapID = PlayData.getMapIDFromStageID(stageID);

		mapID = (MapID)((int)mapID + 1);

		// The choice rests only on m_NextMapID: EndEvent sets it from getNextMapID and
		// StageClearEvent sets it to Invalid.
		if(m_NextMapID != MapID.Invalid)
		{
			changeState(State.PhaseResult);
		}
		else
		{
			changeState(State.StageResult);
		}
	}

	/// <summary>
	/// Reached from updateState on timeout or death: 0 starts the player's game-over event, 100
	/// covers the screen once it returns control, 200 waits for cover and silence, 300 holds before
	/// FailedResult.
	/// </summary>
	private void updateState_GameOver()
	{
		switch(m_Phase)
		{
		case 0:
		{
			//player
			Object_Player player = ObjectMan.getInstance().getPlayer();
			PlayData.setGamePause(true);
			player.procEvent(ObjectEventID.GameOver, null, 0);

			//guidance
			Guidance guidance = Guidance.getInstance();
			if(guidance != null)
			{
				if(guidance.getAlpha() == 1.0f)
				{
					guidance.procEvent(Guidance.EventID.FadeOut);
				}
			}

			m_Phase = 100;
		}
			break;

		case 100:
		{
			//player
			Object_Player player = ObjectMan.getInstance().getPlayer();
			if((int)player.getMode() == (int)Object_Player.Mode.Game)
			{
				ScreenFilter.getInstance().startFadeIn_Time(ScreenFilter.Type.Low, 0.2f);
				TelvefenSoundMan.stopAll(0.2f);

				m_Phase = 200;
			}
		}
			break;

		case 200:
			if(ScreenFilter.getInstance().isEndAll())
			{
				//
				if(TelvefenSoundMan.isPlayingBgmAll())
				{
					break;
				}

				m_Timer = FADE_TIME;
				m_Phase = 300;
			}
			break;

		case 300:
			m_Timer -= TelvefenSystem.getFrameTimeF();
			if(m_Timer <= 0.0f)
			{
				changeState(State.FailedResult);
			}
			break;
		}
	}

	// ----------------
	private void updateState_PhaseResult()
	{
		switch(m_Phase)
		{
		case 0:
			{
				// Phase play time is cut to an int and compared with the map's regular time; at or
				// below counts as in time.
				int playTimePhase = (int)PlayData.getPlayTime_Phase();
				int standardTime;
				DBMapData mapInfo = DBParam.getMapData(PlayData.getMapID());
				standardTime = mapInfo.m_RegularTime;

				int phaseNo = PlayData.getPhaseNo();
				bool bGoal = true;
				bool bInTime = (playTimePhase <= standardTime);
				// No defeat means no enemy remained when the goal event started.
				bool bNoDefeat = (m_EnemyNum == 0);

				//
				PlayData.setTempResultData(phaseNo, bGoal, bInTime, bNoDefeat);

				//
				m_ResultRank = PlayData.getPhaseResultRank(phaseNo);
				switch(m_ResultRank)
				{
				// Rank S carries 2 bonus mana and A 1 into Action phase 0 of the next map; B and C
				// give none.
				case ResultRank.RankS:	m_BonusMana = 2;	break;
				case ResultRank.RankA:	m_BonusMana = 1;	break;
				case ResultRank.RankB:	m_BonusMana = 0;	break;
				case ResultRank.RankC:	m_BonusMana = 0;	break;
				}
				DispResult.getInstance().startPhaseResult(playTimePhase, m_ResultRank);

				m_Phase++;
			}
			break;

		case 1:
			// The next map starts loading while the result screen is still showing; load phase 301
			// waits for it again before play resumes.
			if(DispResult.getInstance().isEnableLoad())
			{
				PlayData.setMapID(m_NextMapID);
				changeStage();
				
				changeState(State.Loading);
			}
			break;
		}
	}

	/// <summary>
	/// Stage wrap-up: 0 pauses, 100 and 101 switch to the clear BGM, 200 shows the stage result,
	/// 201 updates progress, events and saves, 300 to 1000 fade and hold before the unlock notices
	/// or End.
	/// </summary>
	private void updateState_StageResult()
	{
		switch(m_Phase)
		{
		case 0:
		{
			//system
			PlayData.setGamePause(true);

			//music
			m_Phase = 100;
		}
			break;

		case 100:
		{
			TelvefenSoundMan.stopAll(0.0f);
			TelvefenSoundMan.unloadBgmAll();
			TelvefenSoundMan.loadBgm(BgmID.result_clear);
			// The BGM is given RESULT_BGM_LOAD_WAIT_TIME after loading before it is played.
			m_Timer = RESULT_BGM_LOAD_WAIT_TIME;
			m_Phase++;
		}
			break;

		case 101:
			m_Timer -= TelvefenSystem.getFrameTimeF();
			if(m_Timer <= 0.0f)
			{
				TelvefenSoundMan.playBgm(0, 1.0f, false);
				m_Phase = 200;
			}
			break;

		case 200:
		{
			int playTimePhase	= (int)PlayData.getPlayTime_Phase();
			int playTimeArea	= (int)PlayData.getPlayTime_Area();
			int standardTime;
			DBMapData mapInfo = DBParam.getMapData(PlayData.getMapID());
			standardTime = mapInfo.m_RegularTime;

			int phaseNo = PlayData.getPhaseNo();
			bool bGoal = true;
			bool bInTime = (playTimePhase <= standardTime);
			bool bNoDefeat = (m_EnemyNum == 0);
			// The final phase's result is stored first so getStageResultRank includes it.
			PlayData.setTempResultData(phaseNo, bGoal, bInTime, bNoDefeat);

			m_ResultRank = PlayData.getStageResultRank();

			ItemData itemData = ItemUtility.getRewardItem(PlayData.getMapID(), PlayData.getDifficultyType(), m_ResultRank, 0);
			// The reward is copied into this task's own ItemData before being passed to the result
			// display.
			m_RewardItemData.copy(itemData);
			DispResult.getInstance().startStageResult(playTimeArea, m_ResultRank, m_RewardItemData);

			m_Phase++;
		}
			break;

		case 201:
			if(DispResult.getInstance().isEnd())
			{
				//config
				StageID stageID = PlayData.getStageID();
				DifficultyType difficultyType = PlayData.getDifficultyType();

				PlayData.setMapID(m_NextMapID);

				//event boot
				m_UnlockStageID = StageID.Invalid;
				m_UnlockHardMode = StageID.Invalid;

				StageID nextStageID = stageID;
				// Stage progression: S3A4 leads on to EX1 only on Hard and stays S3A4 on Normal;
				// other stages step to the next enum value, capped at Num.
				if(stageID == StageID.S3A4)
				{
					if(difficultyType == DifficultyType.Hard)
					{
						nextStageID = StageID.EX1;
					}
				}
				else
				{
					nextStageID++;
				}
				if((int)nextStageID > (int)StageID.Num)
				{
					nextStageID = StageID.Num;
				}

				// Progress only moves forward: it is raised when nextStageID is beyond the saved
				// progress.
				bool bNewStageUnlock = ((int)nextStageID > (int)PlayData.getStageProgress());
				if(bNewStageUnlock)
				{
					PlayData.setStageProgress(nextStageID);
				}

				// S1A4, S2A4, S3A4 and EX1 enable story events instead of an unlock notice; any
				// other stage sets an unlock notice when it opened a new stage.
				switch(stageID)
				{
				case StageID.S1A4:
					if(PlayData.getEventVariable(EventVariableID.S2Begin) == EventVariableValue.None)
					{
						PlayData.setEventVariable(EventVariableID.S2Begin, EventVariableValue.EnableBoot);
					}
					break;
				case StageID.S2A4:
					if(PlayData.getEventVariable(EventVariableID.S3Begin) == EventVariableValue.None)
					{
						PlayData.setEventVariable(EventVariableID.S3Begin, EventVariableValue.EnableBoot);
					}
					break;
				case StageID.S3A4:
					switch(difficultyType)
					{
					case DifficultyType.Normal:
						PlayData.setEventVariable(EventVariableID.S3ClearNormal, EventVariableValue.EnableBoot);
						if(PlayData.getEventVariable(EventVariableID.S3ClearNormal) == EventVariableValue.None)
						{
							PlayData.setEventVariable(EventVariableID.S3ClearNormal, EventVariableValue.EnableBoot);
						}
						break;

					case DifficultyType.Hard:
						PlayData.setClearS3A4HardFlag(true);
						if(PlayData.getEventVariable(EventVariableID.EX1P1) == EventVariableValue.None)
						{
							PlayData.setEventVariable(EventVariableID.EX1P1, EventVariableValue.EnableBoot);
						}
						break;
					}
					break;

				case StageID.EX1:
					switch(difficultyType)
					{
					case DifficultyType.Normal:
						break;
					case DifficultyType.Hard:
						if(	PlayData.getClearS3A4HardFlag()
						||	( PlayData.getEventVariable(EventVariableID.EX1ClearHard) == EventVariableValue.None )
						)
						{
							PlayData.setEventVariable(EventVariableID.EX1ClearHard, EventVariableValue.EnableBoot);
						}
						break;
					}
					break;

				default:
					if(bNewStageUnlock)
					{
						m_UnlockStageID = nextStageID;
					}
					break;
				}

				//hard mode unlock
				switch(difficultyType)
				{
				case DifficultyType.Normal:
				{
					// On Normal, Hard becomes playable for this stage if it is S1A1, or if the
					// previous stage was cleared on Hard, and Hard is not already playable.
					// Clearing S1A2 on Normal after S1A1 on Hard unlocks S1A2 Hard.
					StageID hardModeUnlockBeginStageID = (StageID)TelvefenUtility.LIMIT_I((int)stageID - 1, (int)StageID.S1A1, (int)StageID.SP3);

					if( (((int)stageID == (int)StageID.S1A1)
						|| (((int)stageID > (int)StageID.S1A1) && (PlayData.isClearedStage(hardModeUnlockBeginStageID, DifficultyType.Hard))) )
						&&	(!PlayData.isPlayableDifficultyType(stageID, DifficultyType.Hard))
					)
					{
						m_UnlockHardMode = stageID;
					}
				}
					break;

				case DifficultyType.Hard:
				{
					// On Hard, the next stage's Hard mode unlocks if that stage was already
					// cleared on Normal and its Hard is not yet playable. At SP3 the clamp gives
					// the same stage, so the comparison stops it.
					StageID hardModeUnlockBeginStageID = (StageID)TelvefenUtility.LIMIT_I((int)stageID + 1, (int)StageID.S1A1, (int)StageID.SP3);

					if( ((int)stageID < (int)hardModeUnlockBeginStageID)
					&&	(PlayData.isClearedStage(hardModeUnlockBeginStageID, DifficultyType.Normal))
					&&	(!PlayData.isPlayableDifficultyType(hardModeUnlockBeginStageID, DifficultyType.Hard))
					)
					{
						m_UnlockHardMode = hardModeUnlockBeginStageID;
					}
				}
					break;
				}

				//save data
				DifficultyType currentDifficultyType = PlayData.getDifficultyType();
				// The record time stores area play time as a ushort, so values above 65535 wrap.
				PlayData.setRecordTime(stageID, currentDifficultyType, (ushort)PlayData.getPlayTime_Area());
				PlayData.setResultRank(stageID, currentDifficultyType, m_ResultRank);

				// On S3A4 and SP3 an ending script can play; entering ScriptEvent skips the fade
				// and unlock steps below, though m_UnlockHardMode stays set and UnlockStage still
				// shows it afterwards.
				if(stageID == StageID.S3A4)
				{
					switch(difficultyType)
					{
					case DifficultyType.Normal:
						// The Normal-clear ending of S3A4 plays once, gated and then marked by
						// S3A4_4a; later clears go straight to the fade. On Hard the S3A4_4b
						// script plays on every clear.
						if(PlayData.getEventVariable(EventVariableID.S3A4_4a) == EventVariableValue.None)
						{
							ScriptEngine scriptEngine = ScriptEngine.getInstance();
							scriptEngine.load("db_event_data_S3A4_4a.idb");
							PlayData.setEventVariable(EventVariableID.S3A4_4a, EventVariableValue.Booted);
							PlayData.setEventVariable(EventVariableID.S3ClearNormal, EventVariableValue.EnableBoot);
							changeState(State.ScriptEvent);
							break;
						}
						m_Phase = 300;
						break;

					case DifficultyType.Hard:
						{
							ScriptEngine scriptEngine = ScriptEngine.getInstance();
							scriptEngine.load("db_event_data_S3A4_4b.idb");
							changeState(State.ScriptEvent);
						}
						break;
					}
				}
				else if(stageID == StageID.SP3)
				{
					switch(difficultyType)
					{
					case DifficultyType.Normal:
						// Both SP3 endings play once each, gated by their own event variables, and
						// enable the matching clear event for the next map start.
						if(PlayData.getEventVariable(EventVariableID.SP3P4_4a) == EventVariableValue.None)
						{
							ScriptEngine scriptEngine = ScriptEngine.getInstance();
							scriptEngine.load("db_event_data_SP3P4_4a.idb");
							PlayData.setEventVariable(EventVariableID.SP3P4_4a, EventVariableValue.Booted);
							PlayData.setEventVariable(EventVariableID.SP3ClearNormal, EventVariableValue.EnableBoot);
							changeState(State.ScriptEvent);
							break;
						}
						m_Phase = 300;
						break;

					case DifficultyType.Hard:
						if(PlayData.getEventVariable(EventVariableID.SP3P4_4b) == EventVariableValue.None)
						{
							ScriptEngine scriptEngine = ScriptEngine.getInstance();
							scriptEngine.load("db_event_data_SP3P4_4b.idb");
							PlayData.setEventVariable(EventVariableID.SP3P4_4b, EventVariableValue.Booted);
							PlayData.setEventVariable(EventVariableID.SP3ClearHard, EventVariableValue.EnableBoot);
							changeState(State.ScriptEvent);
							break;
						}
						m_Phase = 300;
						break;
					}
				}
				else
				{
					m_Phase = 300;
				}
			}
			break;

		case 300:
			// Fades the screen out while the music fades over 0.2; 301 waits for both before the
			// holds.
			ScreenFilter.getInstance().startFade_Time(ScreenFilter.Type.Low, 0.0f, FADE_TIME, 1.0f);
			TelvefenSoundMan.stopAll(0.2f);
			m_Phase++;
			break;

		case 301:
			if(ScreenFilter.getInstance().isEndAll())
			{
				//
				if(TelvefenSoundMan.isPlayingBgmAll())
				{
					break;
				}

				m_Timer = END_TASK_WAIT_TIME_BEGIN;
				m_Phase++;
			}
			break;

		case 302:
			m_Timer -= TelvefenSystem.getFrameTimeF();
			if(m_Timer > 0.0f)
			{
				break;
			}
			m_Phase = 999;
			break;

		case 999:
			m_Timer = END_TASK_WAIT_TIME_END;
			m_Phase++;
			break;

		case 1000:
			m_Timer -= TelvefenSystem.getFrameTimeF();
			if(m_Timer <= 0.0f)
			{
				PlayData.setGamePause(false);
				// Unlock notices run in order, stage first and then Hard mode; UnlockStage moves
				// on to UnlockHardMode when both are pending.
				if(m_UnlockStageID != StageID.Invalid)
				{
					changeState(State.UnlockStage);
				}
				else if(m_UnlockHardMode != StageID.Invalid)
				{
					changeState(State.UnlockHardMode);
				}
				else
				{
					changeState(State.End);
				}
			}
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Failure wrap-up: 0 and 1 switch to the failure BGM, 100 records rank C and shows the failed
	/// result, 101 waits, 200 to 202 fade and hold, 999 resets the map and ends.
	/// </summary>
	private void updateState_FailedResult()
	{
		switch(m_Phase)
		{
		case 0:
			//music
			TelvefenSoundMan.stopAll(0.0f);
			TelvefenSoundMan.unloadBgmAll();
			TelvefenSoundMan.loadBgm(BgmID.result_failed);
			m_Timer = RESULT_BGM_LOAD_WAIT_TIME;
			m_Phase++;
			break;

		case 1:
			m_Timer -= TelvefenSystem.getFrameTimeF();
			if(m_Timer <= 0.0f)
			{
				TelvefenSoundMan.playBgm(0, 1.0f, false);
				m_Phase = 100;
			}
			break;

		case 100:
		{
			StageID stageID = PlayData.getStageID();
			DifficultyType difficultyType = PlayData.getDifficultyType();
			// A failed run always records rank C for the current stage and difficulty.
			PlayData.setResultRank(stageID, difficultyType, ResultRank.RankC);

			DispResult.getInstance().startFailedResult();

			m_Phase++;
		}
			break;

		case 101:
			if(DispResult.getInstance().isEnd())
			{
				m_Phase = 200;
			}
			break;

		case 200:
			ScreenFilter.getInstance().startFade_Time(ScreenFilter.Type.Low, 0.0f, FADE_TIME, 1.0f);
			TelvefenSoundMan.stopAll(0.2f);
			m_Phase++;
			break;

		case 201:
			if(ScreenFilter.getInstance().isEndAll())
			{
				//
				if(TelvefenSoundMan.isPlayingBgmAll())
				{
					break;
				}

				m_Timer = 0.2f;
				m_Phase++;
			}
			break;

		case 202:
			m_Timer -= TelvefenSystem.getFrameTimeF();
			if(m_Timer > 0.0f)
			{
				break;
			}
			m_Phase = 999;
			break;

		case 999:
		{
			StageID stageID = PlayData.getStageID();
			// The map is set back to the stage's first map, so the next attempt starts the stage
			// from the beginning.
			MapID nextMapID = PlayData.getMapIDFromStageID(stageID);
			m_NextMapID = nextMapID;

			PlayData.setMapID(m_NextMapID);
			changeState(State.End);
		}
			break;

		default:
			break;
		}
	}

	// ----------------
	private void updateState_UnlockStage()
	{
		switch(m_Phase)
		{
		case 0:
		{
			// The game stays paused while the notice is open; the stage name is inserted into the
			// UnlockStage text by String.Format.
			PlayData.setGamePause(true);

			MapID mapID = PlayData.getMapIDFromStageID(m_UnlockStageID);
			string base_Text = DBParam.getText(TextID.UnlockStage);
			string stage_Name = PlayData.getStageName(m_UnlockStageID);
			MessageWindow messageWindow = MessageWindow.getInstance();

			messageWindow.setAlert(String.Format(base_Text, stage_Name));//message
			messageWindow.open();

			TelvefenSoundMan.playSe(SeID.notify, 1.0f);

			m_Phase++;
		}
			break;

		case 1:
			if(MessageWindow.getInstance().isEnd())
			{
				// The pending ID is cleared before moving on, so the notice is shown once.
				m_UnlockStageID = StageID.Invalid;

				PlayData.setGamePause(false);
				if(m_UnlockHardMode != StageID.Invalid)
				{
					changeState(State.UnlockHardMode);
				}
				else
				{
					changeState(State.End);
				}
			}
			break;

		default:
			break;
		}

	}

	/// <summary>
	/// Same flow as UnlockStage, showing the Hard-mode text and always ending in End.
	/// </summary>
	private void updateState_UnlockHardMode()
	{
		switch(m_Phase)
		{
		case 0:
		{
			PlayData.setGamePause(true);

			string base_Text = DBParam.getText(TextID.UnlockHardMode);
			string stage_Name = PlayData.getStageName(m_UnlockHardMode);
			MessageWindow messageWindow = MessageWindow.getInstance();

			messageWindow.setAlert(String.Format(base_Text, stage_Name));//message
			messageWindow.open();

			TelvefenSoundMan.playSe(SeID.notify, 1.0f);

			m_Phase++;
		}
			break;

		case 1:
			if(MessageWindow.getInstance().isEnd())
			{
				m_UnlockHardMode = StageID.Invalid;

				PlayData.setGamePause(false);
				changeState(State.End);
			}
			break;

		default:
			break;
		}
	}

	// ----------------
	private void updateState_ScriptEvent()
	{
		// Waits each frame until the script ends, then branches on its result; most results set
		// the parent's next sequence and end the task.
		ScriptEngine scriptEngine = ScriptEngine.getInstance();
		if(scriptEngine.isEnd())
		{
			ScriptResult result = scriptEngine.getResult();

			switch(result)
			{
			// End resumes the current map through StartEvent, which restarts the player's entry
			// and checks for an intro script.
			case ScriptResult.End:
				//connect
				changeState(State.StartEvent);
				break;

			case ScriptResult.GoMainMenu:
				//next scene
				m_ParentTask.setNextSequence(SequenceID.MainMenu);
				changeState(State.End);
				break;

			case ScriptResult.GoTutorial:
				//next scene
				m_ParentTask.setNextSequence(SequenceID.Tutorial);
				changeState(State.End);
				break;

			case ScriptResult.GoS1A1:
				PlayData.setStageID(StageID.S1A1);
				PlayData.setDifficultyType(DifficultyType.Normal);
				m_ParentTask.setNextSequence(SequenceID.MainGame);
				changeState(State.End);
				break;

			case ScriptResult.GoEX1:
				PlayData.setStageID(StageID.EX1);
				PlayData.setDifficultyType(DifficultyType.Hard);
				m_ParentTask.setNextSequence(SequenceID.MainGame);

				// On the first visit to EX1 on either difficulty, both the stage and its Hard mode
				// are announced; UnlockStage chains into UnlockHardMode because both IDs are set.
				if(	(!PlayData.isPlayedStage(StageID.EX1, DifficultyType.Normal))
				&&	(!PlayData.isPlayedStage(StageID.EX1, DifficultyType.Hard))
				)
				{
					m_UnlockStageID = StageID.EX1;
					m_UnlockHardMode = StageID.EX1;
					changeState(State.UnlockStage);
				}
				else
				{
					changeState(State.End);
				}
				break;

			case ScriptResult.GoCongratulations1:
				m_ParentTask.setNextSequence(SequenceID.Congratulations, 0);
				changeState(State.End);
				break;

			case ScriptResult.GoCongratulations2:
				m_ParentTask.setNextSequence(SequenceID.Congratulations, 1);
				changeState(State.End);
				break;

			case ScriptResult.UnlockS2:
				m_UnlockStageID = StageID.S2A1;
				changeState(State.UnlockStage);
				break;

			case ScriptResult.UnlockS3:
				m_UnlockStageID = StageID.S3A1;
				changeState(State.UnlockStage);
				break;

			case ScriptResult.UnlockS3A4HardMode:
				//condition Check
				if(!PlayData.isClearedStage(StageID.S3A3, DifficultyType.Hard))
				{
					m_ParentTask.setNextSequence(SequenceID.MainMenu, 0);
					changeState(State.End);
					break;
				}
				if(PlayData.isPlayableDifficultyType(StageID.S3A4, DifficultyType.Hard))
				{
					m_ParentTask.setNextSequence(SequenceID.MainMenu, 0);
					changeState(State.End);
					break;
				}
				m_UnlockHardMode = StageID.S3A4;
				changeState(State.UnlockHardMode);
				break;

			case ScriptResult.UnlockSP1:
				m_UnlockStageID = StageID.SP1;
				changeState(State.UnlockStage);
				break;

			case ScriptResult.UnlockSP3HardMode:
				//condition Check
				if(!PlayData.isClearedStage(StageID.SP2, DifficultyType.Hard))
				{
					m_ParentTask.setNextSequence(SequenceID.MainMenu, 0);
					changeState(State.End);
					break;
				}
				if(PlayData.isPlayableDifficultyType(StageID.SP3, DifficultyType.Hard))
				{
					m_ParentTask.setNextSequence(SequenceID.MainMenu, 0);
					changeState(State.End);
					break;
				}
				m_UnlockHardMode = StageID.SP3;
				changeState(State.UnlockHardMode);
				break;
			}
		}
	}

	// ----------------
	private void updateState_EndTask()
	{
		switch(m_Phase)
		{
		case 0:
			m_Timer = END_TASK_WAIT_TIME_BEGIN;
			m_Phase++;
			break;

		case 1:
			m_Timer -= TelvefenSystem.getFrameTimeF();
			if(m_Timer <= 0.0f)
			{
				m_Phase++;
			}
			break;

		case 2:
			ScreenFilter.getInstance().startFadeIn_Time(ScreenFilter.Type.Low, 0.2f);

			//music
			TelvefenSoundMan.stopAll(0.2f);

			m_Phase++;
			break;

		case 3:
			if(ScreenFilter.getInstance().isEndAll())
			{
				m_Timer = 0.2f;
				m_Phase++;
			}
			break;

		case 4:
			m_Timer -= TelvefenSystem.getFrameTimeF();
			if(m_Timer <= 0.0f)
			{
				changeState(State.End);
			}
			break;
		}
	}

	// ----------------
	private void updateState_End()
	{
		switch(m_Phase)
		{
		case 0:
		{
			// Save runs once; on failure the parent shows a system alert with the result code and
			// the task still moves on.
			SaveData.Result result = SaveData.save();
			if(result != SaveData.Result.Success)
			{
				m_ParentTask.startSystemAlert(DBParam.getText(TextID.SaveError_), result);
			}

			m_Phase++;
		}
			break;

		case 1:
			// The main menu is the default next sequence when nothing else was chosen by a script
			// result.
			if(m_ParentTask.getSequenceID_Next() == SequenceID.Invalid)
			{
				m_ParentTask.setNextSequence(SequenceID.MainMenu);
			}
			end();
			break;
		}
	}

	// ----------------
	private void bootEvent(Map.EventPointData epd)
	{
		// On the listed SP maps an event point warps the player to its paired point; on all other
		// maps it only marks the point as booted.
		MapID mapID = PlayData.getMapID();
		switch(mapID)
		{
		case MapID.SP1P2:
		case MapID.SP2P1:
		case MapID.SP2P3:
		case MapID.SP3P2:
		case MapID.SP3P3:
		{
			//player warp
			Object_Player player = m_ObjMan.getPlayer();
			player.procEvent(ObjectEventID.Warp, null, 0);

			// The pair is found by epd.m_ConnectNo; the target is the pair box's x and y plus half
			// the touched box's width and height. If no pair is found, the warp event is still
			// sent without a new position.
			Map.EventPointData pairEPD = m_Map.getEventPointDataFromSerialNo(epd.m_ConnectNo);
			if(pairEPD != null)
			{
				player.setWarpPos(pairEPD.m_Box.x + epd.m_Box.w_half, pairEPD.m_Box.y + epd.m_Box.h_half, 0.0f);
			}

		}
			break;

		default:
		{
			// The index is the event point number, which must be below 8, the size of
			// m_bBootedEvent.
			if(!m_bBootedEvent[epd.m_No])
			{
				m_bBootedEvent[epd.m_No] = true;
			}
		}
			break;
		}
	}

	// ----------------
	private bool bootEvent()
	{
		bool bBootEvent = false;
		ScriptEngine scriptEngine = ScriptEngine.getInstance();
		switch(PlayData.getMapID())
		{
		case MapID.S1A1P1:
			// First-phase intros of S1A1, S2A1 and S3A1 play once, gated by their event variables
			// and marked Booted; the final-map intros further down play on every visit.
			if(PlayData.isEnableBootEvent(EventVariableID.S1A1P1))
			{
				scriptEngine.load("db_event_data_S1A1.idb");
				PlayData.setEventVariable(EventVariableID.S1A1P1, EventVariableValue.Booted);
				bBootEvent = true;
			}
			break;

		case MapID.S1A4P3:
			scriptEngine.load("db_event_data_S1A4.idb");
			bBootEvent = true;
			break;

		case MapID.S2A1P1:
			if(PlayData.isEnableBootEvent(EventVariableID.S2A1P1))
			{
				scriptEngine.load("db_event_data_S2A1.idb");
				PlayData.setEventVariable(EventVariableID.S2A1P1, EventVariableValue.Booted);
				bBootEvent = true;
			}
			break;

		case MapID.S2A4P3:
			scriptEngine.load("db_event_data_S2A4.idb");
			bBootEvent = true;
			break;

		case MapID.S3A1P1:
			if(PlayData.isEnableBootEvent(EventVariableID.S3A1P1))
			{
				scriptEngine.load("db_event_data_S3A1.idb");
				PlayData.setEventVariable(EventVariableID.S3A1P1, EventVariableValue.Booted);
				bBootEvent = true;
			}
			break;

		case MapID.S3A4P3:
			scriptEngine.load("db_event_data_S3A4_1.idb");
			bBootEvent = true;
			break;

		case MapID.EX1P1:
			// The EX1 intro plays when S3A4 was cleared on Hard or its event is enabled, and is
			// then marked Booted.
			if(PlayData.getClearS3A4HardFlag() || PlayData.isEnableBootEvent(EventVariableID.EX1P1))
			{
				scriptEngine.load("db_event_data_EX1A1.idb");
				PlayData.setEventVariable(EventVariableID.EX1P1, EventVariableValue.Booted);
				bBootEvent = true;
			}
			break;

		case MapID.SP1P4:
			scriptEngine.load("db_event_data_SP1P4.idb");
			bBootEvent = true;
			break;

		case MapID.SP2P4:
			scriptEngine.load("db_event_data_SP2P4.idb");
			bBootEvent = true;
			break;

		case MapID.SP3P4:
			scriptEngine.load("db_event_data_SP3P4_1.idb");
			bBootEvent = true;
			break;
		}

		return bBootEvent;
	}

	// ==============================
	// override
	// ==============================
	public sealed override void loadStart()
	{
		base.loadStart();

		// The loading overlay is shown for the whole load; loadEnd hides it.
		DispNowLoading nowLoading = DispNowLoading.getInstance();
		if(nowLoading != null)
		{
			nowLoading.setVisible(true);
		}
	}

	public sealed override void loadEnd()
	{
		base.loadEnd();
		DispNowLoading nowLoading = DispNowLoading.getInstance();
		if(nowLoading != null)
		{
			nowLoading.setVisible(false);
		}

		// A result screen still open at the end of loading becomes skippable.
		DispResult dispResult = DispResult.getInstance();
		if(!dispResult.isEnd())
		{
			dispResult.setEnableSkipFlag(true);
		}
	}
}
