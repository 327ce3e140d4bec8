/*
 * Interpolates one, two or three floats together by driving a single TelvefenInterpolate from 0 to
 * 1 and mapping that progress onto each component's own begin and end. The constructor sizes the
 * arrays from the TypeID. The start_Float methods set begin, end and delta per component and
 * restart the base interpolation, and onUpdate turns its value into component values. end and
 * abort pass through to the base. Getters read single components or pack them into static vectors
 * shared by every instance.
 */
using System;

public class TelvefenInterpolatePlural
{
    public enum TypeID
    {
        Invalid = -1,

        F32,    //float1コ
        Vector2,//float2コ
        Vector3,//float3こ

        Num,
    };

    TelvefenInterpolate m_Itpl = null; //基になる補間

    TypeID m_TypeID = TypeID.Invalid; //タイプID
    
    int m_Num = 0; //補間対象の数
    float[] m_Value = null; //補間値
    float[] m_ValueBegin = null; //補間開始値
    float[] m_ValueEnd = null; //補間終了値
    float[] m_ValueDelta = null; //ValueEnd - ValueBegin


    //=============================================
    //コンストラクタ
    //=============================================
    public TelvefenInterpolatePlural(TypeID type_id)
    {
        m_Itpl = new TelvefenInterpolate();

        m_TypeID = type_id;
        switch (m_TypeID)
        {
            // Any other TypeID leaves m_Num at 0, so the arrays are empty and any call that
            // indexes them throws IndexOutOfRangeException.
            case TypeID.F32: m_Num = 1; break;
            case TypeID.Vector2: m_Num = 2; break;
            case TypeID.Vector3: m_Num = 3; break;
        }

        m_Value = new float[m_Num];
        m_ValueBegin = new float[m_Num];
        m_ValueEnd = new float[m_Num];
        m_ValueDelta = new float[m_Num];
    }

    //=============================================
    //初期化
    //=============================================
    public void onInit()
    {
        // Zeroes every component but does not touch the base interpolation.
        for (int i = 0; i < m_Num; i++)
        {
            m_Value[i] = 0;
            m_ValueBegin[i] = 0;
            m_ValueEnd[i] = 0;
            m_ValueDelta[i] = 0;
        }
    }

    //=============================================
    //更新
    //=============================================
    public void onUpdate()
    {
        //動いてないときは抜け
        if (m_Itpl.isEnd())
            return;

        //基本補間を実行
        m_Itpl.onUpdate();

        //補間値を取得
        float val = m_Itpl.getValue();

        //補間値を決定
        for (int i = 0; i < m_Num; i++)
        {
            // Each component is begin + delta × progress; for example, begin 10 and end 30 at
            // progress 0.25 give 15. With Accelerate the progress curve accelerates, not this
            // mapping. On the update where the base finishes, its end() makes progress exactly 1,
            // so components land on their end values.
            m_Value[i] = m_ValueBegin[i] + (m_ValueDelta[i] * val);
        }
    }

    //=============================================
    //開始
    //=============================================
    public void start_Float1(TelvefenInterpolate.Type type, float delay, float time, float val_begin, float val_end)
    {
        // The base always runs from 0 to 1. During the delay its value stays 0, leaving the
        // components at their begin values.
        m_Itpl.start(type, delay, time, 0, 1);
        m_Value[0] = val_begin;
        m_ValueBegin[0] = val_begin;
        m_ValueEnd[0] = val_end;
        m_ValueDelta[0] = val_end - val_begin;

        //timeが0なら即終了
        if (time == 0)
        {
            // With time 0 the base has already ended itself; this end also copies the end values
            // into m_Value, which onUpdate would not do once the base has ended.
            end();
        }
    }
    public void start_Float1(TelvefenInterpolate.Type type, float delay, float time, float val_end)
    {
        // Continues from the current first component.
        start_Float1(type, delay, time, m_Value[0], val_end);
    }
    public void start_Float2(TelvefenInterpolate.Type type, float delay, float time, float val_begin1, float val_begin2, float val_end1, float val_end2)
    {
        m_Itpl.start(type, delay, time, 0, 1);
        m_Value[0] = val_begin1;
        m_Value[1] = val_begin2;

        m_ValueBegin[0] = val_begin1;
        m_ValueBegin[1] = val_begin2;
        m_ValueEnd[0] = val_end1;
        m_ValueEnd[1] = val_end2;

        // Loops to m_Num, so on a Vector3 instance the third delta is recomputed from whatever
        // begin and end that slot already held.
        for (int i = 0; i < m_Num; i++)
        {
            m_ValueDelta[i] = m_ValueEnd[i] - m_ValueBegin[i];
        }

        //timeが0なら即終了
        if (time == 0)
        {
            end();
        }
    }
    public void start_Float2(TelvefenInterpolate.Type type, float delay, float time, float val_end1, float val_end2)
    {
        start_Float2(type, delay, time, m_Value[0], m_Value[1], val_end1, val_end2);
    }
    public void start_Float3(TelvefenInterpolate.Type type, float delay, float time, float val_begin1, float val_begin2, float val_begin3, float val_end1, float val_end2, float val_end3)
    {
        m_Itpl.start(type, delay, time, 0, 1);
        m_Value[0] = val_begin1;
        m_Value[1] = val_begin2;
        m_Value[2] = val_begin3;

        m_ValueBegin[0] = val_begin1;
        m_ValueBegin[1] = val_begin2;
        m_ValueBegin[2] = val_begin3;
        m_ValueEnd[0] = val_end1;
        m_ValueEnd[1] = val_end2;
        m_ValueEnd[2] = val_end3;

        for (int i = 0; i < m_Num; i++)
        {
            m_ValueDelta[i] = m_ValueEnd[i] - m_ValueBegin[i];
        }

        //timeが0なら即終了
        if (time == 0)
        {
            end();
        }
    }
    public void start_Float3(TelvefenInterpolate.Type type, float delay, float time, float val_end1, float val_end2, float val_end3)
    {
        start_Float3(type, delay, time, m_Value[0], m_Value[1], m_Value[2], val_end1, val_end2, val_end3);
    }
    //=============================================
    //終了
    //=============================================
    public void end()
    {
        m_Itpl.end();
        for (int i = 0; i < m_Num; i++)
        {
            // Snaps every component to its end value.
            m_Value[i] = m_ValueEnd[i];
        }
    }

    //=============================================
    //強制終了
    //=============================================
    public void abort()
    {
        // After abort, onUpdate returns early because the base reports ended, so the components
        // stay where they are.
        m_Itpl.abort();
    }

    //=============================================
    //値を取得
    //=============================================
    public float getValue(int idx)
    {
        return m_Value[idx];
    }
    public float getValue_Float1()
    {
        return m_Value[0];
    }
    /// <summary>
    /// One static vector shared by all instances; each call fills it from the current values before
    /// returning it.
    /// </summary>
    private static Sce.PlayStation.Core.Vector2 m_WorkVector2 = new Sce.PlayStation.Core.Vector2();
    public Sce.PlayStation.Core.Vector2 getValue_Vector2()
    {
        m_WorkVector2.X = m_Value[0];
        m_WorkVector2.Y = m_Value[1];

        return m_WorkVector2;
    }
    private static Sce.PlayStation.Core.Vector3 m_WorkVector3 = new Sce.PlayStation.Core.Vector3();
    public Sce.PlayStation.Core.Vector3 getValue_Vector3()
    {
        m_WorkVector3.X = m_Value[0];
        m_WorkVector3.Y = m_Value[1];
        m_WorkVector3.Z = m_Value[2];

        return m_WorkVector3;
    }
    public float getTimer()
    {
        // Elapsed time of the base run, excluding delay; it equals the total time after end().
        return m_Itpl.getTimer();
    }

    //=============================================
    //動作中かどうかを取得
    //=============================================
    public bool isBusy()
    {
        return m_Itpl.isBusy();
    }
    public bool isEnd()
    {
        return m_Itpl.isEnd();
    }
}
