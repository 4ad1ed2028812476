/*
 * Owns the session's shared UI services, most built from Resources prefabs and parented under the
 * GameSession object. The constructor creates only the tag manager. InitializeComponents must run
 * before any other property is read or SetCamera is called, because those properties are null
 * until then. The IAP waiting feedback is built lazily under the persistent UI's feedback
 * container on first access.
 */
using System;
using UnityEngine;

public class UIManager
{
	public readonly UITagManager TagManager;

	public CloseableUIManager Closeables { get; private set; }

	public BlackOverlayManager OverlayManager { get; private set; }

	public PersistentUI PersistentUI { get; private set; }

	public UIParticlesManager Particles { get; private set; }

	public FullscreenRaycastBlocker FullscreenRaycastBlocker { get; private set; }

	public ItemEarnedManager ItemEarnedFeedback { get; private set; }

	public SceneTransitionsManager SceneTransitions { get; private set; }

	public Lazy<IAPWaitingFeedbackUI> IAPWaitingFeedback { get; private set; }

	public UIManager()
	{
		TagManager = new UITagManager();
	}

	public void InitializeComponents()
	{
		SceneTransitions = InstantiateResources<SceneTransitionsManager>("SceneTransitionsManager", GameSession.Current.gameObject.transform);
		// Sets the fade image to full opacity at once, before the rest of the UI is created.
		SceneTransitions.FadeToBlackSceneTransition.SetBlackScreen(active: true);
		OverlayManager = InstantiateResources<BlackOverlayManager>("OverlayManager", GameSession.Current.gameObject.transform);
		Closeables = InstantiateResources<CloseableUIManager>("UI/CloseableUIManager", GameSession.Current.gameObject.transform);
		PersistentUI = InstantiateResources<PersistentUI>("UI/PersistentUI", GameSession.Current.gameObject.transform);
		Particles = InstantiateResources<UIParticlesManager>("UI/UIParticlesManager", GameSession.Current.gameObject.transform);
		FullscreenRaycastBlocker = InstantiateResources<FullscreenRaycastBlocker>("UI/FullscreenRaycastBlocker", GameSession.Current.gameObject.transform);
		// PersistentUI must exist before this line, because both the feedback manager and the lazy
		// IAP feedback are parented under its FeedbackContainer.
		ItemEarnedFeedback = new ItemEarnedManager(PersistentUI.FeedbackContainer);
		IAPWaitingFeedback = new Lazy<IAPWaitingFeedbackUI>(() => InstantiateResources<IAPWaitingFeedbackUI>("IAPWaitingFeedback", PersistentUI.FeedbackContainer));
	}

	private T InstantiateResources<T>(string path, Transform parent = null) where T : UnityEngine.Object
	{
		return UnityEngine.Object.Instantiate(Resources.Load<T>(path), parent);
	}

	public void SetCamera(Camera camera)
	{
		PersistentUI.SetCamera(camera);
		Particles.SetCamera(camera);
		SceneTransitions.SetCamera(camera);
	}
}
