/*
 * Shows a fixed panel of player stats (max HP, max MP for grades G1 and G4, attack, stone slot
 * count and four skill rates) and, while equipment is being tried on, colours each value by how it
 * compares with the live stats. It keeps its own working copy of the player's status data: onInit
 * fills it from PlayData, setTryEquipGlobe and setTryEquipStone change only that copy and redraw,
 * and resetPlayerStatusData refills it from PlayData. A small state machine moves from Open to
 * Wait and from Close to End, one onUpdate each, and update and render stop once End is reached.
 * onInit must run before any other call, since it creates the display objects that every other
 * method indexes into.
 */
using Sce.PlayStation.Core;

public class Indicator_PlayerStatus
{
	/// <summary>
	/// Panel background size in pixels, passed to the background panel in onInit.
	/// </summary>
	public const float SIZE_W = 336;
	public const float SIZE_H = 112;

	/// <summary>
	/// Starts at Invalid, where onUpdate does nothing but onRender still draws; only End stops
	/// both.
	/// </summary>
	private enum State
	{
		Invalid = -1,
		End = 0,
		Open,
		Close,
		Wait,
		Num
	}
	/// <summary>
	/// Each value is an index into m_DispObj, and Num sizes the array. The four SkillRate entries
	/// must stay consecutive because onInit addresses them as SkillRateG1 + i.
	/// </summary>
	private enum DispObjID
	{
		Invalid = -1,
		Panel_Bg = 0,
		Spr_Hp,
		Spr_Mp,
		Spr_Attack,
		Spr_StoneSlot,
		Spr_Grade1,
		Spr_Grade2,
		Spr_Grade3,
		Spr_Grade4,
		Font_Value_Hp,
		Font_Value_MpG1,
		Font_Value_MpG4,
		Font_Value_Attack,
		Font_Value_StoneSlot,
		Font_Value_SkillRateG1,
		Font_Value_SkillRateG2,
		Font_Value_SkillRateG3,
		Font_Value_SkillRateG4,
		Font_Text_Hyphen,
		Num
	}

	private State				m_State = State.Invalid;
	private DispObject[]		m_DispObj;
	private Vector2				m_Pos = new Vector2();
	/// <summary>
	/// Working copy that the try-on methods change; onInit and resetPlayerStatusData refill it from
	/// PlayData.
	/// </summary>
	private PlayerStatusData	m_PlayerStatusData = new PlayerStatusData();
	/// <summary>
	/// True after a try-on call and false after resetPlayerStatusData; updateInfo uses it to choose
	/// comparison colours instead of the normal colour.
	/// </summary>
	private bool				m_bTryEquip;

	public Indicator_PlayerStatus()
	{
		// none
	}

	//------------------------------------------------------------------
	// 公開関数
	//------------------------------------------------------------------
	public void onInit()
	{
		m_Pos.X		= 0;
		m_Pos.Y		= 0;
		// Every display object is created here, so this must run before setPos, updateInfo,
		// onRender or the try-on methods, which all index this array.
		m_DispObj	= new DispObject[(int)DispObjID.Num];

		for ( int i = 0; i < m_DispObj.Length; i++ ) {
			m_DispObj[i] = new DispObject();
		}

		m_DispObj[(int)DispObjID.Panel_Bg].onInit_Panel( SpriteListID.Main_Interface_3, Panel.Type.CommonPanelA, 0, 0, SIZE_W, SIZE_H );
		m_DispObj[(int)DispObjID.Spr_Hp].onInit_Sprite( SpriteListID.Main_Interface_3, 647, 8, 8 );
		m_DispObj[(int)DispObjID.Spr_Mp].onInit_Sprite( SpriteListID.Main_Interface_3, 648, 8, 32 );
		m_DispObj[(int)DispObjID.Spr_Attack].onInit_Sprite( SpriteListID.Main_Interface_3, 651, 156, 8 );
		m_DispObj[(int)DispObjID.Spr_StoneSlot].onInit_Sprite( SpriteListID.Main_Interface_3, 652, 156, 32 );
		m_DispObj[(int)DispObjID.Spr_Grade1].onInit_Sprite( SpriteListID.Main_Interface_3, 643, 8, 56 );
		m_DispObj[(int)DispObjID.Spr_Grade2].onInit_Sprite( SpriteListID.Main_Interface_3, 644, 90, 56 );
		m_DispObj[(int)DispObjID.Spr_Grade3].onInit_Sprite( SpriteListID.Main_Interface_3, 645, 172, 56 );
		m_DispObj[(int)DispObjID.Spr_Grade4].onInit_Sprite( SpriteListID.Main_Interface_3, 646, 254, 56 );
		m_DispObj[(int)DispObjID.Font_Value_Hp].onInit_Font( SpriteListID.Main_Font24_3, FontType.S22, false, 32, 8 );
		m_DispObj[(int)DispObjID.Font_Value_MpG1].onInit_Font( SpriteListID.Main_Font24_3, FontType.S22, false, 32, 32 );
		m_DispObj[(int)DispObjID.Font_Value_MpG4].onInit_Font( SpriteListID.Main_Font24_3, FontType.S22, false, 85, 32 );
		m_DispObj[(int)DispObjID.Font_Value_Attack].onInit_Font( SpriteListID.Main_Font24_3, FontType.S22, false, 290, 8 );
		m_DispObj[(int)DispObjID.Font_Value_StoneSlot].onInit_Font( SpriteListID.Main_Font24_3, FontType.S22, false, 290, 32 );
		for ( int i = 0; i < 4; i++ ) {
			// Skill rate values sit 82 pixels apart, at x = 40, 122, 204 and 286, each 32 to the
			// right of the grade sprites at 8, 90, 172 and 254.
			m_DispObj[(int)DispObjID.Font_Value_SkillRateG1 + i].onInit_Font( SpriteListID.Main_Font24_3, FontType.S22, true, 40 + 82 * i, 56 );
		}
		// Drawn at x 65, between the G1 MP value at 32 and the G4 MP value at 85.
		m_DispObj[(int)DispObjID.Font_Text_Hyphen].onInit_Font( SpriteListID.Main_Font24_3, FontType.S22, true, 65, 32 );
		m_DispObj[(int)DispObjID.Font_Text_Hyphen].setText( "～" );

		// No value text is set here; the fields stay empty until resetPlayerStatusData or a try-on
		// method calls updateInfo.
		m_PlayerStatusData.copy( PlayData.getPlayerStatusData() );
		m_PlayerStatusData.setTemporaryFlag( true );
	}

	public void onExit()
	{
		// Guards against a second call. Afterwards the array is null, so onInit must run again
		// before render, setPos or updateInfo.
		if ( m_DispObj != null ) {
			for ( int i = 0; i < m_DispObj.Length; i++ ) {
				m_DispObj[i].onExit();
				m_DispObj[i] = null;
			}
			m_DispObj = null;
		}
	}

	public void onUpdate()
	{
		if ( isEnd() ) {
			return;
		}

		// 状態に応じた処理
		switch ( m_State ) {
			// Open and Close each last exactly one onUpdate: open() and one update give Wait, and
			// close() and one update give End, after which onUpdate and onRender return at once.
			case State.Open:
				changeState( State.Wait );
				break;
			case State.Wait:
				break;
			case State.Close:
				changeState( State.End );	// 即時
				break;
		}
	}

	public void onRender()
	{
		if ( isEnd() ) {
			return;
		}

		for ( int i = 0; i < m_DispObj.Length; i++ ) {
			m_DispObj[i].onRender();
		}
	}

	public void open()
	{
		changeState( State.Open );
	}

	public void close()
	{
		changeState( State.Close );
	}

	public void updateInfo()
	{
		// playerdata1 is the live status and playerdata2 the working copy; the text always shows
		// the working copy.
		PlayerStatusData playerdata1 = PlayData.getPlayerStatusData();
		PlayerStatusData playerdata2 = m_PlayerStatusData;

		// {0,3} right-aligns to three characters, so 45 becomes " 45"; the skill rates below use
		// F2, so 1.5 becomes "1.50".
		m_DispObj[(int)DispObjID.Font_Value_Hp].setText( string.Format( "{0,3}", playerdata2.m_HpMax ) );
		m_DispObj[(int)DispObjID.Font_Value_MpG1].setText( string.Format( "{0,3}", playerdata2.getMaxMpFromActionGrade( ActionGrade.G1 ) ) );
		m_DispObj[(int)DispObjID.Font_Value_MpG4].setText( string.Format( "{0,3}", playerdata2.getMaxMpFromActionGrade( ActionGrade.G4 ) ) );
		// Attack is truncated to int only for the text; the colour comparison below passes the
		// uncast value.
		m_DispObj[(int)DispObjID.Font_Value_Attack].setText( string.Format( "{0,3}", (int)playerdata2.getAttack() ) );
		m_DispObj[(int)DispObjID.Font_Value_StoneSlot].setText( string.Format( "{0,3}", playerdata2.getStoneSlotNum() ) );
		m_DispObj[(int)DispObjID.Font_Value_SkillRateG1].setText( playerdata2.getSkillRate( ActionGrade.G1 ).ToString( "F2" ) );
		m_DispObj[(int)DispObjID.Font_Value_SkillRateG2].setText( playerdata2.getSkillRate( ActionGrade.G2 ).ToString( "F2" ) );
		m_DispObj[(int)DispObjID.Font_Value_SkillRateG3].setText( playerdata2.getSkillRate( ActionGrade.G3 ).ToString( "F2" ) );
		m_DispObj[(int)DispObjID.Font_Value_SkillRateG4].setText( playerdata2.getSkillRate( ActionGrade.G4 ).ToString( "F2" ) );

		// 色を設定
		if ( m_bTryEquip ) {
			// The live value goes first, so a tried item that lowers a stat shows COLOR_VALUE_DOWN
			// and one that raises it shows COLOR_VALUE_UP.
			m_DispObj[(int)DispObjID.Font_Value_Hp].setColor( getCompareColor( playerdata1.m_HpMax, playerdata2.m_HpMax ) );
			m_DispObj[(int)DispObjID.Font_Value_MpG1].setColor( getCompareColor( playerdata1.getMaxMpFromActionGrade( ActionGrade.G1 ), playerdata2.getMaxMpFromActionGrade( ActionGrade.G1 ) ) );
			m_DispObj[(int)DispObjID.Font_Value_MpG4].setColor( getCompareColor( playerdata1.getMaxMpFromActionGrade( ActionGrade.G4 ), playerdata2.getMaxMpFromActionGrade( ActionGrade.G4 ) ) );
			m_DispObj[(int)DispObjID.Font_Value_Attack].setColor( getCompareColor( playerdata1.getAttack(), playerdata2.getAttack() ) );
			m_DispObj[(int)DispObjID.Font_Value_StoneSlot].setColor( getCompareColor( playerdata1.getStoneSlotNum(), playerdata2.getStoneSlotNum() ) );
			m_DispObj[(int)DispObjID.Font_Value_SkillRateG1].setColor( getCompareColor( playerdata1.getSkillRate( ActionGrade.G1 ), playerdata2.getSkillRate( ActionGrade.G1 ) ) );
			m_DispObj[(int)DispObjID.Font_Value_SkillRateG2].setColor( getCompareColor( playerdata1.getSkillRate( ActionGrade.G2 ), playerdata2.getSkillRate( ActionGrade.G2 ) ) );
			m_DispObj[(int)DispObjID.Font_Value_SkillRateG3].setColor( getCompareColor( playerdata1.getSkillRate( ActionGrade.G3 ), playerdata2.getSkillRate( ActionGrade.G3 ) ) );
			m_DispObj[(int)DispObjID.Font_Value_SkillRateG4].setColor( getCompareColor( playerdata1.getSkillRate( ActionGrade.G4 ), playerdata2.getSkillRate( ActionGrade.G4 ) ) );
		}
		else {
			m_DispObj[(int)DispObjID.Font_Value_Hp].setColor( ItemDef.COLOR_NORMAL );
			m_DispObj[(int)DispObjID.Font_Value_MpG1].setColor( ItemDef.COLOR_NORMAL );
			m_DispObj[(int)DispObjID.Font_Value_MpG4].setColor( ItemDef.COLOR_NORMAL );
			m_DispObj[(int)DispObjID.Font_Value_Attack].setColor( ItemDef.COLOR_NORMAL );
			m_DispObj[(int)DispObjID.Font_Value_StoneSlot].setColor( ItemDef.COLOR_NORMAL );
			m_DispObj[(int)DispObjID.Font_Value_SkillRateG1].setColor( ItemDef.COLOR_NORMAL );
			m_DispObj[(int)DispObjID.Font_Value_SkillRateG2].setColor( ItemDef.COLOR_NORMAL );
			m_DispObj[(int)DispObjID.Font_Value_SkillRateG3].setColor( ItemDef.COLOR_NORMAL );
			m_DispObj[(int)DispObjID.Font_Value_SkillRateG4].setColor( ItemDef.COLOR_NORMAL );
		}
	}

	public void setPos( float x, float y )
	{
		m_Pos.X = x;
		m_Pos.Y = y;

		// Forwards the same x and y to every display object; setPos needs onInit to have run
		// first.
		for ( int i = 0; i < m_DispObj.Length; i++ ) {
			m_DispObj[i].setPos( x, y );
		}
	}

	public bool isWait()
	{
		return ( m_State == State.Wait );
	}

	public bool isEnd()
	{
		return ( m_State == State.End );
	}

	/// <summary>
	/// Discards all try-on changes by refilling the working copy from the live data, then redraws
	/// in the normal colour.
	/// </summary>
	public void resetPlayerStatusData()
	{
		m_PlayerStatusData.copy( PlayData.getPlayerStatusData() );
		m_bTryEquip = false;
		updateInfo();
	}

	public void setTryEquipGlobe( ItemData itemdata )
	{
		// Only the working copy is changed, and nothing restores it between calls, so successive
		// try-ons all apply to the same copy until resetPlayerStatusData refills it.
		m_PlayerStatusData.equipGlobe( itemdata );
		// 装備すると、持っているオーブの効果により、減少するステータスが起こるかもしれないので、再計算
		m_PlayerStatusData.calcPlayerParam();
		// グローブを装着したままでもプレイヤーの最大ステータス値を超えるステータスが出る可能性があるので、プレイヤーの最大ステータス分で制限をかける
		m_PlayerStatusData.resetPlayerParam();
		// Set before updateInfo so that the new values are drawn in comparison colours.
		m_bTryEquip = true;
		updateInfo();
	}

	public void setTryEquipStone( int idx, ItemData itemdata )
	{
		// Same sequence as setTryEquipGlobe, applied to the stone at slot idx of the working copy.
		m_PlayerStatusData.equipStone( idx, itemdata );
		// 装備すると、持っているオーブの効果により、減少するステータスが起こるかもしれないので、再計算
		m_PlayerStatusData.calcPlayerParam();
		// グローブを装着したままでもプレイヤーの最大ステータス値を超えるステータスが出る可能性があるので、プレイヤーの最大ステータス分で制限をかける
		m_PlayerStatusData.resetPlayerParam();
		m_bTryEquip = true;
		updateInfo();
	}

	//------------------------------------------------------------------
	// 内部関数
	//------------------------------------------------------------------
	private void changeState( State state )
	{
		m_State = state;
	}

	/// <summary>
	/// val1 is the live value and val2 the tried one. The ±0.005 band treats differences below half
	/// the last F2 digit as equal: 1.250 against 1.253 gives diff -0.003 and COLOR_NORMAL, while
	/// attack 30 against 32 gives -2 and COLOR_VALUE_UP.
	/// </summary>
	private Vector4 getCompareColor( float val1, float val2 )
	{
		float diff = val1 - val2;
		if ( diff > 0.005f ) {
			return ItemDef.COLOR_VALUE_DOWN;
		}
		else if ( diff < -0.005f ) {
			return ItemDef.COLOR_VALUE_UP;
		}
		return ItemDef.COLOR_NORMAL;
	}
}
