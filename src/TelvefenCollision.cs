/*
 * Static 2D hit tests for points, rectangles, circles, segments and capsules, plus wrappers that
 * test positions and boxes against the screen box from TelvefenSystem. Point-in-box tests treat
 * edges as inside, while box-against-box tests need positive overlap, so boxes that only touch do
 * not hit. The TelvefenCollisionData overloads dispatch on m_Type, and only their Box and Line
 * cases do any testing; other type pairs fall through and return false. Several methods reuse
 * static scratch objects instead of allocating, so each call overwrites their contents.
 */
using System;
using Sce.PlayStation.Core;

public class TelvefenCollision
{
	// ２Ｄ矩形
	public static bool	check( Vector2 pos, TelvefenBox box )
	{
		// Delegates to the inclusive point-in-box test, so a point lying exactly on an edge counts
		// as a hit.
		return isOnArea2D( pos, box );
	}

	// ２Ｄ矩形内にいるかどうか
	public static bool	isOnArea2D( Vector2 pos, TelvefenBox box )
	{
		// With box x=0,w=10, pos.X of 0 and of 10 both pass the horizontal checks. A negative w or
		// h makes every point fail, since no X can be both at least x and at most x+w.
		if( pos.X < box.x )
			return false;
		if( pos.X > box.x+box.w )
			return false;
		if( pos.Y < box.y )
			return false;
		if( pos.Y > box.y+box.h )
			return false;
		return true;
	}

	// ２Ｄ矩形内にいるかどうか(座標を中心に矩形を拡大)
	public static bool	isOnArea2D( Vector2 pos, TelvefenBox box, float scale )
	{
		// Grows the box about its centre: with x=10,w=20 and scale 2, w becomes 40 and x becomes
		// 10-(40-20)*0.5 = 0, so the centre stays at 20. A scale below 1 shrinks it the same way.
		float	w = box.w*scale;
		float	h = box.h*scale;
		float	x = box.x-((w-box.w)*0.5f);
		float	y = box.y-((h-box.h)*0.5f);

		if( pos.X < x )
			return false;
		if( pos.X > x+w )
			return false;
		if( pos.Y < y )
			return false;
		if( pos.Y > y+h )
			return false;
		return true;
	}

	// ２Ｄ矩形内にいるかどうか
	public static bool	isOnArea2D( Vector3 pos, TelvefenBox box )
	{
		// Same inclusive test as the Vector2 overload; pos.Z takes no part.
		if( pos.X < box.x )
			return false;
		if( pos.X > box.x+box.w )
			return false;
		if( pos.Y < box.y )
			return false;
		if( pos.Y > box.y+box.h )
			return false;
		return true;
	}

	// 画面内にいるかどうか	
	public static bool	isOnScreen( Vector2 pos )
	{
		// Tests against the screen box from TelvefenSystem, with inclusive edges.
		return isOnArea2D( pos, TelvefenSystem.getScreenBox() );
	}

	// 画面内にいるかどうか	
	public static bool	isOnScreen( Vector3 pos )
	{
		// pos.Z takes no part in the screen test.
		return isOnArea2D( pos, TelvefenSystem.getScreenBox() );
	}

	// 画面内にいるかどうか
	public static bool	isOnScreen( TelvefenBox box )
	{
		// Uses the box-to-box test, so a box that only touches a screen edge counts as off screen.
		return isOnArea2D( box, TelvefenSystem.getScreenBox() );
	}

	/// <summary>
	/// Scratch box shared by the corner and offset overloads of isOnScreen; each call overwrites it
	/// before testing.
	/// </summary>
	private static TelvefenBox				s_WorkV_Box = new TelvefenBox();

	//---------------------------------------------------

	// 画面内にいるかどうか
	public static bool	isOnScreen( float x1, float y1, float x2, float y2 )
	{
		// (x1,y1) becomes the box origin, with w = x2-x1 and h = y2-y1.
		s_WorkV_Box.x = x1;
		s_WorkV_Box.y = y1;
		s_WorkV_Box.w = x2-x1;
		s_WorkV_Box.h = y2-y1;
		return isOnArea2D( s_WorkV_Box, TelvefenSystem.getScreenBox() );
	}

	// 画面内にいるかどうか(オフセット付き)
	public static bool	isOnScreen( TelvefenBox box, Vector2 offset )
	{
		// The offset is added to the scratch box after the copy, not to the box passed in.
		s_WorkV_Box.copy( box );
		s_WorkV_Box.x += offset.X;
		s_WorkV_Box.y += offset.Y;
		return isOnArea2D( s_WorkV_Box, TelvefenSystem.getScreenBox() );
	}

	// 画面内にいるかどうか(オフセット付き)
	public static bool	isOnScreen( TelvefenBox box, Vector3 offset )
	{
		// Same as the Vector2 offset overload; offset.Z is ignored.
		s_WorkV_Box.copy( box );
		s_WorkV_Box.x += offset.X;
		s_WorkV_Box.y += offset.Y;
		return isOnArea2D( s_WorkV_Box, TelvefenSystem.getScreenBox() );
	}


	// ２Ｄ円
	public static bool	check( Vector2 pos, TelvefenCircle circle )
	{
		// Compares squared distance with squared radius, so no square root is needed and a point
		// on the rim is inside. Example: circle at (0,0) with r=5 and pos (3,4) gives 25 <= 25, a
		// hit.
		float	mX = pos.X - circle.x;
		float	mY = pos.Y - circle.y;
		float	mLength = (mX*mX)+(mY*mY);

		float	mR      = circle.r * circle.r;

		return ( mLength <= mR );
	}

	//---------------------------------------

	// ポイントと判定
	public static bool	check( Vector2 pos, TelvefenCollisionData cd )
	{
		switch( cd.m_Type ){
		case TelvefenCollisionData.Type.Box:
			// Loops over the full m_Box array length, whereas the Vector3 overload stops at m_Num;
			// the first box containing the point, edges included, returns true.
			for( int i = 0; i < cd.m_Box.Length; i++ ){
				if( pos.X >= cd.m_Box[i].x && pos.X <= cd.m_Box[i].x+cd.m_Box[i].w && pos.Y >= cd.m_Box[i].y && pos.Y <= cd.m_Box[i].y+cd.m_Box[i].h ){
					return true;
				}
			}
			break;
		case TelvefenCollisionData.Type.Circle:
			// Circle, Line and Capsule data never report a hit here.
			break;
		case TelvefenCollisionData.Type.Line:
			break;
		case TelvefenCollisionData.Type.Capsule:
			break;
		default:
			break;
		}
		return false;
	}

	// ポイントと判定
	public static bool	check( Vector3 pos, TelvefenCollisionData cd )
	{
		switch( cd.m_Type ){
		case TelvefenCollisionData.Type.Box:
			// Only the first m_Num boxes are tested, so m_Num must not exceed m_Box.Length; pos.Z
			// is ignored.
			for( int i = 0; i < cd.m_Num; i++ ){
				if( pos.X >= cd.m_Box[i].x && pos.X <= cd.m_Box[i].x+cd.m_Box[i].w && pos.Y >= cd.m_Box[i].y && pos.Y <= cd.m_Box[i].y+cd.m_Box[i].h ){
					return true;
				}
			}
			break;
		case TelvefenCollisionData.Type.Circle:
			break;
		case TelvefenCollisionData.Type.Line:
			break;
		case TelvefenCollisionData.Type.Capsule:
			break;
		default:
			break;
		}
		return false;
	}

	//---------------------------------------

	// 矩形と矩形
	public static bool	isOnArea2D( TelvefenBox box0, TelvefenBox box1 )
	{
		// Each test rejects one side on which box0 lies entirely beyond box1. With box0 x=0,w=10
		// and box1 x=10, 10 <= 10 rejects, so touching boxes do not collide.
		if( box0.x+box0.w <= box1.x )
			return false;
		if( box0.x >= box1.x+box1.w )
			return false;
		if( box0.y+box0.h <= box1.y )
			return false;
		if( box0.y >= box1.y+box1.h )
			return false;
		return true;
	}

	//-------------------------------------------
	// コリジョンと判定
	public static bool	check( TelvefenCollisionData cd0, TelvefenCollisionData cd1 )
	{
		switch( cd0.m_Type ){
		case TelvefenCollisionData.Type.Box:
			switch( cd1.m_Type ){
			case TelvefenCollisionData.Type.Box:
				// Tests every pair from the first m_Num boxes of each set and stops at the first
				// overlapping pair. Only Box against Box can return true.
				for( int i = 0; i < cd0.m_Num; i++ ){
					for( int j = 0; j < cd1.m_Num; j++ ){
						if( cd0.m_Box[i].x < cd1.m_Box[j].x+cd1.m_Box[j].w &&
							cd0.m_Box[i].y < cd1.m_Box[j].y+cd1.m_Box[j].h &&
							cd0.m_Box[i].x+cd0.m_Box[i].w > cd1.m_Box[j].x &&
							cd0.m_Box[i].y+cd0.m_Box[i].h > cd1.m_Box[j].y ) {
							return true;
						}
					}
				}
				break;
			case TelvefenCollisionData.Type.Circle:
				break;
			case TelvefenCollisionData.Type.Line:
				break;
			case TelvefenCollisionData.Type.Capsule:
				break;
			}
			break;
		case TelvefenCollisionData.Type.Circle:
			break;
		case TelvefenCollisionData.Type.Line:
			break;
		case TelvefenCollisionData.Type.Capsule:
			break;
		default:
			break;
		}
		return false;
	}

	//-------------------

	// 矩形と矩形
	public static bool	check( ref Vector3 rColPos, TelvefenBox box0, TelvefenBox box1 )
	{
		// Only X and Y are written, and Z keeps the caller's value. On a miss the result is (0,0).
		rColPos.X = 0;
		rColPos.Y = 0;
		if( box0.x < box1.x+box1.w &&
			box0.y < box1.y+box1.h &&
			box0.x+box0.w > box1.x &&
			box0.y+box0.h > box1.y ) {
			// 衝突点を求める
			float	x1,x2,y1,y2;
			// Takes the overlap span on each axis and returns its centre. Example: box0 x=0,w=10
			// and box1 x=6,w=10 give x1=6 and x2=10, so rColPos.X = 8.
			if( box0.x < box1.x ){
				x1 = box1.x;
				x2 = box0.x+box0.w;
			}else{
				x1 = box0.x;
				x2 = box1.x+box1.w;
			}
			if( box0.y < box1.y ){
				y1 = box1.y;
				y2 = box0.y+box0.h;
			}else{
				y1 = box0.y;
				y2 = box1.y+box1.h;
			}

			rColPos.X = x1 + (x2-x1)*0.5f;
			rColPos.Y = y1 + (y2-y1)*0.5f;

			return true;
		}
		return false;
	}

	/// <summary>
	/// Scratch vectors shared by checkLineLine and the box-versus-data check; both overwrite them
	/// on each call.
	/// </summary>
	private static Vector2 s_WorkVec2_1 = new Vector2();
	private static Vector2 s_WorkVec2_2 = new Vector2();
	private static Vector2 s_WorkVec2_3 = new Vector2();

	// ２Ｄ線分と線分
	public static bool	checkLineLine(
		ref Vector3 rColPos,
		TelvefenLine line1, TelvefenLine line2
	){
		rColPos.X = 0;
		rColPos.Y = 0;

		// Direction of line1 from (x0,y0) to (x1,y1); p1 below holds the direction of line2.
		Vector2	p0 = s_WorkVec2_1;
		p0.X = line1.x1 - line1.x0;
		p0.Y = line1.y1 - line1.y0;

		Vector2	p1 = s_WorkVec2_2;
		p1.X = line2.x1 - line2.x0;
		p1.Y = line2.y1 - line2.y0;

		float	denominator = TelvefenMath.Vector2.cross( p0, p1 );
		// A zero denominator returns false before the division.
		if( denominator == 0.0f )
		{
			return false;
		}

		Vector2	p2 = s_WorkVec2_3;
		p2.X = line2.x0 - line1.x0;
		p2.Y = line2.y0 - line1.y0;
	
		float	tc0	= TelvefenMath.Vector2.cross( p2,	p0 );
		float	tc1	= TelvefenMath.Vector2.cross( p2,	p1 );

		// t0 is the parameter along line1 and t1 the parameter along line2 where the two lines
		// meet; both must lie within 0..1 for the segments to cross.
		float	t0 = tc1 / denominator;
		float	t1 = tc0 / denominator;

		//誤差がない判定をすると、パネルの端を通ったときにエラー判定が出る…
		if( t0 + 0.00001f < 0.0f || t0 - 0.00001f > 1.0f || t1 + 0.00001f < 0.0f || t1 - 0.00001f > 1.0f )
		{
			return false;
		}
		// t0 is clamped so that the returned point lies on line1. For example, t0 = -0.000005
		// passes the tolerance test and becomes 0, giving line1's start point. t1 needs no clamp
		// because only t0 is used.
		if ( t0 < 0.0f )
		{
			t0 = 0.0f;
		}
		else if ( t0 > 1.0f )
		{
			t0 = 1.0f;
		}

		rColPos.X = line1.x0 + (line1.x1-line1.x0)*t0;
		rColPos.Y = line1.y0 + (line1.y1-line1.y0)*t0;

		return true;
	}

	// 矩形と矩形[座標を返却する]
	public static bool	check( ref Vector3 rColPos, TelvefenBox box0, TelvefenCollisionData cd1 )
	{
		// Unlike the two-box overload, the result here is a per-axis overlap depth, not a point.
		// On a miss it is (0,0), and Z is left as passed in.
		rColPos.X = 0;
		rColPos.Y = 0;

		switch( cd1.m_Type ){
		case TelvefenCollisionData.Type.Box:
			// Only the first overlapping box in cd1 is used.
			for( int i = 0; i < cd1.m_Num; i++ ){
				TelvefenBoxEx	sBox1 = cd1.m_Box[i];

				if( box0.x < sBox1.x+sBox1.w &&
					box0.y < sBox1.y+sBox1.h &&
					box0.x+box0.w > sBox1.x &&
					box0.y+box0.h > sBox1.y ) {
					// 衝突点を求める
					float	x,y;
					// Overlap depth on each axis, measured from the side box0 approaches from.
					// Example: box0 x=0,w=10 and sBox1 x=6 give x = 10-6 = 4.
					if( box0.x < sBox1.x ){
						x = (box0.x+box0.w) - sBox1.x;
					}else{
						x = (sBox1.x+sBox1.w) - box0.x;
					}
					if( box0.y < sBox1.y ){
						y = (box0.y+box0.h) - sBox1.y;
					}else{
						y = (sBox1.y+sBox1.h) - box0.y;
					}
					// With an object set, the sign of the result depends on the dot product of the
					// normalised depth (x,y) with the normalised X,Y of the object's move vector.
					if( cd1.m_Object != null ){
						Vector2	v0 = s_WorkVec2_3;

						Vector2	v1 = s_WorkVec2_1;
						Vector2	v2 = s_WorkVec2_2;
						Vector3	v = cd1.m_Object.getMoveVector();
						v0.X = x;
						v0.Y = y;
						TelvefenMath.Vector2.normalize( ref v1, v0 );
						v0.X = v.X;
						v0.Y = v.Y;
						TelvefenMath.Vector2.normalize( ref v2, v0 );

						float	angle = v1.Dot( v2 );
						// A positive dot product keeps the positive depths. Otherwise x and y are
						// replaced by negative distances to the far side; box0 x=0,w=10 against
						// sBox1 x=6,w=10 gives x = 0-(6+10) = -16.
						if ( angle > 0.0f ) {
							 rColPos.X = x;
							 rColPos.Y = y;
						}else{
							// あたり角度が邪魔してくるので無視
							if( box0.x < sBox1.x ){
								x = box0.x - (sBox1.x+sBox1.w);
							}else{
								x = sBox1.x - (box0.x+box0.w);
							}
							if( box0.y < sBox1.y ){
								y = box0.y - (sBox1.y+sBox1.h);
							}else{
								y = sBox1.y - (box0.y+box0.h);
							}
						}
					}
					// The values chosen above are written whether or not m_Object was set.
					rColPos.X = x;
					rColPos.Y = y;
					return true;
				}
			}
			break;
		case TelvefenCollisionData.Type.Invalid:
			break;
		case TelvefenCollisionData.Type.Circle:
			break;
		case TelvefenCollisionData.Type.Line:
			break;
		case TelvefenCollisionData.Type.Capsule:
			break;
		default:
			break;
		}
		return false;
	}

	// コリジョンと判定
	public static bool	check( ref Vector3 rColPos, TelvefenCollisionData cd1, TelvefenCollisionData cd2 )
	{
		// Only Box against Box and Line against Line are handled. Every other combination returns
		// false, and this overload does not reset rColPos itself.
		switch( cd1.m_Type ){
		case TelvefenCollisionData.Type.Box:
			switch( cd2.m_Type ){
			case TelvefenCollisionData.Type.Invalid:
				break;
			case TelvefenCollisionData.Type.Circle:
				break;
			case TelvefenCollisionData.Type.Line:
				break;
			case TelvefenCollisionData.Type.Capsule:
				break;
			case TelvefenCollisionData.Type.Box:
				// Returns the centre of the overlap rectangle of the first overlapping pair,
				// computed as in the two-box overload.
				for( int i = 0; i < cd1.m_Num; i++ ){
					TelvefenBoxEx	box1 = cd1.m_Box[i];
					for( int j = 0; j < cd2.m_Num; j++ ){
						TelvefenBoxEx	box2 = cd2.m_Box[j];
						if( box1.x < box2.x+box2.w &&
							box1.y < box2.y+box2.h &&
							box1.x+box1.w > box2.x &&
							box1.y+box1.h > box2.y ) {
							// 衝突点を求める
							float		x1,x2,y1,y2;
							if( box1.x < box2.x ){
								x1 = box2.x;
								x2 = box1.x+box1.w;
							}else{
								x1 = box1.x;
								x2 = box2.x+box2.w;
							}
							if( box1.y < box2.y ){
								y1 = box2.y;
								y2 = box1.y+box1.h;
							}else{
								y1 = box1.y;
								y2 = box2.y+box2.h;
							}

							rColPos.X = x1 + (x2-x1)*0.5f;
							rColPos.Y = y1 + (y2-y1)*0.5f;

							return true;
						}
					}
				}
				break;
			}
			break;
		case TelvefenCollisionData.Type.Line:
			switch( cd2.m_Type ){
			case TelvefenCollisionData.Type.Invalid:
				break;
			case TelvefenCollisionData.Type.Box:
				break;
			case TelvefenCollisionData.Type.Circle:
				break;
			case TelvefenCollisionData.Type.Line:
		// Line data is read from m_Capsule, with each entry used as a TelvefenLine. checkLineLine
		// resets rColPos for every pair, so a miss after any pair was tested leaves it at (0,0).
		for( int i = 0; i < cd1.m_Num; i++ ){
			TelvefenLine	line1 = cd1.m_Capsule[i];
			for( int j = 0; j < cd2.m_Num; j++ ){
				TelvefenLine	line2 = cd2.m_Capsule[j];
				if( checkLineLine( ref rColPos, line1, line2 ) ){
					return true;
				}
			}
		}
				break;
			case TelvefenCollisionData.Type.Capsule:
				break;
			}
			break;
		case TelvefenCollisionData.Type.Capsule:
			break;
		}
		return false;
	}

	//-------------------------

	// radius a caplulr
	public static bool	check( TelvefenCircle cir, TelvefenCapsule cap )
	{
		float	len = 0.0f;

		//---------------------
		Vector2	workVec = TelvefenWork.Vector2.work1;

		// Capsule axis from (x0,y0) to (x1,y1). A zero-length axis returns false even when the
		// circle covers that point.
		workVec.X = cap.x1 - cap.x0;
		workVec.Y = cap.y1 - cap.y0;
		len = workVec.LengthSquared();
		if( len == 0.0f ){ // 同じ位置にプロット？
			return false;
		}

		// The circle hits when its centre lies within r of the capsule axis, where r is the circle
		// radius plus half the capsule thickness.
		float	r  = cir.r + (cap.thick*0.5f);
		float	r2 = r*r;

		Vector2	cirVecS = TelvefenWork.Vector2.work2;
		Vector2	cirVecE = TelvefenWork.Vector2.work3;
		Vector2	workVec0 = TelvefenWork.Vector2.work4;

		cirVecS.X = cir.x - cap.x0;
		cirVecS.Y = cir.y - cap.y0;
		// The endpoint tests cover the rounded caps; both compare squared lengths, boundary
		// included.
		if ( cirVecS.LengthSquared() <= r2 ) {
			return true;
		}
		cirVecE.X = cir.x - cap.x1;
		cirVecE.Y = cir.y - cap.y1;
		if ( cirVecE.LengthSquared() <= r2 ) {
			return true;
		}

		// カプセルのベクトルにcirVecSをアダプトする
		float	len0 = cirVecS.Dot( workVec );
		// len1 is the projection of the centre onto the axis as a fraction of its length; values
		// outside 0..1 are left to the endpoint tests. Example: capsule (0,0)-(10,0) with thick 2
		// and circle (5,1.5) with r 1 give r=2 and len1=50/100=0.5, so the closest point is (5,0)
		// and 2.25 <= 4 is a hit.
		float	len1 = len0 / len;
		if ( len1 > 0.0f && len1 < 1.0f ) {
			workVec0.X = cir.x - (cap.x0 + workVec.X * len1);
			workVec0.Y = cir.y - (cap.y0 + workVec.Y * len1);
			if( workVec0.LengthSquared() <= r2 ) {
				return true;
			}
		}
		return false;
	}  
}
