/*
 * Each spawned ball-hit trigger lives for two seconds. It scores the first scoring zone it touches
 * and plays that zone's hit animation for one second. Runs and streak counters live on the shared
 * PlayerController, and GameManager runs the achievement checks.
 */
using UnityEngine;

public class BallhitController : MonoBehaviour {

	GameObject _collider;
	void Awake ()
	{
		Destroy(gameObject, 2.0f);
		gameObject.name = ("ballHit");
	}
	
	void OnTriggerEnter2D(Collider2D _col)
	{
		// The hit turns off its own collider at once, so only the first zone it touches is
		// counted.
		GetComponent<Collider2D>().enabled = false;
		if (_col.transform.name == "Six") {
			PlayerController._obj.ShowFireWorks();
			// A six clears the run of fours and a four clears the run of sixes, so each count
			// holds a same-type streak. For example, three sixes in a row pass SIX_COUNT 3 to the
			// hat-trick check.
			PlayerController._obj.FOUR_COUNT = 0;
			PlayerController._obj.UpdateScore (6, 0);
			SoundManagaer._obj.PlaySixHitSound();
			PlayerController._obj.SIX_COUNT++;
			GameManager._obj.ACH_HattrickSix(PlayerController._obj.SIX_COUNT);
			PlayerController._obj.TOTAL_SIX_COUNT ++;
			// Because this is an equality test, the achievement fires once, exactly on the 25th
			// six.
			if(PlayerController._obj.TOTAL_SIX_COUNT == 25)
			{
				GameManager._obj.ACH_25Sixes();
				
			}
		} else if (_col.transform.name == "Four") {
			PlayerController._obj.SIX_COUNT = 0;
			PlayerController._obj.UpdateScore (4, 0);
			SoundManagaer._obj.PlaySixHitSound();
			PlayerController._obj.FOUR_COUNT ++;
			GameManager._obj.ACH_HattrickFour(PlayerController._obj.FOUR_COUNT);
			PlayerController._obj.TOTAL_FOUR_COUNT ++;
			if(PlayerController._obj.TOTAL_FOUR_COUNT == 25)
			{
				GameManager._obj.ACH_25Fours();
			}
		} else if (_col.transform.name == "Three") {
			PlayerController._obj.FOUR_COUNT = 0; 
			PlayerController._obj.SIX_COUNT = 0;
			PlayerController._obj.UpdateScore (3, 0);
			
		} else if (_col.transform.name == "Two") {
			PlayerController._obj.FOUR_COUNT = 0;
			PlayerController._obj.SIX_COUNT = 0;
			PlayerController._obj.UpdateScore (2, 0);
		} else if (_col.transform.name == "One") {
			PlayerController._obj.FOUR_COUNT = 0;
			PlayerController._obj.SIX_COUNT = 0;
			PlayerController._obj.UpdateScore (1, 0);
		}
		// Stumps plays the hit animation but adds no runs.
		if (_col.transform.name == "Six" || _col.transform.name == "Four" || _col.transform.name == "Three" || _col.transform.name == "Two" || _col.transform.name == "One" || _col.transform.name == "Stumps") {
			_collider = _col.gameObject;
			_collider.GetComponent<Animator>().SetBool("normal", false);
			_collider.GetComponent<Animator>().SetBool("hit", true);
			// _collider keeps the zone that was hit, so BackToNormal can reset that same Animator
			// one second later.
			Invoke("BackToNormal", 1.0f);
		}
	}
	void BackToNormal()
	{
		_collider.GetComponent<Animator>().SetBool("hit", false);
		_collider.GetComponent<Animator>().SetBool("normal", true);
		
	}
}
