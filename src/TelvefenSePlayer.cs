/*
 * Plays one sound effect over a fixed ring of channels, each with its own SoundPlayer made from a
 * single Sound, so overlapping plays don't cut each other off. onInit builds the channels and must
 * run before onUpdate, play, stop or updateParam. Each play call takes the channel at m_PlayCount
 * and then moves the index round. Positional plays derive volume and pan from the distance to the
 * camera centre. onUpdate re-applies these each frame while a channel plays, then clears the flag
 * that allows only one play per update.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;

using Debug=Sce.PlayStation.Core.Utility.Debug;

/// <summary>
/// SE用
/// </summary>
///
public class TelvefenSePlayer : TelvefenSoundPlayer
{
	/// <summary>
	/// Per-channel state, keeping the values last sent to its SoundPlayer so updateParam can skip
	/// unchanged ones.
	/// </summary>
	private class Data
	{
		public SoundPlayer m_SoundPlayer;

		// ユーザー指定のvolume
		public float m_VolumeUser = TelvefenConstant.F_1;
		// 距離によるvolume
		public float m_VolumePos = TelvefenConstant.F_1;
		// 実際に適用しているvolume
		public float m_VolumeNative = TelvefenConstant.F_1;

		// 実際に適用しているpan
		public float m_PanNative = TelvefenConstant.F_0;

		// 位置
		public Vector3 m_Pos = new Vector3();
		// 位置で音量調整
		public bool m_bAdjustVolume = false;

		// 再生中か
		public bool m_bPlaying = false;

		// 距離計算用
		private static Vector3 s_Work = new Vector3();

		private const float DISTANCE_MIN = 300.0f;
		private const float DISTANCE_MAX = 960.0f;
		private const float DISTANCE_DELTA = ( DISTANCE_MAX - DISTANCE_MIN );	// 展開に抑える
		private const float DISTANCE_MIN_SQR = ( DISTANCE_MIN * DISTANCE_MIN );
		private const float DISTANCE_MAX_SQR = ( DISTANCE_MAX * DISTANCE_MAX );
		// DISTANCE_DELTA_SQRは割り算するのでInuConstantでは参照しない
		private const float DISTANCE_DELTA_SQR = ( DISTANCE_MAX_SQR - DISTANCE_MIN_SQR );	// 展開に抑える

		private const float VOLUME_POS_MIN = 0.1f;
		private const float VOLUME_POS_DELTA = ( TelvefenConstant.F_1 - VOLUME_POS_MIN );	// 展開に抑える

		private const float PAN_MAX = 600.0f;

		/// <summary>
		/// Falls off on squared distance in the X/Y plane only, so no square root is needed. At
		/// distance 630: (396900 - 90000) / 831600 ≈ 0.369, giving 0.1 + 0.631 × 0.9 ≈ 0.668.
		/// </summary>
		public float calcVolume()
		{
			if( m_bAdjustVolume )
			{
				// 位置で音量調整
				Vector3 pos_center = Camera.getPosCenter();
				s_Work.X = pos_center.X - m_Pos.X;
				s_Work.Y = pos_center.Y - m_Pos.Y;
				s_Work.Z = TelvefenConstant.F_0;
				float length_sqr = s_Work.LengthSquared();
				// At 300 units or closer the volume is full, and beyond 960 it stays at the 0.1
				// floor rather than going silent.
				if( length_sqr <= DISTANCE_MIN_SQR )
				{
					m_VolumePos = TelvefenConstant.F_1;
				}
				else if( length_sqr <= DISTANCE_MAX_SQR )
				{
					// 展開に抑えているので、距離をSQRにしない
					float sub_rate = ( length_sqr - DISTANCE_MIN_SQR ) / DISTANCE_DELTA_SQR;
					m_VolumePos = VOLUME_POS_MIN + ( TelvefenConstant.F_1 - sub_rate ) * VOLUME_POS_DELTA;
				}
				else
				{
					m_VolumePos = VOLUME_POS_MIN;
				}
			}
			else
			{
				// 常に最大音量
				m_VolumePos = TelvefenConstant.F_1;
			}

			// The result is the product of the caller's volume, the distance factor and the global
			// SE setting from ConfigData.
			return m_VolumeUser * m_VolumePos * ConfigData.m_Volume_Se;
		}



		/// <summary>
		/// Pan is the X offset from the camera centre over 600, passed to LIMIT_F with bounds -1
		/// and 1. An offset of +300 gives 0.5, and +900 gives 1.5, which is then limited.
		/// Non-positional plays stay at 0.
		/// </summary>
		public float calcPan()
		{
			float pan = TelvefenConstant.F_0;

			if( m_bAdjustVolume )
			{
				// 位置でPan調整
				Vector3 pos_center = Camera.getPosCenter();
				float pos_delta_x = m_Pos.X - pos_center.X;
				pan = pos_delta_x / PAN_MAX;
				// 描画領域よりも広い範囲なので他にも同じようなモノがあればいいかも
				pan = TelvefenUtility.LIMIT_F( pan , -TelvefenConstant.F_1 , TelvefenConstant.F_1 );
			}

			return pan;
		}



		/// <summary>
		/// Stops the channel first so a busy channel restarts from the beginning. On
		/// AudioSystemException it returns false and leaves m_bPlaying untouched.
		/// </summary>
		public bool play()
		{
			// 再生中なら一度止めて
			if( m_SoundPlayer.Status == SoundStatus.Playing )
			{
				m_SoundPlayer.Stop();
			}

			// ボリュームを計算して
			try
			{
				m_VolumeNative = calcVolume();
				m_PanNative = calcPan();

				// ボリュームとパンを代入して
				m_SoundPlayer.Volume = m_VolumeNative;
				m_SoundPlayer.Pan = m_PanNative;

				// 再生
				m_SoundPlayer.Play();
			}
			catch( AudioSystemException )
			{
				return false;
			}
			m_bPlaying = true;

			return true;
		}
	}



	private int m_ChannellNum;
	private Sound m_Sound;
	private Data[] m_Data;
	/// <summary>
	/// Always kept in 0 to m_ChannellNum - 1. It only advances after a successful play.
	/// </summary>
	private int m_PlayCount;	// 次に再生するチャンネル
	/// <summary>
	/// Set by a successful play and cleared at the end of onUpdate, so further play calls in the
	/// same update return false.
	/// </summary>
	private bool m_Played;	// 再生したか



	public TelvefenSePlayer( string filename , int ch_num ) : base( filename )
	{
		m_ChannellNum = ch_num;
	}



	public override void onInit()
	{
		// Releases any channels from an earlier init before building new ones.
		onExit();

		m_Sound = new Sound( getFileName() );
		m_Data = new Data[m_ChannellNum];
		for( int ci = 0 ; ci < m_Data.Length ; ci++ )
		{
			m_Data[ci] = new Data();
			m_Data[ci].m_SoundPlayer = m_Sound.CreatePlayer();
		}
	}



	public override void onExit()
	{
		if( m_Data != null )
		{
			for( int ci = 0 ; ci < m_Data.Length ; ci++ )
			{
				// もしかしたらSoundをdisposeしたら死ぬかもしれない
				m_Data[ci].m_SoundPlayer.Stop();
				m_Data[ci].m_SoundPlayer.Dispose();
				m_Data[ci].m_SoundPlayer = null;

				m_Data[ci] = null;
			}
			m_Data = null;
		}

		if( m_Sound != null )
		{
			m_Sound = null;
		}
	}



	public override void onUpdate()
	{
		base.onUpdate();

		// 再生中のSEならPlayStatusをチェックする
		Data data;
		// Throws if onInit has not run, because m_Data is still null.
		for( int ci = 0 ; ci < m_Data.Length ; ci++ )
		{
			data = m_Data[ci];
			if( data.m_bPlaying )
			{
				if( data.m_SoundPlayer.Status == SoundStatus.Stopped )
				{
					data.m_bPlaying = false;
				}
			}
		}

		// 再生中のSEのボリュームとパンを更新する
		updateParam();

		m_Played = false;
	}



	public override bool isReady()
	{
		return true;
	}



	/// <summary>
	/// A failed data.play() returns false without advancing the channel or setting m_Played, so the
	/// next call retries the same channel.
	/// </summary>
	public override bool play( float vol , bool bLoop )
	{
		if( m_Played )
		{
			return false;
		}

		Data data = m_Data[m_PlayCount];

		// 状態を作る
		m_VolumeRate = TelvefenConstant.F_1;
		data.m_VolumeUser = vol;
		data.m_VolumePos = TelvefenConstant.F_1;
		data.m_VolumeNative = TelvefenConstant.F_0;
		data.m_PanNative = TelvefenConstant.F_0;
		data.m_bAdjustVolume = false;

		// 再生
		if( !data.play() )
		{
			return false;
		}

		// 次のチャンネルを更新
		m_PlayCount ++;
		if( m_PlayCount >= m_ChannellNum )
		{
			m_PlayCount = 0;
		}

		m_Played = true;

		return true;
	}



	/// <summary>
	/// Copies the position so later changes to the caller's vector don't move the sound. Z is
	/// stored but ignored by the distance and pan maths.
	/// </summary>
	public override bool play( float vol , Vector3 pos , bool bLoop )
	{
		if( m_Played )
		{
			return false;
		}

		Data data = m_Data[m_PlayCount];

		// 状態を作る
		m_VolumeRate = TelvefenConstant.F_1;
		data.m_VolumeUser = vol;
		data.m_VolumePos = TelvefenConstant.F_1;	// updateParamまで待てないので今計算しておく
		data.m_VolumeNative = TelvefenConstant.F_0;
		data.m_PanNative = TelvefenConstant.F_0;
		data.m_Pos.X = pos.X;
		data.m_Pos.Y = pos.Y;
		data.m_Pos.Z = pos.Z;
		data.m_bAdjustVolume = true;

		// 再生
		if( !data.play() )
		{
			return false;
		}

		// 次のチャンネルを更新
		m_PlayCount ++;
		if( m_PlayCount >= m_ChannellNum )
		{
			m_PlayCount = 0;
		}

		m_Played = true;

		return true;
	}



	public override void stop()
	{
		//-- すべてのチャンネルを強制stop
		for( int ci = 0 ; ci < m_Data.Length ; ci++ )
		{
			m_Data[ci].m_SoundPlayer.Stop();
		}

		// Fadeを中止
		abortFade();
	}



	/// <summary>
	/// Recomputes only channels marked as playing. It writes to the SoundPlayer only when a value
	/// has changed, since the camera may move while the sound plays.
	/// </summary>
	public override void updateParam()
	{
		//-- 再生中のSEのボリュームとパンを更新する
		Data data;
		for( int ci = 0 ; ci < m_Data.Length ; ci++ )
		{
			data = m_Data[ci];
			if( data.m_bPlaying )
			{
				// ボリュームだけ変わるかもしれない
				float vol = data.calcVolume();
				if( vol != data.m_VolumeNative )
				{
					data.m_VolumeNative = vol;
					data.m_SoundPlayer.Volume = vol;
				}

				// 位置が変わるかもしれない
				float pan = data.calcPan();
				if( pan != data.m_PanNative )
				{
					data.m_PanNative = pan;
					data.m_SoundPlayer.Pan = pan;
				}
			}
		}
	}



	public override bool isPlaying()
	{
		return false;
	}



	public int getChannellNum()
	{
		return m_ChannellNum;
	}
}
