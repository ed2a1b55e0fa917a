using UnityEngine;

/// <summary>
/// X.Instance is the scene's X.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance {
		get { return FindObjectOfType<T>(); }
	}
}
