/*
 * Fits a 2D curve through control points by keeping one cubic spline for X and one for Y in two
 * TelvefenSplineData objects, which always receive the same adds, removals and tail edits. After
 * the points change, calc must run. It solves both splines, measures each segment by summing short
 * chords, and caches 64 sampled positions per control point. Position lookups then blend linearly
 * between those cached samples. getIndexF walks the cached chord lengths to turn a distance along
 * the curve into a fractional control-point index.
 */
using System;
using Sce.PlayStation.Core;

//splinedataの2次元化バージョン
public class TelvefenSpline2D : TelvefenLineBase2D
{
	/// <summary>
	/// Each segment is sampled at parameter steps of 1/64; this count sizes both cached arrays in
	/// InterpolateData.
	/// </summary>
	private const int				INTERPOLATE_POINT_NUM = 64;

	private TelvefenSplineData			m_Data_X;
	private TelvefenSplineData			m_Data_Y;

	/// <summary>
	/// One entry per control-point slot; entry i holds the chord lengths and sampled positions for
	/// the stretch of curve starting at control point i.
	/// </summary>
	private InterpolateData[]		m_InterpolateData;

	private class InterpolateData
	{
		/// <summary>
		/// Chord length between samples j and j+1 of this segment; calc fills indices 0 to 62 and
		/// leaves 63 at zero.
		/// </summary>
		public float[]				m_Length;
		/// <summary>
		/// Curve positions at t = i + j/64 for j = 0 to 63, where i is this entry's index.
		/// </summary>
		public TelvefenVector2Array		m_PointArray;
	}

	//コンストラクタ
	public TelvefenSpline2D( int num_ctrl ) : base( num_ctrl )
	{
		m_Data_X = new TelvefenSplineData( num_ctrl );
		m_Data_Y = new TelvefenSplineData( num_ctrl );

		m_InterpolateData = new InterpolateData[num_ctrl];
		for( int  i = 0;  i < m_InterpolateData.Length;  ++i ){
			m_InterpolateData[i] = new InterpolateData();
			m_InterpolateData[i].m_Length = new float[INTERPOLATE_POINT_NUM];
			for( int j = 0;  j < m_InterpolateData[i].m_Length.Length;  ++j ){
				m_InterpolateData[i].m_Length[j] = 0.0f;
			}
			m_InterpolateData[i].m_PointArray = new TelvefenVector2Array( INTERPOLATE_POINT_NUM );
			for( int j = 0;  j < m_InterpolateData[i].m_PointArray.vec.Length;  ++j ){
				m_InterpolateData[i].m_PointArray.vec[j].X = 0.0f;
				m_InterpolateData[i].m_PointArray.vec[j].Y = 0.0f;
			} 
		}
	}

	/// <summary>
	/// Releases only the two coordinate splines; later calls that use them throw
	/// NullReferenceException.
	/// </summary>
	public override void Dispose()
	{
		m_Data_X.Dispose();
		m_Data_X = null;
		m_Data_Y.Dispose();
		m_Data_Y = null;
	}

	/// <summary>
	/// Empties both coordinate splines, then lets the base class reset its own state.
	/// </summary>
	public override void clear()
	{
		m_Data_X.clear();
		m_Data_Y.clear();

		base.clear();
	}

	//計算
	public override void calc()
	{
		//初期化
		if( m_UseCtrlPointNum >= 2 ){
			// Solving needs at least two points; with fewer, the coefficients are left as they
			// were and no lengths or samples are rebuilt.
			m_Data_X.calc();
			m_Data_Y.calc();
		}

		//------
		// 再計算
		//------
		float x1, y1;
		float t3, t2;
		float giga_x, giga_y;

		//長さ初期化
		for( int i = 0;  i < m_Length.Length;  ++i ){
			m_Length[i] = 0.0f;
		}
		// Lengths are rebuilt from zero on each call, so with fewer than two points the total
		// length reports 0.
		m_TotalLength = 0.0f;
		if( m_UseCtrlPointNum >= 2 ){
			// One pass per segment between consecutive used points; x1 and y1 start at the
			// segment's control point.
			for( int  i = 0;  i < m_UseCtrlPointNum - 1;  ++i ){
				//用途部分を取得
				x1    = m_Data_X.getValueFromIndex( i );
				y1    = m_Data_Y.getValueFromIndex( i );

				//移動量格納用
				giga_x = 0.0f;
				giga_y = 0.0f;

				//64等分して計算
				for( int j = 0;  j < ( INTERPOLATE_POINT_NUM - 1 );  ++j ){
					//間の値を取得
					t2    = (float)( i + (float)( j + 1) / INTERPOLATE_POINT_NUM );
					// t2 steps from i + 1/64 up to i + 63/64, so for i = 1 and j = 31 it is 1.5.
					// Each chord runs from the previous sample to t2, and the last chord measured
					// ends at i + 63/64.
					t3    = m_Data_X.getValueFromIndexF( t2 );
					giga_x = FMath.Abs(t3 - x1);
					x1   = t3;

					t3    = m_Data_Y.getValueFromIndexF( t2 );
					giga_y = FMath.Abs(t3 - y1);
					y1   = t3;

					//長さを求める
					m_InterpolateData[i].m_Length[j] = FMath.Sqrt( giga_x * giga_x + giga_y * giga_y );

					//区画ごと長さも更新
					m_Length[i] += m_InterpolateData[i].m_Length[j];
				}
				//ライン全体の長さも更新
				m_TotalLength += m_Length[i];
			}

			// Samples are cached for every used point, including the last. There the index is the
			// final one, whose b, c and d are zero, so all 64 samples equal that control point.
			for( int  i = 0;  i < m_UseCtrlPointNum;  ++i ){
				for( int  j = 0;  j < INTERPOLATE_POINT_NUM;  ++j ){
					t2 = (float)( i + (float)( j ) / INTERPOLATE_POINT_NUM );
					m_InterpolateData[i].m_PointArray.vec[j].X = m_Data_X.getValueFromIndexF( t2 );
					m_InterpolateData[i].m_PointArray.vec[j].Y = m_Data_Y.getValueFromIndexF( t2 );
				}
			}
		}

		// Marks the cached data as built, even when fewer than two points skipped the solve.
		m_bReady = true;
	}

	//制御点を追加
	public override void addCtrlPoint( float x, float y )
	{
		// Points beyond the capacity given to the constructor are silently dropped.
		if( m_UseCtrlPointNum >= m_CtrlPointNum ){
			return;
		}

		// Only raw values change here; calc must run again before lengths or lookups reflect the
		// new point.
		m_Data_X.addValue( x );
		m_Data_Y.addValue( y );

		m_UseCtrlPointNum++;
	}

	/// <summary>
	/// Overwrites the last point's coordinates without changing the count; cached samples and
	/// lengths stay as they were until calc runs.
	/// </summary>
	public override void setCtrlPointTail( float x, float y )
	{
		if( m_UseCtrlPointNum <= 0 ){
			return;
		}

		m_Data_X.setValueTail( x );
		m_Data_Y.setValueTail( y );
	}

	//制御点を削除
	public override void removeCtrlPoint()
	{
		if( m_UseCtrlPointNum <= 0 ){
			return;
		}

		// Drops the most recent point from both coordinates, keeping their counts equal.
		m_Data_X.removeValue();
		m_Data_Y.removeValue();

		m_UseCtrlPointNum--;
	}

	//座標取得
	public override void getCtrlPointFromIndex( ref Vector2 rCP, int idx )
	{
		//制御点が１点しかないとき
		if( m_UseCtrlPointNum == 1 ){
			// With a single point no segment samples exist, so the raw point is read through the
			// one-point branch of getCtrlPointFromIndexF.
			getCtrlPointFromIndexF( ref rCP, 0 );
			return;
		}

		// Sample 0 of segment idx lies at t = idx, where the spline passes exactly through control
		// point idx, so this returns that point as of the last calc.
		rCP.X = m_InterpolateData[idx].m_PointArray.vec[0].X;
		rCP.Y = m_InterpolateData[idx].m_PointArray.vec[0].Y;
	}

	public override void getCtrlPointFromIndexF( ref Vector2 rCP, float idx_f )
	{
		//制御点が１点しかないとき
		if( m_UseCtrlPointNum == 1 ){
            rCP.X = m_Data_X.getValueFromIndex( 0 );
            rCP.Y = m_Data_Y.getValueFromIndex( 0 );
			return;
		}

		//インデックス取得
		int   idx = (int)idx_f;
		// Example: idx_f = 1.99 gives idx 1 and fra 63.36, so idx_y is 63 and fra_y is 0.36.
		float fra = ( idx_f - idx) * INTERPOLATE_POINT_NUM;			//区画の中での値

		//補間データ用	
		int   idx_y = (int)fra;										//区画の値を整数化
		float fra_y = fra - idx_y;

		//値取得
		Vector2  vec0;
		Vector2  vec1;

		//音符の値取得
		vec0 = m_InterpolateData[idx].m_PointArray.vec[idx_y];
		// Past the last sample of a segment, sample 0 of the next segment closes the gap; in the
		// example that is segment 2's first sample.
		if( ( idx_y + 1 ) < INTERPOLATE_POINT_NUM ){
			vec1 = m_InterpolateData[idx].m_PointArray.vec[idx_y + 1];
		}else{
			vec1 = m_InterpolateData[idx + 1].m_PointArray.vec[0];
		}


		// When fra_y is 0, for example at whole or 1/64 steps, the sample itself is returned
		// without blending.
		if( fra_y <= 0 ){
			rCP.X = vec0.X;
			rCP.Y = vec0.Y;
			return;
		}
		if( fra_y >= 1 ){
			rCP.X = vec1.X;
			rCP.Y = vec1.Y;
			return;
		}

		// Otherwise blend linearly; in the example the result lies 36% of the way from sample 63
		// to the next control point.
		rCP.X = vec0.X + ( vec1.X - vec0.X ) * fra_y;
		rCP.Y = vec0.Y + ( vec1.Y - vec0.Y ) * fra_y;
	}

	//指定の長さに相当するインデックスを返す
	public override float getIndexF( float len )
	{
		float output = 0;

		// Distances at or below zero map to index 0, and distances at or beyond the total map to
		// the last used index.
		if( len <= 0 ){
			output = 0.0f;
		}else if( len >= m_TotalLength ){
			output = m_UseCtrlPointNum - 1;
		}else{
			// Whole segment lengths are subtracted until the remaining distance fits inside
			// segment i.
			for( int  i = 0;  i < m_UseCtrlPointNum - 1;  ++i ){
				if( len <= m_Length[i] ){
					//区画の範囲内
					for( int  j = 0;  j < ( INTERPOLATE_POINT_NUM - 1 );  ++j ){
						// Within that segment, chord lengths are subtracted until the remainder
						// fits chord j. The result is i + j/63 plus the remainder divided by 64
						// times the chord. Example: chords of length 1 and len 2.5 in segment 0
						// leave 0.5 at j = 2, giving 2/63 + 0.5/64 ≈ 0.039.
						if( len <= m_InterpolateData[i].m_Length[j] ){
							//出力値を決定
							output = i + (float)j / (float)( INTERPOLATE_POINT_NUM - 1 ) + len / ( m_InterpolateData[i].m_Length[j] * (float)INTERPOLATE_POINT_NUM );
							break;
						}
						//値を消す
						else{
							len -= m_InterpolateData[i].m_Length[j];
						}
					}
					// Once the containing segment has been handled, the outer loop stops.
					break;
				}

				//値を消す
				len -= m_Length[i];
			}
		}

		return output;
	}
}

//スプライン式の数値を求めるクラス
public class TelvefenSplineData : IDisposable
{
	private int			m_CtrlPointNum;		//制御点の数
	private int			m_UseCtrlPointNum;	//使用中の制御点数

	private float[]		m_Value;			//制御点
	/// <summary>
	/// Per-segment cubic coefficients: segment i evaluates as m_Value[i] + b·f + c·f² + d·f³. w
	/// holds the elimination factors used while solving for c.
	/// </summary>
	private float[]		b;
	private float[]		c;
	private float[]		d;
	private float[]		w;

	//コンストラクタ
	public TelvefenSplineData( int num_ctrl )
	{
		m_CtrlPointNum    = num_ctrl;
		m_UseCtrlPointNum = 0;

		m_Value = new float[ m_CtrlPointNum + 1 ];
		b       = new float[ m_CtrlPointNum + 1 ];
		c       = new float[ m_CtrlPointNum + 1 ];
		d       = new float[ m_CtrlPointNum + 1 ];
		w       = new float[ m_CtrlPointNum + 1 ];
	}

	/// <summary>
	/// Drops the arrays; any later call that indexes them throws.
	/// </summary>
	public void Dispose()
	{
		m_Value = null;
		b       = null;
		c       = null;
		d       = null;
		w       = null;
	}

	//初期化
	public void clear()
	{
		m_UseCtrlPointNum = 0;
		for( int  i = 0;  i < m_Value.Length;  ++i ){
			m_Value[ i ] = 0.0f;
		}
		for( int  i = 0;  i < b.Length;  ++i ){
			b[ i ] = 0.0f;
		}
		for( int  i = 0;  i < c.Length;  ++i ){
			c[ i ] = 0.0f;
		}
		for( int  i = 0;  i < d.Length;  ++i ){
			d[ i ] = 0.0f;
		}
		for( int  i = 0;  i < w.Length;  ++i ){
			w[ i ] = 0.0f;
		}
	}

	//制御点を追加
	public void addValue( float val )
	{
		if( m_UseCtrlPointNum >= m_CtrlPointNum ){
			return;
		}

		m_Value[ m_UseCtrlPointNum ] = val;

		m_UseCtrlPointNum++;
	}

	public void setValueTail( float val )
	{
		if( m_UseCtrlPointNum <= 0 ){
			return;
		}
		m_Value[ m_UseCtrlPointNum - 1 ] = val;
	}

	//制御点を削除
	public void removeValue()
	{
		if( m_UseCtrlPointNum <= 0 ){
			return;
		}

		// Only the last value can be removed; its slot is zeroed, but the coefficients keep their
		// old values until calc runs.
		m_UseCtrlPointNum--;
		m_Value[ m_UseCtrlPointNum ] = 0;
	}

	//計算
	public void calc()
	{
		int		i;

		//初期化
		int		n = m_UseCtrlPointNum - 1;			//インデックスの最大値

		// n is the last used index. With a parameter spacing of 1 this solves a natural cubic
		// spline, so c is fixed to 0 at both ends. It needs at least two values, and
		// TelvefenSpline2D only calls it with two or more.
		c[ 0 ] = c[ n ] = 0.0f;
	    for( i = 1 ; i < n ; i++ ){
	        // Right-hand side of the tridiagonal system, whose rows have 1, 4, 1 on and beside the
	        // diagonal.
	        c[ i ] = 3 * ( m_Value[ i - 1 ] - 2 * m_Value[ i ] + m_Value[ i + 1 ] );
	    }

	    w[ 0 ] = 0.0f;
		float   p;
	    for( i = 1 ; i < n ; i++ ){
			// Forward elimination reduces each diagonal 4 by the previous factor: p is 4, then
			// 3.75, then about 3.733.
			p = 4 - w[ i - 1 ];
	        c[ i ] = ( c[ i ] - c[ i - 1 ] ) / p;
	        w[ i ] = 1.0F / p;
	    }

	    // Back substitution from the right end fills in the final c values.
	    for( i = n-1 ; i > 0 ; i-- ){
	        c[ i ] = c[ i ] - c[ i + 1 ] * w[ i ];
	    }

	    // The last point starts no segment, so its b and d are zero. With c[n] also zero,
	    // evaluating at index n returns m_Value[n] for any fraction.
	    b[ n ] = d[ n ] = 0.0F;
	    for( i = 0 ; i < n ; i++ ){
	        // d makes the quadratic term move from c[i] to c[i+1] across the segment, and b makes
	        // the cubic reach m_Value[i+1] at f = 1.
	        d[ i ] = ( c[ i + 1 ] - c[ i ] ) / 3;
	        b[ i ] = m_Value[ i + 1 ] - m_Value[ i ] - c[ i ] - d[ i ];
	    }    
	}

	//指定された点に相当するインデックス値を求める
	public float getValueFromIndex( int idx )
	{
			
		//インデックスの安定化
		if( idx < 0 ){
			// Out-of-range indices are clamped to the first or last used value.
			idx = 0;
		}else if( idx >= m_UseCtrlPointNum ){
			idx = m_UseCtrlPointNum - 1;
		}
		return m_Value[ idx ];
	}

	public float getValueFromIndexF( float idx_f )
	{
		//小数点以下を切り捨てて値を作る
		int   idx = (int)Math.Floor( idx_f );
		
		//インデックスの安定化
		if( idx <= 0 ){
			idx = 0;
		}else if(idx >= m_UseCtrlPointNum){
			idx = m_UseCtrlPointNum - 1;
		}

		//出力値
		float  fra = idx_f - idx;

		// Horner form of the cubic; for example, fra = 0.5 gives m_Value + b/2 + c/4 + d/8.
		return m_Value[ idx ] + ( b[ idx ] + ( c[ idx ] + d[ idx ] * fra ) * fra ) * fra;
	}

	public int getCtrlPointNum() { return m_CtrlPointNum; }
	public int getUseCtrlPointNum() { return m_UseCtrlPointNum; }
}
