/// <summary>
/// Runs a scripted event. load decodes a database file into an array of command records, and each
/// onUpdate executes commands in order until one has to wait or the array runs out. Commands drive
/// the screen filter, camera, object manager, message window, guidance, sound and texture managers,
/// and up to four sprites whose alpha follows one shared interpolator. After skip() is called,
/// onUpdate fades the screen, runs the remaining commands with zero durations, drops purely
/// presentational ones and then fades back. onInit registers the instance that getInstance returns.
/// </summary>
public class ScriptEngine
{
	/// <summary>
	/// Decoded script, one entry per record; null before load and after unload, which isEndLocal
	/// treats as finished.
	/// </summary>
	private DBScriptData[] m_ScriptData;
	/// <summary>
	/// Index of the current command; it advances only when a command completes, so a waiting
	/// command is re-run on later frames.
	/// </summary>
	private int m_Index;
	/// <summary>
	/// Four sprite slots filled by Sprite_Init; onRender draws each non-null slot.
	/// </summary>
	private TelvefenSpriteChildSimple[] m_Spr;
	/// <summary>
	/// Shared sprite alpha, driven by Sprite_FadeIn and Sprite_FadeOut and polled by
	/// Sprite_FadeWait.
	/// </summary>
	private TelvefenInterpolate m_Itpl;
	private ScriptResult m_Result = ScriptResult.Invalid;
	/// <summary>
	/// Four script-visible integers written by SetEventValue; an index outside 0..3 throws.
	/// </summary>
	private int[] m_EventValue;
	private bool m_bSkip;
	/// <summary>
	/// Stage of the skip sequence in onUpdate: 0 starts the fade, 1 waits for it, 2 runs commands,
	/// 3 waits for the closing fade.
	/// </summary>
	private int m_SkipPhase;
	/// <summary>
	/// Per-command sub-step, used only by WaitTime to load the timer on its first frame; reset to 0
	/// whenever a command completes.
	/// </summary>
	private int m_Phase;
	/// <summary>
	/// Seconds left for WaitTime; updateCommand lowers it by the frame time at the start of each
	/// call and clamps it at zero.
	/// </summary>
	private float m_Timer;
	/// <summary>
	/// Set by onInit; while it is false, the script counts as ended.
	/// </summary>
	private bool m_bInit;
	private static ScriptEngine s_Instance;
	public ScriptEngine()
	{
		this.m_ScriptData = null;
		this.m_Index = 0;
		this.m_Spr = new TelvefenSpriteChildSimple[4];
		this.m_Itpl = new TelvefenInterpolate();
		this.m_EventValue = new int[4];
		this.m_bSkip = false;
		this.m_SkipPhase = 0;
		this.m_Phase = 0;
		this.m_Timer = 0f;
		this.m_bInit = false;
	}
	public void onInit()
	{
		// Registers this instance for getInstance; onExit clears it again.
		ScriptEngine.s_Instance = this;
		for (int i = 0; i < this.m_EventValue.Length; i++)
		{
			this.m_EventValue[i] = 0;
		}
		this.m_ScriptData = null;
		this.m_Index = 0;
		this.m_bSkip = false;
		this.m_SkipPhase = 0;
		this.m_Phase = 0;
		this.m_Timer = 0f;
		this.m_bInit = true;
	}
	public void onExit()
	{
		if (!this.m_bInit)
		{
			return;
		}
		this.unload();
		ScriptEngine.s_Instance = null;
		this.m_bInit = false;
	}
	public void load(string filename)
	{
		// Releases any earlier script and sprites first, so load can be called again for a new
		// script.
		this.unload();
		int recordNum = 0;
		int recordSize = 0;
		int offset = 0;
		byte[] image = null;
		// The file is looked up in a folder per language ID, so each language has its own script
		// file.
		string path = "/Application/res/raw/database/" + ConfigData.getLanguageID() + "/" + filename;
		TelvefenDatabase database = null;
		database = new TelvefenDatabase();
		database.open(path);
		image = database.getImage();
		// Only record table 0 is read; its records lie back to back, recordSize bytes apart,
		// starting at getImageOffset(0).
		recordNum = database.getRecordNum(0);
		recordSize = database.getRecordSize(0);
		offset = database.getImageOffset(0);
		this.m_ScriptData = new DBScriptData[recordNum];
		for (int i = 0; i < this.m_ScriptData.Length; i++)
		{
			// Each record resolves its text through the open database, so close has to come after
			// this loop.
			this.m_ScriptData[i] = new DBScriptData(database, image, offset);
			offset += recordSize;
		}
		database.close();
		this.m_Index = 0;
		for (int j = 0; j < this.m_EventValue.Length; j++)
		{
			this.m_EventValue[j] = 0;
		}
		// The result is End unless the script runs a SetResult command.
		this.m_Result = ScriptResult.End;
		this.m_bSkip = false;
		this.m_SkipPhase = 0;
		// Clears the skip flag in PlayData too, so a skip from an earlier script does not carry
		// over.
		PlayData.setEventSkip(this.m_bSkip);
	}
	public void unload()
	{
		if (this.m_ScriptData != null)
		{
			for (int i = 0; i < this.m_ScriptData.Length; i++)
			{
				if (this.m_ScriptData[i] != null)
				{
					this.m_ScriptData[i] = null;
				}
			}
			this.m_ScriptData = null;
		}
		for (int j = 0; j < this.m_Spr.Length; j++)
		{
			if (this.m_Spr[j] != null)
			{
				this.m_Spr[j].onDestroy();
				this.m_Spr[j] = null;
			}
		}
		// Cancels any running sprite fade and sets alpha to zero, so sprites made later stay
		// invisible until a fade-in.
		this.m_Itpl.abort();
		this.m_Itpl.setValue(0f);
		this.m_Index = 0;
	}
	public void onUpdate()
	{
		// Nothing runs once the script has ended. isEnd stays false while skipping, so the skip
		// stages below still run after the last command.
		if (this.isEnd())
		{
			return;
		}
		// Advances the alpha interpolation before any command runs, so Sprite_FadeWait sees this
		// frame's value.
		if (this.m_Spr != null)
		{
			this.m_Itpl.onUpdate();
		}
		if (this.m_bSkip)
		{
			switch (this.m_SkipPhase)
			{
			// Skip stage 0: start a 0.2 second fade-in of the full-screen filter.
			case 0:
				ScreenFilter.getInstance().startFadeIn_Time(ScreenFilter.Type.All, 0.2f);
				this.m_SkipPhase++;
				break;
			case 1:
				// Stage 1: once the filter fade ends, stop any camera shake and move on to running
				// commands.
				if (ScreenFilter.getInstance().isEndAll())
				{
					Camera.getInstance().endShake();
					this.m_SkipPhase++;
				}
				break;
			case 2:
				// Stage 2: run commands in skip mode. Most waits pass at once and durations become
				// zero, but BGM, texture, message window, camera and character waits can still
				// hold it for several frames.
				this.updateCommand();
				if (this.isEndLocal())
				{
					// At the end, remove the effects tagged EventEffect, the tag Object_AddEffect
					// gives them, and fade the filter back out.
					ObjectMan objMan = ObjectMan.getInstance();
					objMan.removeObjectFromObjectType(ObjectType.Effect, ObjectSubType.EventEffect);
					ScreenFilter.getInstance().startFadeOut_Time(ScreenFilter.Type.All, 0.2f);
					this.m_SkipPhase++;
				}
				break;
			case 3:
				// Stage 3: clearing m_bSkip after the fade lets isEnd report true; m_SkipPhase
				// stays at 3 until the next load resets it.
				if (ScreenFilter.getInstance().isEndAll())
				{
					this.m_bSkip = false;
				}
				break;
			}
			return;
		}
		this.updateCommand();
	}
	public void onRender()
	{
		for (int i = 0; i < this.m_Spr.Length; i++)
		{
			if (this.m_Spr[i] != null)
			{
				// Every sprite takes the interpolator's current value as its alpha.
				this.m_Spr[i].setAlpha(this.m_Itpl.getValue());
				this.m_Spr[i].onRender();
			}
		}
	}
	public void skip()
	{
		// Takes effect on the next onUpdate; the flag is also mirrored into PlayData.
		this.m_bSkip = true;
		PlayData.setEventSkip(this.m_bSkip);
	}
	public void abort()
	{
		// Releases the script and sprites, so isEndLocal reports the script as finished.
		this.unload();
	}
	public static ScriptEngine getInstance()
	{
		return ScriptEngine.s_Instance;
	}
	public bool isSkip()
	{
		return this.m_bSkip;
	}
	public bool isEnd()
	{
		// While skipping, the script counts as running even after its last command, until the skip
		// sequence in onUpdate finishes.
		return !this.m_bSkip && this.isEndLocal();
	}
	public ScriptResult getResult()
	{
		return this.m_Result;
	}
	public void setEventValue(int idx, int val)
	{
		this.m_EventValue[idx] = val;
	}
	public int getEventValue(int idx)
	{
		return this.m_EventValue[idx];
	}
	private void updateCommand()
	{
		// A script already past its last command runs no commands here but still counts down the
		// timer.
		bool bContinue = this.m_Index < this.m_ScriptData.Length;
		// The timer ticks once per call, before any command, so a WaitTime started in this call
		// first counts down in the next one.
		if (this.m_Timer > 0f)
		{
			this.m_Timer -= TelvefenSystem.getFrameTimeF();
			if (this.m_Timer < 0f)
			{
				this.m_Timer = 0f;
			}
		}
		// A command that completes sets bNext, and the loop goes straight on to the next one, so
		// many instant commands run in a single frame. A command that must wait clears bContinue
		// and is retried from the same index next frame.
		while (bContinue)
		{
			bool bNext = false;
			DBScriptData data = this.m_ScriptData[this.m_Index];
			switch (data.m_Cmd)
			{
			case ScriptCommand.SetResult:
				// The short parameter is cast to ScriptResult and returned by getResult.
				this.m_Result = (ScriptResult)data.m_Param[0];
				bNext = true;
				break;
			case ScriptCommand.WaitTime:
				if (this.m_bSkip)
				{
					bNext = true;
				}
				else
				{
					// Phase 0 marks the command's first frame; the timer is loaded only then, so
					// later frames keep counting down instead of restarting. Example: m_Time 1.5
					// at 60 frames per second completes about 90 frames later. m_Time 0 completes
					// at once.
					if (this.m_Phase == 0)
					{
						this.m_Timer = data.m_Time;
						this.m_Phase++;
					}
					if (this.m_Timer <= 0f)
					{
						bNext = true;
					}
					else
					{
						bContinue = false;
					}
				}
				break;
			case ScriptCommand.GamePause:
			{
				// Parameter 1 pauses and any other value resumes; guidance fades out on pause and
				// back in on resume.
				bool bPause = data.m_Param[0] == 1;
				PlayData.setGamePause(bPause);
				Guidance guidance = Guidance.getInstance();
				if (guidance != null)
				{
					if (bPause)
					{
						Guidance.getInstance().procEvent(Guidance.EventID.FadeOut);
					}
					else
					{
						Guidance.getInstance().procEvent(Guidance.EventID.FadeIn);
					}
				}
				bNext = true;
				break;
			}
			case ScriptCommand.SetEventValue:
				this.setEventValue((int)data.m_Param[0], (int)data.m_Param[1]);
				bNext = true;
				break;
			case ScriptCommand.Sound_BgmLoad:
			{
				BgmID bgmID = (BgmID)data.m_Param[0];
				// Stops all BGM with a zero fade time and unloads it before loading the new track;
				// Sound_BgmLoadWait then waits until it is ready.
				TelvefenSoundMan.stopBgmAll(0f);
				TelvefenSoundMan.unloadBgmAll();
				TelvefenSoundMan.loadBgm(bgmID);
				bNext = true;
				break;
			}
			case ScriptCommand.Sound_BgmLoadWait:
				if (TelvefenSoundMan.isReadyBgm())
				{
					bNext = true;
				}
				else
				{
					bContinue = false;
				}
				break;
			case ScriptCommand.Sound_BgmStop:
				// m_Time is passed as the stop time; Sound_BgmWaitStop waits until no BGM is still
				// playing.
				TelvefenSoundMan.stopBgmAll(data.m_Time);
				bNext = true;
				break;
			case ScriptCommand.Sound_BgmPlay:
				TelvefenSoundMan.playBgm(0, 1f, true);
				bNext = true;
				break;
			case ScriptCommand.Sound_BgmWaitStop:
				if (!TelvefenSoundMan.isPlayingBgmAll())
				{
					bNext = true;
				}
				else
				{
					bContinue = false;
				}
				break;
			case ScriptCommand.Sprite_Load:
				// Loads m_Text as a PNG in resource category 2; Sprite_Unload frees that category,
				// and Sprite_LoadWait waits until all textures are ready.
				TelvefenTextureMan.createTextureFromFileName(2, "/Application/res/drawable/" + data.m_Text + ".png", Sce.PlayStation.Core.Graphics.TextureFilterMode.Disabled);
				bNext = true;
				break;
			case ScriptCommand.Sprite_LoadWait:
				if (TelvefenTextureMan.isReadyAll())
				{
					bNext = true;
				}
				else
				{
					bContinue = false;
				}
				break;
			case ScriptCommand.Sprite_Unload:
				TelvefenSpriteMan.deleteSpriteListFromResCtg(2);
				TelvefenTextureMan.deleteTextureFromResCtg(2);
				bNext = true;
				break;
			case ScriptCommand.Sprite_Init:
			{
				SpriteSetID spriteSetID = (SpriteSetID)data.m_Param[0];
				// Looks up the texture by the same path that Sprite_Load used, so a Sprite_Load
				// with the same m_Text has to come first.
				TelvefenSpriteMan.createSpriteList(2, SpriteListID.Main_ScriptEngine, TelvefenSpriteList.Type.Color, TelvefenTextureMan.getTexHandleFromFileName("/Application/res/drawable/" + data.m_Text + ".png"), 4);
				// Existing sprites are destroyed before the slots are filled again.
				for (int i = 0; i < this.m_Spr.Length; i++)
				{
					if (this.m_Spr[i] != null)
					{
						this.m_Spr[i].onDestroy();
						this.m_Spr[i] = null;
					}
				}
				// Sprite set IDs other than Prologue and Tutorial leave every slot empty.
				switch (spriteSetID)
				{
				case SpriteSetID.Prologue:
					this.m_Spr[0] = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(SpriteListID.Main_ScriptEngine, 0);
					this.m_Spr[1] = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(SpriteListID.Main_ScriptEngine, 0);
					this.m_Spr[2] = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(SpriteListID.Main_ScriptEngine, 7);
					// Two black bars of 960 by 16, one at y 0 and one at y 528.
					this.m_Spr[0].setPos(0f, 0f);
					this.m_Spr[0].setSize(960f, 16f);
					this.m_Spr[0].setColor(0f, 0f, 0f, 255f);
					this.m_Spr[1].setPos(0f, 528f);
					this.m_Spr[1].setSize(960f, 16f);
					this.m_Spr[1].setColor(0f, 0f, 0f, 255f);
					break;
				case SpriteSetID.Tutorial:
					this.m_Spr[0] = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(SpriteListID.Main_ScriptEngine, 782);
					this.m_Spr[0].setPos(490f, 120f);
					break;
				}
				bNext = true;
				break;
			}
			case ScriptCommand.Sprite_Exit:
			{
				for (int j = 0; j < this.m_Spr.Length; j++)
				{
					if (this.m_Spr[j] != null)
					{
						this.m_Spr[j].onDestroy();
						this.m_Spr[j] = null;
					}
				}
				bNext = true;
				break;
			}
			case ScriptCommand.Sprite_FadeIn:
			{
				// Skip mode passes a zero duration, so the fade ends at once.
				float time = this.m_bSkip ? 0f : data.m_Time;
				this.m_Itpl.start(TelvefenInterpolate.Type.Normal, 0f, time, 1f);
				bNext = true;
				break;
			}
			case ScriptCommand.Sprite_FadeOut:
			{
				float time = this.m_bSkip ? 0f : data.m_Time;
				this.m_Itpl.start(TelvefenInterpolate.Type.Normal, 0f, time, 0f);
				bNext = true;
				break;
			}
			case ScriptCommand.Sprite_FadeWait:
				// Starts no fade itself; it only waits for the one started by Sprite_FadeIn or
				// Sprite_FadeOut.
				if (this.m_bSkip)
				{
					bNext = true;
				}
				else if (this.m_Itpl.isEnd())
				{
					bNext = true;
				}
				else
				{
					bContinue = false;
				}
				break;
			case ScriptCommand.ScreenFilter_Wait:
				if (this.m_bSkip)
				{
					bNext = true;
				}
				else
				{
					// With no ScreenFilter instance there is nothing to wait for, so the command
					// completes.
					ScreenFilter filter = ScreenFilter.getInstance();
					if (filter != null)
					{
						if (filter.isEndAll())
						{
							bNext = true;
						}
						else
						{
							bContinue = false;
						}
					}
					else
					{
						bNext = true;
					}
				}
				break;
			case ScriptCommand.ScreenFilter_FadeIn:
			{
				ScreenFilter filter = ScreenFilter.getInstance();
				if (filter != null)
				{
					// Parameter 1 fades the All filter and ends the Low filter with a zero-time
					// fade-out; any other value does the reverse.
					bool bAll = data.m_Param[0] == 1;
					if (bAll)
					{
						filter.startFadeIn_Time(ScreenFilter.Type.All, this.m_bSkip ? 0f : data.m_Time);
						filter.startFadeOut_Time(ScreenFilter.Type.Low, 0f, 0f);
					}
					else
					{
						filter.startFadeIn_Time(ScreenFilter.Type.Low, this.m_bSkip ? 0f : data.m_Time);
						filter.startFadeOut_Time(ScreenFilter.Type.All, 0f, 0f);
					}
				}
				bNext = true;
				break;
			}
			case ScriptCommand.ScreenFilter_FadeOut:
			{
				ScreenFilter filter = ScreenFilter.getInstance();
				if (filter != null)
				{
					// Same layer choice as ScreenFilter_FadeIn: parameter 1 fades All, any other
					// value fades Low, and the other layer is ended with a zero-time fade-out.
					bool bAll = data.m_Param[0] == 1;
					if (bAll)
					{
						filter.startFadeOut_Time(ScreenFilter.Type.All, this.m_bSkip ? 0f : data.m_Time);
						filter.startFadeOut_Time(ScreenFilter.Type.Low, 0f, 0f);
					}
					else
					{
						filter.startFadeOut_Time(ScreenFilter.Type.Low, this.m_bSkip ? 0f : data.m_Time);
						filter.startFadeOut_Time(ScreenFilter.Type.All, 0f, 0f);
					}
				}
				bNext = true;
				break;
			}
			case ScriptCommand.MessageWindow_Wait:
			{
				MessageWindow window = MessageWindow.getInstance();
				if (window != null)
				{
					// In skip mode, a window waiting for input is closed. The command still waits
					// until the window has ended or is waiting to close.
					if (this.m_bSkip && window.isWait())
					{
						window.close();
					}
					if (window.isEnd() || window.isWaitClose())
					{
						bNext = true;
					}
					else
					{
						bContinue = false;
					}
				}
				else
				{
					bNext = true;
				}
				break;
			}
			case ScriptCommand.MessageWindow_Open:
				// Skip mode drops this command completely, as it does ChangeText, Camera_Shake and
				// Object_AddEffect.
				if (this.m_bSkip)
				{
					bNext = true;
				}
				else
				{
					MessageWindow window = MessageWindow.getInstance();
					if (window != null)
					{
						// A parameter of -1 selects the default: x 200, y 384, width 560, height
						// 116. Example: parameters -1, 300, -1, -1 give a window at 200, 300 sized
						// 560 by 116.
						float x = (data.m_Param[0] == -1) ? 200f : ((float)data.m_Param[0]);
						float y = (data.m_Param[1] == -1) ? 384f : ((float)data.m_Param[1]);
						float w = (data.m_Param[2] == -1) ? 560f : ((float)data.m_Param[2]);
						float h = (data.m_Param[3] == -1) ? 116f : ((float)data.m_Param[3]);
						// m_Time 0 passes (0, -1) to setWaitTime; any other m_Time passes (0.2,
						// m_Time).
						float openTime = (data.m_Time == 0f) ? 0f : 0.2f;
						float waitTime = (data.m_Time == 0f) ? -1f : data.m_Time;
						int face = (int)data.m_Param[4];
						window.setText(data.m_Text);
						window.setPos(x, y);
						window.setSize(w, h);
						window.setFace(face);
						window.setCenteringW(false);
						window.setTextSpeed(0.03f);
						window.setAutoCloseFlag(false);
						window.setWaitTime(openTime, waitTime);
						window.open();
					}
					bNext = true;
				}
				break;
			case ScriptCommand.MessageWindow_Close:
			{
				MessageWindow window = MessageWindow.getInstance();
				if (window != null)
				{
					window.close();
				}
				bNext = true;
				break;
			}
			case ScriptCommand.MessageWindow_ChangeText:
				if (this.m_bSkip)
				{
					bNext = true;
				}
				else
				{
					MessageWindow window = MessageWindow.getInstance();
					// The text is only changed on a window that has not ended.
					if (window != null && !window.isEnd())
					{
						int face = (int)data.m_Param[4];
						window.changeText(data.m_Text);
						window.setFace(face);
					}
					bNext = true;
				}
				break;
			case ScriptCommand.Camera_Wait:
			{
				// Waits for a camera move started by Camera_MovePos or Camera_MovePosPlayer; with
				// no camera it completes at once.
				Camera camera = Camera.getInstance();
				if (camera != null)
				{
					if (camera.isEndMovePos())
					{
						bNext = true;
					}
					else
					{
						bContinue = false;
					}
				}
				else
				{
					bNext = true;
				}
				break;
			}
			case ScriptCommand.Camera_MovePos:
			{
				Camera camera = Camera.getInstance();
				if (camera != null)
				{
					float time = this.m_bSkip ? 0f : data.m_Time;
					// Parameters 0 and 1 are the target position; any followed object is detached
					// before the move starts.
					float xpos = data.m_Param[0];
					float ypos = data.m_Param[1];
					camera.setObject(null);
					camera.startMovePos(time, xpos, ypos);
				}
				bNext = true;
				break;
			}
			case ScriptCommand.Camera_MovePosPlayer:
			{
				Camera camera = Camera.getInstance();
				if (camera != null)
				{
					float time = this.m_bSkip ? 0f : data.m_Time;
					Object_Player player = ObjectMan.getInstance().getPlayer();
					camera.setObject(null);
					camera.startMovePos(time, player);
					// In skip mode, resetPos is called after the zero-time move.
					if (this.m_bSkip)
					{
						camera.resetPos();
					}
				}
				bNext = true;
				break;
			}
			case ScriptCommand.Camera_FocusObject:
			{
				Camera camera = Camera.getInstance();
				ObjectMan objMan = ObjectMan.getInstance();
				if (objMan != null && camera != null)
				{
					// Objects are addressed by type, sub-type and number in parameters 0 to 2, the
					// same triple that the Object_ commands use.
					int type = (int)data.m_Param[0];
					ObjectSubType eSubType = (ObjectSubType)data.m_Param[1];
					int no = (int)data.m_Param[2];
					ObjectBase target = objMan.getObjectFromObjectSubType(type, eSubType, no);
					if (target != null)
					{
						camera.setObject(target);
						if (this.m_bSkip)
						{
							camera.resetPos();
						}
					}
				}
				bNext = true;
				break;
			}
			case ScriptCommand.Camera_ReleaseFocus:
			{
				Camera camera = Camera.getInstance();
				if (camera != null)
				{
					camera.setObject(null);
				}
				bNext = true;
				break;
			}
			case ScriptCommand.Camera_Shake:
				if (this.m_bSkip)
				{
					bNext = true;
				}
				else
				{
					Camera camera = Camera.getInstance();
					if (camera != null)
					{
						// m_Time and parameters 0 and 1 go to startShake; skip stage 1 ends any
						// shake.
						camera.startShake(data.m_Time, data.m_Param[0], data.m_Param[1]);
					}
					bNext = true;
				}
				break;
			case ScriptCommand.Object_SetPos:
			{
				ObjectMan objMan = ObjectMan.getInstance();
				if (objMan != null)
				{
					int type = (int)data.m_Param[0];
					ObjectSubType eSubType = (ObjectSubType)data.m_Param[1];
					int no = (int)data.m_Param[2];
					int posX = (int)data.m_Param[3];
					int posY = (int)data.m_Param[4];
					ObjectBase target = objMan.getObjectFromObjectSubType(type, eSubType, no);
					if (target != null)
					{
						// updatePosPrev is called right after setPos, so the previous position is
						// updated to the new one too.
						target.setPos((float)posX, (float)posY, 0f);
						target.updatePosPrev();
					}
				}
				bNext = true;
				break;
			}
			case ScriptCommand.Object_SetDir:
			{
				ObjectMan objMan = ObjectMan.getInstance();
				if (objMan != null)
				{
					int type = (int)data.m_Param[0];
					ObjectSubType eSubType = (ObjectSubType)data.m_Param[1];
					int no = (int)data.m_Param[2];
					CharaDir charaDir = (CharaDir)data.m_Param[3];
					// The lookup result is cast to Object_Character, so the addressed object must
					// be a character, or the cast throws.
					Object_Character chara = (Object_Character)objMan.getObjectFromObjectSubType(type, eSubType, no);
					if (chara != null)
					{
						// Any running event on the character is aborted before its direction is
						// set.
						chara.abortEvent();
						chara.setCharaDir(charaDir, true);
					}
				}
				bNext = true;
				break;
			}
			case ScriptCommand.Object_MovePos:
			{
				ObjectMan objMan = ObjectMan.getInstance();
				if (objMan != null)
				{
					int type = (int)data.m_Param[0];
					ObjectSubType eSubType = (ObjectSubType)data.m_Param[1];
					int no = (int)data.m_Param[2];
					int posX = (int)data.m_Param[3];
					int posY = (int)data.m_Param[4];
					CharaDir setDir = (CharaDir)data.m_Param[5];
					// Parameter 6 is the move time in hundredths of a second, so 150 gives 1.5
					// seconds. In skip mode the character is placed on the target at once, and
					// setDir is not used.
					float time = (float)data.m_Param[6] * 0.01f;
					Object_Character chara = (Object_Character)objMan.getObjectFromObjectSubType(type, eSubType, no);
					if (chara != null)
					{
						if (this.m_bSkip)
						{
							chara.setPos((float)posX, (float)posY);
						}
						else
						{
							chara.startEvent_MoveTime(posX, posY, 0f, time, setDir);
						}
					}
				}
				bNext = true;
				break;
			}
			case ScriptCommand.Object_WaitMove:
			{
				ObjectMan objMan = ObjectMan.getInstance();
				if (objMan != null)
				{
					int type = (int)data.m_Param[0];
					ObjectSubType eSubType = (ObjectSubType)data.m_Param[1];
					int no = (int)data.m_Param[2];
					Object_Character chara = (Object_Character)objMan.getObjectFromObjectSubType(type, eSubType, no);
					if (chara != null)
					{
						// Waits until the character is Idle again; a missing character or
						// ObjectMan lets the script continue.
						if (chara.getState() == Object_Character.State.Idle)
						{
							bNext = true;
						}
						else
						{
							bContinue = false;
						}
					}
					else
					{
						bNext = true;
					}
				}
				else
				{
					bNext = true;
				}
				break;
			}
			case ScriptCommand.Object_AddNpc:
			{
				ObjectMan objMan = ObjectMan.getInstance();
				if (objMan != null)
				{
					objMan.getPlayer();
					float x = data.m_Param[0];
					float y = data.m_Param[1];
					int type = (int)data.m_Param[2];
					ObjectSubType objectSubType = (ObjectSubType)data.m_Param[3];
					ObjectEventID objectEventID = (ObjectEventID)data.m_Param[4];
					// Adds an Npc of the record's type. Parameter 3 sets its sub-type, so later
					// commands can address it. Parameter 4 starts an event unless it is Invalid.
					ObjectBase objectBase = objMan.addObject(ObjectType.Npc, type, 1000, 0f);
					objectBase.setObjectSubType(objectSubType);
					objectBase.setPos(x, y);
					if (objectEventID != ObjectEventID.Invalid)
					{
						objectBase.procEvent(objectEventID, null, 0);
					}
				}
				bNext = true;
				break;
			}
			case ScriptCommand.Object_AddEnemy:
			{
				ObjectMan objMan = ObjectMan.getInstance();
				if (objMan != null)
				{
					Object_Player player = objMan.getPlayer();
					float x = data.m_Param[0];
					float y = data.m_Param[1];
					int type = (int)data.m_Param[2];
					ObjectSubType objectSubType = (ObjectSubType)data.m_Param[3];
					ObjectEventID objectEventID = (ObjectEventID)data.m_Param[4];
					ObjectBase objectBase = objMan.addObject(ObjectType.Enemy, type, 1000, 0f);
					// Enemies also get the ENEMY force and the player as their target.
					objectBase.setObjectForce(ObjectForce.ENEMY);
					objectBase.setObjectSubType(objectSubType);
					objectBase.setPos(x, y);
					objectBase.setTarget(player);
					if (objectEventID != ObjectEventID.Invalid)
					{
						objectBase.procEvent(objectEventID, null, 0);
					}
				}
				bNext = true;
				break;
			}
			case ScriptCommand.Object_AddEffect:
				if (this.m_bSkip)
				{
					bNext = true;
				}
				else
				{
					ObjectMan objMan = ObjectMan.getInstance();
					if (objMan != null)
					{
						float x = data.m_Param[0];
						float y = data.m_Param[1];
						float z = data.m_Param[2];
						EffectID iD = (EffectID)data.m_Param[3];
						int type = (int)data.m_Param[4];
						ObjectSubType objectSubType = (ObjectSubType)data.m_Param[5];
						// A created effect is tagged EventEffect whatever parameter 5 holds;
						// parameter 5 only picks an object of that sub-type, number 0, to attach
						// it to. The skip sequence and Object_RemoveAll with type 7 remove this
						// tag.
						Object_Effect effect = objMan.addEffect(iD, 1000, 0f);
						if (effect != null)
						{
							effect.setPosOffset(x, y, z);
							effect.setObjectSubType(ObjectSubType.EventEffect);
						}
						if (objectSubType != ObjectSubType.Invalid)
						{
							ObjectBase rideObject = objMan.getObjectFromObjectSubType(type, objectSubType, 0);
							if (rideObject != null && effect != null)
							{
								effect.setRideObject(rideObject);
							}
						}
					}
					bNext = true;
				}
				break;
			case ScriptCommand.Object_RemoveAll:
			{
				ObjectMan objMan = ObjectMan.getInstance();
				if (objMan != null)
				{
					int type = (int)data.m_Param[0];
					// Type 7 removes only EventEffect objects; other types pass Invalid as the
					// sub-type.
					ObjectSubType eSubType = (type == 7) ? ObjectSubType.EventEffect : ObjectSubType.Invalid;
					objMan.removeObjectFromObjectType(type, eSubType);
				}
				bNext = true;
				break;
			}
			case ScriptCommand.Object_SendEvent:
			{
				ObjectMan objMan = ObjectMan.getInstance();
				if (objMan != null)
				{
					int type = (int)data.m_Param[0];
					ObjectSubType eSubType = (ObjectSubType)data.m_Param[1];
					int no = (int)data.m_Param[2];
					ObjectEventID event_ = (ObjectEventID)data.m_Param[3];
					// Parameter 4 is passed to procEvent as the event's starting phase.
					int phase = (int)data.m_Param[4];
					ObjectBase target = objMan.getObjectFromObjectSubType(type, eSubType, no);
					if (target != null)
					{
						target.procEvent(event_, null, phase);
					}
				}
				bNext = true;
				break;
			}
			case ScriptCommand.Guidance_FadeIn:
			{
				Guidance guidance = Guidance.getInstance();
				if (guidance != null)
				{
					guidance.procEvent(Guidance.EventID.FadeIn);
				}
				bNext = true;
				break;
			}
			case ScriptCommand.Guidance_FadeOut:
			{
				Guidance guidance = Guidance.getInstance();
				if (guidance != null)
				{
					guidance.procEvent(Guidance.EventID.FadeOut);
				}
				bNext = true;
				break;
			}
			}
			// A completed command clears the timer and phase so the next one starts fresh; the
			// loop stops after the last record.
			if (bNext)
			{
				this.m_Timer = 0f;
				this.m_Phase = 0;
				this.m_Index++;
				if (this.m_Index >= this.m_ScriptData.Length)
				{
					bContinue = false;
				}
			}
		}
	}
	private bool isEndLocal()
	{
		// The script counts as finished when not initialised, when no script is loaded, or when
		// every command has completed.
		return !this.m_bInit || this.m_ScriptData == null || this.m_Index >= this.m_ScriptData.Length;
	}
}
