/*
 * Base class for UI elements. It holds a parent link, an ID, a position and offset, alpha, color
 * and a validity flag, each with a virtual accessor that subclasses can override. onInit sets the
 * color and marks the object initialized, and onExit clears that mark. Cursor actions and the busy
 * check do nothing here and report false.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;

public class TelvefenUiObjectBase
{
	protected TelvefenUiObjectBase			m_Parent;

	protected bool						m_bInit;

	protected int							m_ObjectID = -1;

	protected Vector2						m_Pos = new Vector2();
	protected Vector2						m_PosOffset = new Vector2();
	protected float							m_Alpha = 1.0f;
	protected Vector4						m_Color = new Vector4();
	protected bool							m_bValid = true;

	//コンストラクタ
	public TelvefenUiObjectBase( TelvefenUiObjectBase parent, int obj_id )
	{
		m_ObjectID = obj_id;
		m_Parent     = parent;
	}

	//処理用
	public virtual void 	onInit()
	{
		// Color channels use a 0–255 scale here, while m_Alpha is kept separately and defaults to
		// 1.0.
		m_Color.R = 255.0f;
		m_Color.G = 255.0f;
		m_Color.B = 255.0f;
		m_Color.A = 255.0f;

		m_bInit = true;
	}
	public virtual void 	onExit()
	{
		// A second onExit, or an onExit without a prior onInit, returns early.
		if( !m_bInit ){
			return;
		}

		m_bInit = false;
	}


	public virtual void 	onUpdate(){ }

	public virtual void 	onRender(){ }

	//--
	public virtual bool 	startAction_MoveCursor( int dir_type, bool bNow ){ return false; }
	public virtual bool 	startAction_SetCursor( int cursor, bool bChild, bool bNow ){ return false; }
	public virtual bool 	startAction_SetCursorRelative( int index, bool bChild, bool bNow ){ return false; }

	public virtual void 	setObjectID( int val ) { m_ObjectID = val; }
	public virtual int 	getObjectID()	{ return m_ObjectID; }

	public virtual void 	setPos( float x, float y ) { m_Pos.X = x; m_Pos.Y = y; }
	/// <summary>
	/// Vector2 and Vector4 are structs, so these getters return copies; changing the result does
	/// not move or recolor the object.
	/// </summary>
	public virtual Vector2			getPos() { return m_Pos; }

	public virtual void 	setPosOffset( float x, float y ) { m_PosOffset.X = x; m_PosOffset.Y = y; }
	public virtual Vector2			getPosOffset() { return m_PosOffset; }

	public virtual void 	setAlpha( float alpha )	{ m_Alpha = alpha; }
	public virtual float 	getAlpha()					{ return m_Alpha; }
	
	public virtual void 	setColor( Vector4 color ) { m_Color.R = color.R;m_Color.G = color.G;m_Color.B = color.B;m_Color.A = color.A; }
	public virtual Vector4			getColor() { return m_Color; }

	public virtual void 	setValid( bool val ) { m_bValid = val; }
	public virtual bool 	isValid() { return m_bValid; }

	public virtual bool 	isBusyUI( bool bChild ) { return false; }
}
