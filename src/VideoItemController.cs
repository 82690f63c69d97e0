/*
 * Lists .mp4 files from a directory into private name-and-path items on Start; on gaze it scales
 * its own object up or down by 1.1 and passes the opposite flag for the objects named left, right
 * and middle to MoveTarget.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class VideoItemController : MonoBehaviour {

  public string videoPath { get; set;}

  private Texture texture;
  
  private List<VideoItem> videoItems = new List<VideoItem>();

  // Use this for initialization
  void Start () {
    listAllFiles();
    for(int i = 0; i < 5; i++){
      for(int j = 0; j < 5; j++){
      }
    }
  }
  
  public void SetGazedAt(bool gazed) {
    TransformTarget(gameObject, gazed);
    GameObject target = GameObject.Find("left");
    MoveTarget(target, !gazed);

    target = GameObject.Find("right");
    MoveTarget(target, !gazed);

    target = GameObject.Find("middle");
    MoveTarget(target, !gazed);
  }

  void TransformTarget(GameObject obj, bool zoomin){
    Vector3 origin = obj.transform.localScale;
    if(zoomin){
      // Scaling is relative to the current size, so alternating calls restore it, but two true
      // calls in a row give 1.21 times.
      obj.transform.localScale = new Vector3(origin.x * 1.1f, origin.y * 1.1f, origin.z * 1.1f);
    }
    else{
      obj.transform.localScale = new Vector3(origin.x / 1.1f , origin.y / 1.1f , origin.z / 1.1f);
    }
  }

  void MoveTarget(GameObject obj, bool forward){
  }

  private void listAllFiles(){
    // A relative path is resolved against the process working directory; if the directory does not
    // exist, only a log line is written.
    DirectoryInfo dir = new DirectoryInfo("sdcard//");
    if(dir.Exists){
      FileInfo[] infos = dir.GetFiles("*.mp4");
      foreach(FileInfo info in infos){
        VideoItem item = new VideoItem();
        item.name = info.Name;
        item.path = info.FullName;
        videoItems.Add(item);
        Debug.Log(info.Name);
      }
    }else{
      Debug.Log("dir not exists");
    }
  }

  class VideoItem{
    public string name;
    public string path;
  }
}
