/*
 * Shows the daily gift button only when DataController reports a gift is due today. Taking the
 * gift records the date, grants it through GiftManager and hides the button.
 */
using UnityEngine;

public class DailyGift : MonoBehaviour
{
    public GameObject dailyGiftButton;
    public DataController dataController;

    public GiftManager giftManager;
    void Start()
    {
        if (!dataController.giftToday())
        {
            dailyGiftButton.gameObject.SetActive(false);
        }

     
    }

    public  void takeDailyGift()
    {
        dataController.saveLastGiftDate();
        giftManager.DailyBonusGift();
        dailyGiftButton.SetActive(false);
    }
}
