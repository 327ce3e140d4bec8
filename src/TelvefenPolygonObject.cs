/*
 * Builds and draws flat coloured polygons (line strips, rectangles and filled circles) from a
 * vertex buffer with two streams. A create method sets the type and allocates the CPU arrays and
 * the VertexBuffer; a matching set*Data method writes positions and uploads them. onRender draws
 * only after that upload has happened. Colour applies per vertex, and position is applied at draw
 * time as a translation.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using System;

public class TelvefenPolygonObject
{
	public const int TYPE_INVALID = -1;
	public const int TYPE_LINE_2D = 0;
	public const int TYPE_BOX = 1;
	public const int TYPE_CIRCLE = 2;
	public const int TYPE_CAPSULE = 3;

	/// <summary>
	/// Positions use three floats per vertex and are uploaded as stream 0; m_Buf_Color uses four
	/// floats per vertex as stream 1.
	/// </summary>
	private float[] 	m_Buf_Vtx;
	private float[]		m_Buf_Color;
	private ushort[]	m_Buf_Index;
	private VertexBuffer m_VtxBuf;
	private int m_VertexNum;
	private int m_Type = TYPE_INVALID;
	private Vector3 m_Pos = new Vector3();
	private Vector2 m_Size = new Vector2();
	private Vector4 m_Color = new Vector4();
	private float m_Alpha = 1.0f;
	private bool m_bSet;
	
	public TelvefenPolygonObject()
	{
	}
	
	/// <summary>
	/// Must be called before any setLine2DData_Pos overload, because those write into the arrays
	/// allocated here.
	/// </summary>
	public void createLine2D(int vtx_num)
	{
		m_Type = TYPE_LINE_2D;
		createVertexBuffer(vtx_num);
	}
	
	/// <summary>
	/// pos is raw floats, x/y/z per vertex, so num_vtx * 3 floats are copied.
	/// </summary>
	public void setLine2DData_Pos(float[] pos, int num_vtx)
	{
		// Requires pos.Length >= num_vtx * 3 and num_vtx no larger than the count given to
		// createLine2D.
		for ( int i = 0 ; i < num_vtx * 3 ; i ++ )
		{
			m_Buf_Vtx[i] = pos[i];
		}
		
		m_VtxBuf.SetVertices(0, m_Buf_Vtx);
		m_bSet = true;
	}
	
	public void setLine2DData_Pos(Vector2[] pos, int num_vtx)
	{
		int vtx0 = 0;
		for ( int i = 0 ; i < num_vtx ; i ++ )
		{
			vtx0 = i*3;
			m_Buf_Vtx[vtx0] = pos[i].X;
			m_Buf_Vtx[vtx0+1] = pos[i].Y;
			m_Buf_Vtx[vtx0+2] = 0.0f;
		}
		
		m_VtxBuf.SetVertices(0, m_Buf_Vtx);
		m_bSet = true;
	}

	/// <summary>
	/// Writes only the x and y of the first two vertices. Their z stays at the 0 from allocation,
	/// and any later vertices keep their old values.
	/// </summary>
	public void setLine2DData_Pos(float x0, float y0, float x1, float y1)
	{
		m_Buf_Vtx[0] = x0;
		m_Buf_Vtx[1] = y0;
		m_Buf_Vtx[3] = x1;
		m_Buf_Vtx[4] = y1;
		
		m_VtxBuf.SetVertices(0, m_Buf_Vtx);
		m_bSet = true;
	}

	public void createBox()
	{
		m_Type = TYPE_BOX;
		createVertexBuffer(4);
	}

	public void setBoxData_Offset(float x0, float y0, float x1, float y1, float x2, float y2, float x3, float y3)
	{
		m_Buf_Vtx[0] = x0;
		m_Buf_Vtx[1] = y0;
		m_Buf_Vtx[3] = x1;
		m_Buf_Vtx[4] = y1;
		m_Buf_Vtx[6] = x2;
		m_Buf_Vtx[7] = y2;
		m_Buf_Vtx[9] = x3;
		m_Buf_Vtx[10] = y3;
		
		m_VtxBuf.SetVertices(0, m_Buf_Vtx);
		m_bSet = true;
	}
	
	/// <summary>
	/// The vertices go in the order (0,0), (w,0), (0,h), (w,h). In a triangle strip this zigzag
	/// forms two triangles that cover the w by h rectangle with its top-left at the origin.
	/// </summary>
	public void setBoxData_Size(float w, float h)
	{
		m_Buf_Vtx[0] = 0;
		m_Buf_Vtx[1] = 0;
		m_Buf_Vtx[3] = w;
		m_Buf_Vtx[4] = 0;
		m_Buf_Vtx[6] = 0;
		m_Buf_Vtx[7] = h;
		m_Buf_Vtx[9] = w;
		m_Buf_Vtx[10] = h;
		
		m_VtxBuf.SetVertices(0, m_Buf_Vtx);
		m_bSet = true;
	}

	public void createCircle(int div_num)
	{
		m_Type = TYPE_CIRCLE;
		createVertexBuffer(div_num + 2);
	}

	/// <summary>
	/// Vertex 0 is the centre, and vertices 1 to num lie on the rim. For example, createCircle(8)
	/// makes 10 vertices, with rim points every 45 degrees.
	/// </summary>
	public void setCircleData_Radius(float radius)
	{
		int num = m_VertexNum - 2;
		
		for ( int i = 0 ; i < num ; i ++ )
		{
			int vi = ( 1 + i ) * 3;
			double ang = ((float)Math.PI * 2) * i / num;
			m_Buf_Vtx[vi] = ((float)Math.Cos(ang)) * radius;
			m_Buf_Vtx[vi+1] = ((float)Math.Sin(ang)) * radius;
			m_Buf_Vtx[vi+2] = 0;
		}
		
		m_Buf_Vtx[0] = 0;
		m_Buf_Vtx[1] = 0;
		m_Buf_Vtx[2] = 0;
		// The last vertex repeats rim vertex 1 so the triangle fan closes the circle.
		m_Buf_Vtx[(m_VertexNum-1)*3] = m_Buf_Vtx[3];
		m_Buf_Vtx[(m_VertexNum-1)*3+1] = m_Buf_Vtx[4];
		m_Buf_Vtx[(m_VertexNum-1)*3+2] = m_Buf_Vtx[5];
		
		m_VtxBuf.SetVertices(0, m_Buf_Vtx);
		m_bSet = true;
	}
	
	public void setPos(float x, float y)
	{
		m_Pos.X = x;
		m_Pos.Y = y;
		m_Pos.Z = 0;
	}
	
	public void setPos(float x, float y, float z)
	{
		m_Pos.X = x;
		m_Pos.Y = y;
		m_Pos.Z = z;
	}
	
	public void setPos(Vector2 pos)
	{
		m_Pos.X = pos.X;
		m_Pos.Y = pos.Y;
		m_Pos.Z = 0;
	}
	
	public void setPos(Vector3 pos)
	{
		m_Pos.X = pos.X;
		m_Pos.Y = pos.Y;
		m_Pos.Z = pos.Z;
	}
	
	public void setColor(float r, float g, float b, float a)
	{
		m_Color.R = r;
		m_Color.G = g;
		m_Color.B = b;
		m_Color.A = a;
		
		// Writes the same colour to every vertex, then uploads stream 1 on its own, leaving
		// positions as they were.
		for ( int i = 0 ; i < m_Buf_Color.Length/4 ; i ++ )
		{
			m_Buf_Color[i*4] = m_Color.R;
			m_Buf_Color[i*4+1] = m_Color.G;
			m_Buf_Color[i*4+2] = m_Color.B;
			m_Buf_Color[i*4+3] = m_Color.A;
		}

		m_VtxBuf.SetVertices(1, m_Buf_Color);
	}
	
	public void setColor(TelvefenColor3 col)
	{
		setColor(col.R, col.G, col.B, 255.0f);
	}
	
	public void setColor(TelvefenColor4 col)
	{
		setColor(col.R, col.G, col.B, col.A);
	}

	public void setAlpha(float a)
	{
		m_Alpha = a;
	}
	
	/// <summary>
	/// Drops the buffers and marks the type invalid, so onRender returns at once until a create
	/// method and a set*Data call run again.
	/// </summary>
	public void clear()
	{
		m_Type = TYPE_INVALID;
		m_Pos.X = 0;m_Pos.Y = 0;m_Pos.Z = 0;
		m_Size.X = 0;m_Size.Y = 0;
		m_Color.R = 255;m_Color.G = 255;m_Color.B = 255;m_Color.A = 255;
		m_Alpha = 1.0f;
		m_Buf_Vtx = null;
		m_Buf_Color = null;
		m_Buf_Index = null;
		m_VertexNum = 0;
		m_VtxBuf = null;
		m_bSet = false;
	}

	public void onRender()
	{
		if( m_Type == TYPE_INVALID ) { return; }
		if( !m_bSet ) { return; }
		
		GraphicsContext gr = TelvefenSystem.getGraphicsContext();
		
		// The position is truncated toward zero to whole units before translating, and z is
		// ignored.
		Matrix4 m = Matrix4.Translation((int)m_Pos.X,(int)m_Pos.Y,0);
		ShaderProgram sp = TelvefenGraphics.getShaderProgram(ShaderProgramID.Sprite_App_TrsRgba);
		sp.SetUniformValue(1, ref m);
		gr.SetShaderProgram(sp);
		
		// Set the VertexBuffer
		gr.SetVertexBuffer(0, m_VtxBuf) ;
		
		switch( m_Type )
		{
			// The draw count is the full vertex count given at creation, whatever number of points
			// were actually set.
			case TYPE_LINE_2D: gr.DrawArrays(DrawMode.LineStrip, 0, m_Buf_Index.Length); break;
			case TYPE_BOX: gr.DrawArrays(DrawMode.TriangleStrip, 0, m_Buf_Index.Length); break;
			case TYPE_CIRCLE: gr.DrawArrays(DrawMode.TriangleFan, 0, m_Buf_Index.Length); break;
		}
	}
	
	public void onRender(float x, float y)
	{
		m_Pos.X = x;
		m_Pos.Y = y;
		m_Pos.Z = 0;
		
		onRender();
	}

	
	/// <summary>
	/// Colours start at 1 in every component, and the indices simply run 0, 1, 2, and so on.
	/// </summary>
	public void createVertexBuffer(int vtx_num)
	{
		m_VertexNum = vtx_num;
		m_Buf_Vtx = new float[m_VertexNum*3];
		m_Buf_Color = new float[m_VertexNum*4];
		m_Buf_Index = new ushort[m_VertexNum];
		
		for( int i = 0 ; i < m_Buf_Color.Length ; i ++ )
		{
			m_Buf_Color[i] = 1;
		}

		for( int i = 0 ; i < m_Buf_Index.Length ; i ++ )
		{
			m_Buf_Index[i] = (ushort)i;
		}
		
		m_VtxBuf = new VertexBuffer( m_VertexNum, m_Buf_Index.Length, new[]{VertexFormat.Float3, VertexFormat.Float4} ) ;
		m_VtxBuf.SetIndices(m_Buf_Index);
	}
}
