/*
 * Animates up to four float channels toward target values using one of three modes chosen by which
 * start method was called last: time-based, frame-count-based, or fixed-rate approach. A start
 * method records the targets and mode and sets the running flag; the owner then calls onUpdate
 * once per frame and reads the channels with getValue. The 1- to 3-channel start variants call the
 * 4-channel version first and then shrink m_UseNum, so that order matters. end() snaps every
 * channel to its target, while abort() stops in place.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;


public class TelvefenFade
{
    /// <summary>
    /// All channels, start values and targets begin at zero, so a fade started before any setValue
    /// call moves from 0.
    /// </summary>
    public TelvefenFade()
    {
        for(int i = 0; i < VALUE_NUM; i++)
        {
            m_Value[i] = 0f;
            m_ValueBegin[i] = 0f;
            m_ValueTarget[i] = 0f;
        }
    }


    // クラス定数
    public const int VALUE_NUM = 4;

    /// <summary>
    /// Mode tags stored in m_Type; TYPE_INVALID means no fade has been started, and onUpdate's
    /// switch then does nothing.
    /// </summary>
    public const int TYPE_INVALID = -1;
    public const int TYPE_TIME    = 0;
    public const int TYPE_FRAME   = 1;
    public const int TYPE_RATE    = 2;
    public const int TYPE_NUM     = 3;


    // メンバ変数
    private float[] m_Value = new float[VALUE_NUM];
    /// <summary>
    /// Start values captured when a fade starts; only the TYPE_FRAME branch reads them, because it
    /// recomputes each channel from the start instead of stepping from the current value.
    /// </summary>
    private float[] m_ValueBegin = new float[VALUE_NUM];
    private float[] m_ValueTarget = new float[VALUE_NUM];
    private int m_Type = TYPE_INVALID;

    /// <summary>
    /// Seconds of the time fade still to run; onUpdate shrinks it by each frame time.
    /// </summary>
    private float m_Time;
    /// <summary>
    /// Full duration of the time fade; only end() reads it, to reset m_Time.
    /// </summary>
    private float m_TimeTarget;
    private int m_Frame;
    private int m_FrameTarget;
    private float m_Rate;
    /// <summary>
    /// Distance to the target below which a rate-mode channel snaps and counts as finished.
    /// </summary>
    private float m_ValueEnd;
    /// <summary>
    /// Seconds to wait before a time-mode fade starts moving; only the startFade_Time overloads set
    /// it.
    /// </summary>
    private float m_Delay;

    /// <summary>
    /// Number of leading channels onUpdate animates; the rest keep their values until end() copies
    /// their targets in.
    /// </summary>
    private int m_UseNum;
    private bool m_bRun;


    // メンバ関数
    public void onUpdate()
    {
        // Nothing changes while stopped, so values left by end() or abort() stay put.
        if(! m_bRun)
            return;

        // デレイ中
        if(m_Delay > 0f)
        {
            // While the delay is counting down the channels are not moved, even on the frame the
            // delay reaches zero; movement starts on the next update.
            m_Delay -= TelvefenSystem.getFrameTimeF();
            if(m_Delay <= 0f) {
                m_Delay = 0f;
            }
            return;
        }


        switch(m_Type)
        {
        case TYPE_TIME:
            {
                // 減速イージング
                float timefe = TelvefenSystem.getFrameTimeF();

                // Each step covers the share frameTime/remainingTime of what is left, so the steps
                // are equal in size. For example, 0 to 100 over 1.0s at 0.25s frames gives rate
                // 0.25 (value 25, 0.75s left), then 1/3 (value 50), then 0.5 (value 75), then the
                // last step snaps to 100.
                if(m_Time > timefe)
                {
                    float rate = timefe / m_Time;
                    for(int i = 0; i < m_UseNum; i++)
                    {
                        m_Value[i] += (m_ValueTarget[i] - m_Value[i]) * rate;
                    }
                    m_Time -= timefe;
                }
                else
                {
                    // When the remaining time is no more than one frame, or time was zero or
                    // negative, the fade snaps to the targets instead of overshooting.
                    end();
                }
            }
            break;

        case TYPE_FRAME:
            {
                // 等速
                m_Frame++;
                // m_Frame is incremented before the test, so frame=4 gives rates 0.25, 0.5 and
                // 0.75 on the first three updates and snaps on the fourth; a frame count of 0 or 1
                // ends on the first update, and the division by m_FrameTarget is never reached
                // with zero.
                if(m_Frame < m_FrameTarget)
                {
                    // Because values are rebuilt from m_ValueBegin, a setValue call during a frame
                    // fade is overwritten on the next update.
                    float rate = (float)m_Frame / (float)m_FrameTarget;
                    for(int i = 0; i < m_UseNum; i++)
                    {
                        m_Value[i] = m_ValueBegin[i] + (m_ValueTarget[i] - m_ValueBegin[i]) * rate;
                    }
                }
                else
                {
                    end();
                }
            }
            break;

        case TYPE_RATE:
            {
                // 減速イージング
                bool comp_flag = true;
                // Channels already at their target are skipped and count as complete. The step is
                // m_Rate times the remaining gap per update, not scaled by frame time: rate 0.5
                // and value_end 0.1 from 0 to 1 gives 0.5, 0.75, 0.875, then 0.9375 is within 0.1
                // and snaps to 1.
                for(int i = 0; i < m_UseNum; i++)
                {
                    if(m_Value[i] != m_ValueTarget[i])
                    {
                        m_Value[i] = m_Value[i] + (m_ValueTarget[i] - m_Value[i]) * m_Rate;

                        if(FMath.Abs(m_Value[i] - m_ValueTarget[i]) < m_ValueEnd)
                        {
                            m_Value[i] = m_ValueTarget[i];
                        }
                        else
                        {
                            comp_flag = false;
                        }
                    }
                }

                if(comp_flag)
                {
                    end();
                }
            }
            break;
        }
    }



    // アクセサ
    public void setValue(int idx, float val)
    {
        // Writes straight into the live value; in time and rate modes the fade continues from the
        // written value on the next update.
        m_Value[idx] = val;
    }
    
    public void setValue1(float val0)
    {
        // The 1- to 3-value setters also zero the remaining channels.
        setValue4(val0, 0f, 0f, 0f);
    }
    
    public void setValue2(float val0, float val1)
    {
        setValue4(val0, val1, 0f, 0f);
    }
    
    public void setValue3(float val0, float val1, float val2)
    {
        setValue4(val0, val1, val2, 0f);
    }
    
    public void setValue4(float val0, float val1, float val2, float val3)
    {
        m_Value[0] = val0;
        m_Value[1] = val1;
        m_Value[2] = val2;
        m_Value[3] = val3;
    }
    
    
    public float getValue(int idx)
    {
        return m_Value[idx];
    }


    /*
     * 逐次加算フェード処理を開始する.
     * 減速イージング
     * target に向かって、毎フレーム time / FrameTime だけ移動して、
     * target に達したら終了する
     */
    public void startFade_Time1(float time, float target0)
    {
        // Overload without a delay; passes 0 as delay. m_UseNum must be set after the call because
        // startFade_Time4 sets it to 4.
        startFade_Time4(0f, time, target0, 0f, 0f, 0f);
        m_UseNum = 1;
    }
    
    public void startFade_Time2(float time, float target0, float target1)
    {
        startFade_Time4(0f, time, target0, target1, 0f, 0f);
        m_UseNum = 2;
    }
    
    public void startFade_Time3(float time, float target0, float target1, float target2)
    {
        startFade_Time4(0f, time, target0, target1, target2, 0f);
        m_UseNum = 3;
    }
    
    public void startFade_Time4(float time, float target0, float target1, float target2, float target3)
    {
        startFade_Time4(0f, time, target0, target1, target2, target3);
    }
    

    /*
     * 逐次加算フェード処理を開始する.
     * 減速イージング
     * target に向かって、毎フレーム time / FrameTime だけ移動して、
     * target に達したら終了する
     */
    public void startFade_Time1(float delay, float time, float target0)
    {
        // Same as the overload above but waits delay seconds before moving.
        startFade_Time4(delay, time, target0, 0f, 0f, 0f);
        m_UseNum = 1;
    }
    
    public void startFade_Time2(float delay, float time, float target0, float target1)
    {
        startFade_Time4(delay, time, target0, target1, 0f, 0f);
        m_UseNum = 2;
    }
    
    public void startFade_Time3(float delay, float time, float target0, float target1, float target2)
    {
        startFade_Time4(delay, time, target0, target1, target2, 0f);
        m_UseNum = 3;
    }
    
    public void startFade_Time4(float delay, float time, float target0, float target1, float target2, float target3)
    {
        // Captures all four current values as start points, though time mode only uses the current
        // value at each step.
        for(int i = 0; i < VALUE_NUM; i++)
            m_ValueBegin[i] = m_Value[i];

        m_ValueTarget[0] = target0;
        m_ValueTarget[1] = target1;
        m_ValueTarget[2] = target2;
        m_ValueTarget[3] = target3;
        m_UseNum = 4;
        m_Type = TYPE_TIME;
        m_Time = time;
        m_TimeTarget = time;
        m_Delay = delay;
        m_bRun = true;
    }

    
    
    /*
     * 逐次加算フェード処理を開始する.
     * 等速
     * target に向かって、FrameTime * frame の時間をかけて移動し、
     * target に達したら終了する
     */
    public void startFade_Frame1(int frame, float target0)
    {
        startFade_Frame4(frame, target0, 0f, 0f, 0f);
        m_UseNum = 1;
    }
    
    public void startFade_Frame2(int frame, float target0, float target1)
    {
        startFade_Frame4(frame, target0, target1, 0f, 0f);
        m_UseNum = 2;
    }
    
    public void startFade_Frame3(int frame, float target0, float target1, float target2)
    {
        startFade_Frame4(frame, target0, target1, target2, 0f);
        m_UseNum = 3;
    }
    
    public void startFade_Frame4(int frame, float target0, float target1, float target2, float target3)
    {
        for(int i = 0; i < VALUE_NUM; i++)
            m_ValueBegin[i] = m_Value[i];

        m_ValueTarget[0] = target0;
        m_ValueTarget[1] = target1;
        m_ValueTarget[2] = target2;
        m_ValueTarget[3] = target3;
        // A frame fade does not reset m_Delay, so a delay still pending when this runs also holds
        // back this fade.
        m_UseNum = 4;
        m_Type = TYPE_FRAME;
        m_Frame = 0;
        m_FrameTarget = frame;
        m_bRun = true;
    }



    /*
     * 逐次加算フェードの開始
     * 減速イージング
     * 差分に倍率をかけて、量が小さくなるまで処理する
     */
    public void startFade_Rate1(float rate, float value_end, float target0)
    {
        startFade_Rate4(rate, value_end, target0, 0f, 0f, 0f);
        m_UseNum = 1;
    }
    
    public void startFade_Rate2(float rate, float value_end, float target0, float target1)
    {
        startFade_Rate4(rate, value_end, target0, target1, 0f, 0f);
        m_UseNum = 2;
    }
    
    public void startFade_Rate3(float rate, float value_end, float target0, float target1, float target2)
    {
        startFade_Rate4(rate, value_end, target0, target1, target2, 0f);
        m_UseNum = 3;
    }
    
    public void startFade_Rate4(float rate, float value_end, float target0, float target1, float target2, float target3)
    {
        for(int i = 0; i < VALUE_NUM; i++)
            m_ValueBegin[i] = m_Value[i];

        m_ValueTarget[0] = target0;
        m_ValueTarget[1] = target1;
        m_ValueTarget[2] = target2;
        m_ValueTarget[3] = target3;
        m_UseNum = 4;
        // m_Rate is expected between 0 and 1 for the gap to shrink; value_end must be positive for
        // channels that do not land exactly on the target to finish.
        m_Type = TYPE_RATE;
        m_Rate = rate;
        m_ValueEnd = value_end;
        m_bRun = true;
    }



    // フェードの終了
    public void end()
    {
        // Copies all four targets, including channels beyond m_UseNum, whose targets the short
        // start variants set to 0.
        for(int i = 0; i < VALUE_NUM; i++)
            m_Value[i] = m_ValueTarget[i];

        // Resets the counters to their end positions so a later look at them shows a finished
        // fade.
        m_Time  = m_TimeTarget;
        m_Frame = m_FrameTarget;

        m_bRun  = false;
    }
    
    public void abort()
    {
        // Stops without snapping, leaving channels where the last update put them.
        m_bRun = false;
    }



    // フェード中か調べる
    public bool isEnd()
    {
        return ! m_bRun;
    }
    
    public bool isBusy()
    {
        return m_bRun;
    }

    public bool isBusyDelay()
    {
        // True only while a started fade is still waiting out its delay.
        if(m_bRun && (m_Delay > 0f))
            return true;
        return false;
    }
}
