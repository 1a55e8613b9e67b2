/*
 * Runs a repeating enemy schedule: rockets for 20 seconds, then robots for 82, then a boss. Spawns
 * are gated by the static isEnemyDestroyed flag, which EnemyMovement sets when its enemy leaves.
 * Each spawn method clears the flag. Once a boss has spawned and the flag is set again, Update
 * restarts the coroutine for another cycle.
 */
using UnityEngine;
using System.Collections;

public class EnemySpawnTimings : MonoBehaviour {
	
	public GameObject[] Rockets;
	public GameObject[] Robots;
	public GameObject[] Boss;
	public Vector3 spawnPoint;
	public static bool isEnemyDestroyed = true;
	private int EnemyIndex;
	private bool isBossInstantiated;
	// Use this for initialization
	void Start () {
		spawnPoint = new Vector3 (14.77f, 0.0f, 0.0f);
		// Static fields outlive a scene, so the flag is reset here to let the first rocket spawn.
		isEnemyDestroyed = true;
		StartCoroutine (SpawnTimings ());
	}
	
	// Update is called once per frame
	void Update () {
		if (isBossInstantiated && isEnemyDestroyed) {
			isBossInstantiated=false;
			StopCoroutine (SpawnTimings());
			StartCoroutine (SpawnTimings ());
		}
	}
	IEnumerator SpawnTimings(){
		
		// Clears invokes left from an earlier cycle before rockets start: the first spawn attempt
		// comes at 3 s, then every 2 s.
		CancelInvoke ();
		InvokeRepeating ("SpawnRockets", 3f, 2f);
		
		Debug.Log ("Spawning Rockets");
		yield return new WaitForSeconds (20f);
		CancelInvoke ();



		// A robot is tried after 2 s, then every 5 s, but only while no spawned enemy is still
		// out.
		InvokeRepeating ("SpawnRobots", 2f, 5f);
		Debug.Log ("Spawning Robots");
		yield return new WaitForSeconds (82f);
		CancelInvoke ();



		Debug.Log ("Spawning Boss");
		// Tried every 5 seconds until a boss is out, so an enemy still on screen only delays it; the
		// boss leaving then starts the next cycle.
		do {
			yield return new WaitForSeconds (5f);
			SpawnBoss ();
		} while (!isBossInstantiated);
	}
	void SpawnRockets(){
		if(isEnemyDestroyed){
			Debug.Log ("RocketSpawned");
			isEnemyDestroyed = false;
			// Picks one of the first five prefabs, since integer Random.Range excludes 5.
			EnemyIndex = Random.Range (0, 5);
			Instantiate (Rockets[EnemyIndex], spawnPoint, Quaternion.identity);
		}
	}
	void SpawnRobots(){
		if(isEnemyDestroyed){
			Debug.Log ("RobotsSpawned");
			isEnemyDestroyed = false;
			EnemyIndex = Random.Range (0, 5);
			Instantiate (Robots[EnemyIndex], spawnPoint, Quaternion.identity);
		}
	}
	void SpawnBoss(){
		if (isEnemyDestroyed) {
			isBossInstantiated=true;
			isEnemyDestroyed = false;
			Debug.Log ("BossSpawned");
			// The boss is one of the first two prefabs.
			EnemyIndex = Random.Range (0, 2);
			Instantiate (Boss[EnemyIndex], spawnPoint, Quaternion.identity);
		}

	}
}
