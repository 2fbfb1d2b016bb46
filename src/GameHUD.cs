/*
 * Empty behaviour: its Start and Update methods do nothing.
 */
using UnityEngine;

public class GameHUD : MonoBehaviour 
{
	

	void Start () 
	{
	
	}
	
	void Update()
	{
	
	}


}
