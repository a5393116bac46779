/*
 * Download states are numbered from 1, so the default of zero matches no member.
 */
namespace Intel.SBA.Utils
{
    public enum DownloadStatus
    {
        ReadytoInstall = 1,
        DownloadInProgress = 2,
        DownloadError = 3,
    }
}
