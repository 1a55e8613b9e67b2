using System.Collections.Generic;
using UnityEngine;

public class PoolManager : MonoBehaviour
{
	public static PoolManager Instance;

	Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>> ();

	void Awake ()
	{
		Instance = this;
	}

	/// <summary>
	/// Deactivates the object and keeps it under its prefab's name.
	/// </summary>
	public void Recycle (string name, GameObject obj)
	{
		obj.SetActive (false);
		if (!pool.ContainsKey (name)) {
			pool [name] = new List<GameObject> ();
		}
		pool [name].Add (obj);
	}
}
