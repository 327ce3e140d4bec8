/// <summary>
///  コンフィグデータクラス
/// </summary>
public class ConfigData
{
	public static void onInit(){
		// Start-up gives the same defaults as a manual reset.
		reset();
	}

	public static void onExit(){

	}

	//  初期化（リセット）
	public static void reset(){
		//  Sleep禁止
		m_bEnableSleep = false;
		//  音量
		m_Volume_Bgm = 0.8f;
		m_Volume_Se = 0.8f;
		//  ゲーム内操作機種の種類
		m_OperateType = OperateType.Pad;
		//  タッチ操作タイプの種類
		m_TouchOperateType = TouchOperateType.Tablet;
		//  マウス操作倍率
		m_MouseOperateRate = 2f;
		//  言語
		if( Sce.PlayStation.Core.Environment.SystemParameters.Language == "ja-JP" ){
			m_LanguageID = LanguageID.jp;	//  日本語
		} else {
			m_LanguageID = LanguageID.en;	//  英語
		}
		// After a reset, the saved language matches the active one.
		m_LanguageID_Save = m_LanguageID;
	}

	/// <summary>
	/// 言語設定を取得
	/// </summary>
	public static LanguageID getLanguageID(){
		return m_LanguageID;
	}

	/// <summary>
	/// 言語設定（セーブ用）を取得
	/// </summary>
	public static LanguageID getLanguageIDSave(){
		return m_LanguageID_Save;
	}

	/// <summary>
	/// 言語設定（セーブ用）を設定
	/// </summary>
	public static bool setLanguageIDSave( LanguageID lang ){
		// Returns true only when the value actually changes. The active language m_LanguageID is
		// left as it is.
		var	modChk = ( m_LanguageID_Save != lang );
		
		m_LanguageID_Save = lang;
	
		return ( modChk );
	}

	//  言語設定を初期化 ＆ 言語設定（セーブ用）の初期化（※起動時の言語取得処理用）
	public static void initLanguageIDSave( LanguageID lang ){
		// Sets both values at once, so the active and saved languages agree at start-up.
		m_LanguageID = lang;
		m_LanguageID_Save = lang;
	}


	//  Systemに関するコンフィグ情報

	public static bool m_bEnableSleep = false;		///<  Sleep有効/無効

	//  GameSoundに関するコンフィグ情報

	public static float m_Volume_Bgm = 0.8f;	///<  BGMボリューム値		
	public static float m_Volume_Se = 0.8f;		///<  SEボリューム値


	//  ゲーム操作に対するコンフィグ情報

	public static OperateType m_OperateType = OperateType.Pad;		///<  操作方法の種類
	public static TouchOperateType m_TouchOperateType = TouchOperateType.Tablet; ///<  タッチ操作時の操作方法の種類
	/// <summary>
	/// A multiplier applied to mouse movement, with 2 as the default.
	/// </summary>
	public static float m_MouseOperateRate = 2f; ///< マウス操作倍率(Window版専用)


	//  System - Language
	static LanguageID	m_LanguageID = LanguageID.jp;		///<  言語タイプID（現在の言語設定）

	static LanguageID	m_LanguageID_Save = LanguageID.jp;	///<  言語タイプID（セーブデータにある言語設定）
}
