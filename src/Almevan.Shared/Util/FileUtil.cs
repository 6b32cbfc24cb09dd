using System;
using Almevan.Shared.Resources;
using System.IO;
using Microsoft.Win32;
using System.Text;
using System.Threading;
using System.Web;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Linq;

namespace Almevan.Shared.Util
{
	/// <summary>
	/// File Utility class for shared components.
	/// </summary>
	public class FileUtil
	{
		#region Public methods

		/// <summary>
		/// Gets the real path for a given path, relative or not.
		/// </summary>
		/// <param name="path">path to evaluate.</param>
		/// <returns>The real path for the directory or file.</returns>
		public static string GetRealPath(string path)
		{
			return GetRealPath(path, false);
		}

		/// <summary>
		/// Gets the real path for a given path, relative or not.
		/// </summary>
		/// <param name="path">Path to evaluate.</param>
		/// <param name="forCreation">Specify if the path is used for the creation of a file OR if we only need an existing path.</param>
		/// <returns>The real path for the directory or file.</returns>
		public static string GetRealPath(string path, bool forCreation)
		{
			// Evaluate path here. this function should return non null and non empty path.
			if (path.Contains(':') || path.StartsWith("\\\\") || (Path.DirectorySeparatorChar == '/' && Path.IsPathRooted(path)))
			{
				if (File.Exists(path)) return path;
				if (Directory.Exists(path)) return path;
			}
            if (path.IndexOf("%") == 0 && path.Length > 1)
            {
                int nextIndex = path.Substring(1).IndexOf("%");
                if (nextIndex > 0 && nextIndex < path.Length - 2)
                {
                    // Mono defines none of the Windows folder variables (%AllUsersProfile%): the data files they name ship beside the program.
                    string env = Environment.GetEnvironmentVariable(path.Substring(1, nextIndex)) ?? (Path.DirectorySeparatorChar == '/' ? Application.StartupPath : null);
                    if (!string.IsNullOrEmpty(env))
                    {
                        path = (env + path.Substring(nextIndex + 2)).Replace('\\', Path.DirectorySeparatorChar);
                        if (File.Exists(path) || Directory.Exists(path))
                            return path;
                    }
                }
            }

			// Try to find a file using relative path.
			if (File.Exists(Application.StartupPath + path) || Directory.Exists(Application.StartupPath + path))
				return Application.StartupPath + path;

			if (forCreation)
			{
                // The path is not an UNC path, we are writing on the computer so we're relative to current directory.
                // A simple example would be that the user merely specified a filename, which is ALWAYS relative everywhere.
			    if (path.Contains(':') || (Path.DirectorySeparatorChar == '/' && Path.IsPathRooted(path)))
			        return path;

				// Else return path appended to application directory.
				return Application.StartupPath + path;
			}

			// If both previous test failed and the URI is not empty, it's an error!
			// Because the path specified is invalid.
			throw new Exception(string.Format(
				ResourceUtil.GetResource(Resource.ResourceManager, "msgPathNotFound"), path));
		}

		/// <summary>
		/// Gets a the relative path for a given path. (Relative to Startup Path)
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string GetRelativePath(string path)
		{
			// The path is already relative.
			if (path.StartsWith(Application.StartupPath))
				return path.Substring(Application.StartupPath.Length);

			return path;
		}

		/// <summary>
		/// List all the file in a directory
		/// </summary>
		/// <param name="path">directory path</param>
		/// <returns>list of fileinfo for each file</returns>
		public static List<FileInfo> ListFileInDirectory(string path)
		{
			return ListFileInDirectory(path, null, false, false);
		}

		/// <summary>
		/// List all the file in a directory
		/// </summary>
		/// <param name="path">directory path</param>
		/// <param name="recursive">search recursively the sub directory</param>
		/// <returns>list of fileinfo for each file</returns>
		public static List<FileInfo> ListFileInDirectory(string path, bool recursive)
		{
			return ListFileInDirectory(path, null, false, recursive);
		}

		/// <summary>
		/// List all the file that match the regular expression
		/// </summary>
		/// <param name="path">directory path</param>
		/// <param name="regex">regular expression for pattern of file extension</param>
		/// <returns>list of fileinfo for each file</returns>
		public static List<FileInfo> ListFileInDirectory(string path, Regex regex)
		{
			return ListFileInDirectory(path, regex.ToString(), true, false);
		}

		/// <summary>
		/// List all the file for for the given extension
		/// </summary>
		/// <param name="path">directory path</param>
		/// <param name="extension">pattern of file extension i.e *.txt</param>
		/// <returns>list of fileinfo for each file</returns>
		public static List<FileInfo> ListFileInDirectory(string path, string extension)
		{
			return ListFileInDirectory(path, extension, false, false);
		}

		/// <summary>
		/// List all the file for for the given extension
		/// </summary>
		/// <param name="path">directory path</param>
		/// <param name="extension">pattern of file extension i.e *.txt</param>
		/// <param name="recursive">search recursively the sub directory</param>
		/// <returns>list of fileinfo for each file</returns>
		public static List<FileInfo> ListFileInDirectory(string path, string extension, bool recursive)
		{
			return ListFileInDirectory(path, extension, false, recursive);
		}

		/// <summary>
		/// Officially designed to list directories to be used into an Autocompletion textbox
		/// Only supports "Hot search" at this moment. There will be supports for the search of all
		/// elements into a given directory.
		/// </summary>
		/// <param name="directory">The directory</param>
		/// <param name="recursive">Specify if we have or not the recursive option on or Off</param>
		/// <param name="filenamePattern">Used to specify a matching pattern. (Limit the numbers of elements found and listed)</param>
		/// <param name="useRegex">Specify if we use the Regex or not. <see cref="filenamePattern"/> will be used to store the Regex.</param>
		/// <returns>Return a list of contextElements. This list will be used into an autocompletion textbox.</returns>
		public static DirectoryListingVariableListResult ListDirectory(string directory, bool recursive, string filenamePattern, bool useRegex)
		{
			var result = new DirectoryListingVariableListResult();
			DirectoryInfo dir = null;
			try
			{
				dir = new DirectoryInfo(directory);
			}
			catch { }

			var listOfFilesAndDirs = ListDirectory(dir, recursive, filenamePattern, useRegex);
			listOfFilesAndDirs.ForEach(p => result.AddEntry(p));

			return result;
		}

		/// <summary>
		/// Removes the root path.
		/// </summary>
		/// <param name="path1">The path1.</param>
		/// <param name="path2">The path2.</param>
		/// <returns></returns>
		public static string RemoveRootPath(string path1, string path2)
		{
			var sb = new StringBuilder();
			if (path1.Contains(".."))
			{
				path1 = RemoveRootPath(Path.GetFullPath(path1), Application.ExecutablePath);
			}
			var path1Tokens = !string.IsNullOrEmpty(path1) ? path1.Replace("/", "\\").Split('\\') : new string[0];
			var path2Tokens = !string.IsNullOrEmpty(path2) ? path2.Replace("/", "\\").Split('\\') : new string[0];
			bool enterAppend = false;

			for (int i = 0; i < path1Tokens.Length; i++)
			{
				if (enterAppend || path2Tokens.Length <= i || path1Tokens[i] != path2Tokens[i])
				{
					if (sb.Length > 0) sb.Append("\\");
					sb.Append(path1Tokens[i]);
					enterAppend = true;
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Determines whether [is directory empty] [the specified path].
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns>
		/// 	<c>true</c> if [is directory empty] [the specified path]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsDirectoryEmpty(string path)
		{
			if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
			{
				var directory = new DirectoryInfo(path);
				if (directory.GetDirectories().Length == 0 && directory.GetFiles().Length == 0) return true;
			}
			return false;
		}

		/// <summary>
		/// Reads a global binary file in memory.
		/// </summary>
		/// <param name="pathSource">Path of the file to read.</param>
		/// <returns>In memory file's bytes stream.</returns>
		public static Stream ReadStreamFromFile(string pathSource)
		{
			if (!String.IsNullOrEmpty(pathSource) && File.Exists(pathSource))
			{
				// Read the whole file in memory.
				var memory = new MemoryStream();

				// Open the stream file, and let the using construct kill it.
				using (FileStream fs = File.OpenRead(pathSource))
				{
					// Copy file into the memory stream.
					memory.SetLength(fs.Length);
					fs.Read(memory.GetBuffer(), 0, (int)fs.Length);
					memory.Flush();
				}
				// Reset Position so that it will be ready to be used later.
				memory.Position = 0;
				return memory;
			}

			return null;
		}

		/// <summary>
		/// Reads the string from file.
		/// </summary>
		/// <param name="pathSource">Path of the file.</param>
		/// <param name="defaultEncoding">Default encoding if the file does not contain a BOM.</param>
		/// <returns>The content of the file as string.</returns>
		public static string ReadStringFromFile(string pathSource, Encoding defaultEncoding)
		{
			if (File.Exists(pathSource))
			{
				//Check the encoding of the file
				var encoding = GetDotNetFileEncoding(pathSource, defaultEncoding);
				var sb = new StringBuilder();
				using (var sr = new StreamReader(pathSource, encoding))
				{
					char[] buf = null;
					while (sr.Peek() >= 0)
					{
						buf = new char[1024];
						//Keep in memory just the numbers of char that we have read
						var count = sr.Read(buf, 0, buf.Length);
						sb.Append(buf.Take(count).ToArray());
					}
				}
				return sb.ToString();
			}
			return null;
		}

		/// <summary>
		/// Writes the string to file using a specific encoding.
		/// </summary>
		/// <param name="pathDestination">Destination path.</param>
		/// <param name="content">Content.</param>
		public static void WriteStringToFile(string pathDestination, string content)
		{
			WriteStringToFile(pathDestination, content, false);
		}

		/// <summary>
		/// Writes the string to file using a specific encoding.
		/// </summary>
		/// <param name="pathDestination">Destination path.</param>
		/// <param name="content">Content.</param>
		/// <param name="append">if set to <c>true</c> [append].</param>
		public static void WriteStringToFile(string pathDestination, string content, bool append)
		{
            WriteStringToFile(pathDestination, content, append, Encoding.GetEncoding(1252));
		}

		/// <summary>
		/// Writes the string to file using a specific encoding.
		/// </summary>
		/// <param name="pathDestination">Destination path.</param>
		/// <param name="content">Content.</param>
		/// <param name="append">if set to <c>true</c> [append].</param>
		/// <param name="encoding">The encoding.</param>
		public static void WriteStringToFile(string pathDestination, string content, bool append, Encoding encoding)
		{
			using (var sr = new StreamWriter(pathDestination, append, encoding))
			{
				sr.Write(content);
				sr.Close();
			}
		}

		/// <summary>
		/// Merges the files.
		/// </summary>
		/// <param name="pathDestination">The path destination.</param>
		/// <param name="files">The files.</param>
		public static void MergeFiles(string pathDestination, List<FileInfo> files)
		{
			if (!string.IsNullOrEmpty(pathDestination) && files != null)
			{
				using (Stream streamDestination = File.Create(pathDestination))
				{
					foreach (FileInfo file in files)
					{
						using (Stream streamSource = File.OpenRead(file.FullName))
						{
							StreamUtil.CopyStream(streamSource, streamDestination);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the file encoding that are supported by Microsoft .NET
		/// </summary>
		/// <param name="pathSource"></param>
		/// <param name="defaultEncodingIfNoBom"></param>
		/// <returns></returns>
		public static Encoding GetDotNetFileEncoding(string pathSource, Encoding defaultEncodingIfNoBom)
		{
			if (!File.Exists(pathSource))
				return defaultEncodingIfNoBom;

			using (var sr = new StreamReader(pathSource, defaultEncodingIfNoBom, true))
			{
				sr.Peek();
				return sr.CurrentEncoding;
			}
		}

		/// <summary>
		/// Determines whether the specified path is a folder.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns>
		/// 	<c>true</c> if the specified path is folder; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsFolder(string path)
		{
			return ((File.GetAttributes(path)) & FileAttributes.Directory) == FileAttributes.Directory;
		}

		/// <summary>
		/// Creates the directory if not exists.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <returns><c>true</c> if the directory has been created, <c>false</c> otherwise.</returns>
		public static bool CreateDirectoryIfNotExists(string filePath)
		{
			if (!string.IsNullOrEmpty(filePath))
			{
				string directory = GetDirectoryFromFilePath(filePath);
				try
				{
					if (!Directory.Exists(directory))
					{
						Directory.CreateDirectory(directory);
						return true;
					}

				}
				catch
				{ }
			}

			return false;
		}

		/// <summary>
		/// Gets the directory from file path.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <returns></returns>
		public static string GetDirectoryFromFilePath(string filePath)
		{
			if (string.IsNullOrEmpty(filePath)) return Path.DirectorySeparatorChar.ToString();
			int index;

			var output = filePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

			index = output.LastIndexOf(Path.DirectorySeparatorChar);
			// No directory path found.
			if (index <= 0)
				return Path.DirectorySeparatorChar.ToString();

			return output.Substring(0, index + 1);
		}
		
		/// <summary>
		/// Gets the name of the file name in directory.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <returns></returns>
		public static string GetFileNameInDirectory(string filePath)
		{
			if(!string.IsNullOrEmpty(filePath))
				return new FileInfo(filePath).Name;
			return string.Empty;
		}

		/// <summary>
		/// Clears the attributes.
		/// </summary>
		/// <param name="currentDir">The current dir.</param>
		public static void ClearAttributes(string currentDir)
		{
			if (Directory.Exists(currentDir))
			{
				string[] subDirs = Directory.GetDirectories(currentDir);
				foreach (var subDir in subDirs)
				{
					ClearAttributes(subDir);
				}
				string[] files = Directory.GetFiles(currentDir);
				foreach (var file in files)
				{
					File.SetAttributes(file, FileAttributes.Normal);
				}
			}
		}

		/// <summary>
		/// Gets the creation date.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns></returns>
		public static DateTime GetCreationDate(string path)
		{
			if (!string.IsNullOrEmpty(path) && File.Exists(path))
			{
				try
				{
					return new FileInfo(path).CreationTime;
				}
				catch
				{
				}
			}
			return new DateTime();
		}

		/// <summary>
		/// Gets the last modified date.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns></returns>
		public static DateTime GetLastModifiedDate(string path)
		{
			if (!string.IsNullOrEmpty(path) && File.Exists(path))
			{
				try
				{
					return new FileInfo(path).LastWriteTime;
				}
				catch
				{
				}
			}
			return new DateTime();
		}

		/// <summary>
		/// Gets the length.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns></returns>
		public static long GetLength(string path)
		{
			if (!string.IsNullOrEmpty(path) && File.Exists(path))
			{
				try
				{
					return new FileInfo(path).Length;
				}
				catch
				{
				}
			}
			return 0;
		}

		/// <summary>
		/// Deletes the file.
		/// </summary>
		/// <param name="path">The path.</param>
		public static void DeleteFile(string path)
		{
			if (!string.IsNullOrEmpty(path) && File.Exists(path))
				File.Delete(path);
		}

		/// <summary>
		/// Deletes the file in background.
		/// </summary>
		/// <param name="path">The path.</param>
		public static void DeleteFileInBackground(string path)
		{
			try
			{
				var t = new Thread(DeleteFileInBackgroundThread) { Priority = ThreadPriority.Lowest, IsBackground = true };
				t.Start(path);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Deletes the directory.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns></returns>
		public static bool DeleteDirectory(string path)
		{
			bool ret = false;

			if (Directory.Exists(path))
			{
				var files = Directory.GetFiles(path);
				var dirs = Directory.GetDirectories(path);

				foreach (var file in files)
				{
					File.SetAttributes(file, FileAttributes.Normal);
					File.Delete(file);
				}

				foreach (var dir in dirs)
				{
					DeleteDirectory(dir);
				}

				Directory.Delete(path, false);
				ret = true;
			}

			return ret;
		}
		
		/// <summary>
		/// Copies the directory.
		/// </summary>
		/// <param name="pathSource">The path source.</param>
		/// <param name="pathDestination">The path destination.</param>
		/// <param name="copySubDirectory">if set to <c>true</c> [copy sub directory].</param>
		/// <returns></returns>
		public static LibraryFolder CopyDirectory(string pathSource, string pathDestination, bool copySubDirectory)
		{
			if (string.IsNullOrEmpty(pathSource) || string.IsNullOrEmpty(pathDestination))
				return null;

			var folder = new LibraryFolder();
			
			// Map each element of the given directory within a new directory info object.
			var dir = new DirectoryInfo(pathSource);

			// If the source directory exist, we can start manipulating it.
			if (dir.Exists)
			{
				var dirs = dir.GetDirectories();

			    // Create the destination directory only when it does not exist yet.
			    if (!Directory.Exists(pathDestination))
			    {
				 DirectoryInfo newDirInfo = Directory.CreateDirectory(pathDestination);
				 folder.Name = newDirInfo.Name;
			    }
				
				// If sub directories should also be copied.
				if (copySubDirectory && dirs.Length != 0)
				{
					// For each sub directory in current directory
					foreach (DirectoryInfo subDir in dirs)
					{
						// Get the name of the sub directory as a path.
						string newPath = Path.Combine(pathDestination, subDir.Name);

						// Copy recursively all the directories.
						var subFolder = CopyDirectory(subDir.FullName, newPath, true);
						if (subFolder != null)
							folder.LibraryFolders.Add(subFolder);
					}
				}
				
				// For each file contained within source directory.
				foreach (FileInfo file in dir.GetFiles())
				{
					// Get destination path.
					string tempPath = Path.Combine(pathDestination, file.Name);

					// Copy file using source path and destination path.
					file.CopyTo(tempPath, false);

					// Create a new LibraryDocument that will hold the copied file and be contained within the given LibraryFolder.
					var libraryDocument = new LibraryDocument();
				    libraryDocument.Name = file.Name;
					libraryDocument.Id = RandomUtil.GetGUID();
					libraryDocument.Parent = folder;

					// Add this file to the given LibraryFolder.
					folder.LibraryDocuments.Add(libraryDocument);
				}
			}

			return folder;
		}

		/// <summary>
		/// Backups the file.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		public static void BackupExistingFile(string filePath)
		{
			var file = new FileInfo(GetRealPath(filePath, true));

			if (file.Exists)
			{
				// Create backup file containing the file datetime and the original file extension.
				string backupFile = Path.GetFileNameWithoutExtension(file.Name) +
					string.Format("{0:yyyyMMddHHmmss}", file.LastAccessTime) + file.Extension;

				// Move to the new name.
				file.MoveTo(file.DirectoryName + "\\" + backupFile);
			}
		}

		/// <summary>
		/// Checks if file is locked.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns>
		///   <c>true</c> if [file in use] [the specified path]; otherwise, <c>false</c>.
		/// </returns>
		public static bool FileInUse(string path)
		{
			try
			{
				//If the file doesn't exists it cannot be locked
				if (!File.Exists(path)) 
					return false;

				using (new FileStream(path, FileMode.OpenOrCreate))
				{
				}
				return false;
			}
			catch (UnauthorizedAccessException)
			{
				//The file cannot be readed or wrote because it's locked by another process
				return true;
			}
			catch (IOException e)
			{
				//Another IOException, that mean that the path is not valid(not found) or the file is used(on Vista/2008 Server/SSD) or any other thing can be happen.
				var errorMessage = e.Message.ToString();
				var errorCode = e.HResult & 0xFFFF;
				if (e is DirectoryNotFoundException || errorMessage.Contains("Could not find a part of the path"))
				{
					return false;
				}
				if (errorCode == 32 || errorCode == 33 || errorMessage.Contains("The process cannot access the file") || errorMessage.Contains("Sharing violation on path"))
				{
					return true;
				}
				throw;
			}
		}

		/// <summary>
		/// Copies the file to temp.
		/// </summary>
		/// <param name="pathSource">The path source.</param>
		/// <returns></returns>
		public static string CopyFileToTemp(string pathSource)
		{
			if (File.Exists(pathSource) && !string.IsNullOrEmpty(pathSource))
			{
				var f = new FileInfo(pathSource);
				var destination = Path.Combine(LibraryUtil.TempPath, "CopyFolder", Path.GetFileNameWithoutExtension(f.Name));
				destination = GetUnusedFileName(destination, f.Extension.TrimStart('.'));
				var directoryPath = new FileInfo(destination).DirectoryName;
				if (!Directory.Exists(directoryPath))
					Directory.CreateDirectory(directoryPath);
				if (File.Exists(destination))
				{
                    try
                    {
                        DeleteFile(destination);
                    }
                    // Parfois il y avait une erreur de perm->ok alors pas grave de lancer l'erreur
                    catch
                    {
                    }
				}
				File.Copy(pathSource, destination);
				return destination;
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets the name of the unused file.
		/// </summary>
		/// <param name="fullName">The full name.</param>
		/// <returns></returns>
		public static string GetUnusedFileName(string fullName)
		{
			var fileInfo = new FileInfo(fullName);
			var name = fileInfo.FullName.Substring(0, fileInfo.FullName.Length - fileInfo.Extension.Length);
			var extension = fileInfo.Extension.ReplaceFirstOccurrence(".", string.Empty);
			return GetUnusedFileName(name, extension);
		}

		/// <summary>
		/// Gets the name of the unused file.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="extension">The extension.</param>
		/// <returns></returns>
		public static string GetUnusedFileName(string name, string extension)
		{
			var count = 0;
			while (FileInUse(count == 0
				? string.Format("{0}.{1}", name, extension)
				: string.Format("{0}({1}).{2}", name, count, extension)))
			{
				count++;
			}
			if (count != 0)
			    return string.Format("{0}({1}).{2}", name, count, @extension);

            return string.Format("{0}.{1}", name, extension);
		}

		/// <summary>
		/// Gets the MIME-type of the given file.
		/// </summary>
		/// <param name="fileName">The file name.</param>
		/// <returns>The MIME-type.</returns>
		public static string GetMimeTypeFromExtension(string fileName)
		{
			try
			{
				string ext = Path.GetExtension(fileName).ToLower();
                RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(ext);
				if (regKey != null && regKey.GetValue("Content Type") != null)
				{
					return regKey.GetValue("Content Type").ToString();
				}
                if (ext == ".crx")
                {
                    return "application/zip";
                }
				return null;
			}
			catch { }
			return "text/plain";
		}

		/// <summary>
		/// Gets the size of the directory.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns></returns>
		public static long TryGetDirectorySize(string path)
		{
			long res = 0;
			try
			{
				if (Directory.Exists(path))
					res = GetDirectorySize(path);
			}
			catch { }
			return res;
		}

		/// <summary>
		/// Gets the size of the directory.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns></returns>
		public static long GetDirectorySize(string path)
		{
			var directoryInfo = new DirectoryInfo(path);
			return GetDirectorySize(directoryInfo);
		}

        /// <summary>
        /// Recursively finds the size of the files in the specified directory
        /// </summary>
        /// <param name="directoryInfo">the directory to search for file sizes</param>
        /// <returns>the size in bytes</returns>
        public static long GetDirectorySize(DirectoryInfo directoryInfo)
        {
            var res = 0L;
            foreach (var fi in directoryInfo.GetFiles())
            {
                res += fi.Length;
            }
            foreach (var di in directoryInfo.GetDirectories())
            {
                res += GetDirectorySize(di);
            }
            return res;
        }

		/// <summary>
		/// Determines whether [is file type registered] [the specified extension].
		/// </summary>
		/// <param name="extension">The extension.</param>
		/// <returns>
		/// 	<c>true</c> if [is file type registered] [the specified extension]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsFileTypeRegistered(string extension)
		{
			try
			{
				var keyNames = Registry.ClassesRoot.GetSubKeyNames();
				foreach (var key in keyNames)
				{
					if (!string.IsNullOrEmpty(key) && key == "." + extension)
						return true;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// Removes the file extension.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <param name="extensionsToRemove">The extensions to remove.</param>
		/// <returns></returns>
		public static string RemoveFileExtension(string path, params string[] extensionsToRemove)
		{
			if (!string.IsNullOrEmpty(path) && extensionsToRemove != null)
			{
				try
				{
					var fi = new FileInfo(path);
					if (!string.IsNullOrEmpty(fi.Extension))
					{
						foreach (var ext in extensionsToRemove)
						{
							if (fi.Extension == "." + ext)
								return path.ReplaceLastOccurrence(fi.Extension, string.Empty);
						}
					}
				}
				catch
				{
				}
			}
			return path;
		}

		/// <summary>
		/// Gets the name of the assembly from exception.
		/// </summary>
		/// <param name="ex">The ex.</param>
		/// <returns></returns>
		public static string GetAssemblyNameFromException(FileNotFoundException ex)
		{
			if (ex != null)
			{
				var res = ex.FileName.Split(',');
				if (res.Length > 1)
					return string.Format("{0} {1}", res[0].Trim(), res[1].Trim());
				else
					return res[0].Trim();
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Copies an existing file to a new file. Does not overwrite an existing file.
		/// </summary>
		/// <param name="sourceFileName">The file to copy.</param>
		/// <param name="destFileName">The name of the destination file. This cannot be a directory.</param>
		public static void Copy(string sourceFileName, string destFileName)
		{
			Copy(sourceFileName, destFileName, false);
		}

		/// <summary>
		/// Copies an existing file to a new file. Overwriting a file of the same name is allowed.
		/// </summary>
		/// <param name="sourceFileName">The file to copy.</param>
		/// <param name="destFileName">The name of the destination file. This cannot be a directory.</param>
		/// <param name="overwrite"><b>true</b> if the destination file can be overwritten; otherwise, <b>false</b>.</param>
		public static void Copy(string sourceFileName, string destFileName, bool overwrite)
		{
			try
			{
				// Create directory if not exists
				CreateDirectoryIfNotExists(destFileName);

				File.Copy(sourceFileName, destFileName, overwrite);
			}
			catch (UnauthorizedAccessException exception)
			{
				const string title = "ttlFileCopyError";
				const string message = "lblFileCopyUnauthorizedAccessException";
				throw new GenericException(ResourceUtil.GetResource(Resource.ResourceManager, title),
										   ResourceUtil.GetResource(Resource.ResourceManager, message),
										   exception);
			}
			catch (ArgumentException exception)
			{
				const string title = "ttlFileCopyError";
				const string message = "lblFileCopyArgumentException";
				throw new GenericException(ResourceUtil.GetResource(Resource.ResourceManager, title),
										   ResourceUtil.GetResource(Resource.ResourceManager, message),
										   exception);
			}
			catch (PathTooLongException exception)
			{
				const string title = "ttlFileCopyError";
				const string message = "lblFileCopyPathTooLongException";
				throw new GenericException(ResourceUtil.GetResource(Resource.ResourceManager, title),
										   ResourceUtil.GetResource(Resource.ResourceManager, message),
										   exception);
			}
			catch (DirectoryNotFoundException exception)
			{
				const string title = "ttlFileCopyError";
				const string message = "lblFileCopyDirectoryNotFoundException";
				throw new GenericException(ResourceUtil.GetResource(Resource.ResourceManager, title),
										   ResourceUtil.GetResource(Resource.ResourceManager, message),
										   exception);
			}
			catch (FileNotFoundException exception)
			{
				const string title = "ttlFileCopyError";
				const string message = "lblFileCopyFileNotFoundException";
				throw new GenericException(ResourceUtil.GetResource(Resource.ResourceManager, title),
										   ResourceUtil.GetResource(Resource.ResourceManager, message),
										   exception);
			}
			catch (IOException exception)
			{
				const string title = "ttlFileCopyError";
				const string message = "lblFileCopyIOException";
				throw new GenericException(ResourceUtil.GetResource(Resource.ResourceManager, title),
										   ResourceUtil.GetResource(Resource.ResourceManager, message),
										   exception);
			}
			catch (NotSupportedException exception)
			{
				const string title = "ttlFileCopyError";
				const string message = "lblFileCopyNotSupportedException";
				throw new GenericException(ResourceUtil.GetResource(Resource.ResourceManager, title),
										   ResourceUtil.GetResource(Resource.ResourceManager, message),
										   exception);
			}
		}

		/// <summary>
		/// Gets an unique string by adding an underscore(_).
		/// </summary>
		/// <param name="baseName">The base name.</param>
		/// <param name="format">The format.</param>
		/// <param name="existingNames">The existing names.</param>
		public static string GetUniqueName(string baseName, string format, IEnumerable<string> existingNames)
		{
			var name = baseName;
			var index = 0;
			while (existingNames.Contains(name))
			{
				name = string.Format(format, baseName, ++index);
			}

			return name;
		}
		
		/// <summary>
		/// Get an unique filename in the specified directory by adding nothing or a number between parenthesis
		/// </summary>
		/// <param name="directoryPath">The directory path</param>
		/// <param name="fileName">The desired file name with extension</param>
		/// <returns>a new file name if the filename already exists</returns>
		public static string GetUniqueName(string directoryPath, string fileName)
		{
			var directoryInfo = new DirectoryInfo(directoryPath);
			var fileInfo = new FileInfo(fileName);
			if (directoryInfo.Exists)
			{
				var fileNames = new HashSet<string>(directoryInfo.GetFiles().Select(entry => entry.Name));
				var extension = fileInfo.Extension;
				var nameWithoutExtension = fileName;

				if (!string.IsNullOrEmpty(extension))
					nameWithoutExtension = fileInfo.Name.Substring(0, fileInfo.Name.Length - extension.Length);

				var index = 0;
				while (fileNames.Contains(fileName))
				{
					fileName = !string.IsNullOrEmpty(extension) ? 
						string.Format("{0} ({1}){2}", nameWithoutExtension, ++index, extension) :
						string.Format("{0} ({1})", nameWithoutExtension, ++index);
				}
			}

			return fileName;
		}

		/// <summary>
		/// Gets the extension.
		/// </summary>
		/// <param name="filename">The filename.</param>
		/// <param name="includeDot">if set to <c>true</c> [include dot].</param>
		/// <returns></returns>
		public static string GetExtension(string filename, bool includeDot)
		{
			var extension = Path.GetExtension(filename);
			if (!includeDot && !string.IsNullOrEmpty(extension))
				extension = extension.Substring(1);
			return extension;
		}

		/// <summary>
		/// Determines whether the specified path is local path.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <returns>
		/// <c>true</c> if the path is a local path; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsPathLocal(string filePath)
		{
			return Regex.IsMatch(filePath, @"^[a-zA-Z]:\\") || Regex.IsMatch(filePath, @"\\\\");
		}

		public static string GetTempFilePath(string defaultFileName)
		{
			defaultFileName = GetUniqueName(LibraryUtil.TempPath, defaultFileName);
			return string.Format("{0}{1}", LibraryUtil.TempPath, defaultFileName);
		}
	    #endregion

		#region Private method

		/// <summary>
		/// List all the file
		/// </summary>
		/// <param name="path">directory path</param>
		/// <param name="extension">pattern of file extension i.e *.txt</param>
		/// <param name="isExtensionRegex">Indicate if the extension is a regular expression</param>
		/// <param name="recursive">search recursively the sub directory</param>
		/// <returns>list of fileinfo for each file</returns>
		private static List<FileInfo> ListFileInDirectory(string path, string extension, bool isExtensionRegex, bool recursive)
		{
			DirectoryInfo dir = null;
			try
			{
				dir = new DirectoryInfo(path);
			}
			catch
			{ }
			var listFileInfo = new List<FileInfo>();
			if (dir != null && dir.Exists)
			{
				if (!string.IsNullOrEmpty(extension))
				{
					if (isExtensionRegex)
						listFileInfo = dir.GetFiles().Where(p => Regex.IsMatch(p.FullName, extension)).ToList();
					else
						listFileInfo = dir.GetFiles(extension).ToList();
				}
				else
					listFileInfo = dir.GetFiles().ToList();

				if (recursive)
				{
					var listDirectory = dir.GetDirectories();
					if (listDirectory != null && listDirectory.Length > 0)
					{
						foreach (var d in listDirectory)
						{
							var listSubFileInfo = ListFileInDirectory(d.FullName, extension, isExtensionRegex, recursive);
							if (listSubFileInfo != null && listSubFileInfo.Count > 0)
								listFileInfo.AddRange(listSubFileInfo.ToList());
						}
					}
				}
			}
			return listFileInfo;
		}

		/// <summary>
		/// Designed internaly to deal with the ListDirectory function in a recursive way.
		/// </summary>
		/// <param name="directoryInfo">The directory to parse</param>
		/// <param name="recursive">Specify if we want or not to start a recursive search</param>
		/// <param name="filenamePattern">Specify the pattern to use in the search</param>
		/// <param name="useRegex">Specify if we use the Regex mode or not</param>
		/// <returns>Return a list of FileSystemInfo object</returns>
		private static List<FileInfo> ListDirectory(DirectoryInfo directoryInfo, bool recursive, string filenamePattern, bool useRegex)
		{
			var generatedList = new List<FileInfo>();

			if (directoryInfo != null && directoryInfo.Exists)
			{
				var reg = (useRegex && !string.IsNullOrEmpty(filenamePattern)) ? new Regex(filenamePattern) : null;
				var files = directoryInfo.GetFiles();

				foreach (FileInfo file in files)
				{
					if (!string.IsNullOrEmpty(filenamePattern))
					{
						if (useRegex)
						{
							if (reg.Match(file.Name).Success)
								generatedList.Add(file);
						}
						else
						{
							if (file.Name.Contains(filenamePattern))
								generatedList.Add(file);
						}
					}
					else
						generatedList.Add(file);
				}

				// Handling the recursive option.
				if (recursive)
				{
					foreach (DirectoryInfo directory in directoryInfo.GetDirectories())
					{
						generatedList.AddRange(ListDirectory(directory, recursive, filenamePattern, useRegex));
					}
				}
			}

			return generatedList;
		}

		/// <summary>
		/// Deletes the file in background thread.
		/// </summary>
		/// <param name="param">The param.</param>
		private static void DeleteFileInBackgroundThread(object param)
		{
			try
			{
				DeleteFile(param as string);
			}
			catch { }
		}

		#endregion
	}
}
