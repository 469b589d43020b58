// Stand-in for the Unity engine's video player (UnityEngine.Video): Play checks that the url names a file
// and marks the player playing; nothing is decoded or shown. It is not the engine.
using System.IO;

namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraNearPlane }

    public class VideoPlayer : Behaviour
    {
        public string url;
        public VideoRenderMode renderMode;
        public bool skipOnDrop = true;
        public bool playOnAwake = true;
        public bool waitForFirstFrame = true;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = File.Exists(url);
            if (!isPlaying) Debug.LogError("VideoPlayer cannot play url: " + url);
        }

        public void Stop() => isPlaying = false;
    }
}
