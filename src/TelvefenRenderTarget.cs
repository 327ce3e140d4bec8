/*
 * Wraps a FrameBuffer whose colour target is a texture and whose depth target is the shared
 * TelvefenGraphics depth buffer. Either createRenderTarget builds everything at application
 * resolution, or a caller sets the size, creates the buffer, supplies a texture with setTexture
 * and then calls setup. Textures supplied from outside are not disposed here.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

//レンダリングターゲットクラス
public class TelvefenRenderTarget {

	private int						m_SizeW;
	private int						m_SizeH;
	private FrameBuffer				m_FrameBuffer;
	private Texture2D				m_Texture;
	/// <summary>
	/// True when the texture came from setTexture; deleteRenderTarget then leaves disposing it to
	/// the owner.
	/// </summary>
	private bool					m_bSetTexture;

	public	void	createRenderTarget(){
		Vector2 v2Resolution = TelvefenSystem.getResolution(ResolutionType.Application);
		// Order matters: the size is set before the texture is created, and setup needs both the
		// texture and the frame buffer.
		setSize((int)v2Resolution.X,(int)v2Resolution.Y);
		createTexture();
		createFrameBuffer();
		setup();
	}

	public void createTexture(){
		m_Texture = new Texture2D(m_SizeW, m_SizeH, false,PixelFormat.Rgba, PixelBufferOption.Renderable);
	}

	public void createFrameBuffer(){
		m_FrameBuffer = new FrameBuffer();
	}

	public void setup(){
		m_FrameBuffer.SetColorTarget(m_Texture,0);
		m_FrameBuffer.SetDepthTarget(TelvefenGraphics.getDepthBuffer());
	}

	public	void	deleteRenderTarget(){
		if( m_FrameBuffer != null ){
			m_FrameBuffer.Dispose();
			m_FrameBuffer = null;
		}
		
		// Only a texture built by createTexture is disposed; either way the reference and the flag
		// are cleared.
		if( !m_bSetTexture ){
			if( m_Texture != null ){
				m_Texture.Dispose();
			}
		}
		m_Texture = null;
		m_bSetTexture = false;
	}
	
	public	void	setSize(int w,int h){
		m_SizeW = w;
		m_SizeH = h;
	}

	public	FrameBuffer	getFrameBuffer(){
		return	m_FrameBuffer;
	}

	public	Texture2D	getTexture(){
		return	m_Texture;
	}
	
	public	void	setTexture(Texture2D tex){
		m_Texture = tex;
		m_bSetTexture = true;
	}
	
	
}
