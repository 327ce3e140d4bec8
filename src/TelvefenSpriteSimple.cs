/*
 * Draws a textured quad with no colour stream, through a shader program picked at construction or
 * by setShaderProgram. The texture comes either from a TelvefenTextureMan handle or as a
 * Texture2D, and both onInit overloads end in the private onInit that builds the vertex buffer.
 * setPos, setSize and setTexCoord only store values. setup writes them into the buffer, so it has
 * to run after onInit and after any change, before onRender draws the four vertices.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;


public class TelvefenSpriteSimple
{
    protected Texture2D m_Tex = null;
    private VertexBuffer m_VtxBuf = null;
    protected ShaderProgram m_ShaderProgram = null;
    protected Vector2 m_Pos = new Vector2();
    protected Vector2 m_Size = new Vector2();
    private TexCoord m_TexCrd = new TexCoord();
    protected int m_hTex = -1;
    private float[] m_Buf_Pos = new float[12];
    private float[] m_Buf_TexCrd = new float[8];
    private UInt16[] m_Buf_Index = new UInt16[4];
    //------------------------------------------------------
    public TelvefenSpriteSimple()
    {
        m_ShaderProgram = TelvefenGraphics.getShaderProgram(ShaderProgramID.Sprite_App_Tex);
    }

    public void onInit(int hTex){
        // The handle is kept so onRender binds the texture through TelvefenTextureMan by handle;
        // -1 is kept to mean the direct Texture2D path.
        m_hTex = hTex;
        m_Tex = TelvefenTextureMan.getTexture(m_hTex).getTexture2D();

        onInit();
    }
    public void onInit(Texture2D tex){
        m_hTex = -1;
        m_Tex = tex;

        onInit();
    }
    public void onExit()
    {
        // After this, setup and onRender need another onInit, since both use m_VtxBuf.
        m_hTex = -1;
        m_Tex = null;
        m_VtxBuf = null;
    }
    public void onRender()
    {
        GraphicsContext gc = TelvefenSystem.getGraphicsContext();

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
        gc.DrawArrays(DrawMode.TriangleStrip, 0, 4);
        TelvefenSpeedTest.endSpeedTest(ProcCategory.Render_DrawArrays, true, false);
    }
    public void setup(){
        float l = m_Pos.X;
        float t = m_Pos.Y;
        float r = m_Pos.X + m_Size.X;
        float b = m_Pos.Y + m_Size.Y;
        l = m_Pos.X;
        t = m_Pos.Y;
        r = m_Pos.X + m_Size.X;
        b = m_Pos.Y + m_Size.Y;

        // Corners go in triangle-strip order left-top, left-bottom, right-top, right-bottom; the z
        // slots stay zero.
        m_Buf_Pos[0] = l;
        m_Buf_Pos[1] = t;
        m_Buf_Pos[3] = l;
        m_Buf_Pos[4] = b;
        m_Buf_Pos[6] = r;
        m_Buf_Pos[7] = t;
        m_Buf_Pos[9] = r;
        m_Buf_Pos[10] = b;

        m_VtxBuf.SetVertices(0, m_Buf_Pos);
        // Example: on a 256-high texture, V0 64 and V1 128 give 0.25 and 0.5; the top vertices
        // take V1 and the bottom ones take V0.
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
    }
    public void setPos(float x, float y){
        m_Pos.X = x;
        m_Pos.Y = y;
    }
    public void setSize(float w, float h){
        m_Size.X = w;
        m_Size.Y = h;
    }
    public void setTexCoord(float u, float v, float w, float h)
    {
        // Stored as corners, so w and h become the right and bottom edges.
        m_TexCrd.U0 = u;
        m_TexCrd.V0 = v;
        m_TexCrd.U1 = u + w;
        m_TexCrd.V1 = v + h;
    }
    public void setShaderProgram(ShaderProgramID sp_id){
        m_ShaderProgram = TelvefenGraphics.getShaderProgram(sp_id);

    }
    public void setShaderProgram(ShaderProgram sp)
    {
        m_ShaderProgram = sp;
    }
    //------------------------------------
    private void onInit()
    {
        m_Buf_Index[0] = 0;
        m_Buf_Index[1] = 1;
        m_Buf_Index[2] = 2;
        m_Buf_Index[3] = 3;

        // Only position and texture-coordinate streams, matching the two SetVertices calls in
        // setup.
        m_VtxBuf = new VertexBuffer(4, m_Buf_Index.Length,
            new[] {
                VertexFormat.Float3,
                VertexFormat.Float2
            }
        );

        m_VtxBuf.SetIndices(m_Buf_Index);
    }
}
