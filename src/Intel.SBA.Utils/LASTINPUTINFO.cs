namespace Intel.SBA.Utils
{
    //Structure needed for Getlastinput function
    //CbSize is the size of structure in bytes
    //DwTime is the tick count at which the last mouse/keyboard input was caught by the system
    internal struct LASTINPUTINFO
    {
        /// <summary>
        /// Must hold the struct's size in bytes, 8 for two uints, before it is passed to the native
        /// call.
        /// </summary>
        public uint CbSize;
        public uint DwTime;
    }
}
