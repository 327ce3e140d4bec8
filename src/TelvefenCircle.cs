/*
 * Circle given by centre x, y and radius r, with a field-by-field copy from another circle.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;

using Debug=Sce.PlayStation.Core.Utility.Debug;

public class TelvefenCircle
{
	// ゲームデータではないので公開しておく
	public float x;
	public float y;
	public float r;

	public void copy( TelvefenCircle src )
	{
		x = src.x;
		y = src.y;
		r = src.r;
	}
}
