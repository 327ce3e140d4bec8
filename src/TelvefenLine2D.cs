/*
 * Keeps a fixed-capacity 2D polyline and maps a distance along it to a point on it.
 * TelvefenLineBase2D holds the capacity, the segment lengths and the ready flag, and gives empty
 * virtual defaults. TelvefenLine2D stores the points in a TelvefenVector2Array and fills those
 * defaults in. Points are added or edited first, then calc() must run so the lengths match them.
 * getCtrlPointFromLength turns a distance into a fractional index with getIndexF, then
 * interpolates that index with getCtrlPointFromIndexF.
 */
using System;
using Sce.PlayStation.Core;


// 2D線クラス
public class TelvefenLineBase2D : IDisposable {
	protected int	m_CtrlPointNum;
	protected int	m_UseCtrlPointNum;
	/// <summary>
	/// m_Length[i] is the length of the segment from point i to point i+1, so the slot for the last
	/// used point stays 0.
	/// </summary>
	protected float[]	m_Length;
	protected float	m_TotalLength;
	protected bool	m_bReady;

	public TelvefenLineBase2D( int num_ctrl ) {
		m_CtrlPointNum = num_ctrl;
		m_Length = new float[ num_ctrl ];
	}
	public virtual void Dispose() {
		m_Length = null;
	}
	public virtual void clear() {
		m_UseCtrlPointNum = 0;
		for ( int i=0; i<m_Length.Length; i++ ) {
			m_Length[i] = 0;
		}
		m_TotalLength = 0;
		// Only calc() sets this back to true; adding, moving or removing points leaves it as it
		// is.
		m_bReady = false;
	}
	public virtual void calc() {
	}
	public virtual void addCtrlPoint( float x, float y) {
	}
	public virtual void setCtrlPointTail( float x, float y) {
	}
	public virtual void removeCtrlPoint() {
	}
	public virtual void getCtrlPointFromIndex( ref Vector2 rCP, int idx ) {
	}
	public virtual void getCtrlPointFromIndexF( ref Vector2 rCP, float idx_f ) {
	}
	public void getCtrlPointFromLength( ref Vector2 rCP, float len ) {
		float idx_f = getIndexF( len );
		getCtrlPointFromIndexF( ref rCP, idx_f );
	}
	public virtual float getIndexF( float len ) {
		return 0f;
	}

	public float getLength( int idx ) {
		if ( idx < 0 ) {		return 0f;	}
		if ( idx >= m_UseCtrlPointNum ) {		return 0f;	}
		return m_Length[idx];
	}
	public float getTotalLength( int idx ) {
		if ( idx < 0 ) {		return 0f;	}
		if ( idx >= m_UseCtrlPointNum ) {		return 0f;	}

		// Sums the segments before idx, which gives the distance along the line to point idx; idx
		// 0 gives 0.
		float	tmp = 0;
		for ( int i=0; i<idx; i++ ) {
			tmp += m_Length[i];
		}
		return tmp;
	}
	public float getTotalLength() {		return m_TotalLength;	}

	public int getCtrlPointNum() {		return m_CtrlPointNum;	}
	public int getUseCtrlPointNum() {		return m_UseCtrlPointNum;	}

	public bool isReady() {		return m_bReady;	}
}


public class TelvefenLine2D : TelvefenLineBase2D {
	private TelvefenVector2Array	m_CtrlPointArray;

	public TelvefenLine2D( int num_ctrl ) : base( num_ctrl ) {
		this.m_CtrlPointArray = new TelvefenVector2Array( num_ctrl );
	}
	public override void Dispose() {
		m_CtrlPointArray.Dispose();
		m_CtrlPointArray = null;
	}
	public override void clear() {
		m_CtrlPointArray.clear();
		base.clear();
	}

	/// <summary>
	/// Recomputes each segment as the Euclidean distance between neighbouring points and adds it
	/// into m_TotalLength. With fewer than two points all lengths stay 0, but the line is still
	/// marked ready.
	/// </summary>
	public override void calc() {
		float	a, b;
		for ( int i=0; i<m_Length.Length; i++ ) {
			m_Length[i] = 0;
		}
		m_TotalLength = 0;

		if ( m_UseCtrlPointNum >= 2 ) {
			for ( int i=0; i<(m_UseCtrlPointNum-1); i++ ) {
				a = FMath.Abs( m_CtrlPointArray.vec[i+1].X - m_CtrlPointArray.vec[i].X );
				b = FMath.Abs( m_CtrlPointArray.vec[i+1].Y - m_CtrlPointArray.vec[i].Y );
				m_Length[i] = FMath.Sqrt( a * a + b * b );
				m_TotalLength += m_Length[i];
			}
		}
		m_bReady = true;
	}

	public override void addCtrlPoint( float x, float y) {
		// Points past the capacity given to the constructor are dropped without notice.
		if ( m_UseCtrlPointNum >= m_CtrlPointNum ) {	return;	}
		m_CtrlPointArray.vec[m_UseCtrlPointNum].X = x;
		m_CtrlPointArray.vec[m_UseCtrlPointNum].Y = y;
		m_UseCtrlPointNum++;
	}
	public override void setCtrlPointTail( float x, float y) {
		if ( m_UseCtrlPointNum <= 0 ) {	return;	}
		m_CtrlPointArray.vec[m_UseCtrlPointNum-1].X = x;
		m_CtrlPointArray.vec[m_UseCtrlPointNum-1].Y = y;
	}
	public override void removeCtrlPoint() {
		if ( m_UseCtrlPointNum <= 0 ) {	return;	}
		m_UseCtrlPointNum--;
		m_CtrlPointArray.vec[m_UseCtrlPointNum].X = 0;
		m_CtrlPointArray.vec[m_UseCtrlPointNum].Y = 0;
	}

	public override void getCtrlPointFromIndex( ref Vector2 rCP, int idx ) {
		// Out-of-range indices clamp to the first or the last used point.
		if ( idx < 0 ) {		idx = 0;	}
		else if ( idx >= m_UseCtrlPointNum ) {		idx = m_UseCtrlPointNum - 1;	}
		rCP.X = m_CtrlPointArray.vec[idx].X;
		rCP.Y = m_CtrlPointArray.vec[idx].Y;
	}

	public override void getCtrlPointFromIndexF( ref Vector2 rCP, float idx_f ) {
		int	idx = (int)idx_f;
		if ( ( idx < 0 )||( idx_f == 0f ) ) {
			rCP.X = m_CtrlPointArray.vec[0].X;
			rCP.Y = m_CtrlPointArray.vec[0].Y;
			return;
		} else if ( idx >= m_UseCtrlPointNum - 1 ) {
			rCP.X = m_CtrlPointArray.vec[m_UseCtrlPointNum-1].X;
			rCP.Y = m_CtrlPointArray.vec[m_UseCtrlPointNum-1].Y;
			return;
		}

		// The fractional part is the blend weight between point idx and point idx+1. For idx_f 1.5
		// on points (3,4) and (3,10) the result is (3,7).
		float	rate = idx_f - idx;
		float	x0, y0, x1, y1;
		x0 = m_CtrlPointArray.vec[idx  ].X;
		y0 = m_CtrlPointArray.vec[idx  ].Y;
		x1 = m_CtrlPointArray.vec[idx+1].X;
		y1 = m_CtrlPointArray.vec[idx+1].Y;
		rCP.X = x0 + (x1 - x0) * rate;
		rCP.Y = y0 + (y1 - y0) * rate;
	}

	/// <summary>
	/// Walks the segments, subtracting each length until the remaining distance fits inside one.
	/// Example: points (0,0),(3,4),(3,10) give lengths 5 and 6; len 8 passes segment 0, leaves 3,
	/// and returns 1 + 3/6 = 1.5. Distances at or beyond m_TotalLength give the last index.
	/// </summary>
	public override float getIndexF( float len ) {
		float idx_f = 0f;
		if ( len <= 0f ) {
			idx_f = 0f;
		} else if ( len >= m_TotalLength ) {
			idx_f = (m_UseCtrlPointNum-1);
		} else {
			for ( int i=0; i<(m_UseCtrlPointNum-1); i++ ) {
				if ( len <= m_Length[i] ) {
					idx_f = i + ( len / m_Length[i] );
					break;
				} else {
					len -= m_Length[i];
				}
			}
		}
		return idx_f;
	}

	/// <summary>
	/// Returns the live point storage, so writes through it change the line without updating the
	/// lengths until calc() runs.
	/// </summary>
	public TelvefenVector2Array	getCtrlPointArray() {		return m_CtrlPointArray;	}
}
