/*
 * Adds dailyGiftCollectables to the saved collectables through UIController's AddCollectables.
 */
using UnityEngine;

public class GiftManager : MonoBehaviour
{
    public int dailyGiftCollectables = 20;
    public UIController uiController;

    public void DailyBonusGift()
    {
        uiController.AddCollectables(dailyGiftCollectables);
    }
}
