using System.Collections;
using UnityEngine;

public class FollowWayPoints : MonoBehaviour {
	public Transform WayPoints;
	ArrayList WP;
	public float speed;
	private float step;
	private int i=0;

	void Awake ()
	{
		WP = new ArrayList ();

		foreach(Transform WP_child in WayPoints)
		{
			WP.Add(WP_child);
		}
		transform.position=WayPoints.GetChild(0).position;
	}

	void Update(){
		step = speed * Time.deltaTime; // calculate distance to move
		float distance = Vector3.Distance (transform.position, ((Transform)WP [i % WP.Count]).position);

		if (distance == 0) {
			i++;
		}
		gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, ((Transform)WP [i % WP.Count]).position, step);

		gameObject.transform.LookAt (((Transform)WP [i % WP.Count]).transform);

	}
}
