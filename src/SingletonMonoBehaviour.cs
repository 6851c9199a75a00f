/*
 * Exposes a static Instance that is found in the scene by type on first use and cached, logging an
 * error if none is found.
 */
using UnityEngine;

public class SingletonMonoBehaviour <T>: MonoBehaviour
where T : MonoBehaviour {

	private static T instance;

	public static T Instance{
		get{
			if (instance == null) {
				instance = (T)FindObjectOfType (typeof(T));

				if (instance == null) {
					Debug.LogError(typeof(T) + "is nothing");
				}
			}
			
			return instance;
		}
	}
}
