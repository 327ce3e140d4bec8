/*
 * Runs the application's top-level scene flow. onInit prepares global data and starts loading.
 * onLoad then moves through numbered phases across frames: it creates the system textures, sprite
 * lists, fonts, sounds and shared displays, enters the Boot sequence, and ends loading. Each
 * frame, onUpdate checks whether the current task is missing or finished while a next sequence is
 * queued; if so, changeSequence exits the old task, lets checkBootEvent redirect the target, and
 * builds and initializes the new one. Tasks ask for a transition only through setNextSequence, so
 * the switch always happens in onUpdate or during loading.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

public class SequenceMan : TelvefenTask
{
	/// <summary>
	/// With zero, the timer test in onUpdate passes on the first frame the task is seen as ended,
	/// so the switch is limited only by whether a next sequence is queued.
	/// </summary>
	public const float TASK_END_WAIT_TIME = 0.0f;

	private const string resDir = "/Application/res/drawable/";

	/// <summary>
	/// Current, previous and queued sequence; Next stays Invalid while nothing is queued, and
	/// changeSequence shifts Next into current and current into Prev.
	/// </summary>
	private SequenceID m_SequenceID = SequenceID.Invalid;
	private SequenceID m_SequenceID_Prev = SequenceID.Invalid;
	private SequenceID m_SequenceID_Next = SequenceID.Invalid;

	private TelvefenFontMan m_FontMan = new TelvefenFontMan();
	private ScreenFilter m_ScreenFilter = new ScreenFilter();
	private DispResult m_DispResult = new DispResult();
	private MessageWindow m_MsgWnd = new MessageWindow();
	private ScriptEngine m_ScriptEngine = new ScriptEngine();
	private DispSaveIcon m_DispSaveIcon = new DispSaveIcon();

	//タスク関連
	private TelvefenTask m_Task;
	/// <summary>
	/// Adds up frame time only while the task is null or ended; changeSequence resets it to zero.
	/// </summary>
	private float m_TaskEndWaitTimer;
	/// <summary>
	/// Extra value for the next task; only Congratulations and UnlockAlert use it, cast to their
	/// own Type enums.
	/// </summary>
	private int m_NextTaskInitParam;

	//画面に出すシステム的なやつら
	private DispSystemPause m_DispSystemPause;
	private DispSystemAlert m_DispSystemAlert;
	private DispNowLoading m_DispNowLoading;

	//確認ダイアログの表示フラグ
	private bool m_bDispSystemAlert;

	/// <summary>
	/// Priority 1100 replaces the base default of 1000.
	/// </summary>
	public SequenceMan()
	{
		setPriority(1100);
	}

	/// <summary>
	/// base.onInit sets m_LoadPhase to 0 first, and loadStart then raises the loading flag, so the
	/// next onLoad call starts at phase 0.
	/// </summary>
	public override void onInit()
	{
		base.onInit();

		ConfigData.onInit();
		GameData.onInit();
		SaveData.loadCommon();
		DBParam.onInit();
		PlayData.clear();

		loadStart();
	}

	/// <summary>
	/// The system displays are torn down only if phase 100 created them. The shared displays, all
	/// sounds and the system-category sprites and textures are released before base.onExit clears
	/// the task flags.
	/// </summary>
	public override void onExit()
	{
		m_Task = null;

		if(m_DispSystemPause != null)
		{
			m_DispSystemPause.onExit();
			m_DispSystemPause = null;
		}

		if(m_DispSystemAlert != null)
		{
			m_DispSystemAlert.onExit();
			m_DispSystemAlert = null;
		}

		if(m_DispNowLoading != null)
		{
			m_DispNowLoading.onExit();
			m_DispNowLoading = null;
		}

		m_ScreenFilter.onExit();
		m_DispResult.onExit();
		m_MsgWnd.onExit();
		m_ScriptEngine.onExit();

		TelvefenSoundMan.unloadAll();
		TelvefenSpriteMan.deleteSpriteListFromResCtg(AppDef.RES_CTG_SYSTEM);
		TelvefenTextureMan.deleteTextureFromResCtg(AppDef.RES_CTG_SYSTEM);

		base.onExit();
	}

	/// <summary>
	/// Does one phase per call and returns at once when not loading. Phases 100 and 300 wait with a
	/// plain break, so the same phase runs again next frame until the textures are ready.
	/// </summary>
	public override void onLoad()
	{
		if(!isLoading())
		{
			return;
		}

		base.onLoad();

		switch(m_LoadPhase)
		{
		case 0:
			//システム常駐テクスチャ
			TelvefenTextureMan.createTextureFromFileName(AppDef.RES_CTG_SYSTEM,
				resDir+"system.png", TextureFilterMode.Disabled);
			m_LoadPhase = 100;
			break;

		case 100:
			// Sprite lists need texture handles, so the phase stays here until every queued
			// texture reports ready.
			if(TelvefenTextureMan.isReadyAll() == false)break;

			//システム常駐表示物
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_ScreenFilter_Low, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"system.png"), 4);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_ScreenFilter_All, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"system.png"), 4);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_SystemPause, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"system.png"), 8);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_NowLoading, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"system.png"), 8);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_SystemAlert_Bg, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"system.png"), 2);

			//システム常駐フォント
			m_FontMan.onInit();

			//システム常駐その他
			m_DispSystemPause = new DispSystemPause();
			m_DispSystemPause.onInit();
			m_DispSystemAlert = new DispSystemAlert();
			m_DispSystemAlert.onInit();
			m_DispNowLoading = new DispNowLoading();
			m_DispNowLoading.onInit();
			// The loading indicator is shown as soon as it exists, because loading still has
			// phases 200 to 700 to go.
			m_DispNowLoading.setVisible(true);
			m_DispSaveIcon = new DispSaveIcon();
			m_DispSaveIcon.onInit();

			m_LoadPhase = 200;
			break;

		case 200:
			//メインテクスチャ
			string interfaceTex = resDir+"interface_01_"+ConfigData.getLanguageID()+".png";
			TelvefenTextureMan.createTextureFromFileName(AppDef.RES_CTG_SYSTEM,
				resDir+"font_22_01.png", TextureFilterMode.Disabled);
			TelvefenTextureMan.createTextureFromFileName(AppDef.RES_CTG_SYSTEM,
				interfaceTex, TextureFilterMode.Disabled);
			TelvefenTextureMan.createTextureFromFileName(AppDef.RES_CTG_SYSTEM,
				resDir+"shadow_001.png", TextureFilterMode.Disabled);
			TelvefenTextureMan.createTextureFromFileName(AppDef.RES_CTG_SYSTEM,
				resDir+"object_001.png", TextureFilterMode.Disabled);
			TelvefenTextureMan.createTextureFromFileName(AppDef.RES_CTG_SYSTEM,
				resDir+"object_001_add.png", TextureFilterMode.Disabled);
			m_LoadPhase = 300;
			break;

		case 300:
			if(TelvefenTextureMan.isReadyAll() == false)break;

			//メイン背景表示物
			string interfaceTexRead = resDir+"interface_01_"+ConfigData.getLanguageID()+".png";

			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.Main_ObjectBg, TelvefenSpriteList.Type.Normal,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"object_001.png"), 64);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.Main_Shadow, TelvefenSpriteList.Type.Normal,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"shadow_001.png"), 512);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.Main_ObjectLow, TelvefenSpriteList.Type.Normal,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"object_001.png"), 256);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.Main_ObjectLowAdd, TelvefenSpriteList.Type.Add,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"object_001_add.png"), 256);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.Main_Object, TelvefenSpriteList.Type.Normal,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"object_001.png"), 758);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.Main_ObjectAdd, TelvefenSpriteList.Type.Add,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"object_001_add.png"), 768);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.Main_ObjectHigh, TelvefenSpriteList.Type.Normal,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"object_001.png"), 256);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.Main_ObjectHighAdd, TelvefenSpriteList.Type.Add,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"object_001_add.png"), 256);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.Main_ObjectHigh2, TelvefenSpriteList.Type.Normal,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"object_001.png"), 64);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.Main_ObjectHigh2Add, TelvefenSpriteList.Type.Add,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"object_001_add.png"), 64);

			//メイン背景フォント
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.Main_Interface_1, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(interfaceTexRead), 512);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.Main_Font24_1, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"font_22_01.png"), 1024);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.Main_Interface_2, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(interfaceTexRead), 192);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.Main_Font24_2, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"font_22_01.png"), 384);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.Main_Interface_3, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(interfaceTexRead), 1280);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.Main_Font24_3, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"font_22_01.png"), 128);

			//システム用表示物
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_Interface_Low_1, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(interfaceTexRead), 192);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_Interface_Low_2, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(interfaceTexRead), 32);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_Interface_Low_3, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(interfaceTexRead), 8);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_Font24_Low, TelvefenSpriteList.Type.Normal,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"font_22_01.png"), 256);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_Interface_High_1, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(interfaceTexRead), 128);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_Font24_High_1, TelvefenSpriteList.Type.Normal,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"font_22_01.png"), 256);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_ObjectAdd_High_2, TelvefenSpriteList.Type.ColorAdd,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"object_001_add.png"), 96);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_Interface_High_2, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(interfaceTexRead), 54);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_Font24_High_2, TelvefenSpriteList.Type.Normal,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"font_22_01.png"), 256);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_SystemAlert_Spr_1, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(interfaceTexRead), 16);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_SystemAlert_Font24, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(resDir+"font_22_01.png"), 256);
			TelvefenSpriteMan.createSpriteList(AppDef.RES_CTG_SYSTEM,
				SpriteListID.System_SystemAlert_Spr_2, TelvefenSpriteList.Type.Color,
				TelvefenTextureMan.getTexHandleFromFileName(interfaceTexRead), 8);

			//メイン背景フォント登録
			m_FontMan.addFont(1, DBParam.getFontDataArray(FontType.S22), true);

			m_LoadPhase = 400;
			break;

		case 400:
			//メインSE
			TelvefenSoundMan.loadSe(SeCategory.System);
			TelvefenSoundMan.loadSe(SeCategory.Main);

			m_LoadPhase = 500;
			break;

		// Does nothing but advance, which adds one frame before phase 600.
		case 500:
			m_LoadPhase = 600;
			break;

		case 600:
			// The shared displays are set up only now, after all the sprite lists and fonts they
			// use exist.
			m_ScreenFilter.onInit();
			m_ScreenFilter.setAlpha(ScreenFilter.Type.Low, 1.0f);
			m_DispResult.onInit();
			m_MsgWnd.onInit();
			m_ScriptEngine.onInit();

			//最初のシーケンスに遷移する。
			setNextSequence(SequenceID.Boot);
			changeSequence();

			m_LoadPhase = 700;
			break;

		case 700:
			// Loading lasts at least 0.5 seconds of time added up by base.onLoad since loadStart;
			// a fast load still waits in this phase.
			if(getLoadTime() >= 0.5f)
			{
				//初期化完了
				loadEnd();
			}
			break;
		}
	}

	/// <summary>
	/// Order each frame: handle any pending transition, handle the save result, count play time,
	/// update the shared displays and message window, then drive the current task, then the loading
	/// and save indicators.
	/// </summary>
	public override void onUpdate()
	{
		//シーケンス遷移チェック
		if(m_Task == null || m_Task.isEnd())
		{
			m_TaskEndWaitTimer += TelvefenSystem.getFrameTimeF();
			// The transition runs only when something is queued; an ended task with nothing queued
			// simply stays ended.
			if(m_TaskEndWaitTimer >= TASK_END_WAIT_TIME && m_SequenceID_Next != SequenceID.Invalid)
			{
				changeSequence();
			}
		}

		// Save results are polled each frame. Invalid means nothing is pending, and any other
		// result than Success raises the alert. The reset makes each result handled once.
		SaveData.Result resSD = SaveData.getResult();
		if(resSD != SaveData.Result.Invalid)
		{
			if(resSD != SaveData.Result.Success)
			{
				startSystemAlert(DBParam.getText(TextID.SaveError_), resSD);
			}
			SaveData.resetResult();
		}

		PlayData.addPlayTime();

		m_ScreenFilter.onUpdate();
		m_DispResult.onUpdate();

		//タスク更新
		if(m_bDispSystemAlert)
		{
			m_MsgWnd.onUpdate();
			if(m_MsgWnd.isWaitClose())
			{
				m_MsgWnd.close();
			}
			else if(m_MsgWnd.isEnd())
			{
				m_bDispSystemAlert = false;
			}
		}
		else
		{
			m_MsgWnd.onUpdate();
		}
		m_ScriptEngine.onUpdate();

		// A loading task gets onLoad and a loaded one gets onUpdate. An ended task gets neither
		// and waits for changeSequence.
		if(m_Task.isLoading())
		{
			m_Task.onLoad();
		}
		else if(!m_Task.isEnd())
		{
			m_Task.onUpdate();
		}

		m_DispNowLoading.onUpdate();
		m_DispSaveIcon.onUpdate();
	}

	/// <summary>
	/// Nothing is drawn until this manager's own load is done. Font sprites are reset each frame
	/// before any layer draws. Layers draw in this order: filter, result, the task (only when
	/// ready), message window, script, save icon, and the alert last, on top.
	/// </summary>
	public override void onRender()
	{
		if(!isReady())
		{
			return;
		}

		m_FontMan.resetSprite();

		m_ScreenFilter.onRender();
		m_DispResult.onRender();
		if(m_Task.isReady())
		{
			m_Task.onRender();
		}
		m_MsgWnd.onRender();
		m_ScriptEngine.onRender();
		m_DispSaveIcon.onRender();

		if(m_bDispSystemAlert)
		{
			m_DispSystemAlert.onRender();
		}
	}

	/// <summary>
	/// Forwarded only when a task exists; this manager adds nothing of its own.
	/// </summary>
	public override void onRenderEx()
	{
		if(m_Task != null)
		{
			m_Task.onRenderEx();
		}
	}

	/// <summary>
	/// text is a format string with a {0} slot. It gets the exception text if the save result or
	/// the last file result is Exception; otherwise the save result's enum name if that is not
	/// Success; otherwise the file result's name. For example, a non-Success, non-Exception save
	/// result with a normal file result puts the save result's name into {0}.
	/// </summary>
	public void startSystemAlert(string text, SaveData.Result resSD)
	{
		string append;

		TelvefenFile.Result resIF = TelvefenFile.getLastResult();
		if(resSD == SaveData.Result.Exception || resIF == TelvefenFile.Result.Exception)
		{
			string ex = TelvefenSystem.getLastExceptionText();
			append = string.Format(text, ex);
		}
		else if(resSD != SaveData.Result.Success)
		{
			append = string.Format(text, resSD.ToString());
		}
		else
		{
			append = string.Format(text, resIF.ToString());
		}

		m_MsgWnd.setSystemAlert(append);
		m_MsgWnd.open();
		m_bDispSystemAlert = true;
	}

	public bool isSystemAlert()
	{
		return m_bDispSystemAlert;
	}

	/// <summary>
	/// Only queues the target; the switch happens later in onUpdate, or at once when changeSequence
	/// is called directly, as in phase 600.
	/// </summary>
	public void setNextSequence(SequenceID seq, int param = 0)
	{
		m_SequenceID_Next = seq;
		m_NextTaskInitParam = param;
	}

	public SequenceID getSequenceID()
	{
		return m_SequenceID;
	}

	public SequenceID getSequenceID_Prev()
	{
		return m_SequenceID_Prev;
	}

	public SequenceID getSequenceID_Next()
	{
		return m_SequenceID_Next;
	}

	/// <summary>
	/// Shows the loading indicator only when getInstance returns one.
	/// </summary>
	public sealed override void loadStart()
	{
		base.loadStart();

		DispNowLoading dispNowLoading = DispNowLoading.getInstance();
		if(dispNowLoading != null)
		{
			dispNowLoading.setVisible(true);
		}
	}

	public sealed override void loadEnd()
	{
		base.loadEnd();
	}

	/// <summary>
	/// Order matters. The old task is exited first. Memory is collected when leaving MainGame.
	/// checkBootEvent may then rewrite the queued target before the new task is built and
	/// initialized. Last, the IDs are shifted and the timer is reset.
	/// </summary>
	public void changeSequence()
	{
		//現在のリソースを削除開始
		switch(m_SequenceID)
		{
		case SequenceID.Invalid:
			break;

		case SequenceID.Boot:
			break;

		case SequenceID.Signature:
			break;

		case SequenceID.Title:
			break;

		case SequenceID.MainMenu:
			break;

		case SequenceID.MainGame:
			break;

		case SequenceID.StageSelect:
			break;

		case SequenceID.Setup:
			break;

		case SequenceID.Shop:
			break;

		case SequenceID.Gallery:
			break;

		case SequenceID.Config:
			break;

		case SequenceID.Credit:
			break;

		case SequenceID.Congratulations:
			break;

		case SequenceID.Tutorial:
			break;

		case SequenceID.UnlockAlert:
			break;
		}

		//現在のシーンを終了させる
		if(m_Task != null)
		{
			// The old task gets onExit before the new one is created, so the two never run at the
			// same time.
			m_Task.onExit();
			m_Task = null;
		}

		//現在のリソースを削除終了

		if(m_SequenceID == SequenceID.MainGame)
		{
			// Only leaving MainGame triggers a collection.
			TelvefenSystem.gc();
		}

		//起動時情報チェック
		checkBootEvent();

		//新シーケンスに遷移開始
		switch(m_SequenceID_Next)
		{
		// m_SequenceID_Next here already includes any redirect made by checkBootEvent.
		case SequenceID.Boot:
			m_Task = new Task_Boot(this);
			break;

		case SequenceID.Signature:
			m_Task = new Task_Signature(this);
			break;

		case SequenceID.Title:
			m_Task = new Task_Title(this);
			break;

		case SequenceID.MainMenu:
			m_Task = new Task_MainMenu(this);
			break;

		case SequenceID.MainGame:
			m_Task = new Task_MainGame(this);
			break;

		case SequenceID.StageSelect:
			m_Task = new Task_StageSelect(this);
			break;

		case SequenceID.Setup:
			m_Task = new Task_Setup(this);
			break;

		case SequenceID.Shop:
			m_Task = new Task_Shop(this);
			break;

		case SequenceID.Gallery:
			m_Task = new Task_Gallery(this);
			break;

		case SequenceID.Config:
			m_Task = new Task_Config(this);
			break;

		case SequenceID.Credit:
			m_Task = new Task_Credit(this);
			break;

		case SequenceID.Congratulations:
			// m_NextTaskInitParam defaults to 0 when setNextSequence is called without it.
			m_Task = new Task_Congratulations(this, (Task_Congratulations.Type)m_NextTaskInitParam);
			break;

		case SequenceID.Tutorial:
			m_Task = new Task_Tutorial(this);
			break;

		case SequenceID.UnlockAlert:
			m_Task = new Task_UnlockAlert(this, (Task_UnlockAlert.Type)m_NextTaskInitParam);
			break;
		}

		//新シーンを初期化
		m_Task.onInit();

		//新シーケンスに遷移終了
		m_SequenceID_Prev = m_SequenceID;
		// Prev now holds the outgoing ID. Next goes back to Invalid, so onUpdate will not switch
		// again until a task queues another sequence.
		m_SequenceID = m_SequenceID_Next;
		m_SequenceID_Next = SequenceID.Invalid;

		// Resets the end-wait timer for the new task.
		m_TaskEndWaitTimer = 0.0f;
	}

	/// <summary>
	/// Can redirect the queued sequence based on pending boot events. Invalid, Signature, Title,
	/// Config and Credit pass through unchanged. Otherwise the checks run in order and the first
	/// match wins. SP1Begin with any of three unlocks missing goes to UnlockAlert with param 0. Six
	/// start or clear events go to MainGame at Home on Normal. EX1ClearHard and SP3ClearHard go to
	/// MainGame on Hard at their own maps. For example, a queued StageSelect while Prologue is
	/// enabled becomes MainGame at Home.
	/// </summary>
	private void checkBootEvent()
	{
		//起動時情報確認
		if(m_SequenceID_Next == SequenceID.Invalid)
		{
			return;
		}

		if(m_SequenceID_Next == SequenceID.Signature)
		{
			//何もしない
			return;
		}
		if(m_SequenceID_Next == SequenceID.Title)
		{
			//何もしない
			return;
		}
		if(m_SequenceID_Next == SequenceID.Config)
		{
			//何もしない
			return;
		}
		if(m_SequenceID_Next == SequenceID.Credit)
		{
			//何もしない
			return;
		}

		// If SP1Begin is enabled but all three unlocks are set, this branch is skipped and the
		// SP1Begin test below sends the game to MainGame at Home instead.
		if(PlayData.isEnableBootEvent(EventVariableID.SP1Begin))
		{
			//SP1開始時に未開放の要素があれば開放通知へ遷移
			if(PlayData.getUnlockFlag(UnlockID.ItemDropSp1) == false
			|| PlayData.getUnlockFlag(UnlockID.GalleryMode) == false
			|| PlayData.getUnlockFlag(UnlockID.Gallery_Cng1) == false)
			{
				setNextSequence(SequenceID.UnlockAlert, 0);
				return;
			}
		}
		if(PlayData.isEnableBootEvent(EventVariableID.Prologue)
		|| PlayData.isEnableBootEvent(EventVariableID.S2Begin)
		|| PlayData.isEnableBootEvent(EventVariableID.S3Begin)
		|| PlayData.isEnableBootEvent(EventVariableID.S3ClearNormal)
		|| PlayData.isEnableBootEvent(EventVariableID.SP1Begin)
		|| PlayData.isEnableBootEvent(EventVariableID.SP3ClearNormal))
		{
			setNextSequence(SequenceID.MainGame);
			PlayData.setMapID(MapID.Home);
			PlayData.setDifficultyType(DifficultyType.Normal);
			return;
		}
		// Checked only after none of the six events above are enabled, so those take precedence.
		if(PlayData.isEnableBootEvent(EventVariableID.EX1ClearHard))
		{
			setNextSequence(SequenceID.MainGame);
			PlayData.setMapID(MapID.S3A4P3);
			PlayData.setDifficultyType(DifficultyType.Hard);
			return;
		}
		if(PlayData.isEnableBootEvent(EventVariableID.SP3ClearHard))
		{
			setNextSequence(SequenceID.MainGame);
			PlayData.setMapID(MapID.SP3P4);
			PlayData.setDifficultyType(DifficultyType.Hard);
			return;
		}
	}
}
