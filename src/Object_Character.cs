/*
 * Defines the shared base for player and enemy characters: their mode and state machine, a
 * camera-shake offset, abnormal statuses, incoming damage, and a fixed table of referenced effect
 * and bullet objects. Each frame, onUpdatePre advances the shake and then updateAbnormalStatus,
 * which can feed poison or burn ticks back into onReceivedDamage. Damage fills a DamageData,
 * clamps HP and MP, and then either fires the death callback or applies statuses and knockback.
 * Reference slots are filled and cleared only through setReferenceObject, which keeps the
 * reference/unreference calls paired and runs the release hook first.
 */
using Sce.PlayStation.Core;

/**
 *  @brief キャラクター
 *  @details プレイヤー/敵
 */
public abstract class Object_Character : ObjectBase
{
  //------------------------------------------------------------------------------
  //
  //  定数
  //
  //------------------------------------------------------------------------------
  //! キャラクターの動作Mode
  public enum Mode
  {
    //! 無効
    Invalid = -1,

    //! プレイ
    Game = 0,
    //! イベント
    Event,

    //! 数
    Num,
  }

  //! キャラクターの動作State
  public enum State
  {
    //! 無効
    Invalid = -1,

    //! 出現
    Appear = 0,
    //! 待機
    Idle,
    //! 死亡
    Die,

    //! ターゲット位置を指定して移動
    EventMove,
    //! ゴール
    Goal,
    //! ステージクリア
    StageClear,
    //! ゲームオーバー
    GameOver,
    //! アニメだけ切り替える状態
    ChangeAnimState,
    //! ワープ
    Warp,
    //! スライー小を出現させる
    AppearSlimeChild,
    //! イベント:ゴーレム落下
    EventGolemFall,
    //! イベント:デーモン消去1
    EventDemonDisappear1,
    //! イベント:デーモン消去2
    EventDemonDisappear2,
    //! イベント:デーモン出現テレポート
    EventDemonAppearTeleport,
    //! イベント:クリスタル出現
    EventCrystalAppear,
    //! イベント:クリスタル消失
    EventCrystalDisappear,

    //! 数
    Num,
  }

  //! ステートフェーズ
  protected int m_StatePhase = 0;
  //! ステートタイマー
  protected float m_StateTimer = 0.0f;

  //! 参照オブジェクトのID
  protected enum RefObjID
  { 
    /// <summary>
    /// Invalid lies outside the slot range; only the values from Effect_Appear to
    /// Effect_EnemyCommon index m_RefObj.
    /// </summary>
    Invalid = -1,

    //! 出現演出エフェクト
    Effect_Appear = 0,
    //! 消滅演出エフェクト
    Effect_Disappear,
    //! 成長演出エフェクト
    Effect_GradeUp,
    //! 衛星演出小エフェクト1
    Effect_Satellite1,
    //! 衛星演出小エフェクト2
    Effect_Satellite2,
    //! 衛星演出小エフェクト3
    Effect_Satellite3,
    //! 衛星演出小エフェクト4
    Effect_Satellite4,
    //! 衛星演出小エフェクト5
    Effect_Satellite5,
    //! 衛星演出小エフェクト6
    Effect_Satellite6,
    //! 衛星演出小エフェクト7
    Effect_Satellite7,
    //! 集合エフェクト
    Effect_Cluster,
    //! 待機中弾
    Bullet_Hold,
    //! 敵共通エフェクト
    Effect_EnemyCommon,

    //! 数
    Num,
  };

  //------------------------------------------------------------------------------
  //
  //  メンバ変数
  //
  //------------------------------------------------------------------------------
  //! 参照オブジェクト
  private ObjectBase[] m_RefObj;

  //! カメラ揺らし
  private float m_ShakeTime = 0.0f;
  /// <summary>
  /// m_ShakeTime is the shake length; m_ShakeTimer counts the time elapsed against it.
  /// </summary>
  private float m_ShakeTimer = 0.0f;
  /// <summary>
  /// Only X and Y are used, as amplitudes for the X and Z offsets.
  /// </summary>
  private Vector3 m_ShakePower = new Vector3();
  /// <summary>
  /// Angle in degrees that advances each shaken frame and wraps at 360.
  /// </summary>
  private float m_ShakeRotate = 0.0f;
  private bool m_bShake = false;

  //! 動作モード
  private Mode m_Mode = Mode.Invalid;
  //! 動作状態
  protected State m_State = State.Invalid;

  //! 目標位置
  private Vector3 m_EventMoveTargetPos = new Vector3();
  //! 異常状態
  protected AbnormalStatus m_AbnormalStatus = new AbnormalStatus();

  //------------------------------------------------------------------------------
  //
  //  基本動作
  //
  //------------------------------------------------------------------------------
  /** 基本動作:コンストラクタ */
  public Object_Character(int type)
    : base(type)
  {
    // One slot for each RefObjID from 0 to Num-1, which gives 13 slots.
    m_RefObj = new ObjectBase[ (int)Object_Character.RefObjID.Num ];
    for( int i = 0; i < m_RefObj.Length; i++ )
    {
      m_RefObj[ i ] = null;
    }
  }

  /** 基本動作:初期化処理 */
  public override void onInit()
  {
    base.onInit();

    //  動作
    m_Mode = Mode.Invalid;
    // The event target is cleared here so that a later EventMove starts only from a target given
    // by startEvent_MoveTime.
    m_EventMoveTargetPos.X = 0.0f;
    m_EventMoveTargetPos.Y = 0.0f;
    m_EventMoveTargetPos.Z = 0.0f;
    m_State = State.Invalid;
    m_StatePhase = 0;
    m_StateTimer = 0.0f;

    //  カメラ揺らし
    m_ShakeTime = 0.0f;
    m_ShakeTimer = 0.0f;
    m_ShakePower.X = 0.0f;
    m_ShakePower.Y = 0.0f;
    m_bShake = false;

    //  異常状態
    m_AbnormalStatus.onInit();
    // Links the status holder back to this character after each re-init.
    m_AbnormalStatus.setObject( this );
  }

  /** 基本動作:解放処理 */
  public override void onExit()
  {
    //  参照オブジェクトの参照を解除
    for( int i = 0; i < m_RefObj.Length; i++ )
    {
      // Going through setReferenceObject lets each held object be unreferenced and passed to the
      // release hook before base.onExit runs.
      setReferenceObject((RefObjID)i, null);
    }

    base.onExit();
  }

  /** 基本動作:毎フレームの更新前処理系 */
  public override void onUpdatePre()
  {
    base.onUpdatePre();

    //  ブレ更新
    if( m_bShake )
    {
      // The timer advances before the check, so a shake given a time of 0.5 ends on the first
      // frame in which 0.5 or more has elapsed.
      m_ShakeTimer += TelvefenSystem.getFrameTimeF();
      // A time of zero or less means the shake never expires and runs until endShake is called.
      if( m_ShakeTime <= 0.0f || m_ShakeTimer < m_ShakeTime )
      {
        m_ShakeRotate += TelvefenUtility.RAND_F_BS( 60.0f, 240.0f );
        // Only one subtraction is made, so the wrap is exact only when the angle is below 720; for
        // example, 300 plus 100 gives 400, which becomes 40.
        if( m_ShakeRotate >= 360.0f )
        {
          m_ShakeRotate -= 360.0f;
        }
        
        float radian = TelvefenUtility.DegToRad( m_ShakeRotate );

        // The X offset is the cosine of the angle times a random share of power X, and the Z
        // offset is the sine times a random share of power Y.
        m_PosOffsetShake.X = FMath.Cos( radian ) * TelvefenUtility.RAND_F_BS( 0.0f, m_ShakePower.X );
        m_PosOffsetShake.Y = 0.5f;
        m_PosOffsetShake.Z = FMath.Sin( radian ) * TelvefenUtility.RAND_F_BS( 0.0f, m_ShakePower.Y );
      }
      else
      {
        endShake();
      }
    }

    //  異常状態の更新
    updateAbnormalStatus();
  }

  /** 基本動作:毎フレームの更新後処理系 */
  public override void onUpdatePost()
  {
    base.onUpdatePost();
  }

  /** 基本動作:毎フレームの描画処理 */
  public override void onRender()
  {
    base.onRender();
  }

  /** 基本動作:ダメージ処理 */
  public override void onReceivedDamage(Vector3 col_pos, ObjectBase obj, AttackData atk_data )
  {
    // Paused or dead characters return before any HP, status or knockback change, and
    // setDamageObject is not called for them.
    if( !isReceiveDamage() )
    {
      return;
    }

    BaseStatusData status = getBaseStatusData();
    // The same DamageData is cleared and refilled on each call, so no values carry over from an
    // earlier hit.
    DamageData dmg_data = s_DamageData;

    //  ダメージデータ設定
    dmg_data.clear();
    dmg_data.m_bNoDamage = atk_data.m_bNoDamage;
    dmg_data.m_ElementType = atk_data.m_ElementType;
    dmg_data.m_bDamagePoison = ( atk_data.m_AttackPoison > 0.0f );
    dmg_data.m_bDamageMp = ( atk_data.m_AttackMp > 0.0f );
    if( !dmg_data.m_bNoDamage )
    {
      // A no-damage attack leaves m_Damage at its cleared value, although statuses and knockback
      // can still apply.
      dmg_data.m_Damage = calcDamage( atk_data );
    }

    if( dmg_data.m_bDamageMp )
    {
      dmg_data.m_DamageMp = atk_data.m_AttackMp;
    }

    //  死亡判定
    status.m_Hp -= dmg_data.m_Damage;
    // HP is clamped at zero; for example, HP 10 hit for 15 becomes -5, then 0, and the death path
    // below runs.
    if(status.m_Hp <= 0.0f)
    {
      status.m_Hp = 0.0f;
    }

    status.m_Mp -= dmg_data.m_DamageMp;
    if(status.m_Mp <= 0.0f)
    {
      status.m_Mp = 0.0f;
    }

    if(status.m_Hp <= 0.0f)
    {
      // The callback runs before m_bDead is set and before setDamageObject, so overrides see HP
      // already at zero.
      onCallbackDead();
    }
    dmg_data.m_bDead = ( status.m_Hp <= 0.0f );

    //  死んでなければ異常状態
    if( !dmg_data.m_bDead )
    {
      // Statuses are tried in this fixed order, and only on hits that did not kill.
      checkAdditionAbnormalStatus( AbnormalStatusType.Slow, atk_data, dmg_data );
      checkAdditionAbnormalStatus( AbnormalStatusType.Paralysis, atk_data, dmg_data );
      checkAdditionAbnormalStatus( AbnormalStatusType.Poison, atk_data, dmg_data );
      checkAdditionAbnormalStatus( AbnormalStatusType.Burn, atk_data, dmg_data );
      checkAdditionAbnormalStatus( AbnormalStatusType.Freeze, atk_data, dmg_data );
      checkAdditionAbnormalStatus( AbnormalStatusType.Shock, atk_data, dmg_data );

      //  吹っ飛ぶ処理
      if( atk_data.isEnableBlow() && m_ObjData.m_Weight > 0 )
      {
        float weight_rate = getWeightRate();
        float blow_power = atk_data.getBlowPower() * weight_rate;
        float blow_power_z = atk_data.getBlowPowerZ() * weight_rate;

        //  XY平面
        if( blow_power > 0.0f )
        {
          Vector2 dir_xy;

          //  ベクトルが設定されていなかったら求める
          if( atk_data.isSetBlowDir() )
          {
            dir_xy = atk_data.getBlowDirection();
          }
          else
          {
            //  ヒットした座標からこのオブジェクトへの方向ベクトルにする
            dir_xy = TelvefenWork.Vector2.work1;
            dir_xy.X = m_Pos.X - col_pos.X;
            dir_xy.Y = m_Pos.Y - col_pos.Y;

            // If the hit point coincides with this position, the attacker's facing is used so that
            // the vector is not zero.
            if( dir_xy.X == 0.0f && dir_xy.Y == 0.0f )
            {
              //  相手の方向ベクトル
              Vector3 dir_atk = obj.getDirVector();

              dir_xy.X = dir_atk.X;
              dir_xy.Y = dir_atk.Y;
            }

            // For example, a position of (3,4) and a hit at (0,0) give (3,4), which normalizes to
            // (0.6,0.8); with a blow power of 2 this becomes a move of (1.2,1.6).
            TelvefenMath.Vector2.normalize( ref dir_xy );
          }

          setBlowMoveVector( dir_xy * blow_power );
        }

        //  Z方向
        if( blow_power_z > 0.0f )
        {
          // A vertical blow starts a bounce with the scaled Z power.
          startBound( blow_power_z, 1.0f, 1 );
        }
      }
    }

    // Called whether or not the hit killed, so the damage record always reaches setDamageObject.
    setDamageObject( col_pos, obj, dmg_data );
  }

  /** 基本動作:死亡コールバック */
  public virtual void onCallbackDead() { }

  /** 異常状態をチェック */
  private void checkAdditionAbnormalStatus( AbnormalStatusType as_type, AttackData atk_data, DamageData dmg_data )
  {
    //  存在しない状態
    if( !isEnableAbnormlStatus( as_type ) )
    {
      // Checks the character's own immunity first, then whether the attack can apply this status.
      return;
    }

    //  付加出来ない
    if( !atk_data.checkAdditionAbnormalStatus( as_type ) )
    {
      return;
    }

    bool bStart = false;
    bStart = m_AbnormalStatus.start(
               as_type,
               atk_data.getAbnormalStatusTime( as_type ),
               atk_data.getAbnormalStatusParam( as_type ) );

    // The status is recorded as attempted, and the third argument is true when start refused it.
    dmg_data.setAbnormalStatusData( as_type, true, !bStart );
  }

    
  /** 有効な当たり判定が出来る状態かどうか */
  public override bool isValidColision_Damage()
  {
    // Both the base check and isReceiveDamage must pass before damage collision is valid.
    if( !base.isValidColision_Damage() )
    {
      return false;
    }

    //  ダメージを受けられない
    if( !isReceiveDamage() )
    {
      return false;
    }

    return true;
  }

  /** 目標座標を指定して動く時間指定の移動イベント開始 */
  public void startEvent_MoveTime( float x, float y, float z, float rate, CharaDir dir )
  {
    m_EventMoveTargetPos.X = x;
    m_EventMoveTargetPos.Y = y;
    m_EventMoveTargetPos.Z = z;

    // The same rate scales both animation and movement until the event ends or is aborted.
    m_AnimSpeedRate_Action = rate;
    m_MoveSpeedRate_Action = rate;

    //  方向を指定してある
    if( dir != CharaDir.Invalid )
    {
      // Turns are locked while the event runs; changeState clears both flags when leaving
      // EventMove.
      m_bFixDir = true;
      m_bFixDirFirst = true;
      setCharaDir( dir, true );
    }

    // changeState resets the phase to 0, which is the only phase updateState_EventMove handles.
    changeState( State.EventMove );
  }

  /** 動作中のイベントを破棄する */
  public void abortEvent()
  {
    // Restores the rates changed by startEvent_MoveTime before returning to Idle.
    m_AnimSpeedRate_Action = 1.0f;
    m_MoveSpeedRate_Action = 1.0f;

    changeState( State.Idle );
  }


  /** 動作Modeを取得 */
  public Mode getMode() { return m_Mode; }
  /** 動作Stateを取得 */
  public State getState() { return m_State; }

  /** 参照オブジェクトの解放要求 */
  public override void releaseReference( ObjectBase obj )
  {
    // The same object may fill several slots, and each matching slot is cleared.
    for( int i = 0; i < m_RefObj.Length; i++ )
    {
      //  解放する対象の場合
      if( obj == m_RefObj[ i ] )
      {
        setReferenceObject( (RefObjID)i, null );
      }
    }

    // The base class handles its own references after these slots are cleared.
    base.releaseReference(obj);
  }

  /** 異常状態を確認 */
  public AbnormalStatus getAbnormalStatus() { return m_AbnormalStatus; }

  /**
   * オブジェクトに対する操作が許可されているかどうか
   * @note 章やギミックの開始待ちの状態中は操作許可を出さないといったコントロールに利用します
   */
  public override bool isEnableOperate()
  {
    if( !base.isEnableOperate() )
    {
      return false;
    }

    //  表示していない場合は許可しない
    if( !m_bVisible )
    {
      return false;
    }

    //  イベント中は許可しない
    if( getMode() != Mode.Game )
    {
      // Operation is allowed only in Game mode, so both Invalid (the state after onInit) and Event
      // block it.
      return false;
    }

    //  異常状態の場合
    if( m_AbnormalStatus.isValid( AbnormalStatusType.Paralysis ) )
    {
      return false;
    }
    if( m_AbnormalStatus.isValid( AbnormalStatusType.Shock ) )
    {
      return false;
    }

    return true;
  }

  /** 移動操作が有効化どうか */
  public override bool isEnableMove()
  {
    //  強制移動中
    if( m_State == State.EventMove )
    {
      // A forced move is allowed before the pause and paralysis checks, so events still move the
      // character while paused or stunned.
      return true;
    }

    //  ポーズ中
    if( PlayData.isGamePause() )
    {
      return false;
    }

    //  異常状態の場合
    if( m_AbnormalStatus.isValid( AbnormalStatusType.Paralysis ) )
    {
      return false;
    }
    if( m_AbnormalStatus.isValid( AbnormalStatusType.Shock ) )
    {
      return false;
    }

    return base.isEnableMove();
  }

  /** 異常状態が有効かどうか */
  public override bool isEnableAbnormlStatus( AbnormalStatusType as_type )
  {
    // Each immunity flag covers a pair of statuses; any status not listed here is always allowed.
    switch(as_type)
    {
      //  毒
      case AbnormalStatusType.Poison:
      case AbnormalStatusType.Burn:
      {
        if( !m_ObjData.m_bEnablePoison )
        {
          return false;
        }
      }
      break;

      //  移動速度低下
      case AbnormalStatusType.Slow:
      case AbnormalStatusType.Freeze:
      {
        if( !m_ObjData.m_bEnableSlow )
        {
          return false;
        }
      }
      break;

      //  麻痺
      case AbnormalStatusType.Paralysis:
      case AbnormalStatusType.Shock:
      {
        if( !m_ObjData.m_bEnableParalysis )
        {
          return false;
        }
      }
      break;
    }

    return true;
  }


  //------------------------------------------------------------------------------
  //
  //  メンバ関数
  //
  //------------------------------------------------------------------------------
  /** 動作モードの切り替え */
  protected virtual void changeMode( Mode mode )
  {
    // Re-selecting the current mode does nothing.
    if( m_Mode == mode ){ return; }
    m_Mode = mode;
  }

  /** 動作状態の切り替え */
  protected void changeState( State state )
  {
    //  一部状態だったら解除処理
    switch( m_State )
    {
      // Leaving EventMove clears the direction lock that startEvent_MoveTime set.
      case State.EventMove:
        {
          m_bFixDir = false;
          m_bFixDirFirst = false;
        }
        break;
    }

    m_State = state;
    // Phase and timer reset on every call, even when the same state is entered again.
    m_StatePhase = 0;
    m_StateTimer = 0.0f;
  }

  
  /** 状態別更新処理:EventMove */
  protected virtual void updateState_EventMove()
  {
    float delta = TelvefenSystem.getFrameTimeF();
    float move_speed;

    switch( m_StatePhase )
    {
      case 0:
        move_speed = getMoveSpeed();

        Vector3 dist = TelvefenWork.Vector3.work1;
        dist.X = m_EventMoveTargetPos.X - m_Pos.X;
        dist.Y = m_EventMoveTargetPos.Y - m_Pos.Y;
        dist.Z = m_EventMoveTargetPos.Z - m_Pos.Z;

        //  移動終了先より移動距離の方があれば終了移動させる
        if( dist.LengthSquared() > ( move_speed * move_speed ) )
        {
          //  目的地への移動ベクトルを設定
          m_MoveDir.X = m_EventMoveTargetPos .X - m_Pos.X;
          // The direction uses only X and Y, although the Z difference also counts toward the
          // arrival distance.
          m_MoveDir.Y = m_EventMoveTargetPos .Y - m_Pos.Y;
          TelvefenMath.Vector3.normalize( ref m_MoveDir );

          m_Move.X = m_MoveDir.X * move_speed;
          m_Move.Y = m_MoveDir.Y * move_speed;
        }
        //  そうでなければ到着
        else
        {
          // On arrival the action rates go back to 1, as in abortEvent.
          m_AnimSpeedRate_Action = 1.0f;
          m_MoveSpeedRate_Action = 1.0f;
          changeState( State.Idle );
        }
        break;
    }
  }

  /** 異常状態値を更新 */
  protected void updateAbnormalStatus()
  {
    //  フレーム単位での値を更新
    m_AbnormalStatus.onUpdate();

    // Status effects are recomputed from 1 on each frame, so expired statuses stop affecting the
    // rates.
    float speed_rate = 1.0f;
    float anim_speed_rate = 1.0f;

    //  移動速度低下
    if( m_AbnormalStatus.isValid( AbnormalStatusType.Slow ) )
    {
      //  値を更新
      speed_rate *= (float)m_AbnormalStatus.getValueFloat( AbnormalStatusType.Slow );
    }

    //  毒
    if( m_AbnormalStatus.isValid( AbnormalStatusType.Poison ) &&
        m_AbnormalStatus.getFlag( AbnormalStatusType.Poison ) )
    {
      // Ticks are delivered through the normal damage path with no attacker, so they can kill and
      // can apply further statuses.
      onReceivedDamage( m_Pos, null, m_AbnormalStatus.getAttackData( AbnormalStatusType.Poison ) );
    }

    //  麻痺
    if( m_AbnormalStatus.isValid( AbnormalStatusType.Paralysis ) )
    {
      // Paralysis and Shock both stop animation by setting its rate to zero.
      anim_speed_rate = 0.0f;
    }

    //  火傷
    if( m_AbnormalStatus.isValid( AbnormalStatusType.Burn ) &&
        m_AbnormalStatus.getFlag( AbnormalStatusType.Burn ) )
    {
      onReceivedDamage( m_Pos, null, m_AbnormalStatus.getAttackData( AbnormalStatusType.Burn ) );
    }

    //  凍結:移動速度低下
    if( m_AbnormalStatus.isValid( AbnormalStatusType.Freeze ) )
    {
      // Slow and Freeze multiply together; for example, 0.5 and 0.5 give a move rate of 0.25.
      speed_rate *= (float)m_AbnormalStatus.getValueFloat( AbnormalStatusType.Freeze );
    }

    //  麻痺
    if( m_AbnormalStatus.isValid( AbnormalStatusType.Shock ) )
    {
      anim_speed_rate = 0.0f;
    }

    //  各種RateをObjectBase用の外部アニメから設定
    m_MoveSpeedRate_Status = speed_rate;
    // These are status rates, kept apart from the action rates that events set.
    m_AnimSpeedRate_Status = anim_speed_rate;
  }

  /** 参照オブジェクトを設定 */
  protected void setReferenceObject( RefObjID ro_id, ObjectBase obj  )
  {
    int id = (int)ro_id;

    //  既に登録されていれば解放
    if( m_RefObj[ id ] != null )
    {
      // The hook runs while the slot still holds the old object, because
      // procReleaseReferenceObject reads it through getReferenceObject; the slot is nulled only
      // afterwards.
      m_RefObj[ id ].unreference( this );
      procReleaseReferenceObject( ro_id );
      m_RefObj[ id ] = null;
    }

    if( obj != null )
    {
      m_RefObj[ id ] = obj;
      // Each object stored in a slot is registered with reference, which is matched by the
      // unreference call above when the slot is cleared.
      m_RefObj[ id ].reference( this );
    }
  }

  /** 参照オブジェクトを全て解放 */
  protected void releaseReferenceObjectAll()
  {
    for( int i = 0; i < m_RefObj.Length; i++ )
    {
      if( m_RefObj[i] != null )
      {
        int type = m_RefObj[i].getObjectType();
        // Objects of type 7 are ended as Object_Effect and those of type 5 as Object_Bullet; other
        // types are only unreferenced.
        switch( type )
        {
          //  演出用弾
          case 7:
            {
              Object_Effect obj = (Object_Effect)m_RefObj[i];
              if( obj != null )
              {
                obj.end( ObjectBase.EndType.Abort );
              }
            }
            break;

          //  弾
          case 5:
            {
              Object_Bullet obj = (Object_Bullet)m_RefObj[i];
              if( obj != null )
              {
                obj.end( ObjectBase.EndType.Abort );
              }
            }
            break;
        }
        // The slot is cleared after the forced end, so the release hook still runs for it.
        setReferenceObject( (RefObjID)i, null );
      }
    }
  }

  /** 参照オブジェクトを取得 */
  protected ObjectBase getReferenceObject( RefObjID ro_id )
  {
    return m_RefObj[(int)ro_id];
  }

  /**
   * 参照オブジェクトを解放する際に呼ばれる処理
   * @note 子クラスで必要に応じて使ってください
   */
  protected virtual void procReleaseReferenceObject( RefObjID ro_id )
  {
    // Called from setReferenceObject only when the slot is non-null, so ref_obj is set here.
    ObjectBase ref_obj = getReferenceObject( ro_id );

    switch( ro_id )
    {
      //  偵察演出エフェクトはすぐに終了させる
      case RefObjID.Effect_Appear:
      case RefObjID.Effect_Disappear:
      case RefObjID.Effect_GradeUp:
      case RefObjID.Effect_Cluster:
        {
          // These effects end with EndType.None, while the held bullet below ends with Timeout;
          // Satellite and EnemyCommon slots are not ended here.
          ref_obj.end( ObjectBase.EndType.None );
        }
        break;

        //  待機弾はタイムアウトで終了させる
      case RefObjID.Bullet_Hold:
        {
          ref_obj.end( ObjectBase.EndType.Timeout );
        }
        break;
    }
  }


  /** 被弾演出:振動開始 */
  protected void startShake( float time, float power_x, float power_y  )
  {
    m_ShakeTime = time;
    m_ShakeTimer = 0.0f;
    m_ShakePower.X = power_x;
    m_ShakePower.Y = power_y;

    //  初期化
    m_PosOffsetShake.X = 0.0f;
    // The offsets are zeroed so that the first shaken frame starts from rest.
    m_PosOffsetShake.Y = 0.0f;
    m_PosOffsetShake.Z = 0.0f;

    m_bShake = true;
  }

  /** 被弾演出:振動終了 */
  protected void endShake()
  {
    //  初期化
    m_PosOffsetShake.X = 0.0f;
    m_PosOffsetShake.Y = 0.0f;
    m_PosOffsetShake.Z = 0.0f;

    // Turning the flag off stops onUpdatePre from writing any more offsets.
    m_bShake = false;
  }

  /** 被弾演出:振動終了した */
  protected bool isEndShake()
  {
    return !m_bShake;
  }

  /** ダメージを受けられるかどうか */
  protected virtual bool isReceiveDamage()
  {
    //  ポーズ中はダメージ判定させない
    if( PlayData.isGamePause() )
    {
      // Pause is checked before death; both block all damage, including status ticks.
      return false;
    }

    //  死亡していたらダメージ判定させない
    if( isDead() )
    {
      return false;
    }

    return true;
  }
}
