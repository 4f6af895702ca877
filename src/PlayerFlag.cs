using UnityEngine;

public class PlayerFlag : MonoBehaviour {

	public Transform flag;
	Transform player;
	GameController gc;

	void Awake() {
		player = transform;
		// Needs one object tagged "GM" that carries a GameController.
		gc = GameObject.FindGameObjectWithTag ("GM").GetComponent<GameController> ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// The F key, like SetFlag, refuses while paused or after the level ends.
		if (Input.GetKeyDown (KeyCode.F) && !gc.IsPause () && !gc.IsEndLevel() && gc.GetFlagNumber() > 0) {
			Transform f = Instantiate (flag);
			f.position = new Vector3 (player.position.x, -0.5f, player.position.z);

			gc.RemoveFlag ();
		}
	}

	public void SetFlag() {
		if (!gc.IsPause () && !gc.IsEndLevel() && gc.GetFlagNumber() > 0) {
			Transform f = Instantiate (flag);
			f.position = new Vector3 (player.position.x, -0.5f, player.position.z);

			gc.RemoveFlag ();
		}
	}
}
