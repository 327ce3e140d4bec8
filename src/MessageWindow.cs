/*
 * A message window shared through a static instance. onInit registers the instance and builds its
 * sprites, animations, panels and fonts. Callers set layout and text with setInfo, setAlert,
 * setSystemAlert or the setters, then call open. onUpdate then runs the states: Open (width grows,
 * then height, then the text fades in), Wait (text appears character by character, then waits for
 * time or input), Close or WaitClose, and finally End, where clear() resets layout, text and
 * flags. onRender draws with either the normal set of resources or the system-alert set, chosen by
 * m_bSystemAlert.
 */
using Sce.PlayStation.Core;
using System;

public class MessageWindow
{
	public enum State {
		Invalid = -1,
		End,
		Open,
		Close,
		Wait,
		WaitClose,

		Num
	}

	public enum SprID {
		Invalid = -1,
		Face,

		Num
	}

	public enum AnimID {
		Invalid = -1,
		SkipIcon,
		SkipIcon_Alert,

		Num
	}

	public enum FontID {
		Invalid = -1,
		Main,
		Alert,

		Num
	}

	public enum PanelID {
		Invalid = -1,
		Main,
		Face,
		Alert,

		Num
	}

	public const float DEFAULT_X = 200.0f;
	public const float DEFAULT_Y = 384.0f;
	public const float DEFAULT_W = 560.0f;
	public const float DEFAULT_H = 116.0f;
	public const float DEFAULT_TEXT_SPEED = 0.03f;
	/// <summary>
	/// Used as the wait limits when setWaitTime was not called since the last open.
	/// </summary>
	private const float DEFAULT_WAIT_TIME_MIN = 0.5f;
	private const float DEFAULT_WAIT_TIME_MAX = 5.0f;
	/// <summary>
	/// Padding added on each side of the measured text, and also used as the text inset.
	/// </summary>
	private const float BLANK_W = 8.0f;
	private const float BLANK_H = 8.0f;

	/// <summary>
	/// The step inside Open or Close. changeState resets it to 0 on every transition.
	/// </summary>
	private int m_Phase;

	private State m_State = State.Invalid;
	private TelvefenSpriteChildSimple[] m_Spr;
	private Animation[] m_Anim;
	private Panel[] m_Panel;
	private TelvefenFontObject[] m_Font;

	private Vector2 m_Pos = new Vector2();
	private Vector2 m_PosOffset = new Vector2();
	private Vector2 m_PosOffsetText = new Vector2();
	private Vector2 m_Size = new Vector2();
	private TelvefenFade m_FadeSizeW = new TelvefenFade();
	private TelvefenFade m_FadeSizeH = new TelvefenFade();
	private TelvefenFade m_FadeTextAlpha = new TelvefenFade();
	/// <summary>
	/// setSize resets both of these to 0.05 s.
	/// </summary>
	private float m_FadeTimeW;
	private float m_FadeTimeH;

	/// <summary>
	/// Seconds since the current state began. It is reset only in changeState, so in Wait it also
	/// counts the time spent revealing text.
	/// </summary>
	private float m_WaitTimer;
	/// <summary>
	/// A negative minimum turns off the minimum check in isEnableSkip, but in onUpdate it also
	/// blocks leaving Wait altogether. A negative maximum turns off automatic advance.
	/// </summary>
	private float m_WaitTimeMin;
	private float m_WaitTimeMax;

	private bool m_bEnableSkip = true;
	private bool m_bAutoClose = true;
	private bool m_bEnableHoldSkip = true;
	/// <summary>
	/// One-time flags. changeState(Open) reads them and then clears them, so custom wait times and
	/// text offsets last for a single open.
	/// </summary>
	private bool m_bSetWaitTime;
	private bool m_bSetPosOffset;

	/// <summary>
	/// Seconds per revealed character. Zero shows the whole text at once.
	/// </summary>
	private float m_TextSpeed;
	private float m_TextTimer;
	private float m_TextWaitTime;
	/// <summary>
	/// The number of characters shown so far. It is passed to font.onRender and stops at
	/// m_CharaNum.
	/// </summary>
	private int m_CharaCount;
	private int m_CharaNum;

	/// <summary>
	/// Set by onInit and cleared by onExit, so getInstance returns null before init and after exit.
	/// </summary>
	private static MessageWindow s_Instance = null;

	private static Vector2 s_Work_Size1 = new Vector2();

	/// <summary>
	/// Set only by setSystemAlert and cleared by clear(). Every method that picks a font, panel or
	/// animation checks this flag.
	/// </summary>
	private bool m_bSystemAlert;

	private bool m_bVisible = true;

	public MessageWindow()
	{
	}

	public void onInit()
	{
		s_Instance = this;

		m_State = State.End;

		m_Spr = new TelvefenSpriteChildSimple[(int)SprID.Num];
		for(int i = 0; i < (int)SprID.Num; i++) {
			// The face sprite starts hidden. Only setFace with an ID other than -1 makes it
			// visible.
			m_Spr[i] = TelvefenSpriteMan.getUsableChildSimpleFromSpriteListID(SpriteListID.System_Interface_High_2);
			m_Spr[i].setVisible(false);
		}

		m_Anim = new Animation[(int)AnimID.Num];
		for(int i = 0; i < (int)AnimID.Num; i++) {
			m_Anim[i] = new Animation();
		}
		m_Anim[(int)AnimID.SkipIcon].onInit(SpriteListID.System_Interface_High_2);
		m_Anim[(int)AnimID.SkipIcon].changeAnim(266);
		m_Anim[(int)AnimID.SkipIcon_Alert].onInit(SpriteListID.System_SystemAlert_Spr_2);
		m_Anim[(int)AnimID.SkipIcon_Alert].changeAnim(266);

		m_Panel = new Panel[(int)PanelID.Num];
		for(int i = 0; i < (int)PanelID.Num; i++) {
			m_Panel[i] = new Panel();
		}
		m_Panel[(int)PanelID.Main].onInit(Panel.Type.MessageWindow, SpriteListID.System_Interface_High_2);
		m_Panel[(int)PanelID.Face].onInit(Panel.Type.CommonPanelA, SpriteListID.System_Interface_High_2);
		m_Panel[(int)PanelID.Alert].onInit(Panel.Type.MessageWindow, SpriteListID.System_SystemAlert_Spr_1);

		m_Font = new TelvefenFontObject[(int)FontID.Num];
		// Each mode has its own font object, so setting alert text leaves the main font's text as
		// it was.
		for(int i = 0; i < (int)FontID.Num; i++) {
			m_Font[i] = new TelvefenFontObject();
			m_Font[i].onInit(FontType.S22);
			m_Font[i].setProportionalFlag(true);
		}

		// With zero sizes and zero text alpha, onRender draws nothing until Open changes them.
		m_FadeSizeW.setValue1(0.0f);
		m_FadeSizeH.setValue1(0.0f);
		m_FadeTextAlpha.setValue1(0.0f);
	}

	public void onExit()
	{
		s_Instance = null;

		for(int i = 0; i < (int)SprID.Num; i++) {
			m_Spr[i].onDestroy();
			m_Spr[i] = null;
		}
		m_Spr = null;

		for(int i = 0; i < (int)AnimID.Num; i++) {
			m_Anim[i].onExit();
			m_Anim[i] = null;
		}
		m_Anim = null;

		for(int i = 0; i < (int)PanelID.Num; i++) {
			m_Panel[i].onExit();
			m_Panel[i] = null;
		}
		m_Panel = null;

		for(int i = 0; i < (int)FontID.Num; i++) {
			m_Font[i].onExit();
			m_Font[i] = null;
		}
		m_Font = null;
	}

	public void onUpdate()
	{
		// In End, not even the animations advance.
		if(isEnd() == true) {
			return ;
		}

		for(int i = 0; i < (int)AnimID.Num; i++) {
			m_Anim[i].onUpdate();
		}

		// The fades are stepped before the state logic, so a fade started in this frame first
		// moves in the next one.
		m_FadeSizeW.onUpdate();
		m_FadeSizeH.onUpdate();
		m_FadeTextAlpha.onUpdate();

		switch(m_State) {
			case State.Open:
				switch(m_Phase)
				{
					case 0:
						// Width grows first. changeState(Open) set it to 0 and the height to 12,
						// so the window opens as a thin strip that then grows tall.
						m_FadeSizeW.startFade_Time1(m_FadeTimeW, m_Size.X);
						m_Phase++;
						break;
					case 1:
						if(m_FadeSizeW.isEnd() == false) {
							break;
						}

						m_FadeSizeH.startFade_Time1(m_FadeTimeH, m_Size.Y);
						m_Phase++;
						break;
					case 2:
						if(m_FadeSizeH.isEnd() == false) {
							break;
						}

						// The text, face and skip icon all share this 0.1 s alpha fade.
						m_FadeTextAlpha.startFade_Time1(0.1f, 1.0f);
						m_Phase++;
						break;
					case 3:
						if(m_FadeTextAlpha.isEnd() == false) {
							break;
						}

						changeState(State.Wait);
						break;
				}
				break;
			case State.Close:
				switch(m_Phase)
				{
					case 0:
						// Closing runs the opening in reverse: text fades out, height shrinks to
						// 12, width shrinks to 0, then End.
						m_FadeTextAlpha.startFade_Time1(0.1f, 0.0f);
						m_Phase++;
						break;
					case 1:
						if(m_FadeTextAlpha.isEnd() == false) {
							break;
						}

						m_FadeSizeH.startFade_Time1(m_FadeTimeH, 12.0f);
						m_Phase++;
						break;
					case 2:
						if(m_FadeSizeH.isEnd() == false) {
							break;
						}

						m_FadeSizeW.startFade_Time1(m_FadeTimeW, 0.0f);
						m_Phase++;
						break;
					case 3:
						if(m_FadeSizeW.isEnd() == false) {
							break;
						}

						changeState(State.End);
						break;
				}
				break;
			case State.Wait: {
				float timerAddOn = TelvefenSystem.getFrameTimeF();

				m_WaitTimer += timerAddOn;

				if(m_CharaCount < m_CharaNum) {
					bool b = false;

					// During the reveal only the minimum wait is checked. Input before
					// m_WaitTimeMin is ignored, and input after it shows the full text at once.
					if(isEnableSkip(false) == true && isInput() == true) {
						b = true;
					}

					m_TextTimer += timerAddOn;

					while(true) {
						if(m_CharaCount >= m_CharaNum) {
							b = true;
							break;
						}

						if(m_TextTimer < m_TextWaitTime) {
							break;
						}

						// The timer is set back to zero after each character, so with a
						// per-character wait above zero at most one character appears per frame
						// and any extra time is lost. A wait of zero keeps the loop going until
						// all characters are shown.
						m_TextTimer = 0.0f;
						m_CharaCount++;

						setTextWaitTime();
					}

					if(b == true) {
						m_CharaCount = m_CharaNum;
						m_TextTimer = 0.0f;
					}
				}
				else {
					// Because m_WaitTimer has counted since Wait began, a reveal that took 0.8 s
					// with a 0.5 s minimum lets input close the window at once.
					if(m_WaitTimeMin >= 0.0f && m_WaitTimer >= m_WaitTimeMin) {
						bool b = false;

						// setSystemAlert sets the maximum to -1, so that window closes only on
						// input.
						if(m_WaitTimeMax >= 0.0f && m_WaitTimer >= m_WaitTimeMax) {
							b = true;
						}
						if(isEnableSkip(true) == true && isInput() == true) {
							b = true;
						}

						if(b == true) {
							if(m_bAutoClose == true) {
								changeState(State.Close);
							}
							else {
								// WaitClose does nothing in onUpdate. The caller must call close()
								// or changeText to move on.
								changeState(State.WaitClose);
							}
						}
					}
				}
			}break;
		}
	}

	public void onRender()
	{
		if(m_bVisible == false) {
			return ;
		}
		if(isEnd() == true) {
			return ;
		}

		Animation anim;
		Panel panel;
		TelvefenFontObject font;
		if(m_bSystemAlert == false) {
			anim = m_Anim[(int)AnimID.SkipIcon];
			panel = m_Panel[(int)PanelID.Main];
			font = m_Font[(int)FontID.Main];
			// The font's sprite list is set on every render, which matches the font to the chosen
			// mode.
			font.setSpriteListID(SpriteListID.System_Font24_High_2);
		}
		else {
			anim = m_Anim[(int)AnimID.SkipIcon_Alert];
			panel = m_Panel[(int)PanelID.Alert];
			font = m_Font[(int)FontID.Alert];
			font.setSpriteListID(SpriteListID.System_SystemAlert_Font24);
		}

		// Nothing is drawn while either size is zero, as at the start of Open and the end of
		// Close.
		if(m_FadeSizeW.getValue(0) > 0.0f && m_FadeSizeH.getValue(0) > 0.0f) {
			float w = m_FadeSizeW.getValue(0);
			float h = m_FadeSizeH.getValue(0);

			// Keeps the growing panel centered inside its final size. With m_Size.X 560 and w 280,
			// x moves in by 140.
			float x = m_Pos.X + m_PosOffset.X + (((m_Size.X - w)) * 0.5f);
			float y = m_Pos.Y + m_PosOffset.Y + (((m_Size.Y - h)) * 0.5f);

			panel.setPos(x, y);
			panel.setSize(w, h);
			panel.onRender();
		}

		// The face panel is fixed at 104 by 104 with a 6-pixel inset, and it fades with the text.
		if(m_Spr[(int)SprID.Face].isVisible() == true) {
			m_Panel[(int)PanelID.Face].setPos(m_Pos.X + m_PosOffset.X + 6.0f, m_Pos.Y + m_PosOffset.Y + 6.0f);
			m_Panel[(int)PanelID.Face].setSize(104.0f, 104.0f);
			m_Panel[(int)PanelID.Face].setAlpha(m_FadeTextAlpha.getValue(0));
			m_Panel[(int)PanelID.Face].onRender();
		}

		if(m_FadeTextAlpha.getValue(0) > 0.0f) {
			float x = m_Pos.X + m_PosOffsetText.X;
			float y = m_Pos.Y + m_PosOffsetText.Y;
			float d = m_FadeTextAlpha.getValue(0);
			font.setPos(x, y);
			font.setAlpha(d);
			font.onRender(m_CharaCount);
		}

		if(m_FadeTextAlpha.getValue(0) > 0.0f) {
			TelvefenSpriteChildSimple spr = m_Spr[(int)SprID.Face];
			spr.setPos(m_Pos.X + m_PosOffset.X + BLANK_W + 2.0f, m_Pos.Y + m_PosOffset.Y + BLANK_H + 2.0f);
			spr.setAlpha(m_FadeTextAlpha.getValue(0));
			spr.onRender();
		}

		// isEnableSkip(true) shows the icon only after the text is fully shown and the minimum
		// wait has passed. It sits 4 pixels right of the window, 24 pixels above its bottom edge.
		if(isEnableSkip(true) == true) {
			anim.setPos(m_Pos.X + m_PosOffset.X + m_Size.X + 4.0f, m_Pos.Y + m_PosOffset.Y + m_Size.Y - 24.0f, 0.0f);
			anim.setAlpha(m_FadeTextAlpha.getValue(0));
			anim.onRender();
		}
	}

	public void open()
	{
		changeState(State.Open);
	}
	
	public void close()
	{
		changeState(State.Close);
	}

	public void changeText(string text)
	{
		setText(text);
		// Goes back to Wait without resizing, so new text appears inside the window that is
		// already open.
		changeState(State.Wait);
	}

	public static MessageWindow getInstance()
	{
		return(s_Instance);
	}

	public void setInfo(float x, float y, string str, bool bCenteringW)
	{
		Vector2 size = s_Work_Size1;
		TelvefenFontObject font = ((m_bSystemAlert == false) ? m_Font[(int)FontID.Main] : m_Font[(int)FontID.Alert]);

		// Text measured at scale 1.0 and padded on each side. Example: 300 by 22 text gives a 316
		// by 38 window.
		font.getStringSize(ref size, 1.0f, str);

		size.X += BLANK_W * 2.0f;
		size.Y += BLANK_H * 2.0f;

		setSize(size.X, size.Y);

		setPos(x, y);

		if(bCenteringW == true) {
			// When centered, the window is shifted left by half its width, so x becomes its
			// horizontal center. In the example the shift is -158.
			m_PosOffset.X = -size.X * 0.5f;
		}
		else {
			m_PosOffset.X = 0.0f;
		}

		m_PosOffset.Y = 0.0f;

		// Without centering the text offset is not set here, so open falls back to its default
		// inset.
		if(bCenteringW == true) {
			setTextOffset(0.0f, BLANK_H);
		}

		setCenteringW(bCenteringW);

		setText(str);
	}

	public void setAlert(float x, float y, string str)
	{
		setFace(-1);
		setInfo(x, y, str, true);
		setEnableHoldSkipFlag(false);
	}

	public void setAlert(string str)
	{
		setAlert(480.0f, 272.0f, str);
	}

	public void setSystemAlert(string str)
	{
		// The flag must be set before setInfo, because setInfo measures and stores the text with
		// the font this flag selects.
		m_bSystemAlert = true;
		setFace(-1);
		setInfo(480.0f, 272.0f, str, true);
		setWaitTime(1.0f, -1.0f);
		setEnableHoldSkipFlag(false);
		setAutoCloseFlag(false);
	}

	public void setPos(float x, float y)
	{
		m_Pos.X = x;
		m_Pos.Y = y;
	}

	public void setTextOffset(float x, float y)
	{
		m_PosOffsetText.X = x;
		m_PosOffsetText.Y = y;
		m_bSetPosOffset = true;
	}

	public void setSize(float w, float h)
	{
		m_Size.X = w;
		m_Size.Y = h;
		m_FadeTimeW = 0.05f;
		m_FadeTimeH = 0.05f;
	}

	public void setText(string str)
	{
		TelvefenFontObject font = ((m_bSystemAlert == false) ? m_Font[(int)FontID.Main] : m_Font[(int)FontID.Alert]);
		font.setText(str);
		// The character count comes from the font, not from string.Length.
		m_CharaNum = font.getFont().getCharaNum(str);
	}

	public void setFace(int sd_id)
	{
		bool bFlag = (sd_id != -1);

		if(bFlag == true) {
			m_Spr[(int)SprID.Face].setFromSpriteDataID(sd_id);
		}
		m_Spr[(int)SprID.Face].setVisible(bFlag);
	}

	public void setTextSpeed(float speed)
	{
		// English halves the per-character time, so 0.03 becomes 0.015. Other languages keep the
		// given speed.
		switch(ConfigData.getLanguageID()) {
			case LanguageID.jp:
				speed *= 1.0f;
				break;
			case LanguageID.en:
				speed *= 0.5f;
				break;
		}

		// clear() sets this back to 0 at End, so each message needs its own call or it is shown
		// all at once.
		m_TextSpeed = speed;
	}

	public void setCenteringW(bool bFlag)
	{
		TelvefenFontObject font = ((m_bSystemAlert == false) ? m_Font[(int)FontID.Main] : m_Font[(int)FontID.Alert]);
		font.setCenteringW(bFlag);
	}

	public void setEnableSkip(bool bFlag)
	{
		m_bEnableSkip = bFlag;
	}

	public void setAutoCloseFlag(bool bFlag)
	{
		m_bAutoClose = bFlag;
	}

	public void setEnableHoldSkipFlag(bool bFlag)
	{
		m_bEnableHoldSkip = bFlag;
	}

	public void setWaitTime(float min, float max)
	{
		m_WaitTimeMin = min;
		m_WaitTimeMax = max;
		m_bSetWaitTime = true;
	}

	public void setVisible(bool bVisible)
	{
		m_bVisible = bVisible;
	}

	public bool isEnd()
	{
		return(m_State == State.End);
	}

	public bool isWait()
	{
		return(m_State == State.Wait);
	}

	public bool isWaitClose()
	{
		return(m_State == State.WaitClose);
	}

	private void changeState(State state)
	{
		switch(state)
		{
			case State.End:
				clear();
				break;
			case State.Open:
				m_FadeSizeW.setValue1(0.0f);
				m_FadeSizeH.setValue1(12.0f);
				m_FadeTextAlpha.setValue1(0.0f);

				if(m_bSetPosOffset == false) {
					if(m_Spr[(int)SprID.Face].isVisible() == true) {
						// DEFAULT_H (116) is used as the horizontal text offset, which places the
						// text past the face panel (6 + 104).
						setTextOffset(DEFAULT_H, BLANK_H);
					}
					else {
						setTextOffset(BLANK_W, BLANK_H);
					}
				}
				m_bSetPosOffset = false;

				if(m_bSetWaitTime == false) {
					m_WaitTimeMin = DEFAULT_WAIT_TIME_MIN;
					m_WaitTimeMax = DEFAULT_WAIT_TIME_MAX;
				}
				m_bSetWaitTime = false;

				setTextWaitTime();

				m_bVisible = true;
				break;
			case State.Close:
				// Close always starts from full size and full text alpha, so closing during Open
				// jumps to the opened state first.
				m_FadeSizeW.setValue1(m_Size.X);
				m_FadeSizeH.setValue1(m_Size.Y);
				m_FadeTextAlpha.setValue1(1.0f);
				break;
			case State.Wait:
				if(m_TextSpeed == 0.0f) {
					m_CharaCount = m_CharaNum;
				}
				else {
					m_CharaCount = 0;
				}
				break;
			case State.WaitClose:
				break;
		}
		m_State = state;
		m_Phase = 0;
		m_WaitTimer = 0.0f;
	}

	private void clear()
	{
		m_Pos.X = 0.0f;
		m_Pos.Y = 0.0f;
		m_PosOffset.X = 0.0f;
		m_PosOffset.Y = 0.0f;
		m_PosOffsetText.X = 0.0f;
		m_PosOffsetText.Y = 0.0f;
		m_Size.X = 0.0f;
		m_Size.Y = 0.0f;

		for(int i = 0; i < (int)FontID.Num; i++) {
			m_Font[i].clear();
		}

		m_TextSpeed = 0.0f;
		m_TextTimer = 0.0f;
		m_TextWaitTime = 0.0f;
		m_CharaCount = 0;
		m_CharaNum = 0;

		// Skip, auto-close and hold-skip go back to enabled. m_bVisible and the two one-time flags
		// are not changed here.
		m_bEnableSkip = true;
		m_bAutoClose = true;
		m_bEnableHoldSkip = true;

		m_bSystemAlert = false;
	}

	private bool isInput()
	{
		// A single tap or press of Enter or Back always counts as input.
		if(TelvefenTouch.isTrigger() == true) {
			return(true);
		}

		if(TelvefenVirtualPad.isTrigger(BtnID.Enter) == true) {
			return(true);
		}

		if(TelvefenVirtualPad.isTrigger(BtnID.Back) == true) {
			return(true);
		}

		// Held-input repeats count only when hold skip is on. The alert setups turn it off, so a
		// held button does not dismiss them.
		if(m_bEnableHoldSkip == true) {
			if(TelvefenTouch.isOnRepeat() == true) {
				return(true);
			}

			if(TelvefenVirtualPad.isOnRepeat(BtnID.Enter) == true) {
				return(true);
			}

			if(TelvefenVirtualPad.isOnRepeat(BtnID.Back) == true) {
				return(true);
			}
		}

		return(false);
	}

	/// <summary>
	/// Pass true when checking whether the window may close or the skip icon may show. Pass false
	/// to skip the rest of the reveal.
	/// </summary>
	private bool isEnableSkip(bool bCheckCharaNum)
	{
		if(m_bEnableSkip == false) {
			return(false);
		}

		if(bCheckCharaNum == true) {
			if(m_CharaCount < m_CharaNum) { // 文字送りが終わっていなければスキップ不可
				return(false);
			}

			if(m_WaitTimeMin >= 0) { // OKにしない最小待ち時間が入力されていたら文字送りが終わった後の最小待ち時間チェック
				if(m_WaitTimer < m_WaitTimeMin) {
					return(false);
				}
			}
		}
		else {
			if(m_WaitTimeMin >= 0) { // OKにしない最小待ち時間が入力されていたらメッセージ切り替えの最小待ち時間
				if(m_WaitTimer < m_WaitTimeMin) {
					return(false);
				}
			}
		}

		return(true);
	}

	private void setTextWaitTime()
	{
		if(m_CharaCount >= m_CharaNum) {
			return ;
		}

		TelvefenFontObject font = ((m_bSystemAlert == false) ? m_Font[(int)FontID.Main] : m_Font[(int)FontID.Alert]);
		string str = font.getText();
		// Looks at the type of the next hidden character. A Wait-type character gets a fixed 0.25
		// s pause, whatever the text speed is.
		TelvefenFont.FontDataType fdt = font.getFont().getFontDataTypeFromIndex(str, m_CharaCount);

		if(fdt == TelvefenFont.FontDataType.Wait) {
			m_TextWaitTime = 0.25f;
		}
		else {
			m_TextWaitTime = m_TextSpeed;
		}
	}
}
