/*
 * Runs the boot step: it reads the common config save, then each of three save slots, creating any
 * that are missing, and then hands over to the Signature sequence. onLoad only sets the screen
 * filters and clear color, enters State.Load and ends loading in the same call. The real work
 * happens in onUpdate, one m_Phase step per frame from 0 to 4. m_SaveDataIndex keeps the slot
 * chosen by the config so it can be restored after the per-slot loads have moved the current
 * index. No frame advances while the parent sequence manager reports a system alert.
 */
using System;
using Sce.PlayStation.Core;

/// <summary>
/// 起動画面.
/// </summary>
public class Task_Boot : TaskBase
{
	//==============================================================
	// 関数.
	//==============================================================
	/** コンストラクタ */
	public Task_Boot( SequenceMan parent )
	{
		m_ParentTask = parent;
	}

	//--------------------------------------------------------------
	// タスク制御.
	//--------------------------------------------------------------
	/** 初期化 */
	public override void onInit()
	{
		base.onInit();
		loadStart();
	}

	/** 終了 */
	public override void onExit()
	{
		base.onExit();
		DispNowLoading nowLoading = DispNowLoading.getInstance();
		if( nowLoading != null )
		{
			nowLoading.setVisible( false );
		}
	}

	/** ロード */
	public override void onLoad()
	{
		if( !isLoading() )
		{
			return;
		}
		base.onLoad();

		ScreenFilter.getInstance().setAlpha( ScreenFilter.Type.Low, 1.0f );
		ScreenFilter.getInstance().setAlpha( ScreenFilter.Type.All, 1.0f );

		Sweeper.AppMain.setClearColor_OffScreen( 0.0f, 0.0f, 0.0f );
		changeState( State.Load );
		loadEnd();
	}

	/** 更新 */
	public override void onUpdate()
	{
		// While the parent reports an alert, m_Phase does not move, so the step after one that
		// raised an alert waits for it to clear.
		if( m_ParentTask.isSystemAlert() )
		{
			return;
		}
		switch( m_State )
		{
		case State.Load:
			{
				switch( m_Phase )
				{
				case 0:
					{
						// コンフィグのロード.
						ConfigData.reset();
						// Slot 0 is the default when the config is missing or unreadable; only a
						// successful load replaces it with the stored index.
						m_SaveDataIndex = 0;
						SaveData.Result result = SaveData.loadCommon();
						if( result == SaveData.Result.Success )
						{
							m_SaveDataIndex = GameData.getSaveDataIndex();
						}
						else if( result == SaveData.Result.FileNotFound )
						{
							// A missing config file is written at once from the values just reset;
							// only a failed write raises an alert.
							result = SaveData.saveCommon();
							if( result != SaveData.Result.Success )
							{
								m_ParentTask.startSystemAlert( DBParam.getText( TextID.SaveError_WantFreeCapacity ), result );
							}
						}
						else
						{
							// Any other load result alerts and keeps the reset config, and m_Phase
							// still advances.
							m_ParentTask.startSystemAlert( DBParam.getText( TextID.LoadError_ConfigReset ), result );
						}
					}
					m_Phase++;
					break;
				case 1:
				case 2:
				case 3:
					{
						// セーブデータのロード.
						GameData.setSaveDataIndex( m_Phase-1 );
						SaveData.Result result = SaveData.loadFile();
						if( result == SaveData.Result.Success )
						{
							GameData.setSaveDataInfoFromPlayData();
						}
						else if( result == SaveData.Result.FileNotFound )
						{
							// A missing slot gets a fresh game written to it; saveFile's outcome
							// is read back through getResult, not a return value.
							PlayData.setupNewGame();
							SaveData.saveFile( true );
							result = SaveData.getResult();
							if( result != SaveData.Result.Success )
							{
								m_ParentTask.startSystemAlert( DBParam.getText( TextID.SaveError_WantFreeCapacity ), result );
							}
						}
						else
						{
							m_ParentTask.startSystemAlert( DBParam.getText( TextID.LoadError_ ), result );
						}
					}
					m_Phase++;
					break;
				case 4:
					{
						// The per-slot loads left the index on slot 2; this puts back the slot
						// chosen in phase 0.
						GameData.setSaveDataIndex( m_SaveDataIndex );
						changeState( State.End );
					}
					break;
				default:
					break;
				}
				break;
			}
		case State.End:
			// End lasts one frame: it queues the Signature sequence and ends this task.
			m_ParentTask.setNextSequence( SequenceID.Signature, 0 );
			end();
			break;

		default:
			break;
		}
	}

	/** 描画 */
	public override void onRender()
	{
	}

	//--------------------------------------------------------------
	// 処理.
	//--------------------------------------------------------------
	// ステート変更.
	private void changeState( State state )
	{
		// Every state change restarts the phase counter at 0.
		m_State = state;
		m_Phase = 0;
	}

	//==============================================================
	// 変数.
	//==============================================================
	// ID.
	// オブジェクト.
	private enum DispObjID
	{
		Invalid = -1,
		Spr_Logo_Publisher = 0,

		Num
	};
	// 状態.
	private enum State
	{
		Invalid	= -1,
		Load	= 0,
		CreateSaveData,
		End,

		Num
	};

	// 定数.
	public const float SIGNATURE_FADE_TIME = 0.25f;		// シグネチャのフェード時間.
	public const float WAIT_TIME_SIGNATURE_MIN = 0.5f;	// シグネチャの表示待ち最小時間.
	public const float WAIT_TIME_SIGNATURE_MAX = 2.0f;	// シグネチャの表示待ち最大時間.

	// 参照.
	private SequenceMan m_ParentTask;	// 親のシーケンスマネージャ.

	// ロード完了後に各セーブファイルからロードするための情報.
	private int m_SaveDataIndex;		// 使用中のセーブデータの番号.
	private int m_Phase;				// 進行状況.

	// 状態.
	private State m_State = State.Invalid;	// 現在の状態.
}
