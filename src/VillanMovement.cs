/*
 * Slides a pooled villain left until x falls below 7, makes it climb from about 15 seconds on, and
 * recycles it at y = 2 or past x = -10.
 */
using UnityEngine;
using System.Collections;

public class VillanMovement : MonoBehaviour {
	
	public float SpeedFactor = 10;

	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame's coroutine moves the villain up once, 15 seconds later.
		StartCoroutine (MoveUp ());
		if (this.transform.position.x >= 7f) {
			transform.Translate (-(Time.deltaTime * SpeedFactor), 0, 0);
				}
		if (this.transform.position.x < -10 || this.transform.position.y >= 2) {
			string enemyName = this.gameObject.name.Replace ("(Clone)", string.Empty);
			PoolManager.Instance.Recycle (enemyName, this.gameObject);

		}
	}
	IEnumerator MoveUp(){
		yield return new WaitForSeconds (15f);
				transform.Translate (0, Time.deltaTime * (SpeedFactor + 2), 0);


	}

}
