namespace Intel.SBA.Utils
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Stream for named pipe client/server wrapper.
    /// </summary>
    public class StreamReaderAndWriter : IDisposable
    {
        #region Fields

        /// <summary>
        /// The _io stream.
        /// </summary>
        private Stream _ioStream;

        /// <summary>
        /// The stream encoding for the stream.
        /// </summary>
        private UnicodeEncoding streamEncoding;

        /// <summary>
        /// The _disposed.
        /// </summary>
        private bool _disposed;

        #endregion
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamReaderAndWriter"/> class.
        /// </summary>
        /// <param name="ioStream">
        /// The io stream.
        /// </param>
        public StreamReaderAndWriter(Stream ioStream)
        {
            _ioStream = ioStream;
            streamEncoding = new UnicodeEncoding();
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Read a message.
        /// </summary>
        /// <param name="numberOfStrings">
        /// Number of strings expected in the message
        /// </param>
        /// <returns>
        /// Array of strings on success, empty on failure.
        /// </returns>
        public string[] Read(int numberOfStrings)
        {
            // The result always holds numberOfStrings entries, since a failed read adds an empty
            // string instead of stopping. Zero or a negative count gives an empty array.
            List<string> results = new List<string>();

            for (int i = 0; i < numberOfStrings; i++)
            {
                results.Add(ReadString());
            }

            return results.ToArray();
        }

        /// <summary>
        /// Write a message.
        /// </summary>
        /// <param name="args">
        /// Array of strings to write.
        /// </param>
        public void Write(string[] args)
        {
            foreach (var arg in args)
            {
                WriteString(arg);
            }
        }

        /// <summary>
        /// Read a string from the stream.
        /// </summary>
        /// <returns>
        /// String on success, <see cref="string.Empty"/> on failure.
        /// </returns>
        public string ReadString()
        {
            try
            {
                // The two-byte length prefix is big-endian, for example bytes 0x01 0x2C give 300.
                // At end of stream ReadByte returns -1, the length goes negative, and the
                // allocation throws, so the caller gets an empty string.
                int length = _ioStream.ReadByte() * 256;
                length += _ioStream.ReadByte();
                var inBuffer = new byte[length];
                // A pipe may hand the message over in several chunks, so reading goes on until it
                // is whole; a stream that ends first is a failure.
                for (int read = 0; read < length; )
                {
                    int count = _ioStream.Read(inBuffer, read, length - read);
                    if (count == 0)
                        throw new EndOfStreamException();
                    read += count;
                }

                return streamEncoding.GetString(inBuffer);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Write a string to the stream.
        /// </summary>
        /// <param name="outString">
        /// The string to write.
        /// </param>
        /// <returns>
        /// number of bytes written on success, -1 on failure.
        /// </returns>
        public int WriteString(string outString)
        {
            try
            {
                // UnicodeEncoding writes two bytes per UTF-16 code unit, for example "hi" becomes
                // 4 bytes with the prefix 0x00 0x04. The reader must decode with the same
                // encoding.
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                int len = outBuffer.Length;

                // Two prefix bytes can carry at most 65535, so longer payloads are cut to that
                // many bytes.
                if (len > ushort.MaxValue)
                {
                    len = ushort.MaxValue;
                }

                _ioStream.WriteByte((byte)(len / 256));
                _ioStream.WriteByte((byte)(len & 255));
                _ioStream.Write(outBuffer, 0, len);
                // Flushing makes the message visible to the peer straight away, rather than
                // leaving it in a buffer.
                _ioStream.Flush();

                return outBuffer.Length + 2;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            // The stream is touched only on an explicit Dispose. During finalization it may
            // already have been finalized itself.
            if (disposing)
            {
                if (_ioStream != null)
                {
                    _ioStream.Close();
                    _ioStream.Dispose();
                    // Clearing the field keeps a second Dispose from reaching the stream again.
                    _ioStream = null;
                }
            }

            _disposed = true;
        }

        /// <summary>
        /// Dispose stream.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor for Stream.
        /// </summary>
        ~StreamReaderAndWriter()
        {
            Dispose(false);
        }
    }
}
