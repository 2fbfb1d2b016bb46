/*
 * Shows a native alert once the loaded level is marked complete. Setting the LastMap flag after
 * opening it stops the check in Update from reopening it on later frames.
 */
using UnityEngine;
using TheNextFlow.UnityPlugins;

public class LastMapEnd : MonoBehaviour
{
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(PlayerPrefs.GetInt(Application.loadedLevel + "complete") == 1 && PlayerPrefs.GetInt("LastMap") != 1){
            PopUp();
        }
	}


    void PopUp()
    {

        MobileNativePopups.OpenAlertDialog("Well done!", "You completed the last map! More maps will be added soon, we promise!", "Close", () => { });
        PlayerPrefs.SetInt("LastMap",1);
    }
}
