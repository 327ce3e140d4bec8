/*
 * Plays audio through a small player hierarchy. The base class keeps a per-play volume, a volume
 * rate and a timed fade-out, and the BGM subclass applies them to a Bgm/BgmPlayer pair. Callers
 * run onInit, then onUpdate every frame until isReady turns true, and only then play. onUpdate
 * also drives any fade, lowering the volume rate through setVolumeRate and updateParam until it
 * finally calls stop. The level sent to the device is the per-play volume times a base volume, the
 * BGM setting in ConfigData and the fade rate.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;

/// <summary>
/// サウンドプレイヤー(基底クラス)
/// </summary>
public class TelvefenSoundPlayer
{
	// メンバ
	private string	m_FileName			= "none";
	/// <summary>
	/// m_Volume is the level given to play, and m_VolumeRate is a multiplier that the fade lowers
	/// from 1 toward 0.
	/// </summary>
	protected float	m_Volume			= 1;
	protected float	m_VolumeRate		= 1;

	// フェードアウト
	protected float m_FadeTimer;
	/// <summary>
	/// m_FadeTime is the full fade length and serves as the divisor, while m_FadeTimer holds the
	/// time that remains.
	/// </summary>
	protected float m_FadeTime;
	protected bool  m_bFadeOut;

	// リンクリスト
	public TelvefenSoundPlayer m_Prev;
	public TelvefenSoundPlayer m_Next;

	// コンストラクタ
	public TelvefenSoundPlayer( string filename )
	{
		m_FileName = filename;
	}
	
	// 初期化処理
	public virtual void onInit()
	{
	}
	
	// 終了処理
	public virtual void onExit()
	{
	}
	
	// 再生終了チェック
	public virtual void onUpdate()
	{
		if( m_bFadeOut )
		{
			// The timer is clamped at zero so the rate never goes negative. For a 2.0 fade, once
			// 0.5 has passed the rate is 1.5 / 2.0 = 0.75.
			m_FadeTimer -= TelvefenSystem.getFrameTimeF();
			if( m_FadeTimer < 0 )
			{
				m_FadeTimer = 0;
			}
			
			setVolumeRate( m_FadeTimer / m_FadeTime );
			
			// At zero, stop(0) takes the immediate path. The flag is cleared afterwards so the
			// fade does not run again on the next frame.
			if( m_FadeTimer <= 0 )
			{
				// 停止
				stop( 0 );
				m_bFadeOut = false;
			}
		}
	}

	// プレイヤーの再生準備が完了しているかどうか
	// trueで準備完了
	public virtual bool isReady()
	{
		return true;
	}

	// 再生
	public virtual bool play( float vol, bool bLoop )
	{
		return false;
	}

	// 再生
	public virtual bool play( float vol, Vector3 pos, bool bLoop )
	{
		return false;
	}

	// 停止
	public virtual void stop()
	{
	}

	// フェードアウトしつつ停止
	public void stop( float fade_time )
	{
		// A player that is not playing is ignored, so no fade is armed on silence. A positive time
		// only arms the fade, and the real stop happens later in onUpdate.
		if( !isPlaying() )
		{
			// 再生していないので無視
			return;
		}

		if( fade_time > 0 )
		{
			m_FadeTime = fade_time;
			m_FadeTimer = fade_time;
			m_bFadeOut = true;
		}
		else
		{
			// 即停止
			stop();
			m_Volume = 0;
		}
	}

	// パラメータを反映させる
	public virtual void updateParam()
	{
	}

	// ファイル名取得
	public string getFileName()
	{
		return m_FileName;
	}

	// 再生中かどうか
	public virtual bool isPlaying()
	{
		return false;
	}

	// フェードアウト中かどうか
	public virtual bool isFadeout()
	{
		return m_bFadeOut;
	}

	public virtual SoundStatus getSeStatus()
	{
		return SoundStatus.Stopped;
	}

	public virtual BgmStatus getBgmStatus()
	{
		return BgmStatus.Stopped;
	}

	// ===== プロテクト関数 =====

	// ボリューム率設定
	protected void setVolumeRate( float rate )
	{
		m_VolumeRate = rate;
		// updateParam pushes the new rate to the device at once, so every fade frame is heard.
		updateParam();
	}

	// フェードを中断する
	protected void abortFade()
	{
		// stop() calls this so that a fade armed earlier cannot resume after an immediate stop.
		m_FadeTime    = 0;
		m_FadeTimer   = 0;
		m_bFadeOut    = false;
	}
};

/// <summary>
/// BGMプレイヤー
/// </summary>
public class TelvefenBgmPlayer : TelvefenSoundPlayer
{
	// プレイヤーの生成がリトライ可能な待ち時間
	public const float CREATE_PLAYER_RETRY_TIME = 0.1f;

	private Bgm		m_Bgm;
	private BgmPlayer m_BgmPlayer;

	/// <summary>
	/// These drive the short silent start that play begins.
	/// </summary>
	private float m_PlayMuteTimer;
	private bool  m_bPlayMute;

	/// <summary>
	/// This counts down to the next CreatePlayer attempt, and zero means try on this frame.
	/// </summary>
	private float m_CreatePlayerTimer;

	private float m_BaseVolume = 1.0f;

	// コンストラクタ
	public TelvefenBgmPlayer( String filename, float base_volume )
		: base( filename )
	{
		m_BaseVolume = base_volume;
	}

	// 初期化処理
	public override void onInit()
	{
		// ここで前回の音声を停止しないと
		// Bgm.Updateで音声が更新されず再生が続く
		onExit();

		// The BgmPlayer is created later in onUpdate, so isReady stays false until that succeeds.
		m_Bgm = new Bgm( getFileName() );
		m_BgmPlayer = null;

		m_PlayMuteTimer = 0;
		m_bPlayMute     = false;

		m_CreatePlayerTimer = 0;
	}

	// 終了処理
	public override void onExit()
	{
		if( m_BgmPlayer != null )
		{
			m_BgmPlayer.Stop();
			m_BgmPlayer.Dispose();
			m_BgmPlayer = null;
		}

		if( m_Bgm != null )
		{
			m_Bgm.Dispose();
			m_Bgm = null;
		}
	}

	// 更新処理
	public override void onUpdate()
	{
		float frame_time = TelvefenSystem.getFrameTimeF();

		if( !isReady() )
		{
			// 音声データから再生可能な音声生成を試行
			m_CreatePlayerTimer -= frame_time;
			// After an InvalidOperationException the next attempt waits 0.1. A null result leaves
			// the player null with the timer at 0, so creation is tried again on the next frame.
			if( m_CreatePlayerTimer <= 0 )
			{
				BgmPlayer bgm_player = null;

				m_CreatePlayerTimer = 0;

				try
				{
					// 音が鳴らせる環境になっていないと
					// CreatePlayer()が返却するObjectがnullになるかも
					// ポーズ解除直後で呼び出していたら退避して、次に呼び出した時に生成すること
					bgm_player = m_Bgm.CreatePlayer();
				}
				catch( InvalidOperationException e )
				{
					// 生成に失敗した場合は待ち時間をおいて再試行する
					e.ToString();
					m_CreatePlayerTimer = CREATE_PLAYER_RETRY_TIME;
					return;
				}

				if( bgm_player != null )
				{
					// 無事に再生可能な音声ファイルが作成されたので
					// メンバへの代入を行う
					m_BgmPlayer = bgm_player;
				}
			}
		}

		base.onUpdate();

		if( m_bPlayMute )
		{
			m_PlayMuteTimer -= frame_time;

			// After 0.1 of silence, updateParam applies the real level and Stop then Play restarts
			// the track at that level. For example, volume 0.8, base 0.5, config 1.0 and rate 1
			// give a device volume of 0.4.
			if( m_PlayMuteTimer <= 0.0 )
			{
				updateParam();

				m_PlayMuteTimer = 0;
				m_bPlayMute     = false;

				// BGMの再生
				m_BgmPlayer.Stop();
				m_BgmPlayer.Play();
			}
		}
	}

	// プレイヤーの再生準備が完了しているかどうか
	// trueで準備完了
	public override bool isReady()
	{
		return (m_BgmPlayer != null);
	}

	// 再生
	public override bool play( float vol, bool bLoop )
	{
		// m_BgmPlayer is used without a null check, so callers must wait for isReady. The device
		// volume starts at 0, and the real level is applied in onUpdate once the mute ends.
		m_VolumeRate = 1;
		m_Volume     = vol;

		// BgmPlayerクラスのwaveファイル再生
		m_BgmPlayer.Loop   = bLoop;
		m_BgmPlayer.Volume = 0;

		try
		{
			m_BgmPlayer.Play();
		}
		catch( InvalidOperationException e )
		{
			// 再生に失敗した場合は例外を握りつぶして失敗を返す
			e.ToString();
			return false;
		}

		// 何かのタイミングで0以外がセットされる現象が確認されたので保険として入れておく
		m_PlayMuteTimer = CREATE_PLAYER_RETRY_TIME;
		m_bPlayMute     = true;

		return true;
	}

	// 停止
	public override void stop()
	{
		m_BgmPlayer.Stop();

		// フェード処理系の初期化
		{
			// Clearing the volume, the mute and the fade means a later onUpdate neither restarts
			// the track nor fades it.
			m_Volume     = 0;

			m_PlayMuteTimer = 0;
			m_bPlayMute     = false;

			abortFade();
		}
	}

	// 音量等設定
	public override void updateParam()
	{
		// ボリューム調整
		m_BgmPlayer.Volume = m_Volume * m_BaseVolume * ConfigData.m_Volume_Bgm * m_VolumeRate;
	}

	// 再生中かどうか
	public override bool isPlaying()
	{
		// A player that has not been created yet counts as not playing, so stop(fade) does nothing
		// before creation.
		if( m_BgmPlayer == null || m_BgmPlayer.Status != BgmStatus.Playing )
		{
			return false;
		}

		return true;
	}

	public override BgmStatus getBgmStatus()
	{
		// Unlike isPlaying, this has no null check, so it needs isReady.
		return m_BgmPlayer.Status;
	}
};
