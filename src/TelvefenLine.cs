/*
 * Line segment from (x0, y0) to (x1, y1) as public floats; it is also the base of the capsule
 * type.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;

using Debug=Sce.PlayStation.Core.Utility.Debug;

public class TelvefenLine
{
	// ゲームデータではないので公開しておく
	public float x0;
	public float y0;
	public float x1;
	public float y1;
}
