using UnityEngine;

public class EnemyAttack : MonoBehaviour {
	public GameObject profebAttack;
	public float range = 5f;
	public float bulletSpeed = 1f;
	public float interval = 5f;
	GameObject player;
	bool canAttack = false;

	public GameObject originalFace, attackFace;

	// Start is called before the first frame update
	void Start () {
		originalFace.SetActive (true);
		attackFace.SetActive (false);
		player = GameObject.Find ("Player");
	}

	// Update is called once per frame
	void Update () {
		// Fires only while the player is within range on either side of this enemy.
		if (Mathf.Abs (transform.position.x - player.transform.position.x) < range) {
			if (!canAttack) {
				canAttack = true;
				// The random period is drawn once per start, so each attack burst keeps one fixed
				// interval until it is cancelled.
				InvokeRepeating ("Attack", 0, Random.Range(interval, interval+ 3f));
			}
		} else {
			if (IsInvoking ("Attack")) {
				CancelInvoke ("Attack");
				canAttack = false;
			}
		}
	}

	void Attack () {
		attackFace.SetActive (true);
		originalFace.SetActive (false);
		Invoke ("OriginalFace", 0.5f);
		// Spawns at this enemy's position and aims at where the player is right now, not where the
		// player will be.
		GameObject bullet = Instantiate (profebAttack, transform.position, new Quaternion ());
		Vector3 direction = player.transform.position - bullet.transform.position;
		direction=direction.normalized;
		bullet.GetComponent<Rigidbody2D> ().velocity = direction * bulletSpeed;
	}

	void OriginalFace () {
		attackFace.SetActive (false);
		originalFace.SetActive (true);
	}

	
}
