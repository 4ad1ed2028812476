/*
 * Drives how an attraction looks on the map. Each mesh change rebuilds the cached list of match
 * animators and lettering views from the new mesh, and restarts the match animation. The build and
 * destruction coroutines keep a pooled smoke effect running until the attraction animator's clip
 * ends. The remaining members toggle confetti and fireworks, or play currency particles at the
 * queue's particle pivot.
 */
using System;
using System.Linq;
using UnityEngine;

public class MapAttractionView : MapEntityView
{
	[SerializeField] private GrandstandView grandstand;
	[SerializeField] private Transform buildSmokeParticlesPivot;
	[SerializeField] private Transform timerPivot;
	[SerializeField] private CurrencyParticle particles;
	[SerializeField] private GameObject confettiParticles;
	[SerializeField] private GameObject fireworksParticles;

	private Animator[] matchAnimator;

	public override Transform Transform => attractionAnimator.transform;
	public Transform TimerPivot => timerPivot;
	public Transform BuildSmokeParticlesPivot => buildSmokeParticlesPivot;
	public Transform BuildStarParticlesPivot => buildStarParticlesPivot;
	public GrandstandView Grandstand => grandstand;

	private void Awake()
	{
		name = WorkstationId.ToString();
		confettiParticles.SetActive(false);
		fireworksParticles.SetActive(false);
	}

	protected override void HandleMeshChange(GameObject mesh)
	{
		base.HandleMeshChange(mesh);

		// Takes every animator under any child whose name contains "MATCH", ignoring case, and
		// skips animators whose own names start with "LETTERING". The search is rebuilt on each
		// mesh change, so the array always belongs to the current mesh.
		matchAnimator = mesh
			.GetComponentsInChildren<Transform>()
			.Where(x => x.name.ToUpper().Contains("MATCH"))
			.SelectMany(x => x.GetComponentsInChildren<Animator>())
			.Where(x => !x.name.ToUpper().StartsWith("LETTERING"))
			.ToArray();

		LetteringViews = mesh.GetComponentsInChildren<LetteringView>() ?? emptyLetteringViews;

		PlayMatchAnimation();
	}

	public void SetCurrencyParticlesTexture(Texture2D texture) =>
		particles.SetCurrencyParticlesTexture(texture);

	public void StopMatchAnimation()
	{
		// Before the first mesh change the array is still null, so stopping does nothing.
		if (matchAnimator != null)
		{
			foreach (Animator animator in matchAnimator)
				animator.SetActive(false);
		}
	}

	public void PlayMatchAnimation()
	{
		if (matchAnimator != null)
		{
			foreach (Animator animator in matchAnimator)
			{
				animator.SetActive(true);

				// Activating the animator does not make it active if a parent is inactive, so Play
				// is only called when the animator is both active and enabled.
				if (animator.isActiveAndEnabled)
					animator.Play("Start");
			}
		}
	}

	public void Hide() => Transform.SetActive(false);
	public void Show() => Transform.SetActive(true);

	public System.Collections.IEnumerator PlayDestructionAnimation()
	{
		// The smoke is spawned before the clip starts and is despawned only after the animator
		// coroutine finishes, so the caller must run this coroutine to the end.
		PoolableParticleSystem particles =
			BuildFeedbackParticlesFactory.Instance.GetSmokeParticles(BuildSmokeParticlesPivot);
		yield return attractionAnimator.PlayAndDisable("stadium_out");
		particles.Despawn();
	}

	public System.Collections.IEnumerator PlayBuildAnimation()
	{
		PoolableParticleSystem particles =
			BuildFeedbackParticlesFactory.Instance.GetSmokeParticles(BuildSmokeParticlesPivot);
		yield return attractionAnimator.PlayAndDisable("stadium_creation");
		particles.Despawn();
	}

	public void EnableConfettiParticles(bool enable) => confettiParticles.SetActive(enable);
	public void EnableFireworksParticles(bool enable) => fireworksParticles.SetActive(enable);
	public void PlayCurrencyParticles()
	{
		// The particles are moved to the queue's pivot each time before they play, so the burst
		// appears at the queue and not where the particles were left.
		particles.transform.position = LineView.QueueView.ParticlePivot.position;
		particles.Play();
	}

	/// <summary>
	/// Starts as a shared empty array, so callers never get null before the first mesh arrives.
	/// </summary>
	public LetteringView[] LetteringViews { get; private set; } = emptyLetteringViews;

	private static readonly LetteringView[] emptyLetteringViews = new LetteringView[0];
}
