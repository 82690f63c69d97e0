/*
 * Carries one download task's display values and a callback that receives the task id and paused
 * flag.
 */
using UnityEngine;

public struct DownloadTaskData
{
    public delegate void TaskPauseDelegate(long taskId, bool paused);

    public long TaskId;
    public string Name;
    public Texture Image;
    public long SizeInByte;
    public bool Paused;
    public int SpeedInKb;
    public float Progress;
    public int LeftTimeInSecond;

    public TaskPauseDelegate OnTaskPause;
}
