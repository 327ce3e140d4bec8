/*
 * Draws two full-screen black planes, Low and All, whose opacity is driven by one interpolator
 * each, and fades them between transparent and opaque on request. The constructor builds one Data
 * per Type, and onInit fetches and sizes the plane sprites and clears them to alpha 0. onUpdate
 * advances only the entries whose fade is running. onRender draws Low before All, each after any
 * sprites held in its m_Spr slots. onInit has to run before rendering, since the planes come from
 * it, and it registers the instance that getInstance returns.
 */
using System;
using System.Linq;

public class ScreenFilter
{
	/// <summary>
	/// Selects the routine onUpdate runs for an entry; Check entries run without changing anything.
	/// </summary>
	public enum Mode
	{
		Invalid = -1,
		Fade,
		Check,
		Num
	}

	/// <summary>
	/// Indexes m_Data, and Num sizes it.
	/// </summary>
	public enum Type
	{
		Invalid = -1,
		Low,	//サブメニュー用.
		All,	//パージやメイン用.
		Num
	}

	//===========================================================================
	// ■メンバ変数.
	//===========================================================================
	private bool m_bVisible = true;
	private Data[] m_Data = null;

	//===========================================================================
	// ■クラスメンバ変数.
	//===========================================================================
	private static ScreenFilter s_Instance = null;

	/// <summary>
	/// Per-Type state: m_Itpl holds the plane's current alpha and m_bRun marks a fade still being
	/// advanced. m_Spr has 8 slots, and any set slot is drawn before the plane.
	/// </summary>
	private class Data
	{
		public TelvefenSpriteChildSimple[] m_Spr = null;
		public TelvefenSpriteChildSimple m_SprPlane = null;
		public TelvefenInterpolate m_Itpl = null;
		public bool m_bRun = false;
		public Mode m_Mode = Mode.Invalid;
	}

	//---------------------------------------------------------------------------
	// コンストラクタ.
	//---------------------------------------------------------------------------
	public ScreenFilter()
	{
		m_Data = new Data[(int)Type.Num];
		for(int i=0;i<m_Data.Length;i++){
			m_Data[i] = new Data();
			m_Data[i].m_Mode		= Mode.Invalid;
			m_Data[i].m_Spr			= new TelvefenSpriteChildSimple[8];
			m_Data[i].m_SprPlane	= null;
			m_Data[i].m_Itpl		= new TelvefenInterpolate();
			m_Data[i].m_bRun		= false;
		}
	}

	//---------------------------------------------------------------------------
	// 初期化.
	//---------------------------------------------------------------------------
	public void onInit()
	{
		s_Instance = this;
		m_Data[(int)Type.Low].m_SprPlane = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(SpriteListID.System_ScreenFilter_Low);
		m_Data[(int)Type.All].m_SprPlane = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(SpriteListID.System_ScreenFilter_All);
		for(int i=0;i<m_Data.Length;i++)
		{
			// Sprite data 0 is stretched to 962 x 546 and tinted opaque black. The visible opacity
			// comes from m_Itpl at render time, and the loop below starts both planes at 0.
			m_Data[i].m_SprPlane.setFromSpriteDataID(0);
			m_Data[i].m_SprPlane.setSize(962.0f, 546.0f);
			m_Data[i].m_SprPlane.setColor(0, 0, 0, 255);			
		}
		for(int i=0;i<m_Data.Length;i++){
			setAlpha((Type)i, 0.0f);
		}
	}

	//---------------------------------------------------------------------------
	// 解放.
	//---------------------------------------------------------------------------
	public void onExit()
	{
		s_Instance = null;
	}

	//---------------------------------------------------------------------------
	// 更新.
	//---------------------------------------------------------------------------
	public void onUpdate()
	{
		// This is the only place the interpolators advance, so a fade progresses only while m_bRun
		// is set.
		for(int i=0;i<m_Data.Length;i++)
		{
			Data data = m_Data[i];
			if(data.m_bRun){
				switch(data.m_Mode)
				{
				case Mode.Fade:		updateFade(data);	break;
				case Mode.Check:	updateCheck(data);	break;
				}
			}
		}
	}

	//---------------------------------------------------------------------------
	// 表示.
	//---------------------------------------------------------------------------
	public void onRender()
	{
		if(!m_bVisible){
			return;
		}

		for(int type=0;type<m_Data.Length;type++){
			Data data = m_Data[type];
			for(int i=0;i<data.m_Spr.Length;i++){
				if(data.m_Spr[i] != null){
					data.m_Spr[i].onRender();
				}
			}
			// The alpha is reapplied every frame, so setAlpha shows on the next draw even with no
			// fade running.
			float alpha = data.m_Itpl.getValue();
			data.m_SprPlane.setAlpha(alpha);
			data.m_SprPlane.onRender();
		}
	}

	//---------------------------------------------------------------------------
	// フェード開始.
	// 遅延時間と補間時間指定版.
	//---------------------------------------------------------------------------
	public void	startFade_Time(Type type, float delay, float time, float alpha)
	{
		// Every fade helper ends here. FadeIn targets alpha 1, darkening the screen to black, and
		// FadeOut targets 0, clearing it; the overloads without delay pass 0.
		start(type, Mode.Fade, delay, time, 0, alpha);
	}
	public void	startFadeIn_Time(Type type, float delay, float time)
	{
		startFade_Time(type, delay, time, 1.0f);
	}
	public void	startFadeIn_Time(Type type, float time)
	{
		startFadeIn_Time(type, 0.0f, time);
	}
	public void	startFadeOut_Time(Type type, float delay, float time)
	{
		startFade_Time(type, delay, time, 0.0f);
	}
	public void	startFadeOut_Time(Type type, float time)
	{
		startFadeOut_Time(type, 0.0f, time);
	}

	//---------------------------------------------------------------------------
	// クラスのインスタンス取得.
	//---------------------------------------------------------------------------
	public static ScreenFilter getInstance()
	{
		return s_Instance;
	}

	//---------------------------------------------------------------------------
	// 不透明度指定.
	//---------------------------------------------------------------------------
	public void setAlpha(Type type, float alpha)
	{
		m_Data[(int)type].m_Itpl.abort();
		m_Data[(int)type].m_Itpl.setValue(alpha);
	}

	//---------------------------------------------------------------------------
	// 不透明度取得.
	//---------------------------------------------------------------------------
	public float getAlpha(Type type)
	{
		return m_Data[(int)type].m_Itpl.getValue();
	}

	//---------------------------------------------------------------------------
	// 終了しているか？.
	//---------------------------------------------------------------------------
	public bool	isEnd(Type type)
	{
		return m_Data[(int)type].m_Itpl.isEnd();
	}

	//---------------------------------------------------------------------------
	// 全スクリーンが終了しているか？.
	//---------------------------------------------------------------------------
	public bool	isEndAll()
	{
		// True only when every Type reports isEnd.
		for(int i=0;i<m_Data.Length;i++){
			if(!isEnd((Type)i)){
				return false;
			}
		}
		return true;
	}

	//---------------------------------------------------------------------------
	// 処理中か？.
	//---------------------------------------------------------------------------
	public bool	isBusy(Type type)
	{
		return m_Data[(int)type].m_Itpl.isBusy();
	}

	//---------------------------------------------------------------------------
	// 表示フラグ設定.
	//---------------------------------------------------------------------------
	public void setVisible(bool bVisible)
	{
		m_bVisible = bVisible;
	}

	//---------------------------------------------------------------------------
	// 開始.
	//---------------------------------------------------------------------------
	private void start(Type type, Mode mode, float delay, float time, int param_i, float param_f)
	{
		Data data = m_Data[(int)type];
		data.m_Mode = mode;
		data.m_bRun = true;
		switch(mode)
		{
		// Only Fade starts the interpolator, with param_f as the target alpha.
		case Mode.Fade:		data.m_Itpl.start(TelvefenInterpolate.Type.Normal, delay, time, param_f);	break;
		case Mode.Check:	break;
		}
		//fade系は必ず表示するようにしておく。
		//filterをオフにするUIからの処理の場合があるため。
		m_bVisible = true;
	}

	//---------------------------------------------------------------------------
	// 更新.
	//---------------------------------------------------------------------------
	private void updateFade(Data data)
	{
		// Once the interpolator reports isEnd, m_bRun is cleared and onUpdate skips this entry
		// until the next start.
		if(data.m_Itpl.isBusy()){
			data.m_Itpl.onUpdate();
			if(data.m_Itpl.isEnd()){
				data.m_bRun = false;
			}
		}
	}

	//---------------------------------------------------------------------------
	// 更新.
	//---------------------------------------------------------------------------
	private void updateCheck(Data data)
	{
	}
}
