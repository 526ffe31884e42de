using UnityEngine;

public class AnimControl_1 : MonoBehaviour {
		// cars at the first bus stop, set by WalkToTarget
		public int carCount;
}
