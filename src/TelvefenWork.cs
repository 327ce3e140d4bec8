/*
 * Provides shared static scratch objects for vectors, colours and shapes, so code can borrow a
 * temporary without allocating one. Each nested class is named after the type it serves, which
 * hides the Sce.PlayStation.Core vector types inside TelvefenWork; that is why those types are
 * spelled out in full. Every caller gets the same instances, so a work object must not be held
 * across a call that may use it too.
 */
using Sce.PlayStation.Core;

public class TelvefenWork {
	public class Vector2 {
		public static Sce.PlayStation.Core.Vector2 zero = new Sce.PlayStation.Core.Vector2();
		public static Sce.PlayStation.Core.Vector2 one = new Sce.PlayStation.Core.Vector2();

		public static Sce.PlayStation.Core.Vector2 work1 = new Sce.PlayStation.Core.Vector2();
		public static Sce.PlayStation.Core.Vector2 work2 = new Sce.PlayStation.Core.Vector2();
		public static Sce.PlayStation.Core.Vector2 work3 = new Sce.PlayStation.Core.Vector2();
		public static Sce.PlayStation.Core.Vector2 work4 = new Sce.PlayStation.Core.Vector2();

		/// <summary>
		/// Rewrites zero before returning it, so a caller still gets (0, 0) even if someone changed
		/// the shared instance earlier.
		/// </summary>
		public static Sce.PlayStation.Core.Vector2 getZero() {
			zero.X = 0;
			zero.Y = 0;
			return zero;
		}
		/// <summary>
		/// Resets to (1, 1) each time for the same reason; the field starts out as zero until this
		/// runs.
		/// </summary>
		public static Sce.PlayStation.Core.Vector2 getOne() {
			one.X = 1;
			one.Y = 1;
			return one;
		}
	}


	public class Vector3 {
		public static Sce.PlayStation.Core.Vector3 zero = new Sce.PlayStation.Core.Vector3();
		public static Sce.PlayStation.Core.Vector3 one = new Sce.PlayStation.Core.Vector3();

		public static Sce.PlayStation.Core.Vector3 work1 = new Sce.PlayStation.Core.Vector3();
		public static Sce.PlayStation.Core.Vector3 work2 = new Sce.PlayStation.Core.Vector3();
		public static Sce.PlayStation.Core.Vector3 work3 = new Sce.PlayStation.Core.Vector3();
		public static Sce.PlayStation.Core.Vector3 work4 = new Sce.PlayStation.Core.Vector3();

		/// <summary>
		/// Same reset pattern, across three components.
		/// </summary>
		public static Sce.PlayStation.Core.Vector3 getZero() {
			zero.X = 0;
			zero.Y = 0;
			zero.Z = 0;
			return zero;
		}
		public static Sce.PlayStation.Core.Vector3 getOne() {
			one.X = 1;
			one.Y = 1;
			one.Z = 1;
			return one;
		}
	}


	public class Vector4 {
		public static Sce.PlayStation.Core.Vector4 work1 = new Sce.PlayStation.Core.Vector4();
	}


	public class Color3 {
		public static TelvefenColor3 work1 = new TelvefenColor3();
		public static TelvefenColor3 work2 = new TelvefenColor3();
	}
	public class Color4 {
		public static TelvefenColor4 work1 = new TelvefenColor4();
		public static TelvefenColor4 work2 = new TelvefenColor4();
	}
	public class Box {
		public static TelvefenBox work1 = new TelvefenBox();
		public static TelvefenBox work2 = new TelvefenBox();
	}
	public class BoxEx {
		public static TelvefenBoxEx work1 = new TelvefenBoxEx();
		public static TelvefenBoxEx work2 = new TelvefenBoxEx();
	}
	public class Circle {
		public static TelvefenCircle work1 = new TelvefenCircle();
		public static TelvefenCircle work2 = new TelvefenCircle();
	}
	public class Capsule {
		public static TelvefenCapsule work1 = new TelvefenCapsule();
		public static TelvefenCapsule work2 = new TelvefenCapsule();
	}
};
