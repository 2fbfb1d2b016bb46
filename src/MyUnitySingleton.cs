using UnityEngine;

/// <summary>
/// The first instance survives scene loads. Any later copy destroys its whole GameObject in Awake.
/// Instance is null until the first Awake runs.
/// </summary>
public class MyUnitySingleton : MonoBehaviour
{
	#region Static Access
	//Reference the instance of the singleton any time we want to access it
	private static MyUnitySingleton instance = null;
	//Allow read access of the singleton
	public static MyUnitySingleton Instance { get { return instance; } }
	#endregion
	
	//Start is not useful since it is only called once at the
	//start of execution - consider Awake instead
	void Awake()
	{
		// if another instance of the singleton already exists
		if ( instance != null && instance != this )
		{
            //destroy the game object if its not the singleton
			Destroy( this.gameObject );
			// Returning keeps the duplicate from overwriting instance.
			return;
		}
		
		//Set out instance to this object
		instance = this;
		//prevent destruction when switching scenes
		DontDestroyOnLoad( this.gameObject );
	}
}
