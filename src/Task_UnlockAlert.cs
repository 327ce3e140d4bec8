/*
 * Shows one alert for each feature that is newly unlocked, saves, then hands control back to the
 * main menu. onLoad advances a small load-phase counter, and on its third pass it sets the screen
 * filter alphas and enters the Run state. After that, onUpdate drives updateState_Run once per
 * frame. updateState_Run steps through m_Phase: phase 0 finds the first unset unlock flag for the
 * current Type, sets it and stores its text ID; phases 100 and 101 show the alert and wait for the
 * message window; then the loop returns to 0 until no flag is left. Phase 999 saves and arms
 * m_Timer, and phase 1000 counts the timer down before telling the parent SequenceMan to go to the
 * main menu.
 */
using System;
using System.Linq;
using Sce.PlayStation.Core;

public class Task_UnlockAlert : TaskBase
{
	private enum State
	{
		Invalid = -1,

		Run,
		End,

		Num,
	}

	/// <summary>
	/// Picks which fixed list of unlock flags phase 0 walks through: four flags for Normal and
	/// three for SP.
	/// </summary>
	public enum Type
	{
		Invalid = -1,

		Normal, //!< 通常版
		SP,     //!< SP向け

		Num,
	}

	//===========================================================
	// <T>コンストラクタ</T>
	//
	// @param type     解放する機能のタイプ
	//===========================================================
	public Task_UnlockAlert(SequenceMan parent, Type type)
	{
		m_Type   = type;
		// The parent is kept so a save failure can be reported and the next sequence chosen when
		// this task finishes.
		m_ParentTask = parent;
	}

	//===========================================================
	// <T>初期化処理</T>
	//===========================================================
	public override void onInit()
	{
		base.onInit();

		loadStart();
	}

	//===========================================================
	// <T>終了処理</T>
	//===========================================================
	public override void onExit()
	{
		base.onExit();
	}

	//===========================================================
	// <T>ロード中処理</T>
	//===========================================================
	public override void onLoad()
	{
		if( !isLoading() ) {
			return;
		}

		base.onLoad();

		// Each onLoad call that gets past the guard advances one phase (0, then 100, 200, 300), so
		// Run begins on the third call and loadEnd runs on the fourth.
		switch( m_LoadPhase ) {
		case 0:
			m_LoadPhase = 100;
			break;

		case 100:
			m_LoadPhase = 200;
			break;

		case 200:
			// 一旦塗りつぶす
			ScreenFilter.getInstance().setAlpha( ScreenFilter.Type.All, 0.0f );
			ScreenFilter.getInstance().setAlpha( ScreenFilter.Type.Low, 1.0f );

			changeState( State.Run );

			m_LoadPhase = 300;
			break;

		case 300:
			loadEnd();
			break;
		}
	}

	//===========================================================
	// <T>更新処理</T>
	//===========================================================
	public override void onUpdate()
	{
		// Only Run does any work, so while m_State is still Invalid during loading, updates do
		// nothing.
		switch( m_State ) {
		case State.Run:
			updateState_Run();
			break;
		}
	}

	//===========================================================
	// <T>描画処理</T>
	//===========================================================
	public override void onRender()
	{
	}

	//===========================================================
	//===========================================================
	private void changeState( State state )
	{
		m_State = state;
		// Resetting m_Phase makes the new state start at its case 0, and the timer starts from
		// zero.
		m_Phase = 0;

		m_Timer = 0.0f;
	}

	//===========================================================
	//===========================================================
	private void updateState_Run()
	{
		switch( m_Phase ) {
		case 0:
			// If m_Type is neither Normal nor SP, no case matches and m_Phase stays 0 on every
			// frame.
			switch( m_Type ) {
			case Type.Normal:
				// The flag is set before its alert shows, so when phase 101 returns to 0 this
				// check fails and the scan moves on. For example, with ItemDropSp1 already set and
				// GalleryMode unset, the first pass shows the GalleryMode alert and the next pass
				// finds Gallery_Splash.
				if( !PlayData.getUnlockFlag( UnlockID.ItemDropSp1 ) ) {
					PlayData.setUnlockFlag( UnlockID.ItemDropSp1, true );	
					m_AlertTextID = TextID.UnlockItemDropSp1;
					m_Phase       = 100;
					return;
				}

				if( !PlayData.getUnlockFlag( UnlockID.GalleryMode ) ) {
					PlayData.setUnlockFlag( UnlockID.GalleryMode, true );
					m_AlertTextID = TextID.UnlockGalleryMode;
					m_Phase       = 100;
					return;
				}

				if( !PlayData.getUnlockFlag( UnlockID.Gallery_Splash ) ) {
					PlayData.setUnlockFlag( UnlockID.Gallery_Splash, true );
					m_AlertTextID = TextID.UnlockGallery_Splash;
					m_Phase       = 100;
					return;
				}

				if( !PlayData.getUnlockFlag( UnlockID.Gallery_Cng1 ) ) {
					PlayData.setUnlockFlag( UnlockID.Gallery_Cng1, true );
					m_AlertTextID = TextID.UnlockGallery_Cng1;
					m_Phase       = 100;
					return;
				}

				// Reached once all four Normal flags are set, including when they were all set
				// before this task started; in that case no alert is shown.
				m_Phase = 999;
				break;

			case Type.SP:
				if( !PlayData.getUnlockFlag( UnlockID.ItemDropSp2 ) ) {
					PlayData.setUnlockFlag( UnlockID.ItemDropSp2, true );	
					m_AlertTextID = TextID.UnlockItemDropSp2;
					m_Phase       = 100;
					return;
				}

				if( !PlayData.getUnlockFlag( UnlockID.Gallery_Cng2 ) ) {
					PlayData.setUnlockFlag( UnlockID.Gallery_Cng2, true );
					m_AlertTextID = TextID.UnlockGallery_Cng2;
					m_Phase       = 100;
					return;
				}

				if( !PlayData.getUnlockFlag( UnlockID.Gallery_SP ) ) {
					PlayData.setUnlockFlag( UnlockID.Gallery_SP, true );
					m_AlertTextID = TextID.UnlockGallery_SP;
					m_Phase       = 100;
					return;
				}

				m_Phase = 999;
				break;
			}
			break;

		//---------------------------------------
		// アンロック演出
		//---------------------------------------
		case 100:
			{
				string         alert  = DBParam.getText( m_AlertTextID );
				MessageWindow  window = MessageWindow.getInstance();
				
				window.setAlert( alert );
				window.open();

				TelvefenSoundMan.playSe( SeID.notify, 1.0f );

				// Moving straight to 101 means setAlert, open and the sound each run once per
				// unlock.
				m_Phase++;
			}
			break;

		case 101:
			// Polled every frame; going back to phase 0 rescans the flags for the next unlock.
			if( MessageWindow.getInstance().isEnd() ) {
				m_Phase = 0;
			}
			break;

		//---------------------------------------
		// セーブ
		//---------------------------------------
		case 999:
			switch( m_Type ) {
			case Type.Normal:
				// Only the Normal path sets SP1Begin, and it does so before the save below so the
				// value is stored together with the unlock flags.
				PlayData.setEventVariable( EventVariableID.SP1Begin, EventVariableValue.EnableBoot );
				break;

			case Type.SP:
				break;
			}

			{
				SaveData.Result  retSave = SaveData.save();
				// A failed save is reported to the parent with its result code, but the phase
				// still advances, so the wait and the move to the main menu happen either way.
				if( retSave != SaveData.Result.Success ) {
					m_ParentTask.startSystemAlert( DBParam.getText( TextID.SaveError_ ), retSave );
				}
			}

			m_Timer = END_WAIT_TIME;
			m_Phase++;
			break;

		//---------------------------------------
		// 待ち
		//---------------------------------------
		case 1000:
			// Subtracts each frame's time from END_WAIT_TIME; the sequence change and end() happen
			// once, on the first frame where the remainder is zero or below.
			m_Timer -= TelvefenSystem.getFrameTimeF();
			if( m_Timer <= 0.0f ) {
				m_ParentTask.setNextSequence( SequenceID.MainMenu, 0 );
				end();
			}
			break;
		}
	}

	//===========================================================
	// <T>タッチ、もしくはボタンが押されたかを調べる</T>
	//===========================================================
	private bool isInput()
	{
		// True when the Enter or Back pad button or the touch panel reports a trigger on this
		// frame.
		if( TelvefenVirtualPad.isTrigger( BtnID.Enter ) == true ||
			TelvefenVirtualPad.isTrigger( BtnID.Back  ) == true ||
			TelvefenTouch.isTrigger()                           ) {
			return true;
		}

		return false;
	}

//===========================================================
// <T>変数</T>
//===========================================================
	public  const  float       END_WAIT_TIME = 0.5f;

	private Type               m_Type        = Type.Invalid;
	private State              m_State       = State.Invalid;
	private SequenceMan        m_ParentTask;

	private int                m_Phase;
	private float              m_Timer;

	/// <summary>
	/// Carries the text ID chosen in phase 0 to phase 100, where it is turned into the alert
	/// string.
	/// </summary>
	private TextID             m_AlertTextID = TextID.Invalid;
}
