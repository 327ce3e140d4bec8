using Sce.PlayStation.Core;

//--------弾.
//向きに飛んで、当たるか壁か寿命で消える.

//---------------------------.

public class Object_Bullet :ObjectBase
{
	const float		HOMING_TURN_ANGLE		= 3.0f;		//追尾で1フレーム(60FPS)に曲がる角度(度).
	const float		HOMING_ANGLE_MAX		= 360.0f;	//対象を追尾する角度の範囲(度).
	const float		TARGET_POS_ANGLE_MAX	= 90.0f;	//目標座標へ曲がる角度の範囲(度).

	float		m_Timer_Life;

	Vector3		m_TargetPos = new Vector3();
	bool		m_bTargetPos;


	//===============================

	//コンストラクタ
	public Object_Bullet() : base(5)
	{
	}

	//初期化
	public override void onInit()
	{
		base.onInit();

		// ObjectBase starts m_MoveDir with Z = 1; the direction is kept flat so that the speed and
		// the normalising in setMoveVectorFromPos act on X and Y alone.
		m_MoveDir.Z = 0.0f;

		m_Timer_Life = m_ObjData.m_LifeTime;

		m_TargetPos.X = 0.0f;
		m_TargetPos.Y = 0.0f;
		m_TargetPos.Z = 0.0f;
		m_bTargetPos = false;

		// Without setAttackValue the shot hits with its own main attack, the same as an enemy's
		// body (Object_Enemy.onInit); the random rate stays at the base value AttackData.clear set.
		m_ObjAtkData.m_Attack		= m_ObjData.m_Attack_Main;
		m_ObjAtkData.m_ElementType	= m_ObjData.m_ElementType;
	}

	//終了
	public override void onExit()
	{
		m_bTargetPos = false;

		base.onExit();
	}

	//更新前
	public override void onUpdatePre()
	{
		if( isEnd() ){
			return;
		}

		base.onUpdatePre();

		//ゲーム停止中は動かない.
		if( PlayData.isGamePause() ){
			return;
		}

		float	delta = TelvefenSystem.getFrameTimeF();

		//追尾.
		// The turn is limited per frame, scaled to 60 FPS, so a shot bends toward its aim instead of
		// snapping onto it.
		float	turn = TelvefenUtility.DegToRad( HOMING_TURN_ANGLE ) * TelvefenSystem.getFrameTimeRate();
		if( m_Target != null ){
			setMoveVectorFromPos( TelvefenUtility.DegToRad( HOMING_ANGLE_MAX ), turn, m_Target.getPos() );
		}else if( m_bTargetPos ){
			// A target point only bends the shot while it lies ahead; once it is more than 90
			// degrees off the heading the shot has passed it and flies on straight.
			if( setMoveVectorFromPos( TelvefenUtility.DegToRad( TARGET_POS_ANGLE_MAX ), turn, m_TargetPos ) ){
				m_bTargetPos = false;
			}
		}

		//移動.
		float	speed = getMoveSpeed();
		m_Move.X = m_MoveDir.X*speed;
		m_Move.Y = m_MoveDir.Y*speed;
		updateMove();

		//寿命.
		m_Timer_Life -= delta;
		if( m_Timer_Life <= 0.0f ){
			m_Timer_Life = 0.0f;
			end( EndType.Timeout );
		}
	}

	//更新後
	public override void onUpdatePost()
	{
		if( isEnd() ){
			return;
		}

		base.onUpdatePost();

		//回転.
		// The sprite is drawn facing right (0 degrees) and turned to the flight direction.
		if( m_ObjData.m_bEnableRotate ){
			m_Anim.setRotate( TelvefenMath.Vector3.getRadianDeg( m_MoveDir ) );
		}
	}

	//描画
	public override void onRender()
	{
		if( !m_bVisible ){
			return;
		}

		base.onRender();
	}

	//ダメージ与えた.
	public override void onGivenDamage( Vector3 col_pos, ObjectBase obj, AttackData atk_data, DamageData dmg_data )
	{
		if( isEnd() ){
			return;
		}

		end( EndType.GiveDamage, obj );
	}

	//ダメージ受ける.
	//壊せる弾(m_bEnableBreak)だけが相手の弾から呼ばれる.
	public override void onReceivedDamage( Vector3 col_pos, ObjectBase obj, AttackData atk_data )
	{
		if( isEnd() ){
			return;
		}

		// The shared DamageData is filled here because the attacker reads it right after, in its
		// onGivenDamage.
		DamageData		damage = s_DamageData;
		BaseStatusData	status = getBaseStatusData();

		damage.clear();
		damage.m_bNoDamage		= atk_data.m_bNoDamage;
		damage.m_ElementType	= atk_data.m_ElementType;
		if( !damage.m_bNoDamage ){
			damage.m_Damage = calcDamage( atk_data );
		}

		status.m_Hp -= damage.m_Damage;
		if( status.m_Hp <= 0.0f ){
			status.m_Hp = 0.0f;
		}
		damage.m_bDead = ( status.m_Hp <= 0.0f );

		//弾に数値は出さない.
		damage.m_bNoDispDamage = true;
		setDamageObject( col_pos, obj, damage );

		if( damage.m_bDead ){
			end( EndType.ReceiveDamage, obj );
		}
	}

	//マップに当たった.
	public override void onCollideMap( Vector3 col_vec )
	{
		if( isEnd() ){
			return;
		}

		// ObjectMan checks a bullet against the map only when isValidColision_Map holds, i.e. when
		// its data enables map collision, so any call here is a wall the shot stops on.
		end( EndType.CollideMap );
	}

	//攻撃できる相手か.
	public override bool isAttackableObject( ObjectBase obj )
	{
		// ObjectMan tests one attacker against a whole list of targets before it looks at the
		// attacker again, so a shot that has already hit (and ended) this frame refuses the rest;
		// one shot damages one object.
		if( isEnd() ){
			return false;
		}

		return base.isAttackableObject( obj );
	}

	//移動方向設定.
	//角度は度(0で右, 90で下). bSetDirVec で向きベクトルも合わせる.
	public void setMoveDirection( float angle, bool bSetDirVec )
	{
		float	rad = TelvefenUtility.DegToRad( angle );

		m_MoveDir.X = FMath.Cos( rad );
		m_MoveDir.Y = FMath.Sin( rad );
		m_MoveDir.Z = 0.0f;

		// The facing is what a shot that does not move (speed 0) is drawn and turned by; a moving
		// shot takes it from its movement every frame in ObjectBase.onUpdatePost.
		if( bSetDirVec ){
			m_DirVec.X = m_MoveDir.X;
			m_DirVec.Y = m_MoveDir.Y;
		}
	}

	//攻撃力設定.
	//( 撃ち手の攻撃力 + 弾の攻撃力 ) x 倍率. bAddSub でサブ攻撃力も足す(プレイヤーのスキル).
	public void setAttackValue( float attack, float rate, float random_rate, bool bAddSub = true )
	{
		// A skill's attack is shown as main + sub (the skill lists), so a player's shot adds both to
		// the player's attack. Enemy shots pass false and keep to the main attack, as an enemy's
		// body does; the last boss passes 0 and its crystal rate to scale that.
		float	atk = attack + m_ObjData.m_Attack_Main;
		if( bAddSub ){
			atk += m_ObjData.m_Attack_Sub;
		}

		m_ObjAtkData.m_Attack = atk*rate;
		m_ObjAtkData.setDamageRandomRate( random_rate );
	}

	//目標座標設定.
	public void setTargetPos( Vector3 pos )
	{
		m_TargetPos.X = pos.X;
		m_TargetPos.Y = pos.Y;
		m_TargetPos.Z = pos.Z;
		m_bTargetPos = true;
	}
}
