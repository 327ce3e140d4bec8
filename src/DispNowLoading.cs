/*
 * Draws a loading indicator made of a text sprite, a ball and the ball's shadow, all taken from
 * the System_NowLoading sprite list in onInit. onInit also stores the instance in a static field,
 * which getInstance returns until onExit destroys the sprites and clears it. setVisible turns the
 * display on or off and resets the bounce. While visible, onUpdate moves the ball by a vertical
 * offset each frame and onRender draws the three sprites. Both use the sprites unchecked once
 * visible, so onInit must come first.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;

/// <summary>
/// Now Loading表示
/// </summary>
public class DispNowLoading
{
    private TelvefenSpriteChildSimple m_SprText;
    private TelvefenSpriteChildSimple m_SprBall;
    private TelvefenSpriteChildSimple m_SprBallShadow;
    private float m_PosOffsetY;
    private float m_JumpPower;
    private bool m_bVisible;

    private static DispNowLoading s_Instance;

    public DispNowLoading()
    {
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void onInit()
    {
        s_Instance = this;
        m_SprText = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(SpriteListID.System_NowLoading);
        m_SprText.setFromSpriteDataID(3);
        m_SprText.setPos(884.0f, 512.0f);

        m_SprBall = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(SpriteListID.System_NowLoading);
        m_SprBall.setFromSpriteDataID(4);
        m_SprBall.setPos(916.0f, 512.0f);

        m_SprBallShadow = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(SpriteListID.System_NowLoading);
        m_SprBallShadow.setFromSpriteDataID(5);
        m_SprBallShadow.setPos(916.0f, 512.0f);
    }

    /// <summary>
    /// 終了
    /// </summary>
    public void onExit()
    {
        if(m_SprText != null)
        {
            m_SprText.onDestroy();
            m_SprText = null;
        }

        if(m_SprBall != null)
        {
            m_SprBall.onDestroy();
            m_SprBall = null;
        }

        if(m_SprBallShadow != null)
        {
            m_SprBallShadow.onDestroy();
            m_SprBallShadow = null;
        }

        s_Instance = null;
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void onUpdate()
    {
        if(m_bVisible == false)
            return;

        // Each frame adds the speed to the offset, then raises the speed by 0.2. Starting from -8,
        // the offset reaches about -164 after 40 frames and returns to 0 on the 81st, when the
        // speed also passes 8. Either test then restarts the arc; the speed test covers rounding
        // that leaves the offset just below 0.
        m_PosOffsetY += m_JumpPower;
        m_JumpPower += 0.2f;
        if(m_JumpPower > 8.0f || m_PosOffsetY >= 0.0f)
        {
            m_PosOffsetY = 0.0f;
            m_JumpPower = -8.0f;
        }
        m_SprBall.setPosOffset(0.0f, m_PosOffsetY);
    }

    /// <summary>
    /// 描画
    /// </summary>
    public void onRender()
    {
        if(m_bVisible == false)
            return;

        // The ball is drawn after its shadow so it sits over it.
        m_SprText.onRender();
        m_SprBallShadow.onRender();
        m_SprBall.onRender();
    }

    /// <summary>
    /// インスタンスの取得
    /// </summary>
    /// <returns>インスタンス</returns>
    public static DispNowLoading getInstance()
    {
        return s_Instance;
    }

    /// <summary>
    /// 表示状態の設定
    /// </summary>
    /// <param name="bVisible">true:表示 false:非表示</param>
    public void setVisible(bool bVisible)
    {
        // Only a real change resets the bounce, so repeated calls with the same value leave the
        // animation running.
        if(m_bVisible != bVisible)
        {
            m_PosOffsetY = 0.0f;
            m_JumpPower = -8.0f;
            m_bVisible = bVisible;
        }
    }

    /// <summary>
    /// 表示状態の取得
    /// </summary>
    /// <returns>表示状態</returns>
    public bool isVisible()
    {
        return m_bVisible;
    }
};
