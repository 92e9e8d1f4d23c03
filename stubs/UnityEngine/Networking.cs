// Stand-in for the Unity engine: UnityEngine.Networking, enough to read a local WAV file into an AudioClip.
using System;
using System.IO;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        internal AudioClip m_Clip;

        public string url { get; private set; }
        public bool isNetworkError { get; private set; }
        public string error { get; private set; }

        internal UnityWebRequest(string url) { this.url = url; }

        /// <summary>Reads the file at once; a coroutine yielding the operation resumes on the next frame.</summary>
        public UnityWebRequestAsyncOperation Send()
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !uri.IsFile)
            {
                isNetworkError = true;
                error = "Cannot resolve destination host";
            }
            else if (!File.Exists(uri.LocalPath))
            {
                isNetworkError = true;
                error = "Cannot connect to destination host";
            }
            else
            {
                try { m_Clip = AudioClip.FromWav(Path.GetFileNameWithoutExtension(uri.LocalPath), File.ReadAllBytes(uri.LocalPath)); }
                catch (Exception e) { error = "Failed to decode audio: " + e.Message; }
            }
            return new UnityWebRequestAsyncOperation { webRequest = this, isDone = true };
        }

        public void Dispose() { }
    }

    public static class UnityWebRequestMultimedia
    {
        /// <summary>Only local files ("file://...") in WAV format.</summary>
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) { return new UnityWebRequest(uri); }
    }

    public static class DownloadHandlerAudioClip
    {
        /// <summary>The clip read by Send, named for the file; null if there is none.</summary>
        public static AudioClip GetContent(UnityWebRequest www) { return www.m_Clip; }
    }
}
