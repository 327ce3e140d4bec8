/*
 * Draws a frame panel around a target rectangle and animates its position, size and opacity.
 * onInit must run first, because it creates the panel and sets the margin that the startChange
 * methods add around the rectangle. Those methods either set the new rectangle at once or move it
 * there over CHANGE_TIME. onUpdate steps each running fade and, unless paused, keeps a pulse
 * looping. onRender multiplies three alphas: the open/close fade, the pulse and the caller's value
 * from setAlpha.
 */
using Sce.PlayStation.Core;
using System;

public class CursorFrame
{
	public enum Type {
		Invalid = -1,

		Common,

		Num
	}
	public enum FadeState {
		Invalid = -1,

		FadeOut,
		FadeIn,
		Wait,

		Num
	}

	public const float CHANGE_TIME = 0.1f;
	public const float FADE_TIME_OUT = 0.25f;
	public const float FADE_TIME_IN = 0.25f;
	public const float FADE_TIME_WAIT = 0.25f;

	private Type m_Type = Type.Invalid;

	/// <summary>
	/// Created by onInit and released by onExit, so onRender only works between those two calls.
	/// </summary>
	private Panel m_Panel;
	private TelvefenFade m_Fade_Pos = new TelvefenFade();
	private TelvefenFade m_Fade_Size = new TelvefenFade();
	private TelvefenFade m_Fade_Alpha = new TelvefenFade();
	private FadeState m_FadeState = FadeState.Invalid;
	private TelvefenFade m_Fade_AlphaFade = new TelvefenFade();
	/// <summary>
	/// The margin on each side between the target rectangle and the frame. Only Type.Common sets
	/// it, to 8 by 8; any other type leaves it at zero.
	/// </summary>
	private Vector2 m_FrameSize = new Vector2();
	private float m_Alpha = 1.0f;
	private bool m_bPause;
	private bool m_bInit;
	private bool m_bVisible = true;

	public CursorFrame()
	{
	}

	public void onInit(Type type, SpriteListID sl_id)
	{
		m_Type = type;
		m_FadeState = FadeState.FadeIn;

		m_Panel = new Panel();

		switch(m_Type)
		{
			case Type.Common:
				m_Panel.onInit(Panel.Type.CursorFrame, sl_id);
				m_FrameSize.X = 8.0f;
				m_FrameSize.Y = 8.0f;
				break;
		}

		m_Fade_Pos.setValue2(0.0f, 0.0f);
		m_Fade_Size.setValue2(0.0f, 0.0f);
		m_Fade_Alpha.setValue1(1.0f);
		m_Fade_AlphaFade.setValue1(1.0f);
		m_Alpha = 1.0f;
		m_bPause = false;
		m_bVisible = true;

		m_bInit = true;
	}

	public void onExit()
	{
		// A second call to onExit does nothing.
		if(m_bInit == false) {
			return ;
		}

		m_Panel.onExit();
		m_Panel = null;

		m_bInit = false;
	}

	public void onUpdate()
	{
		// The three layout fades are stepped only while busy, and they keep moving even while the
		// pulse is paused.
		if(m_Fade_Pos.isBusy() == true) {
			m_Fade_Pos.onUpdate();
		}
		if(m_Fade_Size.isBusy() == true) {
			m_Fade_Size.onUpdate();
		}
		if(m_Fade_Alpha.isBusy() == true) {
			m_Fade_Alpha.onUpdate();
		}

		if(m_bPause == false) {
			// Whenever a pulse segment ends, the next one starts. The loop goes down to 0.5, back
			// up to 1.0, then holds at 1.0, each for 0.25 s, so one full cycle takes 0.75 s.
			if(m_Fade_AlphaFade.isEnd() == true) {
				switch(m_FadeState)
				{
					case FadeState.FadeOut: m_Fade_AlphaFade.startFade_Time1(FADE_TIME_IN, 0.5f);
											m_FadeState = FadeState.FadeIn;
											break;
					case FadeState.FadeIn:	m_Fade_AlphaFade.startFade_Time1(FADE_TIME_WAIT, 1.0f);
											m_FadeState = FadeState.Wait;
											break;
					case FadeState.Wait:	m_Fade_AlphaFade.startFade_Time1(FADE_TIME_OUT, 1.0f);
											m_FadeState = FadeState.FadeOut;
											break;
				}
			}

			if(m_Fade_AlphaFade.isBusy() == true) {
				m_Fade_AlphaFade.onUpdate();
			}
		}
	}

	public void onRender()
	{
		if(m_bVisible == false) {
			return ;
		}

		m_Panel.setPos(m_Fade_Pos.getValue(0), m_Fade_Pos.getValue(1));
		m_Panel.setSize(m_Fade_Size.getValue(0), m_Fade_Size.getValue(1));
		// Example: open fade 1.0, pulse 0.5 and setAlpha 0.8 give a panel alpha of 0.4.
		m_Panel.setAlpha(m_Fade_Alpha.getValue(0) * m_Fade_AlphaFade.getValue(0) * m_Alpha);
		m_Panel.onRender();
	}

	public void startChange_Pos(float x, float y, bool bNow)
	{
		// The frame is moved out by the margin. A target at (100, 50) puts the frame at (92, 42).
		x -= m_FrameSize.X;
		y -= m_FrameSize.Y;

		if(bNow == true) {
			m_Fade_Pos.setValue2(x, y);
		}
		else {
			m_Fade_Pos.startFade_Time2(CHANGE_TIME, x, y);
		}
	}

	public void startChange_Size(float w, float h, bool bNow)
	{
		// Both margins are added. A 200 by 40 target gives a 216 by 56 frame, which centers the
		// frame on the target when paired with the position shift.
		w += m_FrameSize.X * 2.0f;
		h += m_FrameSize.Y * 2.0f;

		if(bNow == true) {
			m_Fade_Size.setValue2(w, h);
		}
		else {
			m_Fade_Size.startFade_Time2(CHANGE_TIME, w, h);
		}
	}

	public void startChange_All(float x, float y, float w, float h, bool bNow)
	{
		x -= m_FrameSize.X;
		y -= m_FrameSize.Y;

		w += m_FrameSize.X * 2.0f;
		h += m_FrameSize.Y * 2.0f;

		if(bNow == true) {
			m_Fade_Pos.setValue2(x, y);
			m_Fade_Size.setValue2(w, h);
		}
		else {
			m_Fade_Pos.startFade_Time2(CHANGE_TIME, x, y);
			m_Fade_Size.startFade_Time2(CHANGE_TIME, w, h);
		}
	}

	public void open(float time = FADE_TIME_OUT)
	{
		// Restarts the opacity from 0. The pulse also restarts from 0 toward 0.5, so the frame
		// fades up from nothing.
		m_Fade_Alpha.setValue1(0.0f);
		m_Fade_Alpha.startFade_Time1(time, 1.0f);
		m_Fade_AlphaFade.setValue1(0.0f);
		m_Fade_AlphaFade.startFade_Time1(FADE_TIME_IN, 0.5f);
		m_FadeState = FadeState.FadeIn;
	}

	public void close(float time = FADE_TIME_OUT)
	{
		m_Fade_Alpha.setValue1(1.0f);
		m_Fade_Alpha.startFade_Time1(time, 0.0f);
	}

	public void setAlpha(float alpha)
	{
		m_Alpha = alpha;
	}

	/// <summary>
	/// Returns the multiplier stored by setAlpha, not the m_bVisible flag.
	/// </summary>
	public float getVisible()
	{
		return(m_Alpha);
	}

	public void pause(bool bFlag, float alpha = float.NaN)
	{
		// NaN is the default and means the current pulse value is kept. Any other value replaces
		// it, and while paused it stays frozen there.
		if(float.IsNaN(alpha) == false) {
			m_Fade_AlphaFade.setValue1(alpha);
		}
		m_bPause = bFlag;
	}

	public void setVisible(bool bFlag)
	{
		m_bVisible = bFlag;
	}

	public bool isVisible()
	{
		return(m_bVisible);
	}

	public bool isEndAnim()
	{
		// Reports only on the open/close fade, so callers can tell when open or close has
		// finished.
		return(m_Fade_Alpha.isEnd());
	}
}
