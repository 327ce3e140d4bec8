/*
 * Static front end for audio: an array of three sound-effect groups indexed by SeCategory, plus
 * one BGM group, each a TelvefenSoundPlayerMan. onInit must run first to allocate the array.
 * Groups are then created per category, filled from DBParam entries and played by ID. onUpdate and
 * updateParam forward to every existing group. onExit tears everything down and clears the init
 * flag, so onInit can rebuild.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;

using Debug=Sce.PlayStation.Core.Utility.Debug;

public class TelvefenSoundMan
{
	private static TelvefenSoundPlayerMan[] m_List_Se;
	private static TelvefenSoundPlayerMan m_List_Bgm;

	/// <summary>
	/// Guards onUpdate and onExit, and makes a repeated onInit release the old groups first.
	/// </summary>
	private static bool m_bInit = false;

	//---------------------
	//-- 基本制御
	//---------------------
	public static void onInit()
	{
		if( m_bInit )
		{
			onExit();
		}

		// One slot per SeCategory value cast to int. Slots stay empty until createSoundPlayerManSe
		// fills them.
		m_List_Se = new TelvefenSoundPlayerMan[3];
		for( int ci = 0 ; ci < m_List_Se.Length ; ci++ )
		{
			m_List_Se[ci] = null;
		}
		m_List_Bgm = null;

		m_bInit = true;
	}



	public static void onExit()
	{
		if( !m_bInit )
		{
			return;
		}
		// Cleared before teardown, so any onUpdate after this point returns at once.
		m_bInit = false;

		if( m_List_Se != null )
		{
			for( int ci = 0 ; ci < m_List_Se.Length ; ci++ )
			{
				if( m_List_Se[ci] != null )
				{
					m_List_Se[ci].onExit();
					m_List_Se[ci] = null;
				}
			}
			m_List_Se = null;
		}
		if( m_List_Bgm != null )
		{
			m_List_Bgm.onExit();
			m_List_Bgm = null;
		}
	}



	public static void onUpdate()
	{
		if( !m_bInit )
		{
			return;
		}

		if( m_List_Se != null )
		{
			for( int ci = 0 ; ci < m_List_Se.Length ; ci++ )
			{
				if( m_List_Se[ci] != null )
				{
					m_List_Se[ci].onUpdate();
				}
			}
		}
		if( m_List_Bgm != null )
		{
			m_List_Bgm.onUpdate();
		}
	}



	public static void unloadAll()
	{
		unloadSeAll();
		unloadBgmAll();
	}



	//---------------------
	//-- 取得
	//---------------------
	public static bool isReady()
	{
		// Empty SE slots are skipped, but the BGM group is used directly, so
		// createSoundPlayerManBgm must have run first.
		for( int ci = 0 ; ci < m_List_Se.Length ; ci++ )
		{
			if( m_List_Se[ci] != null )
			{
				if( !m_List_Se[ci].isReadyAll() )
				{
					return false;
				}
			}
		}

		if( !m_List_Bgm.isReadyAll() )
		{
			return false;
		}

		return true;
	}



	public static bool isReadySe()
	{
		// Unlike isReady, every category slot must hold a group here, because none is checked for
		// null.
		for( int ci = 0 ; ci < m_List_Se.Length ; ci++ )
		{
			if( !m_List_Se[ci].isReadyAll() )
			{
				return false;
			}
		}

		return true;
	}



	public static bool isReadyBgm()
	{
		return m_List_Bgm.isReadyAll();
	}



	//---------------------
	//-- Manage
	//---------------------
	public static void createSoundPlayerManSe( SeCategory ctg , int num )
	{
		// Any earlier group in this category slot is overwritten. The category cast gives the
		// array index.
		m_List_Se[( int )ctg] = new TelvefenSoundPlayerMan( SoundType.Se , num );
		m_List_Se[( int )ctg].onInit();
	}



	public static void createSoundPlayerManBgm( int num )
	{
		m_List_Bgm = new TelvefenSoundPlayerMan( SoundType.Bgm , num );
		m_List_Bgm.onInit();
	}



	public static void stopAll( float fade_time = 0.0f )
	{
		stopSeAll( fade_time );
		stopBgmAll( fade_time );
	}



	public static void updateParam()
	{
		// 位置と音量を更新
		if( m_List_Se != null )
		{
			for( int ci = 0 ; ci < m_List_Se.Length ; ci++ )
			{
				if( m_List_Se[ci] != null )
				{
					m_List_Se[ci].updateParam();
				}
			}
		}
		if( m_List_Bgm != null )
		{
			m_List_Bgm.updateParam();
		}
	}



	//---------------------
	//-- SE
	//---------------------
	public static void loadSe( SeCategory ctg )
	{
		int seno_start = 0;
		// Scans SE IDs 0 through 37 inclusive in the DBParam table and loads each one whose
		// category matches. The group for that category must already exist.
		int seno_end = 37;
		DBSeData data = null;
		for( int ci = seno_start ; ci <= seno_end ; ci++ )
		{
			data = DBParam.getSeData( ( SeID )ci );
			if( data.m_Category == ctg )
			{
				m_List_Se[( int )ctg].loadSe( data.m_FileName , data.m_ChannelNum );
			}
		}
	}



	public static void unloadSe( SeCategory ctg )
	{
		m_List_Se[( int )ctg].unloadAll();
	}



	public static void unloadSeAll()
	{
		for( int ci = 0 ; ci < m_List_Se.Length ; ci++ )
		{
			if( m_List_Se[ci] != null )
			{
				m_List_Se[ci].unloadAll();
			}
		}
	}



	public static bool isReadySeAll()
	{
		// Reports true unconditionally, without checking any group.
		return true;
	}



	// 位置は使うかどうかは指定するがこの場で指定するわけではないので、使用しない場合も引数は用意しておく
	public static void playSe( SeID se_id , float volume = 1.0f )
	{
		DBSeData se_data = DBParam.getSeData( se_id );
		// Final volume is the caller's volume times the database volume; for example, 0.5 times
		// 0.8 gives 0.4. The file name picks the loaded player, and nothing plays if it was never
		// loaded.
		m_List_Se[( int )( se_data.m_Category )].playFromFileName( se_data.m_FileName , ( volume * se_data.m_Volume ) , false ); // when SE no loop
	}



	public static void playSe( SeID se_id , Vector3 pos , float volume )
	{
		DBSeData se_data = DBParam.getSeData( se_id );
		m_List_Se[( int )( se_data.m_Category )].playFromFileName( se_data.m_FileName , ( volume * se_data.m_Volume ) , pos , false ); // when SE no loop
	}


	public static void stopSeAll( SeCategory ctg , float fade_time )
	{
		// Stops only the given category's group, which must exist.
		m_List_Se[( int )ctg].stopAll( fade_time );
	}



	public static void stopSeAll( float fade_time )
	{
		for( int ci = 0 ; ci < m_List_Se.Length ; ci++ )
		{
			if( m_List_Se[ci] != null )
			{
				m_List_Se[ci].stopAll( fade_time );
			}
		}
	}



	public static bool isPlayingSe( int ctg , int hSnd )
	{
		return m_List_Se[ctg].isPlaying( hSnd );
	}



	public static bool isPlayingSe()
	{
		bool bIsPlaying = false;
		// Stops at the first category with anything playing. Every slot must hold a group, because
		// none is checked for null.
		for( int ci = 0 ; ci < m_List_Se.Length ; ci++ )
		{
			bIsPlaying = m_List_Se[ci].isPlayingAll();
			if( bIsPlaying )
			{
				break;
			}
		}
		return bIsPlaying;
	}



	//---------------------
	//-- BGM
	//---------------------
	public static int loadBgm( BgmID bgm_id )
	{
		DBBgmData data = DBParam.getBgmData( bgm_id );
		// Returns the slot handle from the BGM group, or -1 when no slot is free. An already
		// loaded file returns its existing handle.
		return m_List_Bgm.loadBgm( data.m_FileName , data.m_Volume );
	}



	public static void unloadBgm( BgmID bgm_id )
	{
		DBBgmData data = DBParam.getBgmData( bgm_id );
		m_List_Bgm.unloadBgm( data.m_FileName );
	}



	public static void unloadBgmAll()
	{
		m_List_Bgm.unloadBgmAll();
	}



	public static void playBgm( int hSnd , float volume , bool bLoop )
	{
		// hSnd indexes the BGM slot array directly, so it must be a handle returned by loadBgm.
		m_List_Bgm.play( hSnd , volume , bLoop );
	}



	public static void stopBgmAll( float fade_time )
	{
		m_List_Bgm.stopAll( fade_time );
	}



	public static bool isPlayingBgmAll()
	{
		return m_List_Bgm.isPlayingAll();
	}



	public static bool isFadeoutBgmAll()
	{
		return ( m_List_Bgm.isFadeoutAll() );
	}
}
