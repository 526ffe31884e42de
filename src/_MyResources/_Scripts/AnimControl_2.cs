using UnityEngine;

public class AnimControl_2 : MonoBehaviour {
		// cars at the first and the second bus stop, set by WalkToTarget
		public int carCount1, carCount2;
}
