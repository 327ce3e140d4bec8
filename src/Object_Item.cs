/*
 * A pickup that bounces into place and then drifts on a push that fades out. It blinks and removes
 * itself when its display timer runs out, and homes in on the player once close enough. On contact
 * it grants an item, money or mana depending on m_ObjectID, plays a sound and ends itself. Item
 * data should be set through setItemID or setItemData before onInit: onInit keeps that data only
 * for ID 188. m_Timer_Wait and m_bBound together gate both homing and pickup.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

//--------アイテム.
//拾ってエフェクトして消える.

//---------------------------.

public class Object_Item :ObjectBase
{
	const float		ITEM_WAIT_TIME		= 0.25f;
	const float		ITEM_DISP_TIME		= 15.0f;

	const float		BLINK_TIMING		= 5.0f;
	const float		BLINK_INTERVAL		= 0.2f;

	const float		MOVE_RANGE			= 80.0f;
	/// <summary>
	/// Squared so the range check in onUpdatePre needs no square root: 80 squared is 6400.
	/// </summary>
	const float		MOVE_RANGE_SQR		= (MOVE_RANGE*MOVE_RANGE);

	const float		MOVE_SPEED			= 15.0f;

	float		m_FallRate;
	Vector2		m_MoveLocal = new Vector2();

	float		m_Timer_Wait;
	float		m_Timer_Disp;

	bool		m_bPlayerMove;

	ItemData	m_ItemData = new ItemData();
	

	//===============================

	//コンストラクタ
	public Object_Item() : base(6)
	{
	}

	//初期化
	public override void onInit()
	{
		base.onInit();

		m_MoveLocal.X = 0.0f;
		m_MoveLocal.Y = 0.0f;
		m_FallRate = 0.0f;

		m_Timer_Wait = ITEM_WAIT_TIME;
		m_Timer_Disp = ITEM_DISP_TIME;

		m_bPlayerMove = false;

		// Only ID 188 reads m_ItemData, so its data set beforehand must survive; every other ID
		// clears it.
		if( m_ObjectID != 188 ){
			m_ItemData.clear();
		}

		// While the bounce runs (m_bBound), isEnablePlayerNear and isAvailableItem both return
		// false, so the item can't be attracted or picked up yet.
		startBound( 5.0f, 1.0f, -1 );
	}

	//終了	
	public override void onExit()
	{
		base.onExit();
	}

	//開始
	public override void onStart()
	{
		base.onStart();
	}

	//更新前
	public override void onUpdatePre()
	{
		if( isEnd() ){
			return;
		}

		float	delta = TelvefenSystem.getFrameTimeF();
		base.onUpdatePre();

		if( isEnablePlayerNear() )
		{
			// The wait only counts down while isEnablePlayerNear holds, so a pause or a full
			// inventory delays it.
			if( m_Timer_Wait > 0.0f ){
				m_Timer_Wait -= delta;
				if( m_Timer_Wait <= 0.0f ){
					m_Timer_Wait = 0.0f;
				}
			}else{
				Object_Player	obj = ObjectMan.getInstance().getPlayer();
				if( obj != null ){
					Vector2	vec = TelvefenWork.Vector2.work1;
					Vector3	p = obj.getPos();
					vec.X = p.X - m_Pos.X;
					vec.Y = p.Y - m_Pos.Y;

					// For example, a player 60 right and 60 up gives 7200, which is above 6400, so
					// no homing yet.
					float	len = vec.X*vec.X + vec.Y*vec.Y;

					if( len <= MOVE_RANGE_SQR ){
						// Map collision is switched off so the item can fly straight to the
						// player. m_bPlayerMove stays set until the player object is gone.
						m_bValidCollision_Map = false;
						m_bPlayerMove = true;
					}
				}
			}
		}

		if( !m_bPlayerMove ){
			m_Move.X = m_MoveLocal.X;
			m_Move.Y = m_MoveLocal.Y;
			updateMove();

			float	rate = TelvefenSystem.getFrameTimeRate();

			// The push loses 5% per rate unit: (10,0) becomes (9.5,0) after one frame at rate 1.
			// It is zeroed once its squared length is at most 1.
			if( m_MoveLocal.X != 0.0f || m_MoveLocal.Y != 0.0f ){
				m_MoveLocal.X -= (m_MoveLocal.X*0.05f)*rate;
				m_MoveLocal.Y -= (m_MoveLocal.Y*0.05f)*rate;
				if( m_MoveLocal.LengthSquared() <= 1.0f ){
					m_MoveLocal.X = 0.0f;
					m_MoveLocal.Y = 0.0f;
				}
			}

			m_FallRate += 0.004f*rate;
			if( m_FallRate > 0.5f ){
				m_FallRate = 0.5f;
			}

			if( m_Timer_Disp > 0.0f ){
				m_Timer_Disp -= delta;
			}else{
				// Reached one update after the timer drops to zero or below.
				end( EndType.None );
			}
			if( m_Timer_Disp <= BLINK_TIMING ){
				// t is the fraction of the current 0.2 s blink interval. The item is visible while
				// that fraction is at most 0.75: at 4.9 s left, t is 24.5, so visible; at 4.97 s,
				// t is 24.85, so hidden.
				float	t = m_Timer_Disp / BLINK_INTERVAL;
				t -= Sce.PlayStation.Core.FMath.Floor( t );

				setVisible( t <= 0.75f );
			}else{
				setVisible( true );
			}

		}else{
			Object_Player	obj = ObjectMan.getInstance().getPlayer();
			if( obj != null ){
				Vector2	vec = TelvefenWork.Vector2.work1;
				Vector3	p = obj.getPos();
				vec.X = p.X - m_Pos.X;
				vec.Y = p.Y - m_Pos.Y;
				TelvefenMath.Vector2.normalize( ref vec );

				// This is a fixed step of 15 in the player's direction per update, not scaled by
				// frame rate.
				m_Move.X = vec.X*MOVE_SPEED;
				m_Move.Y = vec.Y*MOVE_SPEED;

				updateMove();
			}else{
				// Without a player the item falls back to normal drifting with collision restored.
				m_bValidCollision_Map = true;
				m_bPlayerMove = false;
			}
			setVisible( true );
		}
	}

	//更新後
	public override void onUpdatePost()
	{
		base.onUpdatePost();
	}

	//描画
	public override void onRender()
	{
		// Skipping base rendering here is what makes the blink visible.
		if( !m_bVisible ){
			return;
		}

		base.onRender();
	}

	//ダメージ受ける.
	public override void onReceivedDamage( Vector3 col_pos, ObjectBase obj, AttackData atk_data )
	{
		// Contact counts only after the bounce and the wait have finished.
		if( !isAvailableItem() ){
			return;
		}
		if( !isEnablePlayerNear() ){
			return;
		}

		bool	bSe = true;

		switch( m_ObjectID ){
		case 188:
			if( PlayData.isAddItem( m_ItemData )){
				PlayData.addItem( m_ItemData );
				ItemGetWindowMan.getInstance().open( m_ItemData.getItemName() );
			}else{
				//消耗品が何で拾えていないのなら消耗品補充を試みる.
				//ユーザー設定の切り替えしようの為.
				if( m_ItemData.getDB().m_ItemType == ItemType.EXPEND ){
					//リカバリー.
					Object_Player	objPlayer = ObjectMan.getInstance().getPlayer();
					if( objPlayer != null ){
						ExpendItemID	id = PlayData.getExpendItemIDFromItemID( m_ItemData.getItemID() );
						objPlayer.useItem( id, true );
					}

					bSe = false;
				}
			}
			break;
		case 189:	PlayData.addMoney( 1 );		break;
		case 190:	PlayData.addMoney( 5 );		break;
		case 191:	PlayData.addMoney( 10 );	break;
		case 192:	PlayData.addMoney( 25 );	break;
		case 193:	PlayData.addMoney( 50 );	break;
		case 194:	PlayData.addMoney( 100 );	break;

		case 195:	//Small.
		case 196:	//Middle.
		case 197:	//Big.
			{
				int	mp		= 0;
				int	recovery = 0;
				switch( m_ObjectID ){
				case 195:	mp = 100;		recovery = 20;		break;
				case 196:	mp = 300;		recovery = 100;		break;
				case 197:	mp = 800;		recovery = 300;		break;
				}

				if( mp > 0 ){ 
					bool				bGradeUp = false;
					PlayerStatusData	statusData	= PlayData.getPlayerStatusData();

					bGradeUp = statusData.addManaPoint( mp );
					// Mana recovery is scaled by m_ManaRate; for ID 196 at rate 1.5 that is 150.
					statusData.recoveryMp( (int)(recovery*statusData.m_ManaRate) );

					if( bGradeUp ){
						//グレードアップエフェクトを出現させる.
						ObjectMan	objMan = ObjectMan.getInstance();
						objMan.getPlayer().procEvent( ObjectEventID.GradeUp, null, 0 );
					}
				}
			}
			break;
		case 198:	break;
		}

		if( bSe ){
			if( m_ObjectID == 188 || m_ObjectID == 195 || m_ObjectID == 196 || m_ObjectID == 197 ){
				TelvefenSoundMan.playSe( SeID.mana_01, 0.3f );
			}else{
				TelvefenSoundMan.playSe( SeID.coin_01, 1.0f );
			}
		}

		// The object ends even when ID 188's item could not be added or used.
		end( EndType.None );
	}

	/// <summary>
	/// Sets the initial push; onUpdatePre shrinks it each frame while the item isn't homing.
	/// </summary>
	public void setMoveVector( float x, float y )
	{
		m_MoveLocal.X = x;
		m_MoveLocal.Y = y;
	}

	//アニメーション種類設定.
	protected override void setAnimSet()
	{
		short	anim_id = -1;

		switch( m_ObjectID ){
		case 188:	//アイテム.
			{
				DBItemData	dbItem = m_ItemData.getDB();
				anim_id = dbItem.m_AnimDataID;
			}
			break;
		case 189:	anim_id = 100;	break;	//１円玉.
		case 190:	anim_id = 101;	break;	//５円玉.
		case 191:	anim_id = 102;	break;	//１０円玉.
		case 192:	anim_id = 103;	break;
		case 193:	anim_id = 104;	break;	//５０円玉.
		case 194:	anim_id = 105;	break;

		case 195:	anim_id = 106;	break;  //青.
		case 196:	anim_id = 107;	break;  //緑.
		case 197:	anim_id = 108;	break;  //赤.
		}

		// All four animation slots get the same ID. IDs without a case, such as 198, leave -1.
		for( int i = 0;i < 4;i++){
			m_AnimSet.m_Data[0].m_AnimID[i] = anim_id;
		}
	}

	//ID設定.
	public void setItemID( ItemID item_id )
	{
		m_ItemData.clear();
		m_ItemData.setItemID( item_id );
	}

	//アイテムデータ設定.
	public void setItemData( ItemData itemdata )
	{
		m_ItemData.clear();
		m_ItemData.copy( itemdata );
	}

	//アイテムデータ取得
	public ItemData getItemData()
	{
		return m_ItemData;
	}

	//アイテム拾う.
	bool isAvailableItem()
	{
		if( !m_bBound && m_Timer_Wait <= 0.0f ){
			return true;
		}
		return false;
	}

	//近接可能.
	bool isEnablePlayerNear()
	{
		if( m_bBound ){
			return false;
		}

		if( m_ItemData.isValid() ){
			// A non-expend item the inventory can't take is never attracted or picked up, so it
			// lies there until its timer ends. Expend items skip this check.
			if( m_ItemData.getDB().m_ItemType != ItemType.EXPEND ){
				if( !PlayData.isAddItem( m_ItemData ) ){
					return false;
				}
			}
		}

		if (PlayData.isGamePause()) {
			return false;
		}

		return true;
	}
}
