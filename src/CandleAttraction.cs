/*
 * Rotates this object toward the candlelight object, each frame starting a coroutine that blends
 * from the current rotation to the facing rotation over 20 seconds.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CandleAttraction : MonoBehaviour
{
	public virtual void Update()
	{
		Quaternion towardCandle = Quaternion.LookRotation(candlelight.transform.position - transform.position, Vector3.forward);
		StartCoroutine(turnTowards(transform, transform.rotation, towardCandle, 20));
		Debug.Log(attraction);
	}

	public virtual System.Collections.IEnumerator turnTowards(Transform thisTransform, Quaternion startPos, Quaternion endPos, float time)
	{
		float i = 0;
		// With time 20, rate is 0.05, so i reaches 1 after 20 seconds of frame time;
		// Quaternion.Lerp clamps the last overshoot.
		float rate = 1.0f / time;
		while (i < 1)
		{
			i += Time.deltaTime * rate;
			thisTransform.rotation = Quaternion.Lerp(startPos, endPos, i);
			yield return null;
		}
	}

	public virtual void Main()
	{
	}

	public GameObject candlelight;
	public float attraction;
}
