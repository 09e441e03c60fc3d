/*
 * Lazy single instance of T: Instance returns the stored one, else finds an existing T, else
 * creates a hidden, unsaved GameObject holding T. Awake keeps the object across scene loads and
 * destroys any later duplicate.
 */
using UnityEngine;

public class SingeltonBase<T> : MonoBehaviour where  T : Component {
	
	private static T _instance;

	public static T Instance{
		
		get {
			
			if(_instance == null){
				//lookng for exisitng instance
				_instance =  FindObjectOfType (typeof (T)) as T;
				
				if(_instance == null){
					//didnt find any so making new instance					
					_instance = new GameObject {hideFlags = HideFlags.HideAndDontSave}.AddComponent(typeof(T)) as T;
				}
				
			}
			return _instance;
			
		}
		
	}


	public virtual void Awake(){
		
		DontDestroyOnLoad(gameObject);
		
		if(_instance == null){
			
			_instance = this as T;

		}else if(_instance != this as T){	
			
			Destroy(gameObject);
			
		}
		
	}
}
