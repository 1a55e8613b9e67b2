/*
 * Slides an enemy left; past x = -10 it is destroyed and the spawner's flag is set, allowing the
 * next spawn.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour {
	
	public float SpeedFactor = 10;

	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(-(Time.deltaTime*SpeedFactor),  0,  0);
		if (this.transform.position.x < -10) {
			Destroy (this.gameObject);
			EnemySpawnTimings.isEnemyDestroyed = true;
		}
	}
}
