/*
 * Each frame feeds Time.deltaTime to a counter built with 2f; when Increase returns true, the
 * download list is synchronized and the counter reset.
 */
using UnityEngine;
using Client.UI.Model;
using Client.Util;

namespace Client.Controller
{
    public class LauncherTimer : MonoBehaviour
    {
        Counter _downloadCounter = new Counter(2f);

        void Update()
        {
            float delta = Time.deltaTime;

            if (_downloadCounter.Increase(delta))
            {
                DownloadListModel.Instance.SynchronizeDownloadingInfo();
                _downloadCounter.Reset();
            }
        }
    }
}
