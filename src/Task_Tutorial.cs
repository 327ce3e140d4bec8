/*
 * Runs the tutorial script with a character sprite that the script can slide aside. onLoad sets up
 * the virtual pad and the sprite, waits until load time reaches 0.1, covers the screen with the
 * All filter and loads the tutorial script into the shared ScriptEngine. onUpdate treats two
 * script event values as one-shot move requests for the sprite. When the script ends, onUpdate
 * sets a stage and difficulty and asks the parent for the main game.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

public class Task_Tutorial : TaskBase
{
    public const float TUTORIAL_FADE_TIME = 0.5f; //各種フェード時間

    SequenceMan m_ParentTask = null; //親タスク（自分を生成したタスク）

    //表示オブジェクト
    enum DispObjID
    {
        Invalid = -1,
        Spr_Chara = 0,

        Num,
    };
    /// <summary>
    /// Holds one entry, the character sprite; it stays null until load phase 0 runs initSprite.
    /// </summary>
    DispObject[] m_DispObj = null;
    TelvefenInterpolate m_Itpl_PosX = null; //X位置を補間するため

    class BtnAssign
    {
        public const int Return     = 13;
    }

    //=============================================
    //初期化を行うコンストラクタ
    //=============================================
    public Task_Tutorial(SequenceMan parent)
    {
        m_ParentTask = parent;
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
            //テクスチャ等読み込み開始
            case 0:
                //バーチャルパッドのセットアップ
                setupVirtualPad();

                //スプライトの初期化
                initSprite();

                // Moves straight to phase 300, which finishes loading once the load time allows
                // it.
                m_LoadPhase = 300;
                break;
                
            //画面フェードイン開始
            case 300:
                // Each load call before getLoadTime reaches 0.1 leaves the phase at 300.
                if (getLoadTime() >= 0.1f)
                {
                    //画面フェードの値を入れておく
                    ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.Low, 0.0f);
                    // The screen starts fully covered by the All filter at alpha 1, with Low
                    // clear.
                    ScreenFilter.getInstance().setAlpha(ScreenFilter.Type.All, 1.0f);

                    //fin
                    ScriptEngine scr = ScriptEngine.getInstance();

                    // The ScriptEngine singleton is shared; onUpdate polls its event values and
                    // its end state.
                    scr.load("db_event_data_Tutorial.idb");

                    loadEnd();
                }
                break;
        }
    }

    //=============================================
    //更新処理
    //=============================================
    public override void onUpdate()
    {
        base.onUpdate();
        m_Itpl_PosX.onUpdate();
        // X comes from the interpolator on every update; Y stays 0.
        m_DispObj[0].setPos(m_Itpl_PosX.getValue(), 0);

        ScriptEngine scr = ScriptEngine.getInstance();

        // Event value 0 requests a slide to X -186 over 0.25 s from the current X. Resetting it to
        // 0 makes each request start the slide only once.
        if (scr.getEventValue(0) != 0)
        {
            m_Itpl_PosX.start(TelvefenInterpolate.Type.Normal,    0, 0.25f, -186.0f);
            scr.setEventValue(0, 0);
        }
        if (scr.getEventValue(1) != 0)
        {
            // Event value 1 slides back to 0. If both values are set in the same update, this
            // start runs second and wins, beginning from the current value because no update has
            // run in between.
            m_Itpl_PosX.start(TelvefenInterpolate.Type.Normal,    0, 0.25f, 0);
            scr.setEventValue(1, 0);
        }

        // Runs when the script reports ended: after the defaults are set, MainGame is requested
        // with parameter 0 and end() is called.
        if (scr.isEnd())
        {
            //ステージ情報が無効な可能性があるため「通常」をセットしておく
            PlayData.setStageID(StageID.S1A1);
            PlayData.setDifficultyType(DifficultyType.Normal);

            //メインゲームへ
            m_ParentTask.setNextSequence(SequenceID.MainGame, 0);

            //終了
            end();
        }
    }

    //=============================================
    //レンダリング
    //=============================================
    public override void onRender()
    {
        base.onRender();

        //==スプライトの描画
        for (int i = 0; i < m_DispObj.Length; i++)
        {
            m_DispObj[i].onRender();
        }
    }

    //=============================================
    //バーチャルパッドのセットアップ
    //=============================================
    private void setupVirtualPad()
    {
        TelvefenSystem.getResolution(ResolutionType.Application);

        //バーチャルパッドの登録情報を初期化
        TelvefenVirtualPad.clearButtonDataAll();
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
        m_DispObj[(int)DispObjID.Spr_Chara].onInit_Sprite(SpriteListID.System_Interface_High_1, 781, 480, 96);

        m_Itpl_PosX = new TelvefenInterpolate();
        // Starts at 0, the resting X; event 0 moves the sprite to -186 and event 1 moves it back.
        m_Itpl_PosX.setValue(0);
    }

    //--------------------------------------------------
    //スプライトの終了
    //--------------------------------------------------
    void exitSprite()
    {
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
