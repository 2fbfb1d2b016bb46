/*
 * Holds a level's respawn point and its finish. Awake publishes the instance that checkpoints
 * call; Start stores the goals under the loaded level's number and places the player at the start
 * checkpoint. A death respawns at the latest checkpoint reached, or the start; the end stops time,
 * then shows the results.
 */
using System.Linq;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
	public static LevelManager Instance { get; private set; }

	public int starGoal;
	public int deathGoal;
	public Player player;
	public Checkpoint[] checkpoints;
	public GameManager game;
	public EndMenu endMenu;
	Checkpoint _currentCheckpoint;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// EndMenu judges the hats against these keys.
		PlayerPrefs.SetInt(Application.loadedLevel + "stargoal", starGoal);
		PlayerPrefs.SetInt(Application.loadedLevel + "deathgoal", deathGoal);
		// First throws if no checkpoint has stateStart.
		_currentCheckpoint = checkpoints.First(c => c.state == checkpointState.stateStart);
		player.transform.position = _currentCheckpoint.transform.position;
	}

	public void KillPlayer()
	{
		game.AddDeath();
		game.resetScore();
		player.transform.position = _currentCheckpoint.transform.position;
	}

	public void SetCheckpoint(Checkpoint checkpoint)
	{
		_currentCheckpoint = checkpoint;
		checkpoint.state = checkpointState.stateHit;
		game.saveScore();
	}

	public void EndLevel()
	{
		endMenu.menyend.SetActive(true);
		Time.timeScale = 0;
		endMenu.finalResult(game.getScore(), game.getDeaths());
	}
}
