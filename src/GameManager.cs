/*
 * Holds the run's score, deaths and coin display. saveScore checkpoints the score and resetScore
 * rolls back to it, while deaths only reset to zero. Coin totals live in the Store object, and the
 * coin text refreshes when another script sets the "cc" preference to 1.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;

public class GameManager : MonoBehaviour 
{
	public GUIText scoreText;
	int score;
	int savedScore;
	public GUIText deathText;
	int death;
	public GUIText cointext;
	int coins;
	public Soomla.Store.Example.storemain Store;

	void Update()
	{
		// Polled every frame; clearing the flag after refreshing makes each request update the
		// text only once.
		if (PlayerPrefs.GetInt ("cc") == 1) {
			updateCoins ();
			PlayerPrefs.SetInt ("cc",0);
			PlayerPrefs.Save ();
		}
	}

	void Start () 
	{
		score = 0;
		death = 0;
		UpdateScore();
		UpdateDeaths();
	}
	
	public void AddScore(int newScoreValue)
	{
		score += newScoreValue;
		UpdateScore ();
	}

	public int getScore()
	{
		return score;
	}

	public void saveScore(){
		savedScore = score;
	}
	
	void UpdateScore()
	{
		scoreText.text = score + "";
	}
	
	public void resetScore()
	{
		score=savedScore;
		UpdateScore ();
	}

	// coins
	public void updateCoins()
	{
		coins = Store.updateCoins ();
		cointext.text = coins + "";
	}

	public void addCoin(int coinsToAdd)
	{
		Store.addCoin (coinsToAdd);
	}
	public int getCoin()
	{
		return Store.updateCoins ();
	}

	public void removeCoin(int coinsToRemove)
	{
		Store.removeCoin (coinsToRemove);
	}

	// deaths
	public void AddDeath()
	{
		death++;
		Debug.Log(death);
		UpdateDeaths ();
	}
	public int getDeaths()
	{
		return death;
	}
	public void UpdateDeaths()
	{
		deathText.text = death + "";
	}
	
	public void resetDeaths()
	{
		death=0;
		UpdateDeaths ();
	}


}
