/*
 * One sparkle driven by Animate. Prepare resets it and places it at a random position and angle
 * inside the bounds, then shows it. Each Animate call adds the frame delta to offset, shrinking
 * the spark toward zero scale and fading it toward transparent white. The first call after offset
 * reaches 1 hides the spark and raises OnComplete, so a spark lives about one second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Spark
{
	private static readonly Color targetColor = new Color(1f, 1f, 1f, 0f);

	private readonly Image image;

	private readonly RectTransform bounds;

	private readonly RectTransform transform;

	private float offset;

	public event Action<Spark> OnComplete;

	public Spark(Image image, RectTransform bounds)
	{
		this.image = image;
		this.bounds = bounds;
		transform = image.rectTransform;
	}

	public void Prepare()
	{
		offset = 0f;
		transform.localPosition = new Vector3(UnityEngine.Random.Range(bounds.rect.xMin, bounds.rect.xMax), UnityEngine.Random.Range(bounds.rect.yMin, bounds.rect.yMax));
		transform.localRotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.value * 360f);
		transform.SetActive(value: true);
	}

	public void Animate(float delta)
	{
		if (offset >= 1f)
		{
			transform.SetActive(value: false);
			this.OnComplete?.Invoke(this);
			return;
		}
		offset += delta;
		transform.localScale = Vector3.LerpUnclamped(Vector3.one, Vector3.zero, offset);
		image.color = Color.LerpUnclamped(Color.white, targetColor, offset);
	}
}
