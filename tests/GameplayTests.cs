/*
 * Loads the gameplay scene and checks the scripts against the values set up by Scenes and by saved
 * prefs. Each test seeds PlayerPrefs or Constants, then loads Gameplay. It drives the scene with
 * SendMessage and Engine.Run and then reads object fields, prefs or Find results. Objects that are
 * hidden are expected to be missing from Find.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
	[Fact]
	public void KillingEveryTaggedEnemyCompletesTheLevel()
	{
		Constants.Selected_Level = 1;
		Constants.isEscapeLevel = false;
		Load("Gameplay");
		Engine.Frame();
		GameObject level = Find("Level");
		// The expected 4 is one object each for the Enemy, SAM, AirAttack and LandTurret tags.
		Assert.Equal(4, level.GetComponent<Tank3DLevelController>().TotalEnemies);
		for (int i = 0; i < 3; i++)
			level.SendMessage("EnemyDied");
		Assert.Null(Find("HUD/LevelComplete"));
		level.SendMessage("EnemyDied");
		Assert.NotNull(Find("HUD/LevelComplete"));
		// Finishing riot level 1 (Selected_Level 1, not escape) is expected to save 2 as the riot
		// level.
		Assert.Equal(2, PreferenceManager.getRiotLevel());
		level.SendMessage("PlayerDied");
		Assert.NotNull(Find("HUD/GameOver"));
	}

	[Fact]
	public void NoTaggedEnemiesMakesAKillTargetOfThree()
	{
		// LoadLevel without Load runs no frame, so the tagged objects are hidden before the
		// scripts' first frame; with none left, the expected target is 3.
		Application.LoadLevel("Gameplay");
		foreach (string tag in new[] { "Enemy", "SAM", "AirAttack", "LandTurret" })
			GameObject.FindGameObjectWithTag(tag).SetActive(false);
		Engine.Run(0.1f);
		Assert.Equal(3, Find("Level").GetComponent<Tank3DLevelController>().TotalEnemies);
	}

	[Fact]
	public void SelectedGunsShipIsSetUpWithTheSingleJoystick()
	{
		PlayerPrefs.SetInt("SelectedGun", 2);
		PlayerPrefs.SetFloat("Gun2Stability", 175);
		Load("Gameplay");
		GameObject ship = Find("Player/Ship2");
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
		// Worked numbers for gun 2, index 1: stability is the saved 175 rather than the base 150,
		// zoom is the base 1.5 and capacity is the base 8.
		Assert.Equal(175, ship.GetComponent<HealthController>().health);
		Assert.Equal(1.5f, Find("HUDCamera").GetComponent<tempEvent>().rateOfFire);
		Assert.Equal(8, ship.GetComponent<ShipController>().forwardTorque);
		Assert.True(ship.GetComponent<SingleJoyStickController>().enabled);
		Assert.False(ship.GetComponent<DoubleJoyStickController>().enabled);
		PlayerAttributesLoader loader = Find("Player").GetComponent<PlayerAttributesLoader>();
		Assert.True(loader.SingleJoystick.activeSelf);
		Assert.False(loader.DoubleJoystick.activeSelf);
	}

	[Fact]
	public void RetryWithThePromoTankTakesThePromoShip()
	{
		Constants.retryWithPromoTank = true;
		Load("Gameplay");
		Constants.retryWithPromoTank = false;
		Assert.NotNull(Find("Player/Ship3"));
	}

	[Fact]
	public void HeliIntroFacesAlongTheOrbitThenDropsThePlayer()
	{
		Load("Gameplay");
		MoveHeli heli = Find("Heli").GetComponent<MoveHeli>();
		Engine.Run(5);
		Vector3 p = heli.transform.position;
		// The yaw is expected to be minus atan2 of the offset from the origin (100, 0, 50), in
		// degrees, to 3 decimal places.
		Assert.Equal(-Mathf.Atan2(p.z - 50, p.x - 100) * Mathf.Rad2Deg, heli.transform.localEulerAngles.y, 3);
		Assert.False(heli.player.activeSelf);
		Engine.Run(15);
		Assert.True(heli.player.activeSelf);
		// The heli component is expected to be destroyed once the player is dropped.
		Assert.True(heli == null);
		Assert.True(Find("Level").transform.position.z > 0);
	}

	[Fact]
	public void ExplodedMineFreesOnlyItsSlotAfterTheExplosion()
	{
		PlayerPrefs.SetInt("MinesLevel", 2);
		Load("Gameplay");
		PowerMineScript mines = Find("Mines").GetComponent<PowerMineScript>();
		mines.deployMines();
		Assert.Equal(45, LiveMines());
		GameObject mine = Find("Mine");
		Vector3 slot = mine.transform.position;
		mine.GetComponent<MineItemScript>().onRecycle();
		// One second after the mine is triggered, it still counts as live, and deploying adds
		// nothing.
		Engine.Run(1);
		mines.deployMines();
		Assert.Equal(45, LiveMines());
		Engine.Run(1);
		// After the second second the exploded mine is gone, and the next deploy refills only its
		// slot, at the same position.
		Assert.Equal(44, LiveMines());
		mines.deployMines();
		Assert.Equal(45, LiveMines());
		Assert.Equal(slot, Find("Mine").transform.position);
	}

	/// <summary>
	/// Counts only active root objects named Mine.
	/// </summary>
	static int LiveMines() => Engine.Roots.Count(g => g.name == "Mine" && g.activeSelf);

	[Fact]
	public void PauseStopsGameTimeAndItsButtonsWork()
	{
		Load("Gameplay");
		Find("HUD").SendMessage("OnPausePressed");
		float time = Time.time;
		Engine.Run(1);
		// While paused, Time.time is expected not to move.
		Assert.Equal(time, Time.time);
		GameObject pause = Find("HUD/Pause");
		pause.SendMessage("OnStore");
		Assert.NotNull(Find("HUD/IAPScreen"));
		pause.SendMessage("OnContinue");
		Assert.Null(Find("HUD/Pause"));
		Engine.Run(1);
		Assert.True(Time.time > time);
		Find("HUD").SendMessage("OnPausePressed");
		pause.SendMessage("OnHome");
		// OnHome is expected to restore timeScale to 1 and open the main menu.
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(Find("MainMenu"));
	}
}
