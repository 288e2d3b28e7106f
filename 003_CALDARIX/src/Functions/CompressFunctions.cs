/*
 * Compression helpers over SharpZipLib and System.IO.Compression. They cover BZip2 for single
 * streams, GZip for one stream path, Base64-wrapped BZip2 text back to a string, and ZIP archives
 * of whole folder trees with an optional password. The stream helpers rewind their input where the
 * stream allows and return a MemoryStream. The folder pair stores each file under its path
 * relative to the folder and restores it below a destination. There getEntryPath resolves every
 * entry and rejects any that would land outside that directory.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

namespace CALDARIX.Functions
{
    public static class CompressFunctions
    {
        [Obsolete("Nie getestet")]
        public static MemoryStream gZipCompress(Stream stream)
        {
            var output = new MemoryStream();
            // leaveOpen is true, so closing the GZipStream flushes the compressed data without
            // closing output. The returned stream is left positioned at its end.
            var zipStream = new GZipStream(output, CompressionMode.Compress, true);
            // Setting Position throws on non-seekable streams, so the rewind is attempted and
            // skipped on failure; reading then starts wherever the stream is.
            try
            {
                stream.Position = 0;
            }
            catch
            {
            }

            var buffSize = 1024;
            var buffer = new byte[buffSize];
            int size;
            while ((size = stream.Read(buffer, 0, buffSize)) > 0)
            {
                zipStream.Write(buffer, 0, size);
            }
            zipStream.Close();
            
            return output;
        }

        public static MemoryStream compress(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            try 
            { 
                stream.Position = 0; 
            }
            catch
            {
            }
            // Capacity is preset to the input length. Compression uses level 6 on SharpZipLib's 1
            // to 9 scale, and false keeps both streams open afterwards.
            MemoryStream output = new MemoryStream((int)stream.Length);
            BZip2.Compress(stream, output, false, 6);
            try
            { 
                // Rewound so the caller can read the compressed bytes from the start.
                output.Position = 0; 
            }
            catch
            {
            }
            return output;
        }

        public static void compress(string folderToCompress, string compressedFileName)
        {
            CompressFunctions.compress(folderToCompress, compressedFileName, null);
        }

        public static void compress(string folderToCompress, string compressedFileName, string compressionKey)
        {
            // The name must end in exactly ".zip"; otherwise it is appended, so "backup" becomes
            // "backup.zip".
            if(Path.GetExtension(compressedFileName) != ".zip")
                compressedFileName = compressedFileName + ".zip";
            if(File.Exists(compressedFileName))
                throw new Exception("the zip-file \"" + compressedFileName + "\" allready exists");
            if(!Directory.Exists(folderToCompress))
                throw new DirectoryNotFoundException("can't find the directory \"" + folderToCompress + "\"");

            // Full path with exactly one trailing separator, so cutting its length off each file
            // path gives the relative name. For folder C:\data, the file C:\data\sub\a.txt becomes
            // sub/a.txt.
            string basePath = Path.GetFullPath(folderToCompress).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // One checksum object serves all entries and is reset for each file.
            Crc32 crc32 = new Crc32();
            using (ZipOutputStream s = new ZipOutputStream(File.Create(compressedFileName)))
            {
                // Highest compression level; a password is applied only for a non-empty key.
                s.SetLevel(9);
                if (!string.IsNullOrEmpty(compressionKey))
                {
                    s.Password = compressionKey;
                }

                // Every file of the folder and its subfolders, named by its path below the folder
                // with '/' as zip entries are, so unCompress restores the tree.
                foreach (string file in Directory.GetFiles(folderToCompress, "*", SearchOption.AllDirectories))
                {
                    // Each file is read whole, so its size and CRC can be set on the entry before
                    // PutNextEntry writes the entry header.
                    byte[] buffer = File.ReadAllBytes(file);
                    ZipEntry entry = new ZipEntry(Path.GetFullPath(file).Substring(basePath.Length).Replace(Path.DirectorySeparatorChar, '/'));

                    // Entries get the time of archiving, not the file's own timestamp.
                    entry.DateTime = DateTime.Now;
                    entry.Size = buffer.Length;
                    crc32.Reset();
                    crc32.Update(buffer);
                    entry.Crc = crc32.Value;
                    s.PutNextEntry(entry);

                    s.Write(buffer, 0, buffer.Length);
                }
                // Finish writes the archive's central directory; the using block then disposes the
                // already closed stream.
                s.Finish();
                s.Close();
            }

        }


        public static MemoryStream unCompress(Stream compressed)
        {
            if (compressed == null)
            {
                throw new ArgumentNullException("compressed");
            }
            try 
            { 
                compressed.Position = 0; 
            }
            catch { }
            // The output is left positioned at its end after decompression, so callers rewind it
            // before reading. It is the input, not the output, that is rewound afterwards.
            MemoryStream output = new MemoryStream();
            BZip2.Decompress(compressed, output, false);
            try 
            { 
                compressed.Position = 0; 
            }
            catch { }
            return output;
        }

        [Obsolete("Nicht getestet")]
        public static string unCompress(string compressed)
        {
            // Input shorter than 8 characters is refused before decoding. Invalid Base64 makes
            // Convert.FromBase64String throw FormatException.
            if (string.IsNullOrEmpty(compressed) || compressed.Length < 8)
            {
                throw new ArgumentException("compressed is null, empty, or the length is smaller than 8, wtf should I do");
            }
            // The input is Base64 text of BZip2 data. It is read in 1024-byte chunks and decoded
            // as UTF-8 once at the end, so a character split between chunks stays whole.
            using (MemoryStream source = new MemoryStream(Convert.FromBase64String(compressed)))
            {
                using (BZip2InputStream infl = new BZip2InputStream(source))
                {
                    int buffSize = 1024;
                    byte[] buffer = new byte[buffSize];
                    int size = 0;
                    MemoryStream str = new MemoryStream();
                    while ((size = infl.Read(buffer, 0, buffSize)) > 0)
                    {
                        str.Write(buffer, 0, size);
                    }
                    infl.Close();
                    source.Close();
                    return Encoding.UTF8.GetString(str.ToArray());
                }
            }
        }

        public static void unCompress(string compressedFilePathName, string destinationPath)
        {
            CompressFunctions.unCompress(compressedFilePathName, destinationPath, null);
        }

        public static void unCompress(string compressedFilePathName, string destinationPath, string compressionKey)
        {
            // Checks run in order: both names non-empty, archive present, destination creatable. A
            // false result from FileFunctions.createDirectory aborts with an exception.
            if (string.IsNullOrEmpty(compressedFilePathName))
                throw new Exception("the zipFilePath ist null or empty");
            if (string.IsNullOrEmpty(destinationPath))
                throw new Exception("the destinationPath ist null or empty");
            if (!File.Exists(compressedFilePathName))
                throw new FileLoadException("can't find the zip file \"" + compressedFilePathName + "\"");
            if(!FileFunctions.createDirectory(destinationPath))
                throw new Exception("can't create destination directory \"" + destinationPath + "\"");

            using (ZipInputStream s = new ZipInputStream(File.OpenRead(compressedFilePathName)))
            {
                FileInfo fileInfo = new FileInfo(compressedFilePathName);

                ZipEntry theEntry;
                while ((s != null) && ((theEntry = s.GetNextEntry()) != null))
                {
                    // The key is set only on entries marked as encrypted, and only when a key was
                    // given.
                    if (theEntry.IsCrypted && !string.IsNullOrEmpty(compressionKey))
                    {
                        s.Password = compressionKey;
                    }

                    if (theEntry.IsFile && !theEntry.IsDirectory)
                    {
                        // Entries without '/' keep only their file name. Nested names have '/'
                        // turned into the local separator so their subfolders are recreated.
                        string zipFileName = Path.GetFileName(theEntry.Name);
                        if (theEntry.Name.Contains("/"))
                        {
                            zipFileName = theEntry.Name.Replace('/', Path.DirectorySeparatorChar);
                        }
                        zipFileName = CompressFunctions.getEntryPath(destinationPath, zipFileName);
                        // Archives need not hold an entry for each folder, so the file's folder is
                        // created here.
                        FileFunctions.createDirectory(Path.GetDirectoryName(zipFileName));

                        // An existing file at the target path is deleted so the entry replaces it.
                        if (File.Exists(zipFileName)) 
                            File.Delete(zipFileName);
                        if (!File.Exists(zipFileName))
                        {
                            using (FileStream streamWriter = File.Create(zipFileName))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];
                                // Copies the current entry in 2048-byte blocks until Read returns
                                // 0, which marks the end of that entry.
                                while (true)
                                {
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                streamWriter.Close();
                            }
                        }

                    }
                    else
                    {
                        // Directory entries end in '/', which is cut off before the folder is
                        // created; for example "sub/inner/" becomes "sub/inner".
                        FileFunctions.createDirectory(CompressFunctions.getEntryPath(destinationPath, theEntry.Name.Substring(0, theEntry.Name.Length - 1)));
                    }
                }
            }
            
        }  

        /// <summary>
        /// Resolves an entry below the destination and throws IOException if it leaves it. Example:
        /// destination C:\out and entry ..\x.txt resolve to C:\x.txt, which does not start with
        /// C:\out\ and is refused. The separator appended to fullPath lets an entry that resolves
        /// to the destination itself pass. The trailing separator on basePath keeps a sibling such
        /// as C:\out2 from matching, and the comparison ignores case.
        /// </summary>
        private static string getEntryPath(string destinationPath, string entryPath)
        {
            string basePath = Path.GetFullPath(destinationPath);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(basePath, entryPath));
            if (!(fullPath + Path.DirectorySeparatorChar).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new IOException("the zip entry \"" + entryPath + "\" is outside of the destination directory \"" + destinationPath + "\"");
            return fullPath;
        }
    }
}
