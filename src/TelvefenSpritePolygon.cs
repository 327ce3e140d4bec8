/*
 * Draws a textured quad that can be rotated about a chosen centre. The quad's corners are stored
 * relative to the rotation centre. onRender places them with a world matrix built from m_Pos and
 * the rotation angle and axis, and passes it to a fixed shader program. The setters push their
 * data into the vertex buffer at once: size and rotation centre rebuild the positions, colour and
 * alpha rebuild the colour stream, and setTexCoord rewrites the texture coordinates. For that
 * reason onInit must create the buffer before it calls any of them.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;

public class TelvefenSpritePolygon : TelvefenSprite{
    private VertexBuffer m_VtxBuf = null;
    private Vector3 m_PosOffset = new Vector3();
    private Vector3 m_RotateCenter = new Vector3();
    private Vector3 m_RotateAxis = new Vector3();
    private float m_Rotate;
    private float[] m_Buf_Vtx = new float[12];
    private float[] m_Buf_TexCrd = new float[8];
    private float[] m_Buf_Color = new float[16];
    private UInt16[] m_Buf_Index = new UInt16[4];
    //------------------------------------------------------
	public TelvefenSpritePolygon()
    {
	}
    //---------------------------------
    public override void onInit(int hTex)
    {
        base.onInit(hTex);

        Vector2 tex_size = TelvefenTextureMan.getTexture(m_hTex).getSize();

        m_PosOffset.X = 0;
        m_PosOffset.X = 0;
        m_RotateCenter.X = 0;
        m_RotateCenter.Y = 0;
        m_RotateAxis.X = 0;
        m_RotateAxis.Y = 0;
        m_Rotate = 0;

        m_Buf_Index[0] = 0;
        m_Buf_Index[1] = 1;
        m_Buf_Index[2] = 2;
        m_Buf_Index[3] = 3;

        // Four vertices with position (3 floats), texture coordinate (2) and colour (4) streams,
        // filled by the setters as streams 0, 1 and 2.
        m_VtxBuf = new VertexBuffer(4, m_Buf_Index.Length,
            new[] {
                VertexFormat.Float3,
                VertexFormat.Float2,
			    VertexFormat.Float4
            }
        );
        m_VtxBuf.SetIndices(m_Buf_Index);

        // These calls must follow the buffer's creation because each writes into it; setTexCoord
        // also divides by m_Tex's width and height, so m_Tex must already be set here.
        setSize(tex_size.X, tex_size.Y);
        setTexCoord(0, 0, 512, 512);
        setColor(255, 255, 255, 255);
    }
    public override void onInit(Texture2D tex){
        base.onInit(tex);

        m_PosOffset.X = 0;
        m_PosOffset.X = 0;
        m_RotateCenter.X = 0;
        m_RotateCenter.Y = 0;
        m_RotateAxis.X = 0;
        m_RotateAxis.Y = 0;
        m_Rotate = 0;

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

        // Overwrites what setTexCoord just wrote with the full unflipped 0..1 range, so a sprite
        // made from a Texture2D starts by showing the whole texture.
        m_Buf_TexCrd[0] = 0;
        m_Buf_TexCrd[1] = 0;
        m_Buf_TexCrd[2] = 1;
        m_Buf_TexCrd[3] = 0;
        m_Buf_TexCrd[4] = 0;
        m_Buf_TexCrd[5] = 1;
        m_Buf_TexCrd[6] = 1;
        m_Buf_TexCrd[7] = 1;
        m_VtxBuf.SetVertices(1, m_Buf_TexCrd);
    }
    public override void onRender()
    {
        GraphicsContext gc = TelvefenSystem.getGraphicsContext();

        // The quad is built around the rotation centre: place it at m_Pos, turned by m_Rotate (deg).
        Matrix4 world = Matrix4.Translation(m_Pos.X, m_Pos.Y, m_Pos.Z);
        // A zero angle skips the rotation matrix, leaving a pure translation.
        if (m_Rotate != 0.0f)
        {
            world = world * Matrix4.RotationAxis(m_RotateAxis, TelvefenUtility.DegToRad(m_Rotate));
        }
        ShaderProgram shader_program = TelvefenGraphics.getShaderProgram(ShaderProgramID.Sprite_App_TrsTexA);
        // Uniform slot 1 of that program receives the world matrix on every draw.
        shader_program.SetUniformValue(1, ref world);

        // An m_hTex of -1 marks a texture passed in directly; with no texture at all, slot 0 is
        // unbound.
        if (m_hTex != -1)
        {
            TelvefenTextureMan.setTexture(m_hTex);
        }
        else if (m_Tex != null)
        {
            gc.SetTexture(0, m_Tex);
        }
        else
        {
            gc.SetTexture(0, null);
        }

        gc.SetShaderProgram(shader_program);

        gc.SetVertexBuffer(0, m_VtxBuf);

        gc.DrawArrays(DrawMode.TriangleStrip, 0, m_Buf_Index.Length);
    }
    public override void setSize(float w, float h){
        base.setSize(w, h);

        setupVertex();
    }
    /// <summary>
    /// Moving the centre shifts the corners so that m_Pos marks where the centre lands and the
    /// rotation turns about it; see setupVertex.
    /// </summary>
    public override void setRotateCenter(float x, float y, float z)
    {
        m_RotateCenter.X = x;
        m_RotateCenter.Y = y;
        m_RotateCenter.Z = z;
        m_PosOffset.X = m_RotateCenter.X;
        m_PosOffset.Y = m_RotateCenter.Y;
        m_PosOffset.Z = m_RotateCenter.Z;

        setupVertex();
    }
    public override void setRotateCenter(Vector3 pos){
        m_RotateCenter.X = pos.X;
        m_RotateCenter.Y = pos.Y;
        m_RotateCenter.Z = pos.Z;
        m_PosOffset.X = m_RotateCenter.X;
        m_PosOffset.Y = m_RotateCenter.Y;
        m_PosOffset.Z = m_RotateCenter.Z;

        setupVertex();
    }
    /// <summary>
    /// Each single-axis setter replaces both the angle and the axis, so only the last rotation set
    /// applies.
    /// </summary>
    public override void setRotateX(float rot)
    {
        m_Rotate = rot;
        m_RotateAxis.X = 1;
        m_RotateAxis.Y = 0;
        m_RotateAxis.Z = 0;
    }
    public override void setRotateY(float rot)
    {
        m_Rotate = rot;
        m_RotateAxis.X = 0;
        m_RotateAxis.Y = 1;
        m_RotateAxis.Z = 0;
    }
    public override void setRotateZ(float rot)
    {
        m_Rotate = rot;
        m_RotateAxis.X = 0;
        m_RotateAxis.Y = 0;
        m_RotateAxis.Z = 1;
    }
    public override void setRotateAxis(float rot, float axis_x, float axis_y, float axis_z)
    {
        m_Rotate = rot;
        m_RotateAxis.X = axis_x;
        m_RotateAxis.Y = axis_y;
        m_RotateAxis.Z = axis_z;
    }
    public override void setTexCoord(float u, float v, float w, float h)
    {
        float l;
        float r;
        // Flipping swaps which edges are read, mirroring the image without moving the vertices;
        // this class reads the flags only here, so a flag change shows at the next setTexCoord
        // call.
        if (m_bFlipH)
        {
            l = u + w;
            r = u;
        }
        else
        {
            l = u;
            r = u + w;
        }
        float t;
        float b;
        if (m_bFlipV)
        {
            t = v + h;
            b = v;
        }
        else
        {
            t = v;
            b = v + h;
        }
        // Pixels become 0..1 coordinates: u 64 and w 32 on a 256-wide texture give 0.25 and 0.375
        // for the left and right edges.
        m_Buf_TexCrd[0] = l / m_Tex.Width;
        m_Buf_TexCrd[1] = t / m_Tex.Height;
        m_Buf_TexCrd[2] = r / m_Tex.Width;
        m_Buf_TexCrd[3] = t / m_Tex.Height;
        m_Buf_TexCrd[4] = l / m_Tex.Width;
        m_Buf_TexCrd[5] = b / m_Tex.Height;
        m_Buf_TexCrd[6] = r / m_Tex.Width;
        m_Buf_TexCrd[7] = b / m_Tex.Height;
        m_VtxBuf.SetVertices(1, m_Buf_TexCrd);
    }
    public override void setColor(float r, float g, float b, float a){
        base.setColor(r, g, b, a);

        setupColor();
    }
    public override void setAlpha(float a){
        base.setAlpha(a);

        setupColor();
    }
    //----------------------------------------------
    private void setupVertex(){
        // Example: a size of 64 by 32 with centre (32, 16) puts the corners from (-32, -16) to
        // (32, 16), so the quad is centred on m_Pos; with centre (0, 0) its top-left corner sits
        // at m_Pos.
        m_Buf_Vtx[0] = -m_RotateCenter.X;
        m_Buf_Vtx[1] = -m_RotateCenter.Y;
        m_Buf_Vtx[2] = 0;
        m_Buf_Vtx[3] = -m_RotateCenter.X + m_Size.X;
        m_Buf_Vtx[4] = -m_RotateCenter.Y;
        m_Buf_Vtx[5] = 0;
        m_Buf_Vtx[6] = -m_RotateCenter.X;
        m_Buf_Vtx[7] = -m_RotateCenter.Y + m_Size.Y;
        m_Buf_Vtx[8] = 0;
        m_Buf_Vtx[9] = -m_RotateCenter.X + m_Size.X;
        m_Buf_Vtx[10] = -m_RotateCenter.Y + m_Size.Y;
        m_Buf_Vtx[11] = 0;

        m_VtxBuf.SetVertices(0, m_Buf_Vtx);
    }
    private void setupColor(){
        for (int i = 0; i < 4; i++)
        {
            // Every vertex gets the same colour, with alpha scaled by m_Alpha.
            m_Buf_Color[(i * 4) + 0] = m_Color.R;
            m_Buf_Color[(i * 4) + 1] = m_Color.G;
            m_Buf_Color[(i * 4) + 2] = m_Color.B;
            m_Buf_Color[(i * 4) + 3] = m_Color.A * m_Alpha;
        }
        m_VtxBuf.SetVertices(2, m_Buf_Color);
    }
}
