/*
 * Holds per-button input state as public fields with no logic: a touch ID, input flags, timers and
 * counters for hold, repeat and continuous input, an optional box or circle area, and a debug-draw
 * switch.
 */
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;


public class ButtonData
{
    public int m_TouchID = -1;
    public int m_InputState = 0x00;         // 入力状態フラグ
    public bool m_bValid = true;            // 処理有効フラグ
    public bool m_bSet = false;             // Touchデータの更新が行われたか示すフラグ(入力なし状態を示す場合に何らかの値を入れる必要なため)
    public float m_OnTimer = 0.0f;          // ON判定用のカウンタ
    public float m_OnTimerPrev = 0.0f;      // 前回のON判定用のカウンタ(時間経過判定に使う)
    public float m_OnRepeatTimer = 0.0f;    // ONのリピート判定用のカウンタ
    public bool m_bOnRepeat = false;        // ONのリピート判定用フラグ
    public int m_ContinuousCount = 0;       // 連続入力のカウンタ
    public float m_ContinuousTimer = 0.0f;      // 連続入力成立用の時間消費タイムカウンタ
    public float m_ContinuousValidTimer = 0.0f; // 連続入力の有効時間
    public bool m_bContinuousInput = false; // 連続入力時の入力情報保持フラグ
    /// <summary>
    /// Both area fields start null, so a button can carry a box, a circle, both or neither.
    /// </summary>
    public TelvefenBox m_Area_Box = null;        // 管轄エリア設定用。四角判定
    public TelvefenCircle m_Area_Circle = null;  // 管轄エリア設定用。円判定
    public bool m_bDebugDraw = true;        // デバッグ描画有効フラグ
}
