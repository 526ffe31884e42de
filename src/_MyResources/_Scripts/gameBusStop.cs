/*
 * Plays one of two stop animations, then restores play. StartAnim picks index 0 after the first
 * stop and 1 once the second is flagged, hides the _gui objects, shows the animation and freezes
 * the car's Z position. Update waits until that animation stops, then StopAnim shows the GUI,
 * hides the animation and destroys the stop's root, and the car is unfrozen.
 */
using UnityEngine;

public class gameBusStop : MonoBehaviour {


		public bool firstStop, secondStop;
		public GameObject cars;
		public GameObject ParentGameObj;
		int stopIndex;
		public GameObject [] _gui;
		public GameObject [] _anim;
		public bool isStartAnim = false;

		public int cars1;
		public int cars2;
		void Start(){
				
				_anim[0].SetActive(false);
				_anim[1].SetActive(false);
		}

		void Update(){
				if(!cars){
						cars = GameObject.FindWithTag("Car");
				}
						
				if(isStartAnim){
						if(!_anim[stopIndex].animation.isPlaying){
								StopAnim();
								cars.rigidbody.constraints = RigidbodyConstraints.None;
						}
						
				}
		}

		public void StartAnim(){

				if(firstStop && !secondStop){
						stopIndex = 0;	
				}else if(secondStop){
						stopIndex = 1;
				}

				for(int i = 0; i < _gui.Length; i++){
						_gui[i].SetActive(false);
				}
				_anim[stopIndex].SetActive(true);
				isStartAnim = true;
				cars.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
		}

		public void StopAnim(){
				if(firstStop && !secondStop){
						stopIndex = 0;	
				}else if(secondStop){
						stopIndex = 1;
				}

				for(int i = 0; i < _gui.Length; i++){
						_gui[i].SetActive(true);
				}
				
				_anim[stopIndex].SetActive(false);
				Destroy(ParentGameObj);
		}
		
}
