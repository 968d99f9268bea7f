/*
 * Keeps the round's score in memory and the collectables total in DataController, writing each
 * into its Text when it changes; Start shows both on the first frame. circleDestroyed counts
 * toward Levelmanager's quota and starts the next level when it is met, gameOver plays a sound,
 * halts the circles and shows the panel, and createScoreAnim floats a label copied from a hidden
 * template.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public Text scoreText;
    public Text collectablesText;
    public GameObject scoreTextPref;
    public GameObject gameOverPanel;

    public DataController dataController;
    public Levelmanager levelmanager;
    public CircleSpawn circleSpawn;
    public AudioManager audioManager;

    public string bounceAchivementId;
    public string collectableAchivementId;

    int score;
    int circlesDestroyed;

    void Start()
    {
        scoreText.text = score.ToString();
        collectablesText.text = dataController.loadCollectables().ToString();
    }

    public void AddScore(int points)
    {
        score += points;
        scoreText.text = score.ToString();
    }

    public void AddCollectables(int collectables)
    {
        int total = dataController.loadCollectables() + collectables;
        dataController.saveCollectables(total);
        collectablesText.text = total.ToString();
    }

    public void createScoreAnim(int combo, bool bonus, int points, bool rocket)
    {
        // The copy keeps the template's parent and place, is shown only after its text and colour
        // are set, and is destroyed a second later; rocket's yellow wins over bonus green.
        GameObject obj = Instantiate(scoreTextPref, scoreTextPref.transform.position, Quaternion.identity);
        obj.transform.SetParent(scoreTextPref.transform.parent);
        Text text = obj.GetComponent<Text>();
        text.text = "+" + points;
        if (combo >= 2) text.text += " x" + combo;
        if (bonus) text.color = Color.green;
        if (rocket) text.color = Color.yellow;
        obj.SetActive(true);
        Destroy(obj, 1f);
    }

    /// <summary>
    /// When the level's circles are all destroyed, the next level starts.
    /// </summary>
    public void circleDestroyed()
    {
        circlesDestroyed++;
        // At level 1 the quota is 5, so the fifth call resets the count and calls nextLevel.
        if (circlesDestroyed >= levelmanager.getCirclesToSpawn())
        {
            circlesDestroyed = 0;
            levelmanager.nextLevel();
        }
    }

    public void gameOver()
    {
        audioManager.Play("gameover");
        circleSpawn.stopCircles();
        gameOverPanel.SetActive(true);
    }

    public void bounceAchivement()
    {
        Social.ReportProgress(bounceAchivementId, 100.0, success => { });
    }

    public void adCollectableAchivements()
    {
        Social.ReportProgress(collectableAchivementId, 100.0, success => { });
    }
}
