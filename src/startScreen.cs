/*
 * Fills in the level's star and death goals, then shows only the start menu until a touch begins
 * on the play texture; that touch plays a sound, hides the menu, shows the GUI and controls, and
 * sets the time scale to 1.
 */
using UnityEngine;

public class startScreen: MonoBehaviour 
{
    public GUIText starGoal;
    public GUIText deathGoal;
	public GUITexture play;
	public GameObject startMenu;
	public GameObject gui;
    public GameObject controls;
	public AudioSource ljud;
	public LevelManager manager;
	
	void Start () {
        objective();
        gui.gameObject.SetActive (false);
	    controls.gameObject.SetActive (false);
        startMenu.gameObject.SetActive (true);
	}

    void objective()
    {
        // Appending string.Empty turns the manager's goal values into text for the labels.
        starGoal.text = manager.starGoal +string.Empty ;
        deathGoal.text = manager.deathGoal + string.Empty;
    }
	void Update() {
		// Only the first touch is read, and only while the start menu is active.
		if (startMenu.activeSelf == true && Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Began && startMenu.activeSelf == true && play.HitTest (touch.position, Camera.main) == true) {
				ljud.Play ();
				startMenu.gameObject.SetActive (false);
				gui.gameObject.SetActive (true);
                controls.gameObject.SetActive(true);
                // A time scale of 1 runs game time at normal speed.
                Time.timeScale = 1;
			}
		}

	}
}
