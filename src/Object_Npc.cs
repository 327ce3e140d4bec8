/*
 * An NPC character whose damage, map collision and event handlers do nothing. onInit clears its
 * force and enters the Appear state. Each onUpdatePre runs the handler for the current state and
 * then updateMove. Appear resets offset, scale and alpha and moves to Idle on the first update.
 * Idle zeroes the move vector, so updateMove leaves the NPC in place. setAnimSet fills the walk
 * and attack animation slots per direction for Npc_1 only.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;

/// <summary>
/// NPC
/// </summary>
public class Object_Npc : Object_Character
{
    /// <summary>
    /// Animation IDs of NPC 1; the left-facing ones share the horizontal animation.
    /// </summary>
    private enum AnimID_Npc1
    {
        INT_Move_Down = 10,
        INT_Move_Up,
        INT_Move_Horizontal,
        INT_Special_Down = 14,
        INT_Special_Up,
        INT_Special_Horizontal,
    }

    public Object_Npc()
        : base(ObjectType.Npc)
    {
    }
    
    /// <summary>
    /// 初期化
    /// </summary>
    public override void onInit()
    {
        base.onInit();

        // Set directly so the changeState call below starts from a known Invalid state.
        m_State = Object_Character.State.Invalid;

        setObjectForce(ObjectForce.NONE);

        /// 初期状態
        changeState(State.Appear);
    }
    
    /// <summary>
    /// 終了
    /// </summary>
    public override void onExit()
    {
        // Skips base cleanup while the init flag is false, so a call before a completed init does
        // nothing.
        if(m_bInit == false)
            return;

        base.onExit();
    }
    
    /// <summary>
    /// スタート処理
    /// </summary>
    public override void onStart()
    {
        base.onStart();
    }
    
    /// <summary>
    /// 更新前処理
    /// </summary>
    public override void onUpdatePre()
    {
        // An ended NPC runs no state handler and no movement.
        if(isEnd() == true)
            return;

        base.onUpdatePre();

        // States without a case here, Invalid among them, run no handler but still reach
        // updateMove.
        switch(m_State)
        {
        case State.Appear:
            updateState_Appear();
            break;
        case State.Idle:
            updateState_Idle();
            break;
        case State.EventMove:
            updateState_EventMove();
            break;
        }

        /// 移動
        updateMove();
    }
    
    /// <summary>
    /// 更新後処理
    /// </summary>
    public override void onUpdatePost()
    {
        if(isEnd() == true)
            return;

        base.onUpdatePost();
    }
    
    /// <summary>
    /// 描画
    /// </summary>
    public override void onRender()
    {
        base.onRender();
    }
    
    /// <summary>
    /// ダメージを受けた際の処理
    /// </summary>
    /// <param name="col_pos">当たり判定位置</param>
    /// <param name="obj">攻撃したオブジェクト</param>
    /// <param name="atk_data">攻撃データ</param>
    public override void onReceivedDamage(Vector3 col_pos, ObjectBase obj, AttackData atk_data)
    {
    }

    /// <summary>
    /// マップとの当たり判定の処理
    /// </summary>
    /// <param name="col_vec">当たり判定ベクトル</param>
    public override void onCollideMap(Vector3 col_vec)
    {
    }
    
    /// <summary>
    /// アニメーションセットの設定
    /// </summary>
    protected override void setAnimSet()
    {
        AnimSet.Data anim_set_move = m_AnimSet.m_Data[(int)AnimState.Walk];
        // The attack slot holds the special animations.
        AnimSet.Data anim_set_special = m_AnimSet.m_Data[(int)AnimState.Attack];
        // Other object IDs leave the slots as they were.
        switch(m_ObjectID)
        {
        case DBObjectID.Npc_1:
            anim_set_move.m_AnimID[(int)CharaDir.Right] = (int)AnimID_Npc1.INT_Move_Horizontal;
            // The left entries are the literals 12 and 16, so renumbering the enum would not
            // change them.
            anim_set_move.m_AnimID[(int)CharaDir.Left] = 12;
            anim_set_move.m_AnimID[(int)CharaDir.Up] = (int)AnimID_Npc1.INT_Move_Up;
            anim_set_move.m_AnimID[(int)CharaDir.Down] = (int)AnimID_Npc1.INT_Move_Down;
            anim_set_special.m_AnimID[(int)CharaDir.Right] = (int)AnimID_Npc1.INT_Special_Horizontal;
            anim_set_special.m_AnimID[(int)CharaDir.Left] = 16;
            anim_set_special.m_AnimID[(int)CharaDir.Up] = (int)AnimID_Npc1.INT_Special_Up;
            anim_set_special.m_AnimID[(int)CharaDir.Down] = (int)AnimID_Npc1.INT_Special_Down;
            break;
        }
    }
    
    /// <summary>
    /// イベント処理
    /// </summary>
    /// <param name="ev">イベント</param>
    /// <param name="obj">送信者</param>
    /// <param name="param">パラメータ</param>
    public override void procEvent(ObjectEventID ev, ObjectBase obj = null, int param = 0)
    {
    }
    
    /// <summary>
    /// 参照開放
    /// </summary>
    /// <param name="obj">参照オブジェクト</param>
    public override void releaseReference(ObjectBase obj)
    {
        // A null reference is ignored instead of reaching the base release.
        if(obj == null)
            return;

        base.releaseReference(obj);
    }

    /// <summary>
    /// 攻撃判定の受け付けチェック
    /// </summary>
    /// <returns>true:受け付ける false:受け付けない</returns>
    public override bool isValidColision_Attack()
    {
        // Both collision checks also require isReceiveDamage, so the NPC takes part in hits only
        // while Idle and not ended.
        return base.isValidColision_Attack() && isReceiveDamage();
    }

    /// <summary>
    /// 被撃判定の受け付けチェック
    /// </summary>
    /// <returns>true:受け付ける false:受け付けない</returns>
    public override bool isValidColision_Damage()
    {
        return base.isValidColision_Damage() && isReceiveDamage();
    }

    /// <summary>
    /// ダメージを受け付けるチェック
    /// </summary>
    /// <returns>true:受け付ける false:受け付けない</returns>
    protected override bool isReceiveDamage()
    {
        if(isEnd() == true)
            return false;
        // Appear and EventMove both refuse damage.
        if(m_State != State.Idle)
            return false;
        return true;
    }

    /// <summary>
    /// ステート更新：出現
    /// </summary>
    private void updateState_Appear()
    {
        // Appear lasts one update: the visual state is reset and Idle is entered at once.
        setPosOffset(0.0f, 0.0f, 0.0f);
        setScale(1.0f, 1.0f);
        setAlpha(1.0f);

        changeState(State.Idle);
    }
    
    /// <summary>
    /// ステート更新：待機
    /// </summary>
    private void updateState_Idle()
    {
        // Cleared on every Idle update so that updateMove, called after the state switch, moves
        // nothing.
        m_Move.X = 0.0f;
        m_Move.Y = 0.0f;
        m_Move.Z = 0.0f;
    }

    /// <summary>
    /// 参照オブジェクトの開放
    /// </summary>
    /// <param name="ro_id">参照オブジェクトのID</param>
    protected override void procReleaseReferenceObject(RefObjID ro_id)
    {
        base.procReleaseReferenceObject(ro_id);
    }
};
