/*
 * Fills the application model with placeholder local videos. StartLoadLocalVideo runs a coroutine
 * that builds five Video entries named Video0 to Video4 and hands the list to
 * ApplicationModel.SetLocalVideoList. The object survives scene loads and exposes itself through
 * Instance.
 */
using Client.UI.Data;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Client.FakeData
{
    public class LocalVideoFakeData : MonoBehaviour
    {

        public static LocalVideoFakeData Instance { get; private set; }

        private string[] _localpath = new string[]
        {
            "/storage/emulated/0/Movie/EasyMovieTexture_1.mp4",
            "/storage/emulated/0/Movie/XiaomiPhone.mp4",
            "/storage/emulated/0/MIVR/video/161.mp4",
            "/storage/emulated/0/MIVR/video/212.mp4",
            "/storage/emulated/0/MIGLASS/video/WDLYDMM.mp4"
        };

        void Awake()
        {
            DontDestroyOnLoad(this.gameObject);
            Instance = this;
        }

        public void StartLoadLocalVideo()
        {
            StartCoroutine(_StartLoadLocalVideo());
        }

        public IEnumerator _StartLoadLocalVideo()
        {
            int videoNum = 5;
            List<Video> videoList = new List<Video>();

            for (int i = 0; i < videoNum; i++)
            {
                Video video = new Client.UI.Data.Video();
                video.Name = "Video" + i;
                // Duration grows by 1,000,000 ms per index, so Video3 gets 3,000,000 ms and Video0
                // gets zero.
                video.DurationInMillisecond = i * 1000000;
                videoList.Add(video);
            }
            ApplicationModel.SetLocalVideoList(videoList);

            // The list is set before the first yield, so it is in place in the same frame that
            // StartLoadLocalVideo is called.
            yield return null;
        }
    }
}
