namespace Client.ByAndroid.Data
{
    /// <summary>
    /// Download states as the host reports them; the values match DownloadRequest's
    /// DOWNLOAD_STATUS_* constants.
    /// </summary>
    public enum DownloadStatus
    {
        Pending = 1,
        Paused = 4,
        Succeeded = 8
    }
}
