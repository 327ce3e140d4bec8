/*
 * Builds an array of texture coordinates, each preset to the full 0-to-1 range.
 */
using Sce.PlayStation.Core;


public class TelvefenTexCoordArray {
	public TexCoord[] uv;

	public TelvefenTexCoordArray( int num ) {
		uv = new TexCoord[num];
		for ( int i=0; i<uv.Length; i++ ) {
			uv[i] = new TexCoord();
			uv[i].U0 = 0;		uv[i].V0 = 0;
			uv[i].U1 = 1;		uv[i].V1 = 1;
		}
	}
}
