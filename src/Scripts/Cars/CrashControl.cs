/*
 * Plays an impact sound on every collision with a crashedItem-tagged object, but reports level
 * failure to GameSettings only on the first such collision.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CrashControl : MonoBehaviour {
		// Game Settings Object
		private GameSettings GS;
		public AudioClip impact;
		private bool playing = true;

		void Awake(){
				GS = GameObject.Find ("GameSettings").GetComponent<GameSettings> ();
		}
		// send message level failed function
		void OnCollisionEnter (Collision other) {
				if(other.gameObject.tag == "crashedItem"){
						audio.PlayOneShot(impact, 0.7F);
						if(playing)
						{
							playing = false;
				GS.fnc_LevelFailed ();
						}
				}
		}
}
