/*
 * Bus-stop trigger that starts the stop animation once, on the first Car-rooted collider to enter.
 * The first stop to fire feeds its carCount to animation 0; later stops give animation 1 both the
 * earlier count and their own, then mark their root for gameBusStop.StopAnim to destroy.
 */
using UnityEngine;

public class WalkToTarget : MonoBehaviour {

		public gameBusStop gmObj;
		public bool isStartAnim = false;
		public int carCount;

		void Start(){
				gmObj = GameObject.Find("Game").GetComponent<gameBusStop>();
		}

		void OnTriggerEnter(Collider other){
			
				if(other.transform.root.tag == "Car" && !isStartAnim){
						isStartAnim = true;

						if(!gmObj.firstStop){
								gmObj._anim[0].GetComponent<AnimControl_1>().carCount = carCount;
								gmObj.cars1 = carCount;
								gmObj.firstStop = true;
								gmObj.cars = other.gameObject;
								gmObj.StartAnim();

						}else{
								gmObj._anim[1].GetComponent<AnimControl_2>().carCount1 = gmObj.cars1;
								gmObj._anim[1].GetComponent<AnimControl_2>().carCount2 = carCount;
								gmObj.cars2 = carCount;
								gmObj.secondStop = true;
								gmObj.cars = other.gameObject;
								gmObj.StartAnim();
						}
						gmObj.ParentGameObj = transform.root.gameObject;
				}

		}

		void OnTriggerExit(Collider other){

		}
		
}
