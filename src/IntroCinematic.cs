/*
 * Pans this object between waypoints in coroutines: Start moves it from its current position
 * through waypoints 0 and 1 and then sets showMenu on MainGUI, while overTheDesk pans through
 * waypoints 2 and 3 with the moth's controller and camera disabled. Each leg waits for the
 * previous one, and pan_speed is the seconds per leg.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class IntroCinematic : MonoBehaviour
{
	public IntroCinematic()
	{
		current_waypoint = 1;
		pan_speed = 3f;
	}

	public virtual System.Collections.IEnumerator Start()
	{
		Vector3 pointA = transform.position;
		Vector3 pointB = _waypoints[0].transform.position;
		// yield return on StartCoroutine waits until the leg ends, so the legs run in sequence and
		// the menu appears only after both.
		yield return StartCoroutine(MoveObject(transform, pointA, pointB, pan_speed));
		Vector3 pointC = _waypoints[1].transform.position;
		yield return StartCoroutine(MoveObject(transform, pointB, pointC, pan_speed));
		object script = GetComponent(typeof(MainGUI));
		RuntimeServices.SetProperty(script, "showMenu", true);
	}

	public virtual System.Collections.IEnumerator overTheDesk()
	{
		object mothControllerScript = mothRef.GetComponent(typeof(MothController));
		// The control and camera scripts stay off for the whole pan and are re-enabled only after
		// it ends, camera first.
		RuntimeServices.SetProperty(mothControllerScript, "enabled", false);
		object mothCameraScript = mothRef.GetComponent(typeof(MothCamera));
		RuntimeServices.SetProperty(mothCameraScript, "enabled", false);
		Vector3 pointA = transform.position;
		Vector3 pointB = _waypoints[2].transform.position;
		yield return StartCoroutine(MoveObject(transform, pointA, pointB, pan_speed));
		Vector3 pointC = _waypoints[3].transform.position;
		yield return StartCoroutine(MoveObject(transform, pointB, pointC, pan_speed));
		RuntimeServices.SetProperty(mothCameraScript, "enabled", true);
		RuntimeServices.SetProperty(mothControllerScript, "enabled", true);
	}

	public virtual System.Collections.IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
	{
		float i = 0;
		float rate = 1.0f / time;
		while (i < 1)
		{
			// rate is 1/time, so with pan_speed 3 i reaches 1 after 3 seconds; Vector3.Lerp clamps
			// the final overshoot so the object ends exactly at endPos.
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
	}

	public virtual System.Collections.IEnumerator turnTowards(Transform thisTransform, Quaternion startPos, Quaternion endPos, float time)
	{
		float i = 0;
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

	public GameObject[] _waypoints;
	public int current_waypoint;
	public float pan_speed;
	public GameObject mothRef;
	public GameObject jar;
}
