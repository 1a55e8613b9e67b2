/*
 * Drives a pooled fire enemy left and, on about half its activations, lets its bullet child drop
 * under weak gravity until it is frozen near y = 1; disabling restores the children's physics and
 * positions for reuse.
 */
using UnityEngine;

public class EnemyFireMovementLinear : MonoBehaviour {
	
	public float SpeedFactor = 10;
	public GameObject SunBullet;
	public GameObject Fire;
	private int range;
	private int SunBulletPos;

	
	void OnEnable(){

		// Integer Random.Range excludes the upper bound, so range is 0 or 1.
		range = Random.Range (0, 2);
		if (range == 1) {
			SunBullet.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 0.1f;
		}



	}
	void OnDisable(){
		SunBullet.gameObject.GetComponent<Rigidbody2D> ().isKinematic = false;
		SunBullet.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 0;
		SunBullet.transform.localPosition = new Vector3 (0, 0.39f, 0.0f);
		Fire.transform.localPosition = new Vector3 (0, 0, 0.0f);

	}
	// Update is called once per frame
	void Update () {
		if (range == 1) {
			if (SunBullet.gameObject.transform.position.y <= 1.0f) {
				SunBullet.gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
			}
		}
		
		// Each frame queues another MoveFire two seconds ahead, so the leftward motion starts two
		// seconds after activation.
		Invoke ("MoveFire", 2f);
		if (this.transform.position.x < -10) {
			// The pool key is the prefab name with Instantiate's clone suffix removed.
			string enemyName = this.gameObject.name.Replace ("(Clone)", string.Empty);
			PoolManager.Instance.Recycle (enemyName, this.gameObject);
		}

	}
	void MoveFire(){
		transform.Translate(-(Time.deltaTime*SpeedFactor),  0,  0);

	}
}
