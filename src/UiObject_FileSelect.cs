/*
 * Shows one save slot on a file-select screen. onInit builds a fixed array of display objects (a
 * panel, a progress sprite, and label/value texts) placed from the slot's object ID. setParam
 * reads that slot's save info, hides everything except the panel, and then shows either the
 * new-game text or the slot's play time, money, weapon count, stone count and progress sprite.
 * onRender hands each display object the position plus offset, alpha and color every frame.
 * setParam and onRender use m_DispObj without a null check, so onInit must run first and onExit
 * last.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

public class UiObject_FileSelect : TelvefenUiObjectBase
{
	/// <summary>
	/// Each member is an index into m_DispObj, and Num sets the array length, so any new entry must
	/// sit before Num.
	/// </summary>
	private enum DispObjID
	{
		Invalid = -1,

		Panel_Common = 0,
		Spr_Image,
		Font_NewGame,
		Font_Name,
		Font_GameProg,

		Font_PlayTime_Text,
		Font_PlayTime_Value,
		Font_Money_Text,
		Font_Money_Value,
		Font_WeaponNum_Text,
		Font_WeaponNum_Value,
		Font_StoneNum_Text,
		Font_StoneNum_Value,

		Num,
	}

	private const int PANEL_X = 224;
	private const int PANEL_Y = 24;
	private const int PANEL_W = 512;
	private const int PANEL_H = 128;
	/// <summary>
	/// Vertical step between slots, so slot 2's panel top is 24 + 2*132 = 288.
	/// </summary>
	public const float PANEL_INTERVAL_Y = 132f;

	private DispObject[] m_DispObj;

	private bool m_bNewGame;

	/*
	 * コンストラクタ
	 */
	public UiObject_FileSelect(TelvefenUiObjectBase parent, int idx )
	: base( parent, idx )
	{
	}

	/*
	 * 初期化
	 */
	public override void onInit()
	{
		base.onInit();

		float x = PANEL_X;
		// Each object ID gets its own row, so slot 1 starts at y = 24 + 132 = 156.
		float y = PANEL_Y + PANEL_INTERVAL_Y * getObjectID();
		m_DispObj = new DispObject[(int)DispObjID.Num];
		int i;
		for( i = 0; i < m_DispObj.Length; i++ ){
			m_DispObj[i] = new DispObject();
		}
		m_DispObj[(int)DispObjID.Panel_Common].onInit_Panel( SpriteListID.System_Interface_High_1, Panel.Type.CommonPanelB, x, y, PANEL_W, PANEL_H );
		m_DispObj[(int)DispObjID.Spr_Image].onInit_Sprite( SpriteListID.System_Interface_High_1, 674, x+296, y+8 );
		float tx = x+8;
		float ty = y+8;
		float ifntH = 22;
		// The new-game text sits near the panel centre, so for slot 0 it lands at x = 224 + 256 -
		// 44 = 436 and y = 24 + 64 - 11 = 77.
		m_DispObj[(int)DispObjID.Font_NewGame].onInit_Font( SpriteListID.System_Font24_High_1, FontType.S22, true, x+PANEL_W/2-2*ifntH, y+PANEL_H/2-ifntH/2 );
		m_DispObj[(int)DispObjID.Font_Name].onInit_Font( SpriteListID.System_Font24_High_1, FontType.S22, true, tx, ty );
		ty += ifntH;
		float ttx = tx+ifntH;
		m_DispObj[(int)DispObjID.Font_PlayTime_Text].onInit_Font( SpriteListID.System_Font24_High_1, FontType.S22, true, ttx, ty );
		// The value columns are placed at PANEL_W minus a per-row amount rather than from x like
		// the labels, so PANEL_W - 52 gives 460.
		m_DispObj[(int)DispObjID.Font_PlayTime_Value].onInit_Font( SpriteListID.System_Font24_High_1, FontType.S22, false, PANEL_W-52, ty );
		ty += ifntH;
		m_DispObj[(int)DispObjID.Font_Money_Text].onInit_Font( SpriteListID.System_Font24_High_1, FontType.S22, true, ttx, ty );
		m_DispObj[(int)DispObjID.Font_Money_Value].onInit_Font( SpriteListID.System_Font24_High_1, FontType.S22, false, PANEL_W-96, ty );
		ty += ifntH;
		m_DispObj[(int)DispObjID.Font_WeaponNum_Text].onInit_Font( SpriteListID.System_Font24_High_1, FontType.S22, true, ttx, ty );
		m_DispObj[(int)DispObjID.Font_WeaponNum_Value].onInit_Font( SpriteListID.System_Font24_High_1, FontType.S22, false, PANEL_W-30, ty );
		ty += ifntH;
		m_DispObj[(int)DispObjID.Font_StoneNum_Text].onInit_Font( SpriteListID.System_Font24_High_1, FontType.S22, true, ttx, ty );
		m_DispObj[(int)DispObjID.Font_StoneNum_Value].onInit_Font( SpriteListID.System_Font24_High_1, FontType.S22, false, PANEL_W-30, ty );

		// パラメータセット
		m_DispObj[(int)DispObjID.Font_Name].setText( String.Format( DBParam.getText(TextID.File), getObjectID()+1 ) );
		m_DispObj[(int)DispObjID.Font_NewGame].setText( DBParam.getText(TextID.NewGame) );
		m_DispObj[(int)DispObjID.Font_PlayTime_Text].setText( DBParam.getText(TextID.PlayTime) );
		m_DispObj[(int)DispObjID.Font_Money_Text].setText( DBParam.getText(TextID.Money) );
		m_DispObj[(int)DispObjID.Font_WeaponNum_Text].setText( DBParam.getText(TextID.WeaponNum) );
		m_DispObj[(int)DispObjID.Font_StoneNum_Text].setText( DBParam.getText(TextID.StoneNum) );
	}

	/*
	 * 終了
	 */
	public override void onExit()
	{
		// The null check lets onExit run safely before onInit or a second time.
		if( m_DispObj != null ){
			for( int i = 0; i < m_DispObj.Length; i++ ){
				m_DispObj[i].onExit();
				m_DispObj[i] = null;
			}
			m_DispObj = null;
		}
		base.onExit();
	}

	/*
	 * 更新
	 */
	public override void onUpdate()
	{
	}

	/*
	 * 描画
	 */
	public override void onRender()
	{
		if( m_Alpha == 0 ){	// 完全透過中は非表示
			return;
		}

		float x = m_Pos.X+m_PosOffset.X;
		float y = m_Pos.Y+m_PosOffset.Y;

		for( int i = 0; i < m_DispObj.Length; i++ ){
			m_DispObj[i].setPos( x, y );
			m_DispObj[i].setAlpha( m_Alpha );
			m_DispObj[i].setColor( m_Color );
			m_DispObj[i].onRender();
		}
	}
//----------------------------------------------------------------------------
	// パラメータを設定する
	public void setParam()
	{
		// The slot index is the same object ID that set the panel's row in onInit.
		GameData.SaveDataInfo info = GameData.getSaveDataInfo(getObjectID());

		// 全非表示
		for( int i = 0; i < m_DispObj.Length; i++ ){
			// Hiding every object first clears what an earlier call showed, so calling setParam
			// again for a slot that changed from played to new leaves no old values on screen.
			m_DispObj[i].setVisible(false);
		}
		m_DispObj[(int)DispObjID.Panel_Common].setVisible(true);

		// 新規を判定を保持
		m_bNewGame = (info.m_GameProgress == GameProgress.NewGame);

		// New-game slots show only the panel and the new-game text.
		if( m_bNewGame ){ // 新規
			m_DispObj[(int)DispObjID.Font_NewGame].setVisible(true);
		}else{
			m_DispObj[(int)DispObjID.Font_Name].setVisible(true);

			uint time = info.m_TotalPlayTime;
			// The total is split as seconds, so 3725 gives hour 1 and minute 2, formatted as "
			// 1:02" with the hour space-padded to width 2 and the minute zero-padded.
			uint hour = time/60/60;
			uint minute = time/60%60;
			m_DispObj[(int)DispObjID.Font_PlayTime_Value].setText( String.Format( "{0,2}:{1:D2}", hour, minute ) );
			m_DispObj[(int)DispObjID.Font_PlayTime_Text].setVisible(true);
			m_DispObj[(int)DispObjID.Font_PlayTime_Value].setVisible(true);

			// The money value is right-aligned in eight characters before the currency sign.
			m_DispObj[(int)DispObjID.Font_Money_Value].setText( String.Format( "{0,8}＄", info.m_Money ) );
			m_DispObj[(int)DispObjID.Font_Money_Text].setVisible(true);
			m_DispObj[(int)DispObjID.Font_Money_Value].setVisible(true);

			m_DispObj[(int)DispObjID.Font_WeaponNum_Value].setText( String.Format( "{0,3}", info.m_ItemNum_Weapon ) );
			m_DispObj[(int)DispObjID.Font_WeaponNum_Text].setVisible(true);
			m_DispObj[(int)DispObjID.Font_WeaponNum_Value].setVisible(true);

			m_DispObj[(int)DispObjID.Font_StoneNum_Value].setText( String.Format( "{0,3}", info.m_ItemNum_Stone ) );
			m_DispObj[(int)DispObjID.Font_StoneNum_Text].setVisible(true);
			m_DispObj[(int)DispObjID.Font_StoneNum_Value].setVisible(true);

			// Any progress value not listed in the switch leaves this at -1, which is still passed
			// to the sprite.
			int spriteDataId = -1;
			switch( info.m_GameProgress ){
			case GameProgress.S1:
				spriteDataId = 674;
				break;
			case GameProgress.S2:
				spriteDataId = 675;
				break;
			// クリア済み
			case GameProgress.S3A:
			case GameProgress.S3B:
			case GameProgress.EX1:
			case GameProgress.SP1:
			case GameProgress.SP2:
			case GameProgress.SP3:
				spriteDataId = 676;
				break;
			case GameProgress.NewGame: // チェックしてるので来ない
				break;
			}
			// The sprite ID changes only for played slots, so a new-game slot keeps the 674 set in
			// onInit, but that sprite stays hidden.
			m_DispObj[(int)DispObjID.Spr_Image].setSpriteDataID(spriteDataId);
			m_DispObj[(int)DispObjID.Spr_Image].setVisible(true);
		}
	}

	// 新規判定
	public bool isNewGame()
	{
		// This is only the result of the last setParam call, and it stays false until setParam has
		// run.
		return m_bNewGame;
	}
}
