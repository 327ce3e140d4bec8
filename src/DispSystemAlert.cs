/// <summary>
/// ダイアログ.
/// </summary>
public class DispSystemAlert
{
	//==============================================================
	// 関数.
	//==============================================================
	//--------------------------------------------------------------
	// 生成/解放.
	//--------------------------------------------------------------
	// 初期化.
	public void onInit()
	{
		// 背景枠.
		m_SprBg = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID( SpriteListID.System_SystemAlert_Bg );
		// Takes a sprite from the alert background list and stretches sprite data 0 over the whole
		// application resolution, starting at the origin.
		m_SprBg.setFromSpriteDataID( 0 );
		m_SprBg.setPos( 0.0f, 0.0f );
		m_SprBg.setSize( AppDef.APP_RESOLUTION_W, AppDef.APP_RESOLUTION_H );
		// Color values here are on a 0 to 255 scale, so alpha 160 gives a partly transparent black
		// layer.
		m_SprBg.setColor( 0.0f, 0.0f, 0.0f, 160.0f );
	}
	// 終了.
	public void onExit()
	{
		// The null check lets onExit run twice, or before onInit, without error; onRender still
		// needs onInit first.
		if( m_SprBg != null )
		{
			m_SprBg.onDestroy();
			m_SprBg = null;
		}
	}

	//--------------------------------------------------------------
	// 更新/描画.
	//--------------------------------------------------------------
	/** 更新 */
	public void onUpdate()
	{
	}

	/** 描画 */
	public void onRender()
	{
		m_SprBg.onRender();
	}

	//==============================================================
	// 変数.
	//==============================================================
	// スプライト.
	public TelvefenSpriteChildSimple		m_SprBg;			// 背景枠.
}
