/*
 * Holds one set of collision shapes: box, circle and capsule arrays sized at construction, a type
 * that selects which array the tests read, a count m_Num of entries in use, and a bounding box
 * derived from them. The constructor only allocates the arrays. Callers set m_Type and m_Num and
 * fill the entries before TelvefenCollision tests or createBoundingBox read them.
 */
using System;
using Sce.PlayStation.Core;

public class TelvefenCollisionData : IDisposable
{
	//----------------
	public enum					Type
	{
		Invalid		= -1,
		Box,
		Circle,
		Line,
		Capsule,
		Num
	};

	/// <summary>
	/// Number of entries in use in the array chosen by m_Type, and it must not exceed that array's
	/// length. The constructor leaves it at 0, so the m_Num-based tests find nothing until it is
	/// set.
	/// </summary>
	public int					m_Num;
	public TelvefenBoxEx[]			m_Box	= null;
	public TelvefenCircle[]			m_Circle = null;
	public TelvefenCapsule[]			m_Capsule = null;

	public Type					m_Type = Type.Invalid;

	/// <summary>
	/// Filled by createBoundingBox. Dispose sets it to null, after which createBoundingBox throws
	/// NullReferenceException.
	/// </summary>
	public TelvefenBoxEx				m_BoudingBox;

	/// <summary>
	/// When set, TelvefenCollision uses its move vector to choose the sign of the push-out depth.
	/// </summary>
	public ObjectBase			m_Object = null;// なぜか入っているオブジェクト

	// コンストラクタ
	public TelvefenCollisionData( int num_box, int num_circle, int num_capsule )
	{
		// A count of 0 or less leaves that array null.
		if ( num_box > 0 ) {
			m_Box = new TelvefenBoxEx[num_box];
			for( int i = 0; i < m_Box.Length; i++ ){
				m_Box[i] = new TelvefenBoxEx();
			}
		}
		if ( num_circle > 0 ) {
			m_Circle = new TelvefenCircle[num_circle];
			for( int i = 0; i < m_Circle.Length; i++ ){
				m_Circle[i] = new TelvefenCircle();
			}
		}
		if ( num_capsule > 0 ) {
			m_Capsule = new TelvefenCapsule[num_capsule];
			for( int i = 0; i < m_Capsule.Length; i++ ){
				m_Capsule[i] = new TelvefenCapsule();
			}
		}

		m_BoudingBox = new TelvefenBoxEx();
	}

	// デストラクタ
	public void Dispose()
	{
		if ( m_Box != null ) {
			for( int i = 0; i < m_Box.Length; i++ ){
				m_Box[i] = null;
			}
			m_Box = null;
		}
		if ( m_Circle != null ) {
			for( int i = 0; i < m_Circle.Length; i++ ){
				m_Circle[i] = null;
			}
			m_Circle = null;
		}
		if ( m_Capsule != null ) {
			for( int i = 0; i < m_Capsule.Length; i++ ){
				m_Capsule[i] = null;
			}
			m_Capsule = null;
		}
		m_BoudingBox = null;
	}

	//--------------------------

	public void	 createBoundingBox()
	{
		// The sentinels start inverted so that the first entry replaces them. For Line, for
		// Invalid, or when m_Num is 0, nothing replaces them, and w and h come out as negative
		// infinity.
		float	minX = float.MaxValue;
		float	minY = float.MaxValue;
		float	maxX = float.MinValue;
		float	maxY = float.MinValue;

		switch( m_Type ){
		case Type.Box:
			for( int i = 0; i < m_Num; i++ ){
				minX = Math.Min( minX, m_Box[i].x );
				minY = Math.Min( minY, m_Box[i].y );
				maxX = Math.Max( maxX, m_Box[i].x+m_Box[i].w );
				maxY = Math.Max( maxY, m_Box[i].y+m_Box[i].h );
			}
			break;
		case Type.Circle:
			for( int i = 0; i < m_Num; i++ ){
				TelvefenCircle	circle = m_Circle[i];
				minX = Math.Min( minX, circle.x-circle.r );
				minY = Math.Min( minY, circle.y-circle.r );
				maxX = Math.Max( maxX, circle.x+circle.r );
				maxY = Math.Max( maxY, circle.y+circle.r );
			}
			break;
		case Type.Capsule:
			for( int i = 0; i < m_Num; i++ ){
				TelvefenCapsule capsule = m_Capsule[i];
				// Each endpoint is padded by the full thick on every side.
				minX = Math.Min( minX, capsule.x0-capsule.thick );
				minX = Math.Min( minX, capsule.x1-capsule.thick );
				minY = Math.Min( minY, capsule.y0-capsule.thick );
				minY = Math.Min( minY, capsule.y1-capsule.thick );
				maxX = Math.Max( maxX, capsule.x0+capsule.thick );
				maxX = Math.Max( maxX, capsule.x1+capsule.thick );
				maxY = Math.Max( maxY, capsule.y0+capsule.thick );
				maxY = Math.Max( maxY, capsule.y1+capsule.thick );
			}
			break;
		}
		m_BoudingBox.x = minX;
		m_BoudingBox.y = minY;
		m_BoudingBox.w = maxX - minX;
		m_BoudingBox.h = maxY - minY;
	}
}
