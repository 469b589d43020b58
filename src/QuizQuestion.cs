/*
 * Runs one quiz card. A toggle change enables submit, and ShowAnswer reveals the answer and
 * signals QuestionControls. The switch-out and close coroutines each play an animation and then
 * act half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;

public class QuizQuestion : MonoBehaviour
{
    public Toggle[] answers;
    public Button submitButton;
    public GameObject answer;

    public DialogueSystemTrigger trigger;

    public void ShowAnswer()
    {
        answer.SetActive(true);
        QuestionControls.readyToSwitch = true;
    }

    public void CheckToggles(int answerNumber)
    {
        // answerNumber is not used; any toggle change makes submit clickable the first time.
        if(submitButton.interactable == false) { //makes sure it's only run once

            submitButton.interactable = true;
        }
    }

    public void SwitchOut()
    {
        StartCoroutine(SwitchQuestionOut());
    }

    IEnumerator SwitchQuestionOut()
    {
        GetComponent<Animator>().Play("QuizQuestion_SwitchOut");

        yield return new WaitForSeconds(0.5f);

        GetComponent<Canvas>().sortingOrder = 1;

    }

    public void CloseQuiz()
    {
        // Set before the coroutine starts, since its WaitForSeconds uses scaled time and would
        // never end at a time scale of 0.
        Time.timeScale = 1f;
        QuestLog.SetQuestState("Finish Quiz", QuestState.Success);
        trigger.OnUse();

        StartCoroutine(ClosingQuiz());
    }

    IEnumerator ClosingQuiz()
    {
        GetComponent<Animator>().Play("Quiz_FadeOut");

        yield return new WaitForSeconds(0.5f);

        gameObject.SetActive(false);
        

    }
}
