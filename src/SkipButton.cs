/*
 * Shows a skip button sprite at the center of the virtual pad's Start button area and fades it in
 * and out. open fades toward 1 in the Open state, which becomes Wait when the interpolation ends.
 * close fades toward 0 and finishes in End, where nothing updates or draws. onRender scales the
 * faded value by one minus the guidance alpha. onRender needs the display objects made by onInit.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;

/// <summary>
/// スキップボタン表示
/// </summary>
public class SkipButton
{
    private enum DispObjID
    {
        Invalid = -1,
        Spr_Btn = 0,
        Num,
    }

    private enum State
    {
        Invalid = -1,
        End = 0,
        Open,
        Close,
        Wait,
        Num,
    };

    /// <summary>
    /// Passed to the interpolator by both the open and close fades.
    /// </summary>
    public const float FADE_TIME = 0.5f;

    private DispObject[] m_DispObj;
    /// <summary>
    /// Invalid until onInit moves it to End.
    /// </summary>
    private State m_State = State.Invalid;
    private TelvefenInterpolate m_Itpl = new TelvefenInterpolate();

    public SkipButton()
    {
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void onInit()
    {
        m_DispObj = new DispObject[(int)DispObjID.Num];
        for(int i = 0 ; i < m_DispObj.Length ; ++i)
            m_DispObj[i] = new DispObject();

        TelvefenCircle circle = TelvefenVirtualPad.getButtonData_AreaCircle(BtnID.Start);
        m_DispObj[(int)DispObjID.Spr_Btn].onInit_Sprite(SpriteListID.Main_Interface_3, 701, circle.x, circle.y);

        // Starts hidden with value 0; nothing shows until open is called.
        changeState(State.End);
    }

    /// <summary>
    /// 終了
    /// </summary>
    public void onExit()
    {
        if(m_DispObj != null)
        {
            for(int i = 0 ; i < m_DispObj.Length ; ++i)
            {
                m_DispObj[i].onExit();
                m_DispObj[i] = null;
            }
            m_DispObj = null;
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void onUpdate()
    {
        if(isEnd())
            return;

        // Only Open and Close advance the interpolator; Wait holds still.
        switch(m_State)
        {
        case State.Open:
            m_Itpl.onUpdate();
            if(m_Itpl.isEnd())
                changeState(State.Wait);
            break;
        case State.Close:
            m_Itpl.onUpdate();
            if(m_Itpl.isEnd())
                changeState(State.End);
            break;
        case State.Wait:
            break;
        }
    }

    /// <summary>
    /// 描画
    /// </summary>
    public void onRender()
    {
        if(isEnd())
            return;

        float guidance_alpha = Guidance.getInstance().getAlpha();
        // The button fades out as the guidance display fades in. Example: a fade value of 1 with
        // guidance alpha 0.25 draws at 0.75.
        float alpha = m_Itpl.getValue() * (1.0f - guidance_alpha);
        for(int i = 0 ; i < m_DispObj.Length ; ++i)
        {
            m_DispObj[i].setAlpha(alpha);
            m_DispObj[i].onRender();
        }
    }

    /// <summary>
    /// オープン
    /// </summary>
    public void open()
    {
        changeState(State.Open);
    }

    /// <summary>
    /// クローズ
    /// </summary>
    public void close()
    {
        changeState(State.Close);
    }

    /// <summary>
    /// ウェイト状態チェック
    /// </summary>
    /// <returns>true:ウェイト中 false:ウェイト中以外</returns>
    public bool isWait()
    {
        return (m_State == State.Wait);
    }

    /// <summary>
    /// 終了チェック
    /// </summary>
    /// <returns>true:終了false:未終了</returns>
    public bool isEnd()
    {
        return (m_State == State.End);
    }

    /// <summary>
    /// ステート遷移
    /// </summary>
    /// <param name="state">ステート ※StateEnumを参照</param>
    private void changeState(State state)
    {
        switch(state)
        {
        case State.End:
            // End and Wait set the value outright, so it is exactly 0 or 1 after each fade.
            m_Itpl.setValue(0.0f);
            break;
        case State.Wait:
            m_Itpl.setValue(1.0f);
            break;
        case State.Open:
            // Aborting first lets open or close interrupt a fade that is already running.
            m_Itpl.abort();
            m_Itpl.start(TelvefenInterpolate.Type.Normal, 0.0f, SkipButton.FADE_TIME, 1.0f);
            break;
        case State.Close:
            m_Itpl.abort();
            m_Itpl.start(TelvefenInterpolate.Type.Normal, 0.0f, SkipButton.FADE_TIME, 0.0f);
            break;
        }

        m_State = state;
    }
}
