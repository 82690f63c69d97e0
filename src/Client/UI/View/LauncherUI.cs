using UnityEngine;

namespace Client.UI.View
{
    /// <summary>
    /// The launcher's main view: the menu, grid, page buttons and download button. It sits on an
    /// object that stays active; LauncherStateUI.Show toggles the "launcherUI" object and itself.
    /// </summary>
    public class LauncherUI : MonoBehaviour
    {
        public static LauncherUI Instance { get; private set; }

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public void Show(bool isShow)
        {
            if (null != LauncherStateUI.Instance)
            {
                LauncherStateUI.Instance.Show(isShow);
            }
        }
    }
}
