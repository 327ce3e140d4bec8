// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core.Imaging): the value holders,
// and a font and image that measure text but paint nothing. Only the members that src/ calls.
namespace Sce.PlayStation.Core.Imaging
{
	public enum FontAlias { System }
	public enum FontStyle { Regular }
	public enum ImageMode { Rgba }

	public struct ImageRect
	{
		public int X, Y, Width, Height;
		public ImageRect( int x, int y, int w, int h ) { X = x; Y = y; Width = w; Height = h; }
	}

	public struct ImageSize
	{
		public int Width, Height;
		public ImageSize( int w, int h ) { Width = w; Height = h; }
	}

	public struct ImagePosition
	{
		public int X, Y;
		public ImagePosition( int x, int y ) { X = x; Y = y; }
	}

	public struct ImageColor
	{
		public int R, G, B, A;
		public ImageColor( int r, int g, int b, int a ) { R = r; G = g; B = b; A = a; }
	}

	public struct FontMetrics
	{
		public int Height;
	}

	/// <summary>A fixed-pitch font: each character is half the size wide.</summary>
	public class Font : System.IDisposable
	{
		private int m_Size;

		public Font( FontAlias alias, int size, FontStyle style ) { m_Size = size; }

		public FontMetrics Metrics { get { return new FontMetrics { Height = m_Size }; } }

		public int GetTextWidth( string text, int offset, int length ) { return length * ( m_Size / 2 ); }
		public void Dispose() { }
	}

	public class Image : System.IDisposable
	{
		private ImageSize m_Size;

		public Image( ImageMode mode, ImageSize size, ImageColor color ) { m_Size = size; }

		public void DrawText( string text, ImageColor color, Font font, ImagePosition position ) { }
		public byte[] ToBuffer() { return new byte[m_Size.Width * m_Size.Height * 4]; }
		public void Dispose() { }
	}
}
