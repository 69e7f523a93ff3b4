using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;

namespace Brividor.VelriTra
{
    /// <summary>
    /// A small helper with basic methods to compress and decompress byte arrays
    /// using the GZip compression algorithm.    
    /// Also includes a method for compressing a folder into a byte array.
    /// </summary>
    public static class GZipHelper
    {
        /// <summary>
        /// Compresses the bytes passed as argument.
        /// Returns an array of bytes compressed with GZip, </summary>
        /// <param name="uncompressedBytes">the initial bytes.</param>
        /// <returns>the compressed bytes, null if something went wrong.</returns>
        public static byte[] GzipCompress(byte[] uncompressedBytes)
        {
            // Any failure, including null input, gives null instead of an exception.
            try
            {
                MemoryStream ms = new MemoryStream();
                GZipStream compressedzipStream = new GZipStream(ms, CompressionMode.Compress);
                compressedzipStream.Write(uncompressedBytes, 0, uncompressedBytes.Length);
                // Closing the GZip stream first writes the trailer. Reading ms before this would
                // give incomplete data.
                compressedzipStream.Close();
                byte[] compressedBytes = ms.ToArray();
                ms.Close();
                return compressedBytes;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Compresses the bytes passed as argument and save them to a file.
        /// Returns true if no error has occurred, false if something went wrong.
        /// </summary>
        /// <param name="uncompressedBytes"></param>
        /// <returns></returns>
        public static bool GzipCompressToFile(byte[] uncompressedBytes, string destinationFile)
        {
            // Returns false on any failure instead of throwing. Both streams are closed in
            // finally, whichever step fails.
            FileStream outputFile = null;
            GZipStream compressedzipStream = null;
            try
            {
                outputFile = File.Open(destinationFile, FileMode.Create);
                compressedzipStream = new GZipStream(outputFile, CompressionMode.Compress, false);
                compressedzipStream.Write(uncompressedBytes, 0, uncompressedBytes.Length);
                compressedzipStream.Close();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (compressedzipStream != null)
                    compressedzipStream.Close();
                if (outputFile != null)
                    outputFile.Close();
            }
        }

        /// <summary>
        /// Decompresses the bytes passed as argument.
        /// Returns an array of bytes decompressed with GZip.
        /// </summary>
        /// <param name="compressedBytes">the compressed bytes.</param>
        /// <returns>the decompressed bytes, null if something went wrong.</returns>
        public static byte[] GZipDecompress(byte[] compressedBytes)
        {
            // Uses a 100000-byte growth step and read size.
            return GZipDecompress(compressedBytes, 100000, 100000);
        }

        /// <summary>
        /// Decompresses the bytes passed as argument, using the
        /// passed increment step to allocate bytes to resize pre-allocated arrays (bigger arrays are faster but consume more memory)
        /// and the passed read steps (how many bytes read from the compressed stream each time).
        /// Returns the decompressed bytes array or null if something went wrong.
        /// </summary>
        /// <param name="compressedBytes"></param>
        /// <param name="incrementStep"></param>
        /// <param name="readStep"></param>
        /// <returns></returns>
        public static byte[] GZipDecompress(byte[] compressedBytes, int incrementStep, int readStep)
        {
            // The buffer must grow by at least one read's worth, so incrementStep is raised to at
            // least readStep.
            if (readStep > incrementStep)
                incrementStep = readStep;
            try
            {
                MemoryStream compressedStream = new MemoryStream(compressedBytes);
                GZipStream gziDecompressionStream = new GZipStream(compressedStream, CompressionMode.Decompress);
                byte[] uncompressedBytes = new byte[incrementStep];
                int totalBytesRead = 0, bytesReadFromStream = 0, testBytesReadFromStream = 0;
                while (true)
                {
                    // Grows the buffer until a full readStep fits after the data already read. For
                    // example, with steps of 100000 and 100000 bytes read, it becomes 200000.
                    if (uncompressedBytes.Length < totalBytesRead + readStep)
                    {
                        Array.Resize(ref uncompressedBytes, totalBytesRead + incrementStep);
                    }
                    testBytesReadFromStream = gziDecompressionStream.Read(uncompressedBytes, bytesReadFromStream, readStep);
                    // A read of 0 bytes marks the end of the decompressed stream.
                    if (testBytesReadFromStream == 0)
                    {
                        break;
                    }
                    bytesReadFromStream += testBytesReadFromStream;
                    totalBytesRead += testBytesReadFromStream;
                }
                compressedStream.Close();
                gziDecompressionStream.Close();
                // Trims the spare capacity, so the array length equals the decompressed size.
                Array.Resize(ref uncompressedBytes, totalBytesRead);
                return uncompressedBytes;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Compacts the entire folder passed as path (including the subfolders) into a single byte array ready to be compressed/saved.
        /// Paths are saved relative to the given folder, so you will not see the full folder path after extraction on a different machine.
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public static byte[] PackFolder(string folderPath)
        {
            // The result layout is: int32 length of the file table, then the table (int32 count,
            // then a string path and an int32 length for each file), then every file's bytes
            // joined in table order.
            List<byte> result = new List<byte>();
            List<byte> byteStream = new List<byte>();
            Dictionary<string, int> fileList = new Dictionary<string, int>(); /* used to store the file length for each file stored in the array, in order to be able to extract the files back again later */
            int rootFolderPathLength = folderPath.Length;
            // Adds one for the separator when the path has no trailing backslash, so the stored
            // paths have no leading separator.
            if (!folderPath.EndsWith("\\")) rootFolderPathLength++;
            var fullFileList = GetAllDirectoryFilesRecursive(folderPath);
            foreach (string file in fullFileList)
            {
                var fileBytes = File.ReadAllBytes(file);
                byteStream.AddRange(fileBytes);
                string innerFilepath = file.Substring(rootFolderPathLength);
                // Files larger than 2 GB do not fit the int length field.
                fileList.Add(innerFilepath, fileBytes.Length);
            }
            MemoryStream memStream = new MemoryStream();
            BinaryWriter listWriter = new BinaryWriter(memStream);
            listWriter.Write(fileList.Count);
            foreach (var entry in fileList)
            {
                listWriter.Write(entry.Key);
                listWriter.Write(entry.Value);
            }
            listWriter.Flush();
            byte[] serializedList = memStream.ToArray();
            memStream.Dispose();
            // BitConverter uses the machine's byte order, and UnpackFolder reads it back the same
            // way.
            byte[] listLength = BitConverter.GetBytes(serializedList.Length);
            result.AddRange(listLength);
            result.AddRange(serializedList);
            result.AddRange(byteStream);
            return result.ToArray();
        }

        /// <summary>
        /// Recursive method which returns the list of all the files including subfolders in the given folder path.
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        private static List<string> GetAllDirectoryFilesRecursive(string folderPath)
        {
            List<string> result = new List<string>();
            // Files are listed before subfolders, depth first. PackFolder stores file data in this
            // same order.
            foreach (var file in Directory.GetFiles(folderPath))
            {
                result.Add(file);                
            }
            foreach (var directory in Directory.GetDirectories(folderPath))
            {
                result.AddRange(GetAllDirectoryFilesRecursive(directory));
            }
            return result;
        }

        /// <summary>
        /// Takes a packed folder in the standard format expected as output from the PackFolder(), and properly
        /// extract it to an uncompressed folder. Returns a boolean indicating the success of the operation.
        /// </summary>
        public static bool UnpackFolder(byte[] packedFolder, string destinationPath)
        {
            // Reads the header written by PackFolder: first the table length, then the table
            // starting at offset 4.
            int serializedListLength = BitConverter.ToInt32(packedFolder, 0);
            int serializedListIndex = 4;
            byte[] rawSerializedList = new byte[serializedListLength];
            Array.Copy(packedFolder, serializedListIndex, rawSerializedList, 0, serializedListLength);
            int filesIndex = serializedListIndex + serializedListLength;
            int allFilesDataLength = packedFolder.Length - filesIndex;
            byte[] rawFilesData = new byte[allFilesDataLength];
            Array.Copy(packedFolder, filesIndex, rawFilesData, 0, allFilesDataLength);
            MemoryStream memStream = new MemoryStream(rawSerializedList);
            BinaryReader listReader = new BinaryReader(memStream);
            Dictionary<string, int> files = new Dictionary<string, int>();
            int fileCount = listReader.ReadInt32();
            for (int i = 0; i < fileCount; i++)
            {
                string fileName = listReader.ReadString();
                int fileLength = listReader.ReadInt32();
                files.Add(fileName, fileLength);
            }
            memStream.Dispose();
            // The file data starts right after the 4-byte length field and the table.
            int currentIndex = serializedListLength + 4;
            // Depends on the Dictionary giving entries back in insertion order, which matches the
            // order of the data in the blob.
            foreach (var item in files)
            {
                string currentFile = item.Key;
                int currentFileLength = item.Value;
                byte[] currentFileData = new byte[currentFileLength];
                Array.Copy(packedFolder, currentIndex, currentFileData, 0, currentFileLength);
                string destinationFile = Path.Combine(destinationPath, currentFile);
                // Stops with false when a stored path leads outside the destination. Files written
                // before that point stay on disk.
                if (!IsInsideFolder(destinationPath, destinationFile))
                    return false;
                string parentFolder = Path.GetDirectoryName(destinationFile);
                if (!Directory.Exists(parentFolder))
                    Directory.CreateDirectory(parentFolder);
                File.WriteAllBytes(destinationFile, currentFileData);
                currentIndex += currentFileLength;
            }
            return true;
        }

        /// <summary>
        /// Returns true if the given path resolves to a location inside the given base folder.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // An empty or null base folder means the current directory.
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            // The trailing separator stops C:\out from matching C:\outside.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            // Windows paths are case-insensitive, so the comparison ignores case.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
