/*
 * On Awake it picks the ship for the selected gun, or the promo weapon on a promo retry, and
 * activates it. It copies the stored stats into the ship's health, the HUD fire rate and forward
 * torque. On Start it enables either the single or the double joystick controller together with
 * its UI.
 */
using UnityEngine;

public class PlayerAttributesLoader : MonoBehaviour
{
	public GameObject[] Ships;
	public GameObject SingleJoystick;
	public GameObject DoubleJoystick;
	private GameObject ship;

	/// <summary>
	/// This is static, so the choice is shared by every instance; nothing in this file sets it to
	/// false.
	/// </summary>
	private static bool isSingleJoystick = true;
	void Awake() {

		// Stored gun ids start at 1, so subtracting one gives the index into Ships.
		int i = PreferenceManager.getSelectedGun () -1;

		if (Constants.retryWithPromoTank&& Constants.discountedWeaponInfo!=null) {
			i = (int)Constants.discountedWeaponInfo.id -1;
				}

		ship = Ships [i];
		ship.SetActive (true);

		print ("Armor: "+PreferenceManager.getAirGunStability (i).ToString ());
		ship.GetComponent<HealthController>().health=PreferenceManager.getAirGunStability (i);
		print ("Fire Speed: "+PreferenceManager.getAirGunZoom (i).ToString ());
		GameObject.Find ("HUDCamera").GetComponent<tempEvent> ().rateOfFire = PreferenceManager.getAirGunZoom (i);
		print ("Damage: "+PreferenceManager.getAirGunDamage (i).ToString ());
		print ("Movment: "+PreferenceManager.getAirGunCapacity (i).ToString ());
		// Capacity is added to the torque already set on the ship, not assigned over it.
		ship.GetComponent<ShipController>().forwardTorque += PreferenceManager.getAirGunCapacity (i);
	}

	/// <summary>
	/// This relies on Awake having set ship before it runs.
	/// </summary>
	void Start() {
		if(isSingleJoystick) {
			ship.GetComponent<DoubleJoyStickController>().enabled = false;
			NGUITools.SetActive(DoubleJoystick, false);
			ship.GetComponent<SingleJoyStickController>().enabled = true;
			NGUITools.SetActive(SingleJoystick, true);
			
		} else {
			ship.GetComponent<SingleJoyStickController>().enabled = false;
			NGUITools.SetActive(SingleJoystick, false);
			ship.GetComponent<DoubleJoyStickController>().enabled = true;
			NGUITools.SetActive(DoubleJoystick, true);			
		}
	}
}
