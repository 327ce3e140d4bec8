/*
 * Holds the game's shared constants, read directly from other classes. They cover save data sizes
 * and limits, direction codes and unit step values, frame timing, activity and resource category
 * ids, UI layout, value ranges and the on-screen movable area. Several values are derived from
 * others at compile time, so editing a base value such as the resolution or FPS changes every
 * value derived from it.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

public class AppDef
{
	
	// Save Data ---------------------------
	public const string APP_VERSION		= "Ver 1.20";
	public const string PASSWORD		= "YOUR_SAVE_PASSWORD_HERE";
	public const string SALT			= "YOUR_SALT_HERE";
	public const uint SAVE_DATA_VER		= 352462593u;
	public const int SAVE_DATA_NUM		= 3;
	
	// 汎用
	public const int					PRIORITY_DEFAULT		= 1000;
	
	/// <summary>
	/// These are static fields rather than const because a Vector4 struct can't be a C# constant;
	/// they take TelvefenDef's values when the type initializes.
	/// </summary>
	public static Vector4 COLOR_NORMAL		= TelvefenDef.COLOR_WHITE;
	public static Vector4 COLOR_INVALID		= TelvefenDef.COLOR_GLAY;
	public static Vector4 COLOR_ACTIVE		= TelvefenDef.COLOR_WHITE;
	public static Vector4 COLOR_INACTIVE	= TelvefenDef.COLOR_LIGHT_GLAY;
	
	// 汎用制御
	public const int DIR_TYPE_INVALID	= -1;
	public const int DIR_TYPE_LEFT		= 0;
	public const int DIR_TYPE_RIGHT		= 1;
	public const int DIR_TYPE_UP		= 2;
	public const int DIR_TYPE_DOWN		= 3;
	public const int DIR_TYPE_NUM		= 4;
	public const float DIR_VALUE_NONE	= 0.0f;
	public const float DIR_VALUE_LEFT	= -1.0f;
	public const float DIR_VALUE_RIGHT	= 1.0f;
	/// <summary>
	/// Up is negative, matching screen coordinates where y grows downward.
	/// </summary>
	public const float DIR_VALUE_UP		= -1.0f;
	public const float DIR_VALUE_DOWN	= 1.0f;
	
	public const float BASE_FPS_F			= 30.3f;
	public const float BASE_FRAME_TIME_F	= 1.0f / BASE_FPS_F;
	/// <summary>
	/// Truncated to whole milliseconds: 1/30.3 ≈ 0.0330 s gives 33 ms.
	/// </summary>
	public const long BASE_FRAME_TIME_MS	= (int)(BASE_FRAME_TIME_F * 1000);
	public const float FPS_F				= 58.82f;
	public const float FRAME_TIME_F			= 1.0f / FPS_F;
	/// <summary>
	/// 1/58.82 ≈ 0.0170 s truncates to 17 ms.
	/// </summary>
	public const long FRAME_TIME_MS			= (int)(FRAME_TIME_F * 1000);
	
	/// <summary>
	/// Ratio of the real frame time to the base frame time, about 30.3/58.82 ≈ 0.515.
	/// </summary>
	public const float FPS_RATE				= FRAME_TIME_F / BASE_FRAME_TIME_F;
	
	public const float LOAD_WAIT_TIME		= 0.1f;	// リソース非同期ロード後の待機時間
	
	// activity
	public const int ACTIVITY_TYPE_INVALID	= -1;
	public const int ACTIVITY_TYPE_MAIN		= 0;
	public const int ACTIVITY_TYPE_CONFIG	= 1;
	public const int ACTIVITY_TYPE_NUM		= 2;
	
	// resource
	public const int RES_CTG_INVALID		= -1;
	public const int RES_CTG_SYSTEM			= 0;
	public const int RES_CTG_MAIN			= 1;
	public const int RES_CTG_SUB			= 2;
	public const int RES_CTG_EX				= 3;
	public const int RES_CTG_FONT			= 4;
	public const int RES_CTG_NUM			= 5;
	
	// Activity
	public const float FADE_TIME			= 0.2f;
	/// <summary>
	/// 12 frames at FPS_F last about 0.204 s, close to FADE_TIME.
	/// </summary>
	public const int FADE_FRAME				= 12;	// 画面遷移時のフェードアウト&フェードインの時間
	public const float SLIDE_TIME			= 0.05f;
	public const float SLIDE_RATE			= 0.3f;
	
	// UI 基本設定
	public const int APP_RESOLUTION_W 		= 960;
	public const int APP_RESOLUTION_H 		= 544;
	/// <summary>
	/// Written as literals, so they must be kept equal to half of the width and height above.
	/// </summary>
	public const int APP_RESOLUTION_W_HALF	= 480;
	public const int APP_RESOLUTION_H_HALF	= 272;
	
	public const int DEFAULT_VOLUME			= 80;
	
	public const float ONREPEAT_START_TIME		= 0.3f;
	public const float ONREPEAT_INTERVAL_TIME	= 0.15f;
	
	public const float TOUCH_SLIDE_MIN		= 10.0f;
	
	// UI 共通設定
	public const int ITEM_ID_TOP			= 10000;
	public const int ITEM_ID_INTERVAL		= 10;
	public const int ITEM_ID_LOCAL_TEXT_TITLE	= 0;
	public const int ITEM_ID_LOCAL_TEXT_INFO	= 1;
	/// <summary>
	/// The local ids 0 to 2 stay below ITEM_ID_INTERVAL.
	/// </summary>
	public const int ITEM_ID_LOCAL_CHECK_BOX	= 2;
	
	
	// Save Data
	public const int SAVE_DATA_SIZE_ALL		= 4 * 1024;	// 4KB
	public const int SAVE_DATA_SIZE_COMMON	= 128;
	/// <summary>
	/// 128 bytes plus SAVE_DATA_NUM × 1152 bytes is 3584, within the 4096-byte total.
	/// </summary>
	public const int SAVE_DATA_SIZE_FILE	= 1152;
	                                                    
	public const int DIFFICULTY_INVALID		= -1;
	public const int DIFFICULTY_EASY		= 0;
	public const int DIFFICULTY_NORMAL		= 1;
	public const int DIFFICULTY_HARD		= 2;
	public const int DIFFICULTY_NUM			= 3;

	public const int MONEY_MIN				= 0;
	public const int MONEY_MAX				= 99999999;
	
	public const int SCORE_MIN				= 0;
	public const int SCORE_MAX				= 99999999;
	public const int HIGH_SCORE_NUM			= 10;
	
	/// <summary>
	/// 99×3600 + 59×60 + 59 = 359999 seconds.
	/// </summary>
	public const float PLAY_TIME_MAX_TOTAL	= 359999;	// 99h59m59s
	public const float PLAY_TIME_MAX_AREA	= 3599;		// 59m59s
	public const float PLAY_TIME_MAX_PHASE	= 3599;		// 59m59s
	
	public const int DEATH_PENALTY_TYPE_NONE	= 0;
	public const int DEATH_PENALTY_TYPE_MP_HALF	= 1;
	public const int DEATH_PENALTY_TYPE_DROP_1	= 2;
	public const int DEATH_PENALTY_TYPE_DROP_2	= 3;

	// 移動可能範囲
	public const int MOVABLE_AREA_SIZE_L	= 20;
	public const int MOVABLE_AREA_SIZE_R	= 30;
	public const int MOVABLE_AREA_SIZE_U	= 20;
	public const int MOVABLE_AREA_SIZE_D	= 10;
	public const int MOVABLE_AREA_LEFT		= MOVABLE_AREA_SIZE_L;
	/// <summary>
	/// With a 960×544 screen: right = 930 and bottom = 534.
	/// </summary>
	public const int MOVABLE_AREA_RIGHT		= APP_RESOLUTION_W - MOVABLE_AREA_SIZE_R;
	public const int MOVABLE_AREA_TOP		= MOVABLE_AREA_SIZE_U;
	public const int MOVABLE_AREA_BOTTOM	= APP_RESOLUTION_H - MOVABLE_AREA_SIZE_D;

	public const int MOVABLE_AREA_X			= MOVABLE_AREA_LEFT;
	public const int MOVABLE_AREA_Y			= MOVABLE_AREA_TOP;
	/// <summary>
	/// Width 930 − 20 = 910 and height 534 − 20 = 514.
	/// </summary>
	public const int MOVABLE_AREA_W			= MOVABLE_AREA_RIGHT - MOVABLE_AREA_X;
	public const int MOVABLE_AREA_H			= MOVABLE_AREA_BOTTOM - MOVABLE_AREA_Y;
	
	// 汎用値

	public const int INVALID_PHASE			= (-1);
	public const int PHASE_MIN				= 0;
	public const int PHASE_MAX				= 999;
	public const float PHASE_TIME_MIN		= 0.0f;
	public const float PHASE_TIME_MAX		= 99.0f;
	
}
