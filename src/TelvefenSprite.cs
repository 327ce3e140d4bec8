/*
 * Base sprite that holds a texture, shader, position, size, colour, alpha and flip state for
 * subclasses to draw. The texture comes either from a TelvefenTextureMan handle or from a
 * Texture2D passed in directly. The base class itself renders nothing, and its rotation and
 * texture-coordinate setters do nothing; subclasses override them.
 */
using Sce.PlayStation.Core ;
using Sce.PlayStation.Core.Graphics ;

public class TelvefenSprite
{
	protected bool m_bFlipH;
	protected bool m_bFlipV;
	protected Texture2D m_Tex;
	protected ShaderProgram m_ShaderProgram;
	protected Vector3 m_Pos = new Vector3();
	protected Vector2 m_Size = new Vector2();
	protected Vector4 m_Color = new Vector4();
	protected float m_Alpha = 1.0f;
	protected int m_hTex = -1;
	
	public TelvefenSprite()
	{
		m_Pos.X = 0;
		m_Pos.Y = 0;
		m_Pos.Z = 0;
		// Every sprite starts with the Sprite_App_TexA program; setShaderProgram replaces it.
		m_ShaderProgram = TelvefenGraphics.getShaderProgram(ShaderProgramID.Sprite_App_TexA);
	}
	
	/// <summary>
	/// Keeps both the handle and its Texture2D. Releasing that handle in TelvefenTextureMan leaves m_Tex
	/// pointing at a disposed texture.
	/// </summary>
	public virtual void onInit(int hTex)
	{
		m_hTex = hTex;
		m_Tex = TelvefenTextureMan.getTexture(m_hTex).getTexture2D();
	}
	
	/// <summary>
	/// The handle is -1 because this texture does not belong to the TelvefenTextureMan pool.
	/// </summary>
	public virtual void onInit(Texture2D tex)
	{
		m_hTex = -1;
		m_Tex = tex;
	}

	public virtual void onExit()
	{
		m_hTex = -1;
		m_Tex = null;
	}
	
	/// <summary>
	/// Empty here; a subclass provides the drawing, and that drawing runs through onRender(x, y) as
	/// well.
	/// </summary>
	public virtual void onRender()
	{
	}
	
	/// <summary>
	/// Stores the position first, then uses virtual dispatch so the subclass draws at the new
	/// place.
	/// </summary>
	public virtual void onRender(float x, float y)
	{
		m_Pos.X = x;
		m_Pos.Y = y;
		m_Pos.Z = 0;
		
		onRender();
	}
	
	public virtual void setPos(float x, float y)
	{
		m_Pos.X = x;
		m_Pos.Y = y;
		m_Pos.Z = 0;
	}
	
	public virtual void setPos(float x, float y, float z)
	{
		m_Pos.X = x;
		m_Pos.Y = y;
		m_Pos.Z = z;
	}
	
	public virtual void setPos(Vector2 pos)
	{
		m_Pos.X = pos.X;
		m_Pos.Y = pos.Y;
		m_Pos.Z = 0;
	}
	
	public virtual void setPos(Vector3 pos)
	{
		m_Pos.X = pos.X;
		m_Pos.Y = pos.Y;
		m_Pos.Z = pos.Z;
	}

	public virtual void setSize(float w, float h)
	{
		m_Size.X = w;
		m_Size.Y = h;
	}
	
	/// <summary>
	/// The rotation and texture-coordinate setters below are no-ops in this base class.
	/// </summary>
	public virtual void setRotateCenter(float x, float y, float z)
	{
	}
	
	public virtual void setRotateCenter(Vector3 pos)
	{
	}
	
	public virtual void setRotateX(float rot)
	{
	}
	
	public virtual void setRotateY(float rot)
	{
	}
	
	public virtual void setRotateZ(float rot)
	{
	}
	
	public virtual void setRotateAxis(float rot, float axis_x, float axis_y, float axis_z)
	{
	}
	
	public virtual void setTexCoord(float u, float v, float w, float h)
	{
	}
	
	/// <summary>
	/// The colour is stored as X, Y, Z, W for r, g, b, a; m_Alpha is kept separately.
	/// </summary>
	public virtual void setColor(float r, float g, float b, float a)
	{
		m_Color.X = r;
		m_Color.Y = g;
		m_Color.Z = b;
		m_Color.W = a;
	}
	
	public virtual void setAlpha(float a)
	{
		m_Alpha = a;
	}
	
	public virtual void setFlip(bool bFlipH, bool bFlipV)
	{
		m_bFlipH = bFlipH;
		m_bFlipV = bFlipV;
	}
	
	public virtual void setShaderProgram(ShaderProgram sp)
	{
		m_ShaderProgram = sp;
	}
}
