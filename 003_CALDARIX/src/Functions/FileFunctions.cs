/*
 * Static helpers for files and directories: access checks, copying and moving, reading and writing
 * text, shortening paths for display, formatting sizes and finding free file names. The private
 * constructor prevents instances. The copyFile and moveFile overloads all end in the five-argument
 * copyFile, which runs the checks, the copy and, for moves, the deletion of the source. readFile
 * and compareFile both read through getTextFrom. Input checks differ by method: some throw
 * NullReferenceException or ArgumentException, others return false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.Drawing;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using CALDARIX.Helpers;



namespace CALDARIX.Functions {
    public sealed class FileFunctions {
        private FileFunctions() {
        }

        /// <summary>
        /// Null or empty returns false. An existing file is made absolute through the ref
        /// parameter. The result needs both existence and a granted FileIOPermission of the
        /// requested kind.
        /// </summary>
        public static bool canAccessFile(ref string file, FileIOPermissionAccess access) {
            if (string.IsNullOrEmpty(file))
                return false;
            if (File.Exists(file))
                file = Path.GetFullPath(file);

            return File.Exists(file) && SecurityManager.IsGranted(new FileIOPermission(access, file));
        }

        public static void writeStream(Stream stream, string fileLocation) {
            // Copies the stream in 1 KB chunks into fileLocation, creating or truncating that
            // file.
            using (Stream outputStream = new FileStream(fileLocation, FileMode.Create)) {
                byte[] buffer = new byte[1024];

                try {
                    // Rewinds so the whole stream is written. A stream that cannot seek throws
                    // here; the error is swallowed and copying starts from the current position.
                    stream.Position = 0;
                }
                catch (Exception) { }

                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0) {
                    outputStream.Write(buffer, 0, read);
                }
            }
        }

        public static bool compareFile(string fileAddress, string fileContent) {
            string fileread = getTextFrom(fileAddress);
            // Case-sensitive, culture-aware comparison of the whole file text. A missing file
            // throws as in getTextFrom.
            return String.Compare(fileread, fileContent, false) == 0;
        }

        public static string combinePaths(params string[] pathParts) {
            char separator = System.IO.Path.DirectorySeparatorChar;
            // A plain join with the platform separator. Unlike Path.Combine, it keeps parts before
            // a rooted part, and a part that already ends in a separator produces a doubled one.
            return String.Join(separator.ToString(), pathParts);
        }

        public static string reducePathText(string path, int maxTextWidth, Font textFont) {
            string[] splittetPath = path.Split(System.IO.Path.DirectorySeparatorChar);
            StringBuilder reducedpath = new StringBuilder(path.Length);
            string lastString = splittetPath[splittetPath.Length - 1];
            string path_ = "";

            //Wenn der Text schon kleiner als die Breite ist braucht es eigentlich nicht mehr auf verkürzungen überprüft werden
            Size textSize = TextRenderer.MeasureText(path, textFont);
            // Text that already fits is returned unchanged.
            if (textSize.Width < maxTextWidth)
                return path;

            // Each pass adds one leading segment and keeps the last candidate that measured
            // narrower than maxTextWidth. For example, C:\a\b\c\file.txt becomes C:\a\...\file.txt
            // when adding b would reach the width.
            for (int i = 0; i <= splittetPath.Length - 1; i++) {
                reducedpath.Append(splittetPath[i] + System.IO.Path.DirectorySeparatorChar);
                Size newTextSize = TextRenderer.MeasureText(reducedpath.ToString() + "..." + System.IO.Path.DirectorySeparatorChar + lastString, textFont);
                if (newTextSize.Width >= maxTextWidth)
                    return path_;
                path_ = reducedpath.ToString() + "..." + System.IO.Path.DirectorySeparatorChar + lastString;
            }
            return path_;
        }

        public static bool copyFile(string sourceFilePath, string targetFilePath) {
            return copyFile(sourceFilePath, targetFilePath, false, false, true);
        }

        /// <summary>
        /// Searches a file in multiple directories
        /// </summary>
        /// <param name="directories">string[] with multiple directories inside</param>
        /// <param name="fileName">Targetfile</param>
        /// <param name="foundFilePath">the file which was found decides by the priority of the directorie</param>
        public static bool checkFileInDirectories(string[] directories, string fileName, out string foundFilePath) {
            if (directories == null)
                throw new NullReferenceException("directries is null");
            if (directories.Length == 0)
                throw new NullReferenceException("directries hasn't entries");
            if (string.IsNullOrEmpty(fileName))
                throw new NullReferenceException("fileName is null or empty");
            // Array order sets the priority: the first directory that holds fileName wins, and
            // later ones are not checked.
            foreach (string dir in directories) {
                string file = System.IO.Path.Combine(dir, fileName);
                if (File.Exists(file)) {
                    foundFilePath = file;
                    return true;
                }
            }

            foundFilePath = null;
            return false;
        }

        public static bool moveFile(string sourceFilePath, string targetFilePath, bool overWrite) {
            return copyFile(sourceFilePath, targetFilePath, true, overWrite, true);
        }

        public static bool moveFile(string sourceFilePath, string targetFilePath, bool overWrite, bool throwExceptions) {
            return copyFile(sourceFilePath, targetFilePath, true, overWrite, throwExceptions);
        }

        public static bool copyFile(string sourceFilePath, string targetFilePath, bool move, bool overWrite, bool throwExceptions) {
            // All checks run before anything is copied. With throwExceptions false, a missing
            // source, or an existing target without overWrite, returns false and changes nothing.
            if (!File.Exists(sourceFilePath)) {
                if (throwExceptions)
                    throw new System.IO.FileNotFoundException("sourceFilePath \"" + sourceFilePath + "\" not available");
                else
                    return false;
            }
            if (!overWrite && File.Exists(targetFilePath)) {
                if (throwExceptions)
                    throw new System.IO.FileNotFoundException("targetFilePath \"" + targetFilePath + "\" allready exists");
                else
                    return false;
            }
            // File.Copy can still throw, for example on access errors or a missing target folder,
            // whatever throwExceptions says.
            File.Copy(sourceFilePath, targetFilePath, overWrite);
            if (File.Exists(targetFilePath)) {
                // A move is a copy followed by deleting the source, and the delete happens only
                // once the target exists. If the delete fails, the error is logged. Unless
                // throwExceptions is set, success is still reported and the source stays in place.
                if (move) {
                    try {
                        File.Delete(sourceFilePath);
                    }
                    catch (Exception ex) {
                        DebugLogbook.write(ex);
                        if (throwExceptions)
                            throw;
                    }
                }
            }
            // The result reflects only whether the target exists, not whether a move removed the
            // source.
            return File.Exists(targetFilePath);
        }

        public static bool moveFile(string sourceFilePath, string targetFilePath, string fileName, bool overWrite) {
            return copyFile(sourceFilePath, targetFilePath, fileName, true, overWrite, true);
        }

        public static bool moveFile(string sourceFilePath, string targetFilePath, string fileName, bool overWrite, bool throwExceptions) {
            return copyFile(sourceFilePath, targetFilePath, fileName, true, overWrite, throwExceptions);
        }

        public static bool copyFile(string sourcePath, string targetPath, string fileName, bool move, bool overWrite) {
            // This overload always throws when a check fails.
            return copyFile(Path.Combine(sourcePath, fileName), System.IO.Path.Combine(targetPath, fileName), move, overWrite, true);
        }

        public static bool copyFile(string sourcePath, string targetPath, string fileName, bool move, bool overWrite, bool throwExceptions) {
            return copyFile(Path.Combine(sourcePath, fileName), System.IO.Path.Combine(targetPath, fileName), move, overWrite, throwExceptions);
        }

        public static string readFile(string fileName) {
            return getTextFrom(fileName);
        }

        public static StreamReader getStreamFrom(string file) {
            if (string.IsNullOrEmpty(file))
                throw new ArgumentNullException("file is empty or null");

            if (!File.Exists(file))
                throw new ArgumentException(null, "file", new FileNotFoundException("file not exists " + file));



            // The caller owns the returned reader and must dispose it.
            return new StreamReader(file);
        }

        public static string getTextFrom(string file) {
            if (string.IsNullOrEmpty(file))
                throw new ArgumentNullException("file is empty or null");

            if (!File.Exists(file))
                throw new ArgumentException(null, "file", new FileNotFoundException("file not exists " + file));


            string sResult;
            // StreamReader detects the encoding from a byte order mark and otherwise reads UTF-8.
            using (StreamReader sr = new StreamReader(file)) {
                sResult = sr.ReadToEnd();
                sr.Close();
            }
            return sResult;
        }

        public static string convertFileSizeToString(long filesize) {
            // Picks the largest unit whose 1024-based threshold the size reaches and rounds to two
            // decimals. For example, 1536 gives 1.50 KByte, 1048576 gives 1.00 MByte and 1023
            // stays 1023.00 Byte.
            if (filesize >= Math.Pow(1024.0, 3) && filesize < Math.Pow(1024.0, 4)) {
                double GByte = Math.Round((double)filesize / Math.Pow(1024.0, 3), 2);
                return (GByte.ToString("0.00") + " GByte");
            }
            else if (filesize >= Math.Pow(1024.0, 2) && filesize < Math.Pow(1024.0, 3)) {
                double MByte = Math.Round((double)filesize / Math.Pow(1024.0, 2), 2);

                return (MByte.ToString("0.00") + " MByte");
            }
            else if (filesize >= 1024 && filesize < Math.Pow(1024.0, 2)) {
                double KByte = Math.Round((double)filesize / 1024.0, 2);

                return (KByte.ToString("0.00") + " KByte");
            }
            else {
                return ((double)filesize).ToString("0.00") + " Byte";
            }
        }

        public static string getFullPath(string checkpath) {
            // Resolves to a directory. A path without an extension counts as a folder and gets a
            // trailing separator; otherwise the file name is cut off. For example,
            // C:\data\report.txt gives C:\data\ and C:\data\report gives C:\data\report\.
            string ext = System.IO.Path.GetExtension(checkpath);
            string filename = System.IO.Path.GetFileName(checkpath);

            if (string.IsNullOrEmpty(ext)) {
                if (!checkpath.EndsWith(@"\"))
                    checkpath += System.IO.Path.DirectorySeparatorChar;
            }
            else if (!string.IsNullOrEmpty(filename))
                checkpath = checkpath.Remove(checkpath.Length - filename.Length);
            return Path.GetFullPath(checkpath);
        }

        /// <summary>
        /// Prüft ob der path ein gültige UNC-Pfad ist der das Format \\server\sharename\directory\filename hat
        /// </summary>
        private static Regex PATHREGEX = new Regex(@"^(([a-zA-Z]\:)|(\\))(\\{1}|((\\{1})[^\\]([^/:*?<>""|]*))+)$");

        /// <summary>
        /// Checks wether the path is syntactical correct.
        /// The Path isn't get checked wether it is phisically present on the filesystem
        /// </summary>
        /// <param name="path">An absolute path due c:\test , For DFS \\server\share</param>
        /// <returns>true , if path is syntactical correct</returns>
        public static bool isValidPath(string path) {
            // Matches a drive letter or a leading backslash, followed by a single backslash or by
            // backslash-led segments without / : * ? < > " or |. For example, C:\test matches, but
            // C:test and relative paths do not.
            return PATHREGEX.IsMatch(path);
        }

        public static bool deleteFolder(string directory) {
            if (string.IsNullOrEmpty(directory))
                throw new NullReferenceException("directory is null or empty");
            // Deletes recursively, subfolders included. A folder that did not exist counts as
            // success.
            if (Directory.Exists(directory))
                Directory.Delete(directory, true);

            return Directory.Exists(directory) == false;
        }

        public static bool deleteFile(string file) {
            if (string.IsNullOrEmpty(file))
                throw new NullReferenceException("file is null or empty");

            // A missing file counts as success.
            if (File.Exists(file))
                File.Delete(file);

            return File.Exists(file) == false;
        }

        /// <summary>
        /// Schreibt einen Content in eine Datei
        /// </summary>
        /// <param name="content">Der Inhalt der Datei</param>
        /// <param name="filelocation">Die Datei wo geschrieben werden soll</param>
        public static bool writeFile(string content, string filelocation) {
            if (string.IsNullOrEmpty(filelocation))
                throw new NullReferenceException("filelocation is null or empty");

            FileInfo fi = new FileInfo(filelocation);

            // Deleting first makes the content replace the file completely. CreateText writes
            // UTF-8. The result is always true, and failures surface as exceptions.
            if (fi.Exists)
                fi.Delete();

            using (StreamWriter sw = fi.CreateText()) {
                sw.Write(content);
                sw.Flush();
            }

            fi = null;

            return true;
        }

        /// <returns>FileName withount Extension</returns> 
        public static string getNextFileName(string directory, string checkableFileName, string extension) {
            if (string.IsNullOrEmpty(directory))
                throw new NullReferenceException("directory is null or empty");

            if (string.IsNullOrEmpty(checkableFileName))
                throw new NullReferenceException("checkableFileName is null or empty");

            string result = checkableFileName;
            string ext = string.Empty;

            // Leading dots are trimmed, so "txt" and ".txt" behave the same. An empty extension
            // checks names without one.
            if (!string.IsNullOrEmpty(extension))
                ext = "." + extension.TrimStart(char.Parse("."));

            int index = 1;
            // Tries the plain name, then name_1, name_2 and so on. For example, with report.txt
            // and report_1.txt present, the result is report_2.
            while (File.Exists(Path.Combine(directory, result + ext))) {
                result = string.Format("{0}_{1}", checkableFileName, index);
                index++;
            }

            return result;
        }

        public static bool clearDirectory(string directory) {
            if (string.IsNullOrEmpty(directory))
                throw new NullReferenceException("directory is null or empty");
            DirectoryInfo di = new DirectoryInfo(directory);
            if (di.Exists) {
                FileInfo[] fileinfos = di.GetFiles();

                // Only top-level files are deleted. Subfolders stay and failures for single files
                // are ignored, so the final file count decides the result.
                foreach (FileInfo file in fileinfos) {
                    try {
                        file.Delete();
                    }
                    catch { }
                }
            }

            return di.GetFiles().Length == 0;
        }


        public static bool createDirectory(string directory, FileAttributes directoryAttributes) {
            if (string.IsNullOrEmpty(directory))
                throw new NullReferenceException("directory is null or empty");

            DirectoryInfo di = new DirectoryInfo(directory);
            // Attributes are set only on a newly created directory; an existing one is left alone
            // and reported as true. Any failure while creating it or setting attributes is logged
            // and returns false.
            if (!di.Exists) {
                try {
                    di.Create();
                    // Mono keeps the state read before Create, which makes the attribute setter
                    // and Exists fail for the new directory.
                    di.Refresh();
                    di.Attributes = directoryAttributes;
                }
                catch (Exception ex) {
                    DebugLogbook.write(ex);
                    return false;
                }
            }

            return di.Exists;
        }

        public static bool createDirectory(string directory) {
            return createDirectory(directory, FileAttributes.Normal);
        }

        public static bool isValidFile(string fileName) {
            char[] invalidChars = System.IO.Path.GetInvalidFileNameChars();

            // Tests each character the platform forbids in file names. The directory separator is
            // among them, so a path containing folders returns false.
            foreach (char invalif in invalidChars) {
                if (fileName.Contains(invalif.ToString()))
                    return false;
            }
            return true;
        }
    }
}
