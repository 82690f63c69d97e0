/*
 * Switches Unity scenes by build index behind a loading screen. LoadScene shows SceneLoadingUI,
 * clears the short-message queue and unloads any live MediaPlayerCtrl, then starts a coroutine
 * that waits for the async load, hides the loading UI and runs the optional callback. The loader
 * survives scene changes, so Instance stays usable across loads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AsyncSceneLoader : MonoBehaviour
{
    public static AsyncSceneLoader Instance { get; private set; }

	// Use this for initialization
	void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        Instance = this;
    }

    public void LoadScene(int sceneIndex, System.Action OnSceneLoaded = null)
    {
        Debug.Log("Load Scene start frameCount: " + Time.frameCount);
        SceneLoadingUI.Instance.Show(true);
        Client.ByAndroid.Message.ShortMessageQueue.Clear();
        if(null != MediaPlayerCtrl.Instance)
        {
            Client.Util.LogUtil.LogWithPrefix("AsyncSceneLoader MediaPlayerCtrl.Instance.UnLoad", "Obdator: ");
            MediaPlayerCtrl.Instance.UnLoad();
        }
        StartCoroutine(WaitForSceneLoaded(sceneIndex, OnSceneLoaded));
    }

    private IEnumerator WaitForSceneLoaded(int sceneIndex, System.Action OnSceneLoaded)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneIndex);
        // Yielding the AsyncOperation resumes the coroutine only after the new scene has finished
        // loading, so the callback runs against the new scene.
        yield return async;

        Debug.Log("Loading complete as frameCount: " + Time.frameCount);
        SceneLoadingUI.Instance.Show(false);
        if(null != OnSceneLoaded)
        {
            OnSceneLoaded();
        }
    }
}
