/*
 * Keeps the last enabled instance in Static and reads or lowers the coin total stored in
 * PlayerPrefs under TotalCoins.
 */
using UnityEngine;

public class TotalCoins : MonoBehaviour
{
    public static TotalCoins Static;

    void OnEnable()
    {
        Static = this;
    }

    public int getCoinCount()
    {
        return PlayerPrefs.GetInt("TotalCoins", 0);
    }

    public void SubtractCoins(int coins)
    {
        PlayerPrefs.SetInt("TotalCoins", getCoinCount() - coins);
    }
}
