using UnityEngine;

public class CamelSpawner : MonoBehaviour
{
	/// <summary>
	/// Brings a dead player back into play: turns back on what PlayerManagerCamel.GameOver turned off.
	/// </summary>
	public void ResumeGameplay ()
	{
		PlayerManagerCamel player = PlayerManagerCamel.instance;
		player.transform.GetChild (1).gameObject.SetActive (true);
		player.GetComponent<Collider2D> ().enabled = true;
		player.GetComponent<Rigidbody2D> ().isKinematic = false;
		player.checkPointTimer = 30f;
		player.ResetDamagePercent ();
	}
}
