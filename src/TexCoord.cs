/// <summary>
/// Stores two float pairs, (U0, V0) and (U1, V1); the constructor zeroes all four through clear.
/// </summary>
public class TexCoord
{
	public float U0;
	public float V0;
	public float U1;
	public float V1;

	public TexCoord ()
	{
		clear ();
	}

	public void clear()
	{
		U0 = 0.0f;
		V0 = 0.0f;
		U1 = 0.0f;
		V1 = 0.0f;
	}
}
