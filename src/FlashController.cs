/*
 * Jumps this object to a random point within the set x and y ranges at a fixed interval.
 */
using UnityEngine;

public class FlashController : MonoBehaviour {
	
	public float xRangeMin ;
	public float yRangeMin ;
	public float xRangeMax ;
	public float yRangeMax;
	
	private Vector3 startPosition;
	
	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes its max, so the interval is 1, 2 or 3 seconds.
		float delay = Random.Range(1,4);
		InvokeRepeating("ChangePosition",0f,delay);
	}
	
	void ChangePosition()
	{
		Vector3 randPosition = new Vector3(Random.Range(xRangeMin,xRangeMax),Random.Range(yRangeMin,yRangeMax),0);
		transform.position = randPosition;
	}
}
