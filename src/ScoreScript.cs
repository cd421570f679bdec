using UnityEngine;

public class ScoreScript : MonoBehaviour
{
    public static float scoreCount;
    public static Transform timeScorePosition;
    public static string flyString;

    // Begins a run: the best combo and time are this run's, the death menu keeps the records.
    public void Start()
    {
        scoreCount = 0;
        PlayerPrefs.SetFloat("BestCombo", 0);
        PlayerPrefs.SetFloat("BestTime", 0);
    }

    private void Update()
    {
        if (playerScript.isFlying == true)
        {
            flyString = playerScript.flyingTime.ToString("0.00");
        }
        // The time in air that the player hands over on landing counts as points.
        if (playerScript.flyPoint > 0)
        {
            scoreCount += playerScript.flyPoint;
            playerScript.flyPoint = 0;
        }
    }
}
