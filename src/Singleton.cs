using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;
	
	public static T Instance
	{
		get
		{
			if(_instance == null)
			{
				// Uses an instance already in the scene before creating a new one.
				_instance = GameObject.FindObjectOfType<T>();
				
				
				if(_instance == null)
				{
					GameObject singleton = new GameObject (typeof(T).Name);
					
					_instance = singleton.AddComponent<T>();
				}
			}
			return _instance;
		}
	}
	
	public virtual void Awake()
	{
		// The first instance survives scene loads, even when Instance found it before this Awake;
		// any later one destroys its whole GameObject.
		if (_instance == null || _instance == this)
		{
			_instance = this as T;
			DontDestroyOnLoad (this.gameObject);
		}
		else
		{
			Destroy (this.gameObject);
		}
	}
}
