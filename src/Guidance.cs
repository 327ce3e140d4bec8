/*
 * Builds and drives the in-game HUD: HP, MP and mana gauges, four action-button sprites, pause and
 * auto-lock-on buttons, the equipped consumable with its count, a minutes:seconds limit timer, a
 * money text and per-type status-effect icons with countdowns. onInit takes pooled sprites, places
 * them over the virtual pad's button areas and reads current play data. onUpdate then refreshes
 * colors, digits and text from play data each frame and pushes one shared fade alpha onto every
 * element, and onRender draws them. procEvent switches the auto-lock-on label and starts fades,
 * while onExit destroys everything and clears the static instance that getInstance returns.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

//=================================================================================================
//!	操作ガイド(UI)クラス.
//=================================================================================================
public class Guidance
{
	private State			m_State;				//!< ステート.
	private GuidanceGauge	m_Gauge_Hp = new GuidanceGauge();		//!< HPゲージ.
	private GuidanceGauge	m_Gauge_Mp = new GuidanceGauge();		//!< MPゲージ.
	private GuidanceGauge	m_Gauge_Mana = new GuidanceGauge();	//!< マナゲージ.
	/// <summary>
	/// Indexed by SprID; each slot is taken from the Main_Interface_1 sprite list in onInit and
	/// destroyed in onExit.
	/// </summary>
	private TelvefenSpriteChildSimple[]	m_Spr;		//!< スプライト.
    /// <summary>
    /// Shared fade value applied to all sprites, fonts and gauges in every onUpdate; it starts at
    /// 0, so the HUD stays invisible until a FadeIn event.
    /// </summary>
    private TelvefenInterpolate	m_Itpl_Alpha = new TelvefenInterpolate();	//!< 補間(アルファ値)

    private TelvefenFontObject[]	m_Font;			//!< フォント
	/// <summary>
	/// One entry per AbnormalStatusType, indexed by the type's integer value; the entries are
	/// allocated in the constructor and their sprites are filled in onInit.
	/// </summary>
	private AbnormalStatusData[]	m_AbnSttsData;	//!< 異常ステータスデータ.
	/// <summary>
	/// Last consumable count shown; onUpdate swaps the count sprite only when the live count
	/// differs from it.
	/// </summary>
	private int		m_ExpendItemNum;
    /// <summary>
    /// Last money value written into the money font, so the text is rebuilt only when the amount
    /// changes.
    /// </summary>
    private int     m_Money;

	//-========================
	// 定数定義.
	//-========================

	//! イベントＩＤ列挙型.
	public enum EventID
	{
		Invalid = -1,
		/// <summary>
		/// Sent when the auto-lock-on setting changes; procEvent reloads the label sprite from the
		/// current setting.
		/// </summary>
		ChangeAutoLockOn,
		FadeIn,
		FadeOut,

		Num,
	};

	//! スプライトＩＤ列挙型.
	enum SprID
	{
		Invalid = -1,

		/// <summary>
		/// Values are indices into m_Spr. Each group of four action sprites must stay contiguous
		/// and in button order, because code addresses them as Btn_Action1_X + i for action i from
		/// 0 to 3.
		/// </summary>
		Btn_DirKey = 0,
		Btn_Action1_Base,
		Btn_Action2_Base,
		Btn_Action3_Base,
		Btn_Action4_Base,

		Btn_Action1_Icon,
		Btn_Action2_Icon,
		Btn_Action3_Icon,
		Btn_Action4_Icon,

		Btn_Action1_Lv,
		Btn_Action2_Lv,
		Btn_Action3_Lv,
		Btn_Action4_Lv,

		Btn_PauseMenu,
		Btn_AutoLockOn_Base,
		Btn_AutoLockOn_Text,
		Btn_ExpendItem_Base,
		Btn_ExpendItem_Icon,
		Btn_ExpendItem_Value,
		Btn_ExpendItem_Btn,

		/// <summary>
		/// Timer digits: _1_x are the minutes tens and ones, _2_x the seconds tens and ones, with
		/// the colon placed between the two pairs in onInit.
		/// </summary>
		LimitTime_1_1,
		LimitTime_1_2,
		LimitTime_2_1,
		LimitTime_2_2,
		LimitTime_Colon,

		/// <summary>
		/// Used as the length of m_Spr, so it must stay last.
		/// </summary>
		Num
	}

	enum FontID
	{
		Invalid = -1,

		Money,

		Num
	}

	//-=====================
	// 列挙型.
	//-=====================
	enum State
	{
		Invalid	= -1,
		End,
		Open,
		Close,
		Wait,
		Num,
	};



	//=========================================================
	//! 異常ステータスデータ.
	//=========================================================
	public class AbnormalStatusData
	{
		/// <summary>
		/// m_SprValue2 and m_SprValue3 show the tens and ones of the remaining time in onRender.
		/// </summary>
		public TelvefenSpriteChildSimple m_SprIcon;
		public TelvefenSpriteChildSimple m_SprValue1;
		public TelvefenSpriteChildSimple m_SprValue2;
		public TelvefenSpriteChildSimple m_SprValue3;
		/// <summary>
		/// Whether the status was active on the previous onUpdate; used to detect the frame it
		/// becomes active, so its icon is loaded once.
		/// </summary>
		public bool				m_bValid;
	};

	// シングルトン実装.
    private static Guidance s_Instance;

	//! コンストラクタ.
	public Guidance()
	{
		// Sized from AbnormalStatusType.Num so that status type values can index it directly.
		m_AbnSttsData = new AbnormalStatusData[ ( int )AbnormalStatusType.Num ];
		for ( int i = 0; i < m_AbnSttsData.Length; i++ )
		{
			this.m_AbnSttsData[i] = new AbnormalStatusData();
		}
	}

	//! 初期化処理.
	public void onInit()
	{
		s_Instance = this;

		// Every slot gets a pooled sprite before any is configured, so later code can index any
		// SprID without null checks.
		this.m_Spr = new TelvefenSpriteChildSimple[( int )SprID.Num];
		for(int i = 0; i < this.m_Spr.Length; i++)
		{
			this.m_Spr[i] = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID( SpriteListID.Main_Interface_1 );
		}
		{
			// Direction-key sprite centered on the trackpad box at x + w/2, y + h/2.
			var v = TelvefenVirtualPad.getButtonData_AreaBox( BtnID.Trackpad );
			var spr = 		this.m_Spr[( int )SprID.Btn_DirKey];
			spr.setFromSpriteDataID( 696/*Id.System_Inf_UP_ShootingKr_01*/ );
			spr.setPos( v.x + v.w * 0.5f, (v.y + v.h * 0.5f) );
		}
		// Loop index i follows Square, Cross, Triangle, Circle, the same order setupOperate uses
		// for the button areas.
		for( int i = 0; i < ( int )ActionType.Num; i++ )
		{
			int _iNo = i;

			DBSkillData skilld = null;
			switch( i )
			{
				case 0: skilld = PlayData.getSkillDataFromActionType( ActionType.Square ); break;
				case 1: skilld = PlayData.getSkillDataFromActionType( ActionType.Cross ); break;
				case 2: skilld = PlayData.getSkillDataFromActionType( ActionType.Triangle ); break;
				case 3: skilld = PlayData.getSkillDataFromActionType( ActionType.Circle ); break;
			}
			// A slot with no assigned skill hides both its icon and its level sprite; the base is
			// still drawn.
			if ( skilld != null)
			{
				var spr = this.m_Spr[( int )SprID.Btn_Action1_Icon + _iNo];
				spr.setFromSpriteDataID( skilld.m_SpriteDataID );
				spr.setVisible( true );
		
				spr = this.m_Spr[( int )SprID.Btn_Action1_Lv + _iNo];
				// Level sprites are consecutive IDs starting at 783 for level 1; for example,
				// level 3 selects 785.
				spr.setFromSpriteDataID( 783 + skilld.m_Level - 1 );
				spr.setVisible( true );
			}
			else
			{
				this.m_Spr[( int )SprID.Btn_Action1_Icon + _iNo].setVisible( false );
				this.m_Spr[( int )SprID.Btn_Action1_Lv + _iNo].setVisible( false );
			}
			// Places the sprites of all four buttons over their virtual pad circles and sets their
			// base images.
			this.setupOperate();
		}
		{
			TelvefenCircle v = TelvefenVirtualPad.getButtonData_AreaCircle( BtnID.Start );
			var spr = this.m_Spr[( int )SprID.Btn_PauseMenu];
			spr.setFromSpriteDataID( 700/*Icon_System_PauseMenu*/ );
			spr.setPos( v.x, v.y );
		}
		{
			var v = TelvefenVirtualPad.getButtonData_AreaCircle( BtnID.L );
			var sprBase = this.m_Spr[( int )SprID.Btn_AutoLockOn_Base];
			sprBase.setFromSpriteDataID( 891 );
			sprBase.setPos( v.x, v.y );
			var sprCharacter = this.m_Spr[( int )SprID.Btn_AutoLockOn_Text];
			sprCharacter.setPos( v.x, v.y );
		}
		{
			// Loads the initial auto-lock-on label, which needs the text sprite positioned above.
			this.procEvent(EventID.ChangeAutoLockOn);
		}
		{
			TelvefenCircle v = TelvefenVirtualPad.getButtonData_AreaCircle( BtnID.R );
	
			ExpendItemID expitem = PlayData.getPlayerStatusData().getEquipExpendItem();
			DBItemData item = DBParam.getItemData(PlayData.getItemIDFromExpendItemID(expitem));
	
			{
				// The base and button-hint sprites are shown whether or not an item is equipped;
				// only the icon and count depend on the item.
				TelvefenSpriteChildSimple spr = this.m_Spr[( int )SprID.Btn_ExpendItem_Base];
				spr.setFromSpriteDataID( 699 );
				spr.setPos( v.x, v.y );
				spr.setVisible( true );
		
            	spr = this.m_Spr[( int )SprID.Btn_ExpendItem_Btn];
            	spr.setFromSpriteDataID( 894 );
            	// Hint sits 28 px left of and 12 px below the button center.
            	spr.setPos( v.x - 24 - 4, v.y + 12 );
            	spr.setVisible( true );
			}
	        if ( item != null )
	        {
				int expitemNum = PlayData.getExpendItemHaveNum(expitem);
	
				{
					TelvefenSpriteChildSimple spr = this.m_Spr[( int )SprID.Btn_ExpendItem_Icon];
					spr.setFromSpriteDataID( item.m_SpriteDataID );
					spr.setPos( v.x, v.y );
					spr.setVisible( true );

					spr = this.m_Spr[( int )SprID.Btn_ExpendItem_Value];
					// Count sprites are consecutive IDs from 932; for example, holding 3 selects
					// 935.
					spr.setFromSpriteDataID( 932 + expitemNum );
					spr.setPos( v.x + 24, v.y + 20 );
					spr.setVisible( true );
				}
	
				// Seeds the cache so the first onUpdate does not reload the same count sprite.
				this.m_ExpendItemNum = expitemNum;
	        }
	        else
	        {
				{
					TelvefenSpriteChildSimple spr = this.m_Spr[( int )SprID.Btn_ExpendItem_Icon];
					spr.setVisible( false );
	
					spr = this.m_Spr[( int )SprID.Btn_ExpendItem_Value];
					spr.setVisible( false );
				}
	        }
		}
		{
			// 制限時間.
			float x = 419;
			float y = 24;

			// All digits start at ID 703, which onUpdate's 703 + digit arithmetic treats as digit
			// zero.
			this.m_Spr[( int )SprID.LimitTime_1_1 ].setFromSpriteDataID( 703 );
			this.m_Spr[( int )SprID.LimitTime_1_2 ].setFromSpriteDataID( 703 );
			this.m_Spr[( int )SprID.LimitTime_2_1 ].setFromSpriteDataID( 703 );
			this.m_Spr[( int )SprID.LimitTime_2_2 ].setFromSpriteDataID( 703 );
			this.m_Spr[( int )SprID.LimitTime_Colon ].setFromSpriteDataID( 713 );

			// Digits advance 26 px and the colon 15 px, giving x positions of 419, 445, 471
			// (colon), 486 and 512.
			this.m_Spr[( int )SprID.LimitTime_1_1 ].setPos( x, y ); x += 26;
			this.m_Spr[( int )SprID.LimitTime_1_2 ].setPos( x, y ); x += 26;
			this.m_Spr[( int )SprID.LimitTime_Colon ].setPos( x, y ); x += 15;
			this.m_Spr[( int )SprID.LimitTime_2_1 ].setPos( x, y ); x += 26;
			this.m_Spr[( int )SprID.LimitTime_2_2 ].setPos( x, y );
		}
		// One font slot per FontID (only Money), each using the S22 type on the Main_Font24_1
		// sprite list.
		this.m_Font = new TelvefenFontObject[( int )FontID.Num];
		for(int i = 0; i < this.m_Font.Length; i++)
		{
			this.m_Font[i] = new TelvefenFontObject();
			this.m_Font[i].onInit( FontType.S22 );
			this.m_Font[i].setSpriteListID( SpriteListID.Main_Font24_1 );
		}
		{
			// フォント.
			int money = PlayData.getMoney();
			this.m_Font[( int )FontID.Money].setPos( 24, 84 );
			// The amount is followed by a full-width dollar sign; for example, 1500 shows as
			// 1500＄.
			this.m_Font[( int )FontID.Money].setText( string.Format( "{0}＄", money ) );
            this.m_Money = money;
		}

		// 異常ステータス
		for(int i = 0; i < this.m_AbnSttsData.Length; i++)
		{
			AbnormalStatusData data = this.m_AbnSttsData[i];
			// Four pooled sprites per status type. onUpdate calls setAlpha on them without null
			// checks, so they must exist before onUpdate runs.
			data.m_SprIcon = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID( SpriteListID.Main_Interface_1 );
			data.m_SprValue1 = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID( SpriteListID.Main_Interface_1 );
			data.m_SprValue2 = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID( SpriteListID.Main_Interface_1 );
			data.m_SprValue3 = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID( SpriteListID.Main_Interface_1 );
			// Starts false so that a status already active at the first onUpdate still loads its
			// icon.
			data.m_bValid = false;
		}

		{
			// ゲージ.
			this.m_Gauge_Hp.onInit( GuidanceGauge.Type.Hp, 24, 24 );
			// Gauges stack 20 px apart at x 24: HP at y 24, MP at 44, mana at 64. The money text
			// follows at y 84.
			this.m_Gauge_Mp.onInit( GuidanceGauge.Type.Mp, 24, 44 );
			this.m_Gauge_Mana.onInit( GuidanceGauge.Type.Mana, 24, 64 );
		}
        // The HUD starts fully transparent, so a FadeIn event is needed to show it.
        this.m_Itpl_Alpha.setValue( 0 );
    }

	//! 終了プロセス.
	public void onExit()
	{
		// Slots are nulled after destroy so a repeated onExit skips them in this loop.
		for( int i = 0; i < this.m_Spr.Length; i++ )
		{
			if ( this.m_Spr[i] != null)
			{
				this.m_Spr[i].onDestroy();
				this.m_Spr[i] = null;
			}
		}
		for ( int i = 0; i < this.m_AbnSttsData.Length; i++ )
		{
			AbnormalStatusData data = this.m_AbnSttsData[i];
			if ( data.m_SprIcon != null ) { data.m_SprIcon.onDestroy(); data.m_SprIcon = null; }
			if ( data.m_SprValue1 != null ) { data.m_SprValue1.onDestroy(); data.m_SprValue1 = null; }
			if ( data.m_SprValue2 != null ) { data.m_SprValue2.onDestroy(); data.m_SprValue2 = null; }
			if ( data.m_SprValue3 != null ) { data.m_SprValue3.onDestroy(); data.m_SprValue3 = null; }
		}
		for( int i = 0; i < this.m_Font.Length; i++ )
		{
			if ( this.m_Font[i] != null)
			{
				this.m_Font[i].onExit();
				this.m_Font[i] = null;
			}
		}
		this.m_Gauge_Hp.onExit();
		this.m_Gauge_Mp.onExit();
		this.m_Gauge_Mana.onExit();



		s_Instance = null;
	}

	//! 更新処理.
	public void onUpdate()
	{
		// ゲージ.
		this.m_Gauge_Hp.onUpdate();
		this.m_Gauge_Mp.onUpdate();
		this.m_Gauge_Mana.onUpdate();
        this.m_Itpl_Alpha.onUpdate();

        // One alpha per frame for every element. onUpdate must run after onInit and before onExit,
        // because these loops dereference the sprites directly.
        float alpha = this.m_Itpl_Alpha.getValue();
        for (int i = 0; i < this.m_Spr.Length; i++)
        {
            this.m_Spr[i].setAlpha(alpha);
        }
        for (int i = 0; i < this.m_Font.Length; i++)
        {
            if (this.m_Font[i] != null)
            {
                this.m_Font[i].setAlpha(alpha);
            }
        }
        for (int i = 0; i < this.m_AbnSttsData.Length; i++)
        {
            AbnormalStatusData data = this.m_AbnSttsData[i];
            data.m_SprIcon.setAlpha(alpha);
            data.m_SprValue1.setAlpha(alpha);
            data.m_SprValue2.setAlpha(alpha);
            data.m_SprValue3.setAlpha(alpha);
        }
        this.m_Gauge_Hp.setAlpha(alpha);
        this.m_Gauge_Mp.setAlpha(alpha);
        this.m_Gauge_Mana.setAlpha(alpha);
		
		Object_Player player = ObjectMan.getInstance().getPlayer();
		{
			// 異常ステータス.
			if ( player != null )
			{
				AbnormalStatus abnsttsOwn = player.getAbnormalStatus();
				for( int i = 0; i < this.m_AbnSttsData.Length; i++ )
				{
					AbnormalStatusData data = this.m_AbnSttsData[i];
					// The loop index is cast to the status type, which relies on m_AbnSttsData
					// being sized by AbnormalStatusType.Num.
					bool bValid =  abnsttsOwn.isValid( (AbnormalStatusType)i );
					// The icon is loaded only on the rising edge, when the status is active this
					// frame but was inactive last frame.
					if ( bValid && !data.m_bValid )
					{
						int sprDataID = -1;
						switch( ( AbnormalStatusType )i )
						{
							case AbnormalStatusType.Slow:		sprDataID = 896/*Icon_Dangerous_SlowIce_Sm*/; break;
							case AbnormalStatusType.Poison:		sprDataID = 897/*Icon_Dangerous_Poison_Sm*/; break;
							case AbnormalStatusType.Burn:		sprDataID = 898/*Icon_Dangerous_Fire_Sm*/; break;
							case AbnormalStatusType.Freeze:		sprDataID = 899/*Icon_Dangerous_Ice_Sm*/; break;
							case AbnormalStatusType.Paralysis:	sprDataID = 900/*Icon_Dangerous_Electric_Sm*/; break;
							// Paralysis and Shock share one icon ID.
							case AbnormalStatusType.Shock:		sprDataID = 900/*Icon_Dangerous_Electric_Sm*/; break;
						}
						// Types with no case leave sprDataID at -1, so the icon is left unchanged.
						if ( sprDataID > 0 ) { data.m_SprIcon.setFromSpriteDataID( sprDataID ); }
					}
					data.m_bValid = bValid;
				}
			}
		}
		{
			// スキルボタン.
			for( int i = 0; i < ( int )ActionType.Num; i++ )
			{
				// Default is full strength; unusable skills get half of the fade alpha.
				float alphaM = 1.0f;
				Sce.PlayStation.Core.Vector4 color;
				// Index i is reinterpreted as an ActionGrade, so the grade order must match the
				// button sprite order.
				var _grade = (ActionGrade)i;
				
				// Three tiers: white when the check with true passes, gray when only the check
				// with false passes, and dark gray with halved alpha when neither passes.
				if ( PlayData.isUsableSkillFromActionGrade( _grade, true ) )
				{
					color = TelvefenDef.COLOR_WHITE;
				}
				else if ( PlayData.isUsableSkillFromActionGrade( _grade, false ) )
				{
					color = TelvefenDef.COLOR_GLAY;
				}
				else
				{
					color = TelvefenDef.COLOR_DARK_GLAY;
					alphaM = 0.5f;
				}
				this.m_Spr[( int )SprID.Btn_Action1_Icon + i].setColor( color );
				this.m_Spr[( int )SprID.Btn_Action1_Lv + i].setColor( color );
				this.m_Spr[( int )SprID.Btn_Action1_Base + i].setColor( color );

				// mulAlpha scales the alpha set earlier in this frame. Because setAlpha above
				// resets it on every update, the 0.5 factor does not build up across frames.
				this.m_Spr[( int )SprID.Btn_Action1_Icon + i].mulAlpha( alphaM );
				this.m_Spr[( int )SprID.Btn_Action1_Lv + i].mulAlpha( alphaM );
				this.m_Spr[( int )SprID.Btn_Action1_Base + i].mulAlpha( alphaM );
			}
		}
		{
			// 特殊アイテム.
			ExpendItemID expitem = PlayData.getPlayerStatusData().getEquipExpendItem();
			int expitemNum = PlayData.getExpendItemHaveNum(expitem);
			// With zero items left, the icon and count are tinted light gray.
			this.m_Spr[( int )SprID.Btn_ExpendItem_Icon].setColor( (expitemNum > 0)?TelvefenDef.COLOR_WHITE:TelvefenDef.COLOR_LIGHT_GLAY );
			this.m_Spr[( int )SprID.Btn_ExpendItem_Value].setColor( (expitemNum > 0)?TelvefenDef.COLOR_WHITE:TelvefenDef.COLOR_LIGHT_GLAY );
			if( expitemNum != this.m_ExpendItemNum ) { this.m_Spr[( int )SprID.Btn_ExpendItem_Value].setFromSpriteDataID( (932/*Icon_ItemNumBase*/ + expitemNum)); this.m_ExpendItemNum = expitemNum; }
		}
		{
			// 制限時間.
			if ( PlayData.isEnableLimitTime() )
			{
				// Remaining seconds are truncated to int and split into digits; for example, 125
				// gives m 2 and s 5, digits 0 2 0 5, and IDs 703 705 703 708.
				int time = (int)PlayData.getRestTime();
				int m = time / 60;
				int s = time % 60;
				// Below 10 seconds, every timer sprite, including the colon, turns light red.
				bool bLowTime = time < 10;
				this.m_Spr[( int )SprID.LimitTime_1_1 ].setFromSpriteDataID( 703 + m / 10 );
				this.m_Spr[( int )SprID.LimitTime_1_2 ].setFromSpriteDataID( 703 + m % 10 );
				this.m_Spr[( int )SprID.LimitTime_2_1 ].setFromSpriteDataID( 703 + s / 10 );
				this.m_Spr[( int )SprID.LimitTime_2_2 ].setFromSpriteDataID( 703 + s % 10 );
	
				this.m_Spr[( int )SprID.LimitTime_1_1 ].setColor( (bLowTime)?TelvefenDef.COLOR_LIGHT_RED : TelvefenDef.COLOR_WHITE );
				this.m_Spr[( int )SprID.LimitTime_1_2 ].setColor( (bLowTime)?TelvefenDef.COLOR_LIGHT_RED : TelvefenDef.COLOR_WHITE );
				this.m_Spr[( int )SprID.LimitTime_2_1 ].setColor( (bLowTime)?TelvefenDef.COLOR_LIGHT_RED : TelvefenDef.COLOR_WHITE );
				this.m_Spr[( int )SprID.LimitTime_2_2 ].setColor( (bLowTime)?TelvefenDef.COLOR_LIGHT_RED : TelvefenDef.COLOR_WHITE );
				this.m_Spr[( int )SprID.LimitTime_Colon ].setColor( (bLowTime)?TelvefenDef.COLOR_LIGHT_RED : TelvefenDef.COLOR_WHITE );
			}
		}
		{
			// フォント.
			int money = PlayData.getMoney();
			// Rebuilds the text only when the amount differs from the cached m_Money.
			if( money != this.m_Money ) { this.m_Font[( int )FontID.Money].setText( string.Format( "{0}＄", money ) ); this.m_Money = money; }
		}
	}

	//! 描画処理.
	public void onRender()
	{
		// ゲージ.
		this.m_Gauge_Hp.onRender();
		// Gauges are drawn first, then the sprites, fonts and status icons, in that order.
		this.m_Gauge_Mp.onRender();
		this.m_Gauge_Mana.onRender();

		// スプライト.
		this.m_Spr[( int )SprID.Btn_PauseMenu].onRender();
		this.m_Spr[( int )SprID.Btn_AutoLockOn_Base].onRender();
		this.m_Spr[( int )SprID.Btn_AutoLockOn_Text].onRender();

		this.m_Spr[( int )SprID.Btn_Action1_Base].onRender();
		this.m_Spr[( int )SprID.Btn_Action2_Base].onRender();
		this.m_Spr[( int )SprID.Btn_Action3_Base].onRender();
		this.m_Spr[( int )SprID.Btn_Action4_Base].onRender();

		this.m_Spr[( int )SprID.Btn_Action1_Icon].onRender();
		this.m_Spr[( int )SprID.Btn_Action2_Icon].onRender();
		this.m_Spr[( int )SprID.Btn_Action3_Icon].onRender();
		this.m_Spr[( int )SprID.Btn_Action4_Icon].onRender();

		this.m_Spr[( int )SprID.Btn_Action1_Lv].onRender();
		this.m_Spr[( int )SprID.Btn_Action2_Lv].onRender();
		this.m_Spr[( int )SprID.Btn_Action3_Lv].onRender();
		this.m_Spr[( int )SprID.Btn_Action4_Lv].onRender();

		this.m_Spr[( int )SprID.Btn_ExpendItem_Base].onRender();
		this.m_Spr[( int )SprID.Btn_ExpendItem_Icon].onRender();
		this.m_Spr[( int )SprID.Btn_ExpendItem_Value].onRender();
		this.m_Spr[( int )SprID.Btn_ExpendItem_Btn].onRender();

		// Timer sprites are drawn only when a limit is enabled, matching onUpdate, which refreshes
		// them only then.
		if ( PlayData.isEnableLimitTime() )
		{
			this.m_Spr[( int )SprID.LimitTime_1_1 ].onRender();
			this.m_Spr[( int )SprID.LimitTime_1_2 ].onRender();
			this.m_Spr[( int )SprID.LimitTime_Colon ].onRender();
			this.m_Spr[( int )SprID.LimitTime_2_1 ].onRender();
			this.m_Spr[( int )SprID.LimitTime_2_2 ].onRender();
		}
		// The direction key appears only in touch panel mode.
		if ( ConfigData.m_OperateType == OperateType.TouchPanel )
		{
			this.m_Spr[( int )SprID.Btn_DirKey].onRender();
		}

		// フォント.
		for( int i = 0; i < this.m_Font.Length; i++ )
		{
			if ( this.m_Font[i] != null )
			{
				this.m_Font[i].onRender( -1 );
			}
		}

		// 異常ステータス.
		Object_Player player = ObjectMan.getInstance().getPlayer();
		if ( player != null )
		{
			// Status icons start at x 256 (280 − 24), and each active one moves the next 30 px
			// left (24 + 6), so slots pack from right to left in type order.
			float pos_x = 24;
			float pos_x2 = 280 - pos_x;
			float pos_y = 84;
			AbnormalStatus abnsttsOwn = player.getAbnormalStatus();
			for( int i = 0; i < this.m_AbnSttsData.Length; i++ )
			{
				AbnormalStatusType abnsttsType = ( AbnormalStatusType )i;
				if ( abnsttsOwn.isValid( abnsttsType) )
				{
					// Adding 0.999 before truncation rounds the time up; for example, 3.2 gives 4
					// and 3.0 gives 3.
					int counter = (int)(abnsttsOwn.getTime( abnsttsType ) + 0.999f);
					AbnormalStatusData data = this.m_AbnSttsData[i];
					data.m_SprIcon.setPos( pos_x2, pos_y );
					data.m_SprIcon.onRender();

					int disp = 0;
					float _px = pos_x2 + 1;
					// Digits sit at y 112 (84 + 4 + 24), below the icon row.
					float _py = (pos_y + 4 + pos_x);
					float nextDist = 12;
					// The tens digit is drawn only at 10 or more. Both digits use % 10, so only
					// the last two digits of the counter appear.
					if ( counter >= 10 )
					{
						disp = (counter / 10) % 10;
						data.m_SprValue2.setFromSpriteDataID( 901 + disp ); data.m_SprValue2.setPos( _px, _py );
						data.m_SprValue2.onRender();
					}
					// The ones digit is always 12 px right of the tens position, so a single digit
					// keeps the same spot.
					_px += nextDist;
					disp = (counter % 10);
					data.m_SprValue3.setFromSpriteDataID( 901 + disp ); data.m_SprValue3.setPos( _px, _py );
					data.m_SprValue3.onRender();

					pos_x2 -= pos_x + 6;
				}
			}
		}
	}

	//=================================
	//! イベント処理.
	//=================================
	public void procEvent( EventID ev_id )
	{
		int sprId;
		switch ( ev_id )
		{
			case EventID.ChangeAutoLockOn:
			{
				// Shows the on or off label depending on the current auto-lock-on setting.
				sprId = PlayData.isEnableAutoLockOn() ? 892/*Icon_System_AutoLockOn*/ : 893/*Icon_System_AutoLockOff*/;
				this.m_Spr[( int )SprID.Btn_AutoLockOn_Text].setFromSpriteDataID( sprId );
			}
			break;

            case EventID.FadeIn:
            {
                // The only argument that differs from FadeOut is the last one, 1 here and 0 there.
                // The interpolated value becomes the alpha that onUpdate applies.
                this.m_Itpl_Alpha.start(TelvefenInterpolate.Type.Normal, 0, 0.5f, 1);
            }
            break;

            case EventID.FadeOut:
            {
                this.m_Itpl_Alpha.start(TelvefenInterpolate.Type.Normal, 0, 0.5f, 0);
            }
            break;
		}
	}

	//=================================
	//! シングルトンのポインタ取得.
	//=================================
	public static Guidance getInstance()
    {		
		// Null before onInit and after onExit.
		return s_Instance;
	}

    //===========================
	//! Scene内で扱う終了取得.
	//===========================
	public bool isEnd()
	{
		// Compares m_State against State.End.
		return this.m_State == State.End;
	}

	//! 描画時の透明度を取得.
    public float getAlpha()
    {
        // Current fade value, the same one onUpdate applies to the HUD.
        return this.m_Itpl_Alpha.getValue();
    }

    //=================================
	//! 操作をセットアップ.
	//=================================
	public void setupOperate()
	{
		bool bTouchPanel = ConfigData.m_OperateType == OperateType.TouchPanel;
		for( int i = 0; i < ( int )ActionType.Num; i++ )
		{
			int charpatternIndex = i;

			int			base_id = -1;
			TelvefenCircle	barea = null;
			TelvefenSpriteChildSimple spriteObj = null;

			if ( bTouchPanel)
			{
				// In touch panel mode the first button (Square) gets its own base image; every
				// other case uses 698.
				base_id = (( i == 0 ) ? 697/*Btn_System_ControllerMove01_Kr_01*/ : 698/*gui_controller_base_z*/);
			}
			else
			{
				base_id = 698/*gui_controller_base_z*/;
			}

			switch( i )
			{
				case 0: barea = TelvefenVirtualPad.getButtonData_AreaCircle( BtnID.Square ); break;
				case 1: barea = TelvefenVirtualPad.getButtonData_AreaCircle( BtnID.Cross ); break;
				case 2: barea = TelvefenVirtualPad.getButtonData_AreaCircle( BtnID.Triangle ); break;
				case 3: barea = TelvefenVirtualPad.getButtonData_AreaCircle( BtnID.Circle ); break;
			}

			{
				// The level sprite is offset 8 px right and down from the button center.
				int align_actionLv = 8;
				
				spriteObj = this.m_Spr[( int )SprID.Btn_Action1_Base + charpatternIndex];
				spriteObj.setFromSpriteDataID( base_id );
				spriteObj.setPos( barea.x, barea.y );

				spriteObj = this.m_Spr[( int )SprID.Btn_Action1_Icon + charpatternIndex];
				spriteObj.setPos( barea.x, barea.y );

				spriteObj = this.m_Spr[( int )SprID.Btn_Action1_Lv + charpatternIndex];
				spriteObj.setPos( ( barea.x + align_actionLv ), ( barea.y + align_actionLv ) );
			}
		}
	}
}
