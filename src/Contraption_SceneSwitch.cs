/*
 * Loads the scene at build index 6 whenever SwitchScenes is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Contraption_SceneSwitch : MonoBehaviour
{
    public void SwitchScenes()
    {
        SceneManager.LoadScene(6);
    }
}
