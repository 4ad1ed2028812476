/*
 * Plays the feedback sequence for a newly built attraction. It focuses the camera on the
 * workstation, hides the line and grandstand, and plays the destruction animation. An
 * AttractionEvolutionController then swaps the mesh, and when the view raises OnMeshChanged the
 * second stage shows the view, plays the build animation and restores the decorations. Both stages
 * run on the same UniqueCoroutine, and Dispose stops it and detaches the mesh handler.
 */
using System.Collections;

public class BuildFeedbackAnimation
{
	readonly IMapAttractionModel currentModel;

	readonly MapAttractionView currentView;

	readonly UniqueCoroutine coroutineRunner;

	readonly UICameraMovement camera;

	AttractionEvolutionController currentEvolutionController;

	public event System.Action<BuildFeedbackAnimation> OnAnimationEnd;

	public BuildFeedbackAnimation(
		IMapAttractionModel currentModel,
		MapAttractionView currentView,
		ICoroutineRunner coroutineRunner,
		UICameraMovement camera)
	{
		this.currentModel = currentModel;
		this.currentView = currentView;
		// Both coroutine stages are started through this one wrapper, so the Stop call in Dispose
		// reaches whichever stage is running.
		this.coroutineRunner = new UniqueCoroutine(coroutineRunner);
		this.camera = camera;
	}

	public void Start()
	{
		coroutineRunner.Start(EntityBuiltFeedback());
	}

	IEnumerator EntityBuiltFeedback()
	{
		camera.FocusCamera(currentView.WorkstationId.ToInterestPoint().ToCentered());
		currentView.LineView.SetActive(false);
		currentView.Grandstand.SetActive(false);
		yield return Yielder.WaitHalfSecond;
		yield return currentView.PlayDestructionAnimation();
		currentView.Hide();
		currentEvolutionController = new AttractionEvolutionController(currentModel, currentView);
		// Subscribing before Initialize means a mesh change raised during Initialize still reaches
		// the continuation.
		currentView.OnMeshChanged += StartEntityBuiltFeedbackContinuation;
		currentEvolutionController.Initialize();
	}

	void StartEntityBuiltFeedbackContinuation()
	{
		// Detached first so that a later mesh change cannot start the continuation a second time.
		currentView.OnMeshChanged -= StartEntityBuiltFeedbackContinuation;
		currentEvolutionController.Dispose();
		coroutineRunner.Start(EntityBuiltFeedbackContinuation(currentView));
	}

	IEnumerator EntityBuiltFeedbackContinuation(MapAttractionView view)
	{
		yield return null;
		view.Show();
		yield return view.PlayBuildAnimation();
		currentView.LineView.SetActive(true);
		currentView.Grandstand.SetActive(true);
		yield return Yielder.WaitHalfSecond;
		// Dispose runs before OnAnimationEnd, so listeners receive an instance that has already
		// stopped its coroutine and unhooked its handlers.
		Dispose();
		OnAnimationEnd?.Invoke(this);
	}

	public void Dispose()
	{
		coroutineRunner.Stop();
		currentEvolutionController?.Dispose();
		if (currentView != null) {
			currentView.OnMeshChanged -= StartEntityBuiltFeedbackContinuation;
		}
	}
}
