/*
 * Draws an axis-aligned textured quad in screen coordinates. It reuses TelvefenSpritePolygon's
 * initialisation but keeps its own vertex buffer. onRender refills all three streams of that
 * buffer on every call from m_Pos, m_Size, the stored pixel rectangle and the colour, then draws
 * with m_ShaderProgram. Polygon's setters still write into the base class's buffer, which this
 * class never draws, so their values reach the screen only through m_Size, m_Color and m_Alpha.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;

public class TelvefenSpriteNormal : TelvefenSpritePolygon{
    private VertexBuffer m_VtxBuf = null;
    private TexCoord m_TexCrd = new TexCoord();
    private float[] m_Buf_Pos = new float[12];
    private float[] m_Buf_TexCrd = new float[8];
    private float[] m_Buf_Color = new float[16];
    private UInt16[] m_Buf_Index = new UInt16[4];
    //------------------------------------------------------
	public TelvefenSpriteNormal()
    {
	}
    //---------------------------------
    public override void onInit(int hTex)
    {
        // The base call sets the texture fields and builds Polygon's own buffer; the buffer
        // created below is a second one, used only by onRender.
        base.onInit(hTex);

        Vector2 tex_size = TelvefenTextureMan.getTexture(m_hTex).getSize();

        m_Buf_Index[0] = 0;
        m_Buf_Index[1] = 1;
        m_Buf_Index[2] = 2;
        m_Buf_Index[3] = 3;

        m_VtxBuf = new VertexBuffer(4, m_Buf_Index.Length,
            new[] {
                VertexFormat.Float3,
                VertexFormat.Float2,
			    VertexFormat.Float4
            }
        );
        m_VtxBuf.SetIndices(m_Buf_Index);

        setSize(tex_size.X, tex_size.Y);
        setTexCoord(0, 0, 512, 512);
        setColor(255, 255, 255, 255);
    }
    public override void onInit(Texture2D tex){
        base.onInit(tex);

        m_Buf_Index[0] = 0;
        m_Buf_Index[1] = 1;
        m_Buf_Index[2] = 2;
        m_Buf_Index[3] = 3;

        m_VtxBuf = new VertexBuffer(4, m_Buf_Index.Length,
            new[] {
                VertexFormat.Float3,
                VertexFormat.Float2,
			    VertexFormat.Float4
            }
        );
        m_VtxBuf.SetIndices(m_Buf_Index);

        setSize(tex.Width, tex.Height);
        setTexCoord(0, 0, 512, 512);
        setColor(255, 255, 255, 255);
    }
    public override void onRender()
    {
        GraphicsContext gc = TelvefenSystem.getGraphicsContext();

        float l = m_Pos.X;
        float t = m_Pos.Y;
        float r = m_Pos.X + m_Size.X;
        float b = m_Pos.Y + m_Size.Y;
        l = m_Pos.X;
        t = m_Pos.Y;
        r = m_Pos.X + m_Size.X;
        b = m_Pos.Y + m_Size.Y;

        // Corners go left-top, left-bottom, right-top, right-bottom, the order a four-vertex
        // triangle strip needs; z slots 2, 5, 8 and 11 keep their initial zero.
        m_Buf_Pos[0] = l;
        m_Buf_Pos[1] = t;
        m_Buf_Pos[3] = l;
        m_Buf_Pos[4] = b;
        m_Buf_Pos[6] = r;
        m_Buf_Pos[7] = t;
        m_Buf_Pos[9] = r;
        m_Buf_Pos[10] = b;

        m_VtxBuf.SetVertices(0, m_Buf_Pos);
        // The pixel rectangle becomes 0..1 coordinates: on a 512-wide texture, U0 128 and U1 192
        // give 0.25 and 0.375. The top vertices take V1 and the bottom ones take V0.
        l = m_TexCrd.U0 / m_Tex.Width;
        t = m_TexCrd.V0 / m_Tex.Height;
        r = m_TexCrd.U1 / m_Tex.Width;
        b = m_TexCrd.V1 / m_Tex.Height;
        m_Buf_TexCrd[0] = l;
        m_Buf_TexCrd[1] = b;
        m_Buf_TexCrd[2] = l;
        m_Buf_TexCrd[3] = t;
        m_Buf_TexCrd[4] = r;
        m_Buf_TexCrd[5] = b;
        m_Buf_TexCrd[6] = r;
        m_Buf_TexCrd[7] = t;
        m_VtxBuf.SetVertices(1, m_Buf_TexCrd);

        for (int i = 0; i < 4; i++)
        {
            m_Buf_Color[(i * 4) + 0] = m_Color.R;
            m_Buf_Color[(i * 4) + 1] = m_Color.G;
            m_Buf_Color[(i * 4) + 2] = m_Color.B;
            // All four vertices share one colour, with alpha scaled by m_Alpha, so an A of 1 with
            // m_Alpha 0.5 gives 0.5.
            m_Buf_Color[(i * 4) + 3] = m_Color.A * m_Alpha;
        }
        m_VtxBuf.SetVertices(2, m_Buf_Color);

        gc.SetShaderProgram(m_ShaderProgram);

        if (m_hTex != -1)
        {
            TelvefenTextureMan.setTexture(m_hTex);
        }
        else
        {
            TelvefenTextureMan.setTexture(m_Tex);
        }

        gc.SetVertexBuffer(0, m_VtxBuf);

        TelvefenSpeedTest.beginSpeedTest(ProcCategory.Render_DrawArrays);
        gc.DrawArrays(DrawMode.TriangleStrip, 0, m_Buf_Index.Length);
        TelvefenSpeedTest.endSpeedTest(ProcCategory.Render_DrawArrays, true, false);
    }
    public override void setTexCoord(float u, float v, float w, float h)
    {
        // Only stores the rectangle in pixels; it reaches the vertex buffer at the next onRender.
        m_TexCrd.U0 = u;
        m_TexCrd.V0 = v;
        m_TexCrd.U1 = u + w;
        m_TexCrd.V1 = v + h;
    }
}
