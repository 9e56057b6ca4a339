/*
 * Enables the MothFire component of the first collider to enter this trigger, then only logs later
 * entries.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CandleFireTrigger : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider other)
	{
		Debug.Log("Trigger entered");
		if (!triggered)
		{
			RuntimeServices.SetProperty(other.GetComponent(typeof(MothFire)), "enabled", true);
			triggered = true;
		}
		else
		{
			Debug.Log("Already triggered");
		}
	}

	public virtual void Main()
	{
	}

	bool triggered;
}
