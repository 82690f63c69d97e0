/*
 * Builds a grid of video tiles on Start: it asks a Java bridge class for the device's video list,
 * copies each entry's title, path, duration, type and thumbnail into private items, then
 * instantiates the prefab per item and sets its title text, thumbnail texture and
 * VideoItemController path.
 */
using UnityEngine;

public class VideoList : MonoBehaviour {

  private const int ROW_SIZE = 5;

  public GameObject prefab;
  
  private VideoItem[] videoItems;

  private AndroidJavaObject javaObj;

  // Use this for initialization
  void Start () {
    testAndroidMethod();
    testContextMethod();

    // Stays null when the bridge reports no videos, so no tiles are built.
    if(videoItems == null){
      return;
    }

    // Integer division plus one: 12 items give 3 rows (5, 5, 2); 10 items also give 3 rows, and
    // the third row breaks at once.
    int rowCount = videoItems.Length / ROW_SIZE + 1;
    for(int i = 0; i < rowCount; ++i){
      for(int j = 0; j < ROW_SIZE; ++j){
        if(i * ROW_SIZE + j >= videoItems.Length){
          break;
        }

        // Column j sits at x = 3j and row i at y = 3i, all at z = 5, so rows grow upward.
        GameObject item = (GameObject)Object.Instantiate(prefab, new Vector3(j * 3.0f, i * 3.0f, 5.0f), Quaternion.identity);
        item.transform.Find("title").GetComponent<TextMesh>().text = videoItems[i * ROW_SIZE + j].Title;
        item.transform.Find("thumbnail").GetComponent<MeshRenderer>().material.mainTexture = videoItems[i * ROW_SIZE + j].Thumbnail;
        // The prefab's thumbnail child needs a VideoItemController for this lookup to find one.
        VideoItemController item_cmp = item.transform.Find("thumbnail").GetComponent<VideoItemController>();
        item_cmp.videoPath = videoItems[i * ROW_SIZE + j].Path;
      }
    }
  }
  
  // Update is called once per frame
  void Update () {
  }

  private void testAndroidMethod(){
    // Both test methods create the bridge object lazily and share it; CallStatic runs a static
    // Java method of that object's class.
    if(javaObj == null){
      javaObj = new AndroidJavaObject("com.mi.lanvarel.vr.bridgeforunity.bridge.VideoBridge");
    }
    javaObj.CallStatic("test");// call no return
  }

  private void testContextMethod(){
    if(javaObj == null){
      javaObj = new AndroidJavaObject("com.mi.lanvarel.vr.bridgeforunity.bridge.VideoBridge");
    }
    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    AndroidJavaObject videoList = javaObj.CallStatic<AndroidJavaObject>("getVideoList", currentActivity);//call return
    int size = videoList.Call<int>("size");
    if(size <= 0){
      return;
    }
    videoItems = new VideoItem[size];
    for(int i = 0; i < size; ++i) {
      AndroidJavaObject item = videoList.Call<AndroidJavaObject>("get", i);
      string title = item.Call<string>("getTitle");
      string path = item.Call<string>("getPath");
      long duration = item.Call<long>("getDuration");
      int type = item.Call<int>("getVideoType");

      VideoItem videoItem = new VideoItem();
      videoItem.Title = title;
      videoItem.Path = path;
      videoItem.Duration = duration;
      videoItem.VideoType = type;
      byte[] bytes = javaObj.CallStatic<byte[]>("getThumbnailData", path);
      // LoadImage replaces the 256×256 size with the decoded image's own size.
      Texture2D texture = new Texture2D(256, 256);
      texture.LoadImage(bytes);
      videoItem.Thumbnail = texture;
      videoItems[i] = videoItem;

      Debug.Log("video information from unity: " + title + ", path: " + path);
    }
  }

  private class VideoItem{
    public string Title{ get; set;}
    public string Path{get; set;}
    public long Duration{get; set;}
    public int VideoType{get; set;}
    public Texture2D Thumbnail{get; set;}
  }
}
