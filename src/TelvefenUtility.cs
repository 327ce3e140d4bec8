/*
 * Collects static helpers used across the program: little-endian packing and unpacking of integers
 * and floats in byte arrays, and a seeded pseudo-random generator with int and float range
 * wrappers. It also covers angle wrapping and conversion, looping, clamping and periodic wrapping
 * of values, plus debug-only assertions and log output. Every random wrapper draws from
 * getRandRate, which advances one shared state, so each call shifts the sequence for every other
 * caller. onInit must run first to seed that state.
 */
using System;
using System.Text;
using System.Diagnostics;
using Sce.PlayStation.Core;


// ●●●注意！●●●　ランダム系ルーチン意図せず変更しないでくださいね・・・
public class TelvefenUtility {

	public const long		RND_MAGIC_NO = 2557891637;
	public const long		RND_MAX_VALUE = 0xFFFFFF;	// 16777215 (24bit)

	private const string	LOG_FILE_NAME = "/Documents/DebugLog.txt";

	/// <summary>
	/// Shared generator state; only its low 24 bits survive each step.
	/// </summary>
	private static long		m_RndVal;

	public static void onInit() {
		// Seeds from the current clock ticks, so each run gives a different sequence.
		m_RndVal = System.DateTime.Now.Ticks;
	}

	// バイト配列をint変換(Little)
	public static int BytesToS32( byte[] bytes, int offset ) {
		int iRet = 0;
		// Each byte is masked before shifting so sign extension cannot spread into higher bits.
		// The fourth byte lands in the sign bit, so 0xFF 0xFF 0xFF 0xFF reads as -1.
		iRet |= ( (int)bytes[offset] & 0x000000FF );
		iRet |= ( (int)bytes[offset+1] & 0x000000FF ) << 8;
		iRet |= ( (int)bytes[offset+2] & 0x000000FF ) << 16;
		iRet |= ( (int)bytes[offset+3] & 0x000000FF ) << 24;
		return iRet;
	}
	// バイト配列をuint変換(Little)
	public static uint BytesToU32( byte[] bytes, int offset ) {
		uint iRet = 0;
		iRet |= bytes[offset];
		iRet |= (uint)bytes[offset+1] << 8;
		iRet |= (uint)bytes[offset+2] << 16;
		iRet |= (uint)bytes[offset+3] << 24;
		return iRet;
	}

	// バイト配列をshort変換(Little)
	public static short BytesToS16( byte[] bytes, int offset ) {
		short sRet = 0;
		sRet |= (short)( bytes[offset] & 0x00FF );
		// The high byte is shifted into bits 8 to 15 and the cast keeps it as the sign, so bytes
		// 0x00 0x80 read as -32768.
		sRet |= (short)( ( bytes[offset+1] & 0x00FF ) << 8 );
		return sRet;
	}
	// バイト配列をushort変換(Little)
	public static ushort BytesToU16( byte[] bytes, int offset ) {
		ushort sRet = 0;
		sRet |= (ushort)( bytes[offset] & 0x00FF );
		sRet |= (ushort)( ( bytes[offset+1] & 0x00FF ) << 8 );
		return sRet;
	}

	// バイト配列をsbyte変換
	public static sbyte BytesToS8( byte[] bytes, int offset ) {
		sbyte sRet = 0;
		sRet |= (sbyte)( bytes[offset] & 0x00FF );
		return sRet;
	}
	// バイト配列をbyte変換
	public static byte BytesToU8( byte[] bytes, int offset ) {
		byte sRet = 0;
		sRet |= (byte)( bytes[offset] & 0x00FF );
		return sRet;
	}

	// バイト配列をfloat変換(Little)
	public static float BytesToF32( byte[] bytes, int offset ) {
		// BitConverter reads the four bytes in the machine's byte order.
		return BitConverter.ToSingle( bytes, offset );
	}

	// s8をバイト配列に
	public static void S8ToBytes( byte[] bytes, int offset, sbyte val ) {
		bytes[offset] = (byte)( val & 0xFF );
	}

	// u8をバイト配列に
	public static void U8ToBytes( byte[] bytes, int offset, byte val ) {
		bytes[offset] = (byte)( val & 0xFF );
	}

	// s16をバイト配列に
	public static void S16ToBytes( byte[] bytes, int offset, short val ) {
		bytes[offset] = (byte)( val & 0xFF );
		// Writes the low byte first: for val 0x1234 the array gets 0x34, then 0x12.
		bytes[offset+1] = (byte)( ( val >> 8 ) & 0xFF );
	}
	// u16をバイト配列に
	public static void U16ToBytes( byte[] bytes, int offset, ushort val ) {
		bytes[offset] = (byte)( val & 0xFF );
		bytes[offset+1] = (byte)( ( val >> 8 ) & 0xFF );
	}

	// s32をバイト配列に
	public static void S32ToBytes( byte[] bytes, int offset, int val ) {
		bytes[offset] = (byte)( val & 0xFF );
		bytes[offset+1] = (byte)( ( val >> 8 ) & 0xFF );
		bytes[offset+2] = (byte)( ( val >> 16 ) & 0xFF );
		bytes[offset+3] = (byte)( ( val >> 24 ) & 0xFF );
	}

	// u32をバイト配列に
	public static void U32ToBytes( byte[] bytes, int offset, uint val ) {
		bytes[offset] = (byte)( val & 0xFF );
		bytes[offset+1] = (byte)( ( val >> 8 ) & 0xFF );
		bytes[offset+2] = (byte)( ( val >> 16 ) & 0xFF );
		bytes[offset+3] = (byte)( ( val >> 24 ) & 0xFF );
	}

	// f32をバイト配列に
	public static void F32ToBytes( byte[] bytes, int offset, float val ) {
		// Copies the four bytes that BitConverter produces in the machine's byte order.
		byte[] tmp = BitConverter.GetBytes( val );
		bytes[offset  ] = tmp[0];
		bytes[offset+1] = tmp[1];
		bytes[offset+2] = tmp[2];
		bytes[offset+3] = tmp[3];
	}

	// int型乱数生成	val_base〜(val_base + val_size)間の乱数を返す
	public static int RAND_BS( int val_base, int val_size ) {
		// Example: val_base 10, val_size 5 and rate 0.5 give 10 + (int)2.5 = 12.
		float rate = getRandRate();
		// A rate of exactly 1.0 is possible and is returned as the last value below
		// val_base + val_size.
		if ( rate >= 1.0f && val_size > 0 ) {
			return val_base + val_size - 1;
		}
		return ( val_base + (int)( val_size * rate ) );
	}
	// int型乱数生成	min〜max間の乱数を返す
	public static int RAND_MM( int min, int max ) {
		float rate = getRandRate();
		// The +1 makes max reachable; a rate of exactly 1.0 is possible and is returned as max.
		if ( rate >= 1.0f ) {
			return max;
		}
		// Example: min 3, max 5 and rate 0.7 give 3 + (int)(3 * 0.7) = 5.
		return ( min + (int)( ( max - min + 1 ) * rate ) );
	}

	// float型乱数生成	val_base〜(val_base + val_size)間の乱数を返す
	public static float RAND_F_BS( float val_base, float val_size ) {
		// Unlike the int versions, a rate of 1.0 returns the upper bound itself.
		return ( val_base + val_size * getRandRate() );
	}
	// float型乱数生成	min〜max間の乱数を返す
	public static float RAND_F_MM( float min, float max ) {
		return ( min + ( max - min ) * getRandRate() );
	}

	// 0f〜1fに丸まった乱数を返す
	public static float getRandRate() {
		// Multiplies the state by the constant and keeps the low 24 bits. Dividing by the 24-bit
		// maximum then maps the result into 0 to 1, both ends included.
		m_RndVal *= RND_MAGIC_NO;
		m_RndVal &= RND_MAX_VALUE;
		return (float)m_RndVal / (float)RND_MAX_VALUE;
	}

	// ラジアン定義域修正
	public static float adjustRadian( float rad ) {
		// Subtracts or adds full turns until the angle lies within -π to π. For example, 4 radians
		// becomes about -2.28, and -π itself comes back unchanged.
		if ( rad > ((float)Math.PI) ) {
			for ( ; rad > ((float)Math.PI); rad-=((float)Math.PI * 2.0f) ) {
				;
			}
		} else if ( rad <= -((float)Math.PI) ) {
			for ( ; rad < -((float)Math.PI); rad+=((float)Math.PI * 2.0f) ) {
				;
			}
		}
		return rad;
	}

	//--------------------------------------
	// 定数値のループしたか取得(int)
	//	引数	…　見る値、ループ最小値、ループ最大値
	//	戻り値	…　ループしていたらループ後の値が戻り値
	public static int LOOP_I( int val, int min, int max ) {
		// Wraps by one step only: anything below min returns max and anything above max returns
		// min, however far out it is, so LOOP_I(12, 0, 10) gives 0.
		if ( val >= min ) {
			if ( val <= max ) {
				return val;
			} else {
				return min;
			}
		} else {
			return max;
		}
	}

	//--------------------------------------
	// 定数値のループしたか取得(float)
	//	引数	…　見る値、ループ最小値、ループ最大値
	//	戻り値	…　ループしていたらループ後の値が戻り値
	public static float LOOP_F( float val, float min, float max ) {
		// The comparisons are negated, so a NaN val fails both tests and comes back unchanged.
		if ( !( val < min ) ) {
			if ( !( val > max ) ) {
				return val;
			} else {
				return min;
			}
		} else {
			return max;
		}
	}

	//--------------------------------------
	// 定数値リミット値にひっかかったか取得(int)
	//	引数	…　見る値、最低値、最高値
	//	戻り値	…　引っかかっていたらminまたはmaxが戻り値
	public static int LIMIT_I( int val, int min, int max ) {
		if ( val >= min ) {
			if ( val <= max ) {
				return val;
			} else {
				return max;
			}
		} else {
			return min;
		}
	}

	//--------------------------------------
	// 定数値リミット値にひっかかったか取得(float)
	//	引数	…　見る値、最低値、最高値
	//	戻り値	…　引っかかっていたらminまたはmaxが戻り値
	public static float LIMIT_F( float val, float min, float max ) {
		// Uses the same negated form as LOOP_F, so a NaN val passes through unchanged.
		if ( !( val < min ) ) {
			if ( !( val > max ) ) {
				return val;
			} else {
				return max;
			}
		} else {
			return min;
		}
	}

	//--------------------------------------
	// 定数値スクロールした値を取得(int)
	//	引数	…　考慮する値、スクロール最低値、スクロール最高値
	//	戻り値	…　スクロールされた値
	public static int SCROLL_I( int val, int min, int max ) {
		// Moves val by whole periods of max - min until it lies from min up to just below max.
		// SCROLL_I(23, 0, 10) gives 3 and SCROLL_I(-1, 0, 10) gives 9. The loop needs max greater
		// than min to end.
		int rate = max - min;
		for( ;; ) {
			if ( val < min ) {
				val += rate;
			} else if ( val >= max ) {
				val -= rate;
			} else {
				break;
			}
		}
		return val;
	}

	//--------------------------------------
	// 定数値スクロールした値を取得(float)
	//	引数	…　考慮する値、スクロール最低値、スクロール最高値
	//	戻り値	…　スクロールされた値
	public static float SCROLL_F( float val, float min, float max ) {
		// Same wrap for floats; max itself wraps to min, so SCROLL_F(10, 0, 10) gives 0.
		float rate = max - min;
		for( ;; ) {
			if ( val < min ) {
				val += rate;
			} else if ( val >= max ) {
				val -= rate;
			} else {
				break;
			}
		}
		return val;
	}


	// デグリーラジアン変換
	public static float DegToRad( float deg ) {
		return ( deg * ((float)Math.PI) / 180.0f );
	}
	// ラジアンデグリー変換
	public static float RadToDeg( float rad ) {
		return ( rad * 180.0f / ((float)Math.PI) );
	}


	// アサート
	[Conditional("DEBUG")]
	public static void ASSERT( bool b ) {
		// Calls to this method are removed from builds without DEBUG. On failure the thread spins
		// forever, holding execution at the failing call.
		if ( !b ) {
			//------------------------------------------------------------
			// ランタイムチェック実行中にアサートに引っかかりました
			//	デバッグ作業にて条件分岐を調べてください
			//	もしくはコールスタックに出力されている直前の行にて停止してください
			bool loop = true;
			do {
				;
			} while ( loop );
			//------------------------------------------------------------
		}
	}
	// アサート
	[Conditional("DEBUG")]
	public static void ASSERT( bool b, string msg ) {
		// Works like the one-argument form; msg is neither printed nor stored.
		if ( !b ) {
			//------------------------------------------------------------
			// 「msg」のランタイムチェック実行中にアサートに引っかかりました
			//	デバッグ作業にて条件分岐を調べてください
			//	もしくはコールスタックに出力されている直前の行にて停止してください
			bool loop = true;
			do {
				;
			} while ( loop );
			//------------------------------------------------------------
		}
	}


	// デバッグ表示
	[Conditional("DEBUG")]
	public static void DebugOutput( string msg ) {
	}

	// ログ出力（デバッグ・リリーステスト時のみ）
	[Conditional("DEBUG")]
	[Conditional("RELEASE_TEST")]
	public static void OutputLog( string msg ) {
		// Each call opens the log file for appending, writes msg and closes it, so entries from
		// separate calls build up. Calls are compiled in only when DEBUG or RELEASE_TEST is
		// defined.
		TelvefenFile wFile = new TelvefenFile();
		wFile.open( TelvefenFile.AccessType.TextWriteAdd, LOG_FILE_NAME );
		wFile.write( msg );
		wFile.close();
	}

	// sleep
	public static void sleep( int ms ) {
	}
}
