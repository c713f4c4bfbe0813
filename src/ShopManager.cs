using UnityEngine;

/// <summary>
/// The coin packs on sale: IAPManager registers their ids, and a bought pack adds its coins.
/// </summary>
public class ShopManager : MonoBehaviour
{
    public static string[] currenyPackNames = { "currencypack1", "currencypack2", "currencypack3", "currencypack4", "currencypack5" };
    public static int[] currencyPackCount = { 500, 1200, 2500, 5500, 12000 };
}
