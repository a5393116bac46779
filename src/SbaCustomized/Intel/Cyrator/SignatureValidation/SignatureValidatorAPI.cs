using Microsoft.Win32;
using System;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace Intel.Cyrator.SignatureValidation
{
    public static class SignatureValidationManager
    {


        /// <summary>
        /// Verify the signature of an Exe,Dll and any Windows executable files
        /// </summary>
        /// <param name="Handlewindow">Handle Window</param>
        /// <param name="Provideractionid">Action Id</param>
        /// <param name="trustdata">Trustdata</param>
        /// <returns></returns>
        [DllImport("Wintrust.dll", EntryPoint = "WinVerifyTrust", PreserveSig = true, SetLastError = false)]
        internal static extern uint WinVerifyTrust(
              IntPtr Handlewindow,
            IntPtr Provideractionid,
            IntPtr trustdata);

        /// <summary>
        /// Verify the signature of an Exe,Dll or any Windows executable file.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>Success - if the file was signed and signed file is trusted, otherwise  - returns Fail</returns>
        public static SignatureValidationResult TrustCheck(string fileName)
        {
            SignatureValidationResult result = new SignatureValidationResult();
            try
            {
                Guid action_id = new Guid("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}"); // Generic verify 
                WINTRUST_FILE_INFO fileinfo = new WINTRUST_FILE_INFO(fileName, Guid.Empty);
                WINTRUST_DATA data = new WINTRUST_DATA(fileinfo);

                uint result_return = 0;

                using (UnmanagedPtr guidPtr = new UnmanagedPtr(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid))), AllocationMethod.HGlobal))
                {
                    using (UnmanagedPtr wvtDataPtr = new UnmanagedPtr(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_DATA))), AllocationMethod.HGlobal))
                    {
                        IntPtr tempguidPtr = UnmanagedPtr.ToIntPtr(guidPtr);
                        IntPtr tempwvtDataPtr = UnmanagedPtr.ToIntPtr(wvtDataPtr);

                        // WinVerifyTrust takes the action id by pointer, so it is copied into
                        // unmanaged memory first.
                        Marshal.StructureToPtr(action_id, tempguidPtr, true);
                        Marshal.StructureToPtr(data, tempwvtDataPtr, true);

                        // WinVerifyTrust verifySignature
                        result_return = WinVerifyTrust(IntPtr.Zero, tempguidPtr, tempwvtDataPtr);
                        // The subject passed was Guid.Empty, so pgKnownSubject is zero and this
                        // frees nothing; it matters only if a subject GUID is given.
                        fileinfo.Dispose();
                    }
                }

                // Any nonzero return maps to Fail, whatever the reason, and leaves ErrorMessage
                // empty; only a thrown exception fills the message.
                if (result_return == 0)
                    result.Result = SignatureValidationResultType.Success;
                else
                    result.Result = SignatureValidationResultType.Fail;
            }
            catch (Exception ex)
            {
                // Exceptions become a Fail result with a message, so callers never see them
                // thrown.
                result.Result = SignatureValidationResultType.Fail;
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
    }

    public class SignatureValidationResult
    {
        /// <summary>
        /// Defaults to Fail, so a result that is never set reads as untrusted.
        /// </summary>
        private SignatureValidationResultType _Result = SignatureValidationResultType.Fail;

        /// <summary>
        /// if the file was signed and signed file is trusted, Result is Success
        /// </summary>
 
        public SignatureValidationResultType Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        /// <summary>
        /// Empty rather than null when no exception occurred.
        /// </summary>
        private string _ErrorMessage = "";

        /// <summary>
        /// if the signature verification failed with an exception this property contains error message
        /// </summary>

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }

    }

    struct WINTRUST_FILE_INFO : IDisposable
    {
        public uint cbStruct;
        /// <summary>
        /// The native field is a wide-character path; LPTStr marshals as Unicode on Windows.
        /// </summary>
        [MarshalAs(UnmanagedType.LPTStr)] public string pcwszFilePath;
        public IntPtr hFile;
        public IntPtr pgKnownSubject;

        public WINTRUST_FILE_INFO(string fileName, Guid subject)
        {
            // The native side reads cbStruct to learn the structure's size, so it must equal the
            // marshaled size.
            cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO));

            pcwszFilePath = fileName;

            if (subject != Guid.Empty)
            {
                pgKnownSubject = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid)));
                Marshal.StructureToPtr(subject, pgKnownSubject, true);
            }
            else
            {
                pgKnownSubject = IntPtr.Zero;
            }
            // With no file handle, the file is opened by its path.
            hFile = IntPtr.Zero;
        }

        public void Dispose()
        {
            if (pgKnownSubject != IntPtr.Zero)
            {
                Marshal.DestroyStructure(pgKnownSubject, typeof(Guid));
                Marshal.FreeHGlobal(pgKnownSubject);
            }
        }
    };

    public enum SignatureValidationResultType
    {
        Success,
        Fail
    }

    /// <summary>
    /// Field order and widths mirror the native structure, as in AuthenticDlls.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct WINTRUST_DATA
    {
        private const uint WTD_UI_NONE = 2;
        private const uint WTD_REVOKE_NONE = 0;
        private const uint WTD_CHOICE_FILE = 1;
        private const uint WTD_STATEACTION_IGNORE = 0;

        public uint cbStruct;
        public IntPtr pPolicyCallbackData;
        public IntPtr pSIPClientData;
        public uint dwUIChoice;
        public uint fdwRevocationChecks;
        public uint dwUnionChoice;
        public IntPtr pFile;
        public uint dwStateAction;
        public IntPtr hWVTStateData;
        public IntPtr pwszURLReference;
        public uint dwProvFlags;
        public uint dwUIContext;

        /// <summary>
        /// Verifies one file with no UI and no revocation check. The file info is copied into
        /// unmanaged memory that pFile points to.
        /// </summary>
        public WINTRUST_DATA(WINTRUST_FILE_INFO fileInfo)
        {
            cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA));
            pPolicyCallbackData = IntPtr.Zero;
            pSIPClientData = IntPtr.Zero;
            dwUIChoice = WTD_UI_NONE;
            fdwRevocationChecks = WTD_REVOKE_NONE;
            dwUnionChoice = WTD_CHOICE_FILE;
            pFile = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)));
            Marshal.StructureToPtr(fileInfo, pFile, false);
            dwStateAction = WTD_STATEACTION_IGNORE;
            hWVTStateData = IntPtr.Zero;
            pwszURLReference = IntPtr.Zero;
            dwProvFlags = 0;
            dwUIContext = 0;
        }
    }

    public enum AllocationMethod
    {
        HGlobal
    }

    /// <summary>
    /// Owns a block of unmanaged memory and frees it, by the method it was allocated with, on
    /// Dispose.
    /// </summary>
    public sealed class UnmanagedPtr : IDisposable
    {
        private IntPtr _ptr;
        private readonly AllocationMethod _method;

        public UnmanagedPtr(IntPtr ptr, AllocationMethod method)
        {
            _ptr = ptr;
            _method = method;
        }

        public static IntPtr ToIntPtr(UnmanagedPtr ptr)
        {
            return ptr._ptr;
        }

        public void Dispose()
        {
            if (_ptr != IntPtr.Zero && _method == AllocationMethod.HGlobal)
            {
                Marshal.FreeHGlobal(_ptr);
            }
            _ptr = IntPtr.Zero;
        }
    }
}
