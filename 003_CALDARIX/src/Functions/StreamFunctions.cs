/*
 * Helpers that copy a stream into memory and turn its bytes into an array or a Base64 string.
 */
using System;
using System.IO;

namespace CALDARIX.Functions
{
    public static class StreamFunctions
    {
        /// <summary>
        /// Copies from the source's current position to its end in 1 KB chunks, writing only the
        /// count each Read returns; a 2500-byte source takes reads of 1024, 1024 and 452, then
        /// stops on 0. The source is left at its end and the copy is rewound.
        /// </summary>
        public static MemoryStream clone(Stream stream)
        {
            var ms = new MemoryStream();
            int length = 1024;              // 1 KB
            var buffer = new byte[length];
            int size = 0;
            while ((size = stream.Read(buffer, 0, length)) > 0)
            {
                ms.Write(buffer, 0, size);
            }
            ms.Position = 0;
            return ms;
        }

        public static byte[] convertToByte(Stream Stream)
        {
            if (Stream == null) throw new ArgumentNullException("Stream");

            using (var ms = clone(Stream))
            {
                ms.Position = 0;
                return ms.ToArray();
            }
        }

        public static string convertToBase64(MemoryStream Stream)
        {
            // ToArray returns the whole buffer whatever the Position, so this overload encodes all
            // bytes, while the Stream overload encodes only from the current position onward.
            if (Stream == null) throw new ArgumentNullException("Stream");

            Stream.Position = 0;
            return Convert.ToBase64String(Stream.ToArray());
        }

        public static string convertToBase64(Stream Stream)
        {
            if (Stream == null) throw new ArgumentNullException("Stream");

            using (var ms = clone(Stream))
            {
                ms.Position = 0;
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
