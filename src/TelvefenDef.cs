/*
 * Shared constants: numeric limits, the -1 or 0 sentinels used for invalid IDs and handles,
 * FLOAT_MAX sentinels for floats, pi multiples, frame lengths for 30 and 60 updates per second,
 * and preset colors.
 */
using Sce.PlayStation.Core;

//---------------------------------------------------
// からくら大陸nativeで使う固定定数値の定義
//---------------------------------------------------
// システム・ゲームで汎用的に使えるobject
class TelvefenConstant
{
	public const float F_0 = 0.0f;
	public const float F_1 = 1.0f;
}

class TelvefenDef
{
	//////////////////////
	// 数値
	//////////////////////

	// 整数領域
	public const int  INT_MIN = -2147483648;	// 最小値(-2147483648)

	// 整数領域
	public const int  INT_MAX = 2147483647;		// 最大値(2147483647)

	// 小数領域
	public const float FLOAT_MAX = 3.4028235E+38f;

	// 小数領域
	public const float FLOAT_MIN = -3.4028235E+38f;

	//////////////////////
	// 無効な数値
	//////////////////////
	public const int INVALID_ID    = -1;			// 無効なID
	/// <summary>
	/// Indexes, numbers and parameters use -1 as their invalid value.
	/// </summary>
	public const int INVALID_NO    = -1;		// 無効な番号
	public const int INVALID_INDEX = -1;		// 無効な配列の添字
	public const int INVALID_PARAM = -1;		// 無効なパラメータ

	/// <summary>
	/// Resource IDs and texture numbers use 0 as invalid instead of -1, so a check against -1
	/// misses them.
	/// </summary>
	public const int INVALID_RES_ID = 0;		// 無効なリソースID
	public const int INVALID_TEX_NO = 0;		// 無効なテクスチャNo

	public const int INVALID_TEX_HANDLE = -1;	// 無効なテクスチャハンドル
	public const int INVALID_SOUND_HANDLE = -1;

	/// <summary>
	/// Invalid float results equal FLOAT_MAX, so callers compare against these constants rather
	/// than a negative value.
	/// </summary>
	public const float INVALID_FLOAT_VALUE = FLOAT_MAX;	// 無効な小数戻り値

	public const float INVALID_TIME = FLOAT_MAX;	// 無効な時間

	public const float INVALID_RADIAN = FLOAT_MAX;	// 無効な角度戻り値

	/// <summary>
	/// UNLIMITED has the same value, -1, as the invalid sentinels, so the two cannot be told apart
	/// by value.
	/// </summary>
	public const int UNLIMITED = -1;	// 制限なし
	public const int RENDER_BUFFER_NUM = 1; // 描画用画像数

	// 円周率_２倍
	public const float PI_TWO = (3.1415927f * 2);

	// 円周率
	public const float PI = 3.1415927f;

	// 円周率_半分
	public const float PI_HALF = (3.1415927f * 0.5f);

	//////////////////////////////////
	// ゲームロジック(固定フレーム)
	//////////////////////////////////
	// 1Frameの長さ[FPS:30FPS]
	public const float FPS_30F_F = ( 30 + 0.3f); // [1/sec]

	// 1Frameの長さ[frame time:30FPS]
	public const float FRAME_TIME_30F_F = 0.033f; // [sec]
	/// <summary>
	/// 0.033 times 1000 may come out just under 33 in float, and the small addition keeps the cast
	/// at 33 rather than 32.
	/// </summary>
	public const long  FRAME_TIME_30F_MS = (long)( (FRAME_TIME_30F_F * 1000) + 0.00001f);
					// [msec] 切り捨て、miliSecを整数で扱う時はこちらを使う

	// 1Frameの長さ[FPS:60FPS]
	public const float FPS_60F_F = 58.82f; // [1/sec]

	// 1Frameの長さ[frame time:60FPS]
	public const float FRAME_TIME_60F_F = 0.017f; // [sec]

	/// <summary>
	/// 0.017 seconds becomes 17 milliseconds by the same rounding guard.
	/// </summary>
	public const long  FRAME_TIME_60F_MS = (long)( (FRAME_TIME_60F_F * 1000) + 0.00001f);

	//----------------------------------------
	// 色（DefineColor)
	//----------------------------------------

	public static Vector4
	COLOR_WHITE		= new Vector4( 255, 255, 255, 255 );

	/// <summary>
	/// Color components use a 0 to 255 scale rather than 0 to 1, and the fourth component is 255 in
	/// each color.
	/// </summary>
	public static Vector4
	COLOR_BLACK		= new Vector4(   0,   0,   0, 255 );

	public static Vector4
	COLOR_GLAY		= new Vector4( 128, 128, 128, 255 );

	public static Vector4
	COLOR_LIGHT_GLAY= new Vector4( 160, 160, 160, 255 );

	public static Vector4
	COLOR_DARK_GLAY    = new Vector4( 80, 80, 80, 255 );

	public static Vector4
	COLOR_RED		= new Vector4( 255,   0,   0, 255 );

	public static Vector4
	COLOR_LIGHT_RED	= new Vector4( 255, 160, 160, 255 );

	public static Vector4
	COLOR_DARK_RED	= new Vector4( 255,   64,  64, 255 );

	public static Vector4
	COLOR_BLUE		= new Vector4(   0,   0, 255, 255 );

	public static Vector4
	COLOR_LIGHT_BLUE= new Vector4(  96, 160, 255, 255 );

	public static Vector4
	COLOR_DARK_BLUE	= new Vector4(   0,  32, 160, 255 );

	public static Vector4
	COLOR_YELLOW    = new Vector4( 255, 255,   0, 255 );

	public static Vector4
	COLOR_LIGHT_YELLOW = new Vector4( 255, 255, 128, 255 );

	public static Vector4
	COLOR_DARK_YELLOW  = new Vector4( 160, 160,   0, 255 );
}
