using UnityEngine;

/// <summary>
/// Saves to PlayerPrefs. Each bonus flag is 0 until it is claimed, then 1.
/// </summary>
public class DataController : MonoBehaviour
{
    public int loadFacebookBonus()
    {
        return PlayerPrefs.GetInt("FacebookBonus", 0);
    }

    public void saveFacebookBonus(int value)
    {
        PlayerPrefs.SetInt("FacebookBonus", value);
    }

    public int loadTwitterBonus()
    {
        return PlayerPrefs.GetInt("TwitterBonus", 0);
    }

    public void saveTwitterBonus(int value)
    {
        PlayerPrefs.SetInt("TwitterBonus", value);
    }

    public int loadIntaBonus()
    {
        return PlayerPrefs.GetInt("InstaBonus", 0);
    }

    public void saveInstaBonus(int value)
    {
        PlayerPrefs.SetInt("InstaBonus", value);
    }

    public int loadRateBonus()
    {
        return PlayerPrefs.GetInt("RateBonus", 0);
    }

    public int loadCollectables()
    {
        return PlayerPrefs.GetInt("Collectables", 0);
    }

    public void saveCollectables(int collectables)
    {
        PlayerPrefs.SetInt("Collectables", collectables);
    }

    /// <summary>
    /// True when no gift date is saved or the saved one is not today.
    /// </summary>
    public bool giftToday()
    {
        return PlayerPrefs.GetString("LastGiftDate", "") != today();
    }

    public void saveLastGiftDate()
    {
        PlayerPrefs.SetString("LastGiftDate", today());
    }

    private string today()
    {
        return System.DateTime.Today.ToString("yyyy-MM-dd");
    }
}
