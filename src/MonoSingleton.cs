/*
 * Gives each subclass one shared instance: Instance returns the cached one, else finds one in the
 * scene, else creates a GameObject carrying the component, parented under a "Main" object if one
 * exists.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T: MonoSingleton<T> {

	private static T m_Instance;
	public static T Instance{
		get
		{
			if (m_Instance == null) {
				m_Instance = FindObjectOfType (typeof(T)) as T;
				if (m_Instance == null) {
					m_Instance = new GameObject (typeof(T).ToString (), typeof(T)).GetComponent<T> ();
					if (GameObject.Find ("Main") != null) {
						m_Instance.transform.parent = GameObject.Find ("Main").transform;
					}
				}
			}
			return m_Instance;
		}
	}

	void OnApplicationQuit () {
		// release reference on exit
		m_Instance=null;
	}

    protected MonoSingleton() { }

	public virtual void Init(){	}
}
