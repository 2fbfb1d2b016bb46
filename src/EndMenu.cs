/*
 * Runs the end-of-level screen: finalResult keeps the level's completion flag, best score and
 * fewest deaths in PlayerPrefs, then updateText shows the results and awards one to three hats,
 * and taps on the menu buttons load the next level, reload this one or open the menu. Hats are
 * read in Awake, before finalResult can overwrite them, so upgrades compare against the value from
 * level start.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class EndMenu : MonoBehaviour
{
	public GUITexture next;
	public GUITexture reset;
	public GUITexture meny;
	public GUITexture levelstar;
	public GUITexture scorestar;
	public GUITexture deathstar;
	public GameObject menyend;
	public GUIText deathText;
	public GUIText starText;
	public AudioSource ljud;
	int level; 
	int previousScore;
	int previousDeaths;
	int previousStars;


	void Awake(){
		previousStars = PlayerPrefs.GetInt(Application.loadedLevel + "hats");
	}

	void Start () {
		level = Application.loadedLevel;
	}
	
	void Update()
	{
		HandleInput();
	}

	public void finalResult(int score, int deaths)
	{
		Debug.Log (previousStars);
		// Keys are the build index followed by a suffix, so level 3 uses "3complete", "3score" and
		// so on. A missing key reads as 0, but a missing deaths key as int.MaxValue, so the first
		// finish stores its deaths.
		PlayerPrefs.SetInt (Application.loadedLevel + "complete", 1); 
		previousScore = PlayerPrefs.GetInt(Application.loadedLevel + "score");
		previousDeaths = PlayerPrefs.GetInt(Application.loadedLevel + "deaths", int.MaxValue);
		// Only a higher score or fewer deaths replaces the stored best; a tie leaves it as it is.
		if(previousScore < score){
			PlayerPrefs.SetInt(Application.loadedLevel + "score",score);
		}
		if(previousDeaths > deaths){
			PlayerPrefs.SetInt(Application.loadedLevel + "deaths",deaths);
		}
		PlayerPrefs.Save();
		updateText (score, deaths);
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("Map", Application.loadedLevel);
		parameters.Add("Deaths", deaths);
		Analytics.CustomEvent("MapComplete", parameters);
	}

	public void updateText(int score, int deaths)
	{
		deathText.text = deaths + "";
		starText.text = score + "";
		levelstar.enabled = true;
		// Meeting both goals always writes 3 hats. Unset goal keys read as 0, so any non-negative
		// score meets the score goal and only zero deaths meets the death goal.
		if (score >= PlayerPrefs.GetInt(Application.loadedLevel + "stargoal") && deaths <= PlayerPrefs.GetInt(Application.loadedLevel + "deathgoal")) {
			scorestar.enabled = true;
			deathstar.enabled = true;
			PlayerPrefs.SetInt(Application.loadedLevel+ "hats", 3 );
			PlayerPrefs.Save ();
				}
		else if(deaths <= PlayerPrefs.GetInt(Application.loadedLevel + "deathgoal")){
			deathstar.enabled = true;
			// Partial results never lower the record: with 3 hats stored, meeting one goal keeps
			// 3, because the write is skipped unless fewer than 2 were stored at level start.
			if(previousStars < 2){
				PlayerPrefs.SetInt(Application.loadedLevel+ "hats", 2 );
			PlayerPrefs.Save ();
					}

		}

		else if(score >= PlayerPrefs.GetInt(Application.loadedLevel + "stargoal")){
			scorestar.enabled = true;
			if(previousStars < 2){
				Debug.Log (previousStars);
				PlayerPrefs.SetInt(Application.loadedLevel+ "hats", 2 );
				PlayerPrefs.Save ();
			}
		}

		else if(previousStars < 2){

			PlayerPrefs.SetInt(Application.loadedLevel+ "hats", 1 );
			PlayerPrefs.Save ();
		}

	}

	void HandleInput()
	{
		// Only the first touch counts, in the frame it begins, and only while the end menu object
		// is active.
		if (Input.touchCount > 0) 
		{
			Touch touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Began) 
			{ 	

				// For mobile
				if(menyend.activeSelf && next.HitTest(touch.position, Camera.main))
				{
					ljud.Play(); 
					// Time speed goes back to 1 before each load, so the new scene does not start
					// with the current scale.
					Time.timeScale=1;
					Application.LoadLevel(level+1);
				}

				else if(menyend.activeSelf && reset.HitTest(touch.position, Camera.main))
				{	
					ljud.Play();
					Time.timeScale=1;
					Application.LoadLevel(Application.loadedLevel);

				}

				else if(menyend.activeSelf && meny.HitTest(touch.position, Camera.main))
				{
					ljud.Play();
					Time.timeScale=1;
					Application.LoadLevel ("menuscene");
				}
			}
		}

	}

}
