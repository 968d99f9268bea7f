/*
 * Spawns and clears the play-field objects: shrinking circles limited by a per-level budget from
 * Levelmanager, collectables, a delayed random upgrade, and obstacles copied from template
 * children. Each group has its own parent object, so it can be cleared or walked on its own. Ball
 * and CircleSize call back in here to replace what was used or destroyed. stopCircles and
 * continueCircles pause and resume the shrinking of every circle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CircleSpawn : MonoBehaviour
{
    public GameObject circlePreflab;
    public GameObject circlePreflab2;
    public GameObject collectablePreflab;
    public GameObject rocketPreflab;
    public GameObject shieldPreflab;
    public GameObject timePreflab;

    public GameObject circleParent;
    public GameObject collecatbleParent;
    public GameObject upgradeParent;

    public GameObject obsticaleParent;
    public GameObject obsticales;
    /// <summary>
    /// Starts at 0 and only decreases, so each new circle gets a lower sorting order and draws
    /// behind earlier ones.
    /// </summary>
    int layer;

    public Levelmanager levelmanager;
    /// <summary>
    /// The number of circles still allowed this level. SpawnCircle does nothing at 0, so
    /// getCirclesToSpawn must run before any circle can appear.
    /// </summary>
    int circleToSpawn;

    void Start()
    {
        
        SpawnCollectable();
        getCirclesToSpawn();

    }
    void Update()
    {

    }

    private Vector2 RandomPos()
    {
        // Positions are uniform within a 3 by 3 square around the origin.
        float x = Random.Range(-1.5f, 1.5f);
        float y = Random.Range(-1.5f, 1.5f);

        return new Vector2(x, y);
    }

    public void getCirclesToSpawn()
    {
        circleToSpawn = levelmanager.getCirclesToSpawn();
    }

    public void SpawnCircle(float size)
    {

        if (circleToSpawn > 0)
        {
            // With a budget of 5, newGame's five calls all spawn and leave 0, so later
            // destroyThisCircle calls add no replacements.
            circleToSpawn--;

            GameObject obj = Instantiate(getRandomCircle(), RandomPos(), Quaternion.Euler(0, 0, Random.Range(0f, 360f)));
            obj.GetComponent<CircleSize>().size = size;
            obj.transform.SetParent(circleParent.transform);

            SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
            // With layer at 0, the first circle gets order -1 and layer becomes -1; the next
            // circle gets -2.
            sr.sortingOrder = layer - 1;
            layer--;
            obj.SetActive(true);
        }


    }

    public GameObject getRandomCircle()
    {
        // Integer Random.Range excludes the top, giving 0 to 9. So 0 to 5 (six in ten) pick the
        // first prefab and 6 to 9 the second.
        int num = Random.Range(0, 10);
        if (num <= 5)
        {
            return circlePreflab;
        }
        else return circlePreflab2;
        
        
    }

    public void SpawnCollectable()
    {
        GameObject obj = Instantiate(collectablePreflab, RandomPos(), Quaternion.identity);
        obj.transform.SetParent(collecatbleParent.transform);
        // Collectables share the counter, so each one also pushes later circles one step further
        // back.
        layer--;
        obj.SetActive(true);
    }

    public void newGame()
    {
        // Clears circles and upgrades, schedules a new upgrade and spawns five circles of sizes 5
        // to 13, each using up budget.
        removeCircles();
        removeUpgrades();
        SpawnUpgrade();
        SpawnCircle(5f);
        SpawnCircle(7f);
        SpawnCircle(9f);
        SpawnCircle(11f);
        SpawnCircle(13f);
    }


    private void removeCircles()
    {
        foreach (Transform c in circleParent.transform)
        {
            // Destroy takes effect at the end of the frame, so removing children while iterating
            // the parent is allowed.
            Destroy(c.gameObject);
        }
    }

    private void removeUpgrades()
    {
        foreach (Transform c in upgradeParent.transform)
        {
            Destroy(c.gameObject);
        }
    }

    public void SpawnUpgrade()
    {
        // Upgrades already placed are cleared before the next one is scheduled.
        removeUpgrades();
        GameObject obj = gameObject;
        
        // Draws 0 to 29: 1 to 19 give the slow-down, 21 to 29 the rocket, and 0 or 20 fall through
        // to the shield.
        int random = Random.Range(0, 30);
        if (random > 0 && random < 20)
        {
            obj = timePreflab;
        }
        else if (random > 20 && random < 50)
        {
            obj = rocketPreflab;
        }
        else
        {
            obj = shieldPreflab;
        }

        // Whole seconds from 5 to 19, passed to the coroutine as a float.
        int delay = Random.Range(5, 20);
        
        StartCoroutine(createUpgrade(obj, delay));
    }

    IEnumerator createUpgrade(GameObject upgrade, float timedelay)
    {

        yield return new WaitForSeconds(timedelay);

        GameObject obj = Instantiate(upgrade, RandomPos(), Quaternion.identity);
        obj.transform.SetParent(upgradeParent.transform);
        obj.SetActive(true);
    }

    public void SpawnObsticale(int obsticaleType,int area)
    {
        // The template is a child of obsticales. An out-of-range type falls back to child 0, just
        // as an out-of-range area does in getObsticaleArea.
        GameObject obj = Instantiate(getObsticale(obsticaleType), Vector2.zero, Quaternion.Euler(0, 0, Random.Range(0f, 360f)));
        Transform par = getObsticaleArea(area).transform;
        obj.transform.SetParent(par);
        // The offset is within 0.5 either way on each axis and is set after parenting, so it is
        // relative to the area.
        obj.transform.localPosition = getRandomObsticalPos();
        obj.SetActive(true);
    }

    public void removeObsticales()
    {
        // Removes the first obstacle in each of areas 0 to 3; the try blocks skip areas with no
        // children.
        try
        {
            GameObject obj = getObsticaleArea(0).transform.GetChild(0).gameObject;
            Destroy(obj);
        }
        catch { }
        try
        {
            GameObject obj = getObsticaleArea(1).transform.GetChild(0).gameObject;
            Destroy(obj);
        }
        catch { }
        try
        {
            GameObject obj = getObsticaleArea(2).transform.GetChild(0).gameObject;
            Destroy(obj);
        }
        catch { }
        try
        {
            GameObject obj = getObsticaleArea(3).transform.GetChild(0).gameObject;
            Destroy(obj);
        }
        catch { }
    }

    private GameObject getObsticaleArea(int area)
    {
        int numberChilds = obsticaleParent.transform.childCount;

        if (area >= 0 && area < numberChilds)
        {
            return obsticaleParent.transform.GetChild(area).gameObject;
        }
        return obsticaleParent.transform.GetChild(0).gameObject;
    }

    private GameObject getObsticale(int type)
    {

        int numberChilds = obsticales.transform.childCount;

        if (type >= 0 && type < numberChilds)
        {
            return obsticales.transform.GetChild(type).gameObject;
        }
        return obsticales.transform.GetChild(0).gameObject;
    }

    Vector2 getRandomObsticalPos()
    {
        float x = Random.Range(-0.5f, 0.5f);
        float y = Random.Range(-0.5f, 0.5f);

        return new Vector2(x, y);
    }

    public void stopCircles()
    {
      
        foreach (Transform c in circleParent.transform)
        {

            CircleSize current = c.GetComponent<CircleSize>();
            current.start = false;
        }
    
    }

    public void continueCircles()
    {

        foreach (Transform c in circleParent.transform)
        {

            CircleSize current = c.GetComponent<CircleSize>();
            // Adds one unit of size back before resuming: a circle paused at size 3 restarts at 4,
            // which is scale 0.4.
            current.size++;
            current.start = true;
        }
    }
}
