namespace Intel.SBA.Common
{
#if COMMON_INTERNAL
    internal enum XmlFileSecurity
#else
    public enum XmlFileSecurity
#endif
    {
        None = 0x00,
        Signed = 0x01,
        DpApi = 0x02
    }

#if COMMON_INTERNAL
    internal interface IUnconfigure
#else
    public interface IUnconfigure
#endif
    {
        void Unconfigure();
    }

#if COMMON_INTERNAL
    internal enum ConfigurationFileLoadStatus
#else
    public enum ConfigurationFileLoadStatus
#endif
    {
        OK = 0,
        NewFileCreated,
        Corrupted,
        Deleted,
        BadSignature,
        InvalidSignature,
        InvalidCertificate,
        OfflineRevocation,
        UntrustedRoot,
        LocalizedVersionNotOK,
        NotCodeSigning,
        CertExpired,
        Partial,
        Unsigned
    }
}
