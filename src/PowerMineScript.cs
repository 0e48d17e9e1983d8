/*
 * Lays up to rows × 15 mines in rings around the player and tracks which slots are filled in
 * minesStatus. The row count comes from the stored mines level. Mines come from a pool sized in
 * Start, and their recycle event clears the slot, so the next deployMines refills only the gaps.
 * resetPower recycles live mines and rebuilds the state.
 */
using UnityEngine;
using System.Collections.Generic;
public class PowerMineScript : MonoBehaviour {

	private const int TOTAL_MINES = 15;
	private const float MINE_DEFAULT_RADIUS = 10;
	private float mineRadius = MINE_DEFAULT_RADIUS;
	private const float MINE_POS_STEP = 3;

	private const float BASE_MINE_DAMAGE = 12f;
	private const float MINE_DAMAGE_STEP = 6f;


	public MineItemScript minePrefab;
	public GameObject player;

	private int minePowerLevel;

	private int rows;
	private bool[,] minesStatus;
	float angleStep;

	float mpX, mpZ;

	List<MineItemScript> plantedMinesList;

	void OnEnable() {
		MineItemScript.OnMineRecycled += onMineDestroyed;

	}

	void OnDisable() {
		MineItemScript.OnMineRecycled -= onMineDestroyed;
	}
	 
	void Start ()
	{
		mineInit ();
		//create pool
		ObjectPool.CreatePool<MineItemScript> (minePrefab, rows*TOTAL_MINES);
	}
	
	public void deployMines ()
	{
		float angle = 0;
		Vector3 cen = player.transform.position;
		float rad = 0;
		mineRadius = MINE_DEFAULT_RADIUS;
		float currentDamage = BASE_MINE_DAMAGE;
		
		for (int i = 0; i < rows; i ++) {
			for (int j = 0; j < TOTAL_MINES; j++) {
				
				// Occupied slots are skipped but angle still advances, so each slot keeps a fixed
				// position on its ring.
				if (!minesStatus [i, j]) {
					minesStatus [i, j] = true;
					rad = angle * Mathf.Deg2Rad;
					mpX = cen.x + mineRadius * Mathf.Cos (rad);
					mpZ = cen.z + mineRadius * Mathf.Sin (rad);
					Vector3 tp = new Vector3 (mpX, cen.y, mpZ);
					MineItemScript item = ObjectPool.Spawn<MineItemScript> (minePrefab);
					item.onSpawn (i, j, currentDamage+minePowerLevel, tp);
					plantedMinesList.Add (item);
				}				
				angle += angleStep;
				
			}
			
			currentDamage += MINE_DAMAGE_STEP;
			
			// Half a step between rows staggers the rings. Row 0 spans 0 to 336 degrees, then
			// angle reaches 372, so row 1 starts 12 degrees past row 0.
			angle += angleStep/2;
			
			// Radius and damage grow per row: row 0 sits at 10 with 12 + level, and row 1 at 13
			// with 18 + level.
			mineRadius += MINE_POS_STEP;
		}
	}


	public void resetPower() {
		for(int i =0;i<plantedMinesList.Count;i++) {
			if(plantedMinesList[i].gameObject!=null && plantedMinesList[i].gameObject.activeSelf){
				Debug.Log("simple recycle");
				plantedMinesList[i].onSimpleRecycle();
			}
		}

		mineInit ();
	}

	void mineInit() {
		plantedMinesList = new List<MineItemScript>();
		
		minePowerLevel = PreferenceManager.getMinesLevel();
		
		// Level thresholds give 1, 3 or 5 rows, which sets the minesStatus size and the pool size.
		if (minePowerLevel >= Constants.LV_AIRSTRIKE_3)
			rows = 5;
		else if (minePowerLevel >= Constants.LV_AIRSTRIKE_2)
			rows = 3;
		else
			rows = 1;
		
		
		minesStatus = new bool[rows, TOTAL_MINES];
		
		angleStep = 360 / TOTAL_MINES;
	}

	//recieve event to populate grid again
	void onMineDestroyed(int row, int col) {
		minesStatus[row,col]=false;
	}


	
}
