/*
 * Drives the player ball: it keeps the speed within a band, reacts to each tagged object it
 * bounces off or passes through, and tracks one held upgrade. Collisions and triggers share the
 * isColliding flag, which Update clears, so at most one contact is handled per frame. Hits feed
 * score, combo and sound choices into UIController and AudioManager. Used or collected items ask
 * CircleSpawn for replacements. The slow-down pickup acts at once and is never held.
 */
using UnityEngine;
using EZCameraShake;

public class Ball : MonoBehaviour
{
    public CameraShaker cameraShaker;

    public GameObject lineParticle;
    public GameObject shieldParticle;
    public GameObject collectableParticle;
    public GameObject dieParticle;
    public GameObject greenPart;

    public GameObject shield;
    public GameObject rocket;

    public GameObject lineDissaperPref;

    public CircleSpawn circleSpawn;

    public UIController uIController;

    /// <summary>
    /// Set by the first contact handled in a frame and cleared at the start of the next Update.
    /// </summary>
    bool isColliding = false;

    Rigidbody2D rb;

    /// <summary>
    /// 0 means none, 1 shield and 2 rocket. Only one can be held, because activating either clears
    /// the other first.
    /// </summary>
    int playerHasUpgrade = 0;

    /// <summary>
    /// Counts consecutive line bounces to pick a rising bounce sound. Circle, blue circle and
    /// obstacle hits reset it to 1.
    /// </summary>
    int bounceint = 1;

    /// <summary>
    /// The Time.time until which Update will not raise the speed back to its minimum. It stays 0
    /// until a slow-down is collected.
    /// </summary>
    float slowDownEnd;

    public AudioManager audioManager;

    /// <summary>
    /// Counts white-part, collectable and bonus hits in a run. Any blue circle, circle, obstacle or
    /// wall contact resets it to 0.
    /// </summary>
    public int combo;

    private float minSpeed;

    void Start()
    {
        combo = 0;
        rb = gameObject.GetComponent<Rigidbody2D>();
        // rb is fetched on the line above because addStartSpeed pushes on it.
        addStartSpeed();
        minSpeed = rb.velocity.sqrMagnitude;
        playerHasUpgrade = 0;
    }

    void Update()
    {
        isColliding = false;
        // sqrMagnitude is compared with squared limits: 4 means speed 2 and 9 means speed 3, so
        // speed is kept between 2 and 3 every frame, but not raised while a slow-down lasts.
        if (rb.velocity.sqrMagnitude < 4f && Time.time >= slowDownEnd)
        {
            
            rb.velocity = rb.velocity.normalized * 2;
        }
        if (rb.velocity.sqrMagnitude > 9f)
        {
           
            rb.velocity = rb.velocity.normalized * 3;
            Debug.Log(rb.velocity.sqrMagnitude);
        }
    }

    public void addStartSpeed()
    {
        
        // An upward push of 100 force units; Update then caps the resulting speed at 3 each frame.
        rb.AddForce(new Vector2(0, 100));
    }

    /// <summary>
    /// The rocket breaks a circle instead of ending the game. The circle's collider, children and
    /// sprite are hidden and its particle system plays, then the rocket is spent and the next
    /// upgrade is scheduled.
    /// </summary>
    private void bounceWithRocketUpgrade(GameObject coll)
    {
        audioManager.Play("fire");
        
        uIController.createScoreAnim(combo, false, 3, true);
        uIController.circleDestroyed();
        coll.GetComponent<EdgeCollider2D>().enabled = false;
        coll.gameObject.GetComponent<CircleSize>().disableChildren();
        coll.gameObject.GetComponent<ParticleSystem>().Play();
        coll.GetComponent<SpriteRenderer>().enabled = false;
        // Delaying the destroy by 2 seconds lets the circle's particle burst finish after its
        // sprite and collider are already gone.
        Destroy(coll, 2);
        cameraShaker.ShakeOnce(5f, 5f, .1f, .2f);
        rocket.SetActive(false);
        circleSpawn.SpawnUpgrade();
        playerHasUpgrade = 0;
    }


    private void OnCollisionEnter2D(Collision2D collision)
    {

        // A second contact in the same frame is ignored until Update clears the flag.
        if (isColliding) return;

        isColliding = true;


        if (collision.gameObject.tag == "blueCircle")
        {

            // A rocket still destroys a blue circle; without one, the first hit only marks it.
            if (playerHasUpgrade == 2)
            {
                bounceWithRocketUpgrade(collision.gameObject);

                return;
            }
            bounceint = 1;
            combo = 0;
            audioManager.Play("bounceBlue");
            // Recolouring and retagging turn it into an ordinary circle, so the next touch goes
            // through the circle branch and ends the game unless a shield or rocket is held.
            // Because the tag now reads "circle", none of the later tag checks in this call match
            // either.
            collision.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
            collision.gameObject.tag = "circle";
        }
        else
       if (collision.gameObject.tag == "circle")
        {

            // A shield absorbs one fatal hit: it is spent, a new upgrade is scheduled and the
            // circle stays in place.
            if (playerHasUpgrade == 1)
            {

                shield.SetActive(false);
                audioManager.Play("bounceShield");
                shieldUseAnim();
                circleSpawn.SpawnUpgrade();
                playerHasUpgrade = 0;
                return;
            }
            else if (playerHasUpgrade == 2)
            {
                bounceWithRocketUpgrade(collision.gameObject);

                return;
            }


            bounceint = 1;
            combo = 0;


            // On death a short-lived burst is spawned at the ball's position, the ball is
            // deactivated and the UI is told the game is over.
            GameObject obj = Instantiate(dieParticle, transform.position, Quaternion.identity);
            audioManager.Play("died");
            obj.SetActive(true);
            Destroy(obj, 0.5f);
            gameObject.SetActive(false);

            cameraShaker.ShakeOnce(5f, 5f, .1f, .2f);

            Debug.Log("gameOver");
            uIController.gameOver();
        }

        if (collision.gameObject.tag == "line")
        {

            // Incremented before the sound is chosen, so the first line hit after a reset plays
            // "bounce2".
            bounceint++;
            lineDissapear(collision);
            lineBounceAnim();
            uIController.bounceAchivement();
           
            
        }
     
        if (collision.gameObject.tag == "obsticale")
        {
            bounceint = 1;
            combo = 0;
            lineBounceAnim();
        }

        if (collision.gameObject.tag == "wall")
        {
            combo = 0;
            lineBounceAnim();
        }

        // White parts are sub-objects of a circle. Hitting one starts the parent circle's
        // disappear sequence and hides the part.
        if (collision.gameObject.tag == "whitePart")
        {
            // ComboSound reads combo before the increment, so the first hit in a run plays
            // "perfect0" while the score animation receives 1.
            ComboSound();
            combo++;
            audioManager.Play("bounce2_white");
            uIController.createScoreAnim(combo, false, 1, false);
            collision.gameObject.transform.parent.GetComponent<CircleSize>().starDissapearing();
            collision.gameObject.SetActive(false);
           

            cameraShaker.ShakeOnce(5f, 5f, .1f, .2f);
        }

    }

    private void greenPartAnim()
    {
       
        audioManager.Play("bounce_green");
        GameObject obj = Instantiate(greenPart, transform.position, Quaternion.identity);
        obj.SetActive(true);
        Destroy(obj, 1f);
    }


    private void lineDissapear(Collision2D collision)
    {

        // The collider is turned off first so the ball cannot hit this line again before it is
        // destroyed.
        collision.gameObject.GetComponent<EdgeCollider2D>().enabled = false;
        // These try blocks cover lines with fewer than two children, where GetChild throws.
        try
        {
            collision.transform.GetChild(0).gameObject.SetActive(false);

        }
        catch { }
        try
        {
            collision.transform.GetChild(1).gameObject.SetActive(false);

        }
        catch { }

        // A short-lived copy takes the line's two endpoints and widths, so the line stays visible
        // for 0.2 seconds after the real one is destroyed.
        GameObject dissapearLine = Instantiate(lineDissaperPref, collision.gameObject.transform.position, Quaternion.identity);


        LineRenderer linerend = collision.gameObject.GetComponent<LineRenderer>();
        Vector3 pos1 = linerend.GetPosition(0);
        Vector3 pos2 = linerend.GetPosition(1);

        LineRenderer currenLinerend = dissapearLine.GetComponent<LineRenderer>();
        currenLinerend.SetPosition(0, pos1);
        currenLinerend.SetPosition(1, pos2);
        currenLinerend.startWidth = linerend.startWidth;
        currenLinerend.endWidth = linerend.endWidth;

        dissapearLine.SetActive(true);
        Destroy(collision.gameObject);
        Destroy(dissapearLine.gameObject, 0.2f);
    }

    private void LineBounceSound()
    {
        // Capped at 11: the twelfth line in a row still plays "bounce11".
        if (bounceint > 11) bounceint = 11;

        audioManager.Play("bounce" + bounceint);
    }

    private void ComboSound()
    {
        int sound = combo;
        // Combo values 0 to 4 map to "perfect0" to "perfect4"; anything higher stays at
        // "perfect4".
        if (combo > 4) sound = 4;


        audioManager.Play("perfect" + sound);
    }

    private void lineBounceAnim()
    {

        LineBounceSound();
        GameObject obj = Instantiate(lineParticle, transform.position, Quaternion.identity);
        obj.SetActive(true);
        Destroy(obj, 0.5f);
    }

    private void shieldUseAnim()
    {
        

        GameObject obj = Instantiate(shieldParticle, transform.position, Quaternion.identity);
        obj.SetActive(true);
        Destroy(obj, 1f);


    }

    void OnTriggerEnter2D(Collider2D collision)
    {

        if (isColliding) return;

        isColliding = true;

        // Played for every trigger that gets handled, whatever its tag.
        audioManager.Play("bubble");



        if (collision.gameObject.tag == "collectable")
        {
            ComboSound();
            combo++;
            uIController.createScoreAnim(combo, false, 1, false);
            GameObject obj = Instantiate(collectableParticle, collision.transform.position, Quaternion.identity);
            obj.SetActive(true);
            Destroy(obj, 1f);

            Destroy(collision.gameObject);
            // Each collectable taken is replaced at once by a new one at a random position.
            circleSpawn.SpawnCollectable();
            uIController.AddCollectables(1);
            uIController.adCollectableAchivements();
        }


        if (collision.gameObject.tag == "shield")
        {
            audioManager.Play("upgrade2");
            GameObject obj = Instantiate(collectableParticle, collision.transform.position, Quaternion.identity);
            var col = obj.GetComponent<ParticleSystem>().main;
            col.startColor = Color.blue;
            obj.SetActive(true);
            Destroy(obj, 1f);

            Destroy(collision.gameObject);

            // Shield and rocket pickups schedule no new upgrade here; that happens when the held
            // upgrade is spent.
            activateUpgrade(1);
        }

        if (collision.gameObject.tag == "time")
        {
            audioManager.Play("upgrade2");
            GameObject obj = Instantiate(collectableParticle, collision.transform.position, Quaternion.identity);
            var col = obj.GetComponent<ParticleSystem>().main;
            col.startColor = Color.white;
            obj.SetActive(true);
            Destroy(obj, 1f);

            Destroy(collision.gameObject);

            // Slow-down sets the speed to 0.1 for two seconds; then Update raises it back to 2.
            activateUpgrade(3);
            circleSpawn.SpawnUpgrade();
        }


        if (collision.gameObject.tag == "rocket")
        {
            audioManager.Play("upgrade2");
            GameObject obj = Instantiate(collectableParticle, collision.transform.position, Quaternion.identity);
            var col = obj.GetComponent<ParticleSystem>().main;
            col.startColor = Color.yellow;
            obj.SetActive(true);
            Destroy(obj, 1f);

            Destroy(collision.gameObject);

            activateUpgrade(2);
        }

        if (collision.gameObject.tag == "bonusPart")
        {
            ComboSound();
            combo++;
            uIController.createScoreAnim(combo, true, 2,false);
            uIController.circleDestroyed();
           
            greenPartAnim();
            // Destroying the parent circle also spawns a size-11 replacement if the level's circle
            // budget allows.
            collision.gameObject.transform.parent.gameObject.GetComponent<CircleSize>().destroyThisCircle();

            cameraShaker.ShakeOnce(5f, 5f, .1f, .2f);

        }




    }

    /// <summary>
    /// Grants the rocket without a pickup; any held shield is removed first.
    /// </summary>
    public  void givePlayerRocket()
    {
        activateUpgrade(2);
    }

    private void activateUpgrade(int upgrade)
    {

        if(upgrade == 1)
        {
            deactivateUpgrades();
            shield.SetActive(true);
            playerHasUpgrade = upgrade;
        }else if(upgrade == 2)
        {
            deactivateUpgrades();
            rocket.SetActive(true);
            playerHasUpgrade = upgrade;
        }else if(upgrade == 3)
        {
            rb.velocity = rb.velocity.normalized * 0.1f;
            slowDownEnd = Time.time + 2f;
            //bring way slower:
            deactivateUpgrades();
            // Together with deactivateUpgrades, this means taking a slow-down discards any held
            // shield or rocket.
            playerHasUpgrade = 0;
        }
    }

    public void deactivateUpgrades()
    {
        playerHasUpgrade = 0;
        rocket.SetActive(false);
        shield.SetActive(false);
    }
    /// <summary>
    /// Moves the ball back to the origin for a new level, clears upgrades and pushes it upward
    /// again.
    /// </summary>
    public void nextlevel()
    {
        gameObject.SetActive(false);
        transform.position = Vector2.zero;
        gameObject.SetActive(true);
        deactivateUpgrades();
        addStartSpeed();

    }

}
