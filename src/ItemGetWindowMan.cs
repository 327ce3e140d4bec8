/// <summary>
/// Manages up to LIST_NUM notice windows. A fixed stock owns the window objects, and a render list
/// orders the ones on screen with the newest at index 0. open takes an ended window from the stock,
/// moves the existing entries one step down on screen and one slot later in the list, and puts the
/// new one first. onUpdate updates each listed window and then compacts the list to remove ended
/// ones. onInit must run before any other method, since it creates both arrays and registers the
/// instance that getInstance returns.
/// </summary>
public class ItemGetWindowMan
{
	public const int		LIST_NUM		= 5;

	private ItemGetWindow[]	m_List_Stock	= null;
	private ItemGetWindow[]	m_List_Render	= null;

	/// <summary>
	/// Set by onInit and cleared by onExit, so getInstance returns null outside that span.
	/// </summary>
	private static ItemGetWindowMan s_Instance	= null;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ItemGetWindowMan()
	{
	}



	/// <summary>
	/// 初期化処理
	/// </summary>
	public void onInit()
	{
		s_Instance		= this;

		m_List_Stock	= new ItemGetWindow[ LIST_NUM ];
		for( int i=0; i<m_List_Stock.Length; i++ )
		{
			m_List_Stock[i]	= new ItemGetWindow();
			m_List_Stock[i].onInit();
		}

		m_List_Render	= new ItemGetWindow[ LIST_NUM ];
		for( int i=0; i<m_List_Render.Length; i++ )
		{
			m_List_Render[i]	= null;
		}
	}
	/// <summary>
	/// 解放処理
	/// </summary>
	public void onExit()
	{
		s_Instance		= null;

		if( m_List_Render != null )
		{
			for( int i=0; i<m_List_Render.Length; i++ )
			{
				m_List_Render[i]	= null;
			}
			m_List_Render = null;
		}
		if( m_List_Stock != null )
		{
			for( int i=0; i<m_List_Stock.Length; i++ )
			{
				m_List_Stock[i].onExit();
				m_List_Stock[i]	= null;
			}
			m_List_Stock = null;
		}
	}
	/// <summary>
	/// 更新処理
	/// </summary>
	public void onUpdate()
	{
		int n = m_List_Render.Length;
		for( int i=0; i<n; i++ )
		{
			if( m_List_Render[i] != null )
			{
				m_List_Render[i].onUpdate();
			}
		}

		adjustList();
	}
	/// <summary>
	/// 描画処理
	/// </summary>
	public void onRender()
	{
		if( isEnd() ) return;

		for( int i=0; i<m_List_Render.Length; i++ )
		{
			if( m_List_Render[i] != null )
			{
				m_List_Render[i].onRender();
			}
		}
	}


	/// <summary>
	/// 開く
	/// </summary>
	public void open	( string str )
	{
		ItemGetWindow win = null;

		//使用可能なウィンドウを取得
		win = getUsableItemGetWindow();
		if( win == null )
		{
			// With no free stock window, the entry in the last slot, the oldest on screen, is
			// ended at once and compacted away so its window can be reused.
			m_List_Render[ m_List_Render.Length - 1 ].abort();
			adjustList();
			win = getUsableItemGetWindow();
		}

		// The new notice is placed only if the last slot is empty; if it is still occupied, win is
		// discarded and the message is not shown.
		bool flg = ( m_List_Render[ m_List_Render.Length - 1 ] == null );
		if( flg )
		{
			//表示位置を移動
			for( int i=0; i<m_List_Render.Length; i++ )
			{
				if( m_List_Render[i] != null ) m_List_Render[i].move();
			}

			//リストをずらす
			for( int i=m_List_Render.Length-1; i>=1; i-- )
			{
				// Copying from the end backwards moves each entry one slot later without
				// overwriting one that has not moved yet, and the entry in the last slot drops
				// off.
				m_List_Render[i] = m_List_Render[i-1];
			}
			m_List_Render[0] = win;
		}
		else
		{
			win = null;
		}

		//開く
		if( win != null )
		{
			win.open( str );
		}
	}


	/// <summary>
	/// インスタンスを取得
	/// </summary>
	public static ItemGetWindowMan	getInstance()	{ return s_Instance; }
	/// <summary>
	/// 全て終了したか
	/// </summary>
	public bool isEnd	()
	{
		// An empty list, or one whose entries have all ended, counts as ended.
		for( int i=0; i<m_List_Render.Length; i++ )
		{
			if( m_List_Render[i] != null )
			{
				if( !m_List_Render[i].isEnd() )
				{
					return false;
				}
			}
		}
		return true;
	}


	/// <summary>
	/// リストを並び替える
	/// </summary>
	private void adjustList()
	{
		int n = m_List_Render.Length;
		for( int i=0; i<n; i++ )
		{
			if( m_List_Render[i] != null )
			{
				if( m_List_Render[i].isEnd() )
				{
					// Shifts later entries left over the ended one. The index is rechecked, so
					// an ended entry moved into slot i is removed in the same pass.
					for( int j=i; j<n-1; j++ )
					{
						m_List_Render[j] = m_List_Render[j+1];
					}
					m_List_Render[n-1] = null;
					i--;
				}
			}
		}
	}
	/// <summary>
	/// 使用可能なアイテムゲットウィンドウを取得する
	/// </summary>
	private ItemGetWindow getUsableItemGetWindow()
	{
		for( int i=0; i<m_List_Stock.Length; i++ )
		{
			if( m_List_Stock[i].isEnd() )
			{
				return m_List_Stock[i];
			}
		}
		return null;
	}
}
