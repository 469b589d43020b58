/*
 * Each Return press shows the next entry of tutorialLines and replays its TextMeshProEffect; once
 * the lines run out, it hides introBox.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class HackingIntroTutorial : MonoBehaviour
{
    public string[] tutorialLines;
    public TextMeshPro tutorialText;
    public GameObject introBox;
    public GameObject arrowIndicator;

    int count = 0;
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            UpdateText();
        }
    }

    public void UpdateText()
    {
        if(count >= tutorialLines.Length)
        {
            EndTutorial();
            return;
        }

        if(count == 0)
        {
            count = 1;
        }

        if(count == 2)
        {
            arrowIndicator.SetActive(true);
        }

        tutorialText.text = tutorialLines[count];
        tutorialText.gameObject.GetComponent<TextMeshProEffect>().Play();
        count++;
        
    }

    public void EndTutorial()
    {
        introBox.SetActive(false);
    }
}
