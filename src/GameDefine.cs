/*
 * Map constants and two parallel 32-entry tables read at the same index: tblCollisionBit gives
 * which sides block as MapColBit flags, and tblColCheckBit gives which checks apply as MapCheckBit
 * flags. Both halves of each table follow one 16-entry layout that ends in an INVALID entry.
 */
using System.Collections.ObjectModel;

public class MapDef
{
	public const float	BASE_SCALE		= (2.0f);
	public const int	CHIP_SIZE		= (16);
	public const int	TILE_SIZE		= (64);
	public const int	ENEMY_NO_NUM	= (4);
	public const int	EVENT_NO_NUM	= (8);
	public const int	PHASE_NUM		= (8);

	/// <summary>
	/// Trailing comments give each entry's combined bit value, so entry 0 is 15, all four sides.
	/// Entries 16–31 repeat 0–15 exactly, so index 16+k differs from index k only in the check-bit
	/// table.
	/// </summary>
	public static readonly ReadOnlyCollection<int> tblCollisionBit = new ReadOnlyCollection<int>(new int[] {
		15, // 0
		MapColBit.U, // 1
		MapColBit.D, // 2
		MapColBit.L, // 4
		MapColBit.R, // 8
		MapColBit.U|MapColBit.L, // 5
		MapColBit.U|MapColBit.R, // 9
		MapColBit.D|MapColBit.L, // 6
		MapColBit.D|MapColBit.R, // 10
		MapColBit.U|MapColBit.L|MapColBit.R, // 13
		MapColBit.D|MapColBit.L|MapColBit.R, // 14
		MapColBit.U|MapColBit.D|MapColBit.L, // 7
		MapColBit.U|MapColBit.D|MapColBit.R, // 11
		MapColBit.U, // 1
		MapColBit.D, // 2
		MapColBit.NONE, // INVALID

		15, // 0
		MapColBit.U, // 1
		MapColBit.D, // 2
		MapColBit.L, // 4
		MapColBit.R, // 8
		MapColBit.U|MapColBit.L, // 5
		MapColBit.U|MapColBit.R, // 9
		MapColBit.D|MapColBit.L, // 6
		MapColBit.D|MapColBit.R, // 10
		MapColBit.U|MapColBit.L|MapColBit.R, // 13
		MapColBit.D|MapColBit.L|MapColBit.R, // 14
		MapColBit.U|MapColBit.D|MapColBit.L, // 7
		MapColBit.U|MapColBit.D|MapColBit.R, // 11
		MapColBit.U, // 1
		MapColBit.D, // 2
		MapColBit.NONE, // INVALID
	});

	/// <summary>
	/// The first half pairs with Both|Ground (value 3) and the second half with Ground alone (2);
	/// the INVALID entry of each half carries None.
	/// </summary>
	public static readonly ReadOnlyCollection<uint> tblColCheckBit = new ReadOnlyCollection<uint>(new uint[] {
		MapCheckBit.Both|MapCheckBit.Ground , // 0
		MapCheckBit.Both|MapCheckBit.Ground , // 1
		MapCheckBit.Both|MapCheckBit.Ground , // 2
		MapCheckBit.Both|MapCheckBit.Ground , // 4
		MapCheckBit.Both|MapCheckBit.Ground , // 8
		MapCheckBit.Both|MapCheckBit.Ground , // 5
		MapCheckBit.Both|MapCheckBit.Ground , // 9
		MapCheckBit.Both|MapCheckBit.Ground , // 6
		MapCheckBit.Both|MapCheckBit.Ground , // 10
		MapCheckBit.Both|MapCheckBit.Ground , // 13
		MapCheckBit.Both|MapCheckBit.Ground , // 14
		MapCheckBit.Both|MapCheckBit.Ground , // 7
		MapCheckBit.Both|MapCheckBit.Ground , // 11
		MapCheckBit.Both|MapCheckBit.Ground , // 1
		MapCheckBit.Both|MapCheckBit.Ground , // 2
		MapCheckBit.None   , // INVALID

		MapCheckBit.Ground , // 0
		MapCheckBit.Ground , // 1
		MapCheckBit.Ground , // 2
		MapCheckBit.Ground , // 4
		MapCheckBit.Ground , // 8
		MapCheckBit.Ground , // 5
		MapCheckBit.Ground , // 9
		MapCheckBit.Ground , // 6
		MapCheckBit.Ground , // 10
		MapCheckBit.Ground , // 13
		MapCheckBit.Ground , // 14
		MapCheckBit.Ground , // 7
		MapCheckBit.Ground , // 11
		MapCheckBit.Ground , // 1
		MapCheckBit.Ground , // 2
		MapCheckBit.None   , // INVALID
	});
}

/// <summary>
/// U=1, D=2, L=4, R=8, so any set of sides fits in four bits, with 15 meaning all.
/// </summary>
public class MapColBit
{
	public const int	NONE	= (0);
	public const int	U		= (1<<0);
	public const int	D		= (1<<1);
	public const int	L		= (1<<2);
	public const int	R		= (1<<3);
}

public class MapCheckBit
{
	public const uint	None	= (0);
	public const uint	Both	= (1<<0);
	public const uint	Ground	= (1<<1);
}
