/*
 * Shows a pause overlay. onInit takes a background sprite and a text sprite from the
 * System_SystemPause list, stretches the background to the full app resolution in black, centers
 * the text and registers the instance for getInstance. onRender draws both only while
 * TelvefenSystem reports a system pause, and onUpdate does nothing. onExit destroys the sprites
 * and clears the instance.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;

/// <summary>
/// システムポーズ表示
/// </summary>
public class DispSystemPause
{
    private static DispSystemPause s_Instance;

    public TelvefenSpriteChildSimple m_SprBg;
    public TelvefenSpriteChildSimple m_SprText;

    public DispSystemPause()
    {
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void onInit()
    {
        s_Instance = this;
        m_SprBg = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(SpriteListID.System_SystemPause);
        m_SprBg.setFromSpriteDataID(0);
        m_SprBg.setPos(0.0f, 0.0f);
        m_SprBg.setSize(AppDef.APP_RESOLUTION_W, AppDef.APP_RESOLUTION_H);
        m_SprBg.setColor(0.0f, 0.0f, 0.0f, 160.0f);

        m_SprText = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(SpriteListID.System_SystemPause);
        m_SprText.setFromSpriteDataID(2);
        m_SprText.setPos(AppDef.APP_RESOLUTION_W_HALF, AppDef.APP_RESOLUTION_H_HALF);
    }

    /// <summary>
    /// 終了
    /// </summary>
    public void onExit()
    {
        if(m_SprBg != null)
        {
            m_SprBg.onDestroy();
            m_SprBg = null;
        }

        if(m_SprText != null)
        {
            m_SprText.onDestroy();
            m_SprText = null;
        }

        s_Instance = null;
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void onUpdate()
    {
    }

    /// <summary>
    /// 描画
    /// </summary>
    public void onRender()
    {
        // Visibility is read from the global pause flag every frame; the class keeps no visible
        // state of its own.
        if(TelvefenSystem.isSystemPause() == false)
            return;

        // The background is drawn first so the text lands on top of it.
        m_SprBg.onRender();
        m_SprText.onRender();
    }

    /// <summary>
    /// インスタンスの取得
    /// </summary>
    /// <returns>インスタンス</returns>
    public static DispSystemPause getInstance()
    {
        return s_Instance;
    }
};
