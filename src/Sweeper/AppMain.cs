using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;

namespace Sweeper
{
/// <summary>
/// Main class - アプリケーションのメイン処理
/// </summary>
public static class AppMain
{
	const long							UPDATE_SLEEP_MSEC = 17; ///> 更新のスリープ時間

	static GraphicsContext				m_GraphicsContext = null; ///< グラフィックスコンテキスト

	static System.Diagnostics.Stopwatch m_Stopwatch = null;	///< ストップワッチ
	static long							m_PrevTime = 0;		///< 前フレームのタイム

	static float						m_NowFps = 0f;		///< FPS現在値
	static float						m_FpsAvg = 0f;		///< FPS平均値
	static float						m_FpsAvgTmp = 0f;	///< FPS平均値の保持期間用データ

	static float						m_NowMs = 0f;		///< 処理時間現在値
	static float						m_MsAvg = 0f;		///< 処理時間平均値
	static float						m_MsAvgTmp = 0f;	///< 処理時間値の保持期間用データ

	static long							m_AverageTimer = 0;	///< 平均値計算用タイマー

	static long							m_FrameTimeBegin = 0;	///< フレーム処理時間(開始)
	static long							m_FrameTimeEnd = 0;		///< フレーム処理時間(終了)

	static Vector4						m_ClearColor_Off = new Vector4( 0.0f, 0.0f, 0.0f, 1.0f );	///< オフスクリーンクリアカラー
	static Vector4						m_ClearColor_On = new Vector4( 0.0f, 0.0f, 0.0f, 1.0f );	///< オンスクリーンクリアカラー


	static ImageRect					m_Rect_Render = new ImageRect();

	static ImageRect					m_Rect_Disp = new ImageRect();

	//  描画用スプライト
	static TelvefenSpriteSimple				m_Spr = null;

	static bool							m_bMainLoop = true; ///> メインループ

	/// <summary>
	/// Main - メイン(エントリーポイント)
	/// </summary>
	public static void Main( string[] args ) {

		onInit();

		// Runs until m_bMainLoop turns false; nothing here clears it, so onExit is reached only if
		// other code does.
		while( m_bMainLoop ) {
											
			//  フレーム開始タイム
			m_FrameTimeBegin = m_Stopwatch.ElapsedMilliseconds;
			m_FrameTimeEnd = 0;

			//  速度計測
			TelvefenSpeedTest.clear( ProcCategory.Render_DrawArrays );
			TelvefenSpeedTest.beginSpeedTest( ProcCategory.All );

			//  システムイベント チェック 
			SystemEvents.CheckEvents();

			//  更新
			onUpdate();

			//  ※ ここから先はレンダーエラー発生防止のため、更新処理が終わるまで実行しない

			//  レンダーバッファインデックス変更
			TelvefenSystem.changeRenderBufferIndex_Update();

			//  タスクロード管理
			TelvefenTaskMan.onLoad();

			//  描画
			onRender();

			//  レンダーバッファインデックス変更
			TelvefenSystem.changeRenderBufferIndex_Render();

			//  マニュアルでのメモリ情報出力
			if( ( TelvefenVirtualPad.isOn( BtnID.Start ) && TelvefenVirtualPad.isTrigger( BtnID.Triangle ) ) ||	//  + △
				( TelvefenVirtualPad.isOn( BtnID.Select ) && TelvefenVirtualPad.isTrigger( BtnID.Triangle ) ) )	//  - △
			{
				SystemMemory.Dump();
			}

			//  処理速度計測終了
			TelvefenSpeedTest.endSpeedTest( ProcCategory.All, false, true );

			//  スリープ処理
			var	time = m_Stopwatch.ElapsedMilliseconds;
			// m_PrevTime holds the post-sleep time of the previous frame, so this interval covers
			// the work done since then.
			var	intervalTime	= time - m_PrevTime;

			// Worked example: with 12 ms of work, 17 - 12 = 5 ms is slept, giving roughly 60
			// updates a second.
			var	sleepTime = UPDATE_SLEEP_MSEC - intervalTime;

			//  経過時間がスリープ時間中かどうか？
			if( sleepTime > 2 ) {
				//  スリープ
				System.Threading.Thread.Sleep( (int)sleepTime );
				// Records how long this frame slept, so other code can tell spare time from
				// overload.
				TelvefenSystem.setUpdateSleepTime( sleepTime );
			} else {
				TelvefenSystem.setUpdateSleepTime( 0 );
			}
			

			//  FPS Calc
			var	timeFps = m_Stopwatch.ElapsedMilliseconds;
			// Measured after the sleep, so the delta is the full frame period and not just the
			// work time.
			var	time_delta = timeFps - m_PrevTime;
			// Each frame halves the weight of the old value, e.g. a stored 16 and a new 18 give
			// 17.
			m_MsAvgTmp = ( m_MsAvgTmp + time_delta ) * 0.5f;
			m_NowMs  = time_delta;
			// A delta of 0 ms would divide by zero, so FPS is set to 0 and its running average
			// restarts.
			if( time_delta > 0 ){
				var	fps = ( 1000f / time_delta );

				m_FpsAvgTmp = ( m_FpsAvgTmp + (float)( fps ) ) * 0.5f;
				m_NowFps  = fps;
			} else {
				m_NowFps = 0;
				m_FpsAvgTmp = 0;
			}

			m_AverageTimer	+= time_delta;
			// Averages are published once per accumulated second; subtracting keeps the overshoot,
			// e.g. 1010 leaves 10 toward the next second.
			if( m_AverageTimer >= 1000 ){
				m_AverageTimer	-= 1000;
				
				m_MsAvg = m_MsAvgTmp;
				m_FpsAvg = m_FpsAvgTmp;
				TelvefenSystem.setMainTimeParam( m_NowFps, m_NowMs, m_FpsAvg, m_MsAvg );
			}

			// Stores the post-sleep time, so the next interval does not include this frame's
			// sleep.
			m_PrevTime = timeFps;

			//  フレーム終了タイム
			m_FrameTimeEnd = m_Stopwatch.ElapsedMilliseconds;
			//  フレーム終了タイムを登録
			TelvefenSystem.setFrameTime( m_FrameTimeEnd - m_FrameTimeBegin );
		}

		onExit();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public static void onInit(){

		//  ユーティリティ 初期化
		TelvefenUtility.onInit();

		//  描画コンテキスト 作成
		m_GraphicsContext = new GraphicsContext();

		//  カリングを無効に
		m_GraphicsContext.Disable( EnableMode.CullFace );

		//  デプスバッファを無効に
		m_GraphicsContext.Disable( EnableMode.DepthTest );

		//  ステンシルバッファを無効に
		m_GraphicsContext.Disable( EnableMode.StencilTest );

		//  ディザを無効に
		m_GraphicsContext.Disable( EnableMode.Dither );

		//  ポリゴンオフセットを無効に
		m_GraphicsContext.Disable( EnableMode.PolygonOffsetFill );

		//  ブレンドを有効に
		m_GraphicsContext.Enable( EnableMode.Blend );

		//  ブレンドを設定
		m_GraphicsContext.SetBlendFunc( BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha );


		//  ディスプレイサイズ取得
		var	rect = m_GraphicsContext.Screen.Rectangle;


		//  ストップウォッチインスタンス 作成 ＆ 開始
		m_Stopwatch = new System.Diagnostics.Stopwatch();
		// The stopwatch must start before any timing read in the loop or in the handlers below.
		m_Stopwatch.Start();

		//  システム 初期化
		TelvefenSystem.onInit();
		// The context must be registered before the graphics and sprite managers initialise,
		// because onUpdate reads it back from TelvefenSystem.
		TelvefenSystem.setGraphicsContext( m_GraphicsContext );
		//  アプリケーション解像度
		TelvefenSystem.setResolution( ResolutionType.Application, AppDef.APP_RESOLUTION_W, AppDef.APP_RESOLUTION_H );
		//  ディスプレイ解像度
		TelvefenSystem.setResolution( ResolutionType.Device, rect.Width, rect.Height );

		//  グラフィックライブラリ 初期化
		TelvefenGraphics.onInit();

		//  テクスチャ管理 初期化
		TelvefenTextureMan.onInit();

		//  スプライト管理 初期化
		TelvefenSpriteMan.onInit();

		//  タッチ 初期化
		TelvefenTouch.onInit();

		//  仮想パッド 初期化
		TelvefenVirtualPad.onInit();

		//  サウンドマン 初期化
		TelvefenSoundMan.onInit();
		TelvefenSoundMan.createSoundPlayerManSe( SeCategory.System, 16 );
		TelvefenSoundMan.createSoundPlayerManSe( SeCategory.Main, 32 );
		TelvefenSoundMan.createSoundPlayerManBgm( 3 );

		//  速度テスト 初期化
		TelvefenSpeedTest.onInit();

		//  タスク管理 初期化
		TelvefenTaskMan.onInit();
		// SequenceMan is the root task; everything else the game runs hangs off the task manager.
		TelvefenTaskMan.addTask( new SequenceMan() );


		//
		//  動的表示座標、サイズの計算
		//
		var	dispWidth = (float)AppDef.APP_RESOLUTION_W;
		var	dispHeight = (float)AppDef.APP_RESOLUTION_H;

		var	screenWidth = (float)rect.Width;
		var	screenHeight = (float)rect.Height;

		var	disp_x = (float)0;
		var	disp_y = (float)0;
		var	disp_w = screenWidth;
		var	disp_h = screenHeight;

		var	dispDesi = dispWidth / dispHeight;
		var	dispScreen = screenWidth / screenHeight;

		// Fits the 960x544 image inside the display and centres it, leaving equal bars on both
		// sides. Example: a 960x600 display gives disp_h = 544 and disp_y = (600 - 544) / 2 = 28.
		if( dispDesi > dispScreen )	//  目的の解像度よりスクリーンが縦長
		{
			//  表示比率を計算
			disp_h = (int)( screenWidth * ( dispHeight / dispWidth ) );
			//  表示Y 残りの半分
			disp_y = (int)( ( screenHeight - disp_h ) * 0.50f );			
		} else if( dispDesi < dispScreen )	//  目的の解像度よりスクリーンが横長
		{
			//  表示比率を計算
			disp_w = (int)( screenHeight * dispDesi );
			//  表示X 残りの半分
			disp_x = (int)( ( screenWidth - disp_w ) * 0.50f );
		}

		System.Console.WriteLine(
			"[Main] Pos(" + disp_x + ", " + disp_y + ") " +
			"Size(" + disp_w + ", " + disp_h + ")" );


		//  画面表示用スプライト 初期化
		m_Spr = new TelvefenSpriteSimple();
		// The sprite shows the off-screen render texture, which is how the fixed-size image
		// reaches the real display.
		m_Spr.onInit( TelvefenGraphics.getRenderTexture() );
		m_Spr.setPos( disp_x, disp_y );
		m_Spr.setSize( disp_w, disp_h );
		m_Spr.setTexCoord( 0.0f, 0.0f, 120.0f * 65536.0f, 68.0f * 65536.0f );
		m_Spr.setShaderProgram( ShaderProgramID.Sprite_Dev_Tex );
		m_Spr.setup();

		// Off-screen drawing always uses the application resolution, whatever the device size.
		m_Rect_Render.X = 0;
		m_Rect_Render.Y = 0;
		m_Rect_Render.Width = AppDef.APP_RESOLUTION_W;
		m_Rect_Render.Height = AppDef.APP_RESOLUTION_H;

		m_Rect_Disp.X = 0;
		m_Rect_Disp.Y = 0;
		// The on-screen viewport covers the whole display, so the clear also fills the letterbox
		// bars.
		m_Rect_Disp.Width = rect.Width;
		m_Rect_Disp.Height = rect.Height;



		//
		//  イベントハンドラ 登録
		//
		SystemEvents.OnRestored += SystemEvents_OnRestored;
		// Minimizing only raises the pause flag; onUpdate then waits for Enter, Back or a touch
		// before resuming.
		SystemEvents.OnMinimized += SystemEvents_OnMinimized;
	}

	/// <summary>
	/// 終了
	/// </summary>
	public static void onExit(){
		// Teardown runs in reverse order of setup: the sprite goes first, then the sprite, texture
		// and graphics managers.
		m_Spr.onExit();

		TelvefenSpriteMan.onExit();
		TelvefenTextureMan.onExit();
		TelvefenGraphics.onExit();
	}

	/// <summary>
	/// 更新
	/// </summary>
	public static void onUpdate(){
		
		//  更新 計測開始
		TelvefenSpeedTest.beginSpeedTest( ProcCategory.Update_All );


		// 更新開始時間を取得
		var	update_time_beg = m_Stopwatch.ElapsedMilliseconds;
		var	update_time_end = (long)0;//処理後の経過時間

		//  描画コンテキスト
		var	graphics = TelvefenSystem.getGraphicsContext();


		//  タッチ情報 更新
		TelvefenTouch.onUpdate();
		//  仮想パッド情報 更新
		TelvefenVirtualPad.onUpdate();


		// システム中断中か？
		if( TelvefenSystem.isSystemPause() == true ){

			//
			//  ※ システム中断中の場合はここだけ通る（ほかの処理は何も行わない）
			//

			// いずれかのボタンが押されていたら
			if( TelvefenVirtualPad.isTrigger( BtnID.Enter ) == true ||
				TelvefenVirtualPad.isTrigger( BtnID.Back ) == true ||
				TelvefenTouch.isTrigger() == true )
			{
				// システム中断処理を解除
				TelvefenSystem.setSystemPauseFlag( false );
			}
		} else {
			//  ※ 通常はここを通る

			//  ローディング画面表示
			var	dispNowLoading = DispNowLoading.getInstance();
			if( dispNowLoading != null ){
				dispNowLoading.onUpdate();
			}


			//  スプライト 更新
			TelvefenSpriteMan.onUpdate();

			//  サウンドマン 更新
			TelvefenSoundMan.onUpdate();

			//  タスク 更新
			TelvefenTaskMan.onUpdate();
		}


		//  更新処理速度計測
		TelvefenSpeedTest.beginSpeedTest( ProcCategory.Render_Task );

		// Task render calls are timed as part of update, so they finish before the render buffer
		// index changes in Main.
		TelvefenTaskMan.onRender();

		TelvefenSpeedTest.endSpeedTest( ProcCategory.Render_Task, false, true );


		//  更新処理終了時間を取得し、処理にかかった時間を取得
		update_time_end = m_Stopwatch.ElapsedMilliseconds;

		//  かかった時間をセット
		TelvefenSystem.setUpdateFrameTime( update_time_end - update_time_beg );


		//  データ送信
		TelvefenSpeedTest.onUpdate();


		//  速度計測 終了
		TelvefenSpeedTest.endSpeedTest( ProcCategory.Update_All, false, true );
	}
	
	/// <summary>
	/// 描画
	/// </summary>
	public static void onRender(){	

		//  描画速度 計測開始
		TelvefenSpeedTest.beginSpeedTest( ProcCategory.Render_All );

		//  GPU送信開始時間を取得
		var	render_time_start=  m_Stopwatch.ElapsedMilliseconds;
		var	render_time_end= (long)0;//処理後の経過時間

		// 時間取得開始
		TelvefenSpeedTest.beginSpeedTest( ProcCategory.Render_OffScreen );

		//
		//  モデル描画予約
		//

		TelvefenGraphics.beginRender_OffScreen();

		// The viewport must be set before Clear, or the clear would use the device-sized viewport
		// from the previous frame.
		m_GraphicsContext.SetViewport( m_Rect_Render );

		//  1回目のクリア
		m_GraphicsContext.SetClearColor( m_ClearColor_Off );
		m_GraphicsContext.Clear();

		// Blending is switched back on here because the on-screen pass below turns it off every
		// frame.
		m_GraphicsContext.Enable( EnableMode.Blend );


		//  ローディング画面表示
		var	dispNowLoading = DispNowLoading.getInstance();
		if( dispNowLoading != null ){
			dispNowLoading.onRender();
		}


		//  システム中断画面表示
		var disp_SystemPause = DispSystemPause.getInstance();
		if( disp_SystemPause != null ) {
			disp_SystemPause.onRender();
		}


		//
		//  スプライト描画予約
		//

		//  スプライト描画開始時間 格納
		TelvefenSpeedTest.beginSpeedTest( ProcCategory.Render_Sprite );

		//  スプライト Render
		TelvefenSpriteMan.onRender();

		//  スプライト描画終了
		TelvefenSpeedTest.endSpeedTest( ProcCategory.Render_Sprite, false, true );


		//  終了時間計算
		TelvefenSpeedTest.endSpeedTest( ProcCategory.Render_OffScreen, false, true );




		//  オンスクリーン描画

		TelvefenSpeedTest.beginSpeedTest( ProcCategory.Render_OnScreen );

		//  描画 バッファ 切り替え
		TelvefenGraphics.beginRender_DefaultScreen();


		//  2回目のクリア
		m_GraphicsContext.SetViewport( m_Rect_Disp );
		m_GraphicsContext.SetClearColor( m_ClearColor_On );
		m_GraphicsContext.Clear();



		//  デプスバッファを無効にします
		m_GraphicsContext.Disable( EnableMode.DepthTest );
		//  ブレンドを無効にします
		m_GraphicsContext.Disable( EnableMode.Blend );

		//  画面描画
		m_Spr.onRender();

		TelvefenSpeedTest.endSpeedTest( ProcCategory.Render_OnScreen, false, true );

		//
		//  GPUに送信
		//

		TelvefenSpeedTest.beginSpeedTest( ProcCategory.Render_SwapBuffer );

		// Presenting the frame is timed apart from drawing, so a blocking swap shows up on its
		// own.
		m_GraphicsContext.SwapBuffers( );

		TelvefenSpeedTest.endSpeedTest( ProcCategory.Render_SwapBuffer, false, true );

		//  時間情報計算
		render_time_end = m_Stopwatch.ElapsedMilliseconds;

		//  かかった時間をセット
		TelvefenSystem.setRenderFrameTime( render_time_end - render_time_start );

		// Runs after the swap, and it is not part of the recorded render time.
		TelvefenTaskMan.onRenderEx();

		//  描画速度計測 終了
		TelvefenSpeedTest.endSpeedTest( ProcCategory.Render_All, false, true );
	}

	/// <summary>
	/// オフスクリーンクリアカラー設定
	/// </summary>
	public static void setClearColor_OffScreen( float r, float g, float b ){
		// Inputs are 0-255 channel values, e.g. 128 becomes about 0.502. Alpha is always forced to
		// opaque.
		m_ClearColor_Off.R = r / 255.0f;
		m_ClearColor_Off.G = g / 255.0f;
		m_ClearColor_Off.B = b / 255.0f;
		m_ClearColor_Off.A = 1.0f;
	}

	/// <summary>
	/// オンスクリーンクリアカラー設定
	/// </summary>
	public static void setClearColor_OnScreen( float r, float g, float b ){
		m_ClearColor_On.R = r / 255.0f;
		m_ClearColor_On.G = g / 255.0f;
		m_ClearColor_On.B = b / 255.0f;
		m_ClearColor_On.A = 1.0f;
	}


	/// <summary>
	/// イベントハンドラ： アプリケーションが前面に戻されたとき
	/// </summary>
	/// <param name="sender">発生元インスタンス</param>
	/// <param name="e">引数</param>
	static void SystemEvents_OnRestored(object sender, RestoredEventArgs e)
	{
		//  フレームのタイムを算出開始
		m_FrameTimeBegin = m_Stopwatch.ElapsedMilliseconds;
	}

	/// <summary>
	/// イベントハンドラ： アプリケーションが最小化されたとき
	/// </summary>
	/// <param name="sender">発生元インスタンス</param>
	/// <param name="e">引数</param>
	static void SystemEvents_OnMinimized(object sender, MinimizedEventArgs e)
	{
		//  ゲーム中断 処理をOnにします
		TelvefenSystem.setSystemPauseFlag( true );
	}
}
}
