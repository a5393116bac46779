namespace Intel.SBA.Utils
{
    public enum SbaUpdateStatus
    {
        //Please don't change these 5 updateStatus values.
        NoUpdateAvaliable = 0,
        /// <summary>
        /// Each value is fixed explicitly and shared with other code by number.
        /// </summary>
        UpdateAvailable = 1,
        DownloadInProgress = 2,
        ReadyToInstall = 3,
        InstallInProgress = 4,
    }
}
