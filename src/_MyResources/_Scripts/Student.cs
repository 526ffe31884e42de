/*
 * Destroys itself while a collider whose root is tagged Car overlaps its trigger.
 */
using UnityEngine;

public class Student : MonoBehaviour {

	void OnTriggerStay(Collider other)
	{
		if (other.transform.root.tag == "Car") {						
			Destroy (gameObject);
		}
	}
}
