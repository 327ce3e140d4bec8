/*
 * A line segment from the base class plus a thickness value, with no behaviour of its own.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;

using Debug=Sce.PlayStation.Core.Utility.Debug;

public class TelvefenCapsule : TelvefenLine
{
	// ゲームデータではないので公開しておく
	public float thick;
}
