/*
 * Shows a pulsing icon while saving is in progress and for a short time after it. onInit must run
 * first to get and place the sprite. onUpdate refreshes a countdown whenever SaveData reports busy
 * and turns it into an alpha. onRender draws only while that alpha is nonzero, and onExit destroys
 * the sprite.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

public class DispSaveIcon
{
    const float DISP_TIME = 0.8f; //表示する時間

    TelvefenSpriteChildSimple m_Spr = null;
    float m_Alpha = 0.0f;
    float m_Angle = 0.0f;

    /// <summary>
    /// Seconds of display left. It is held at DISP_TIME while saving is busy, so the icon stays up
    /// for 0.8 s after the save ends.
    /// </summary>
    float m_Timer = 0.0f;
    
    //=============================================
    //初期化
    //=============================================
    public void onInit()
    {
        m_Spr = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(SpriteListID.System_NowLoading);
        //割り当てるスプライトをセット
        m_Spr.setFromSpriteDataID(6);

        //パラメータを初期化
        m_Spr.setPos(896, 64);
    }

    //=============================================
    //終了
    //=============================================
    public void onExit()
    {
        if (m_Spr != null)
        {
            //チャイルドは破棄しておく
            m_Spr.onDestroy();
            m_Spr = null;
        }
    }

    //=============================================
    //毎フレーム更新されるメソッド
    //=============================================
    public void onUpdate()
    {
        if (SaveData.isBusy())
            m_Timer = DISP_TIME;

        // The angle advances 5 degrees per update, not per second, so the 0.5 to 1 pulse repeats
        // every 36 updates because |cos| repeats each 180 degrees.
        if (m_Timer > 0)
        {
            //角度を進める
            m_Angle += 5.0f;
            //1周週したら角度を戻す
            if (m_Angle >= 360.0f)
                m_Angle -= 360.0f;

            //角度から現在の値を算出
            m_Alpha = 0.5f + (0.5f * FMath.Abs(FMath.Cos(TelvefenUtility.DegToRad(m_Angle))));

            // Fades out over the last 0.2 s through the factor timer/0.2 bounded to 0..1; for
            // example, 0.1 s left gives half the pulse alpha.
            m_Alpha *= TelvefenUtility.LIMIT_F(m_Timer / 0.2f, 0, 1);

            m_Timer -= TelvefenSystem.getFrameTimeF();
            if (m_Timer <= 0)
                m_Timer = 0;
        }
        else
        {
            m_Alpha = 0;
            m_Angle = 0;
        }
    }

    //=============================================
    //毎フレーム描画されるメソッド
    //=============================================
    public void onRender()
    {
        //描画しない場合はここで抜け
        if (m_Alpha == 0.0f)
            return;

        //表示フラグ
        m_Spr.setAlpha(m_Alpha);
        m_Spr.onRender();
    }
}
