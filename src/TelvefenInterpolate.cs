/*
 * Moves one float from a start value to an end value over a set time, optionally after a delay,
 * either linearly or with constant acceleration from rest. start sets up a run, and onUpdate must
 * be called once per frame to advance it by the system frame time. getValue reads the result. end
 * snaps the value to its end and abort freezes it where it is.
 */
using System;

public class TelvefenInterpolate
{
    public enum Type
    {
        Invalid = -1,

        Normal,
        Accelerate,     //加速

        Num,
    };

    float m_Time; //補間にかかる合計時間
    float m_Timer; //補間がどこまで進んだか
    float m_DelayTimer; //補間開始までのディレイタイマー

    float m_Value; //現在の補間値
    float m_ValueBegin; //最初の値
    float m_ValueEnd; //最後の値
    float m_ValueDelta; //補間値の差分（m_ValueEnd - m_ValueBegin)

    float m_Acc; //加速タイプの時の加速度

    Type m_Type = Type.Invalid; //補間するタイプ
    bool m_bRun = false; //補間中かどうか？


    //=============================================
    //更新
    //=============================================
    public virtual void onUpdate()
    {
        if (m_bRun == false)
            return;

        //ディレイ値を減らす＆チェック
        if (m_DelayTimer > 0)
        {
            // The frame that uses up the delay also returns, and any time past zero is not carried
            // into m_Timer.
            m_DelayTimer -= TelvefenSystem.getFrameTimeF(); return;
        }

        //タイマー更新＆チェック
        m_Timer += TelvefenSystem.getFrameTimeF();
        // When the total time is reached, end() snaps the value to exactly m_ValueEnd, so the
        // final frame never overshoots.
        if (m_Timer >= m_Time)
        {
            end();
            return;
        }

        //時間比を計算
        switch (m_Type)
        {
            case Type.Normal:
                {
                    //現在値の更新
                    float timer = m_Timer / m_Time; //時間比
                    // Linear case: begin 0, end 10 and time 2 give 0 + 10 × 0.25 = 2.5 at timer
                    // 0.5.
                    m_Value = m_ValueBegin + (m_ValueDelta * timer);
                }
                break;

            // Starts at rest and speeds up. The m_Acc set in start makes acc × time² / 2 equal the
            // delta at the end; for example, begin 0, end 10 and time 2 give acc 5 and value 2.5
            // at t = 1.
            case Type.Accelerate:
                {
                    //現在値の更新
                    m_Value = m_ValueBegin + (m_Acc * (m_Timer * m_Timer) / 2.0f);
                }
                break;
        }
    }

    //=============================================
    //開始
    //=============================================
    public void start(Type type, float delay, float time, float val_begin, float val_end)
    {
        m_Type = type;
        m_Time = time;
        m_Timer = 0;

        m_DelayTimer = delay;

        m_Value = val_begin;
        m_ValueBegin = val_begin;
        m_ValueEnd = val_end;

        //差分を求める
        m_ValueDelta = m_ValueEnd - m_ValueBegin;
        if (m_Type == Type.Accelerate)
        {
            m_Acc = (m_ValueDelta * 2.0f) / (m_Time * m_Time);
        }
        else
        {
            m_Acc = 0.0f;
        }

        m_bRun = true;
        // A zero time finishes at once, leaving val_end before any update.
        if (time == 0)
        {
            end();
        }
    }
    /// <summary>
    /// Continues from the current value, so a new run begins where the last run or setValue left
    /// off.
    /// </summary>
    public void start(Type type, float delay, float time, float val_end)
    {
        start(type, delay, time, m_Value, val_end);
    }

    //=============================================
    //終了
    //=============================================
    public void end()
    {
        m_Value = m_ValueEnd;
        m_Timer = m_Time;
        m_DelayTimer = 0;
        m_bRun = false;
    }

    //=============================================
    //強制終了
    //=============================================
    public void abort()
    {
        // Stops without moving the value, unlike end().
        m_bRun = false;
    }
    
    //=============================================
    //値をセット
    //=============================================
    public void setValue(float val)
    {
        // Changes only the current value. A running interpolation overwrites it on its next
        // update, and it becomes the begin value for the four-argument start.
        m_Value = val;
    }

    //=============================================
    //値を取得
    //=============================================
    public float getValue()
    {
        return m_Value;
    }
    public float getTimer()
    {
        return m_Timer;
    }

    //=============================================
    //ディレイ中かどうか
    //=============================================
    public bool isDelayWait()
    {
        if (m_bRun == false)
            return false;
        return m_DelayTimer > 0;
    }

    //=============================================
    //動作中かどうかを取得
    //=============================================
    public bool isBusy()
    {
        return m_bRun;
    }
    public bool isEnd()
    {
        return m_bRun == false;
    }
}
