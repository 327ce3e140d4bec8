/*
 * Renders a text string once into a texture through the platform font and image classes, then
 * shows that texture through a single sprite. onInit builds the texture at half the requested font
 * size and displays the sprite at twice the texture size, so the text appears at about the
 * requested size. A sprite list is created for this texture and is later deleted by the same
 * texture in onExit. onExit must run before the object is dropped, or the texture and sprite are
 * not released.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;

/// <summary>
/// フォント画像.
/// </summary>
public class TelvefenFontImage
{
	private Texture2D	m_Tex;	//!< テクスチャ.
	private string		m_Text;	//!< 文字列.
	private FontStyle	m_Style;//!< フォントスタイル.
	private int			m_Size;	//!< フォントサイズ.
	private TelvefenSpriteChildSimple	m_Spr;	//!< 表示用スプライトチャイルド.

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public TelvefenFontImage()
	{
	}
	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="text">文字列.</param>
	public void	onInit( FontStyle style, int size, SpriteListID sl_id, int r, int g, int b, int a, string text )
	{
		// Halves the size and drops the fraction: 24 becomes 12, and 25 also becomes 12.
		size = (int)(size * 0.5f);

		//テクスチャを作る
		m_Tex	= createTexture( text, style, size, r, g, b, a );
		m_Text	= text;
		m_Style	= style;
		m_Size	= size;

		//TelvefenSpriteListを作る
		TelvefenSpriteMan.createSpriteList( 4, sl_id, TelvefenSpriteList.Type.NoAlpha, m_Tex, 4 );
		//TelvefenSpriteChildSimpleを作る
		m_Spr	= TelvefenSpriteMan.getUsableChildSimpleFromTex( m_Tex );
		m_Spr.setTexCoord( 0, 0, m_Tex.Width, m_Tex.Height );
		m_Spr.setSize( (float)(m_Tex.Width*2), (float)(m_Tex.Height*2) );
	}
	/// <summary>
	/// 解放.
	/// </summary>
	public void	onExit()
	{
		// The sprite list is found by its texture, so it is removed before the texture is disposed
		// and cleared.
		TelvefenSpriteMan.deleteSpriteListFromTex( m_Tex );

		if( m_Spr != null ){ m_Spr.onDestroy(); m_Spr = null; }
		if( m_Tex != null ){ m_Tex.Dispose(); m_Tex = null; }
	}
	/// <summary>
	/// 毎フレーム更新.
	/// </summary>
	public void	onUpdate()
	{
		m_Spr.onUpdate();
	}
	/// <summary>
	/// 描画.
	/// </summary>
	public void	onRender()
	{
		m_Spr.onRender();
	}


	/// <summary>
	/// 位置をセット.
	/// </summary>
	public void setPos( float x, float y )
	{
		m_Spr.setPos( x, y );
	}
	/// <summary>
	/// アルファ値をセット.
	/// </summary>
	public void setAlpha( float alpha )
	{
		m_Spr.setAlpha( alpha );
	}


	/// <summary>
	/// テクスチャ作成.
	/// </summary>
	private static Texture2D	createTexture( string text, FontStyle style, int size, int r, int g, int b, int a )
	{
		//フォント
		Font font		= new Font( FontAlias.System, size, style );

		//文字列の画像サイズ
		int tw			= font.GetTextWidth( text, 0, text.Length );
		// The image is exactly the measured text width by the font's line height, on a fully
		// transparent background.
		int th			= font.Metrics.Height;
		Image image		= new Image( ImageMode.Rgba, new ImageSize( tw, th ), new ImageColor( 0,0,0,0 ) );

		//画像に描画
		image.DrawText( text, new ImageColor( r,g,b,a ), font, new ImagePosition( 0, 0 ) );

		//テクスチャ化
		Texture2D tex	= new Texture2D( tw, th, false, PixelFormat.Rgba );
		// Once the pixels are copied into the texture, the image and font are no longer needed and
		// are disposed before returning.
		tex.SetPixels( 0, image.ToBuffer() );

		//描画補間
		tex.SetFilter( TextureFilterMode.Linear, TextureFilterMode.Nearest, TextureFilterMode.Linear );

		//フォント終了
		image.Dispose();
		font .Dispose();

		return tex;
	}
}
