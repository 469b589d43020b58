/*
 * Tracks a three-question quiz. Q1Active to Q3Active mark one question as current, and
 * QuizQuestion.ShowAnswer raises readyToSwitch. A Return press then re-enables that question's
 * button and counts one answer. After the third counted answer the continue button appears. The
 * flags are static, so every instance shares them.
 */
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;

public class QuestionControls : MonoBehaviour
{
    public GameObject q1;
    public GameObject q2;
    public GameObject q3;

    /// <summary>
    /// After any Q1Active to Q3Active call only one of these is true; Start clears all three.
    /// </summary>
    public static bool q1Active;
    public static bool q2Active;
    public static bool q3Active;

    /// <summary>
    /// Static, so Q1Active, Q2Active and Q3Active clear it for every instance; QuizQuestion.ShowAnswer
    /// sets it.
    /// </summary>
    public static bool readyToSwitch;

    public bool finished;
    public int answersCompleted;

    public GameObject contButton;

    // Start is called before the first frame update
    void Start()
    {
        finished = false;

        q1Active = false;
        q2Active = false;
        q3Active = false;

        answersCompleted = 0;
        

    }

    // Update is called once per frame
    void Update()
    {
        // Nothing here clears readyToSwitch, so it stays set until the next Q1Active to Q3Active
        // call.
        if(Input.GetKeyDown(KeyCode.Return) && q1Active && readyToSwitch == true)
        {
            q1.GetComponent<Button>().interactable = true;
            q1.GetComponent<Animator>().SetTrigger("Normal");

            Debug.Log("Button active again");
            answersCompleted += 1;
        }
        if (Input.GetKeyDown(KeyCode.Return) && q2Active && readyToSwitch == true)
        {
            q2.GetComponent<Button>().interactable = true;
            q2.GetComponent<Animator>().SetTrigger("Normal");
            Debug.Log("Button active again");
            answersCompleted += 1;

        }
        if (Input.GetKeyDown(KeyCode.Return) && q3Active && readyToSwitch == true)
        {
            q3.GetComponent<Button>().interactable = true;
            q3.GetComponent<Animator>().SetTrigger("Normal");
            Debug.Log("Button active again");
            answersCompleted += 1;

        }

        // The finished flag stops Finish from running again; for example, three counted presses
        // take answersCompleted from 0 to 3 and show contButton once.
        if(!finished && answersCompleted == 3)
        {
            Finish();
        }
    }

    public void Q1Active()
    {
        q1Active = true;
        q2Active = false;
        q3Active = false;
        readyToSwitch = false;
    }

    public void Q2Active()
    {
        q2Active = true;
        q1Active = false;
        q3Active = false;
        readyToSwitch = false;
    }
    public void Q3Active()
    {
        q3Active = true;
        q1Active = false;
        q2Active = false;
        readyToSwitch = false;
    }

    public void Finish()
    {
        finished = true;
        contButton.SetActive(true);

    }
}
