/*
 * Slowly blends the camera background toward a random dark target colour and paints the four
 * border walls that target at once. It also shows one randomly chosen background particle effect.
 * randomBackground picks both a new colour and a new effect, and Update carries the colour blend
 * forward each frame.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{


    public Camera camera;
    //UI Walls
    public SpriteRenderer wallTop;
    public SpriteRenderer wallBottom;
    public SpriteRenderer wallLeft;
    public SpriteRenderer wallRight;


    public GameObject BackgrpundParticels;
    private Color lerpToColor;


    void Start()
    {

        
    }

    void Update()
    {


        lerpColor(lerpToColor);
    }

    private void lerpColor(Color to)
    {

        
        Color from = camera.backgroundColor;
        // PingPong(Time.time, 0.1) swings t between 0 and 0.1. Each frame therefore moves the
        // colour at most a tenth of the remaining distance, giving an easing fade rather than one
        // of fixed length.
        Color lerpedColor = Color.Lerp(from, to, Mathf.PingPong(Time.time, 0.1f));
        camera.backgroundColor = lerpedColor;
    }

    public void setRandomLerpColor()
    {
        // Any hue, with saturation 0.95 to 1 and brightness 0 to 0.1, so every target is a
        // near-black tint.
        lerpToColor = Random.ColorHSV(0, 1, 0.95f, 1, 0, 0.1f);

        setWallColors();
    }

    public void randomBackground()
    {

        setRandomLerpColor();
        randomBackgroundParticles();
    }

    private void setWallColors()
    {
        wallBottom.color = lerpToColor;
        wallTop.color = lerpToColor;
        wallLeft.color = lerpToColor;
        wallRight.color = lerpToColor;
    }

    private void deactivateBackgroundParticels()
    {
        foreach (Transform c in BackgrpundParticels.transform)
        {
            c.gameObject.SetActive(false);
        }
    }

    public void randomBackgroundParticles()
    {
        deactivateBackgroundParticels();
        // With three effect children this yields 0, 1 or 2. The loop below counts children to
        // reach that index, enables that child and stops.
        int random = Random.Range(0, BackgrpundParticels.transform.childCount);
        int count = 0;
        foreach (Transform c in BackgrpundParticels.transform)
        {

            if (count == random)
            {
                c.gameObject.SetActive(true);

                // Each effect child is expected to hold its ParticleSystem on its own first child.
                var ma = c.transform.GetChild(0).GetComponent<ParticleSystem>().main;
                // Brightness fixed at 1 and alpha between 0.13 and 0.16 make the particles a faint
                // bright tint over the dark background.
                ma.startColor = Random.ColorHSV(0, 1, 0.95f, 1, 1, 1, 0.13f, 0.16f);

                break;
            }
            count++;
        }
    }
}
