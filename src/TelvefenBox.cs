/*
 * Axis-aligned box stored as public floats for position and size. clear and copy are virtual, so
 * subclasses can reset or copy their own derived fields as well.
 */
using System.Runtime;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using Debug=Sce.PlayStation.Core.Utility.Debug;

public class TelvefenBox
{
	// ゲーム的に作っているのではないので、内部変数はpublicにしておく
	public float x;
	public float y;
	public float w;
	public float h;

	public virtual void clear()
	{
		x = 0.0f;
		y = 0.0f;
		w = 0.0f;
		h = 0.0f;
	}

	/// <summary>
	/// Copies all four fields from src. A null src throws NullReferenceException.
	/// </summary>
	public virtual void copy( TelvefenBox src )
	{
		x = src.x;
		y = src.y;
		w = src.w;
		h = src.h;
	}
}
