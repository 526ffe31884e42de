/*
 * Freezes game time while its popup is open and resets timeScale to 1 whenever the object is
 * disabled; with Duration set, it closes itself after WaitTime real seconds.
 */
using UnityEngine;
#pragma warning disable 0618

public class DurationClose : MonoBehaviour
{
	public bool Duration = false;
	float TimeLeft;
	public float WaitTime=5;
	
	public void Start ()
	{
		TimeLeft = Time.deltaTime + WaitTime;
		
		Time.timeScale = 0.00001f;
	}
	
	void Update ()
	{
		if(Duration)
		{	
			if( (TimeLeft-=Time.unscaledDeltaTime) <= 0 && gameObject != null)
			{
				gameObject.SetActive(false);
			}
		}	
	}
	
	public void Close ()
	{
		if(gameObject != null)
		{
			gameObject.SetActive(false);
		}
	}
	
	void OnDisable ()
	{
		Time.timeScale = 1;
	}
}
