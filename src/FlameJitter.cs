/*
 * Makes a flame flicker: on every sixth Update it sets this object's position to a fixed world
 * point plus a small random offset, so the offsets never add up into drift.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class FlameJitter : MonoBehaviour
{
	public virtual void Update()
	{
		if (counter == 5)
		{
			transform.position = new Vector3(-0.915f + Random.Range(-0.02f, 0.02f), 1.18f + Random.Range(-0.01f, 0.01f), 1.93f + Random.Range(-0.02f, 0.02f));
			counter = 0;
		}
		else
		{
			counter = checked(counter + 1);
		}
	}

	public virtual void Main()
	{
	}

	int counter;
}
