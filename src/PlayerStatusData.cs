/// <summary>
/// Holds a player's status as base defaults plus the effects of one equipped orb or bracelet and
/// four stone slots. calcPlayerParam resets every permanent parameter, then passes the orb and each
/// stone through calcPlayerParam_Item into calcSpStatus, and finally derives max HP, max MP and
/// attack from the totals and the current grade. Mana gathered through addManaPoint raises
/// ActionGrade past the thresholds in m_NecessaryManaPoint and triggers a recalculation. The equip
/// methods give replaced items back to PlayData unless the temporary flag is set, but they do not
/// recalculate anything, so calcPlayerParam has to run afterward for a change to take effect.
/// </summary>
public class
PlayerStatusData : BaseStatusData
{
	//===================================================================
	// プロパティ
	//===================================================================

	//-------------------------------------------------------------------
	// アイテム影響分
	//-------------------------------------------------------------------
	private float			m_ItemAttack;			// アイテムによる攻撃力
	/// <summary>
	/// Summed by calcSpStatus and reset to zero at the start of each calcPlayerParam.
	/// </summary>
	private int				m_ItemAddHpMax;			// アイテムによる最大HP加算
	private int				m_ItemAddMpMax;			// アイテムによる最大MP加算

	//-------------------------------------------------------------------
	// 溜め
	//-------------------------------------------------------------------
	private int				m_ManaPoint;			// 溜めたマナ
	/// <summary>
	/// Its int value indexes the four-entry m_SkillRate and m_NecessaryManaPoint arrays.
	/// </summary>
	private ActionGrade		m_Grade;				// 「殻」の条件達成度

	//-------------------------------------------------------------------
	// 派生パラメータ
	//-------------------------------------------------------------------
	private float[]			m_SkillRate;			// スキル倍化
	/// <summary>
	/// Entry i is the mana needed to step up from grade i-1. addManaPoint and getNecessaryManaPoint
	/// read only index grade+1, so entry 0 is never read here.
	/// </summary>
	private int[]			m_NecessaryManaPoint;	// スキル倍化に必要なマナ

	//-------------------------------------------------------------------
	// アイテム
	//-------------------------------------------------------------------
	private ItemData		m_EquipGlobe;			// 装備中のオーブ
	/// <summary>
	/// Always four slots; getStoneSlotNum tells how many of them the orb allows.
	/// </summary>
	private ItemData[]		m_EquipStone;			// 装備中のストーン
	private ExpendItemID	m_EquipExpendItemID;	// 装備中の消費アイテム

	//-------------------------------------------------------------------
	// ゲーム用
	//-------------------------------------------------------------------
	private bool		m_bTemporary;				// 持ち出し中フラグ

	//-------------------------------------------------------------------
	// 常設パラメータ
	//-------------------------------------------------------------------
	// 回復
	public float		m_HpRecovery;
	public float		m_HpRecoveryCount;
	/// <summary>
	/// Both wait times start at 1.0, and the HpRecoveryWait status adds 5 to the HP one.
	/// </summary>
	public float		m_HpRecoveryWaitTime;
	public float		m_MpRecovery;
	public float		m_MpRecoveryCount;
	public float		m_MpRecoveryWaitTime;

	// パラメータ蓄積
	public float		m_ManaRate;

	// 移動
	public float		m_MoveSpeedRate;
	public float		m_DashMoveSpeedRate;

	// ダメージ
	public float		m_DamageRandomRate;

	// アイテムドロップ
	public int			m_AddDropCoinRate;
	public int			m_AddItemDropRandomValue;
	public int			m_AddHerbDropRandomValue;

	/// <summary>
	/// Most bonus attack, reached as HP falls toward zero in getAttack.
	/// </summary>
	public int			m_AdrenalineRushAttack;
	public float		m_HpRecoveryFromDamageRate;

	// 状態異常無効
	public bool			m_bAntiPoison;
	public bool			m_bAntiSlow;
	public bool			m_bAntiParalysis;
	public bool			m_bAntiBurn;
	public bool			m_bAntiFreeze;

	public bool			m_bAutoItemUse;

	/// <summary>
	/// After every calcSpStatus call, both multipliers are kept within 0 to 2.
	/// </summary>
	public float		m_UseMpRate = 1.0f;
	public float		m_DamageRate = 1.0f;

	//===================================================================
	// メソッド
	//===================================================================

	//-------------------------------------------------------------------
	// 初期化、リセット、クリア
	//-------------------------------------------------------------------
	public PlayerStatusData()
	{
		m_EquipGlobe = new ItemData();
		m_EquipStone = new ItemData[4];
		for ( short i = 0; i < m_EquipStone.Length; i++ )
		{
			m_EquipStone[i] = new ItemData();
		}

		// One entry per grade, indexed by ActionGrade.
		m_SkillRate            = new float[4];
		m_NecessaryManaPoint   = new int[4];
	}

	public override void
	clear()
	{
		base.clear();

		//
		// アイテム影響分
		// calcPlayerParam() でゼロクリアされる下記以外は
		// 計算メソッド側で加算する(元からあるデータに加算したい)ためゼロクリア
		//
		m_ItemAttack = 0.0f;
		m_ItemAddHpMax = 0;
		m_ItemAddMpMax = 0;
		
		//
		// 以下、初期値を設定するパラメータ
		//

		// 回復
		m_HpRecovery		 = 0.0f;
		m_HpRecoveryCount	 = 0.0f;
		m_HpRecoveryWaitTime	 = 1.0f;
		m_MpRecovery		 = 0.0f;
		m_MpRecoveryCount	 = 0.0f;
		m_MpRecoveryWaitTime	 = 1.0f;

		// パラメータ蓄積
		m_ManaRate				= 1.0f;

		// 移動
		m_MoveSpeedRate			= 1.0f;
		m_DashMoveSpeedRate		= 1.4f;

		// ダメージ
		m_DamageRandomRate		= 0.1f;
		
		// アイテムドロップ
		m_AddDropCoinRate		= 0;
		m_AddItemDropRandomValue= 0;
		m_AddHerbDropRandomValue= 0;

		m_UseMpRate				= 1.0f;

		m_DamageRate			= 1.0f;
		// 溜め
		m_ManaPoint				= 0;

		// 「殻」の条件達成度
		m_Grade					= ActionGrade.G1;

		// Every grade starts at a skill multiplier of 1, meaning no boost.
		for ( int i = 0; i < m_SkillRate.Length; i++ )
		{
			m_SkillRate[i] = 1.0f;
		}
		for ( int i = 0; i < m_NecessaryManaPoint.Length; i++ )
		{
			m_NecessaryManaPoint[i] = 0;
		}

		m_AdrenalineRushAttack	= 0;

		//---- アイテム影響
		m_EquipGlobe.clear();
		for ( int i = 0; i < m_EquipStone.Length; i++ )
		{
			m_EquipStone[i].clear();
		}
		// After clear, the equipped consumable is Herb.
		m_EquipExpendItemID = ExpendItemID.Herb;

		//-------------------------------------------
		// パラメータ算出
		//-------------------------------------------
		calcPlayerParam();

		// calcPlayerParam runs first so that resetPlayerParam fills HP and MP to maxima computed
		// from the cleared equipment.
		resetPlayerParam();
	}

	public void
	copy( PlayerStatusData src )
	{
		// Only the equipment and the consumable are taken from src. Mana, grade, HP, MP and every
		// derived parameter are rebuilt from them, and the temporary flag is not copied.
		clear();

		m_EquipGlobe.copy( src.m_EquipGlobe );
		for ( int i = 0; i < m_EquipStone.Length; i++ )
		{
			m_EquipStone[i].copy( src.m_EquipStone[i] );
		}
		m_EquipExpendItemID = src.m_EquipExpendItemID;

		//-------------------------------------------
		// パラメータ算出
		//-------------------------------------------
		calcPlayerParam();
		
		resetPlayerParam();
	}

	//-------------------------------------------------------------------
	// リセット
	//-------------------------------------------------------------------
	public void
	resetPlayerParam()
	{
		m_ManaPoint = 0;
		// The grade goes back to G1 before recalculation, so max MP counts only the first grade's
		// skill rate.
		m_Grade = ActionGrade.G1;

		// 最大HP/TPは求めたが、HP/TPは未設定なので最大値で初期化
		m_Hp = m_HpMax;
		m_Mp = m_MpMax;

		// 最大HP/TPを再計算
		calcPlayerParam();

		// 最大値で設定
		m_Hp = m_HpMax;
		// HP and MP are refilled from the maxima of the second calcPlayerParam call.
		m_Mp = m_MpMax;
	}

	//-------------------------------------------------------------------
	// パラメータ算出
	//-------------------------------------------------------------------
	public void
	calcPlayerParam()
	{
		//-----------------------------------------------
		// アイテム
		//-----------------------------------------------
		m_ItemAttack = 0.0f;
		// These totals must start at zero because calcSpStatus adds to them; without the reset,
		// each call would count the items again.
		m_ItemAddHpMax = 0;
		m_ItemAddMpMax = 0;

		//-----------------------------------------------
		// 各種パラメータ（常設系）
		//-----------------------------------------------

		// 常設パラメータを初期化
		m_HpMax					= 200;
		m_MpMax					= 200;
		m_HpRecovery			= 0.0f;
		m_MpRecovery			= 20.0f;
		m_HpRecoveryWaitTime	= 1.0f;
		m_MpRecoveryWaitTime	= 1.0f;
		m_ManaRate				= 1.0f;
		m_MoveSpeedRate			= 1.0f;
		m_DashMoveSpeedRate		= 1.4f;
		m_DamageRandomRate		= 0.1f;
		m_AddDropCoinRate		= 0;
		m_AddItemDropRandomValue	= 0;
		m_AddHerbDropRandomValue	= 0;
		m_UseMpRate				= 1.0f;
		m_SkillRate[0]	= 1.0f;
		m_SkillRate[1]	= 1.0f;
		m_SkillRate[2]	= 1.0f;
		m_SkillRate[3]	= 1.0f;
		m_NecessaryManaPoint[0]	= 0;
		// From G1, stepping up takes 2500 mana to reach G2, 4000 more for G3 and 5000 more for G4.
		m_NecessaryManaPoint[1]	= 2500;
		m_NecessaryManaPoint[2]	= 4000;
		m_NecessaryManaPoint[3]	= 5000;
		m_DamageRate			= 1.0f;
		m_AdrenalineRushAttack	= 0;
		// 状態異常無効
		m_bAntiPoison			= false;
		m_bAntiSlow				= false;
		m_bAntiParalysis		= false;
		m_bAntiBurn				= false;
		m_bAntiFreeze			= false;

		m_bAutoItemUse			= false;

		m_HpRecoveryFromDamageRate = 0.0f;

		//
		// "装備一定"のアイテム補助も計算込みで加算   
		//

		// オーブ影響
		calcPlayerParam_Item( m_EquipGlobe );

		// ストーン影響
		for ( int i = 0; i < m_EquipStone.Length; i++ )
		{
			// Stones run after the orb because the orb assigns m_ItemAttack and m_SkillRate
			// outright, while stones only add to them; the other order would wipe out the stone
			// bonuses.
			calcPlayerParam_Item( m_EquipStone[i] );
		}

		//---- 常設パラメータを確定

		// HP/TP最大量
		m_HpMax = getMaxHpFromActionGrade( m_Grade );
		m_MpMax = getMaxMpFromActionGrade( m_Grade );

		// 攻撃影響
		m_Attack = m_ItemAttack;
		
	}

	public void
	calcPlayerParam_Item( ItemData data )
	{
		// An invalid ID, a missing DB entry or an item type other than the three handled here adds
		// nothing.
		if ( data.getItemID() != ItemID.Invalid )
		{
			DBItemData db = data.getDB();
			if ( null != db )
			{
				switch ( db.m_ItemType )
				{
				// Orbs and bracelets are handled alike: they set the base attack and all four
				// skill rates, then apply the DB special status with the DB value.
				case ItemType.GLOBE:
				case ItemType.BRACELET:
					{
						// オーブあるいは手袋？
						DBItemData.ParamGlobe param	= db.getParamGlobe();
						
						// 攻撃力
						m_ItemAttack = data.getGlobeAttack();
						
						// 殻
						m_SkillRate[0] = data.getGlobeSkillRate( ActionGrade.G1 );
						m_SkillRate[1] = data.getGlobeSkillRate( ActionGrade.G2 );
						m_SkillRate[2] = data.getGlobeSkillRate( ActionGrade.G3 );
						m_SkillRate[3] = data.getGlobeSkillRate( ActionGrade.G4 );
						
						// 特殊ステータス
						calcSpStatus( param.m_SpStatusType, param.m_SpStatusValue );
						
						break;
					}
				// The type comes from the DB, but the amount comes from this stone instance
				// through getStoneSpStatusValue.
				case ItemType.STONE:
					{
						// ストーン
						DBItemData.ParamStone	param = db.getParamStone();
						
						// 特殊ステータス
						calcSpStatus( param.m_SpStatusType, data.getStoneSpStatusValue() );
						break;
					}
				default:
					break;
				}
			}
		}
	}

	public void
	calcSpStatus( SpStatusType sp_type, short param )
	{
		// Most cases treat param as a percentage. For example, AddMoveRate 10 adds 0.1 to both
		// walk and dash, giving 1.1 and 1.5 from the defaults.
		switch ( sp_type )
		{
		case SpStatusType.AddHp:
			m_ItemAddHpMax += param;
			break;
		case SpStatusType.AddMp:
			m_ItemAddMpMax += param;
			break;
		case SpStatusType.AddInt:
			m_ItemAttack += param;
			break;
		case SpStatusType.HpRecovery:
			// HP recovery gains half of param, while MP recovery gains all of it.
			m_HpRecovery += param * 0.5f;
			break;

		case SpStatusType.MpRecovery:
			m_MpRecovery += param;
			break;

		// param is not used here: each such item adds a fixed 50 and 5.
		case SpStatusType.HpRecoveryWait:
			// mpと同じ基本回復レートになるようにしたいため
			m_HpRecovery += 50.0f;
			// HP回復が始まるまで時間が掛かる
			m_HpRecoveryWaitTime += 5.0f;
			break;

		case SpStatusType.AddCoinRate:
			m_AddDropCoinRate += param;
			break;

		case SpStatusType.AddItemDropRate:
			m_AddItemDropRandomValue += param;
			break;

		case SpStatusType.AddMoveRate:
			m_MoveSpeedRate += param * 0.01f;
			m_DashMoveSpeedRate += param * 0.01f;
			break;

		case SpStatusType.AddDashRate:
			m_DashMoveSpeedRate += param * 0.01f;
			break;

		case SpStatusType.AddDmgRndRate:
			m_DamageRandomRate += param * 0.01f;
			break;

		case SpStatusType.AddManaRate:
			m_ManaRate += param * 0.01f;
			break;

		case SpStatusType.ReduceUseMp:
			m_UseMpRate -= param * 0.01f;
			break;

		// Raises all four skill multipliers and the MP cost multiplier by the same percentage.
		case SpStatusType.AddSkillRateAndUseMp:
			m_SkillRate[0] += param * 0.01f;
			m_SkillRate[1] += param * 0.01f;
			m_SkillRate[2] += param * 0.01f;
			m_SkillRate[3] += param * 0.01f;
			m_UseMpRate += param * 0.01f;
			break;

		case SpStatusType.ReduceDamage:
			m_DamageRate -= param * 0.01f;
			break;

		case SpStatusType.AntiPoison:
			m_bAntiPoison = true;
			break;

		case SpStatusType.AntiParalysis:
			m_bAntiParalysis = true;
			break;

		case SpStatusType.AntiSlow:
			m_bAntiSlow = true;
			break;

		case SpStatusType.AntiFreeze:
			m_bAntiFreeze = true;
			break;

		case SpStatusType.AntiBurn:
			m_bAntiBurn = true;
			break;

		// Sets all five immunities at once.
		case SpStatusType.InvAbnormalStatus:
			m_bAntiPoison = true;
			m_bAntiParalysis = true;
			m_bAntiSlow = true;
			m_bAntiFreeze = true;
			m_bAntiBurn = true;
			break;

		case SpStatusType.SkillBoostG1:
			m_SkillRate[0] += param * 0.01f;
			break;

		case SpStatusType.SkillBoostG2:
			m_SkillRate[1] += param * 0.01f;
			break;

		case SpStatusType.SkillBoostG3:
			m_SkillRate[2] += param * 0.01f;
			break;

		case SpStatusType.SkillBoostG4:
			m_SkillRate[3] += param * 0.01f;
			break;

		case SpStatusType.AutoItemUse:
			m_bAutoItemUse = true;
			break;

		case SpStatusType.HpRecoveryFromDamage:
			m_HpRecoveryFromDamageRate += param * 0.01f;
			break;

		case SpStatusType.AdrenalineRush:
			m_AdrenalineRushAttack += param;
			break;

		case SpStatusType.AddDropHerbRate:
			m_AddHerbDropRandomValue += param;
			break;
		}

		// カンスト防止
		m_UseMpRate = TelvefenUtility.LIMIT_F( m_UseMpRate, 0.0f, 2.0f );

		// The clamps run after every item, not once at the end, so order matters. ReduceUseMp 150
		// gives 1.0 - 1.5 = -0.5, clamped to 0; a later AddSkillRateAndUseMp 20 then gives 0.2
		// instead of -0.3.
		m_DamageRate = TelvefenUtility.LIMIT_F( m_DamageRate, 0.0f, 2.0f );

		m_AddHerbDropRandomValue = TelvefenUtility.LIMIT_I( m_AddHerbDropRandomValue, 0, 100 );
	}

	//-------------------------------------------------------------------
	// 溜め
	//-------------------------------------------------------------------
	public bool
	addManaPoint( int add_mana )
	{
		// At the top grade, no mana is gathered and false is returned.
		if ( m_Grade >= ActionGrade.G4 )
			return false;

		bool result = false;
		// ManaRate分記録
		float mana = add_mana * ( m_ManaRate + 0.008f );
		m_ManaPoint += (int)mana;

		// One call can pass several thresholds, and each step keeps the remainder. From G1 with no
		// mana, adding 7000 stores 7056, which becomes 4556 at G2 and 556 at G3, then stops below
		// 5000.
		while( m_Grade < ActionGrade.G4 )
		{
			if ( m_ManaPoint < m_NecessaryManaPoint[ (int)m_Grade + 1 ] )
				break;

			m_ManaPoint -= m_NecessaryManaPoint[ (int)m_Grade + 1 ];
			m_Grade = (ActionGrade)((int)m_Grade + 1);
			result = true;
		}

		// Any mana left over on reaching G4 is thrown away.
		if( m_Grade == ActionGrade.G4 )
		{
			m_ManaPoint = 0;
		}

		// A higher grade raises max MP through getMaxMpFromActionGrade, but the current HP and MP
		// are not refilled here.
		if( result == true )
		{
			// 段階が上がったのでスキル倍化やパラメータを再計算する
			calcPlayerParam();
		}

		return result;
	}

	public int
	getManaPoint()
	{
		return m_ManaPoint;
	}


	//-------------------------------------------------------------------
	// 殻
	//-------------------------------------------------------------------
	public ActionGrade
	getGrade()
	{
		return m_Grade;
	}
	/// <summary>
	/// The grade is used directly as an array index.
	/// </summary>
	public float getSkillRate( ActionGrade grade ){ return m_SkillRate[ (int)grade ]; }
	public int getNecessaryManaPoint()
	{
		// Returns -1 at G4, where there is no next threshold; otherwise it returns the cost of the
		// next step.
		return ( m_Grade >= ActionGrade.G4 )
			? -1 : m_NecessaryManaPoint[ (int)m_Grade + 1 ];
	}

	//-------------------------------------------------------------------
	// パラメータ生成
	//-------------------------------------------------------------------
	public int
	getMaxHpFromActionGrade( ActionGrade grade )
	{
		// The grade does not affect HP: it is 200 plus item bonuses, clamped to 200 to 999, so
		// negative bonuses cannot push it below 200.
		int hp = 200;
		hp += m_ItemAddHpMax;
		
		hp = TelvefenUtility.LIMIT_I( hp, 200, 999 );
		
		return hp;
	}
	public int
	getMaxMpFromActionGrade( ActionGrade grade )
	{
		// Each grade up to the given one adds about 50 times its skill rate. With all rates at
		// 1.0, G1 gives 150 + 50 = 200 and G4 gives 350; a rate of 1.2 adds (int)60.25, which is
		// 60.
		int mp = 150;
		for ( int i = 0; i <= (int)grade; i++ )
		{
			mp += (int)( 50.0f * ( m_SkillRate[i] + 0.005f ) );
		}
		mp += m_ItemAddMpMax;
		
		mp = TelvefenUtility.LIMIT_I( mp, 200, 999 );
		
		return mp;
	}

	//-------------------------------------------------------------------
	// HP/MPの加算メソッド
	//-------------------------------------------------------------------
	public bool
	recoveryHp( int point )
	{
		// Returns false when nothing was added: a non-positive amount, or HP already full. Any
		// overshoot is cut back to the maximum.
		if ( point <= 0 )
			return false;	// 加算しない
		
		if ( m_Hp >= m_HpMax )
			return false;	// 加算しない
		
		if ( point > m_HpMax )
			point = m_HpMax;	// 最大HPを越えない
		
		m_Hp += point;
		if ( m_Hp > m_HpMax )
		m_Hp = m_HpMax;		// 2重チェック
		
		return true;
	}
	
	public bool
	recoveryMp( int point )
	{
		if ( point <= 0 )
			return false;	// 加算しない
		
		// Same rules as recoveryHp, applied to MP.
		if ( m_Mp >= m_MpMax )
			return false;	// 加算しない
		
		if ( point > m_MpMax )
			point = m_MpMax;	// 最大MPを越えない
		
		m_Mp += point;
		if ( m_Mp > m_MpMax )
			m_Mp = m_MpMax;		// 2重チェック
		
		return true;
	}

	//-------------------------------------------------------------------
	// アイテム
	//-------------------------------------------------------------------
	// オーブ
	public void
	equipGlobe( ItemData itemdata )
	{
		// ストーンスロット削減による回収
		int slot = itemdata.getGlobeStoneSlot();
		// Stones in slots at or beyond the new orb's slot count are removed: they go back to the
		// inventory unless temporary, and are cleared either way.
		for ( int i = 0; i < m_EquipStone.Length; i++ )
		{
			if ( i >= slot )
			{
				if ( m_EquipStone[i].isValid() )
				{
					// 非経路(チュートリアルやログ)ではストーンを戻さない
					if ( m_bTemporary == false )
						PlayData.addItem( m_EquipStone[i] );
					m_EquipStone[i].clear();
				}
			}
		}

		// 戻り可能所持品リストから削減前のオーブを戻す
		if ( ( m_bTemporary == false ) && ( m_EquipGlobe.isValid() ) )
		{
			// The old orb is returned before the copy below overwrites m_EquipGlobe.
			PlayData.addItem( m_EquipGlobe );
			PlayData.cleanupItemList( ItemType.GLOBE );
		}

		// オーブ交換
		m_EquipGlobe.copy( itemdata );
	}

	public bool
	isEnableEquipGlobe( ItemData itemdata )
	{
		if ( m_bTemporary == true )
		{
			// 非経路(チュートリアルやログ)ではストーンを戻さない
			// したがって空き容量チェック不要
			return true;
		}

		// ストーンスロット削減による回収
		int slot = itemdata.getGlobeStoneSlot();
		// Uses the same slot rule as equipGlobe to count the stones that would come back. For
		// example, stones in slots 2 and 3 with a new two-slot orb give 2, so 28 held out of 30
		// gives 30, and the check passes.
		int stone_recovery = 0;
		for ( int i = 0; i < m_EquipStone.Length; i++ )
		{
			if ( i >= slot )
			{
				if ( m_EquipStone[i].isValid() )
					stone_recovery++;
			}
		}

		int num = PlayData.getItemKindNum( ItemType.STONE ) + stone_recovery;
		int num_max = PlayData.getItemKindNumMax( ItemType.STONE );
		return ( num <= num_max );
	}

	public ItemData
	getEquipGlobe()
	{
		return m_EquipGlobe;
	}

	// ストーン
	public void
	equipStone( int idx, ItemData item_data )
	{
		// 非経路(チュートリアルやログ)ではストーンを戻さない
		if ( ( m_bTemporary == false ) && ( m_EquipStone[idx].isValid() ) )
		{
			// The outgoing stone is handed back before the copy below replaces this slot's
			// contents.
			PlayData.addItem( m_EquipStone[idx] );
			PlayData.cleanupItemList( ItemType.STONE );
		}

		m_EquipStone[idx].copy( item_data );
	}

	public ItemData
	getEquipStone( int idx )
	{
		return m_EquipStone[idx];
	}

	public int
	getStoneSlotNum()
	{
		// Returns 0 when the equipped orb has no DB entry, as when nothing is equipped.
		DBItemData data_globe = m_EquipGlobe.getDB();
		if ( data_globe != null )
		{
			DBItemData.ParamGlobe param_globe = data_globe.getParamGlobe();
			return param_globe.m_StoneSlot;
		}
		return 0;
	}

	public bool
	isEnableStoneSlot( int idx )
	{
		bool result = false;
		DBItemData data_globe = m_EquipGlobe.getDB();
		if ( data_globe != null )
		{
			DBItemData.ParamGlobe param_globe = data_globe.getParamGlobe();
			result = ( idx < param_globe.m_StoneSlot );
		}
		return result;
	}

	public bool
	isEnableUnequipStone()
	{
		// Checks that there is room for one more stone in the inventory.
		int num = PlayData.getItemKindNum( ItemType.STONE ) + 1;
		int num_max = PlayData.getItemKindNumMax( ItemType.STONE );
		return ( num <= num_max );
	}

	//-------------------------------------------------------------------
	// 消費アイテム
	//-------------------------------------------------------------------
	public void
	equipExpendItem( ExpendItemID ei_id )
	{
		m_EquipExpendItemID = ei_id;
	}

	public ExpendItemID
	getEquipExpendItem()
	{
		return m_EquipExpendItemID;
	}

	public void
	setTemporaryFlag( bool bFlag )
	{
		m_bTemporary = bFlag;
	}

	public void
	resetNewFlagAll()
	{
		m_EquipGlobe.setNewFlag( false );
		for ( int i = 0; i < m_EquipStone.Length; i++ )
		{
			m_EquipStone[i].setNewFlag( false );
		}
	}

	//-------------------------------------------------------------------
	// アイテム系後処理込みパラメータの取得
	//-------------------------------------------------------------------
	// 攻撃力
	public override float
	getAttack()
	{
		// At 100 HP or less, the bonus grows as HP falls: a bonus of 20 at 25 HP adds 15. The
		// clamp keeps at least 1, so at exactly 100 HP the computed 0 becomes 1.
		float result = m_Attack;

		//
		// アドレナリンラッシュ効果
		//
		if ( ( m_AdrenalineRushAttack > 0 ) && ( m_Hp <= 100.0f ) ) 
		{
			float rate = 1.0f - ( m_Hp / 100.0f );
			float add_attack = m_AdrenalineRushAttack * rate;
			add_attack = TelvefenUtility.LIMIT_F( add_attack, 1.0f, m_AdrenalineRushAttack );
			result += add_attack;
		}

		return result;
	}

	// 移動速度
	public float
	getMaxMoveSpeedRate()
	{
		// Returns the larger of the walk and dash rates.
		if ( m_MoveSpeedRate > m_DashMoveSpeedRate )
			return m_MoveSpeedRate;
		return m_DashMoveSpeedRate;
	}
}
