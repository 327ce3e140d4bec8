/*
 * Draws one stage entry on a selection screen: a panel with the stage name, a stage image and, for
 * each of two difficulties, a line, a label, a best time and a rank. onInit creates every display
 * object and sets its offset and scale. setParam fills in the name, image, times and ranks for one
 * stage and chooses which rows are visible. onRender places all objects at this object's position,
 * applies its alpha, and tints them with the normal or the invalid color depending on whether the
 * stage can be played now. setParam must come after onInit, since it writes into the display
 * objects that onInit creates.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

public class UiObject_StageSelect : TelvefenUiObjectBase
{
	private const float		PANEL_W	= 540.0f;
	private const float		PANEL_H	= 128.0f;

	/// <summary>
	/// Each Hard entry directly follows its Normal entry, and setParam relies on this by adding the
	/// difficulty index, 0 or 1, to the Normal ID; keep the pairs next to each other when
	/// reordering.
	/// </summary>
	private enum DispObjID
	{
		Invalid = -1,

		Panel_Common = 0,	//!< パネル共通.
		Panel_Line_Normal,	//!< カテゴリ線ノーマル.
		Panel_Line_Hard,	//!< カテゴリ線ハード.

		Font_Name,				//!< ステージ名フォント.
		Font_RecordTime_Normal,	//!< ベストタイムフォント.
		Font_RecordTime_Hard,

		Spr_Image,	//!< ステージ画像.

		Spr_Text_Normal,		//!< NORMALテキスト.
		Spr_Text_Hard,			//!< HARDテキスト.

		Spr_TimeText_Normal,	//!< ベストタイムテキスト.
		Spr_TimeText_Hard,

		Spr_RankText_Normal,	//!< ｺﾝﾌﾟﾘｰﾄﾗﾝｸﾃｷｽﾄ.
		Spr_RankText_Hard,

		Spr_Rank_Normal,
		Spr_Rank_Hard,

		Num,
	}

	private DispObject[]	m_DispObj;

	private StageID			m_StageID = StageID.Invalid;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public UiObject_StageSelect( TelvefenUiObjectBase parent, int idx ) : base( parent, idx )
	{
	}
	/// <summary>
	/// 初期化処理
	/// </summary>
	public override void onInit()
	{
		base.onInit();


		// One DispObject per DispObjID value, all created here; Spr_Image only gets its sprite
		// later, in setParam.
		m_DispObj = new DispObject[ (int)DispObjID.Num ];
		for( int i=0; i<m_DispObj.Length; i++ )
		{
			m_DispObj[i] = new DispObject();
		}

		//--------------------------------------------//
		m_DispObj[ (int)DispObjID.Panel_Common			].onInit_Panel	( SpriteListID.Main_Interface_1, Panel.Type.CommonPanelB, 0.0f, 0.0f, PANEL_W, PANEL_H );
		m_DispObj[ (int)DispObjID.Panel_Line_Normal		].onInit_Panel	( SpriteListID.Main_Interface_1, Panel.Type.TitleBgLine, 0.0f, 0.0f, 312.0f,   8.0f );
		m_DispObj[ (int)DispObjID.Panel_Line_Hard		].onInit_Panel	( SpriteListID.Main_Interface_1, Panel.Type.TitleBgLine, 0.0f, 0.0f, 312.0f,   8.0f );
		//--------------------------------------------//
		m_DispObj[ (int)DispObjID.Spr_Text_Normal		].onInit_Sprite	( SpriteListID.Main_Interface_1, 677, 0.0f, 0.0f );
		m_DispObj[ (int)DispObjID.Spr_Text_Hard			].onInit_Sprite	( SpriteListID.Main_Interface_1, 678, 0.0f, 0.0f );

		m_DispObj[ (int)DispObjID.Spr_TimeText_Normal	].onInit_Sprite	( SpriteListID.Main_Interface_1, 733, 0.0f, 0.0f );
		m_DispObj[ (int)DispObjID.Spr_TimeText_Hard		].onInit_Sprite	( SpriteListID.Main_Interface_1, 733, 0.0f, 0.0f );

		m_DispObj[ (int)DispObjID.Spr_RankText_Normal	].onInit_Sprite	( SpriteListID.Main_Interface_1, 734, 0.0f, 0.0f );
		m_DispObj[ (int)DispObjID.Spr_RankText_Hard		].onInit_Sprite	( SpriteListID.Main_Interface_1, 734, 0.0f, 0.0f );

		m_DispObj[ (int)DispObjID.Spr_Rank_Normal		].onInit_Sprite	( SpriteListID.Main_Interface_1, 739, 0.0f, 0.0f );
		m_DispObj[ (int)DispObjID.Spr_Rank_Hard			].onInit_Sprite	( SpriteListID.Main_Interface_1, 739, 0.0f, 0.0f );

		//--------------------------------------------//
		m_DispObj[ (int)DispObjID.Panel_Line_Normal		].setPosOffset	( 32.0f, 64.0f );
		m_DispObj[ (int)DispObjID.Panel_Line_Hard		].setPosOffset	( 32.0f, 100.0f );
		//--------------------------------------------//
		m_DispObj[ (int)DispObjID.Spr_Text_Normal		].setPosOffset	( 32.0f, 56.0f );
		m_DispObj[ (int)DispObjID.Spr_Text_Hard			].setPosOffset	( 32.0f, 92.0f );

		m_DispObj[ (int)DispObjID.Spr_TimeText_Normal	].setPosOffset	( 150.0f, 56.0f );
		m_DispObj[ (int)DispObjID.Spr_TimeText_Hard		].setPosOffset	( 150.0f, 92.0f );

		m_DispObj[ (int)DispObjID.Spr_RankText_Normal	].setPosOffset	( 282.0f, 56.0f );
		m_DispObj[ (int)DispObjID.Spr_RankText_Hard		].setPosOffset	( 282.0f, 92.0f );

		m_DispObj[ (int)DispObjID.Spr_Rank_Normal		].setPosOffset	( 322.0f, 57.0f );
		m_DispObj[ (int)DispObjID.Spr_Rank_Hard			].setPosOffset	( 322.0f, 93.0f );
		//--------------------------------------------//
		m_DispObj[ (int)DispObjID.Spr_Text_Normal		].setScale		( 1.0f );
		m_DispObj[ (int)DispObjID.Spr_Text_Hard			].setScale		( 1.0f );

		m_DispObj[ (int)DispObjID.Spr_TimeText_Normal	].setScale		( 0.5f );
		m_DispObj[ (int)DispObjID.Spr_TimeText_Hard		].setScale		( 0.5f );

		m_DispObj[ (int)DispObjID.Spr_RankText_Normal	].setScale		( 0.5f );
		m_DispObj[ (int)DispObjID.Spr_RankText_Hard		].setScale		( 0.5f );

		m_DispObj[ (int)DispObjID.Spr_Rank_Normal		].setScale		( 0.5f );
		m_DispObj[ (int)DispObjID.Spr_Rank_Hard			].setScale		( 0.5f );

		//--------------------------------------------//
		m_DispObj[ (int)DispObjID.Font_Name				].onInit_Font	( SpriteListID.Main_Font24_2, FontType.S22, false, 0.0f, 0.0f );
		// Both record-time texts use the same font setup as the stage name; their text is only set
		// in setParam.
		m_DispObj[ (int)DispObjID.Font_RecordTime_Normal].onInit_Font	( SpriteListID.Main_Font24_2, FontType.S22, false, 0.0f, 0.0f );
		m_DispObj[ (int)DispObjID.Font_RecordTime_Hard	].onInit_Font	( SpriteListID.Main_Font24_2, FontType.S22, false, 0.0f, 0.0f );
		//--------------------------------------------//
		m_DispObj[ (int)DispObjID.Font_Name				].setPosOffset	(  16.0f,  16.0f );
		m_DispObj[ (int)DispObjID.Font_RecordTime_Normal].setPosOffset	( 177.0f,  48.0f );
		m_DispObj[ (int)DispObjID.Font_RecordTime_Hard	].setPosOffset	( 177.0f,  84.0f );
	}
	/// <summary>
	/// 解放処理
	/// </summary>
	public override void onExit()
	{
		if( m_DispObj != null )
		{
			for( int i=0; i<m_DispObj.Length; i++ )
			{
				m_DispObj[i].onExit();
				m_DispObj[i] = null;
			}
			m_DispObj = null;
		}

		base.onExit();
	}
	/// <summary>
	/// 更新処理
	/// </summary>
	public override void onUpdate()
	{
	}
	/// <summary>
	/// 描画処理
	/// </summary>
	public override void onRender()
	{
		// A fully transparent entry skips drawing altogether.
		if( m_Alpha == 0.0f ) return;

		// Playability is checked every frame, so the tint follows the current play data even
		// without a new setParam call.
		bool flg	= PlayData.isPlayableStage( m_StageID );
		float xpos	= m_Pos.X + m_PosOffset.X;
		float ypos	= m_Pos.Y + m_PosOffset.Y;

		// Every object gets the same base position; each one keeps its own offset set in onInit.
		for( int i=0; i<m_DispObj.Length; i++ )
		{
			//位置
			m_DispObj[i].setPos	( xpos, ypos );
			//アルファ
			m_DispObj[i].setAlpha( m_Alpha );
			//カラー
			m_DispObj[i].setColor( flg? m_Color : AppDef.COLOR_INVALID );
			//描画
			m_DispObj[i].onRender();
		}
	}


	/// <summary>
	/// パラメータをセットする
	/// </summary>
	public void	setParam( StageID stage )
	{
		m_StageID = stage;

		//名前をセット
		string sname = PlayData.getStageName( m_StageID );
		m_DispObj[ (int)DispObjID.Font_Name ].setText( sname );

		//画像をセット
		int spristart = -1;
		// Stages are grouped by prefix, with one image per group; a stage not listed here leaves
		// spristart at -1.
		switch( m_StageID )
		{
			case StageID.S1A1:	case StageID.S1A2:	case StageID.S1A3:case StageID.S1A4:	spristart = 674; break;
			case StageID.S2A1:	case StageID.S2A2:	case StageID.S2A3:case StageID.S2A4:	spristart = 675; break;
			case StageID.S3A1:	case StageID.S3A2:	case StageID.S3A3:case StageID.S3A4:	spristart = 676; break;
			case StageID.EX1:														spristart = 676; break;
			case StageID.SP1:	case StageID.SP2:	case StageID.SP3:						spristart = 676; break;
		}
		// Runs on every setParam call, so the image sprite is set up again for each stage, always
		// at offset 324, 8.
		m_DispObj[ (int)DispObjID.Spr_Image ].onInit_Sprite( SpriteListID.Main_Interface_2, spristart, 324.0f, 8.0f );

		//各種パラメータ
		for( int i=0; i<2; i++ )
		{
			// Pass 0 fills the Normal row and pass 1 fills the Hard row.
			DifficultyType dtype	= (i==0)? DifficultyType.Normal : DifficultyType.Hard;
			bool flg_play			= PlayData.isPlayedStage( stage, dtype );
			bool flg_clear			= PlayData.isClearedStage( stage, dtype );

			//ベストタイム
			DispObject dobj	= m_DispObj[ (int)DispObjID.Font_RecordTime_Normal + i ];
			dobj.setVisible( flg_play );
			// A cleared stage shows its record time, and one played but not cleared shows dashes.
			// An unplayed one is hidden and keeps whatever text it had before.
			if( flg_clear )
			{
				int itime		= PlayData.getRecordTime( stage, dtype );
				// Splits the record at 60: 125 gives 5 seconds, padded to "05", and 2 minutes, so
				// the text is " 2:05" with the minutes right-aligned in two characters.
				int isec		= itime % 60;;
				int imin		= itime / 60;;
				string ssec		= isec.ToString("D2");
				string stime	= string.Format( "{0,2}:{1,2}", imin, ssec );
				dobj.setText( stime );
			}
			else
			if( flg_play )
			{
				dobj.setText( "--:--" );
			}

			//ランク
			dobj	= m_DispObj[ (int)DispObjID.Spr_Rank_Normal + i ];
			// The rank sprite, and the row's line, label and text objects below, are shown only if
			// that difficulty has been played.
			dobj	.setVisible( flg_play );
			if( flg_play )
			{
				ResultRank rank				= PlayData.getResultRank( stage, dtype );
				// The rank's enum value is added to 736, so each rank needs its own sprite ID,
				// counting up from there.
				dobj.setSpriteDataID( 736 + (int)rank );
			}

			m_DispObj[ (int)DispObjID.Panel_Line_Normal			+ i ].setVisible( flg_play );
			m_DispObj[ (int)DispObjID.Font_RecordTime_Normal	+ i ].setVisible( flg_play );

			m_DispObj[ (int)DispObjID.Spr_Text_Normal			+ i ].setVisible( flg_play );
			m_DispObj[ (int)DispObjID.Spr_TimeText_Normal		+ i ].setVisible( flg_play );
			m_DispObj[ (int)DispObjID.Spr_RankText_Normal		+ i ].setVisible( flg_play );
		}

		//カラーリング
		if( PlayData.isPlayableStage( stage ) ) setColor( AppDef.COLOR_NORMAL );
		else									setColor( AppDef.COLOR_INVALID );
	}
	/// <summary>
	/// ステージＩＤ取得
	/// </summary>
	public StageID	getStageID()		{ return m_StageID; }
}
