/// <summary>
/// Draws the player's money in a panel and keeps a small open/close state. open and close only set
/// a state; the next onUpdate moves Open to Wait and Close to End. Once End is reached, update and
/// render do nothing. updateInfo must be called to refresh the shown amount.
/// </summary>
public class Indicator_Money
{
	private enum State
	{
		Invalid = -1,
		End,
		Open,
		Close,
		Wait,
		Num
	}
	private TelvefenFontObject m_Font;
	private Panel m_Panel;
	/// <summary>
	/// Starts as Invalid, which is not End, so the panel renders right after onInit, even before
	/// open is called.
	/// </summary>
	private Indicator_Money.State m_State = Indicator_Money.State.Invalid;
	public void onInit()
	{
		this.m_State = Indicator_Money.State.Invalid;
		this.m_Font = new TelvefenFontObject();
		this.m_Font.onInit(FontType.S22);
		this.m_Font.setPos(472f, 24f);
		this.m_Font.setSpriteListID(SpriteListID.System_Font24_High_1);
		this.m_Panel = new Panel();
		this.m_Panel.onInit(Panel.Type.CommonPanelA, SpriteListID.System_Interface_High_1);
		this.m_Panel.setPos(460f, 12f);
		this.m_Panel.setSize(132f, 48f);
	}
	public void onExit()
	{
		if (this.m_Font != null)
		{
			this.m_Font.onExit();
			this.m_Font = null;
		}
		if (this.m_Panel != null)
		{
			this.m_Panel.onExit();
			this.m_Panel = null;
		}
	}
	public void onUpdate()
	{
		if (this.isEnd())
		{
			return;
		}
		switch (this.m_State)
		{
		case Indicator_Money.State.Open:
			this.changeState(Indicator_Money.State.Wait);
			return;
		case Indicator_Money.State.Close:
			this.changeState(Indicator_Money.State.End);
			return;
		}
	}
	public void onRender()
	{
		if (this.isEnd())
		{
			return;
		}
		this.m_Panel.onRender();
		this.m_Font.setPosOffset(0f, 0f);
		this.m_Font.onRender(-1);
	}
	public void open()
	{
		this.changeState(Indicator_Money.State.Open);
	}
	public void close()
	{
		this.changeState(Indicator_Money.State.Close);
	}
	public void updateInfo()
	{
		// Right-aligns the amount in an eight-character field before the currency sign, so 1234
		// becomes four spaces, then 1234＄.
		this.m_Font.setText(string.Format("{0,8}＄", PlayData.getMoney()));
	}
	public void setPos(float x, float y)
	{
		this.m_Font.setPos(x, y);
	}
	public bool isWait()
	{
		return this.m_State == Indicator_Money.State.Wait;
	}
	public bool isEnd()
	{
		return this.m_State == Indicator_Money.State.End;
	}
	private void changeState(Indicator_Money.State state)
	{
		this.m_State = state;
	}
}
