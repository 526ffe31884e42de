/*
 * Fills a progress slider with how much closer the tagged car is to the finish than at start, by
 * straight-line distance; e.g. starting 100 units away and now 40 gives 60 of a maximum of 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalculateDistance : MonoBehaviour {

	public string CarTag;
	GameObject Car;
	GameObject[] Targets;
	public string FinishTag;
	GameObject Finish;

	float firstTotalDistance;
	float TotalDistance;

	// Use this for initialization
	void Start ()
	{
		Car = GameObject.FindWithTag (CarTag);
		Finish = GameObject.FindWithTag (FinishTag);

		firstTotalDistance=Vector3.Distance(Car.transform.position,Finish.transform.position);

		GetComponent<Slider>().maxValue = firstTotalDistance;
	}
	
	// Update is called once per frame
	void Update ()
	{
		TotalDistance=Vector3.Distance (Car.transform.position, Finish.transform.position);

		GetComponent<Slider>().value = firstTotalDistance - TotalDistance;
	}
}
