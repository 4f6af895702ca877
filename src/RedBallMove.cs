/*
 * Moves a ball in straight steps at a fixed height of 1, picks a new random step after a random
 * 0.3 to 3 seconds, and reverses it when the ball collides.
 */
using UnityEngine;

public class RedBallMove : MonoBehaviour {

	Transform ball;

	float xMove;
	float zMove;

	float currentTime = 0;
	float timeToChange = 1;

	void Awake() {
		ball = transform;
	}

	// Use this for initialization
	void Start () {
		// Each value is a per-frame offset of at most 0.045 units on its axis.
		xMove = Random.Range (-0.045f, 0.045f);
		zMove = Random.Range (-0.045f, 0.045f);
	}
	
	// Update is called once per frame
	void Update () {
		// A time scale of 0 freezes the ball.
		if (Time.timeScale != 0) {
			ball.position = new Vector3 (ball.position.x + xMove, 1, ball.position.z + zMove);

			currentTime += Time.deltaTime;

			if (currentTime >= timeToChange) {
				timeToChange = Random.Range (0.3f, 3f);
				currentTime = 0;

				xMove = Random.Range (-0.045f, 0.045f);
				zMove = Random.Range (-0.045f, 0.045f);
			}
		}
	}

	void OnCollisionEnter(Collision coll) {
		Debug.Log ("COLL!");
		// Both axes are flipped, so the ball heads back the way it came.
		xMove = -xMove;
		zMove = -zMove;
	}
}
