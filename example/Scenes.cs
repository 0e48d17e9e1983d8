// The two scenes, built in code as the engine would load them from scene files: the objects, the
// game's real components and their fields. No art: texts are TextMesh.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.Scene("MainMenu", BuildMenu);
		Engine.Scene("Gameplay", BuildGameplay);
	}

	/// <summary>
	/// A null parent leaves the object at the root, and the tests reach children by slash paths
	/// from their root, such as HUD/Pause.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.parent = parent?.transform;
		// An object made with active false, such as a screen or a ship, stays hidden until a
		// script activates it.
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Each text sits on its own child object, so the show command and the tests can reach it by
	/// name, e.g. MainMenu/Coins.
	/// </summary>
	static TextMesh Text(string name, GameObject parent) => Make(name, parent).AddComponent<TextMesh>();

	// Position 0 is on screen, 1 off screen, where the object starts.
	static AnimateTweenUsingPositionArray Slider(GameObject go)
	{
		var slider = go.AddComponent<AnimateTweenUsingPositionArray>();
		slider.positions = new[] { new Vector3(0, 20, 0), new Vector3(0, 500, 0) };
		// Starting at positions[1], (0, 500, 0), keeps the object off screen until something
		// tweens it to index 0.
		go.transform.localPosition = slider.positions[1];
		return slider;
	}

	/// <summary>
	/// Builds the coins and cash store screen, which is used twice: active at the root in the menu,
	/// and hidden under HUD for the pause screen.
	/// </summary>
	static GameObject IAPScreen(GameObject parent, bool active)
	{
		GameObject go = Make("IAPScreen", parent, active);
		var iap = go.AddComponent<InAppScreenHandler>();
		iap.CoinsPanel = Make("CoinsPanel", go);
		iap.CashPanel = Make("CashPanel", go);
		iap.coinCurrency = Text("Coins", go);
		iap.cashCurrency = Text("Cash", go);
		return go;
	}

	static void BuildMenu()
	{
		GameObject menuObject = Make("MainMenu");
		var menu = menuObject.AddComponent<MainMenu>();
		menu.coinsText = Text("Coins", menuObject);
		menu.cashText = Text("Cash", menuObject);
		GameObject iap = IAPScreen(null, true);
		// The menu gets the slider on the same root object that the store gets, so both drive one
		// screen.
		menu.IAPScreen = Slider(iap);

		GameObject storeObject = Make("Store");
		var store = storeObject.AddComponent<NewStoreScript>();
		store.IAPScreen = iap;
		// Gun1 to Gun3 match NewStoreScript.refreshItems, which fills gunStates[i] from gun id i +
		// 1, so gunStates[0] shows gun 1.
		store.gunStates = Enumerable.Range(1, 3).Select(i => Text("Gun" + i, storeObject)).ToArray();

		// The two passes make the Riot panel and the Escape panel, and each panel gets buttons 1
		// to 3 that carry the panel's escape flag.
		foreach (bool escape in new[] { false, true }) {
			GameObject panel = Make(escape ? "Escape" : "Riot");
			var levels = panel.AddComponent<LevelButtonsInitializer>();
			levels.isEscapeLevel = escape;
			levels.levels = Enumerable.Range(1, 3).Select(i => {
				GameObject button = Make(i.ToString(), panel);
				var b = button.AddComponent<LevelButtonController>();
				b.level = i;
				b.isEscapeLevel = escape;
				b.menu = menu;
				// All three button states start hidden.
				b.activeState = Make("Active", button, false);
				b.CurrentState = Make("Current", button, false);
				b.lockedState = Make("Locked", button, false);
				b.missionNoTxt = Text("MissionNo", button);
				return b;
			}).ToArray();
		}

		GameObject promoObject = Make("PromoScreen");
		var promo = promoObject.AddComponent<PromoScreenScript>();
		GameObject dialog = Make("PromoDialog", promoObject);
		// The promo dialog and its confirm dialog both start off screen through Slider, and the
		// cost and stat texts are children of the dialog, so they move with it.
		promo.self = Slider(dialog);
		promo.confirmDialogue = Slider(Make("ConfirmDialog", promoObject));
		promo.orignalCost = Text("OriginalCost", dialog);
		promo.newCost = Text("NewCost", dialog);
		promo.name = Text("Name", dialog);
		promo.clip = Text("Clip", dialog);
		promo.stablitiy = Text("Stability", dialog);
		promo.damage = Text("Damage", dialog);
		promo.zoom = Text("Zoom", dialog);
		// The promo button and label start hidden; the button carries a tk2dButton and a Time text
		// child.
		promo.promoButton = Make("PromoButton", promoObject, false);
		promo.promoButton.AddComponent<tk2dButton>();
		Text("Time", promo.promoButton);
		promo.label = Make("PromoLabel", promoObject, false);
		promo.mainmenu = menu;
		promo.store = store;

		GameObject fuel = Make("FuelService");
		fuel.tag = "FuelServiceManager";
		fuel.AddComponent<FuelPushServiceHandler>();
		var ads = Make("Upsight").AddComponent<UpsightAdmanager>();
		ads.androidAppToken = "app-token";
		ads.androidAppSecret = "app-secret";
	}

	static void BuildGameplay()
	{
		Make("AudioSource").AddComponent<AudioSource>();
		GameObject hudObject = Make("HUD");
		var hud = hudObject.AddComponent<HudScript>();
		// The three HUD screens start hidden, and the level test expects Find to miss
		// HUD/LevelComplete until the last enemy dies.
		hud.gameOverScreen = Make("GameOver", hudObject, false);
		hud.levelCompleteScreen = Make("LevelComplete", hudObject, false);
		hud.pauseScreen = Make("Pause", hudObject, false);
		// The pause screen's store is a second IAP screen under HUD, hidden at first; the pause
		// test expects OnStore to make HUD/IAPScreen findable.
		hud.pauseScreen.AddComponent<PauseScript>().storeScreen = IAPScreen(hudObject, false);
		// The gameplay test expects this tempEvent's rateOfFire to hold the selected gun's zoom,
		// 1.5 for gun 2.
		Make("HUDCamera").AddComponent<tempEvent>();

		GameObject level = Make("Level");
		var controller = level.AddComponent<Tank3DLevelController>();
		// hudscript is not public, so it is set by reflection; if the field is renamed, GetField
		// returns null and SetValue throws NullReferenceException.
		typeof(Tank3DLevelController).GetField("hudscript", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(controller, hud);
		level.AddComponent<LevelSwitchHandler>();

		// Controls starts hidden and becomes the heli's player, which the heli test expects to
		// stay inactive until the drop.
		GameObject controls = Make("Controls", null, false);
		var player = Make("Player").AddComponent<PlayerAttributesLoader>();
		player.SingleJoystick = Make("SingleJoystick", controls);
		player.DoubleJoystick = Make("DoubleJoystick", controls);
		// All three ships are tagged Player and start hidden, and the test expects exactly one
		// Player-tagged object after load, the ship of the selected gun.
		player.Ships = Enumerable.Range(1, 3).Select(i => {
			GameObject ship = Make("Ship" + i, player.gameObject, false);
			ship.tag = "Player";
			ship.AddComponent<HealthController>();
			ship.AddComponent<ShipController>();
			ship.AddComponent<SingleJoyStickController>();
			ship.AddComponent<DoubleJoyStickController>();
			return ship;
		}).ToArray();
		// There is one object per enemy tag, which is why the level test expects TotalEnemies to
		// be 4.
		foreach (string tag in new[] { "Enemy", "SAM", "AirAttack", "LandTurret" })
			Make(tag + "1").tag = tag;

		var heli = Make("Heli").AddComponent<MoveHeli>();
		heli.origin = Make("Origin");
		// The heli test measures the heli's heading around this point, (100, 0, 50).
		heli.origin.transform.position = new Vector3(100, 0, 50);
		heli.cam = Make("Camera");
		heli.level = level;
		heli.player = controls;

		// The mine template starts hidden, and its MineItemScript gets the particle emitter from
		// the same object.
		GameObject prefab = Make("MinePrefab", null, false);
		prefab.AddComponent<Renderer>();
		prefab.AddComponent<Collider>();
		var mine = prefab.AddComponent<MineItemScript>();
		mine.particles = prefab.AddComponent<ParticleEmitter>();
		var mines = Make("Mines").AddComponent<PowerMineScript>();
		mines.minePrefab = mine;
		mines.player = player.gameObject;
	}
}
