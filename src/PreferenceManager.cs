/*
 * Reads and writes the player's saved values through PlayerPrefs, one key per value. Adding to
 * coins or cash reads the saved total, sums it and writes it back. A missing key falls back to a
 * default: 0 for coins, cash, flags and the survival max, 1 for the level counters, the gun, the
 * mines level and the on/off settings, MinValue for dates, and the STATCONSTANTS base value for
 * gun stats.
 */
using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// The player's saved data, over PlayerPrefs. Gun ids start at 1; the stat getters take the gun's
/// index from 0 and fall back to its base value in STATCONSTANTS.
/// </summary>
public static class PreferenceManager
{
	public static bool getNotificationStatus() {
		// Notifications and music count as on until set; any saved value other than 1 reads as
		// off.
		return PlayerPrefs.GetInt("Notifications", 1) == 1;
	}

	public static bool getMusicStatus() {
		return PlayerPrefs.GetInt("Music", 1) == 1;
	}

	public static int getPlayerCoins() {
		return PlayerPrefs.GetInt("Coins");
	}

	public static void addPlayerCoins(int amount) {
		PlayerPrefs.SetInt("Coins", getPlayerCoins() + amount);
	}

	public static void decrementPlayerCoins(int amount) {
		// This adds the negated amount, so taking 30 coins is the same as addPlayerCoins(-30).
		addPlayerCoins(-amount);
	}

	public static int getPlayerCash() {
		return PlayerPrefs.GetInt("Cash");
	}

	public static void addPlayerCash(int amount) {
		PlayerPrefs.SetInt("Cash", getPlayerCash() + amount);
	}

	public static bool AdsRemoved {
		// Only a saved 1 counts as removed; the setter writes 1 or 0.
		get { return PlayerPrefs.GetInt("AdsRemoved") == 1; }
		set { PlayerPrefs.SetInt("AdsRemoved", value ? 1 : 0); }
	}

	public static int getLevelNumber() {
		return PlayerPrefs.GetInt("LevelNumber", 1);
	}

	public static int getRiotLevel() {
		return PlayerPrefs.GetInt("RiotLevel", 1);
	}

	public static void setRiotLevel(int level) {
		PlayerPrefs.SetInt("RiotLevel", level);
	}

	public static int getEscapeLevel() {
		return PlayerPrefs.GetInt("EscapeLevel", 1);
	}

	public static void setEscapeLevel(int level) {
		PlayerPrefs.SetInt("EscapeLevel", level);
	}

	public static bool getitemBought(int gun) {
		// Gun ids from 1 give keys like Gun1Bought; getGunStat's gun + 1 gives the same numbering,
		// so gun id 2 and stat index 1 both use Gun2 keys.
		return PlayerPrefs.GetInt("Gun" + gun + "Bought") == 1;
	}

	public static void setitemBought(int gun) {
		PlayerPrefs.SetInt("Gun" + gun + "Bought", 1);
	}

	public static DateTime getPromoTimer() {
		return getDate("PromoTimer");
	}

	public static void setPromoTimer(DateTime time) {
		PlayerPrefs.SetString("PromoTimer", time.ToString("s"));
	}

	public static DateTime getFuelFullTime() {
		return getDate("FuelFullTime");
	}

	// Dates are saved as local time, e.g. 2026-12-13T18:30:00; MinValue when never saved.
	static DateTime getDate(string key) {
		// A key that was never saved gives MinValue, so EnergyManager's fuel time comes out
		// negative and is clamped to 0.
		return PlayerPrefs.HasKey(key) ? DateTime.Parse(PlayerPrefs.GetString(key), CultureInfo.InvariantCulture) : DateTime.MinValue;
	}

	public static void setIsPromoShown() {
		PlayerPrefs.SetInt("PromoShown", 1);
	}

	public static int getSurvivalMax() {
		return PlayerPrefs.GetInt("SurvivalMax");
	}

	public static int getSelectedGun() {
		return PlayerPrefs.GetInt("SelectedGun", 1);
	}

	public static int getMinesLevel() {
		return PlayerPrefs.GetInt("MinesLevel", 1);
	}

	public static float getAirGunStability(int gun) {
		return getGunStat(gun, "Stability", STATCONSTANTS.gunStability);
	}

	public static float getAirGunZoom(int gun) {
		return getGunStat(gun, "Zoom", STATCONSTANTS.gunZoom);
	}

	public static float getAirGunDamage(int gun) {
		return getGunStat(gun, "Damage", STATCONSTANTS.gunDamage);
	}

	public static float getAirGunCapacity(int gun) {
		return getGunStat(gun, "Capacity", STATCONSTANTS.gunCapacity);
	}

	static float getGunStat(int gun, string stat, float[] baseValues) {
		// Example: gun index 1 reads Gun2Stability and falls back to gunStability[1], 150.
		// baseValues[gun] is evaluated before the call, so an index of 3 or more throws
		// IndexOutOfRangeException even when the key is saved.
		return PlayerPrefs.GetFloat("Gun" + (gun + 1) + stat, baseValues[gun]);
	}
}
