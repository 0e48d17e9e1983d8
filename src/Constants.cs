public static class Constants
{
	public enum Android_Scene { GAMEPLAY }

	public const string TANK3D_TAG_PLAYER = "Player";
	public const string TANK3D_TAG_ENEMY = "Enemy";
	public const string TANK3D_TAG_SAM = "SAM";
	public const string TANK3D_TAG_AIRATTACK = "AirAttack";

	// Mines levels from which 3 and 5 rings are laid.
	public const int LV_AIRSTRIKE_2 = 2;
	public const int LV_AIRSTRIKE_3 = 3;

	public static Android_Scene Current_Scene;
	public static int Selected_Level = 1;
	public static bool isEscapeLevel;
	public static bool CashSelected;

	public static DiscountedWeaponInfo discountedWeaponInfo = new DiscountedWeaponInfo { id = 3, name = "Heavy Tank", buyingAmount = 300, discountedbuyingAmount = 150 };
	public static bool shouldShowPromoWeapon;
	public static bool hasPlayedWithPromo;
	public static bool ShouldShowLevelUp;
	public static bool retryWithPromoTank;
	public static string IAPEventFlowString = "";

	/// <summary>
	/// The mode of the chosen level, as the prefix of the mission events.
	/// </summary>
	public static string Return_Game_Mode() {
		return isEscapeLevel ? "Escape:" : "Riot:";
	}
}

public class DiscountedWeaponInfo
{
	public int id;
	public string name;
	public int buyingAmount;
	public int discountedbuyingAmount;
}
