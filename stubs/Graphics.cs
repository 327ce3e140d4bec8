// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core.Graphics): a graphics device
// that draws nothing. Textures know their size (read from the PNG header) and print the name of
// the file they load; nothing is rendered.
// Only the members that src/ calls.
using System;
using System.IO;
using Sce.PlayStation.Core.Imaging;

namespace Sce.PlayStation.Core.Graphics
{
	public enum EnableMode { Blend, CullFace, DepthMask, DepthTest, Dither, PolygonOffsetFill, ScissorTest, StencilTest }
	public enum BlendFuncMode { Add }
	public enum BlendFuncFactor { One, SrcAlpha, OneMinusSrcAlpha }
	public enum DrawMode { Triangles, TriangleStrip, TriangleFan, LineStrip }
	public enum VertexFormat { Float2, Float3, Float4, Byte4N }
	public enum PixelFormat { Rgba, Depth16 }
	public enum TextureFilterMode { Nearest, Linear, Disabled }
	[Flags] public enum PixelBufferOption { None = 0, Renderable = 1 }

	public class GraphicsContext : IDisposable
	{
		public const int SCREEN_WIDTH = 960, SCREEN_HEIGHT = 544;

		private FrameBuffer m_Screen = new FrameBuffer( SCREEN_WIDTH, SCREEN_HEIGHT );

		public FrameBuffer Screen { get { return m_Screen; } }

		/// <summary>
		/// In this stub these calls set and draw nothing, unlike the runtime's context; only
		/// Screen's fixed size is kept.
		/// </summary>
		public void SetFrameBuffer( FrameBuffer fb ) { }
		public void SetViewport( ImageRect rect ) { }
		public void SetClearColor( Vector4 color ) { }
		public void Clear() { }
		public void Enable( EnableMode mode ) { }
		public void Disable( EnableMode mode ) { }
		public void SetBlendFunc( BlendFuncMode mode, BlendFuncFactor src, BlendFuncFactor dst ) { }
		public void SetShaderProgram( ShaderProgram program ) { }
		public void SetVertexBuffer( int index, VertexBuffer buffer ) { }
		public void SetTexture( int index, Texture2D texture ) { }
		public void DrawArrays( DrawMode mode, int first, int count ) { }
		public void SwapBuffers() { }
		public void Dispose() { }
	}

	public class FrameBuffer : IDisposable
	{
		private ImageRect m_Rectangle;

		public FrameBuffer() { }
		internal FrameBuffer( int w, int h ) { m_Rectangle = new ImageRect( 0, 0, w, h ); }

		public ImageRect Rectangle { get { return m_Rectangle; } }

		public void SetColorTarget( Texture2D texture, int level )
		{
			m_Rectangle = new ImageRect( 0, 0, texture.Width, texture.Height );
		}
		public void SetDepthTarget( DepthBuffer buffer ) { }
		public void Dispose() { }
	}

	public class DepthBuffer : IDisposable
	{
		public DepthBuffer( int width, int height, PixelFormat format ) { }
		public void Dispose() { }
	}

	/// <summary>No shader file is read: the stand-in draws nothing.</summary>
	public class ShaderProgram : IDisposable
	{
		public ShaderProgram( string filename ) { }
		public void SetUniformBinding( int index, string name ) { }
		public void SetUniformValue( int index, ref Matrix4 value ) { }
		public void Dispose() { }
	}

	public class VertexBuffer : IDisposable
	{
		public VertexBuffer( int vertexCount, int indexCount, params VertexFormat[] formats ) { }
		public void SetVertices( int stream, Array vertices ) { }
		public void SetIndices( ushort[] indices ) { }
		public void Dispose() { }
	}

	public class Texture2D : IDisposable
	{
		public int Width { get; private set; }
		public int Height { get; private set; }

		/// <summary>Reads the size from the PNG header; a missing file throws, as on the device.</summary>
		public Texture2D( string filename, bool mipmap )
		{
			// Only the first 24 bytes are read and no image is decoded, as the runtime would;
			// width and height are the PNG header's big-endian fields at offsets 16 and 20.
			byte[] head = new byte[24];
			using( var fs = File.OpenRead( filename ) ) {
				if( fs.Read( head, 0, 24 ) < 24 ) {
					throw new IOException( "not a PNG file: " + filename );
				}
			}
			Width = readBigEndian( head, 16 );
			Height = readBigEndian( head, 20 );
			Console.WriteLine( "[Texture] " + filename );
		}

		public Texture2D( int width, int height, bool mipmap, PixelFormat format )
			: this( width, height, mipmap, format, PixelBufferOption.None ) { }

		public Texture2D( int width, int height, bool mipmap, PixelFormat format, PixelBufferOption option )
		{
			Width = width;
			Height = height;
		}

		/// <summary>
		/// SetPixels keeps no pixels in this stub, unlike the runtime, which uploads them to the
		/// texture.
		/// </summary>
		public void SetPixels( int level, byte[] pixels ) { }
		public void SetFilter( TextureFilterMode mag, TextureFilterMode min, TextureFilterMode mip ) { }
		public void Dispose() { }

		private static int readBigEndian( byte[] b, int at )
		{
			return ( b[at] << 24 ) | ( b[at + 1] << 16 ) | ( b[at + 2] << 8 ) | b[at + 3];
		}
	}
}
