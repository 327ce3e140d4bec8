/// <summary>
/// Holds a single shared constant, DEFAULT, whose value is -1.
/// </summary>
public class ScriptDef
{
	public const int DEFAULT = -1;
}
