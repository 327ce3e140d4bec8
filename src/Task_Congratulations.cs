/*
 * Plays the congratulations ending: it loads a type-specific image and a BGM, animates two logos
 * over a background, waits for input, shows a reward through DispResult, then fades out and
 * requests the UnlockAlert sequence. Loading is a phase machine in onLoad. After loading, onUpdate
 * runs three interpolators each frame, copies their values onto the logo sprites and steps the Run
 * state's phase machine. m_bInputWait links update and render: while it is set, holding Select,
 * Start, L or R hides the overlays in onRender. Resources are created in resource category 2 and
 * released by that category in onExit.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

public class Task_Congratulations : TaskBase
{
    public const float CONG_FADE_TIME = 1.5f; //エンディングのフェード全体時間
    public const float CONG_END_WAIT_TIME = 1.0f; //エンディングフェード後の待ち時間
    public const float APPEAR_TEXT_1_TIME = 1.0f; //大ロゴ出現時間
    public const float APPEAR_TEXT_1_WAIT_TIME = 2.0f; //大ロゴ出現後待ち時間
    public const float APPEAR_TEXT_2_TIME = 0.5f; //小ロゴ出現時間
    public const float APPEAR_TEXT_2_WAIT_TIME = 0.5f; //小ロゴ出現後の待ち時間

    SequenceMan m_ParentTask = null; //親タスク（自分を生成したタスク）

    enum State
    {
        Invalid = -1,

        Run,    //実行中
        End,    //終了

        Num,
    };
    public enum Type
    {
        Invalid = -1,

        Normal,     //通常
        SP,         //SP

        Num,
    };
    /// <summary>
    /// Starts Invalid, so onUpdate's switch does nothing until load phase 200 calls
    /// changeState(State.Run).
    /// </summary>
    State m_State = State.Invalid; //ステート
    Type m_Type = Type.Invalid; //実行するイベントのタイプ
    /// <summary>
    /// Step within the current state. Each stage is numbered in hundreds (100 fade, 200 logos, 300
    /// reward, 400 fade, 500 exit wait), with +1 sub-steps inside it.
    /// </summary>
    int m_Phase = 0; //フェーズ
    float m_Timer = 0.0f; //作業用タイマー

    //表示オブジェクト
    enum DispObjID
    {
        Invalid = -1,

        Spr_Bg = 0,     //背景
        Spr_Text_1,     //大ロゴ
        Spr_Text_2,     //小ロゴ

        Num,
    };
    /// <summary>
    /// Indexed by DispObjID. This array and the three interpolators are created in initSprite, so
    /// they stay null until load phase 200.
    /// </summary>
    DispObject[] m_DispObj = null;
    TelvefenInterpolate m_Impl_Scale = null; //ロゴを出現させるための補間
    TelvefenInterpolate m_Impl_Alpha1 = null; //ロゴを出現させるための補間
    TelvefenInterpolate m_Impl_Alpha2 = null; //ロゴを出現させるための補間
    /// <summary>
    /// Set while the player may respond. onRender reads it to decide whether held buttons may hide
    /// the overlays.
    /// </summary>
    bool m_bInputWait = false; //入力受付フラグ

    //=============================================
    //初期化を行うコンストラクタ
    //=============================================
    public Task_Congratulations(SequenceMan parent, Type type)
    {
        m_Type = type; //事後イベントのタイプをセット
        m_ParentTask = parent; //親タスクをセット
    }

    //=============================================
    //初期化処理
    //=============================================
    public override void onInit()
    {
        base.onInit();

        loadStart();
    }

    //=============================================
    //終了処理
    //=============================================
    public override void onExit()
    {
        exitSprite(); //スプライトの終了

        //リソースの一括破棄
        TelvefenSpriteMan.deleteSpriteListFromResCtg(2);
        // Category 2 matches the category passed when onLoad created the texture and sprite lists.
        TelvefenTextureMan.deleteTextureFromResCtg(2);
        TelvefenSoundMan.stopAll();
        TelvefenSoundMan.unloadBgmAll();

        base.onExit();
    }
    
    //=============================================
    //ロード処理
    //=============================================
    public override void onLoad()
    {
        //ロード中以外は即抜け
        if (isLoading() == false)
            return;

        base.onLoad();

        switch (m_LoadPhase)
        {
            case 0:
                {
                    // The Type value plus one picks the image: Normal (0) loads
                    // congratulations_01.png and SP (1) loads congratulations_02.png.
                    int idx = (int)m_Type + 1;
                    TelvefenTextureMan.createTextureFromFileName(2,
                                                            "/Application/res/drawable/congratulations_0" + idx + ".png", TextureFilterMode.Linear);
                    TelvefenSoundMan.loadBgm(BgmID.result_clear);

                    m_LoadPhase = 100;
                }
                break;

            // Polled on each load call until both the texture and the BGM report ready; until then
            // the phase stays 100.
            case 100:
                //テクスチャの読込が終わったら次ヘ
                if (TelvefenTextureMan.isReadyAll() == false || TelvefenSoundMan.isReadyBgm() == false)
                    break;

                //テクスチャが読み終わったらスプライトも用意しておく
                {
                    int idx = (int)m_Type + 1;
                    // Both sprite lists are built on the same texture. The background uses list 1
                    // and both logos use list 2.
                    TelvefenSpriteMan.createSpriteList(2,
                                                  SpriteListID.System_Congratulations_1, TelvefenSpriteList.Type.Normal, 
                                                  TelvefenTextureMan.getTexHandleFromFileName("/Application/res/drawable/congratulations_0" + idx + ".png"), 2);
                    TelvefenSpriteMan.createSpriteList(2,
                                                  SpriteListID.System_Congratulations_2, TelvefenSpriteList.Type.Normal,
                                                  TelvefenTextureMan.getTexHandleFromFileName("/Application/res/drawable/congratulations_0" + idx + ".png"), 2);
                }

                m_LoadPhase = 200;
                break;

            case 200:
                initSprite();
                // The screen starts fully covered by the All filter at alpha 1, with Low clear, so
                // Run phase 100 can reveal the scene with a fade.
                ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.Low, 0.0f);
                ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.All, 1.0f);
                
                //fin
                TelvefenSoundMan.playBgm(0, 1.0f, false);

                // Entering Run resets phase and timer. loadEnd follows on the next load call, at
                // phase 300.
                changeState(State.Run);

                m_LoadPhase = 300;
                break;

            case 300:
                loadEnd();
                break;
        }
    }

    //=============================================
    //更新処理
    //=============================================
    public override void onUpdate()
    {
        //各種補間の実行
        m_Impl_Scale.onUpdate();
        m_Impl_Alpha1.onUpdate();
        m_Impl_Alpha2.onUpdate();

        //補間パラメータのセット
        DispObject obj = null;
        obj = m_DispObj[(int)DispObjID.Spr_Text_1];
        if (obj != null)
        {
            obj.setPos(0, 96);
            // The scale comes from m_Impl_Scale, which starts at 4 in initSprite and shrinks to 1
            // in phase 200.
            obj.setScale(m_Impl_Scale.getValue());
            obj.setAlpha(m_Impl_Alpha1.getValue());
        }

        obj = m_DispObj[(int)DispObjID.Spr_Text_2];
        if (obj != null)
        {
            obj.setPos(0, 172);
            obj.setScale(1.0f);
            obj.setAlpha(m_Impl_Alpha2.getValue());
        }

        //ステートによって分岐
        switch (m_State)
        {
            // Only Run has per-frame work; End does nothing here.
            case State.Run: updateState_Run(); break;
        }
    }

    //=============================================
    //レンダリング
    //=============================================
    public override void onRender()
    {
        //表示全体の表示フラグ
        bool bDispFlag = true;
        // With input wait off, the overlays are always shown.
        if (m_bInputWait)
        {
            // Uses isOn, the held state, so the overlays stay hidden only while a button is held
            // and reappear on release.
            if (TelvefenVirtualPad.isOn(BtnID.Select) || TelvefenVirtualPad.isOn(BtnID.Start) ||
                TelvefenVirtualPad.isOn(BtnID.L) || TelvefenVirtualPad.isOn(BtnID.R))
            {
                bDispFlag = false;
            }
        }
        m_DispObj[(int)DispObjID.Spr_Text_1].setVisible(bDispFlag);
        m_DispObj[(int)DispObjID.Spr_Text_2].setVisible(bDispFlag);
        // The DispResult, ScreenFilter and MessageWindow singletons are hidden too, leaving only
        // the background sprite visible.
        DispResult.getInstance().setVisible(bDispFlag);
        ScreenFilter.getInstance().setVisible(bDispFlag);
        MessageWindow.getInstance().setVisible(bDispFlag);


        //==スプライトの描画
        for (int i = 0; i < m_DispObj.Length; i++)
        {
            // Draws in DispObjID order: background, big logo, then small logo.
            m_DispObj[i].onRender();
        }
    }

    //=============================================
    //バーチャルパッドのセットアップ
    //=============================================
    private void setupVirtualPad()
    {
        //デバッグ描画フラグを立てる
        TelvefenVirtualPad.setDebugDrawFlagAll(true);
    }

    //--------------------------------------------------
    //スプライトの初期化
    //--------------------------------------------------
    private void initSprite()
    {
        //==各種変数の初期化
        m_DispObj = new DispObject[(int)DispObjID.Num];
        for (int i = 0; i < m_DispObj.Length; i++)
            m_DispObj[i] = new DispObject();


        //==スプライト
        m_DispObj[(int)DispObjID.Spr_Bg].onInit_Sprite(SpriteListID.System_Congratulations_1, 749, 0, 0);
        m_DispObj[(int)DispObjID.Spr_Text_1].onInit_Sprite(SpriteListID.System_Congratulations_2, 750, 480, 0);
        m_DispObj[(int)DispObjID.Spr_Text_2].onInit_Sprite(SpriteListID.System_Congratulations_2, 751, 480, 0);

        m_Impl_Scale = new TelvefenInterpolate();
        // The big logo begins at scale 4; phase 200 starts the scale interpolation from this
        // value.
        m_Impl_Scale.setValue(4);
        m_Impl_Alpha1 = new TelvefenInterpolate();
        m_Impl_Alpha1.setValue(0);
        m_Impl_Alpha2 = new TelvefenInterpolate();
        m_Impl_Alpha2.setValue(0);
    }

    //--------------------------------------------------
    //スプライトの終了
    //--------------------------------------------------
    void exitSprite()
    {
        // The null check lets onExit run even when loading never reached initSprite.
        if (m_DispObj != null)
        {
            for (int i = 0; i < m_DispObj.Length; i++)
            {
                m_DispObj[i].onExit();
                m_DispObj[i] = null;
            }
            m_DispObj = null;
        }
    }
    
    //=============================================
    //ステートを変更
    //=============================================
    private void changeState(State state)
    {
        // Resets phase and timer so each state begins at phase 0 with no leftover countdown.
        m_State = state;
        m_Phase = 0;
        m_Timer = 0.0f;
    }

    //=============================================
    //ステート「実行中」の更新処理
    //=============================================
    private void updateState_Run()
    {
        // Frame time in seconds, used to count m_Timer down in the waiting phases.
        float addDelta = TelvefenSystem.getFrameTimeF(); //加算値：タイマー

        switch (m_Phase)
        {
            //フェードインのセット
            case 0:
                m_Phase = 100;
                break;

            //フェードイン
            case 100:
                // Fades the All filter, set to alpha 1 during load, over CONG_FADE_TIME (1.5 s);
                // phase 101 waits for it.
                ScreenFilter.getInstance().startFadeOut_Time(ScreenFilter.Type.All, CONG_FADE_TIME);
                m_Phase++;
                break;

            case 101:
                if (ScreenFilter.getInstance().isEndAll() == false)
                    break;
                m_Phase = 200; 
                break;

            //ロゴフェードイン
            case 200:
                // The four-argument start continues from the current value, so the scale goes from
                // 4 to 1 over 1 s with accelerating motion (acc -6, giving 4 - 6×0.25/2 = 3.25 at
                // 0.5 s). Alpha rises linearly from 0 to 1 over the same second.
                m_Impl_Scale.start(TelvefenInterpolate.Type.Accelerate, 0, 1.0f, 1);
                m_Impl_Alpha1.start(TelvefenInterpolate.Type.Normal, 0, 1.0f, 1);

                m_Phase++;
                break;

            //ロゴ表示中
            case 201:
                if (m_Impl_Scale.isEnd() == false || m_Impl_Alpha1.isEnd() == false)
                    break;

                // Holds the big logo on screen for 2 s before the small logo appears.
                m_Timer = 2.0f;

                m_Phase++;
                break;

            //ロゴ表示後待機
            case 202:
                // The phase advances on the first frame the timer reaches 0 or below; any
                // overshoot is dropped.
                m_Timer -= addDelta;
                if (m_Timer > 0)
                    break;

                m_bInputWait = true; //入力受付開始
                // Fades the small logo from its current 0 to 1 over 0.5 s.
                m_Impl_Alpha2.start(TelvefenInterpolate.Type.Normal, 0, 0.5f, 1.0f);
                m_Phase++;
                break;

            case 203:
                if (m_Impl_Alpha2.isEnd() == false)
                    break;
                m_Timer = 0.5f;

                m_Phase++;
                break;

            case 204:
                m_Timer -= addDelta;
                if (m_Timer > 0)
                    break;
                m_bInputWait = true; //入力受付開始

                m_Phase++;
                break;

            //ボタンが押されたらフェードアウト
            case 205:
                // Stays here until isInput sees Enter, Back or a touch trigger.
                if (isInput() == false)
                    break;

                m_bInputWait = false; //入力受付終了
                m_Phase = 300; 
                break;

            //フェードアウトのセット
            case 300:
                // Starts a fade on the Low filter; phase 301 waits on isEndAll before showing the
                // reward.
                ScreenFilter.getInstance().startFade_Time(ScreenFilter.Type.Low, 0, 0.2f, 0.5f);
                m_Phase++;
                break;

            //フェードINのセット（獲得SP表示）
            case 301:
                if (ScreenFilter.getInstance().isEndAll() == false)
                    break;

                {
                    // The shared work item is cleared first. For Normal and SP it is replaced by
                    // that type's reward item; any other type passes the cleared work item.
                    ItemData data = ItemData.getWork();
                    data.clear();
                    switch (m_Type)
                    {
                        case Type.Normal:
                            data = ItemUtility.getCongratulations1RewardItem();
                            break;
                        case Type.SP:
                            data = ItemUtility.getCongratulations2RewardItem();
                            break;
                    }
                    DispResult result = DispResult.getInstance();
                    result.startCongratulations(data);
                }

                // Input wait is on again while the reward shows, so holding the hide buttons also
                // works over DispResult.
                m_bInputWait = true; //入力受付開始

                m_Phase++;
                break;

            //獲得SP表示終了待ち
            case 302:
                // DispResult runs the reward display itself; this phase only waits for it to
                // report isEnd.
                if (DispResult.getInstance().isEnd() == false)
                    break;

                m_bInputWait = false; //入力受付終了

                m_Phase = 400;
                break;
                
            //フェードイン
            case 400:
                // Covers the screen again with the All filter over 1.5 s while all sound fades out
                // over the same time.
                ScreenFilter.getInstance().startFadeIn_Time(ScreenFilter.Type.All, CONG_FADE_TIME);
                TelvefenSoundMan.stopAll(CONG_FADE_TIME);

                m_Phase++;
                break;

            case 401:
                if (ScreenFilter.getInstance().isEndAll() == false)
                    break;

                m_Phase = 500;
                break;

            //しばしの待機
            case 500:
                m_Timer = CONG_END_WAIT_TIME;

                m_Phase++;
                break;

            case 501:
                m_Timer -= addDelta;
                if (m_Timer <= 0)
                {
                    // The event type is passed as the UnlockAlert parameter, and then end() is
                    // called.
                    m_ParentTask.setNextSequence(SequenceID.UnlockAlert, (int)m_Type);

                    //終了
                    end();
                }
                break;
        }
    }

    //=============================================
    //ボタン入力されたか
    //=============================================
    private bool isInput()
    {
        // True when Enter or Back is triggered, or when TelvefenTouch reports a trigger on this
        // frame.
        if (TelvefenVirtualPad.isTrigger(BtnID.Enter) || TelvefenVirtualPad.isTrigger(BtnID.Back) ||
            TelvefenTouch.isTrigger())
        {
            return true;
        }
        return false;
    } 
}
