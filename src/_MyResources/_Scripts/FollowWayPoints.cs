/*
 * Moves the object through the WayPoints children in order, starting on the first, looping via
 * index modulo count and facing its current target.
 */
using System.Collections.Generic;
using UnityEngine;

public class FollowWayPoints : MonoBehaviour {
	public Transform WayPoints;
	List<Transform> WP;
	public float speed;
	private float step;
	private int i=0;

	void Awake ()
	{
		WP = new List<Transform> ();

		foreach(Transform WP_child in WayPoints)
		{
			WP.Add(WP_child);
		}
		transform.position=WayPoints.GetChild(0).position;
	}

	void Update(){
		step = speed * Time.deltaTime; // calculate distance to move
		float distance = Vector3.Distance (transform.position, WP [i % WP.Count].position);

		// MoveTowards lands exactly on the target once within one step, so zero distance is
		// reached and the index advances.
		if (distance == 0) {
			i++;
		}
		gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, WP [i % WP.Count].position, step);

		gameObject.transform.LookAt (WP [i % WP.Count]);

	}
}
