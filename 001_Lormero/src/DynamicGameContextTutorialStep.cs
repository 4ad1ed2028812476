/// <summary>
/// Resets StepStarted on OnStart; subclasses call StartStep once their own trigger fires.
/// </summary>
public abstract class DynamicGameContextTutorialStep : GameContextTutorialStep
{
    public override void OnStart()
    {
        base.OnStart();
        StepStarted = false;
    }

    protected void StartStep()
    {
        StepStarted = true;
    }
}
