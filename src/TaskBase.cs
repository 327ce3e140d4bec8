/// <summary>
/// Base for scene tasks. Update and render do nothing, and play-time counting stops while loading
/// and starts again when loading ends.
/// </summary>
public abstract class TaskBase : TelvefenTask
{
	public TaskBase()
	{
	}

	public override void onUpdate() {}
	public override void onRender() {}

	public override void loadStart()
	{
		base.loadStart();

		PlayData.setAddPlayTimeFlagAll(false);
	}

	public override void loadEnd()
	{
		base.loadEnd();

		PlayData.setAddPlayTimeFlagAll(true);
	}
}
