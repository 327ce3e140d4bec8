/*
 * Static pool of TEX_NUM texture slots, and a handle is a slot index. Loading by file name shares
 * a slot that is already ready, adding a reference, or else takes the first free slot. Deleting
 * drops one reference and releases the slot at zero. Categories allow deleting or counting a group
 * of textures together. onInit must run before any other call, because every method indexes
 * m_TexList.
 */
using Sce.PlayStation.Core ;
using Sce.PlayStation.Core.Graphics ;

public class TelvefenTextureMan
{
	/// <summary>
	/// Read only by onInit; changing it later does not resize the pool.
	/// </summary>
	public static int TEX_NUM = 32;
	private static TelvefenTexture[] m_TexList = null;
	private static int 	m_hCurrentTex = -1;
	private static bool	m_bInit = false;

	public static void onInit()
	{
		if( m_bInit ) { return; }
		
		m_TexList = new TelvefenTexture[TEX_NUM];
		
		for( int i = 0 ; i < m_TexList.Length ; i ++ )
		{
			m_TexList[i] = new TelvefenTexture();
		}

		m_bInit = true;
	}
	
	public static void onExit()
	{
		if( !m_bInit ) { return; }

		for( int i = 0 ; i < m_TexList.Length ; i ++ )
		{
			m_TexList[i].release();
		}
		
		m_bInit = false;
	}
	
	public static void onUpdate()
	{
		if( !m_bInit ) { return; }
		
		for( int i = 0 ; i < m_TexList.Length ; i ++ )
		{
			m_TexList[i].onUpdate();
		}
	}

	/// <summary>
	/// Returns -1 when the file is not loaded and no slot is free. Loading the same file twice
	/// returns the same handle, with its reference count at 2.
	/// </summary>
	public static int createTextureFromFileName(int ctg, string filename, TextureFilterMode tf_mag)
	{
		int hTex = getTexHandleFromFileName(filename);
		
		if( hTex == -1 )
		{
			hTex = getUsableTextureHandle();
			
			if( hTex != -1 )
			{
				m_TexList[hTex].createFromFileName(ctg, filename, tf_mag);
			}
			TelvefenGraphics.drawSpritePre(hTex);
		}
		else
		{
			m_TexList[hTex].incRefCount();
		}
		
		return hTex;
	}
	
	/// <summary>
	/// hTex must be a valid index. A slot that is not ready is released outright, ignoring its
	/// reference count.
	/// </summary>
	public static void deleteTexture(int hTex)
	{
		if( m_TexList[hTex].isReady() )
		{
			m_TexList[hTex].decRefCount();
			if( m_TexList[hTex].getRefCount() <= 0 )
			{
				m_TexList[hTex].release();
			}
		}
		else
		{
			m_TexList[hTex].release();
		}
	}
	
	/// <summary>
	/// Drops one reference from each matching slot, so a texture loaded twice in the category stays
	/// loaded after one call.
	/// </summary>
	public static void deleteTextureFromResCtg(int ctg)
	{
		for( int i = 0 ; i < m_TexList.Length ; i ++ )
		{
			if( m_TexList[i].isUsed() && m_TexList[i].getResCtg() == ctg )
			{
				if( m_TexList[i].isReady() )
				{
					m_TexList[i].decRefCount();
					if( m_TexList[i].getRefCount() <= 0 )
					{
						m_TexList[i].release();
					}
				}
				else
				{
					m_TexList[i].release();
				}
			}
		}
	}

	public static int getTexHandleFromFileName(string filename)
	{
		int hTex = -1;
	
		for( int i = 0 ; i < m_TexList.Length ; i ++ )
		{
			// String == compares contents here, so two different string objects with the same path
			// match.
			if( m_TexList[i].isReady() && m_TexList[i].getFileName() == filename )
			{
				hTex = i;
				break;
			}
		}

		return hTex;
	}

	public static TelvefenTexture getTexture(int hTex)
	{
		return m_TexList[hTex];
	}

	public static void setTexture(int hTex)
	{
		if( hTex != -1 )
		{
			if( hTex != m_hCurrentTex )
			{
				TelvefenSystem.getGraphicsContext().SetTexture(0, m_TexList[hTex].getTexture2D());
			}
			else
			{
				m_hCurrentTex = -1;
			}
		}
		else
		{
			TelvefenSystem.getGraphicsContext().SetTexture(0, null);
			m_hCurrentTex = -1;
		}
	}
	
	/// <summary>
	/// Binds outside the pool, so the tracked handle is reset to -1.
	/// </summary>
	public static void setTexture(Texture2D tex)
	{
		TelvefenSystem.getGraphicsContext().SetTexture(0, tex);
		m_hCurrentTex = -1;
	}
	
	public static bool isReady(int hTex)
	{
		return m_TexList[hTex].isReady();
	}
	
	/// <summary>
	/// Returns true when the pool is empty, since only slots that are in use are checked.
	/// </summary>
	public static bool isReadyAll()
	{
		bool bFlg = true;
	
		for( int i = 0 ; i < m_TexList.Length ; i ++ )
		{
			if( m_TexList[i].isUsed() && !m_TexList[i].isReady() )
			{
				bFlg = false;
				break;
			}
		}
		
		return bFlg;
	}
	
	public static int getUsedTextureNum(int ctg)
	{
		int num = 0;
	
		for( int i = 0 ; i < m_TexList.Length ; i ++ )
		{
			if( m_TexList[i].isUsed() && m_TexList[i].getResCtg() == ctg )
			{
				num ++;
			}
		}
		
		return num;
	}
	
	public static int getReadyTextureNum(int ctg)
	{
		int num = 0;
		
		for( int i = 0 ; i < m_TexList.Length ; i ++ )
		{
			if( m_TexList[i].isUsed() && m_TexList[i].isReady() && m_TexList[i].getResCtg() == ctg )
			{
				num ++;
			}
		}
		
		return num;
	}

	/// <summary>
	/// Gives the lowest free index, or -1 when all TEX_NUM slots are in use.
	/// </summary>
	private static int getUsableTextureHandle()
	{
		int iReturn = -1;
		
		for( int i = 0 ; i < m_TexList.Length ; i ++ )
		{
			if( !m_TexList[i].isUsed() )
			{
				iReturn = i;
				break;
			}
		}

		return iReturn;
	}
}
