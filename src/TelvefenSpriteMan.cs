/*
 * Keeps a static, priority-ordered list of sprite lists and two fixed pools of sprite children,
 * and drives them each frame. onInit must run first: it creates the list and preallocates 5120
 * simple and 64 polygon children. Each sprite list is ranked by its SpriteListID value, which is
 * also the key getUsableSpriteListFromSpriteListID matches on. onRender draws the lists in that
 * order and totals the drawn quad count. The getUsableChild methods take a free child from a pool,
 * start it and attach it to a found list; lists are removed in groups by resource category,
 * texture handle or texture.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

public class TelvefenSpriteMan
{
	public const int SPR_LIST_NUM = 128;
	public const int SPR_CHILD_SMP_NUM = 5120;
	public const int SPR_CHILD_PLY_NUM = 64;
	
	/// <summary>
	/// Pairs a sprite list with the keys used to find or remove it; m_Priority holds the
	/// SpriteListID value. Dispose calls onExit on the list, releasing its vertex buffers, and
	/// resets every key to its empty value.
	/// </summary>
	private class SpriteListData : IDisposable
	{
		public int m_ResCtg = -1;
		public SpriteListID m_SprListID = SpriteListID.Invalid;
		public TelvefenSpriteList m_SprList;
		public int m_hTex = -1;
		public Texture2D m_Tex;
		public int m_Priority = -1;
		
		public SpriteListData m_Prev;
		public SpriteListData m_Next;
		
		public void Dispose()
		{
			if( m_SprList != null )
			{
				m_SprList.onExit();
				m_SprList = null;
			}
			
			m_ResCtg = -1;
			m_SprListID = SpriteListID.Invalid;
			m_hTex = -1;
			m_Tex = null;
			m_Priority = -1;
			
			m_Prev = null;
			m_Next = null;
		}
	}
	
	private static List<SpriteListData> m_List;
	
	private static TelvefenSpriteChildSimple[] m_SprChd_Smp;
	/// <summary>
	/// Pool index where the next free-child search starts, kept just past the last child handed out
	/// so that searches rotate through the pool.
	/// </summary>
	private static int m_SearchIndex_Smp;
	private static TelvefenSpriteChildPolygon[] m_SprChd_Ply;
	private static int m_SearchIndex_Ply;

	private static int m_DrawSpriteNum;
	
	private static bool m_bInit = false;

	public static void onInit()
	{
		// チャイルド初期化
		m_List = new List<SpriteListData>();
		
		m_SprChd_Smp = new TelvefenSpriteChildSimple[ SPR_CHILD_SMP_NUM ];
		for( var i=0; i<m_SprChd_Smp.Length; i++ )
		{
			m_SprChd_Smp[ i ] = new TelvefenSpriteChildSimple();
		}
		m_SprChd_Ply = new TelvefenSpriteChildPolygon[ SPR_CHILD_PLY_NUM ];
		for( var i=0; i<m_SprChd_Ply.Length; i++ )
		{
			m_SprChd_Ply[ i ] = new TelvefenSpriteChildPolygon( SPR_CHILD_PLY_NUM );
		}
		
		m_bInit = true;
	}

	public static void onExit()
	{
		if( m_bInit == false )
		{
			return;
		}
		if( m_SprChd_Smp != null )
		{
			for( var i=0; i<m_SprChd_Smp.Length; i++ )
			{
				m_SprChd_Smp[ i ] = null;
			}
			m_SprChd_Smp = null;
		}
		if( m_SprChd_Ply != null )
		{
			for( var i=0; i<m_SprChd_Ply.Length; i++ )
			{
				m_SprChd_Ply[ i ] = null;
			}
			m_SprChd_Ply = null;
		}
		
		m_bInit = false;
	}

	/// <summary>
	/// Every pooled child is updated each frame, used or not.
	/// </summary>
	public static void onUpdate()
	{
		for( var i=0; i<m_SprChd_Smp.Length; i++ )
		{
			m_SprChd_Smp[ i ].onUpdate();
		}
		for( var i=0; i<m_SprChd_Ply.Length; i++ )
		{
			m_SprChd_Ply[ i ].onUpdate();
		}
	}

	public static void onRender()
	{
		m_DrawSpriteNum = 0;

		// Lists draw in ascending priority, so a lower SpriteListID value is drawn earlier.
		for( var i=0; i<m_List.Count; i++ )
		{
			m_DrawSpriteNum += m_List[ i ].m_SprList.onRender();
		}

		TelvefenSpeedTest.calcAverage( ProcCategory.Render_DrawArrays );
	}
	
	public static void clearSpriteRenderList()
	{
		for( var i=0; i<m_List.Count; i++ )
		{
			m_List[ i ].m_SprList.clearSpriteRenderList();
		}
	}
	
	public static void createSpriteList( int ctg, SpriteListID sl_id, TelvefenSpriteList.Type type, int hTex, int num_spr )
	{
		SpriteListData data = new SpriteListData();
		
		data.m_SprList = new TelvefenSpriteList( type, hTex, num_spr );
		data.m_ResCtg = ctg;
		data.m_SprListID = sl_id;
		data.m_hTex = hTex;
		data.m_Priority = ( int )sl_id;
		
		addSpriteList( data );
	}
	
	public static void createSpriteList( int ctg, SpriteListID sl_id, TelvefenSpriteList.Type type, Texture2D tex, int num_spr )
	{
		SpriteListData data = new SpriteListData();
		
		data.m_SprList = new TelvefenSpriteList( type, tex, num_spr );
		data.m_ResCtg = ctg;
		data.m_SprListID = sl_id;
		data.m_Tex = tex;
		data.m_Priority = ( int )sl_id;
		
		addSpriteList( data );
	}
	
	public static void deleteSpriteListFromResCtg( int ctg )
	{
		int idx = 0;
		// idx advances only when nothing is removed, because RemoveAt shifts the next entry into
		// the same index.
		while( idx < m_List.Count )
		{
			if( m_List[ idx ].m_ResCtg == ctg )
			{
				m_List[ idx ].Dispose();
				m_List[ idx ] = null;
				m_List.RemoveAt( idx );
			}
			else
			{
				idx ++;
			}
		}
	}
	
	public static void deleteSpriteListFromTexHandle( int hTex )
	{
		for( int i=0; i<m_List.Count; i++ )
		{
			if( m_List[ i ].m_hTex == hTex )
			{
				m_List[ i ].Dispose();
				m_List[ i ] = null;
				m_List.RemoveAt( i );
				// Stepping back after RemoveAt re-checks the entry that shifted into slot i, so
				// adjacent matches are all removed.
				i--;
			}
		}
	}
	
	public static void deleteSpriteListFromTex( Texture2D tex )
	{
		for( int i=0; i<m_List.Count; i++ )
		{
			if( m_List[ i ].m_Tex == tex )
			{
				m_List[ i ].Dispose();
				m_List[ i ] = null;
				m_List.RemoveAt( i );
				i--;
			}
		}
	}
	
	/// <summary>
	/// Returns null when the pool is exhausted. If no list matches the texture, an unused child is
	/// still returned, without onStart or setSpriteList being called.
	/// </summary>
	public static TelvefenSpriteChildSimple getUsableChildSimpleFromTex( Texture2D tex, int idx )
	{
		TelvefenSpriteChildSimple sprChd = getUsableChild_Simple();

		if( sprChd != null )
		{
			TelvefenSpriteList sprList = getUsableSpriteListFromTex( tex, idx );
			if( sprList != null )
			{
				sprChd.onStart();
				sprChd.setSpriteList( sprList );
			}
		}

		return sprChd;
	}

	public static TelvefenSpriteChildSimple getUsableChildSimpleFromTex( Texture2D tex )
	{
		return getUsableChildSimpleFromTex( tex, 0 );
	}
	
	public static TelvefenSpriteChildSimple getUsableChildSimpleFromSpriteListID( SpriteListID sl_id )
	{
		TelvefenSpriteChildSimple sprChd = getUsableChild_Simple();
		
		if( sprChd != null )
		{
			TelvefenSpriteList sprList = getUsableSpriteListFromSpriteListID( sl_id );
			if( sprList != null )
			{
				sprChd.onStart();
				sprChd.setSpriteList( sl_id );
			}
		}
		
		return sprChd;
	}
	
	public static TelvefenSpriteChildPolygon getUsableChildPolygonFromSpriteListID( SpriteListID sl_id )
	{
		TelvefenSpriteChildPolygon sprChd = getUsableChild_Polygon();
		
		if( sprChd != null )
		{
			TelvefenSpriteList sprList = getUsableSpriteListFromSpriteListID( sl_id );
			if( sprList != null )
			{
				sprChd.onStart();
				sprChd.setSpriteList( sl_id );
			}
		}
		
		return sprChd;
	}

	public static TelvefenSpriteChildSimple getUsableChildSimpleFromSpriteListID( SpriteListID sl_id, int sd_id )
	{
		TelvefenSpriteChildSimple sprChd = getUsableChildSimpleFromSpriteListID( sl_id );
		sprChd.setFromSpriteDataID( sd_id );
		return sprChd;
	}
	
	public static TelvefenSpriteChildSimple getUsableChildSimpleFromSpriteDataID( int sd_id )
	{
		// The sprite data record supplies the SpriteListID; null is returned when the record is
		// absent.
		DBSpriteData sd = DBParam.getSpriteData( sd_id );
		if( sd == null )
		{
			return null;
		}
		
		TelvefenSpriteChildSimple sprChd = getUsableChildSimpleFromSpriteListID( sd.m_SprListID );
		sprChd.setFromSpriteDataID( sd_id );
		return sprChd;
	}
	
	public static TelvefenSpriteChildPolygon getUsableChildPolygonFromSpriteDataID( int sd_id )
	{
		DBSpriteData sd = DBParam.getSpriteData( sd_id );
		if( sd == null )
		{
			return null;
		}
		
		return getUsableChildPolygonFromSpriteListID( sd.m_SprListID );
	}
	
	/// <summary>
	/// Returns the idx-th list (0-based) using this handle, counted in list order, or null when
	/// fewer exist: idx 1 with matches at positions 2, 5 and 7 returns position 5.
	/// </summary>
	public static TelvefenSpriteList getUsableSpriteListFromTexHandle( int hTex, int idx )
	{
		int s_idx = 0;
		TelvefenSpriteList sprList = null;

		for( int i=0; i<m_List.Count; i++ )
		{
			if( m_List[ i ].m_hTex == hTex )
			{
				if( idx == s_idx )
				{
					sprList = m_List[ i ].m_SprList;
					break;
				}
				s_idx++;
			}
		}
		return sprList;
	}

	public static TelvefenSpriteList getUsableSpriteListFromTex( Texture2D tex, int idx )
	{
		int s_idx = 0;
		TelvefenSpriteList sprList = null;

		for( int i=0; i<m_List.Count; i++ )
		{
			if( m_List[ i ].m_Tex == tex )
			{
				if( idx == s_idx )
				{
					sprList = m_List[ i ].m_SprList;
					break;
				}
				s_idx++;
			}
		}
		return sprList;
	}
	
	public static TelvefenSpriteList getUsableSpriteListFromSpriteListID( SpriteListID sl_id )
	{
		TelvefenSpriteList sprList = null;
		for( int i=0; i<m_List.Count; i++ )
		{
			// Matches on m_Priority because it holds the ID value; with duplicates the most
			// recently added list is found, since addSpriteList inserts new entries ahead of equal
			// priorities.
			if( m_List[ i ].m_Priority == ( int )sl_id )
			{
				sprList = m_List[ i ].m_SprList;
				break;
			}
		}
		return sprList;
	}
	
	/// <summary>
	/// Counts free children by scanning the whole pool, so its cost grows with the pool size of
	/// 5120.
	/// </summary>
	public static int getUsableChildNum_Simple()
	{
		int num = 0;
		for( int i=0; i<m_SprChd_Smp.Length; i++ )
		{
			if( !m_SprChd_Smp[ i ].isUsed() )
			{
				num++;
			}
		}
		return num;
	}
	
	public static int getUsableChildNum_Polygon()
	{
		int num = 0;
		for( int i=0; i<m_SprChd_Ply.Length; i++ )
		{
			if( !m_SprChd_Ply[ i ].isUsed() )
			{
				num++;
			}
		}
		return num;
	}
	
	public static int getDrawSpriteNum()
	{
		return m_DrawSpriteNum;
	}
	
	/// <summary>
	/// Inserts before the first entry whose priority is greater or equal, keeping the list sorted
	/// ascending: adding 3 to [1,3,5] gives [1,3(new),3,5].
	/// </summary>
	private static void addSpriteList( SpriteListData data )
	{
		bool isAdd = false;
		for( int i=0; i<m_List.Count; i++ )
		{
			if( data.m_Priority <= m_List[ i ].m_Priority )
			{
				m_List.Insert( i, data );
				isAdd = true;
				break;
			}
		}
		
		if( ! isAdd )
		{
			m_List.Add( data );
		}
	}
	
	private static TelvefenSpriteChildSimple getUsableChild_Simple()
	{
		// チャイルド配列から使用可能なもの(未使用のもの)を探す
		int idx = m_SearchIndex_Smp;
		TelvefenSpriteChildSimple sprChd = null;
		// Checks at most one full lap of the pool, starting at m_SearchIndex_Smp and wrapping to
		// 0, and returns null if every child is in use. After a hit in the last slot, 5119, the
		// next search starts at 0.
		for( int i=0; i<m_SprChd_Smp.Length; i++ )
		{
			if( m_SprChd_Smp[ idx ].isUsed() )
			{
				idx++;
				if( idx >= m_SprChd_Smp.Length )
				{
					idx = 0;
				}
			}
			else
			{
				sprChd = m_SprChd_Smp[ idx ];
				m_SearchIndex_Smp = idx+1;
				if( m_SearchIndex_Smp >= m_SprChd_Smp.Length )
				{
					m_SearchIndex_Smp = 0;
				}
				break;
			}
		}
		return sprChd;
	}

	private static TelvefenSpriteChildPolygon getUsableChild_Polygon()
	{
		// チャイルド配列から使用可能なもの(未使用のもの)を探す
		int idx = m_SearchIndex_Ply;
		TelvefenSpriteChildPolygon sprChd = null;
		// Same round-robin search over the 64 polygon children.
		for( int i=0; i<m_SprChd_Ply.Length; i++ )
		{
			if( m_SprChd_Ply[ idx ].isUsed() )
			{
				idx++;
				if( idx >= m_SprChd_Ply.Length )
				{
					idx = 0;
				}
			}
			else
			{
				sprChd = m_SprChd_Ply[ idx ];
				m_SearchIndex_Ply = idx+1;
				if( m_SearchIndex_Ply >= m_SprChd_Ply.Length )
				{
					m_SearchIndex_Ply = 0;
				}
				break;
			}
		}
		return sprChd;
	}
}
