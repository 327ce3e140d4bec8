/*
 * Holds the lifecycle state that tasks share. onInit clears the flags and load phase, and
 * loadStart marks loading and zeroes the load time. onLoad adds frame time, loadEnd clears
 * loading, and end marks the task finished for its owner to replace.
 */
using Sce.PlayStation.Core;

public class TelvefenTask
{
	private bool m_bTaskInit;
	private bool m_bTaskLoading;
	private bool m_bTaskEnd;
	private float m_LoadTime;
	protected int m_LoadPhase;
	public TelvefenTask m_Prev;
	public TelvefenTask m_Next;
	/// <summary>
	/// Default priority; SequenceMan sets 1100.
	/// </summary>
	private int m_Priority = 1000;

	public TelvefenTask()
	{
	}

	public virtual void onInit()
	{
		m_bTaskInit = true;
		m_bTaskLoading = false;
		m_bTaskEnd = false;
		m_LoadPhase = 0;
	}

	public virtual void onExit()
	{
		m_bTaskInit = false;
		m_bTaskLoading = false;
		m_LoadPhase = 0;
	}

	public virtual void onLoad()
	{
		m_LoadTime += TelvefenSystem.getFrameTimeF();
	}

	public virtual void onUpdate() {}
	public virtual void onRender() {}
	public virtual void onRenderEx() {}

	public void setPriority(int pri)
	{
		m_Priority = pri;
	}

	public int getPriority()
	{
		return m_Priority;
	}

	public bool isInitialized()
	{
		return m_bTaskInit;
	}

	public bool isLoading()
	{
		return m_bTaskLoading;
	}

	public virtual bool isReady()
	{
		// True only after onInit and outside loading; onExit makes it false again.
		return m_bTaskInit && !m_bTaskLoading;
	}

	public bool isEnd()
	{
		return m_bTaskEnd;
	}

	public virtual void loadStart()
	{
		m_bTaskLoading = true;
		m_LoadTime = 0.0f;
	}

	public virtual void loadEnd()
	{
		// loadEnd must follow a loadStart; the assert checks the loading flag is still set.
		System.Diagnostics.Debug.Assert(m_bTaskLoading);
		m_bTaskLoading = false;
	}

	public void end()
	{
		m_bTaskEnd = true;
	}

	public float getLoadTime()
	{
		return m_LoadTime;
	}
}
