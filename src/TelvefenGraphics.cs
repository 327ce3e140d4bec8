/*
 * Keeps the static graphics state: a depth buffer, an off-screen render target, a table of sprite
 * shader programs and a cached blend mode. onInit must run before the other methods, which read
 * these fields without checks, and m_bInit makes repeated onInit or onExit calls do nothing.
 * Shaders are looked up by casting a ShaderProgramID to an array index, and each one gets an
 * orthographic projection for either the device or the application resolution.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

// グラフィックチェック用
public class TelvefenGraphics
{
	private static TelvefenRenderTarget	m_RenderTarget = null;
	private static DepthBuffer		m_DepthBuffer = null;

	private static ShaderProgram[]	m_ShaderProgram = null;

	private static TelvefenSpriteNormal	m_PreDrawSpr = null;

	private static BlendType		m_BlendType = BlendType.Invalid;

	private static bool				m_bInit = false;

	// 初期化
	public static void		onInit()
	{
		if ( m_bInit ) {
			return;
		}
		GraphicsContext		graphics = TelvefenSystem.getGraphicsContext();

		// Fixed at 960x544 rather than taken from the resolution TelvefenSystem reports.
		m_DepthBuffer = new DepthBuffer( 960, 544, PixelFormat.Depth16 );
		
		// レンダーターゲットを作成する
		m_RenderTarget = new TelvefenRenderTarget();
		m_RenderTarget.createRenderTarget();

		// シェーダの登録
		ShaderProgram	shd = null;

		Matrix4		matAppProj = createMatrix( ResolutionType.Application );
		Matrix4		matDevProj = createMatrix( ResolutionType.Device );

		// Eleven slots, so slot i holds the shader for the ShaderProgramID whose numeric value is
		// i.
		m_ShaderProgram = new ShaderProgram[11];
		for( int i = 0; i < m_ShaderProgram.Length; i++ ){
			ShaderProgramID		id = (ShaderProgramID)i;
			switch( id ){
			// Dev and App variants load the same .cgx file as separate programs, so each program
			// can hold its own projection value.
			case ShaderProgramID.Sprite_Dev_Tex:		shd = new ShaderProgram( "/Application/shaders/Sprite_Tex.cgx" );		break;
			case ShaderProgramID.Sprite_Dev_TexA:		shd = new ShaderProgram( "/Application/shaders/Sprite_TexA.cgx" );		break;
			case ShaderProgramID.Sprite_Dev_TexRgba:	shd = new ShaderProgram( "/Application/shaders/Sprite_TexRgba.cgx" );	break;

			case ShaderProgramID.Sprite_App_Rgba:		shd = new ShaderProgram( "/Application/shaders/Sprite_Rgba.cgx" );		break;
			case ShaderProgramID.Sprite_App_Tex:		shd = new ShaderProgram( "/Application/shaders/Sprite_Tex.cgx" );		break;
			case ShaderProgramID.Sprite_App_TexA:		shd = new ShaderProgram( "/Application/shaders/Sprite_TexA.cgx" );		break;
			case ShaderProgramID.Sprite_App_TexRgba:	shd = new ShaderProgram( "/Application/shaders/Sprite_TexRgba.cgx" );	break;
			case ShaderProgramID.Sprite_App_TrsRgba:	shd = new ShaderProgram( "/Application/shaders/Sprite_TrsRgba.cgx" );	break;
			case ShaderProgramID.Sprite_App_TrsTex:		shd = new ShaderProgram( "/Application/shaders/Sprite_TrsTex.cgx" );	break;
			case ShaderProgramID.Sprite_App_TrsTexA:	shd = new ShaderProgram( "/Application/shaders/Sprite_TrsTexA.cgx" );		break;
			case ShaderProgramID.Sprite_App_TrsTexRgba:	shd = new ShaderProgram( "/Application/shaders/Sprite_TrsTexRgba.cgx" );break;
			default:
				break;
			}

			// グローバルパラメータ
			shd.SetUniformBinding( 0, "uMtxProj" );
			// Only the Trs shaders bind a world matrix, at uniform index 1.
			if( id == ShaderProgramID.Sprite_App_TrsRgba || id == ShaderProgramID.Sprite_App_TrsTex || id == ShaderProgramID.Sprite_App_TrsTexA || id == ShaderProgramID.Sprite_App_TrsTexRgba ){
				shd.SetUniformBinding( 1, "uMtxWorld" );
			}
			// The Dev shaders get the device projection; every other shader gets the application one.
			if ( id == ShaderProgramID.Sprite_Dev_Tex || id == ShaderProgramID.Sprite_Dev_TexA || id == ShaderProgramID.Sprite_Dev_TexRgba ) {
				shd.SetUniformValue( 0, ref matDevProj );
			}else{
				shd.SetUniformValue( 0, ref matAppProj );
			}
			m_ShaderProgram[i] = shd;
		}

		m_PreDrawSpr = new TelvefenSpriteNormal();

		m_bInit = true;
	}
	// 解放
	public static void		onExit()
	{
		if ( !m_bInit ) {
			return;
		}
		// Clearing m_bInit after the releases lets onInit rebuild everything.
		m_PreDrawSpr.onExit();
		m_PreDrawSpr = null;

		for( int i = 0; i < m_ShaderProgram.Length; i++ ){
			m_ShaderProgram[i].Dispose();
			m_ShaderProgram[i] = null;
		}
		m_ShaderProgram = null;
		if( m_DepthBuffer != null ){
			m_DepthBuffer.Dispose();
			m_DepthBuffer = null;
		}
		if ( m_RenderTarget != null ){
			m_RenderTarget.deleteRenderTarget();
			m_RenderTarget = null;
		}

		m_bInit = false;
	}

	//--------------------------

	// オフスクリーン専用レンダーターゲットを設定
	public static void		beginRender_OffScreen()
	{
		GraphicsContext		graphics = TelvefenSystem.getGraphicsContext();
		
		// m_RenderTarget is set only by onInit, so calling this before onInit throws
		// NullReferenceException.
		graphics.SetFrameBuffer(m_RenderTarget.getFrameBuffer());
	}

	// デフォルトスクリーン専用レンダーターゲットを設定
	public static void		beginRender_DefaultScreen()
	{
		GraphicsContext		graphics = TelvefenSystem.getGraphicsContext();

		graphics.SetFrameBuffer(graphics.Screen);
	}

	// その他のフレームバッファを設定
	public static void		beginRender_EtcFrameBuffer( FrameBuffer fb )
	{
		GraphicsContext		graphics = TelvefenSystem.getGraphicsContext();

		graphics.SetFrameBuffer( fb );
	}

	//--------------------------

	// オフスクリーンで描画したテクスチャを取得
	public static Texture2D	getRenderTexture()
	{
		return	m_RenderTarget.getTexture();
	}

	public static DepthBuffer	getDepthBuffer()
	{
		return	m_DepthBuffer;
	}
	//------------------------------

	// シェーダを取得
	public static ShaderProgram		getShaderProgram( ShaderProgramID sp_id )
	{
		// There is no range check, so an ID outside 0..10 throws IndexOutOfRangeException.
		return	m_ShaderProgram[ (int)sp_id ];
	}

	// シェーダーを設定
	public static void		setShaderProgram( ShaderProgramID sp_id )
	{
		GraphicsContext		graphics = TelvefenSystem.getGraphicsContext();

		graphics.SetShaderProgram( m_ShaderProgram[ (int)sp_id ] );
	}

	/// ブレンドタイプをセットする
	public static void		setBlendType( BlendType type, bool bForce = false )
	{
		// Skips the GPU call when the requested type is already cached, unless bForce is set.
		// m_BlendType starts as Invalid, so the first call always applies, and types other than
		// Normal and Add are cached without changing the blend function.
		if( bForce ){
		}else if( m_BlendType == type ){
			return;
		}
		GraphicsContext		graphics = TelvefenSystem.getGraphicsContext();

		switch( type ){
		case BlendType.Normal:
			// src * src alpha + dest * (1-src alpha)
			graphics.SetBlendFunc( BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha );
			break;
		case BlendType.Add:
			// src * src alpha + dest * 1
			// color.w = 1.0 で、変更無しの仕様
			graphics.SetBlendFunc( BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.One );
			break;
		}
		m_BlendType = type;
	}

	// スプライトの描画前処理
	public static void	drawSpritePre( int hTex )
	{
		// Draws the texture once at alpha 0.1 through the shared sprite, initialising it before
		// the single render and releasing it after.
		m_PreDrawSpr.onInit(hTex);
		m_PreDrawSpr.setAlpha( 0.1f );
		m_PreDrawSpr.onRender(); 
		m_PreDrawSpr.onExit();
	}

	//-----------------
	// 射影行列を作成する
	// 標準スケールはdevice
	// application指定で、applicationに合わせたスケールが作られる
	private static Matrix4 createMatrix( ResolutionType type )
	{
		// Builds the projection for the resolution TelvefenSystem reports for the given type.
		Vector2	res = TelvefenSystem.getResolution(type);

		return createMatrix( res.X, res.Y );
	}

	private static Matrix4 createMatrix( float w, float h )
	{
		// Maps pixel x from 0..w to -1..1 and y from 0..h to 1..-1, so y grows downward. Example:
		// with w=960, x=0 goes to -1 and x=960 goes to 2/960*960-1 = 1.
		float	ortho_width = 2.0f / w;
		float	ortho_height = 2.0f / h;

		Matrix4 result =
			new Matrix4(
				ortho_width, 0.0f, 0.0f, 0.0f,
				0.0f, -ortho_height, 0.0f, 0.0f,
				0.0f, 0.0f, 1.0f, 0.0f,
				-1.0f, 1.0f, 0.0f, 1.0f );

		return result;
	}
}
