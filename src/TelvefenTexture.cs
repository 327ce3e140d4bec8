/*
 * A texture slot moves through states: a slot that has never been created has state 0, which means
 * not loaded. Either create method sets the load-wait state and then ready in the same call, with
 * a reference count of 1. release disposes the texture and puts the slot back to not loaded. The
 * file name is kept so the manager can find and share a texture that is already loaded.
 */
using Sce.PlayStation.Core.Graphics ;
using Sce.PlayStation.Core ;

/// <summary>
/// One slot in the TelvefenTextureMan pool: a texture together with its reference count and resource
/// category.
/// </summary>
public class TelvefenTexture
{
	public const int STATE_INVALID = -1;
	public const int STATE_NO_LOAD = 0;
	public const int STATE_LOAD_WAIT = 1;
	public const int STATE_READY = 2;
	public const int STATE_RELEASE_WAIT = 3;

	/// <summary>
	/// Defaults to 0, which is STATE_NO_LOAD, so a newly constructed slot counts as unused.
	/// </summary>
	private int m_State;
	private Texture2D m_Tex;
	private string m_FileName;
	private int m_RefCount;
	private int m_ResCtg = -1;
	private Vector2 m_Size = new Vector2();

	public TelvefenTexture()
	{
	}

	public void create(int w, int h, bool bMipmap, PixelFormat pf, PixelBufferOption opt, TextureFilterMode tf_mag)
	{
		m_State = STATE_LOAD_WAIT;
		// Textures created here belong to no category (-1), so category-based deletion and counts
		// never match them.
		m_ResCtg = -1;
		m_Tex = new Texture2D(w, h, false, pf, opt);
		// Magnification uses tf_mag, minification is linear, and mipmap filtering is disabled.
		m_Tex.SetFilter(tf_mag, TextureFilterMode.Linear, TextureFilterMode.Disabled);
		m_FileName = null;
		m_Size.X = w;
		m_Size.Y = h;
		m_RefCount = 1;
		m_State = STATE_READY;
	}
	
	public void createFromFileName(int ctg, string filename, TextureFilterMode tf_mag)
	{
		m_State = STATE_LOAD_WAIT;
		m_ResCtg = ctg;
		m_Tex = new Texture2D(filename, false);
		m_Tex.SetFilter(tf_mag, TextureFilterMode.Linear, TextureFilterMode.Disabled);
		m_FileName = new string(filename.ToCharArray());
		m_Size.X = m_Tex.Width;
		m_Size.Y = m_Tex.Height;
		m_RefCount = 1;
		m_State = STATE_READY;
	}
	
	/// <summary>
	/// Puts the slot back to unused whatever its reference count was; the next create can reuse it.
	/// </summary>
	public void release()
	{
		if( m_Tex != null )
		{
			m_Tex.Dispose();
			m_Tex = null;
		}
		m_Size.X = 0;
		m_Size.Y = 0;
		m_RefCount = 0;
		m_ResCtg = -1;
		m_State = STATE_NO_LOAD;
	}
	
	public void onUpdate()
	{
	}
	
	public void incRefCount()
	{
		m_RefCount ++;
	}
	
	public void decRefCount()
	{
		m_RefCount --;
	}
	
	public int getRefCount()
	{
		return m_RefCount;
	}

	public string getFileName()
	{
		return m_FileName;
	}

	public Texture2D getTexture2D()
	{
		return m_Tex;
	}

	public Vector2 getSize()
	{
		return m_Size;
	}

	public bool isUsed()
	{
		return m_State != STATE_NO_LOAD;
	}
	
	public bool isReady()
	{
		return m_State == STATE_READY;
	}
	
	public int getState()
	{
		return m_State;
	}
	
	public int getResCtg()
	{
		return m_ResCtg;
	}
}
