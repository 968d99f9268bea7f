using UnityEngine;

/// <summary>
/// Each level gives five more circles to spawn and one more obstacle, up to one in each of the
/// four areas.
/// </summary>
public class Levelmanager : MonoBehaviour
{
    public int level = 1;

    public CircleSpawn circleSpawn;
    public Ball ball;
    public BackgroundManager backgroundManager;

    public int getCirclesToSpawn()
    {
        return level * 5;
    }

    public void nextLevel()
    {
        level++;
        circleSpawn.removeObsticales();
        for (int area = 0; area < level - 1 && area < 4; area++)
        {
            circleSpawn.SpawnObsticale(Random.Range(0, circleSpawn.obsticales.transform.childCount), area);
        }
        circleSpawn.getCirclesToSpawn();
        circleSpawn.newGame();
        ball.nextlevel();
        backgroundManager.randomBackground();
    }
}
