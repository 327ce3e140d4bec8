/*
 * Holds program-wide state in static fields: the graphics context, readiness flags for the main
 * runnable and the main renderer, frame counters, and the update/render buffer index pair. It also
 * keeps frame timings with their rates against 60 FPS, the resolutions and screen box, a pause
 * flag and the last exception text. After filling a buffer, the update side calls
 * changeRenderBufferIndex_Update, which marks that buffer as updated and moves on. After drawing,
 * the render side calls changeRenderBufferIndex_Render, which clears the mark. Timing setters take
 * milliseconds and derive seconds and rates that other code reads through the getters.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

// 全般システム管理クラス
public sealed class TelvefenSystem
{
	private static GraphicsContext	m_GraphicsContext = null;

	private static bool				m_bReady_MainRenderer = false;		// メインレンダラー処理準備完了
	private static bool				m_bReady_MainRunnable = false;		// メインランナブル処理準備完了

	private static long				m_UpdateFrame = 0;					// Update実行フレーム数
	private static long				m_RenderFrame = 0;					// Render実行フレーム数
	private static int				m_RenderBufferIndex_Update = 0;		// Updateにて使用中のindex
	private static int				m_RenderBufferIndex_Render = 0;		// Renderにて使用中のindex
	/// <summary>
	/// One flag per render buffer. Its length sets how many buffers the two indices cycle through,
	/// so with one element both indices stay at 0.
	/// </summary>
	private static bool[]			m_bRenderBufferUpdated = new bool[ 1 ];	// 描画バッファが更新済み前フラグ

	private static long				m_FrameTimeMS = 17;					// フレームレート(実計測がサボってなければ1/60秒)
	private static float			m_FrameTimeF = TelvefenDef.FRAME_TIME_60F_F;	// フレームレート(浮動小数チューン)
	private static float			m_FrameTimeRate = 1.0f;				// 60FPS基準フレームレート補正率
	private static long 			m_FrameTime_Avg = 17;				// 処理落ち含み平均
	private static long 			m_FrameTime_AvgTmp = 17;			// 過渡期平均計算用
	private static int				m_FrameTime_AvgCount = 0;			// 平均反映カウンタ
	private static long				m_UpdateFrameTimeMS = 17;			// 前フレームのUpdate処理待ち込みフレーム時間
	private static float			m_UpdateFrameTimeF = TelvefenDef.FRAME_TIME_60F_F;	// 前フレームのUpdate処理待ち込みフレーム時間(浮動小数チューン)
	private static float			m_UpdateFrameTimeRate = 1.0f;		// 前フレームのUpdate処理待ち込みフレーム時間補正率

	private static long				m_UpdateSleepTimeMS = 17;			// 前フレームのUpdate処理待ち込み残り時間
	private static float			m_UpdateSleepTimeF = TelvefenDef.FRAME_TIME_60F_F;	// 前フレームのUpdate処理待ち込み残り時間

	private static long				m_RenderFrameTimeMS = 17;			// 前フレームのRender処理待ち込みフレーム時間
	private static float			m_RenderFrameTimeF = TelvefenDef.FRAME_TIME_60F_F;	// 前フレームのRender処理待ち込みフレーム時間(浮動小数チューン)
	private static float			m_RenderFrameTimeRate = 1.0f;		// 前フレームのRender処理待ち込みフレーム時間補正率

	private static float			m_MainFps = 0;						// メインループFPS
	private static float			m_MainFpsAvg = 0;					// メインループFPS平均
	private static float			m_MainFrameTimeMs = 0;				// メインループ処理落ち時間(ms)
	private static float			m_MainFrameTimeMsAvg = 0;			// メインループ処理落ち時間(ms)
	private static float			m_MainFrameTimeRate = 1.0f;			// メインループ処理落ち時間(補正率)

	private static float			m_ConvertRate = 1.0f;				// 時間差分による速度変化量

	/// <summary>
	/// Indexed by (int)ResolutionType, so the enum values must fall in 0 to 2.
	/// </summary>
	private static Vector2[]		m_Resolution = new Vector2[ 3 ];	// 解像度
	private static Vector2			m_BasePos = new Vector2();			// 解像度制御
	private static TelvefenBox			m_ScreenBox = new TelvefenBox();			// 画面サイズ

	private static bool				m_bSystemPause = false;				// システムポーズフラグ

	private static string			m_LastExceptionText = "None";		// 最後に起こった例外スローのテキスト

	/// <summary>
	/// Resets only the context and the two ready flags; counters, timing and resolution keep their
	/// values.
	/// </summary>
	public static void onInit() {
		m_GraphicsContext = null;

		m_bReady_MainRenderer = false;
		m_bReady_MainRunnable = false;
	}

	// グラフィックスコンテキストセット
	public static void setGraphicsContext( GraphicsContext gs ) {
		m_GraphicsContext = gs;
	}
	// グラフィックスコンテキスト取得
	public static GraphicsContext getGraphicsContext() {
		return m_GraphicsContext;
	}

	// メインランナブル処理準備完了セット
	public static void setReady_MainRunnable( bool bReady ) {
		m_bReady_MainRunnable = bReady;
	}

	// メインランナブル処理準備完了チェック
	public static bool isReady_MainRunnable() {
		return m_bReady_MainRunnable;
	}

	// メインレンダラー処理準備完了セット
	public static void setReady_MainRenderer( bool bReady ) {
		m_bReady_MainRenderer = bReady;
	}

	// メインレンダラー処理準備完了チェック
	public static bool isReady_MainRenderer() {
		return m_bReady_MainRenderer;
	}

	// アップデート実行フレーム数取得
	public static long getUpdateFrame() {
		return m_UpdateFrame;
	}

	// 描画実行フレーム数取得
	public static long getRenderFrame() {
		return m_RenderFrame;
	}

	// Updateにて使用中のindex取得
	public static int getRenderBufferIndex_Update() {
		return m_RenderBufferIndex_Update;
	}

	// Renderにて使用中のindex取得
	public static int getRenderBufferIndex_Render() {
		return m_RenderBufferIndex_Render;
	}

	// Updateにて使用中のindex変更
	public static void changeRenderBufferIndex_Update(  ) {
		// Marks the buffer just written before advancing, so the render side sees it as updated at
		// its index.
		m_bRenderBufferUpdated[ m_RenderBufferIndex_Update ] = true;
		m_UpdateFrame++;
		m_RenderBufferIndex_Update++;
		if ( m_bRenderBufferUpdated.Length <= m_RenderBufferIndex_Update ) {
			m_RenderBufferIndex_Update = 0;
		}
	}

	// Renderにて使用中のindex変更
	public static void changeRenderBufferIndex_Render( ) {
		// Clears the mark on the buffer just drawn, which hands it back to the update side.
		m_bRenderBufferUpdated[ m_RenderBufferIndex_Render ] = false;
		m_RenderFrame++;
		m_RenderBufferIndex_Render++;
		if ( m_bRenderBufferUpdated.Length <= m_RenderBufferIndex_Render ) {
			m_RenderBufferIndex_Render = 0;
		}
	}

	// 描画バッファが更新済み前フラグ取得(Update向け)
	public static bool isRenderBufferUpdated_Update() {
		return m_bRenderBufferUpdated[ m_RenderBufferIndex_Update ];
	}

	// 描画バッファが更新済み前フラグ取得(Render向け)
	public static bool isRenderBufferUpdated_Render() {
		return m_bRenderBufferUpdated[ m_RenderBufferIndex_Render ];
	}

	// 描画バッファが更新済み前フラグ取得(任意の描画バッファindex)
	public static bool isRenderBufferUpdated( int buf_idx ) {
		return m_bRenderBufferUpdated[ buf_idx ];
	}


	// メインループタイムパラメータセット
	public static void setMainTimeParam( float fps, float ms, float fps_avg, float ms_avg ) {
		m_MainFps = fps;
		m_MainFpsAvg = fps_avg;
		m_MainFrameTimeMs = ms;
		m_MainFrameTimeMsAvg = ms_avg;
		// The rate is measured against a 33 ms frame: ms 66 gives 2.0 and ms 16.5 gives 0.5.
		m_MainFrameTimeRate = m_MainFrameTimeMs / 33.0f;
	}

	public static float getMainFps() {
		return m_MainFps;
	}
	public static float getMainFpsAvg() {
		return m_MainFpsAvg;
	}
	public static float getMainMs() {
		return m_MainFrameTimeMs;
	}
	public static float getMainMsAvg() {
		return m_MainFrameTimeMsAvg;
	}
	public static float getMainFrameTimeRate() {
		return m_MainFrameTimeRate;
	}

	// 時間差分による速度変化量
	public static float getConvertRate() {
		return m_ConvertRate;
	}


	// Update処理1フレーム時間セット
	public static void setFrameTime( long time ) {

		// 一時限界値
		if ( time > ( 17 * 2 ) ) { time = ( 17 * 2 ); }

		// After the 34 ms cap, a 50 ms frame is stored as 0.034 seconds. The rate is time divided
		// by the 60 FPS frame length, so a frame of exactly that length gives 1.0.
		m_FrameTimeF = (float)time / 1000.0f;
		m_FrameTimeRate = (float)time / TelvefenDef.FRAME_TIME_60F_MS;		// 60FPSを基準

		// 平均用
		m_FrameTime_AvgTmp = ( m_FrameTime_AvgTmp + time ) / 2;
		// The running average moves halfway toward each new time using integer division, so 17
		// then 34 gives (17 + 34) / 2 = 25. It is published to m_FrameTime_Avg on every 59th call,
		// when the counter passes 58.
		m_FrameTime_AvgCount++;
		if ( m_FrameTime_AvgCount > ( 60 - 2 ) ) {
			m_FrameTime_Avg = m_FrameTime_AvgTmp;
			m_FrameTime_AvgCount = 0;
		}

		// Scales the ratio of this frame to the 60 FPS frame length by a fixed factor;
		// getConvertRate hands the result out.
		m_ConvertRate = m_FrameTimeF / TelvefenDef.FRAME_TIME_60F_F * 0.5151309f;
	}
	// Update処理1フレーム時間(補正率)取得
	public static float getFrameTimeRate() {
		return m_FrameTimeRate;
	}
	// Update処理1フレーム時間(MS)取得
	public static float getFrameTimeMS() {
		return m_FrameTimeMS;
	}
	// Update処理1フレーム時間(浮動小数チューン)取得
	public static float getFrameTimeF() {
		return m_FrameTimeF;
	}
	// Update処理1フレーム時間(平均、浮動小数チューン)取得
	public static float getFrameTimeAvgF() {
		// Converts the published millisecond average to seconds.
		return (float)m_FrameTime_Avg / 1000.0f;
	}


	// 前フレームのUpdate処理フレーム時間セット
	public static void setUpdateFrameTime( long time ) {

		m_UpdateFrameTimeMS = time;
		m_UpdateFrameTimeF = (float)time / 1000.0f;
		// A rate of 1.0 means the update took exactly one 60 FPS frame; twice as long gives 2.0.
		m_UpdateFrameTimeRate = (float)time / TelvefenDef.FRAME_TIME_60F_MS;		// 60FPSを基準
	}
	// 前フレームのUpdate処理フレーム時間(MS)取得
	public static long getUpdateFrameTimeMS() {
		return m_UpdateFrameTimeMS;
	}
	// 前フレームのUpdate処理フレーム時間(浮動小数チューン)取得
	public static float getUpdateFrameTimeF() {
		return m_UpdateFrameTimeF;
	}
	// 前フレームのUpdate処理フレーム時間(補正率)取得
	public static float getUpdateFrameTimeRate() {
		return m_UpdateFrameTimeRate;
	}


	// 前フレームのUpdate処理余り時間セット
	public static void setUpdateSleepTime( long time ) {

		m_UpdateSleepTimeMS = time;
		// An overrun arrives as zero or a negative time. The seconds value is floored at 0, while
		// the millisecond value keeps the raw number.
		if ( time > 0 ) {
			m_UpdateSleepTimeF = (float)time / 1000.0f;
		} else {
			m_UpdateSleepTimeF = 0;
		}
	}
	// 前フレームのUpdate処理余り時間(MS)取得
	public static long getUpdateSleepTimeMS() {
		return m_UpdateSleepTimeMS;
	}
	// 前フレームのUpdate処理余り時間(浮動小数チューン)取得
	public static float getUpdateSleepTimeF() {
		return m_UpdateSleepTimeF;
	}


	// Render処理1フレーム時間セット
	public static void setRenderFrameTime( long time ) {

		m_RenderFrameTimeF = (float)time / 1000.0f;
		// Same kind of ratio as the update rate, but computed in seconds against the 60 FPS frame
		// length in seconds.
		m_RenderFrameTimeRate = m_RenderFrameTimeF / TelvefenDef.FRAME_TIME_60F_F;
	}

	// Render処理1フレーム時間(MS)取得
	public static long getRenderFrameTimeMS() {
		return m_RenderFrameTimeMS;
	}
	// Render処理1フレーム時間(浮動小数チューン)取得
	public static float getRenderFrameTimeF() {
		return m_RenderFrameTimeF;
	}
	// Render処理1フレーム時間(補正率)取得
	public static float getRenderFrameTimeRate() {
		return m_RenderFrameTimeRate;
	}


	// 解像度セット
	public static void setResolution( ResolutionType type, int w, int h ) {
		m_Resolution[ (int)type ].X = w;
		m_Resolution[ (int)type ].Y = h;

		// Only the Application resolution resizes the screen box, which stays anchored at the
		// origin.
		if ( type == ResolutionType.Application ) {
			m_ScreenBox.x = 0;
			m_ScreenBox.y = 0;
			m_ScreenBox.w = w;
			m_ScreenBox.h = h;
		}

		// 解像度が変わったら計算し直し
		calcBasePos();

		Console.WriteLine( "[System] setResolution() : Type=" + type + " (" + w + ", " + h + ")" );
	}
	// 解像度取得
	public static Vector2 getResolution( ResolutionType type ) {
		return m_Resolution[ (int)type ];
	}

	// 画面領域を矩形で取得
	public static TelvefenBox getScreenBox() {
		// Returns the shared TelvefenBox itself; changes made by callers alter the system screen
		// rectangle.
		return m_ScreenBox;
	}

	// 原点取得
	public static Vector2 getBasePos() {
		return m_BasePos;
	}


	// システムポーズフラグセット
	public static void setSystemPauseFlag( bool bFlag ) {
		m_bSystemPause = bFlag;
	}

	// システムポーズフラグ取得
	public static bool isSystemPause() {
		return m_bSystemPause;
	}


	// 最後に起こった例外スローのテキストを記録
	public static void setExceptionText( string text ) {
		m_LastExceptionText = text;
	}
	// 最後に起こった例外スローのテキスト取得
	public static string getLastExceptionText() {
		return m_LastExceptionText;
	}

	// ガベコレ
	public static void gc() {
		// Forces an immediate garbage collection of all generations.
		GC.Collect();
	}


	// 原点計算
	public static void calcBasePos() {
		// The base position is set to the origin whatever resolution was set.
		m_BasePos.X = 0;
		m_BasePos.Y = 0;
	}
}
