using UnityEngine;

public class CrossPromoManager : MonoBehaviour
{

    public GameObject crossPromoParent;

    void Start()
    {
        randomCrossPromo();
    }

    private void randomCrossPromo()
    {
        int random = Random.Range(0, crossPromoParent.transform.childCount);

        // Everything is hidden first, so the chosen child ends up as the only visible one.
        disableAllCrossPromo();

        crossPromoParent.transform.GetChild(random).gameObject.SetActive(true);
    }

    private void disableAllCrossPromo()
    {
        foreach (Transform c in crossPromoParent.transform)
        {
            c.gameObject.SetActive(false);
        }
    }

    public void hattrickShotCrossPromo()
    {
        Application.OpenURL("market://details?id=com.example.promogameone");
    }


    public void fruitSwingCrossPromo()
    {
        Application.OpenURL("market://details?id=com.example.promogametwo");

    }
}
