/*
 * Completes the level when the car parks: each frame it counts carSensor-tagged objects whose
 * positions fall inside this object's collider bounds. With four or more inside and speed under 5
 * km/h, it asks GameSettings to finish. playing clears only once the win panel shows, so the
 * request repeats until all cars are collected.
 */
using UnityEngine;

public class CarParkingControl : MonoBehaviour
{	
	bool parked = false;
	float carSpeed;
	GameObject car;
	int inBound = 0;
	private GameSettings GS;
	private bool playing = true;
	
	void Awake ()
	{
		GS = GameObject.Find ("GameSettings").GetComponent<GameSettings> ();
	}
	
	void Update () 
	{
		inBound = 0;
		car = GameObject.FindGameObjectWithTag("Car");
		
		if(car != null)
		{
			Bounds carBound = this.gameObject.collider.bounds;

			GameObject[] carSensors;

			carSensors = GameObject.FindGameObjectsWithTag("carSensor");
			
			foreach(GameObject carSensor in carSensors)
			{
				if(carBound.Contains(carSensor.transform.position))
				{
					inBound++;
				}
			}
			
			if(inBound >= 4)
			{
				// Velocity in m/s times 3.6 gives km/h; e.g. 1.2 m/s is 4.32 km/h, under the
				// limit.
				carSpeed = car.rigidbody.velocity.magnitude * 3.6f;
				if(carSpeed < 5.0f)
				{
					if(playing)
					{
						GS.fnc_LevelCompleted();

						playing = !GS.UI_GameWinPanel.activeInHierarchy;
					}
					
				}
			}
			
		}
		
	}
	
	

}
