/// <summary>
/// Per gun, by index from 0: how it is bought (2 for the promo gun) and its base stats.
/// </summary>
public static class STATCONSTANTS
{
	public static int[] gunPurchasePriceType = { 1, 1, 2 };
	public static float[] gunStability = { 100, 150, 250 };
	public static float[] gunZoom = { 1, 1.5f, 2 };
	public static float[] gunDamage = { 10, 15, 25 };
	public static float[] gunCapacity = { 5, 8, 12 };
}
