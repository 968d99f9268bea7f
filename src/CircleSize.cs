/*
 * Runs a shrinking, rotating circle. While start is true it turns and shrinks each frame, and once
 * small enough it starts its disappear animation and awards a point. Other code can end it early
 * through starDissapearing, or remove it at once and ask CircleSpawn for a replacement through
 * destroyThisCircle.
 */
using UnityEngine;

public class CircleSize : MonoBehaviour
{
    /// <summary>
    /// The scale is size divided by 10, so the default of 11 draws at 1.1.
    /// </summary>
    public float size = 11f;
    public bool start;
    public bool deco;
    public CircleSpawn circleSpawn;
    public UIController uIController;
    public float speed = 1f;

   

    SpriteRenderer sr;

    private bool startedDisappearing = false;
    void Start()
    {
        

    }

    void Update()
    {
        if(start)
        {
            
                transform.Rotate(new Vector3(0, 0, -20) * Time.deltaTime, Space.Self);

                if (size >= 2.2f)
                {

                    // Shrinks by 0.1 per second times speed. From 11 at speed 1, the 2.2 floor is
                    // reached after about 88 seconds.
                    size -= 0.1f * Time.deltaTime * speed;
                    transform.localScale = new Vector3(size / 10, size / 10, 1f);
                }
                else if (!startedDisappearing)
                {
                    starDissapearing();

                }
            

        }
    }


    public void destroyThisCircle()
    {

        circleSpawn.SpawnCircle(11f);

        Destroy(gameObject);
    }

    public void starDissapearing()
    {
        uIController.AddScore(1);
        uIController.circleDestroyed();
        // Set here so Update does not start the sequence again on later frames.
        startedDisappearing = true;
        // Turning simulation off removes the circle from physics, so the ball passes through it
        // while it fades.
        gameObject.GetComponent<Rigidbody2D>().simulated = false;
        disableChildren();
        gameObject.GetComponent<Animator>().Play("circleDisappaper");

    }

    public void disableChildren()
    {

        // Children are disabled by index with a counter, and the try keeps one failing lookup from
        // stopping the rest.
        int count = 0;
        foreach (Transform child in gameObject.transform)
        {
            try
            {
                gameObject.transform.GetChild(count).gameObject.SetActive(false);
            }
            catch { }
            count++;
        }
    }
}
