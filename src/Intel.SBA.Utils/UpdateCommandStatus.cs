/*
 * Update command results. OK is 0, followed by two small codes and a contiguous block from 20482
 * to 20493; an integer such as 5 cast to this type matches no member.
 */
namespace Intel.SBA.Utils
{
    public enum UpdateCommandStatus
    {
        OK = 0,
        InternalError = 1,
        NoAvailableConnection = 2,

        UnknownServiceOffering = 20482,
        ServiceRequestError = 20483,
        RequestTimeout = 20484,
        ServiceInternalError = 20485,
        UpdateServiceBusy = 20486,
        UpdateServiceNotInstalled = 20487,
        ServiceProxyLoadError = 20488,
        BadParameter = 20489,
        NoAdminRight = 20490,
        SafeModeNotInstalled = 20491,
        DownloadError = 20492,
        InstallError = 20493,

    }
}
