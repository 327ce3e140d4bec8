using Sce.PlayStation.Core;
/// <summary>
/// An empty class holding no effect data.
/// </summary>
public class EffectDef
{
	public EffectDef()
	{
	}
}
