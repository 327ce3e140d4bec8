// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core): the vector, matrix and
// math types that the game computes with. Only the members that src/ calls.
using System;

namespace Sce.PlayStation.Core
{
	public struct Vector2
	{
		public float X, Y;

		public Vector2( float x, float y ) { X = x; Y = y; }

		public float Length() { return (float)Math.Sqrt( X * X + Y * Y ); }
		public float LengthSquared() { return X * X + Y * Y; }
		public float Dot( Vector2 v ) { return X * v.X + Y * v.Y; }
		public bool IsZero() { return X == 0f && Y == 0f; }

		/// <summary>Turns the vector by angle radians.</summary>
		public Vector2 Rotate( float angle )
		{
			float c = (float)Math.Cos( angle ), s = (float)Math.Sin( angle );
			return new Vector2( X * c - Y * s, X * s + Y * c );
		}

		public static Vector2 operator *( Vector2 v, float f ) { return new Vector2( v.X * f, v.Y * f ); }
		public static Vector2 operator *( float f, Vector2 v ) { return v * f; }
		public override string ToString() { return "(" + X + "," + Y + ")"; }
	}

	public struct Vector3
	{
		public float X, Y, Z;

		public Vector3( float x, float y, float z ) { X = x; Y = y; Z = z; }

		public Vector3 Xyz
		{
			get { return new Vector3( X, Y, Z ); }
			set { X = value.X; Y = value.Y; Z = value.Z; }
		}

		public float Length() { return (float)Math.Sqrt( X * X + Y * Y + Z * Z ); }
		public float LengthSquared() { return X * X + Y * Y + Z * Z; }
		public bool IsZero() { return X == 0f && Y == 0f && Z == 0f; }

		/// <summary>Turns v by angle radians about the Z axis.</summary>
		public static void RotateZ( ref Vector3 v, float angle, out Vector3 result )
		{
			float c = (float)Math.Cos( angle ), s = (float)Math.Sin( angle );
			result = new Vector3( v.X * c - v.Y * s, v.X * s + v.Y * c, v.Z );
		}

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.X + b.X, a.Y + b.Y, a.Z + b.Z ); }
		public static bool operator ==( Vector3 a, Vector3 b ) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
		public static bool operator !=( Vector3 a, Vector3 b ) { return !( a == b ); }
		public override bool Equals( object o ) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return X.GetHashCode() ^ Y.GetHashCode() * 31 ^ Z.GetHashCode() * 17; }
		public override string ToString() { return "(" + X + "," + Y + "," + Z + ")"; }
	}

	public struct Vector4
	{
		public float X, Y, Z, W;

		public Vector4( float x, float y, float z, float w ) { X = x; Y = y; Z = z; W = w; }

		public float R { get { return X; } set { X = value; } }
		public float G { get { return Y; } set { Y = value; } }
		public float B { get { return Z; } set { Z = value; } }
		public float A { get { return W; } set { W = value; } }

		public static void Lerp( ref Vector4 a, ref Vector4 b, float t, out Vector4 result )
		{
			result = new Vector4( a.X + ( b.X - a.X ) * t, a.Y + ( b.Y - a.Y ) * t,
								  a.Z + ( b.Z - a.Z ) * t, a.W + ( b.W - a.W ) * t );
		}
	}

	/// <summary>A 4x4 matrix, column-major: the last four values are the translation column.</summary>
	public struct Matrix4
	{
		public Vector4 ColumnX, ColumnY, ColumnZ, ColumnW;

		public Matrix4( float m00, float m01, float m02, float m03,
						float m10, float m11, float m12, float m13,
						float m20, float m21, float m22, float m23,
						float m30, float m31, float m32, float m33 )
		{
			ColumnX = new Vector4( m00, m01, m02, m03 );
			ColumnY = new Vector4( m10, m11, m12, m13 );
			ColumnZ = new Vector4( m20, m21, m22, m23 );
			ColumnW = new Vector4( m30, m31, m32, m33 );
		}

		public static Matrix4 Translation( float x, float y, float z )
		{
			return new Matrix4( 1, 0, 0, 0,  0, 1, 0, 0,  0, 0, 1, 0,  x, y, z, 1 );
		}

		/// <summary>The turn by angle (radians) about the unit vector axis.</summary>
		public static Matrix4 RotationAxis( Vector3 axis, float angle )
		{
			float c = (float)Math.Cos( angle ), s = (float)Math.Sin( angle ), t = 1 - c;
			float x = axis.X, y = axis.Y, z = axis.Z;
			return new Matrix4( t * x * x + c, t * x * y + s * z, t * x * z - s * y, 0,
								t * x * y - s * z, t * y * y + c, t * y * z + s * x, 0,
								t * x * z + s * y, t * y * z - s * x, t * z * z + c, 0,
								0, 0, 0, 1 );
		}

		public static Matrix4 operator *( Matrix4 a, Matrix4 b )
		{
			return new Matrix4 { ColumnX = a.transform( b.ColumnX ), ColumnY = a.transform( b.ColumnY ),
								 ColumnZ = a.transform( b.ColumnZ ), ColumnW = a.transform( b.ColumnW ) };
		}

		private Vector4 transform( Vector4 v )
		{
			return new Vector4( ColumnX.X * v.X + ColumnY.X * v.Y + ColumnZ.X * v.Z + ColumnW.X * v.W,
								ColumnX.Y * v.X + ColumnY.Y * v.Y + ColumnZ.Y * v.Z + ColumnW.Y * v.W,
								ColumnX.Z * v.X + ColumnY.Z * v.Y + ColumnZ.Z * v.Z + ColumnW.Z * v.W,
								ColumnX.W * v.X + ColumnY.W * v.Y + ColumnZ.W * v.Z + ColumnW.W * v.W );
		}
	}

	public static class FMath
	{
		public static float Abs( float x ) { return Math.Abs( x ); }
		public static float Cos( float x ) { return (float)Math.Cos( x ); }
		public static float Sin( float x ) { return (float)Math.Sin( x ); }
		public static float Sqrt( float x ) { return (float)Math.Sqrt( x ); }
		public static float Max( float a, float b ) { return Math.Max( a, b ); }
		public static float Floor( float x ) { return (float)Math.Floor( x ); }
	}
}

namespace Sce.PlayStation.Core.Utility
{
	/// <summary>Stand-in for the runtime's debug helpers; src/ names it only in using lines.</summary>
	public static class Debug
	{
	}
}

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	/// <summary>Placeholder: src/ names this namespace only in using lines.</summary>
	internal static class Placeholder { }
}

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	/// <summary>Placeholder: src/ names this namespace only in using lines.</summary>
	internal static class Placeholder { }
}
