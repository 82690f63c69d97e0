/*
 * Button handler that hides the launcher and opens the download screen, skipping either one that
 * has no instance.
 */
using UnityEngine;

using Client.UI.View;

public class DownloadStatusNew : MonoBehaviour {

    public void OnClickDownloadButton()
    {
        if (null != LauncherUI.Instance)
        {
            LauncherUI.Instance.Show(false);
        }
        if (null != LauncherDownloadUI.Instance)
        {
            LauncherDownloadUI.Instance.Show(true);
        }
    }
}
