/*
 * Tracks up to eight concurrent touches from the PlayStation Mobile touch API in a static slot
 * array, and answers queries about them by slot index or by touch ID. onInit must run before
 * onUpdate or any query, since all of them read m_Data. Each onUpdate call first removes slots
 * released on the previous call and packs the rest to the front. It then turns pending cancels
 * into releases and merges each raw touch into the slot holding its ID or into a new slot. For
 * each merged touch it derives trigger, on and repeat flags, scaled positions, slide and move
 * deltas, a smoothed vector and a locked slide axis.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;


/// <summary>
/// All members are static, so the slot array and its active count are shared by every caller.
/// </summary>
public class TelvefenTouch
{
    /// <summary>
    /// Size of the slot array; when all eight slots are active, a new touch ID finds no slot in
    /// onUpdate and is ignored on that call.
    /// </summary>
    public const int TOUCH_NUM = 8;
    /// <summary>
    /// Slide distance, in scaled position units, that either axis must reach before onUpdate locks
    /// a slide axis; a slide of (30, 10) locks horizontal, while (20, 24) locks nothing yet.
    /// </summary>
    public const float MOVE_MARGIN = 25.0f;

    /// <summary>
    /// Active entries occupy slots 0 to m_TouchNum - 1 in arrival order; slots past them hold
    /// constructed or cleared data with state 0 and ID -1.
    /// </summary>
    private static TelvefenTouchData[] m_Data;
    /// <summary>
    /// Count of active slots, and also the index where onUpdate places the next new touch.
    /// </summary>
    private static int m_TouchNum;

    /*==========================================================================================
     *  外部公開関数
     *==========================================================================================*/
    /** 初期化 */
    public static void onInit()
    {
        // 配列確保
        m_Data = new TelvefenTouchData[TOUCH_NUM];
        
        // Every slot is filled because the all-slot scans such as isOn and getIndexFromTouchID
        // read fields of each element.
        for( int l_i = 0; l_i < m_Data.Length; l_i++ )
        {
            m_Data[l_i] = new TelvefenTouchData();
        }
    }

    /** 解放 */
    public static void onExit()
    {
        // The null check lets onExit run twice or before onInit; after it, onInit must run again
        // before onUpdate or any getter, since they all index m_Data.
        if( m_Data != null )
        {
            for( int l_i = 0; l_i < m_Data.Length; l_i++ )
            {
                m_Data[l_i] = null;
            }
            
            m_Data = null;
        }
    }
    
    /** 更新 */
    public static void onUpdate()
    {
        TelvefenTouchData l_Data = null;

        // 前回解放分(InputState == RELEASE)は削除して、アクティブデータを前詰め
        Vector2 l_TouchPad = TelvefenSystem.getResolution( ResolutionType.Application );
        
        int l_i = 0;
        
        // l_i advances only when a slot is kept, since removing a slot shifts the next one into
        // l_i; with slots A (released), B, C and a count of 3, B and C move to slots 0 and 1, slot
        // 2 is cleared, the count becomes 2, and slot 0 (now B) is checked next.
        while( l_i < m_TouchNum )
        {
            // 解放したタッチポイントは削除
            if( (m_Data[l_i].m_InputState & TelvefenInput.INPUT_STATE_RELEASE) != 0 )
            {
                int l_iii;
                
                for( l_iii = l_i; l_iii < (m_TouchNum - 1); l_iii++ )
                {
                    m_Data[l_iii].copy( m_Data[l_iii + 1] );
                }
                
                // After the shift the last active slot duplicates its neighbour, so clearing it
                // frees it for the next new touch.
                l_Data = m_Data[m_TouchNum - 1];
                l_Data.clear();
                
                m_TouchNum--;
            }
            else
            {
                l_i++;
            }
        }

        // update針のリセットとキャンセルフラグ管理
        for( int l_ii = 0; l_ii < m_TouchNum; l_ii++ )
        {
            // A cancel flagged on the previous call becomes RELEASE now, so the touch is reported
            // as released on this call unless this call's raw data updates the same ID, and the
            // next call's compaction removes it.
            l_Data = m_Data[l_ii];
            
            // キャンセルフラグの管理
            if( l_Data.m_bCancel )
            {
                l_Data.m_InputState = TelvefenInput.INPUT_STATE_RELEASE;
                l_Data.m_bCancel = false;
            }
            
            // update針のリセット
            l_Data.m_bUpdate = false;
        }

        // 実データからの更新
        foreach( TouchData l_DataSrc in Touch.GetData(0) )
        {
            int l_iii;
            l_Data = null;
            
            // まずは登録ターゲットを検索
            for( l_iii = 0; l_iii < m_Data.Length; l_iii++ )
            {
                // 登録先検索
                if( l_DataSrc.ID == m_Data[l_iii].m_TouchID )
                {
                    l_Data = m_Data[l_iii];
                    break;
                }
            }
            
            switch( l_DataSrc.Status )
            {
            case TouchStatus.Down:
            case TouchStatus.Move:
            case TouchStatus.Canceled:
                {
                    // No match means a new touch, which takes slot m_TouchNum when one is free;
                    // otherwise l_Data stays null and the touch is dropped for this call.
                    if( (l_Data == null) && (m_TouchNum< m_Data.Length ) )
                    {
                        // 登録先指定。検索で引っかからなかった==新規Touch要求
                        l_Data = m_Data[m_TouchNum];
                        m_TouchNum++;
                    }
                    
                    if( l_Data != null )
                    {
                        l_Data.m_TouchID = l_DataSrc.ID;
                        
                        l_Data.m_bUpdate = true;
                        // A Canceled touch is handled like a Down on this call (TRIGGER and ON)
                        // and only flagged, so the next call's second pass turns it into RELEASE.
                        l_Data.m_bCancel = (l_DataSrc.Status == TouchStatus.Canceled );

                        // 座標の更新
                        l_Data.m_PosPrev.X = l_Data.m_Pos.X;
                        l_Data.m_PosPrev.Y = l_Data.m_Pos.Y;
                        l_Data.m_Pos.X = (l_DataSrc.X + 0.5f) * l_TouchPad.X;
                        l_Data.m_Pos.Y = (l_DataSrc.Y + 0.5f) * l_TouchPad.Y;

                        // m_Count is 0 only on a slot's first sample, so the begin point is set
                        // once here; the slide-axis step below may move it later.
                        if( l_Data.m_Count == 0 )
                        {
                            l_Data.m_PosBegin.X = l_Data.m_Pos.X;
                            l_Data.m_PosBegin.Y = l_Data.m_Pos.Y;
                        }
                        
                        // Pressure is fixed at 1.0 for any reported touch; no pressure value is
                        // read from the raw data.
                        l_Data.m_Pressure = 1.0f;

                        // 移動中はONのみ、それ以外はTRIGGER | ON
                        if( l_DataSrc.Status == TouchStatus.Move )
                        {
                            l_Data.m_InputState = TelvefenInput.INPUT_STATE_ON;
                        }
                        else
                        {
                            l_Data.m_InputState = TelvefenInput.INPUT_STATE_TRIGGER | TelvefenInput.INPUT_STATE_ON;
                        }
                        // Counts only Down, Move and Canceled samples; Up does not add to it.
                        l_Data.m_Count++;
                    }
                }
                break;
                
            // An Up for an untracked ID is ignored; for a tracked slot the final position is
            // stored and RELEASE is set, and the next call's compaction removes the slot.
            case TouchStatus.Up:
                {
                    if( l_Data != null )
                    {
                        l_Data.m_bUpdate = true;
                        l_Data.m_bCancel = false;

                        // 座標の更新
                        l_Data.m_PosPrev.X = l_Data.m_Pos.X;
                        l_Data.m_PosPrev.Y = l_Data.m_Pos.Y;
                        l_Data.m_Pos.X = (l_DataSrc.X + 0.5f) * l_TouchPad.X;
                        l_Data.m_Pos.Y = (l_DataSrc.Y + 0.5f) * l_TouchPad.Y;

                        l_Data.m_Pressure = 1.0f;
                        l_Data.m_InputState = TelvefenInput.INPUT_STATE_RELEASE;
                    }
                }
                break;
            }

            if( l_Data != null )
            {
                // ON & TRIGGER の場合の処理
                bool l_bOn = false;
                // ONREPEAT fires on the trigger call, again once m_OnTimer passes 0.3 of
                // accumulated frame time, then each time it passes 0.15 more; with 0.125 per call
                // it fires on the third held call (0.375), then on the second call after that
                // (0.25).
                if( (l_Data.m_InputState & TelvefenInput.INPUT_STATE_TRIGGER) != 0 )
                {
                    l_Data.m_OnTimer = 0.0f;
                    l_Data.m_bOnRepeat = false;
                    
                    l_bOn = true;
                }
                else
                if( (l_Data.m_InputState & TelvefenInput.INPUT_STATE_ON) != 0 )
                {
                    l_Data.m_OnTimer += TelvefenSystem.getFrameTimeF();
                    
                    if( l_Data.m_bOnRepeat )
                    {
                        if( l_Data.m_OnTimer > 0.15f )
                        {
                            // Subtracting keeps the leftover time, so a timer of 0.25 fires and
                            // carries 0.1 into the next interval instead of dropping it.
                            l_Data.m_OnTimer -= 0.15f;

                            l_bOn = true;
                        }
                    }
                    else
                    {
                        if( l_Data.m_OnTimer > 0.3f )
                        {
                            l_Data.m_OnTimer = 0.0f;
                            l_Data.m_bOnRepeat = true;

                            l_bOn = true;
                        }
                    }
                }
                else
                {
                    // Neither TRIGGER nor ON, which here means RELEASE, so the timer and repeat
                    // mode restart.
                    l_Data.m_OnTimer = 0.0f;
                    l_Data.m_bOnRepeat = false;
                }
                
                // ONREPEAT lasts only for the call on which it fires.
                if( l_bOn )
                {
                    l_Data.m_InputState |= TelvefenInput.INPUT_STATE_ONREPEAT;
                }
                else
                {
                    l_Data.m_InputState &= ~TelvefenInput.INPUT_STATE_ONREPEAT;
                }
            }
            
            // Start位置からの変移情報の更新
            if( (l_Data != null) )
            {
                // Slide is the displacement from the begin point, and stays zero until the slot
                // has a sample.
                if( l_Data.m_Count >= 1 )
                {
                    l_Data.m_PosSlide.X = l_Data.m_Pos.X - l_Data.m_PosBegin.X;
                    l_Data.m_PosSlide.Y = l_Data.m_Pos.Y - l_Data.m_PosBegin.Y;
                }
                else
                {
                    l_Data.m_PosSlide.X = 0.0f;
                    l_Data.m_PosSlide.Y = 0.0f;
                }
                
                // At least two samples are needed because on the first sample m_PosPrev holds a
                // stale or cleared position rather than a real earlier sample.
                if( l_Data.m_Count >= 2 )
                {
                    l_Data.m_PosMove.X = l_Data.m_Pos.X - l_Data.m_PosPrev.X;
                    l_Data.m_PosMove.Y = l_Data.m_Pos.Y - l_Data.m_PosPrev.Y;
                }
                else
                {
                    l_Data.m_PosMove.X = 0.0f;
                    l_Data.m_PosMove.Y = 0.0f;
                }

                if( l_Data.m_Count >= 2 )
                {
                    // 移動量のファイルタリング処理
                    float l_VecTmp;
                    
                    l_VecTmp = l_Data.m_Pos.X - l_Data.m_PosPrev.X;
                    // Each axis is smoothed as (previous + delta) * 0.8; a steady delta of 10 per
                    // call gives 8, 14.4, 19.52 and tends toward 40, so the vector settles at four
                    // times the step and decays by 0.8 per call once movement stops.
                    l_Data.m_Vec.X = (l_Data.m_Vec.X + l_VecTmp) * 0.8f;

                    l_VecTmp = l_Data.m_Pos.Y - l_Data.m_PosPrev.Y;
                    l_Data.m_Vec.Y = (l_Data.m_Vec.Y + l_VecTmp) * 0.8f;
                }
                else
                {
                    l_Data.m_Vec.X = 0.0f;
                    l_Data.m_Vec.Y = 0.0f;
                }

                // 移動方向を検出
                if( (l_Data.m_Count >= 1 ) && (l_Data.m_SlideAxis == TelvefenTouchData.SLIDE_AXIS_INVALID ) )
                {
                    float l_X = FMath.Abs( l_Data.m_PosSlide.X );
                    float l_Y = FMath.Abs( l_Data.m_PosSlide.Y );
                    
                    if( (l_X >= MOVE_MARGIN) || (l_Y >= MOVE_MARGIN ) )
                    {
                        if( l_X >= l_Y )
                        {
                            l_Data.m_SlideAxis = TelvefenTouchData.SLIDE_AXIS_H;
                        }
                        else
                        {
                            l_Data.m_SlideAxis = TelvefenTouchData.SLIDE_AXIS_V;
                        }

                        // The begin point moves to the current position so later slide values
                        // count from where the axis was locked; the recomputed slide is zero on
                        // this call.
                        l_Data.m_PosBegin.X = l_Data.m_Pos.X;
                        l_Data.m_PosBegin.Y = l_Data.m_Pos.Y;
                        
                        l_Data.m_PosSlide.X = l_Data.m_Pos.X - l_Data.m_PosBegin.X;
                        l_Data.m_PosSlide.Y = l_Data.m_Pos.Y - l_Data.m_PosBegin.Y;
                    }
                }
            }
        }
    }
    
    /** タッチ数の取得 */
    public static int getTouchNum(){ return m_TouchNum; }
    
    /** IDから介助配列位置の取得 */
    public static int getIndexFromTouchID( int id )
    {
        // Linear search over all eight slots that returns the first slot whose ID matches, or -1.
        int l_Ret = -1;

        for( int l_i = 0; l_i < m_Data.Length; l_i++ )
        {
            if( m_Data[l_i].m_TouchID == id ){ l_Ret = l_i;break;}
        }
        
        return l_Ret;
    }
    
    /** 配列位置からのTouchIDの取得 */
    public static int getTouchIDFromIndex( int index ){ return m_Data[index].m_TouchID; }

    /** 配列位置から座標の取得 */
    public static Vector2 getPosFromIndex( int index ){ return m_Data[index].m_Pos; }
    
    /** ID位置から座標の取得 */
    public static Vector2 getPosFromTouchID( int id )
    {
        // Like the other ID-based getters, this returns a zero or false default when no slot holds
        // the ID and otherwise defers to the index getter, which does not check the index against
        // m_TouchNum.
        int l_Index = getIndexFromTouchID( id );
        
        if( l_Index == -1 )
        {
            return TelvefenMath.Vector2.Zero;
        }
        else
        {
            return getPosFromIndex( l_Index );
        }
    }

    /** 配列位置から移動量の取得 */
    public static Vector2 getPosMoveFromIndex( int index ){ return m_Data[index].m_PosMove; }
    
    /** ID位置から移動量の取得 */
    public static Vector2 getPosMoveFromTouchID( int id )
    {
        int l_Index = getIndexFromTouchID( id );
        
        if( l_Index == -1 )
        {
            return TelvefenMath.Vector2.Zero;
        }
        else
        {
            return getPosMoveFromIndex( l_Index );
        }
    }
    
    /** 配列位置からスライド量の取得 */
    public static Vector2 getPosSlideFromIndex( int index ) { return m_Data[index].m_PosSlide; }
    
    /** ID位置からスライド量の取得 */
    public static Vector2 getPosSlideFromTouchID( int id )
    {
        int l_Index = getIndexFromTouchID( id );
        
        if( l_Index == -1 )
        {
            return TelvefenMath.Vector2.Zero;
        }
        else
        {
            return getPosSlideFromIndex( l_Index );
        }
    }
    
    /** 配列位置からベクトルの取得 */
    public static Vector2 getVectorFromIndex( int index ) { return m_Data[index].m_Vec; }
    
    /** ID位置からベクトルの取得 */
    public static Vector2 getVectorFromTouchID( int id )
    {
        int l_Index = getIndexFromTouchID( id );
        
        if( l_Index == -1 )
        {
            return TelvefenMath.Vector2.Zero;
        }
        else
        {
            return getVectorFromIndex( l_Index );
        }
    }
    
    /** 配列位置からの状態の取得 */
    public static int getInpuStateFromIndex( int index ){ return m_Data[index].m_InputState; }

    /** ID位置からの状態の取得 */
    public static int gettInpuStateFromTouchID( int id )
    {
        int l_Index = getIndexFromTouchID( id );
        
        if( l_Index == -1 )
        {
            return 0;
        }
        else
        {
            return getInpuStateFromIndex( l_Index );
        }
    }
    
    /** 汎用TRIGGERチェック関数。どの指か分からない場合に使用 */
    public static bool isTrigger()
    {
        bool l_bRet = false;
        
        // Scans all eight slots; inactive ones hold state 0, so only active slots can make this
        // true.
        for( int l_i = 0; l_i < m_Data.Length; l_i++ )
        {
            if( (m_Data[l_i].m_InputState & TelvefenInput.INPUT_STATE_TRIGGER) != 0 )
            {
                l_bRet = true;
                break;
            }
        }
        
        return l_bRet;
    }
    
    /** 配列位置を指定してのTRIGGERチェック関数 */
    public static bool isTriggerFromIndex( int index )
    {
        return ((m_Data[index].m_InputState & TelvefenInput.INPUT_STATE_TRIGGER) != 0);
    }
    
    /** IDを指定してのTRIGGERチェック関数 */
    public static bool isTriggerFromTouchID( int id )
    {
        int l_Index = getIndexFromTouchID( id );
        
        if( l_Index == -1 )
        {
            return false;
        }
        else
        {
            return isTriggerFromIndex( l_Index );
        }
    }
    
    /** 配列位置を指定してのONチェック関数 */
    public static bool isOnFromIndex( int index )
    {
        return ((m_Data[index].m_InputState & TelvefenInput.INPUT_STATE_ON) != 0);
    }
    
    /** IDを指定してのONチェック関数 */
    public static bool isOnFromTouchID( int id )
    {
        int l_Index = getIndexFromTouchID( id );
        
        if( l_Index == -1 )
        {
            return false;
        }
        else
        {
            return isOnFromIndex( l_Index );
        }
    }
    
    /** 汎用ONチェック関数。どの指か分からない場合に使用 */
    public static bool isOn()
    {
        bool l_bRet = false;
        
        for( int l_i = 0; l_i < m_Data.Length; l_i++ )
        {
            if( (m_Data[l_i].m_InputState & TelvefenInput.INPUT_STATE_ON) != 0 )
            {
                l_bRet = true;
                break;
            }
        }
        
        return l_bRet;
    }

    /** 配列位置を指定してのONリピートチェック関数 */
    public static bool isOnRepeatFromIndex( int index )
    {
        return ((m_Data[index].m_InputState & TelvefenInput.INPUT_STATE_ONREPEAT) != 0);
    }
    
    /** IDを指定してのONリピートチェック関数 */
    public static bool isOnRepeatFromTouchID( int id )
    {
        int l_Index = getIndexFromTouchID( id );
        
        if( l_Index == -1 )
        {
            return false;
        }
        else
        {
            return isOnRepeatFromIndex( l_Index );
        }
    }
    
    /** 汎用ONリピートチェック関数。どの指か分からない場合に使用 */
    public static bool isOnRepeat()
    {
        bool l_bRet = false;
        
        // True only on a call where some slot's repeat fired, since every merge that does not fire
        // clears that slot's ONREPEAT.
        for( int l_i = 0; l_i < m_Data.Length; l_i++ )
        {
            if( (m_Data[l_i].m_InputState & TelvefenInput.INPUT_STATE_ONREPEAT) != 0 )
            {
                l_bRet = true;
                break;
            }
        }
        
        return l_bRet;
    }

    /** 配列位置を指定してのリリースチェック関数 */
    public static bool isReleaseFromIndex( int index )
    {
        return ((m_Data[index].m_InputState & TelvefenInput.INPUT_STATE_RELEASE) != 0);
    }
    
    /** IDを指定してのonリリース関数 */
    public static bool isReleaseFromTouchID( int id )
    {
        int l_Index = getIndexFromTouchID( id );
        
        if( l_Index == -1 )
        {
            return false;
        }
        else
        {
            return isReleaseFromIndex( l_Index );
        }
    }
    
    /** 汎用リリースチェック関数。どの指か分からない場合に使用 */
    public static bool isRelease()
    {
        bool l_bRet = false;
        
        // True from the call that sets RELEASE (an Up, or a carried-over cancel) until the next
        // onUpdate, whose compaction removes those slots.
        for( int l_i = 0; l_i < m_Data.Length; l_i++ )
        {
            if( (m_Data[l_i].m_InputState & TelvefenInput.INPUT_STATE_RELEASE) != 0 )
            {
                l_bRet = true;
                break;
            }
        }
        
        return l_bRet;
    }
    
    /** 配列位置を指定しての筆圧値 */
    public static float getPressureFromIndex( int index ){ return m_Data[index].m_Pressure; }
    
    /** IDを指定しての筆圧値 */
    public static float getPressureFromTouchID( int id )
    {
        // Gives 0 for an untracked ID; onUpdate sets 1.0 on every reported touch.
        int l_Index = getIndexFromTouchID( id );
        
        if( l_Index == -1 )
        {
            return 0.0f;
        }
        else
        {
            return getPressureFromIndex( l_Index );
        }
    }
    
    /** 配列位置からスライド方向の取得 */
    public static int getSlideAxisFromIndex( int index ) { return m_Data[index].m_SlideAxis; }
    
    /** ID位置からスライド方向の取得 */
    public static int getSlideAxisFromTouchID( int id )
    {
        // SLIDE_AXIS_INVALID is returned both for an untracked ID and for a tracked touch whose
        // slide has not yet reached MOVE_MARGIN.
        int l_Index = getIndexFromTouchID( id );
        
        if( l_Index == -1 )
        {
            return TelvefenTouchData.SLIDE_AXIS_INVALID;
        }
        else
        {
            return getSlideAxisFromIndex( l_Index );
        }
    }
    
    /** デバッグ描画 */
    public static void debugDraw()
    {

    }


}

/* 管理配列に登録する上で補助となるデータ参照用構造体 */
class TelvefenTouchData
{
    /// <summary>
    /// -1 marks a free slot; getIndexFromTouchID matches raw IDs against this field.
    /// </summary>
    public int m_TouchID = -1;
    public int m_TouchCount = 0;
    public bool m_bUpdate = false;
    public bool m_bCancel = false;                  // キャンセルフラグの保持用
    public Vector2 m_Pos = new Vector2();           // 座標情報
    public Vector2 m_PosBegin = new Vector2();      // 移動開始地点
    public Vector2 m_PosMove = new Vector2();       // 前回位置から移動量
    public Vector2 m_PosSlide = new Vector2();      // スライド量
    public Vector2 m_PosPrev = new Vector2();       // 前回の地点
    public Vector2 m_Vec = new Vector2();           // 移動ベクトル
    /// <summary>
    /// Number of Down, Move or Canceled samples merged into this slot; onUpdate uses thresholds of
    /// 0, 1 and 2 to decide the begin point, slide, move and vector.
    /// </summary>
    public int m_Count = 0;                         // 検出カウント
    public float m_Pressure = 0.0f;                 // 筆圧
    public int m_InputState = 0x00;                 // 入力状態フラグ
    public float m_OnTimer = 0.0f;                  // ON判定用のカウンタ
    public bool m_bOnRepeat = false;                // ONのリピート判定用フラグ
    public int m_SlideAxis = SLIDE_AXIS_INVALID;    // スライドした方向のID(SLIDE_AXIS_XXXX)
    
    /// <summary>
    /// -1 means no axis is locked yet; H and V are set once by onUpdate, and SLIDE_AXIS_NUM counts
    /// the two valid axes.
    /// </summary>
    public const int SLIDE_AXIS_INVALID = -1;
    public const int SLIDE_AXIS_H = 0;
    public const int SLIDE_AXIS_V = 1;
    public const int SLIDE_AXIS_NUM = 2;

    /// <summary>
    /// Returns a slot to its free state; m_Pos becomes float.MaxValue, while m_Vec is left as is,
    /// and onUpdate zeroes it anyway while m_Count is below 2.
    /// </summary>
    public void clear()
    {
        m_TouchID = -1;
        m_TouchCount = 0;
        m_bUpdate = false;
        m_bCancel = false;
        m_Pos.X = float.MaxValue;
        m_Pos.Y = float.MaxValue;
        m_PosBegin.X = 0.0f;
        m_PosBegin.Y = 0.0f;
        m_PosMove.X = 0.0f;
        m_PosMove.Y = 0.0f;
        m_PosSlide.X = 0.0f;
        m_PosSlide.Y = 0.0f;
        m_PosPrev.X = 0.0f;
        m_PosPrev.Y = 0.0f;
        m_Count = 0;
        m_Pressure = 0.0f;
        m_InputState = 0x00;
        
        m_OnTimer = 0.0f;
        m_bOnRepeat = false;
        
        m_SlideAxis = SLIDE_AXIS_INVALID;
    }
    
    /// <summary>
    /// Used by the compaction in onUpdate to shift a slot down by one; m_TouchCount is the one
    /// field not copied.
    /// </summary>
    public void copy( TelvefenTouchData src )
    {
        m_TouchID = src.m_TouchID;
        m_bUpdate = src.m_bUpdate;
        m_bCancel = src.m_bCancel;
        m_Pos.X = src.m_Pos.X;
        m_Pos.Y = src.m_Pos.Y;
        m_PosBegin.X = src.m_PosBegin.X;
        m_PosBegin.Y = src.m_PosBegin.Y;
        m_PosMove.X = src.m_PosMove.X;
        m_PosMove.Y = src.m_PosMove.Y;
        m_PosSlide.X = src.m_PosSlide.X;
        m_PosSlide.Y = src.m_PosSlide.Y;
        m_PosPrev.X = src.m_PosPrev.X;
        m_PosPrev.Y = src.m_PosPrev.Y;
        m_Vec.X = src.m_Vec.X;
        m_Vec.Y = src.m_Vec.Y;
        m_Count = src.m_Count;
        m_Pressure = src.m_Pressure;
        m_InputState = src.m_InputState;
        m_OnTimer = src.m_OnTimer;
        m_bOnRepeat = src.m_bOnRepeat;
        m_SlideAxis = src.m_SlideAxis;
    }
}
