/*
 * Draws one textured quad. onRender builds its corners around the pivot from size, scale and
 * center offset, rotates them about Z, then translates them by position and offsets, with Z
 * lifting the sprite up the screen. Quads whose bounds fail the on-screen test are skipped; the
 * rest are queued with a tint. onUpdate can step row by row through a grid of equal chips in the
 * texture, rewriting the texture rectangle only when the integer frame changes. A rectangle goes
 * from m_TexCrdSrc through updateTexCoord, which applies flips, into m_TexCrd, so the rectangle
 * and the flip may be set in either order.
 */
using System;
using Sce.PlayStation.Core;

public class TelvefenSpriteChildSimple : TelvefenSpriteChildBase
{
	/// <summary>
	/// Scratch corners shared by every instance. onRender rewrites all four before use and passes
	/// them on as Vector3 values.
	/// </summary>
	private static TelvefenVector3Array s_Array_Pos = new TelvefenVector3Array( 4 );
	private static Vector3 s_ResVec3 = new Vector3();
	
	private Vector3 m_Pos = new Vector3();
	private Vector3 m_PosOffset = new Vector3();
	/// <summary>
	/// Signed offset taken from DBSpriteData and added into the translation in onRender.
	/// </summary>
	private Vector2 m_PosOffsetSprData = new Vector2();
	private Vector2 m_Size = new Vector2();
	private Vector2 m_Scale = new Vector2();
	/// <summary>
	/// onRender multiplies size and center offset by both m_Scale and m_ScaleBase, so the effective
	/// scale is their product; for example, 2 and 0.5 give 1.
	/// </summary>
	private Vector2 m_ScaleBase = new Vector2();
	
	private Vector4 m_Color = new Vector4();
	private float m_Alpha = 1.0f;
	
	private float m_Rotate;						// 回転角度(deg)
	private bool m_bFlipH;
	private bool m_bFlipV;
	
	private TexCoord m_TexCrdSrc = new TexCoord();
	/// <summary>
	/// Flipped copy of m_TexCrdSrc that is actually rendered. It is rebuilt by updateTexCoord, so
	/// it is not written directly.
	/// </summary>
	private TexCoord m_TexCrd = new TexCoord();

	private Vector2 m_CenterOffset = new Vector2();
	
	private Vector2 m_ChipOffset = new Vector2();
	private Vector2 m_ChipSize = new Vector2();
	private Vector2 m_ChipNum = new Vector2();		// チップ数
	private int m_ChipNo;
	/// <summary>
	/// Fractional frame counter. m_ChipNo holds the integer frame whose rectangle was last applied.
	/// </summary>
	private float m_ChipNoF;

	private float m_WaitTimer;
	private float m_AnimSpeed = 1.0f;
	/// <summary>
	/// Reload value for m_WaitTimer after a loop; the timer counts down in frame time before frames
	/// advance.
	/// </summary>
	private float m_AnimWait;
	
	private bool m_bEnableAnim;
	private bool m_bLoop;
	private bool m_bEnd;

	public TelvefenSpriteChildSimple()
	: base( 1 )
	{
	}

	public virtual void onUpdate()
	{
		// The frame advances only after the wait timer has run out, and not at all once the
		// animation has ended or while it is disabled.
		if( !m_bEnd && m_bEnableAnim )
		{
			if( m_WaitTimer > 0 )
			{
				m_WaitTimer -= TelvefenSystem.getFrameTimeF();
			}
			else
			{
				m_ChipNoF += m_AnimSpeed * TelvefenSystem.getFrameTimeRate() * 0.5151309f;

				// Past the last chip, a looping animation restarts at frame 0 and waits m_AnimWait
				// again. Otherwise it holds the last chip and marks itself ended.
				if( m_ChipNoF >= (m_ChipNum.X * m_ChipNum.Y) )
				{
					if( m_bLoop )
					{
						m_ChipNoF = 0;
						m_WaitTimer = m_AnimWait;
					}
					else
					{
						m_ChipNoF = (m_ChipNum.X * m_ChipNum.Y) - 1;
						endAnim();
					}
				}
			}
		}
		
		// Chips are laid out row-major. In a grid 4 chips wide with 32x32 chips at offset (0,0),
		// frame 5 is column 1, row 1, so u=32 and v=32.
		int pp = (int)m_ChipNoF;
		
		if( pp != m_ChipNo )
		{
			setTexCoord(
						m_ChipOffset.X + (int)(pp % m_ChipNum.X) * m_ChipSize.X,
						m_ChipOffset.Y + (int)(pp / m_ChipNum.X) * m_ChipSize.Y,
						m_ChipSize.X,
						m_ChipSize.Y
						);

			m_ChipNo = pp;
		}
	}

	public virtual void onRender()
	{
		if( !m_bVisible )
		{
			return;
		}
		
		// Pivot in scaled units. A 64 wide sprite with center offset 32 at scale 2 gives cx 64 and
		// spans -64..64.
		float cx = m_CenterOffset.X * m_Scale.X * m_ScaleBase.X;
		float cy = m_CenterOffset.Y * m_Scale.Y * m_ScaleBase.Y;
		
		// 左上x,y	右下x,y
		float x0 = -cx;
		float y0 = -cy;
		float x1 = (x0 + m_Size.X * m_Scale.X * m_ScaleBase.X );
		float y1 = (y0 + m_Size.Y * m_Scale.Y * m_ScaleBase.Y );

		// 左上x,y
		s_Array_Pos.vec[0].X = x0;
		s_Array_Pos.vec[0].Y = y0;
		s_Array_Pos.vec[0].Z = 0;

		// 右上x,y
		s_Array_Pos.vec[1].X = x1;
		s_Array_Pos.vec[1].Y = y0;
		s_Array_Pos.vec[1].Z = 0;

		// 左下x,y
		s_Array_Pos.vec[2].X = x0;
		s_Array_Pos.vec[2].Y = y1;
		s_Array_Pos.vec[2].Z = 0;

		// 右下x,y
		s_Array_Pos.vec[3].X = x1;
		s_Array_Pos.vec[3].Y = y1;
		s_Array_Pos.vec[3].Z = 0;
		
		// Corners are still relative to the pivot here, so the rotation turns the quad about its
		// center offset.
		if( m_Rotate != 0.0f )
		{
			float angle = TelvefenUtility.DegToRad( m_Rotate );
			Vector3 output;

			for( int i = 0; i < s_Array_Pos.vec.Length; i++ )
			{
				Vector3.RotateZ( ref s_Array_Pos.vec[i], angle, out output );
				s_Array_Pos.vec[i].X = output.X;
				s_Array_Pos.vec[i].Y = output.Y;
			}
		}
		
		// Adding m_CenterOffset puts the unrotated top-left at the position. For example, center
		// offset 32 gives a corner of -32 and a translation of pos+32, so the left edge lands at
		// pos.X.
		float px = m_Pos.X + m_PosOffset.X + m_PosOffsetSprData.X + m_CenterOffset.X;
		float py = m_Pos.Y + m_PosOffset.Y + m_PosOffsetSprData.Y + m_CenterOffset.Y - (m_Pos.Z + m_PosOffset.Z);
		
		for( int i = 0; i < s_Array_Pos.vec.Length; i++ )
		{
			s_Array_Pos.vec[i].X += px;
			s_Array_Pos.vec[i].Y += py;
		}
		
		// 見えてるかどうか
		float minx = 960;
		float miny = 544;
		float maxx = 0;
		float maxy = 0;
		
		for( int i = 0; i < s_Array_Pos.vec.Length; i++ )
		{
			float x = s_Array_Pos.vec[i].X;
			float y = s_Array_Pos.vec[i].Y;

			if( x < minx )
			{
				minx = x;
			}
			if( y < miny )
			{
				miny = y;
			}
			if( x > maxx )
			{
				maxx = x;
			}
			if( y > maxy )
			{
				maxy = y;
			}
		}
		if( !TelvefenCollision.isOnScreen( minx, miny, maxx, maxy ) )
		{
			return;
		}

		Vector4 color = TelvefenWork.Vector4.work1;
		color.R = m_Color.R;
		color.G = m_Color.G;
		color.B = m_Color.B;
		// Final alpha is the color alpha times m_Alpha; for example, 255 (1.0) with m_Alpha 0.5
		// gives 0.5.
		color.A = m_Color.A * m_Alpha;

		m_SprList.addSpriteRenderData( s_Array_Pos.vec[0], s_Array_Pos.vec[1], s_Array_Pos.vec[2], s_Array_Pos.vec[3], m_TexCrd, color );
	}
	
	public override void onStart()
	{
		// Resets transform, flips and animation flags, then sets the tint to opaque white. Chip
		// layout and texture rectangle are left as they were.
		base.onStart();
		
		m_Pos.X = 0;
		m_Pos.Y = 0;
		m_Pos.Z = 0;
		
		m_PosOffset.X = 0;
		m_PosOffset.Y = 0;
		m_PosOffset.Z = 0;
		m_PosOffsetSprData.X = 0;
		m_PosOffsetSprData.Y = 0;
		m_Size.X = 0;
		m_Size.Y = 0;
		m_Scale.X = 1.0f;
		m_Scale.Y = 1.0f;
		m_ScaleBase.X = 1.0f;
		m_ScaleBase.Y = 1.0f;
		m_Alpha = 1.0f;
		m_Rotate = 0.0f;
		m_bFlipH = false;
		m_bFlipV = false;
		
		m_CenterOffset.X = 0;
		m_CenterOffset.Y = 0;
		
		m_bEnableAnim = false;
		m_bLoop = false;
		m_bEnd = false;
		
		setColor( 255, 255, 255, 255 );
	}

	public override void onDestroy()
	{
		base.onDestroy();
		
		m_bEnableAnim = false;
		m_bLoop = false;
		m_bEnd = false;
	}
	
	public void setAnimInfo( int chip_x, int chip_y, int chip_w, int chip_h, int chip_num_w, int chip_num_h )
	{
		m_ChipOffset.X	 = chip_x;
		m_ChipOffset.Y	 = chip_y;

		m_ChipSize.X	 = chip_w;
		m_ChipSize.Y	 = chip_h;

		m_ChipNum.X		 = chip_num_w;
		m_ChipNum.Y		 = chip_num_h;

		m_ChipNo		 = 0;
		m_ChipNoF		 = 0;
		m_WaitTimer		 = 0;
		m_AnimSpeed		 = 1.0f;
		m_AnimWait		 = 0;

		// Animation runs only when both chip counts are positive. The first chip's rectangle is
		// applied immediately.
		m_bEnableAnim	 = (chip_num_w > 0) && (chip_num_h > 0);
		m_bLoop			 = false;
		m_bEnd			 = false;
		
		setTexCoord( m_ChipOffset.X, m_ChipOffset.Y, m_ChipSize.X, m_ChipSize.Y );
	}
	
	public void setPos( float x, float y )
	{
		m_Pos.X = x;
		m_Pos.Y = y;
		m_Pos.Z = 0;
	}

	public void setPos( float x, float y, float z )
	{
		m_Pos.X = x;
		m_Pos.Y = y;
		m_Pos.Z = z;
	}

	public void setPos( Vector2 pos )
	{
		m_Pos.X = pos.X;
		m_Pos.Y = pos.Y;
		m_Pos.Z = 0;
	}

	public void setPos( Vector3 pos )
	{
		m_Pos.X = pos.X;
		m_Pos.Y = pos.Y;
		m_Pos.Z = pos.Z;
	}
	
	public void setPosOffset( float x, float y )
	{
		m_PosOffset.X = x;
		m_PosOffset.Y = y;
		m_PosOffset.Z = 0;
	}

	public void setPosOffset( float x, float y, float z )
	{
		m_PosOffset.X = x;
		m_PosOffset.Y = y;
		m_PosOffset.Z = z;
	}

	public void setPosOffset( Vector2 offset )
	{
		m_PosOffset.X = offset.X;
		m_PosOffset.Y = offset.Y;
		m_PosOffset.Z = 0;
	}

	public void setPosOffset( Vector3 offset )
	{
		m_PosOffset.X = offset.X;
		m_PosOffset.Y = offset.Y;
		m_PosOffset.Z = offset.Z;
	}
	
	public void setSize( float w, float h )
	{
		// float.MaxValue keeps that dimension's current value, so one axis can be set alone.
		if( w != float.MaxValue ){ m_Size.X = w; }
		if( h != float.MaxValue ){ m_Size.Y = h; }
	}

	public void setSize( Vector2 size )
	{
		m_Size.X = size.X;
		m_Size.Y = size.Y;
	}

	public void setScale( float scale )
	{
		m_Scale.X = scale;
		m_Scale.Y = scale;
	}

	public void setScale( float scale_x, float scale_y )
	{
		m_Scale.X = scale_x;
		m_Scale.Y = scale_y;
	}

	public void setScale( Vector2 size )
	{
		m_Scale.X = size.X;
		m_Scale.Y = size.Y;
	}

	public void setScaleBase( float scale )
	{
		m_ScaleBase.X = scale;
		m_ScaleBase.Y = scale;
	}

	public void setScaleBase( float scale_x, float scale_y )
	{
		m_ScaleBase.X = scale_x;
		m_ScaleBase.Y = scale_y;
	}

	public void setScaleBase( Vector2 size )
	{
		m_ScaleBase.X = size.X;
		m_ScaleBase.Y = size.Y;
	}

	public void setRotate( float angle )
	{
		if( m_Rotate == angle )
		{
			return;
		}
		
		m_Rotate = angle;
	}
	
	public void setTexCoord( float u, float v, float w, float h )
	{
		m_TexCrdSrc.U0 = u;
		m_TexCrdSrc.V0 = v;

		m_TexCrdSrc.U1 = u+w;
		m_TexCrdSrc.V1 = v+h;
		
		updateTexCoord();
	}

	public void setFlip( bool bFlipH, bool bFlipV )
	{
		m_bFlipH = bFlipH;
		m_bFlipV = bFlipV;
		
		updateTexCoord();
	}

	public void setColor( float r, float g, float b, float a )
	{
		// Channels are given on a 0..255 scale and stored as 0..1, so 255 becomes 1.0. m_Alpha is
		// kept unchanged.
		m_Color.R = r / 255.0f;
		m_Color.G = g / 255.0f;
		m_Color.B = b / 255.0f;
		m_Color.A = a / 255.0f;
		
		setAlpha( m_Alpha );
	}

	public void setColor( Vector4 col )
	{
		m_Color.R = col.R / 255.0f;
		m_Color.G = col.G / 255.0f;
		m_Color.B = col.B / 255.0f;
		m_Color.A = col.A / 255.0f;
		
		setAlpha( m_Alpha );
	}
	
	public void setColor( TelvefenColor4 col )
	{
		m_Color.R = col.R / 255.0f;
		m_Color.G = col.G / 255.0f;
		m_Color.B = col.B / 255.0f;
		m_Color.A = col.A / 255.0f;
		
		setAlpha( m_Alpha );
	}
	
	public void setAlpha( float alpha )
	{
		m_Alpha = alpha;
	}
	
	public void mulAlpha( float alpha )
	{
		m_Alpha *= alpha;
	}
	
	public void setCenterOffset( float x, float y )
	{
		m_CenterOffset.X = x;
		m_CenterOffset.Y = y;
	}

	public void setCenterOffset()
	{
		// Half of the unscaled size; onRender applies the scale. A 64 wide sprite gives 32.
		m_CenterOffset.X = m_Size.X * 0.5f;
		m_CenterOffset.Y = m_Size.Y * 0.5f;
	}

	public void setCenterOffset( Vector2 pos )
	{
		m_CenterOffset.X = pos.X;
		m_CenterOffset.Y = pos.Y;
	}
	
	public void setParam( float x, float y, float u, float v, float uw, float vh, float w, float h )
	{
		setPos( x, y );
		setTexCoord( u, v, uw, vh );
		setSize( w, h );
	}

	public void setParam( int sd_id, float x, float y )
	{
		setFromSpriteDataID( sd_id );

		setPos( x, y );
	}
	
	public void setFromDBSpriteData( DBSpriteData sd )
	{
		setSize( (float)sd.m_DispW, (float)sd.m_DispH );
		setTexCoord( sd.m_TexU, sd.m_TexV, sd.m_TexW, sd.m_TexH );
		setFlip( sd.m_bFlipH, false );
		// A negative offset flips which side the pivot lands on. With offset -16, the corner is
		// -16 and the translation is -16+16=0, so the left edge is pos-16. With +16, the left edge
		// is pos+16.
		setCenterOffset( (float)Math.Abs( sd.m_OffsetX ), (float)Math.Abs( sd.m_OffsetY ) );
		
		m_PosOffsetSprData.X = sd.m_OffsetX;
		m_PosOffsetSprData.Y = sd.m_OffsetY;
	}
	
	public void setFromSpriteDataID( int sd_id )
	{
		DBSpriteData sd = DBParam.getSpriteData(sd_id);
		
		setFromDBSpriteData( sd );
	}
	
	public void startAnim()
	{
		// m_bEnd is not cleared here, so an ended animation stays stopped until setAnimInfo or
		// onStart runs.
		m_ChipNo = 0;
		m_ChipNoF = 0;
		m_WaitTimer = 0.0f;
	}

	public void endAnim()
	{
		m_bEnd = true;
	}

	public void setAnimFrame( int frame )
	{
		// The chip total itself is also allowed as an upper bound.
		m_ChipNoF = TelvefenUtility.LIMIT_I( frame, 0, (int)(m_ChipNum.X * m_ChipNum.Y) );
	}

	public void setSize( float speed )
	{
		m_AnimSpeed = speed;
	}

	public void setAnimSpeed( float speed )
	{
		m_AnimSpeed = speed;
	}

	public void setAnimWait( float wait )
	{
		m_AnimWait = wait;
		// Also loads the timer, so the very first cycle waits as well.
		m_WaitTimer = wait;
	}

	public void setLoopFlag( bool bLoop )
	{
		m_bLoop = bLoop;
	}

	public bool isEnd()
	{
		return m_bEnd;
	}

	public Vector3 getPos()
	{
		// Vector3 and Vector2 are structs, so these getters return copies; changing a copy does
		// not move the sprite.
		return m_Pos;
	}
	
	public Vector3 getPosOffset()
	{
		return m_PosOffset;
	}
	
	public Vector2 getSize()
	{
		return m_Size;
	}
	
	public Vector2 getScale()
	{
		return m_Scale;
	}
	
	public Vector2 getScaleBase()
	{
		return m_ScaleBase;
	}
	
	public Vector4 getColor()
	{
		return m_Color;
	}

	public float getAlpha()
	{
		return m_Alpha;
	}
	
	public float getRotate()
	{
		return m_Rotate;
	}
	
	private void updateTexCoord()
	{
		// The U or V ends of the source rectangle are swapped to mirror the texture. Because
		// m_TexCrdSrc stays unflipped, turning a flip off restores the original rectangle.
		if( m_bFlipH )
		{
			m_TexCrd.U0 = m_TexCrdSrc.U1;
			m_TexCrd.U1 = m_TexCrdSrc.U0;
		}
		else
		{
			m_TexCrd.U0 = m_TexCrdSrc.U0;
			m_TexCrd.U1 = m_TexCrdSrc.U1;
		}

		if( m_bFlipV )
		{
			m_TexCrd.V0 = m_TexCrdSrc.V1;
			m_TexCrd.V1 = m_TexCrdSrc.V0;
		}
		else
		{
			m_TexCrd.V0 = m_TexCrdSrc.V0;
			m_TexCrd.V1 = m_TexCrdSrc.V1;
		}
	}
}
