/*
 * Plays intro videos onto the main camera. Start adds a VideoPlayer to the object named Main
 * Camera. Each Play method points that player at an .mp4 in StreamingAssets and plays it.
 */
using UnityEngine;
using UnityEngine.Video;
using PixelCrushers.DialogueSystem;

public class VideoPlayer_Intro : MonoBehaviour
{
    //NOTE: this is only to be done with .mp4 files

    private VideoPlayer videoPlayer;

    // Start is called before the first frame update
    void Start()
    {
        GameObject camera = GameObject.Find("Main Camera");

        // Start must run before any Play call, since videoPlayer stays null until then; the scene
        // also needs an object named Main Camera.
        videoPlayer = camera.AddComponent<UnityEngine.Video.VideoPlayer>();

        videoPlayer.renderMode = UnityEngine.Video.VideoRenderMode.CameraNearPlane;
        videoPlayer.skipOnDrop = false;

        videoPlayer.playOnAwake = false;
        videoPlayer.waitForFirstFrame = false;
    }

    public void PlayScout()
    {
        Debug.Log("Playing Movie");

        // The URL is built at runtime, for example streamingAssetsPath joined with Scout1.mp4.
        videoPlayer.url = System.IO.Path.Combine(Application.streamingAssetsPath, "Scout1.mp4");

        videoPlayer.Play();
    }

    public void PlayIntro()
    {
        Debug.Log("Playing Movie");

        videoPlayer.url = System.IO.Path.Combine(Application.streamingAssetsPath, "Intro1.mp4");

        videoPlayer.Play();
    }

    public void PlayDoorstep()
    {
        videoPlayer.url = System.IO.Path.Combine(Application.streamingAssetsPath, "Doorstep1.mp4");

        videoPlayer.Play();
    }

    public void PlayTown()
    {
        videoPlayer.url = System.IO.Path.Combine(Application.streamingAssetsPath, "Town1.mp4");

        videoPlayer.Play();
    }

    public void RemoveDoorstep()
    {
        // Stops whatever clip is current, not only the doorstep one.
        videoPlayer.Stop();
    }

    public void FinishIntro()
    {
        QuestLog.SetQuestState("Finish Intro", QuestState.Success);

        Debug.Log(QuestLog.GetQuestState("Finish Intro"));
    }
}
