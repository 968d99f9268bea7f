/*
 * Pays a one-time reward of 50 collectables for each social action and marks the matching buttons
 * as used. The flags are kept through DataController, where 1 means taken and 0 means not yet.
 * Start reads them to restore the marked state. Each Get method checks and sets its flag, then
 * opens the page through ShareAndRate.
 */
using UnityEngine;

public class BonusManager : MonoBehaviour
{
    /// <summary>
    /// Each button's first child serves as the "bonus available" marker and is hidden once the
    /// bonus is taken.
    /// </summary>
    public GameObject[] fbButtons;
    public GameObject[] rateButtons;
    public GameObject[] twitterButtons;
    public GameObject[] instaButtons;

    public DataController dataController;
    public UIController uiController;
    public ShareAndRate shareAndRate;
    void Start()
    {
        if (dataController.loadFacebookBonus() == 1)
        {
            FaceBookBonusTaken();
        }

        if (dataController.loadRateBonus() == 1)
        {
            RateBonusTaken();
        }
        
        if (dataController.loadTwitterBonus() == 1)
        {
            TwitterBonusTaken();
        }

        if (dataController.loadIntaBonus() == 1)
        {
            InstaBonusTaken();
        }
    }

    private void loadBonusTaken()
    {

    }

    public void FaceBookBonusTaken()
    {
        foreach (GameObject button in fbButtons)
        {
            button.transform.GetChild(0).gameObject.SetActive(false);
        }

    }

    public void RateBonusTaken()
    {
        foreach (GameObject button in rateButtons)
        {
            button.transform.GetChild(0).gameObject.SetActive(false);
        }


    }

    public void TwitterBonusTaken()
    {
        foreach (GameObject button in twitterButtons)
        {

            button.transform.GetChild(0).gameObject.SetActive(false);
        }


    }

    public void InstaBonusTaken()
    {
        foreach (GameObject button in instaButtons)
        {
            button.transform.GetChild(0).gameObject.SetActive(false);
        }

    }

    public void GetFacebookBonus()
    {
        // The reward is paid only while the stored flag is 0. Later presses still open the page
        // but add nothing.
        if(dataController.loadFacebookBonus() == 0)
        {
            dataController.saveFacebookBonus(1);
            uiController.AddCollectables(50);
        }
        shareAndRate.LikeOnFB();
        // Markers are hidden on every press, including repeats where they are already hidden.
        FaceBookBonusTaken();
        
       

    }

    public void GetInstaBonus()
    {
        if (dataController.loadIntaBonus() == 0)
        {
            dataController.saveInstaBonus(1);
            uiController.AddCollectables(50);
        }
        shareAndRate.Instagramm();
        InstaBonusTaken();
    }

    public void GetTwitterBonus()
    {
        if (dataController.loadTwitterBonus() == 0)
        {
            dataController.saveTwitterBonus(1);
            uiController.AddCollectables(50);
        }
        shareAndRate.Twitter();
        TwitterBonusTaken();
    }
}
