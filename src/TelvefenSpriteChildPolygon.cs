/*
 * Queues a batch of quads to the owning sprite list in one addSpriteRenderData call, using
 * per-vertex positions, one texture rectangle per quad, per-vertex alpha, a shared position offset
 * and a base alpha. Quad i owns vertices 4i to 4i+3 and the alpha entries with the same indices.
 * m_UseSprNum limits how many quads the bulk setters, the shift methods and onRender work on,
 * while the arrays keep the capacity fixed in the constructor. The shift methods move data toward
 * higher indices, so writing quad 0 after a shift keeps older shapes behind it.
 */
using Sce.PlayStation.Core;

public class TelvefenSpriteChildPolygon : TelvefenSpriteChildBase
{
	private int m_SprNum;
	/// <summary>
	/// Count of quads in use. It must stay within 0..m_SprNum, because the bulk and shift loops
	/// index the arrays up to 4*m_UseSprNum.
	/// </summary>
	private int m_UseSprNum;

	private TelvefenVector3Array m_Array_Pos;
	private TelvefenTexCoordArray m_Array_TexCrd;
	private float[] m_Array_Alpha;

	private Vector3 m_PosOffset = new Vector3();
	private float m_BaseAlpha = 1.0f;

	public TelvefenSpriteChildPolygon( int spr_num )
	: base( spr_num )
	{
		m_SprNum = spr_num;
		m_UseSprNum = spr_num;
		
		m_Array_Pos = new TelvefenVector3Array( spr_num * 4 );	// vertex数=spr_num*4 spr_num分の矩形ということ
		// One UV rectangle per quad, whereas positions and alpha are stored per vertex.
		m_Array_TexCrd = new TelvefenTexCoordArray( spr_num );
		m_Array_Alpha = new float[ spr_num * 4 ];
		
		m_PosOffset.X = 0;
		m_PosOffset.Y = 0;
		m_PosOffset.Z = 0;
		m_BaseAlpha = 1.0f;
	}
	
	public override void onStart()
	{
		base.onStart();
		m_BaseAlpha = 1.0f;
	}
	
	public void onUpdate()
	{
	}
	
	public void onRender()
	{
		// Nothing is queued while the sprite is hidden or before a sprite list is attached.
		if( !m_bVisible )
		{
			return;
		}

		if( m_SprList == null)
		{
			return;
		}

		m_SprList.addSpriteRenderData( m_Array_Pos, m_Array_TexCrd, m_Array_Alpha, m_PosOffset, m_BaseAlpha, m_UseSprNum );
	}
	
	public void setPos( int spr_idx, float x0, float y0, float z0, float x1, float y1, float z1, float x2, float y2, float z2, float x3, float y3, float z3 )
	{
		// Quad index to first vertex; for example, spr_idx 2 writes vertices 8 to 11.
		int idx = spr_idx * 4;
	
		m_Array_Pos.vec[0+idx].X = x0;
		m_Array_Pos.vec[0+idx].Y = y0;
		m_Array_Pos.vec[0+idx].Z = z0;
	
		m_Array_Pos.vec[1+idx].X = x1;
		m_Array_Pos.vec[1+idx].Y = y1;
		m_Array_Pos.vec[1+idx].Z = z1;
	
		m_Array_Pos.vec[2+idx].X = x2;
		m_Array_Pos.vec[2+idx].Y = y2;
		m_Array_Pos.vec[2+idx].Z = z2;
	
		m_Array_Pos.vec[3+idx].X = x3;
		m_Array_Pos.vec[3+idx].Y = y3;
		m_Array_Pos.vec[3+idx].Z = z3;
	}
	
	/// <summary>
	/// The 2D overload leaves each vertex's existing Z untouched.
	/// </summary>
	public void setPos( int spr_idx, float x0, float y0, float x1, float y1, float x2, float y2, float x3, float y3 )
	{
		int idx = spr_idx * 4;
	
		m_Array_Pos.vec[0+idx].X = x0;
		m_Array_Pos.vec[0+idx].Y = y0;
	
		m_Array_Pos.vec[1+idx].X = x1;
		m_Array_Pos.vec[1+idx].Y = y1;
	
		m_Array_Pos.vec[2+idx].X = x2;
		m_Array_Pos.vec[2+idx].Y = y2;
	
		m_Array_Pos.vec[3+idx].X = x3;
		m_Array_Pos.vec[3+idx].Y = y3;
	}
	
	public void setPos( int spr_idx, float x0,float y0, float x1,float y1 )
	{
		int idx = spr_idx * 4;
		
		// The quad's old vertices 0 and 1 are copied into 2 and 3 before 0 and 1 are overwritten,
		// so each call joins the new edge to the previous one. Writing first would lose the old
		// edge.
		m_Array_Pos.vec[2+idx].X = m_Array_Pos.vec[0+idx].X;
		m_Array_Pos.vec[2+idx].Y = m_Array_Pos.vec[0+idx].Y;
		m_Array_Pos.vec[3+idx].X = m_Array_Pos.vec[1+idx].X;
		m_Array_Pos.vec[3+idx].Y = m_Array_Pos.vec[1+idx].Y;

		m_Array_Pos.vec[0+idx].X = x0;
		m_Array_Pos.vec[0+idx].Y = y0;
	
		m_Array_Pos.vec[1+idx].X = x1;
		m_Array_Pos.vec[1+idx].Y = y1;
	}
	
	public void setPosAll( float x, float y, float z )
	{
		// Collapses every in-use quad to a single point.
		for( int i = 0; i < m_UseSprNum; i++ )
		{
			int idx = i * 4;
			for( int j = 0; j < 4; j++)
			{
				m_Array_Pos.vec[idx+j].X = x;
				m_Array_Pos.vec[idx+j].Y = y;
				m_Array_Pos.vec[idx+j].Z = z;
			}
		}
	}
	
	public void setPosAll( Vector3 pos )
	{
		setPosAll( pos.X, pos.Y, pos.Z );
	}
	
	/// <summary>
	/// Gives each in-use quad the same four 2D corners, leaving Z as it was.
	/// </summary>
	public void setPosAll( float x0, float y0,float x1,float y1,float x2,float y2,float x3,float y3 )
	{
		for( int i = 0; i < m_UseSprNum; i++ )
		{
			int idx = i * 4;
			m_Array_Pos.vec[0+idx].X = x0;
			m_Array_Pos.vec[0+idx].Y = y0;
	
			m_Array_Pos.vec[1+idx].X = x1;
			m_Array_Pos.vec[1+idx].Y = y1;
	
			m_Array_Pos.vec[2+idx].X = x2;
			m_Array_Pos.vec[2+idx].Y = y2;
	
			m_Array_Pos.vec[3+idx].X = x3;
			m_Array_Pos.vec[3+idx].Y = y3;
		}
	}

	public void copyPos( int spr_idx_dst, int spr_idx_src )
	{
		int dst = spr_idx_dst * 4;
		int src = spr_idx_src * 4;
		
		for( int i = 0; i < 4; i++ )
		{
			m_Array_Pos.vec[dst+i].X = m_Array_Pos.vec[src+i].X;
			m_Array_Pos.vec[dst+i].Y = m_Array_Pos.vec[src+i].Y;
			m_Array_Pos.vec[dst+i].Z = m_Array_Pos.vec[src+i].Z;
		}
	}

	public void shiftPos4()
	{
		// Walks down from the last in-use quad so each source is read before it is overwritten.
		// With 3 quads, quad 2 takes quad 1, then quad 1 takes quad 0. Quad 0 keeps its values, so
		// it ends up duplicated in quad 1.
		for( int i = m_UseSprNum - 1; i > 0; i-- )
		{
			int dst = i * 4;
			int src = (i-1) * 4;
			
			for( int j = 0; j < 4; j++ )
			{
				m_Array_Pos.vec[dst+j].X = m_Array_Pos.vec[src+j].X;
				m_Array_Pos.vec[dst+j].Y = m_Array_Pos.vec[src+j].Y;
				m_Array_Pos.vec[dst+j].Z = m_Array_Pos.vec[src+j].Z;
			}
		}
	}

	public void shiftPos2()
	{
		// Shifts pairs of vertices instead of whole quads: pair i (vertices 2i and 2i+1) takes
		// pair i-1. Within a quad, the first pair moves into the second pair, and the previous
		// quad's second pair becomes this quad's first pair. Pair 0 is unchanged.
		for( int i = (m_UseSprNum*2) - 1; i > 0; i-- )
		{
			int dst = i * 2;
			int src = (i-1) * 2;
			
			for( int j = 0; j < 2; j++ )
			{
				m_Array_Pos.vec[dst+j].X = m_Array_Pos.vec[src+j].X;
				m_Array_Pos.vec[dst+j].Y = m_Array_Pos.vec[src+j].Y;
				m_Array_Pos.vec[dst+j].Z = m_Array_Pos.vec[src+j].Z;
			}
		}
	}
	
	public void setTexCoordUV( int spr_idx, float u0, float v0, float u1, float v1, float u2, float v2, float u3, float v3 )
	{
		// A quad's texture is stored as the single rectangle (U0,V0) to (U1,V1).
		m_Array_TexCrd.uv[spr_idx].U0 = u0;
		m_Array_TexCrd.uv[spr_idx].V0 = v0;

		m_Array_TexCrd.uv[spr_idx].U1 = u1;
		m_Array_TexCrd.uv[spr_idx].V1 = v1;
	}

	public void setTexCoordUVWH( int spr_idx, float u, float v, float w, float h )
	{
		m_Array_TexCrd.uv[spr_idx].U0 = u;
		m_Array_TexCrd.uv[spr_idx].V0 = v;

		// Width and height become the far corner; for example, u 0.25 with w 0.5 gives U1 0.75.
		m_Array_TexCrd.uv[spr_idx].U1 = u+w;
		m_Array_TexCrd.uv[spr_idx].V1 = v+h;
	}
	
	public void copyTexCoord( int spr_idx_dst, int spr_idx_src )
	{
		m_Array_TexCrd.uv[spr_idx_dst].U0 = m_Array_TexCrd.uv[spr_idx_src].U0;
		m_Array_TexCrd.uv[spr_idx_dst].V0 = m_Array_TexCrd.uv[spr_idx_src].V0;
		m_Array_TexCrd.uv[spr_idx_dst].U1 = m_Array_TexCrd.uv[spr_idx_src].U1;
		m_Array_TexCrd.uv[spr_idx_dst].V1 = m_Array_TexCrd.uv[spr_idx_src].V1;
	}
	
	public void setTexCoordAllUV( float u0, float v0, float u1, float v1, float u2, float v2, float u3, float v3 )
	{
		for( int i = 0; i < m_UseSprNum; i++ )
		{
			m_Array_TexCrd.uv[i].U0 = u0;
			m_Array_TexCrd.uv[i].V0 = v0;
	
			m_Array_TexCrd.uv[i].U1 = u1;
			m_Array_TexCrd.uv[i].V1 = v1;
		}
	}

	public void setTexCoordAllUVWH( float u, float v, float w, float h )
	{
		float u0 = u;
		float v0 = v;
		
		float u1 = u+w;
		float v1 = v+h;
		
		for( int i = 0; i < m_UseSprNum; i++ )
		{
			m_Array_TexCrd.uv[i].U0 = u0;
			m_Array_TexCrd.uv[i].V0 = v0;
	
			m_Array_TexCrd.uv[i].U1 = u1;
			m_Array_TexCrd.uv[i].V1 = v1;
		}
	}
	
	public void setAlpha( int spr_idx, float alpha )
	{
		int idx = spr_idx * 4;

		for( int i = 0; i < 4; i++ )
		{
			m_Array_Alpha[idx+i] = alpha;
		}
	}
	
	/// <summary>
	/// Vertices 0 and 1 get alpha0 and vertices 2 and 3 get alpha1, which fades from the first
	/// vertex pair to the second.
	/// </summary>
	public void setAlpha( int spr_idx, float alpha0, float alpha1 )
	{
		int idx = spr_idx * 4;

		m_Array_Alpha[idx  ] = alpha0;
		m_Array_Alpha[idx+1] = alpha0;
		m_Array_Alpha[idx+2] = alpha1;
		m_Array_Alpha[idx+3] = alpha1;
	}
	
	public void setAlphaAll( float alpha )
	{
		// Covers the whole capacity, not only the m_UseSprNum quads in use.
		for( int i = 0; i < m_Array_Alpha.Length; i++ )
		{
			m_Array_Alpha[i] = alpha;
		}
	}
	
	public void setPosOffset( Vector3 posOffset )
	{
		m_PosOffset.X = posOffset.X;
		m_PosOffset.Y = posOffset.Y;
		m_PosOffset.Z = posOffset.Z;
	}
	
	public void setBaseAlpha( float alpha )
	{
		// Sent with the per-vertex alphas in onRender and not multiplied into them here.
		m_BaseAlpha = alpha;
	}
	
	public int getSpriteNum()
	{
		return m_SprNum;
	}

	public int getUseSpriteNum()
	{
		return m_UseSprNum;
	}

	public void setUseSpriteNum( int useSprNum )
	{
		m_UseSprNum = useSprNum;
	}
}
