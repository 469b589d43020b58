/*
 * Steps through the stages array one object at a time, and shows finalWinPanel once the last stage
 * is reached. Each advance hides the current stage and shows the next. It hands the strength left
 * from the previous stage, written to staticStability by Connection on a win, to the Player's
 * Connection as both its current and maximum strength. It then resets the stage panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HackingMinigame : MonoBehaviour
{
    public GameObject[] stages;
    public int currentStage;
    public float signalStrength;
    public float maxStrength;
    public UnityEngine.UI.Image signalBar;
    public bool hasStrength;
    public float stabilityUsed;
    public float lossMultiplier;
    public float staticStability;
    public bool isDragging;
    public GameObject winScreen;
    public GameObject reqComponents;
    public GameObject finalWinPanel;

    public void NextStage()
    {
        if(currentStage >= stages.Length - 1)
        {
            finalWinPanel.SetActive(true);
            return;
        }

        stages[currentStage].SetActive(false);

        currentStage++;

        stages[currentStage].SetActive(true);

        GameObject.FindGameObjectWithTag("Player").GetComponent<Connection>().signalStrength = staticStability;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Connection>().maxStrength = staticStability;

        winScreen.SetActive(false);
        // Turning the object off and on runs its components' disable and enable callbacks again.
        reqComponents.SetActive(false);
        reqComponents.SetActive(true);
    }
}
