/*
 * Starts the level music per the stored setting. After one fixed-update step it counts every
 * object tagged enemy, SAM, air attack or LandTurret as the mission total. EnemyDied counts down
 * and completes the level at zero, and PlayerDied ends the game; both log mission analytics
 * events.
 */
using UnityEngine;
using System.Collections;

public class Tank3DLevelController : MonoBehaviour {

	public int TotalEnemies
	{
		get{ return totalEnemies; }
	}
	
	[SerializeField] private HudScript hudscript;
	private int enemyCount;
	private int totalEnemies;

	private GameObject music;
	private HealthController playerHealthController;


	private IEnumerator Start ()
	{
		music = GameObject.Find ("AudioSource");
		if (PreferenceManager.getMusicStatus())
			Methods.playMusic(music.GetComponent<AudioSource>());
		else
			Methods.stopMusic(music.GetComponent<AudioSource>());

		Constants.Current_Scene=Constants.Android_Scene.GAMEPLAY;

		// The player and enemy lookups run only after this fixed-update step, not in the first
		// frame.
		yield return new WaitForFixedUpdate();

		playerHealthController = GameObject.FindGameObjectWithTag (Constants.TANK3D_TAG_PLAYER).GetComponent<HealthController> ();

		GameObject[] enemies = GameObject.FindGameObjectsWithTag (Constants.TANK3D_TAG_ENEMY);
		GameObject[] sams = GameObject.FindGameObjectsWithTag (Constants.TANK3D_TAG_SAM);
		GameObject[] AirAttack = GameObject.FindGameObjectsWithTag (Constants.TANK3D_TAG_AIRATTACK);
		GameObject[] LandTurret = GameObject.FindGameObjectsWithTag ("LandTurret");
		
		totalEnemies = enemyCount = enemies.Length + sams.Length + AirAttack.Length +LandTurret.Length;

		// With no tagged enemies the total falls back to 3, so three EnemyDied calls still finish
		// the level.
		if(totalEnemies ==0 ) {
			totalEnemies = enemyCount = 3;
		}
		
		int tCash = 0;

		print ("TOTAL XP: " + (int)(tCash*0.1f));
        SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.Return_Game_Mode() + "Mission" + Constants.Selected_Level.ToString() + ":Start");
	}
	
	public int EnemiesEliminated {
		get { return totalEnemies - enemyCount; }
	}
	
	public int EnemiesCount {
		get { return totalEnemies; }
	}

	/// <summary>
	/// This equals the live enemyCount: with 5 in total and 2 killed, eliminated is 2 and remaining
	/// is 3.
	/// </summary>
	public int RemainingEnemies()
	{
		return EnemiesCount-EnemiesEliminated;
	}
	
	void Update() {
	}
	
	void PlayerDied() {
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.Return_Game_Mode() + "Mission" + Constants.Selected_Level.ToString() + ":Fail");
		hudscript.gameOver();
	}
	
	void EnemyDied() {
		enemyCount--;
		if(enemyCount <= 0) {
			hudscript.lvlComplete (false);
			
		}
		
		// The suffix is the running kill count, so the second death logs ShipDestroyed2.
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.Return_Game_Mode() + "Mission" + Constants.Selected_Level.ToString() + ":ShipDestroyed" + (totalEnemies-enemyCount).ToString());
	}
	
	
}
