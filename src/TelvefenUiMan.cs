/*
 * Lays out an array of child UI objects in a row or column spaced by m_Interval, and scrolls them
 * by touch drag, flick or cursor actions. After each move it snaps the scroll so that a slot lines
 * up with the start of the view. Each onUpdate reads touch 0 and turns a drag into a new m_Offset,
 * decays any flick, and advances the cursor, offset and snap fades. It then clamps m_Offset to the
 * limits from setupInfo and places, fades and updates every child. The cursor state (m_Cursor,
 * m_CursorOffset, m_CursorF) follows m_Offset through setCursorFromOffset and startAdjustOffset.
 * Call onInit, createObjectList, setItemParam and setPos before addObject and onUpdate, because
 * setupInfo and the layout read those values and onUpdate and onRender walk m_List directly.
 */
using Sce.PlayStation.Core;
using System;

/// <summary>
/// UI 管理クラス
/// </summary>
public class TelvefenUiMan : TelvefenUiObjectBase {

    //---------------------------------------------------------------
    //  定数項目
    //---------------------------------------------------------------
    public enum Type : int {
        /// <summary>
        /// Type chooses the slide axis: Horizon moves children along X and Vertical along Y, and
        /// Num is the count of real types.
        /// </summary>
        Invalid = -1,
        Horizon,                //横スライド
        Vertical,               //縦スライド

        Num
    };

    /// <summary>
    /// Idle waits for a touch that begins inside m_ValidArea; Slide lasts from the first frame
    /// touch 0 slides along m_SlideAxis until it is released.
    /// </summary>
    public enum State : int {
        Invalid = -1,
        Idle = 0,
        Slide,
        Num
    };

    //スライド時の余裕的な係数定数
    public const float BLANK_SIZE_RATE = 0.2f;
    
    //調整再移動までの無入力フレーム
    public const int ADJUST_OFFSET_FRAME = 4;


    //---------------------------------------------------------------
    //   可変項目
    //---------------------------------------------------------------

    //Managerの管理するステート
    State m_State = State.Idle;

    //表示規定位置にキープする背景
    TelvefenUiObjectBase m_SpObj;

    //リストの要素数はUIの最大要素数で初期化時に確定する
    TelvefenUiObjectBase[] m_List;
    /// <summary>
    /// Absolute index of the selected slot, from 0 to m_CursorMax, kept inside the visible window
    /// that starts at m_CursorOffset.
    /// </summary>
    int m_Cursor;           //現在のカーソル位置
    /// <summary>
    /// Copied from m_Cursor at the top of each onUpdate, so after an update it holds the value from
    /// before that frame's touch snapping.
    /// </summary>
    int m_CursorPrev;       //前回のカーソル位置
    /// <summary>
    /// Drawn cursor position; it eases toward m_Cursor through m_Fade_MoveCursor and is set
    /// straight to m_Cursor whenever the window scrolls.
    /// </summary>
    float m_CursorF;        //浮動小数点で扱うカーソル位置
    int m_CursorTarget;     //ターゲットにしているカーソル位置
    /// <summary>
    /// Count of filled slots minus one, set by setupInfo, so it is -1 when the list is empty.
    /// </summary>
    int m_CursorMax;        //カーソルの最大値
    /// <summary>
    /// Index of the first slot in the visible window; the aligned scroll position for it is
    /// -m_CursorOffset * m_Interval.
    /// </summary>
    int m_CursorOffset;     //システムが把握しているオフセットカーソルの値
    /// <summary>
    /// Set equal to m_CursorOffset at once; the offset fade only animates m_Offset toward it.
    /// </summary>
    int m_CursorOffsetTarget;   //目標オフセットカーソルの値
    /// <summary>
    /// Largest window start, which is the item count minus m_DispItemNum with a floor of 0, from
    /// setupInfo.
    /// </summary>
    int m_CursorOffsetMax;      //オフセットカーソルの最大値

    //スライドのタイプ
    Type m_Type = Type.Invalid;

    int m_SlideAxis = -1;       //X:0, Y:1, Z:2

    //移動量関連
    float m_Offset;         //スライド移動後の位置（スライド基準点）
    /// <summary>
    /// A drag sets m_Offset to this saved start plus the slide amount of the touch.
    /// </summary>
    float m_OffsetSave;     //ドラッグ開始時のスライド移動後の位置
    /// <summary>
    /// Most negative allowed m_Offset, which shows the last items plus BLANK_SIZE_RATE of an
    /// interval of overshoot; see setupInfo.
    /// </summary>
    float m_OffsetMin;      //オフセットの最小補正位置
    float m_OffsetMax;      //オフセットの最大補正値
    /// <summary>
    /// Distance between neighbouring slots along the slide axis, and the unit for turning offsets
    /// into window indexes.
    /// </summary>
    float m_Interval;       //UI間のインターバル

    /// <summary>
    /// Number of slots that fit in the view; moving the cursor outside [m_CursorOffset,
    /// m_CursorOffset + m_DispItemNum) scrolls the window.
    /// </summary>
    int m_DispItemNum;      //画面内に表示するの要素数

    /// <summary>
    /// Started by startAdjustOffset, which every drag release, flick stop and offset-fade end goes
    /// through.
    /// </summary>
    TelvefenFade m_Fade_Adjust = new TelvefenFade();          //移動後、最優先で補正をしてくれるフェード

    /// <summary>
    /// Eases m_CursorF only; m_Cursor itself changes at once.
    /// </summary>
    TelvefenFade m_Fade_MoveCursor = new TelvefenFade();      //カーソル移動
    /// <summary>
    /// Scrolls m_Offset by one window step when the cursor leaves the window; when it ends,
    /// endMoveOffset hands over to a snap.
    /// </summary>
    TelvefenFade m_Fade_MoveOffset = new TelvefenFade();      //オフセット移動

    /// <summary>
    /// Per-frame amount added to m_Offset; non-zero only between a fast release and the end of the
    /// flick, and reset to 0 when a new drag starts.
    /// </summary>
    float m_FlickMoveVec;       //フリック中のフリック速度ベクトル値
    float m_FlickMoveVecMax;    //フリック中のフリック速度の上限値
    /// <summary>
    /// Multiplier applied each frame; for example a speed of 30 with a rate of 0.9 becomes 27, then
    /// 24.3, and so on.
    /// </summary>
    float m_FlickMoveDecayRate; //フリック後の減衰値
    /// <summary>
    /// The flick stops once the magnitude of its speed falls below this value, and a directional
    /// snap then begins.
    /// </summary>
    float m_FlickMoveEndValue;  //フリック終了値

    /// <summary>
    /// Touch hit box: x and y follow setPos, and w and h come from setItemParam; the w or h on the
    /// slide axis also sets where children fade out.
    /// </summary>
    TelvefenBox m_ValidArea = new TelvefenBox();      //有効エリア
    /// <summary>
    /// When false the whole touch block is skipped, but flicks and fades already under way keep
    /// running.
    /// </summary>
    bool m_bValidSlide = true;          //スライド限定有効
    /// <summary>
    /// Records that the current touch began inside m_ValidArea, so a drag that starts outside the
    /// area never scrolls the list.
    /// </summary>
    bool m_bCheckedValidArea;           //有効エリア内をタッチしたかチェック



    //---------------------------------------------------------------
    //   メソッド
    //---------------------------------------------------------------

    public TelvefenUiMan(
        TelvefenUiObjectBase parent,
        int obj_id
    ) : base(parent, obj_id) {
    }


    /// <summary>
    /// 初期化時に呼ばれる
    /// </summary>
    public void onInit(Type type) {

        // Re-initialising runs onExit first, which calls onExit on the current children; the reset
        // below leaves m_List null and the area zeroed, so createObjectList, setItemParam and
        // setPos must follow. Flick parameters, m_CursorF and m_CursorPrev are not reset here.
        if (m_bInit) {
            onExit();
        }

        base.onInit();

        m_Type = type;
        m_State = State.Idle;

        switch (m_Type) {
            case Type.Horizon: m_SlideAxis = TelvefenTouchData.SLIDE_AXIS_H; break;
            case Type.Vertical: m_SlideAxis = TelvefenTouchData.SLIDE_AXIS_V; break;
        }

        m_SpObj = null;
        m_List = null;

        m_Cursor         = 0;
        m_CursorTarget   = m_Cursor;
        m_CursorMax      = 0;
        m_CursorOffset   = 0;
        m_CursorOffsetTarget = 0;
        m_CursorOffsetMax    = 0;

        m_Pos.X = 0.0f;
        m_Pos.Y = 0.0f;

        m_Offset = 0.0f;
        m_OffsetSave = 0.0f;
        m_OffsetMin = 0.0f;
        m_OffsetMax = 0.0f;
        m_Interval = 0.0f;

        m_DispItemNum = 0;

        m_Alpha = 1f;

        m_ValidArea.x = 0;
        m_ValidArea.y = 0;
        m_ValidArea.w = 0;
        m_ValidArea.h = 0;

        m_bCheckedValidArea = false;
        m_bValidSlide = true;
    }

    /// <summary>
    /// 終了時に呼ばれる
    /// </summary>
    public override void onExit() {

        // Returns at once if not initialised; otherwise calls onExit on the fixed object and every
        // non-null child before dropping them, then lets the base class finish.
        if (!m_bInit) {
            return;
        }

        if (m_SpObj != null) {
            m_SpObj.onExit();
            m_SpObj = null;
        }

        if (m_List != null) {
            for (int i=0; i<m_List.Length; i++) {
                if (m_List[i] != null) {
                    m_List[i].onExit();
                    m_List[i] = null;
                }
            }

            m_List = null;
        }

        base.onExit();
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    public override void onUpdate() {

        if (!m_bInit) {
            return;
        }

        // Saved before any touch snapping in this frame, so getCursorPrev and getCursor differ
        // after an update that moved the cursor.
        m_CursorPrev = m_Cursor;

        if (m_bValid && m_bValidSlide) {

            if (m_State == State.Idle) {
                // Only a touch that begins inside m_ValidArea arms the slide; later movement
                // outside the area still counts.
                if (TelvefenTouch.isTriggerFromIndex(0)) {
                    Vector2 pos = TelvefenTouch.getPosFromIndex(0);
                    if (TelvefenCollision.check(pos, m_ValidArea)) {
                        m_bCheckedValidArea = true;
                    }
                }
                if (m_bCheckedValidArea) {
                    // A slide along the other axis never starts a drag. Entering Slide anchors the
                    // drag at m_OffsetSave and stops any running flick, and the Slide block below
                    // runs in this same frame.
                    if (TelvefenTouch.isOnFromIndex(0) &&
                        TelvefenTouch.getSlideAxisFromIndex(0) == m_SlideAxis) {
                        m_OffsetSave = m_Offset;
                        m_FlickMoveVec = 0.0f;
                        m_State = State.Slide;
                    }
                    // A release without a slide on this axis disarms the touch, so the next touch
                    // must again start inside the area.
                    if (TelvefenTouch.isReleaseFromIndex(0)) {
                        m_bCheckedValidArea = false;
                    }
                }
            }

            if (m_State == State.Slide) {
                if (TelvefenTouch.isOnFromIndex(0)) {

                    int axis = TelvefenTouch.getSlideAxisFromIndex(0);
                    if (axis == m_SlideAxis) {
                        // m_Offset is the saved start plus the slide amount on the chosen axis;
                        // values beyond the limits are clamped later in this frame.
                        Vector2 pos_slide = TelvefenTouch.getPosSlideFromIndex(0);

                        switch (m_Type) {
                            case Type.Horizon:
                                m_Offset = m_OffsetSave + pos_slide.X;
                                break;
                            case Type.Vertical:
                                m_Offset = m_OffsetSave + pos_slide.Y;
                                break;
                        }
                    }
                }

                if (TelvefenTouch.isReleaseFromIndex(0)) {

                    float vec_val = 0.0f;

                    Vector2 vec = TelvefenTouch.getVectorFromIndex(0);
                    switch (m_Type) {
                        case Type.Horizon: vec_val = vec.X; break;
                        case Type.Vertical: vec_val = vec.Y; break;
                    }

                    // A release speed of at most 1 is treated as no flick and snaps at once.
                    // Larger speeds are clamped to ±m_FlickMoveVecMax, the top speed.
                    if (FMath.Abs(vec_val) > 1) {   //超えた場合
                        if (vec_val > 0) {
                            m_FlickMoveVec = System.Math.Min(vec_val, m_FlickMoveVecMax);
                        }
                        else if (vec_val < 0) {
                            m_FlickMoveVec = System.Math.Max(vec_val, -m_FlickMoveVecMax);
                        }
                    }
                    else {
                        // A slow release snaps to the nearest slot straight away.
                        startAdjustOffset(-1);
                    }

                    // Either way the touch is finished, so the list returns to Idle and needs a
                    // new touch in the area to slide again.
                    m_bCheckedValidArea = false;
                    m_State = State.Idle;
                }
            }
        }

        //フリックスライド
        if (m_FlickMoveVec != 0) {
            // Speed decays geometrically. The flick ends when it slows below m_FlickMoveEndValue
            // or carries m_Offset past a limit, and in both cases m_Offset is clamped first.
            m_Offset += m_FlickMoveVec;
            m_FlickMoveVec *= m_FlickMoveDecayRate;

            //補正値後は補正してスライドを終了
            if (FMath.Abs(m_FlickMoveVec) < m_FlickMoveEndValue ||
                m_Offset > m_OffsetMax || m_Offset < m_OffsetMin) {

                m_Offset = TelvefenUtility.LIMIT_F(m_Offset, m_OffsetMin, m_OffsetMax);

                //カーソル移動開始
                if (FMath.Abs(m_FlickMoveVec) < m_FlickMoveEndValue) {

                    switch (m_Type) {
                        case Type.Horizon:
                            if (m_FlickMoveVec < 0) {
                                startAdjustOffset(AppDef.DIR_TYPE_RIGHT);
                            }
                            else if (m_FlickMoveVec > 0) {
                                startAdjustOffset(AppDef.DIR_TYPE_LEFT);
                            }
                            else {
                                startAdjustOffset(-1);
                            }
                            break;
                        case Type.Vertical:
                            if (m_FlickMoveVec < 0) {
                                startAdjustOffset(AppDef.DIR_TYPE_DOWN);
                            }
                            else if (m_FlickMoveVec > 0) {
                                startAdjustOffset(AppDef.DIR_TYPE_UP);
                            }
                            else {
                                startAdjustOffset(-1);
                            }
                            break;
                    }
                }
                else {
                    startAdjustOffset(-1);
                }

                // Clearing the speed skips the flick block on following frames.
                m_FlickMoveVec = 0.0f;
            }
        }

        //カーソル移動フェード
        if (m_Fade_MoveCursor.isBusy()) {
            m_Fade_MoveCursor.onUpdate();
            // m_CursorF follows the fade only while it is busy; endMoveCursor takes the final
            // value when the fade is finished early.
            m_CursorF = m_Fade_MoveCursor.getValue(0);
        }

        //スライド移動フェード
        if (m_Fade_MoveOffset.isBusy()) {
            m_Fade_MoveOffset.onUpdate();
            m_Offset = m_Fade_MoveOffset.getValue(0);

            //終了条件
            if (m_Fade_MoveOffset.isEnd() ||
                m_Offset > m_OffsetMax || m_Offset < m_OffsetMin) {

                // Reaching the target, or overshooting a limit, finishes the fade and hands over
                // to a nearest-slot snap through endMoveOffset.
                endMoveOffset();
            }
        }

        //移動と比較して優先順位高い
        if (m_Fade_Adjust.isBusy()) {
            m_Fade_Adjust.onUpdate();
            // This runs after the drag, flick and offset fade, so a busy snap overrides all of
            // them for this frame, including a drag in progress.
            m_Offset = m_Fade_Adjust.getValue(0);
        }

        // The final clamp keeps every path, drags included, within [m_OffsetMin, m_OffsetMax].
        m_Offset = TelvefenUtility.LIMIT_F(m_Offset, m_OffsetMin, m_OffsetMax);

        //-----------------------
        //   描画座標計算
        //-----------------------
        float pos_offset = m_Offset;
        // interval is half a slot, and children fade over that distance past each edge of the
        // view. Example with m_Interval 100 on Horizon and width 400: left is -50 and right is
        // 350.
        float interval = m_Interval * 0.5f;
        float left = -interval;
        float right = 0.0f;

        float alpha;
        float pos_x = 0.0f;
        float pos_y = 0.0f;

        switch (m_Type) {
            case Type.Horizon: right = m_ValidArea.w - interval; break;
            case Type.Vertical: right = m_ValidArea.h - interval; break;
        }

        // The fixed object stays at m_Pos and does not scroll.
        if (m_SpObj != null) {
            m_SpObj.setPos(m_Pos.X, m_Pos.Y);
            m_SpObj.setAlpha(m_Alpha);
        }

        // pos_offset starts at m_Offset and grows by m_Interval per slot, null slots included, so
        // slot i sits at m_Offset + i * m_Interval and empty slots leave gaps.
        for (int i=0; i<m_List.Length; i++) {

            if (m_List[i] != null) {

                //=====================
                //   描画最終調整
                //=====================

                //アルファ計算
                if (pos_offset < left-m_Interval || pos_offset > right+m_Interval) {
                    // More than a full interval past an edge is hidden. Between the edge and half
                    // an interval past it, alpha falls linearly: with left -50 and interval 50, a
                    // child at -75 gets 1 - 25/50 = 0.5. From -100 to -150 the formula gives 0 or
                    // less, and the clamp below makes it 0.
                    alpha = 0;
                }
                else if (pos_offset < left) {
                    alpha = 1.0f - (left - pos_offset)/(interval);
                }
                else if (pos_offset > right) {
                    alpha = 1.0f - (pos_offset - right)/(interval);
                }
                else {
                    alpha = 1.0f;
                }
                alpha = TelvefenUtility.LIMIT_F(alpha, 0.0f, 1.0f);

                //位置計算
                switch (m_Type) {
                    case Type.Horizon:
                        // Only the slide-axis coordinate changes; the other stays 0, so children
                        // line up with m_Pos.
                        pos_x = pos_offset;
                        break;
                    case Type.Vertical:
                        pos_y = pos_offset;
                        break;
                }

                //=====================
                //   描画
                //=====================

                m_List[i].setPos(m_Pos.X + pos_x, m_Pos.Y + pos_y);
                // The manager's own alpha and colour apply to every child on top of the edge fade.
                m_List[i].setAlpha(m_Alpha * alpha);
                m_List[i].setColor(m_Color);
                m_List[i].onUpdate();
            }

            pos_offset += m_Interval;
        }
    }

    /// <summary>
    /// 描画を行うときに呼ぶ
    /// </summary>
    public override void onRender() {

        // Skips drawing when the manager's alpha is exactly 0; children faded to 0 at the edges
        // still get onRender. The fixed object is drawn after the list, so it appears over the
        // items.
        if (!m_bInit) {
            return;
        }

        if (m_Alpha == 0.0f) {
            return;
        }

        for (int i=0; i<m_List.Length; i++) {
            if (m_List[i] != null) {
                m_List[i].onRender();
            }
        }

        if (m_SpObj != null) {
            m_SpObj.onRender();
        }
    }

    /// <summary>
    /// Turns a direction along the slide axis into a step of -1 or +1; other directions go to the
    /// children in slot order until one accepts. Returns false when the cursor is already at 0 or
    /// m_CursorMax. Example with m_DispItemNum 4 and m_CursorOffset 2: moving from 5 to 6 gives
    /// offset_num 4, outside the window, so the window start becomes 3 and m_Offset fades to -3 *
    /// m_Interval.
    /// </summary>
    public override bool startAction_MoveCursor(int dir_type, bool bNow=false) {

        int dir_num = 0;
        int cursor_new = 0;

        bool bResult = false;

        switch (m_Type) {
            case Type.Horizon:
                switch (dir_type) {
                    case AppDef.DIR_TYPE_LEFT:  dir_num = -1; break;
                    case AppDef.DIR_TYPE_RIGHT: dir_num = 1; break;
                }
                break;
            case Type.Vertical:
                switch (dir_type) {
                    case AppDef.DIR_TYPE_UP:   dir_num = -1; break;
                    case AppDef.DIR_TYPE_DOWN: dir_num = 1; break;
                }
                break;
        }

        if (dir_num != 0) {
            cursor_new = TelvefenUtility.LIMIT_I(m_Cursor + dir_num, 0, m_CursorMax);

            //上限下限いっぱい移動か
            if (cursor_new != m_Cursor) {
                int offset_num = cursor_new - m_CursorOffset;
                if (offset_num >= 0 && offset_num < m_DispItemNum) {
                    // Inside the window only m_CursorF animates, starting from wherever it is now,
                    // so a press during a running fade continues from the current drawn position.
                    m_Fade_MoveCursor.abort();
                    m_Fade_MoveCursor.setValue1(m_CursorF);
                    m_Fade_MoveCursor.startFade_Rate1(0.3f, 0.02f, cursor_new);

                    m_Cursor = cursor_new;
                    m_CursorTarget = cursor_new;

                    // bNow finishes the fade at once.
                    if (bNow) {
                        endMoveCursor();
                    }
                }
                else {
                    // Leaving the window scrolls it by one slot, and m_CursorF is set directly
                    // because the list itself moves.
                    m_Cursor = cursor_new;
                    m_CursorF = cursor_new;

                    m_Fade_MoveCursor.abort();

                    m_CursorOffsetTarget = TelvefenUtility.LIMIT_I(
                        m_CursorOffset + dir_num, 0, m_CursorOffsetMax
                    );

                    m_CursorOffset = m_CursorOffsetTarget;

                    m_Fade_MoveOffset.abort();
                    m_Fade_MoveOffset.setValue1(m_Offset);
                    m_Fade_MoveOffset.startFade_Rate1(
                        0.3f, 1.0f, -m_CursorOffsetTarget*m_Interval
                        );

                    // bNow ends the scroll at once and then snaps through startAdjustOffset.
                    if (bNow) {
                        endMoveOffset();
                    }
                }
                
                bResult = true;
            }
        }
        else {
            for (int i=0; i<m_List.Length; i++) {
                if (m_List[i] != null) {
                    bResult = m_List[i].startAction_MoveCursor(dir_type, bNow);
                    if (bResult) {
                        break;
                    }
                }
            }
        }

        return bResult;
    }

    /// <summary>
    /// With bChild false it clamps the cursor to 0..m_CursorMax and returns true even when nothing
    /// changes. If the new cursor is outside the window, the window start moves by the full cursor
    /// distance, clamped to 0..m_CursorOffsetMax. Example: cursor 1, window start 0, m_DispItemNum
    /// 4, m_CursorOffsetMax 6, target 9: the distance 8 clamps to 6, giving window 6..9. With
    /// bChild true the request goes to the fixed object as a relative cursor and then to valid
    /// children, where a child's answer replaces the fixed object's.
    /// </summary>
    public override bool startAction_SetCursor(int cursor, bool bChild, bool bNow) {

        bool bResult = false;

        if (bChild == false) {

            cursor = TelvefenUtility.LIMIT_I(cursor, 0, m_CursorMax);
            int dir_num = cursor - m_Cursor;

            if (cursor != m_Cursor) {
                int offset_num = cursor - m_CursorOffset;
                if (offset_num >= 0 && offset_num < m_DispItemNum) {
                    m_Fade_MoveCursor.abort();
                    m_Fade_MoveCursor.setValue1(m_CursorF);
                    m_Fade_MoveCursor.startFade_Rate1(0.3f, 0.02f, cursor);

                    m_Cursor = cursor;
                    m_CursorTarget = cursor;

                    if (bNow) {
                        endMoveCursor();
                    }
                }
                else {
                    m_Cursor = cursor;
                    m_CursorF = cursor;

                    m_Fade_MoveCursor.abort();

                    m_CursorOffsetTarget = TelvefenUtility.LIMIT_I(
                        m_CursorOffset + dir_num, 0, m_CursorOffsetMax
                    );

                    m_CursorOffset = m_CursorOffsetTarget;

                    m_Fade_MoveOffset.abort();
                    m_Fade_MoveOffset.setValue1(m_Offset);
                    m_Fade_MoveOffset.startFade_Rate1(
                        0.3f, 1.0f, -m_CursorOffsetTarget*m_Interval
                        );

                    if (bNow) {
                        endMoveOffset();
                    }
                }
            }

            bResult = true;
        }
        else {

            if (m_SpObj != null && m_SpObj.isValid()) {
                bResult = m_SpObj.startAction_SetCursorRelative(cursor, false, bNow);
            }

            for (int i=0; i<m_List.Length; i++) {
                if (m_List[i] != null && m_List[i].isValid()) {
                    bResult = m_List[i].startAction_SetCursor(cursor, false, bNow);

                    if (bResult) {
                        break;
                    }
                }
            }
        }
        
        return bResult;
    }

    /// <summary>
    /// Turns an index within the visible window into an absolute one; for example, index 1 with
    /// window start 3 selects slot 4. The child branch mirrors startAction_SetCursor.
    /// </summary>
    public override bool startAction_SetCursorRelative(int index, bool bChild, bool bNow) {

        bool bResult = false;

        if (bChild == false) {
            int real_index = m_CursorOffset + index;
            bResult = startAction_SetCursor(real_index, false, bNow);
        }
        else {

            if (m_SpObj != null && m_SpObj.isValid()) {
                bResult = m_SpObj.startAction_SetCursorRelative(index, false, bNow);
            }
            
            for (int i=0; i<m_List.Length; i++) {
                if (m_List[i] != null && m_List[i].isValid()) {
                    bResult = m_List[i].startAction_SetCursorRelative(index, false, bNow);

                    if (bResult) {
                        break;
                    }
                }
            }
        }

        return bResult;
    }


    /// <summary>
    /// 強制オフセット位置調整を開始する
    /// </summary>
    public void startAction_AdjustOffset() {

        // Snaps to the nearest slot and, if an animation was needed, jumps to its end, so m_Offset
        // is already aligned on return.
        startAdjustOffset(-1);
        
        if (m_Fade_Adjust.isBusy()) {
            m_Fade_Adjust.end();
            m_Offset = m_Fade_Adjust.getValue(0);
        }
    }

    /// <summary>
    /// リストの作成
    /// </summary>
    public void createObjectList(int num) {

        // Replacing the list only drops the references to the old children without calling their
        // onExit, and the limits stay unchanged until the next addObject.
        deleteObjectList();

        m_List = new TelvefenUiObjectBase[num];
        for (int i=0; i<m_List.Length; i++) {
            m_List[i] = null;
        }
    }

    /// <summary>
    /// リストの削除
    /// </summary>
    public void deleteObjectList() {

        // Drops the array after clearing its slots; objects in it get no onExit call here.
        if (m_List == null) {
            return;
        }

        clearObjectList();

        m_List = null;
    }

    /// <summary>
    /// リストのクリア
    /// </summary>
    public void clearObjectList() {

        if (m_List == null) {
            return;
        }

        // Slots are set to null without onExit, and m_CursorMax and the offset limits keep their
        // old values until addObject runs setupInfo again.
        for (int i=0; i<m_List.Length; i++) {
            m_List[i] = null;
        }
    }

    /// <summary>
    /// 固定背景的なオブジェクトを外部から追加する（最後に描画される）
    /// </summary>
    public void setSpObject(TelvefenUiObjectBase obj) {
        // Replaces the reference only; this manager's onExit later calls onExit on whatever object
        // is set here.
        m_SpObj = obj;
    }

    /// <summary>
    /// 固定背景的なオブジェクトを外部から取得する（最後に描画される）
    /// </summary>
    public TelvefenUiObjectBase getSpObject() {
        return m_SpObj;
    }

    /// <summary>
    /// リストにオブジェクトを追加する
    /// </summary>
    public void addObject(TelvefenUiObjectBase obj) {
        // Fills the first empty slot, which must exist, then recomputes the cursor and scroll
        // limits, so setItemParam should already have set m_Interval and m_DispItemNum.
        int index = getUsableObjectListIndex();
        m_List[index] = obj;

        setupInfo();
    }

    /// <summary>
    /// 現在のステートを取得する
    /// </summary>
    public State getState() {
        return m_State;
    }

    /// <summary>
    /// UI演出中かチェックする
    /// </summary>
    public override bool isBusyUI(bool bChild) {

        // Reports busy while a drag is active, a snap is animating or any child reports busy; only
        // these three are checked.
        if (m_State != State.Idle) {
            return true;
        }

        if (m_Fade_Adjust.isBusy()) {
            return true;
        }

        for (int i=0; i<m_List.Length; i++) {
            if (m_List[i] != null && m_List[i].isBusyUI(bChild)) {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// 指定したオブジェクトウィンドウをリストから取得する
    /// </summary>
    public TelvefenUiObjectBase getObjectFromIndex(int index) {
        return m_List[index];
    }

    /// <summary>
    /// 指定したオブジェクトウィンドウをリストから取得する
    /// </summary>
    public TelvefenUiObjectBase getObjectFromObjectID(int obj_id) {

        // Returns the first non-null slot with the ID, or null if none matches.
        TelvefenUiObjectBase result = null;

        for (int i=0; i<m_List.Length; i++) {
            if (m_List[i] != null && m_List[i].getObjectID() == obj_id) {
                result = m_List[i];
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// 要素数を取得する
    /// </summary>
    public int getObjectNum() {

        // Counts filled slots, not the array length; setCursorFromOffset uses it to cap the
        // cursor.
        int count = 0;

        for (int i=0; i<m_List.Length; i++) {
            if (m_List[i] != null) {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// リストの要素の入れ替え
    /// </summary>
    public void swap(int idx1, int idx2) {

        // Layout follows slot index, so the two children trade places on the next update; the
        // limits depend only on the count and stay valid.
        TelvefenUiObjectBase tmp = m_List[idx1];
        m_List[idx1] = m_List[idx2];
        m_List[idx2] = tmp;
    }

    /// <summary>
    /// Keeps the touch area's origin on the manager's position, so hit testing moves with the list.
    /// </summary>
    public override void setPos(float x, float y) {
        m_ValidArea.x = x;
        m_ValidArea.y = y;
        base.setPos(x, y);
    }

    /// <summary>
    /// アイテム表示ステータスの設定
    /// </summary>
    public void setItemParam(float item_interval, int item_num, int area_w, int area_h) {
        // Call before addObject, because setupInfo reads the interval and the display count.
        m_Interval = item_interval;
        m_DispItemNum = item_num;

        m_ValidArea.w = area_w;
        m_ValidArea.h = area_h;
    }

    /// <summary>
    /// フリック時のふるまいのパラメータ
    /// </summary>
    public void setFlickParam(float decay_rate, float vec_max, float end_val) {

        // With rate 0.9, max 30 and end 1, a full-speed flick runs 33 frames before snapping,
        // since 30 * 0.9^33 is just under 1 and 30 * 0.9^32 is just over.
        m_FlickMoveVecMax = vec_max;
        m_FlickMoveDecayRate = decay_rate;
        m_FlickMoveEndValue = end_val;
    }

    /// <summary>
    /// リストにあるオブジェクトウィンドウの有効フラグの設定を行う
    /// </summary>
    public void setValidObjectFlag(int obj_id, bool bFlag) {

        // IDs not in the list are ignored.
        TelvefenUiObjectBase obj = getObjectFromObjectID(obj_id);
        if (obj != null) {
            obj.setValid(bFlag);
        }
    }

    /// <summary>
    /// While false the touch block is skipped entirely, so m_State keeps whatever value it had.
    /// </summary>
    public void setValidSlideFlag(bool bFlag) {
        m_bValidSlide = bFlag;
    }

    /// <summary>
    /// リストにある有効フラグの状態を取得する
    /// </summary>
    public bool getValidObjectFlag(int obj_id) {

        // Returns false both for an invalid object and for an ID that is not in the list.
        TelvefenUiObjectBase obj = getObjectFromObjectID(obj_id);
        if (obj != null) {
            return obj.isValid();
        }

        return false;
    }

    /// <summary>
    /// カレントカーソル位置の取得
    /// </summary>
    public int getCursor() {
        return m_Cursor;
    }

    /// <summary>
    /// 前回のカーソル位置の取得
    /// </summary>
    public int getCursorPrev() {
        return m_CursorPrev;
    }

    /// <summary>
    /// フォーカスカーソル位置の取得
    /// </summary>
    public float getCursorF() {
        // May be fractional while m_Fade_MoveCursor is running.
        return m_CursorF;
    }

    /// <summary>
    /// カレントオフセットカーソル位置の取得
    /// </summary>
    public int getCursorOffset() {
        return m_CursorOffset;
    }

    /// <summary>
    /// 構造体のリストの中の使用可能なインデックスを探す
    /// </summary>
    private int getUsableObjectListIndex() {

        // Returns the first null slot, or -1 when every slot is filled.
        int result = -1;

        for (int i=0; i<m_List.Length; i++) {
            if (m_List[i] == null) {
                result = i;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// オフセット位置からカーソルを算出する
    /// </summary>
    private void setCursorFromOffset(float offset) {

        // Maps a scroll position to the nearest window start and keeps the cursor at the same
        // place within the window. With m_Interval 100, offset -230 gives |-280/100| = 2.8,
        // truncated to 2, and -260 gives 3.1, so 3; the overshoot 20 gives 0.3, so 0. The cursor
        // is then held between the window start and the last filled slot shown, and m_CursorF
        // jumps to it.
        int cursor_old = m_Cursor - m_CursorOffset;          //表示範囲内での相対カーソル位置

        m_CursorOffset = (int)FMath.Abs((offset - m_Interval*0.5f) / m_Interval);
        m_CursorOffset = TelvefenUtility.LIMIT_I(m_CursorOffset, 0, m_CursorOffsetMax);

        int max = Math.Min(m_CursorOffset+m_DispItemNum-1, getObjectNum()-1);
        m_Cursor = m_CursorOffset + cursor_old;
        m_Cursor = TelvefenUtility.LIMIT_I(m_Cursor, m_CursorOffset, max);
        m_CursorF = m_Cursor;
    }

    /// <summary>
    /// 指定方向の次の要素位置調整を開始する
    /// </summary>
    private void startAdjustOffset(int dir_type) {

        // Aligns the cursor with the current offset first, then picks the target position tmp. dir
        // -1 keeps the nearest slot; UP or LEFT takes the slot at or above m_Offset, and DOWN or
        // RIGHT the slot at or below it, within 0..m_CursorOffsetMax. Example with m_Interval 100
        // and m_Offset -260: nearest gives -300 and LEFT gives -200.
        setCursorFromOffset(m_Offset);

        float tmp = -(m_CursorOffset * m_Interval);

        switch (dir_type) {
            case AppDef.DIR_TYPE_UP:
            case AppDef.DIR_TYPE_LEFT:

                if (tmp < m_Offset && m_CursorOffset > 0) {
                    tmp = -((m_CursorOffset-1) * m_Interval);
                }

                break;
            case AppDef.DIR_TYPE_DOWN:
            case AppDef.DIR_TYPE_RIGHT:

                if (tmp > m_Offset && m_CursorOffset < m_CursorOffsetMax) {
                    tmp = -((m_CursorOffset+1) * m_Interval);
                }

                break;
        }

        // Gaps of 1 or less are set directly instead of animating. The cursor is then set from the
        // target, so it already points at the destination while the snap runs.
        if (FMath.Abs(m_Offset - tmp) > 1) {
            m_Fade_Adjust.setValue1(m_Offset);
            m_Fade_Adjust.startFade_Rate1(0.3f, 1f, tmp);
        }
        else {
            m_Offset = tmp;
        }

        setCursorFromOffset(tmp);
    }

    /// <summary>
    /// スライド制限の算出
    /// </summary>
    private void setupInfo() {

        // Example: 10 filled slots, m_DispItemNum 4 and m_Interval 100 give m_CursorMax 9,
        // m_CursorOffsetMax 6, m_OffsetMin -620 and m_OffsetMax 20; the 20 is the BLANK_SIZE_RATE
        // overshoot at each end. With fewer items than the view holds, m_OffsetMin is just -20.
        int idx = 0;
            float interval = m_Interval * BLANK_SIZE_RATE;

        for (int i=0; i<m_List.Length; i++) {
            if (m_List[i] != null) {
                idx++;
            }
        }

        //カーソルの最大値は
        m_CursorMax = idx - 1;

        idx -= m_DispItemNum;
        if (idx < 0) {
            idx = 0;
        }

        m_OffsetMin = -(idx*m_Interval + interval);
        m_OffsetMax = interval;

        m_CursorOffsetMax = idx;
    }

    /// <summary>
    /// カーソル移動終了処理
    /// </summary>
    private void endMoveCursor() {
        // Jumps the cursor fade to its end and copies its final value into m_CursorF.
        m_Fade_MoveCursor.end();
        m_CursorF = m_Fade_MoveCursor.getValue(0);
    }

    /// <summary>
    /// オフセット移動終了処理
    /// </summary>
    private void endMoveOffset() {
        // A nearest-slot snap follows the scroll fade, which realigns m_Offset and the cursor even
        // when the fade was cut short at a limit.
        m_Fade_MoveOffset.end();
        m_Offset = m_Fade_MoveOffset.getValue(0);
        startAdjustOffset(-1);
    }
}
