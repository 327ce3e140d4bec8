/*
 * Adds cached half width and half height to the box. copy recomputes them, but direct writes to w
 * or h leave them stale until calc is called.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using Debug=Sce.PlayStation.Core.Utility.Debug;

public class TelvefenBoxEx : TelvefenBox
{
	// ゲーム的に作っているのではないので、内部変数はpublicにしておく
	public float w_half;
	public float h_half;

	public override void clear()
	{
		base.clear();
		w_half = 0.0f;
		h_half = 0.0f;
	}

	public override void copy( TelvefenBox src )
	{
		base.copy( src );
		calc();
	}

	/// <summary>
	/// Example: w = 10 and h = 4 give w_half = 5 and h_half = 2.
	/// </summary>
	public void calc()
	{
		w_half = w * 0.5f;
		h_half = h * 0.5f;
	}
}
