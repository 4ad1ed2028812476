/*
 * Runs a looping sparkle effect over its rect with one Spark per image. Idle sparks wait in a
 * queue and running sparks sit in a list. A coroutine started in OnEnable waits a random delay of
 * up to one second, then takes one idle spark per spawn interval and animates every running spark
 * each frame. Sparks return to the queue through OnComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShiningArea : MonoBehaviour
{
	[SerializeField]
	private float duration = 0.5f;

	[SerializeField]
	private Image[] images;

	private RectTransform rectTransform;

	private Queue<Spark> inactiveSparks = new Queue<Spark>();

	private List<Spark> activeSparks = new List<Spark>();

	private Spark[] sparks;

	private void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
		sparks = new Spark[images.Length];
		for (int i = 0; i < images.Length; i++)
		{
			sparks[i] = new Spark(images[i], rectTransform);
			sparks[i].OnComplete += OnSparkComplete;
			inactiveSparks.Enqueue(sparks[i]);
		}
	}

	private void OnSparkComplete(Spark spark)
	{
		activeSparks.Remove(spark);
		inactiveSparks.Enqueue(spark);
	}

	private void OnEnable()
	{
		for (int i = 0; i < activeSparks.Count; i++)
		{
			inactiveSparks.Enqueue(activeSparks[i]);
		}
		activeSparks.Clear();
		StartCoroutine(Updater());
	}

	private IEnumerator Updater()
	{
		yield return new WaitForSeconds(Random.Range(0f, 1f));
		// Spreads spawns over the duration: a duration of 0.5 with 5 images gives one spark every
		// 0.1 seconds.
		float spawnRate = duration / (float)sparks.Length;
		float nextSpawnTime = Time.time + spawnRate;
		while (true)
		{
			if (Time.time > nextSpawnTime)
			{
				if (inactiveSparks.Count > 0)
				{
					Spark spark = inactiveSparks.Dequeue();
					spark.Prepare();
					activeSparks.Add(spark);
				}
				nextSpawnTime = Time.time + spawnRate;
			}
			// The loop runs backwards because a finishing spark's OnComplete removes that spark
			// from activeSparks during the loop.
			for (int i = activeSparks.Count - 1; i >= 0; i--)
			{
				activeSparks[i].Animate(Time.deltaTime);
			}
			yield return null;
		}
	}
}
