/*
 * Shows a random sprite each time a pooled palm tree is enabled, scrolls it left with the game
 * speed, and recycles it once off screen.
 */
using UnityEngine;

public class EnemyPalmTree : MonoBehaviour {

	public Sprite[] TreeSprite;
	int spriteIndex;





	void OnEnable () {
		spriteIndex = Random.Range (0,TreeSprite.Length);
		GetComponent<SpriteRenderer>().sprite = TreeSprite[spriteIndex];
	}

	// Update is called once per frame
	void Update () {
		// The step is 0.015 units per frame times Constants.game_speed; for example, speed 2 gives
		// 0.03.
		transform.localPosition-=new Vector3(0.015f*Constants.game_speed,0,0);

		if (this.transform.position.x < -10 || this.transform.position.y < -5) {
			string enemyName = this.gameObject.name.Replace ("(Clone)", string.Empty);
			PoolManager.Instance.Recycle ( enemyName , this.gameObject );
		}

	}
	
}
