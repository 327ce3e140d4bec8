/*
 * Static vector helpers for the platform's Vector2 and Vector3 types, nested under names that
 * shadow them, which is why the platform types are written out in full. Normalization, planar
 * rotation and angle queries are built on each other: the angle-from-position methods normalize a
 * difference vector and pass it to getVectorAngleRad. The Vector3 helpers other than normalize and
 * getDirectionVector work only in the XY plane and ignore Z.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;


public class TelvefenMath
{
	// 内部クラス

	/* 2D ベクトル */
	public class Vector2
	{
		/// <summary>
		/// Returned by the Zero property; because the type is a value type, callers receive a copy
		/// and cannot alter it.
		/// </summary>
		private static Sce.PlayStation.Core.Vector2 m_Zero = new Sce.PlayStation.Core.Vector2(0f, 0f);
		public static Sce.PlayStation.Core.Vector2 Zero
		{
			get { return m_Zero; }
		}

		// 外積
		public static float cross(Sce.PlayStation.Core.Vector2 vec1, Sce.PlayStation.Core.Vector2 vec2)
		{
			// Z component of the 3D cross product: positive when vec2 lies counterclockwise of
			// vec1, so (1,0) and (0,1) give 1.
			return vec1.X * vec2.Y - vec1.Y * vec2.X;
		}
		
		// 長さ1にする
		public static void normalize(ref Sce.PlayStation.Core.Vector2 vec)
		{
			// A zero or NaN length leaves the vector unchanged rather than dividing by zero.
			float len = vec.Length();
			
			// 長さが0かチェック
			if(len != 0f && ! float.IsNaN(len))
			{
				vec.X /= len;
				vec.Y /= len;
			}
		}
		public static void normalize(ref Sce.PlayStation.Core.Vector2 vec_dst, Sce.PlayStation.Core.Vector2 vec_src)
		{
			float len = vec_src.Length();

			// 長さが0かチェック
			if(len != 0f && ! float.IsNaN(len)) {
				vec_dst.X = vec_src.X / len;
				vec_dst.Y = vec_src.Y / len;
			} else {
				// The zero or NaN case copies the source unchanged into the destination.
				vec_dst.X = vec_src.X;
				vec_dst.Y = vec_src.Y;
			}
		}

		/// <summary>
		/// Static scratch vectors; the methods below copy them into locals before use, so the
		/// static fields themselves are not written.
		/// </summary>
		public static Sce.PlayStation.Core.Vector2 m_LocalWork1 = default(Sce.PlayStation.Core.Vector2);
		public static Sce.PlayStation.Core.Vector2 m_LocalWork2 = default(Sce.PlayStation.Core.Vector2);
		public static Sce.PlayStation.Core.Vector2 m_LocalWork3 = default(Sce.PlayStation.Core.Vector2);
		public static Sce.PlayStation.Core.Vector2 m_LocalWork4 = default(Sce.PlayStation.Core.Vector2);

        // ベクトルを回転　radは角度（ラジアン）
		public static void rotate(ref Sce.PlayStation.Core.Vector2 vec, float rad)
		{
			float x1, y1;
			float sine, cosine;
			
			x1 = vec.X;
			y1 = vec.Y;
			
			sine = (float)System.Math.Sin(rad);
			cosine = (float)System.Math.Cos(rad);
			
			// Standard 2D rotation: positive angles turn counterclockwise, so (1,0) by π/2 gives
			// about (0,1).
			vec.X = x1 * cosine - y1 * sine;
			vec.Y = x1 * sine + y1 * cosine;
		}		
		
		// ベクトルの角度（ラジアン）
		public static float getRadianRad(Sce.PlayStation.Core.Vector2 vec)
		{
			// Result lies in -π to π, measured from the +X axis.
			return (float)System.Math.Atan2(vec.Y, vec.X);
		}

		// ベクトルの角度（度）
		public static float getRadianDeg(Sce.PlayStation.Core.Vector2 vec)
		{
			return TelvefenUtility.RadToDeg((float)System.Math.Atan2(vec.Y, vec.X));
		}
		
		// ベクトルv1とv2の角度（ラジアン）
		public static float getVectorAngleLightRad(Sce.PlayStation.Core.Vector2 v1, Sce.PlayStation.Core.Vector2 v2)
		{
			float rad = float.MaxValue;
			// This is the dot product only. acos returns the angle only if both inputs are unit
			// length. Perpendicular vectors give π/2.
			float cos = v1.X * v2.X + v1.Y * v2.Y;
			
			// Acos of a value outside -1 to 1, as non-unit inputs can give, yields NaN, which is
			// returned as is; float.MaxValue comes back only when the dot product itself is NaN.
			if(!float.IsNaN(cos))
				rad = (float)System.Math.Acos(cos);
			return rad;
		}
		
		/// <summary>
		/// Signed angle from v1 to v2 via Atan2(cross, dot), in -π to π; because Atan2 uses only
		/// the ratio, inputs need not be unit length.
		/// </summary>
		public static float getVectorAngleRad(Sce.PlayStation.Core.Vector2 v1, Sce.PlayStation.Core.Vector2 v2)
		{
			float rad = float.MaxValue;
			float cos = v1.X * v2.X + v1.Y * v2.Y;
			float sin = v1.X * v2.Y - v1.Y * v2.X;
			
			// Only a zero vector, where sine and cosine are both zero, returns
			// float.MaxValue.
			if((cos != 0)||(sin != 0))
				rad = (float)System.Math.Atan2(sin, cos);
			
			return rad;
		}
		
		// pos1 から pos2 への角度（度）
		public static float getVectorAngleDegFromPos(Sce.PlayStation.Core.Vector3 pos1, Sce.PlayStation.Core.Vector3 pos2)
		{
            // Drops Z and reuses the 2D overload.
            Sce.PlayStation.Core.Vector2 v1 = m_LocalWork3;
            Sce.PlayStation.Core.Vector2 v2 = m_LocalWork4;
            v1.X = pos1.X;
            v1.Y = pos1.Y;
            v2.X = pos2.X;
            v2.Y = pos2.Y;
            return getVectorAngleDegFromPos(v1, v2);
		}

		public static float getVectorAngleDegFromPos(Sce.PlayStation.Core.Vector2 pos1, Sce.PlayStation.Core.Vector2 pos2)
		{
			float ret;
            Sce.PlayStation.Core.Vector2 v1 = m_LocalWork1;
			Sce.PlayStation.Core.Vector2 v2 = m_LocalWork2;
			
			v1.X = 1f;
			v1.Y = 0f;
			v2.X = pos2.X - pos1.X;
			v2.Y = pos2.Y - pos1.Y;
			normalize(ref v2);

			// The angle is from the +X axis to the direction pos1→pos2, truncated toward zero to
			// whole degrees: (0,0) to (0,1) gives 90, (0,0) to (0,-1) gives -90. Equal positions
			// make getVectorAngleRad return float.MaxValue before the conversion.
			ret = (int)TelvefenUtility.RadToDeg(getVectorAngleRad(v1, v2));
			return ret;
		}
		
		
		/// <summary>
		/// Unit vector pointing from v1 to v2; equal points leave a zero vector.
		/// </summary>
		public static void getDirectionVector(ref Sce.PlayStation.Core.Vector2 dir, Sce.PlayStation.Core.Vector2 v1, Sce.PlayStation.Core.Vector2 v2)
		{
			dir.X = v2.X - v1.X;
			dir.Y = v2.Y - v1.Y;
			normalize(ref dir);
		}

		/// <summary>
		/// Uses only the X and Y of the 3D points.
		/// </summary>
		public static void getDirectionVector(ref Sce.PlayStation.Core.Vector2 dir, Sce.PlayStation.Core.Vector3 v1, Sce.PlayStation.Core.Vector3 v2)
		{
			dir.X = v2.X - v1.X;
			dir.Y = v2.Y - v1.Y;
			normalize(ref dir);
		}
	}



	public class Vector3
	{
		private static Sce.PlayStation.Core.Vector3 m_Zero = new Sce.PlayStation.Core.Vector3(0f, 0f, 0f);
		public static Sce.PlayStation.Core.Vector3 Zero
		{
			get { return m_Zero; }
		}

		public static Sce.PlayStation.Core.Vector3 m_LocalWork1 = default(Sce.PlayStation.Core.Vector3);
		public static Sce.PlayStation.Core.Vector3 m_LocalWork2 = default(Sce.PlayStation.Core.Vector3);
		
		// 長さ1にする
		public static void normalize(ref Sce.PlayStation.Core.Vector3 vec)
		{
			// Normalizes in all three components, with the same zero and NaN guard as the 2D
			// version.
			float len = vec.Length();
			
			// 長さが0かチェック
			if(len != 0f && ! float.IsNaN(len))
			{
				vec.X /= len;
				vec.Y /= len;
				vec.Z /= len;
			}
		}
		public static void normalize(ref Sce.PlayStation.Core.Vector3 vec_dst, Sce.PlayStation.Core.Vector3 vec_src)
		{
			float len = vec_src.Length();
			
			// 長さが0かチェック
			if(len != 0f && ! float.IsNaN(len))
			{
				vec_dst.X = vec_src.X / len;
				vec_dst.Y = vec_src.Y / len;
				vec_dst.Z = vec_src.Z / len;
			}
			else
			{
				vec_dst.X = vec_src.X;
				vec_dst.Y = vec_src.Y;
				vec_dst.Z = vec_src.Z;
			}
		}
		

		// ベクトルを回転　radは角度（ラジアン）
		public static void rotate(ref Sce.PlayStation.Core.Vector3 vec, float rad)
		{
			// Rotates about the Z axis only; Z is left unchanged.
			float x1, y1;
			float sine, cosine;
			
			x1 = vec.X;
			y1 = vec.Y;
			
			sine = (float)System.Math.Sin(rad);
			cosine = (float)System.Math.Cos(rad);
			
			vec.X = x1 * cosine - y1 * sine;
			vec.Y = x1 * sine + y1 * cosine;
		}
		
		
		// ベクトルの角度（ラジアン）
		public static float getRadianRad(Sce.PlayStation.Core.Vector3 vec)
		{
			return (float)System.Math.Atan2(vec.Y, vec.X);
		}

		// ベクトルの角度（度）
		public static float getRadianDeg(Sce.PlayStation.Core.Vector3 vec)
		{
			return TelvefenUtility.RadToDeg((float)System.Math.Atan2(vec.Y, vec.X));
		}
		
		// ベクトルv1とv2の角度（ラジアン）
		public static float getVectorAngleLightRad(Sce.PlayStation.Core.Vector3 v1, Sce.PlayStation.Core.Vector3 v2)
		{
			float rad = float.MaxValue;
			// Uses only X and Y, so Z does not affect the result.
			float cos = v1.X * v2.X + v1.Y * v2.Y;
			
			if(!float.IsNaN(cos))
				rad = (float)System.Math.Acos(cos);
			return rad;
		}
		
		/// <summary>
		/// Same planar signed angle as the Vector2 version; Z is ignored.
		/// </summary>
		public static float getVectorAngleRad(Sce.PlayStation.Core.Vector3 v1, Sce.PlayStation.Core.Vector3 v2)
		{
			float rad = float.MaxValue;
			float cos = v1.X * v2.X + v1.Y * v2.Y;
			float sin = v1.X * v2.Y - v1.Y * v2.X;
			
			if((cos != 0)||(sin != 0))
				rad = (float)System.Math.Atan2(sin, cos);
			
			return rad;
		}
		

		// 方向ベクトル
		public static void getDirectionVector(ref Sce.PlayStation.Core.Vector3 dir, Sce.PlayStation.Core.Vector3 v1, Sce.PlayStation.Core.Vector3 v2)
		{
			// Unlike the other Vector3 helpers, this one includes Z in the direction.
			dir.X = v2.X - v1.X;
			dir.Y = v2.Y - v1.Y;
			dir.Z = v2.Z - v1.Z;
			normalize(ref dir);
		}
    }
}
