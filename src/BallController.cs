/*
 * Moves a bowled ball across the screen in fixed per-frame steps. It spawns at (11, -0.5) with a
 * fall speed and bounce factor picked from GameManager's current ball number. On first dropping
 * below groundY it reverses its vertical direction. Striking the stumps scores for the bowler,
 * plays a sound and runs the bowled animation for one second.
 */
using UnityEngine;

public class BallController : MonoBehaviour {

	public static int BALL_NUMBER_1 = 1;
	public static int BALL_NUMBER_2 = 2	;
	public static int BALL_NUMBER_3 = 3;
	public static int BALL_NUMBER_4 = 4;
	public static int BALL_NUMBER_5 = 5;
	public static int BOUNCER = 6;
	public static int lastBall = 7;

	const int ArrayCount = 4;
	float[] xForce;
	float[] yForce;
	float[] gravityScale;
	float[] bounceScale;

	GameObject _collider;
	public bool hit = false;
	public float bounce;
	public float gravity;
	public float xSpeed;
	public float ySpeed;
	public PhysicsMaterial2D bounceMaterial;
	public string str;
	bool b_isBallHit = false;
	float groundY=-3.73f;

	// Use this for initialization
	void Start () {
		SetBallVariable ();
		// The ball always removes itself four seconds after spawning, whether or not it hits
		// anything.
		Destroy (gameObject, 4);
	}
	
	void SetBallVariable () {
		xSpeed = -0.231f;
		// Only ball numbers 1 to 5 set ySpeed and bounce; any other value, including BOUNCER,
		// keeps the inspector values.
		if (GameManager._obj.BALL_NUMBER == BALL_NUMBER_1) {
			ySpeed = -0.06f;
			bounce = -0.8f;		
		} else if (GameManager._obj.BALL_NUMBER == BALL_NUMBER_2) {
			ySpeed = -0.065f;
			bounce = -.7f;
		} else if (GameManager._obj.BALL_NUMBER == BALL_NUMBER_3) {
			ySpeed = -0.072f;
			bounce = -0.63f;
		} else if (GameManager._obj.BALL_NUMBER == BALL_NUMBER_4) {
			ySpeed = -0.072f;
			bounce = -0.52f;
		} else if (GameManager._obj.BALL_NUMBER == BALL_NUMBER_5) {
			ySpeed = -0.075f;
			bounce = -.6f;
		}
		this.transform.position = new Vector3(11, -0.5f, 0);
	}

	void UpdatePosition () {

	}

	// Update is called once per frame
	void Update () {
		if (GameManager._obj.b_isGamePaused)
			return;
		if (!hit) {
			// The bounce happens only once because b_isBallHit stays true. With ball 1, ySpeed
			// -0.06 times bounce -0.8 gives +0.048, so the ball rises at 80% of its fall speed.
			if (this.transform.position.y < groundY && !b_isBallHit) {
				Debug.Log ("ball reversed time  :\t" + this.transform.position.x);
				b_isBallHit = true;
				ySpeed = ySpeed * bounce;
			}
			// Steps are per frame, not scaled by time, so travel speed follows the frame rate.
			this.transform.position = new Vector3 (this.transform.position.x + xSpeed, this.transform.position.y + ySpeed, 0);
		}
	}
	void OnCollisionEnter2D (Collision2D _col) {
	}


	void OnTriggerEnter2D (Collider2D _col) {
		// Matches by object name, so the stumps object must be named exactly Stumps.
		if (_col.transform.name == "Stumps") {
			PlayerController._obj.UpdateScore(0,_Players.BOWLER);
			_collider = _col.gameObject;
			_collider.GetComponent<Animator>().SetBool("normal",false);
			_collider.GetComponent<Animator>().SetBool("bowled",true);
			SoundManagaer._obj.PlayBowledSound ();
			Invoke("BackToNormal",1f);
		}
	}

	void BackToNormal () {
		_collider.GetComponent<Animator>().SetBool("bowled",false);
		_collider.GetComponent<Animator>().SetBool("normal",true);
	}
}
