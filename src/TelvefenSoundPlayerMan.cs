/*
 * Fixed-size pool of sound players for one sound type, where a slot index serves as the handle.
 * Loading first looks up the file name and reuses its slot; otherwise it fills the first empty
 * slot. Playing by file name resolves the handle the same way. onInit allocates the slot array as
 * SE or BGM players according to type. The update, stop and query methods walk the slots and skip
 * empty ones.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;

using Debug=Sce.PlayStation.Core.Utility.Debug;

public class TelvefenSoundPlayerMan
{
	/// <summary>
	/// Invalid by default. onInit leaves m_List null for any type other than Se or Bgm.
	/// </summary>
	private SoundType m_Type = SoundType.Invalid;
	private int m_SlotNum;
	private TelvefenSoundPlayer[] m_List;



	public TelvefenSoundPlayerMan( SoundType type , int slot_num )
	{
		m_Type = type;
		m_SlotNum = slot_num;
	}



	//-----------
	//-- 基本制御
	//-----------
	public void onInit()
	{
		// 初期化済みなら解放してから
		onExit();

		switch( m_Type )
		{
		case SoundType.Se:
			{
				// The array's element type follows the sound type, so storing a player of the
				// other kind throws ArrayTypeMismatchException.
				m_List = new TelvefenSePlayer[m_SlotNum];
				break;
			}
		case SoundType.Bgm:
			{
				m_List = new TelvefenBgmPlayer[m_SlotNum];
				break;
			}
		default:
			{
				return;
			}
		}
	}



	public void onExit()
	{
		if( m_List != null )
		{
			for( int ci = 0 ; ci < m_List.Length ; ci++ )
			{
				if( m_List[ci] != null )
				{
					m_List[ci].onExit();
					m_List[ci] = null;
				}
			}
			m_List = null;
		}
	}



	public void onUpdate()
	{
		if( m_List != null )
		{
			for( int ci = 0 ; ci < m_List.Length ; ci++ )
			{
				if( m_List[ci] != null )
				{
					m_List[ci].onUpdate();
				}
			}
		}
	}



	//-----------
	//-- 取得
	//-----------
	public bool isReadyAll()
	{
		// A null list and empty slots count as ready. Only a loaded player that is not ready gives
		// false.
		if( m_List != null )
		{
			for( int ci = 0 ; ci < m_List.Length ; ci ++ )
			{
				// 空の参照を含んでもいいことにしよう
				if( m_List[ci] != null )
				{
					if( !m_List[ci].isReady() )
					{
						return false;
					}
				}
			}
		}
		return true;
	}


	public void unloadAll()
	{
		// Stops each player with zero fade before releasing it and emptying its slot.
		for( int ci = 0 ; ci < m_List.Length ; ci++ )
		{
			if( m_List[ci] != null )
			{
				m_List[ci].stop( TelvefenConstant.F_0 );
				m_List[ci].onExit();
				m_List[ci] = null;
			}
		}
	}



	//-----------
	//-- 再生・停止
	//-----------
	public void play( int hSnd , float vol , bool bLoop )
	{
		m_List[hSnd].play( vol , bLoop );
	}



	public void play( int hSnd , float vol , Vector3 pos , bool bLoop )
	{
		m_List[hSnd].play( vol , pos , bLoop );
	}



	public void playFromFileName( string filename , float vol , bool bLoop )
	{
		// Unknown file names are ignored without error, because the lookup returns -1.
		int hSnd = getSoundHandleFromFileName( filename );
		
		if ( hSnd != -1 )
		{
			play( hSnd , vol , bLoop );
		}
	}



	public void playFromFileName( string filename , float vol , Vector3 pos , bool bLoop )
	{
		int hSnd = getSoundHandleFromFileName( filename );
		
		if ( hSnd != -1 )
		{
			play( hSnd , vol , pos , bLoop );
		}
	}



	public void stopAll( float fade_time )
	{
		for( int ci = 0 ; ci < m_List.Length ; ci++ )
		{
			if( m_List[ci] != null )
			{
				m_List[ci].stop( fade_time );
			}
		}
	}



	//-----------
	//-- 更新
	//-----------
	public void updateParam()
	{
		if( m_List != null )
		{
			for( int ci = 0 ; ci < m_List.Length ; ci++ )
			{
				if( m_List[ci] != null )
				{
					m_List[ci].updateParam();
				}
			}
		}
	}



	//-----------
	//-- 取得
	//-----------
	public bool isPlaying( int hSnd )
	{
		// An empty slot reads as not playing, but hSnd must still be within the slot count.
		return ( ( m_List[hSnd] != null ) && ( m_List[hSnd].isPlaying() ) );
	}



	public bool isPlayingAll()
	{
		if( m_List != null )
		{
			for( int ci = 0 ; ci < m_List.Length ; ci++ )
			{
				if( m_List[ci] != null )
				{
					if( m_List[ci].isPlaying() )
					{
						return true;
					}
				}
			}
		}
		return false;
	}



	public bool isFadeoutAll()
	{
		if( m_List != null )
		{
			for( int ci = 0 ; ci < m_List.Length ; ci++ )
			{
				if( m_List[ci] != null )
				{
					if( m_List[ci].isFadeout() )
					{
						return true;
					}
				}
			}
		}
		return false;
	}



	//-----------
	//-- 制御
	//-----------
	public int loadSe( string filename , int channel_num )
	{
		int hSnd = -1;

		// ロード済みでは無いかチェック
		hSnd = getSoundHandleFromFileName( filename );
		// Loading the same file twice returns the first handle and keeps its original channel
		// count. When every slot is taken, the result is -1 and nothing is created.
		if( hSnd == -1 )
		{
			// 空いているスロットを探して
			hSnd = getUsableSoundHandle();
			if( hSnd != -1 )
			{
				//-- オブジェクトつくる
				TelvefenSePlayer se = new TelvefenSePlayer( filename , channel_num );
				se.onInit();		// オブジェクトに対する初期化
				m_List[hSnd] = se;
			}
		}

		return hSnd;
	}



	public int loadBgm( string filename , float base_volume )
	{
		int hSnd = -1;

		// ロード済みでは無いかチェック
		hSnd = getSoundHandleFromFileName( filename );
		if( hSnd == -1 )
		{
			// 空いているスロットを探して
			hSnd = getUsableSoundHandle();
			if( hSnd != -1 )
			{
				//-- オブジェクトつくる
				TelvefenBgmPlayer bgm = new TelvefenBgmPlayer( filename , base_volume );
				bgm.onInit();	// オブジェクトに対する初期化
				m_List[hSnd] = bgm;
			}
		}

		return hSnd;
	}



	public bool unloadBgm( string filename )
	{
		bool bRes = false;

		// Returns false when the file is not loaded; otherwise it releases the player and frees
		// the slot for reuse.
		int hSnd = getSoundHandleFromFileName( filename );
		if( hSnd != -1 )
		{
			//-- スロットを空ける
			m_List[hSnd].onExit();
			m_List[hSnd] = null;

			bRes = true;
		}

		return bRes;
	}



	public void unloadBgmAll()
	{
		//-- すべてのスロットを空ける
		for( int ci = 0 ; ci < m_List.Length ; ci++ )
		{
			// Unlike unloadAll, this calls onExit without stopping the player first.
			if( m_List[ci] != null )
			{
				m_List[ci].onExit();
				m_List[ci] = null;
			}
		}
	}



	//-----------
	//-- private
	//-----------
	private int getSoundHandleFromFileName( string filename )
	{
		int hSnd = -1;
		// loadSe and loadBgm keep each file name in at most one slot, so the first match is the
		// only one.
		for( int ci = 0 ; ci < m_List.Length ; ci++ )
		{
			if( m_List[ci] != null )
			{
				if( m_List[ci].getFileName() == filename ) 
				{
					hSnd = ci;
					break;
				}
			}
		}
		return hSnd;
	}



	private int getUsableSoundHandle()
	{
		int hSnd = -1;
		// Returns the lowest free index; for example, slots [A, null, B, null] give 1.
		for( int ci = 0 ; ci < m_List.Length ; ci++ )
		{
			if( m_List[ci] == null ) 
			{
				hSnd = ci;
				break;
			}
		}
		return hSnd;
	}
}
