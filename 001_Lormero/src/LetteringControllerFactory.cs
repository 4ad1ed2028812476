/// <summary>
/// Builds a LetteringController bound to the given coroutine runner, with no further setup.
/// </summary>
public static class LetteringControllerFactory
{
	public static LetteringController Create(ICoroutineRunner coroutineRunner)
	{
		return new LetteringController(coroutineRunner);
	}
}
