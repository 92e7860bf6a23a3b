// Stand-in for Unity's VideoPlayer (UnityEngine.Video), a renderer: no network; Play plays an absolute
// URL and raises errorReceived for any other.
using System;

namespace UnityEngine.Video
{
    public class VideoPlayer : Component
    {
        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        public event ErrorEventHandler errorReceived;
        public string url;
        public bool isLooping;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = Uri.IsWellFormedUriString(url, UriKind.Absolute);
            if (!isPlaying)
                errorReceived?.Invoke(this, "Cannot play URL '" + url + "'");
        }
    }
}
