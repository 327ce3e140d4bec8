using Sce.PlayStation.Core;
/// <summary>
/// An empty class holding no effect data.
/// </summary>
/// <summary>
/// Effect priorities for ObjectMan.addEffect.
/// </summary>
public class EffectOrder
{
	public const int	Object_Top		= AppDef.PRIORITY_DEFAULT;
}

public class EffectDef
{
	public EffectDef()
	{
	}
}
