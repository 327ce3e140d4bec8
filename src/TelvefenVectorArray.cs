/*
 * Wraps fixed-size public arrays of Vector2, Vector3 and Vector4, with each element created as
 * zero. The clear methods zero the elements in place and keep the same array, so references to vec
 * stay valid. Only the Vector2 wrapper can be disposed, which drops its array.
 */
using System;
using Sce.PlayStation.Core;

public class TelvefenVector2Array : IDisposable {
	public Vector2[] vec;

	public TelvefenVector2Array( int num ) {
		this.vec = new Vector2[num];
		for ( int i = 0; i < vec.Length; i++ ) {
			vec[i] = new Vector2( 0f, 0f );
		}
	}
	public void Dispose() {
		vec = null;
	}
	//-------------------------------------
	// クリア
	public void clear() {
		for ( int i = 0; i < vec.Length; i++ ) {
			vec[i].X = 0;
			vec[i].Y = 0;
		}
	}
}

public class TelvefenVector3Array {
	public Vector3[] vec;

	public TelvefenVector3Array( int num ) {
		this.vec = new Vector3[num];
		for ( int i = 0; i < vec.Length; i++ ) {
			vec[i] = new Vector3( 0f, 0f, 0f );
		}
	}
	//-------------------------------------
	// クリア
	public void clear() {
		for ( int i = 0; i < vec.Length; i++ ) {
			vec[i].X = 0;
			vec[i].Y = 0;
			vec[i].Z = 0;
		}
	}
}

public class TelvefenVector4Array {
	public Vector4[] vec;

	public TelvefenVector4Array( int num ) {
		this.vec = new Vector4[num];
		for ( int i = 0; i < vec.Length; i++ ) {
			vec[i] = new Vector4( 0f, 0f, 0f, 0f );
		}
	}
}
