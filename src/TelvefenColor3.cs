/*
 * RGB colour held as three public floats. set assigns all three at once without clamping.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;

using Debug=Sce.PlayStation.Core.Utility.Debug;

public class TelvefenColor3
{
	public float R;
	public float G;
	public float B;



	public void set( float r , float g , float b )
	{
		R = r;
		G = g;
		B = b;
	}
}
