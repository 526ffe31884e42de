using UnityEngine;

/// <summary>
/// Holds only the default ad network, shared through a static field set to Startapp.
/// </summary>
public class AdNetworkControl : MonoBehaviour {
		// The Default Ad Network
		public enum AdNetwork
		{
				Admob,
				Startapp
		}
		
		// Set The Default Ad Network here
		public static AdNetwork DefaultAdNetwork = AdNetwork.Startapp;
}
