using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using Almevan.Shared.Exceptions;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
	/// <summary>
	/// Persistent dictionary used to store values on disk in order to give access to a huge amount of data at once sorted by key.
	/// </summary>
	/// <typeparam name="T">Dictionary key type.</typeparam>
	/// <typeparam name="U">Dictionary value type.</typeparam>
	public abstract class PersistentDictionary<T, U> : PersistentDictionary, IDisposable
	{
		private const string VERSION = "v3";

		#region Members
		private static string TEMP_FILE_NAME = "temp_persist.dic";
		private static string PREVIEW_FILE_NAME = "preview_persist.dic";
		private Dictionary<T, FilePosition> _lstIndexes = new();
		private FileStream _file;
		private string _completeFilename;
		private string _indexFile = string.Empty;
		private int _arrayOffset;
		private int _moveNumber;
		private readonly HitThrottleDispatcher _hitThrottleDispatcher = new();
		private PersistentDictionarySaveFrequency _saveFrequency;
		private IPersistentSerializationProvider _serializationProvider;
		#endregion

		#region Constructors

		protected PersistentDictionary(string completeFilename, PersistentDictionarySaveFrequency saveFrequency, IPersistentSerializationProvider serializationProvider)
		{
			_completeFilename = !string.IsNullOrEmpty(completeFilename) ? completeFilename : GetTempPreviewPath();
			_saveFrequency = saveFrequency;
			_serializationProvider = serializationProvider;
			_indexFile = GetIndexFilePath(_completeFilename);

			var directory = FileUtil.GetDirectoryFromFilePath(_completeFilename);
			if (!Directory.Exists(directory))
			{
				Directory.CreateDirectory(directory);
			}

			if (PersistentDictionarySaveFrequencyUtil.PersistDeIdentificationContextEnabled(_saveFrequency))
			{
				CreateFileStream(FileMode.OpenOrCreate);
				UpgradePersistentDictionaryFiles();

				Init();
			}
			else
			{
				CreateFileStream(FileMode.Create);
				_lstIndexes = new Dictionary<T, FilePosition>();
			}
		}
		#endregion

		#region Static Methods

		/// <summary>
		/// Retrieves the default path used to store the preview persistent dictionary. Used to force the saving without a prompt as well as warn user even when using preview dictionary.
		/// </summary>
		/// <returns>The default preview persistent dictionary path.</returns>
		public static string GetDefaultPreviewPath()
		{
			return GetCompleteFilePath(PREVIEW_FILE_NAME);
		}

		/// <summary>
		/// Delete the .dic and .idx files from the specific path.
		/// </summary>
		public static void DeletePersistentDictionary(string filePath)
		{
			if (!string.IsNullOrEmpty(filePath))
			{
				var indexFile = GetIndexFilePath(filePath);
				try
				{
					FileUtil.DeleteFile(filePath);
					FileUtil.DeleteFile(indexFile);
				}
				catch (Exception e)
				{
					ErrorUtil.LogError(e);
				}
			}
		}

		private static string GetTempPreviewPath()
		{
			//use the same folder as the ApplicationContext
			return GetCompleteFilePath(TEMP_FILE_NAME);
		}

		protected static string GetCompleteFilePath(string filename)
		{
			return Path.Combine(ApplicationContext.Instance.TempFolderPath, filename);
		}

		private static string GetIndexFilePath(string filePath)
		{
			return string.Format("{0}.idx", filePath);
		}
		#endregion

		#region Protected Methods

		/// <summary>
		/// Writes the file stream and Index.
		/// </summary>
		public void FlushFileAndSaveIndex()
		{
			_file.Flush();
			SaveIndex();
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Returns if the persistent dictionary contains the specific key.
		/// </summary>
		public bool ContainsKey(T key)
		{
			return _lstIndexes.ContainsKey(key);
		}

		/// <summary>
		/// Adds specified key/value pair to the dictionary.
		/// </summary>
		public void Add(T key, U value)
		{
			var writeValue = SerializeValue(value);
			if (writeValue == null || _lstIndexes == null || _file == null)
			{
				return;
			}

			if (_lstIndexes.ContainsKey(key))
			{
				var pos = _lstIndexes[key];
				SetValue(pos, writeValue);
			}
			else
			{
				_file.Seek(0, SeekOrigin.End);
				_file.Write(writeValue, _arrayOffset, writeValue.Length);

				_lstIndexes.Add(key, new FilePosition(_file.Position, writeValue.Length));
			}

			if (_saveFrequency == PersistentDictionarySaveFrequency.Always)
			{
				FlushFileAndSaveIndex();
			}
		}

		/// <summary>
		/// This method finds an entry in the persistent dictionary for which the key equals the given <paramref name="key"/>.
		/// </summary>
		/// <param name="key">Key to find.</param>
		public KeyValuePair<KeyValuePair<T, FilePosition>, U>? FindEqualsEntry(T key)
		{
			foreach (var index in _lstIndexes)
			{
				if (!index.Key.Equals(key))
				{
					continue;
				}

				return new KeyValuePair<KeyValuePair<T, FilePosition>, U>(new KeyValuePair<T, FilePosition>(index.Key, index.Value), GetValue(index.Value, VERSION));
			}
			return null;
		}

		/// <summary>
		/// Retrieves the number of internal entries without counting srings with same value.
		/// </summary>
		/// <returns>the number of internal entries</returns>
		public int GetDifferentEntryCount()
		{
			return _lstIndexes.Values.Distinct().Count();
		}

		/// <summary>
		/// Updates a given entry in the <see cref="PersistentDictionary<K,V>"/>.
		/// </summary>
		/// <param name="entry">The entry to update.</param>
		/// <param name="value">A new serializable value.</param>
		public void UpdateEntry(KeyValuePair<T, FilePosition> entry, U value)
		{
			var bytes = SerializeValue(value);
			SetValue(entry.Value, bytes);
		}

		/// <summary>
		/// Add an entry for similarity matching.
		/// </summary>
		/// <param name="entry">The entry to duplicate.</param>
		/// <param name="similarKey">A new key for the duplicated entry.</param>
		public void AddSimilarEntry(FilePosition entry, T similarKey)
		{
			_lstIndexes.Add(similarKey, entry);
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Access to the persistent dictionary using key values.
		/// </summary>
		public U this[T key]
		{
			get { return Read(key); }
			set { Add(key, value != null ? (U)Convert.ChangeType(value, typeof(U)) : default(U)); }
		}

		/// <summary>
		/// Gets the persistent dictionary's entries count.
		/// </summary>
		public int Count
		{
			get { return _lstIndexes == null ? 0 : _lstIndexes.Count; }
		}

		/// <summary>
		/// Gets persistent dictionary's entry at the specifed index.
		/// </summary>
		/// <param name="index">The index of the entry to get.</param>
		/// <returns>The entry at the specifed index</returns>
		public KeyValuePair<T, FilePosition> this[int index]
		{
			get
			{
				return _lstIndexes.ElementAt(index);
			}
		}
		#endregion

		#region Private Methods

		private U Read(T key)
		{
			if (_lstIndexes == null || _file == null || !_lstIndexes.ContainsKey(key))
			{
				return default(U);
			}

			var ptr = _lstIndexes[key];
			return GetValue(ptr, VERSION);
		}

		private U GetValue(FilePosition entry, string version)
		{
			var pos = entry.Position;
			var length = entry.Length;
			var index = pos - length;

			// Move the cursor
			_file.Seek(index, SeekOrigin.Begin);
			var bytes = new byte[length];
			_file.Read(bytes, 0, length);

			return DeserializeValue(bytes, version);
		}

		private void SetValue(FilePosition entry, byte[] byteArray)
		{
			var pos = entry.Position;
			var length = entry.Length;
			var index = pos - length;

			// Move the cursor
			_file.Seek(index, SeekOrigin.Begin);
			if (byteArray.Length > length)
			{
				// Delete the data.
				_file.Write(new byte[length], _arrayOffset, length);

				// Move at the end.
				_file.Seek(0, SeekOrigin.End);

				// Defrag the file.
				_moveNumber++;
				if (_moveNumber > 10000)
				{
					DefragFile();
				}
			}

			// Write the value and save position
			_file.Write(byteArray, _arrayOffset, byteArray.Length);
			entry.Position = _file.Position;
			entry.Length = byteArray.Length;
		}

		/// <summary>
		/// Save the index on disk.
		/// </summary>
		private void SaveIndex()
		{
			if (_lstIndexes == null || _lstIndexes.Count == 0)
			{
				return;
			}

			try
			{
				using (var output = new FileStream(_indexFile, FileMode.OpenOrCreate, FileAccess.ReadWrite))
				{
					using (var writer = new BinaryWriter(output))
					{
						// Index use new format
						writer.Write(VERSION);

						// Write the count of index
						writer.Write(_lstIndexes.Count);

						// For each index, write in file.
						foreach (var index in _lstIndexes)
						{
							var key = SerializeKey(index.Key);
							writer.Write(key.Length);
							writer.Write(key);

							index.Value.Serialize(writer);
						}
					}
				}
			}
			catch (Exception e)
			{
				ErrorUtil.LogError("Unable to save Index file", e);
			}
		}

		/// <summary>
		/// Create internal index list with file information.
		/// </summary>
		private void Init()
		{
			try
			{
				_lstIndexes = PersistentDictionaryReaderUtil.ReadIndex<T>(_indexFile, VERSION, _serializationProvider);
			}
			catch (Exception e)
			{
				ErrorUtil.LogError("Unable to read Index file", e);
			}
		}

		private void DefragFile()
		{
			if (_file != null && _lstIndexes != null)
			{
				// Get sorted list of indexes by positions
				var indexesGroupByPosition = GetIndexesGroupByPositions();

				var currentPos = (long)0;
				// Move it
				foreach (var index in indexesGroupByPosition)
				{
					// Acess to the offset of value.
					var ptr = index.Key;
					var pos = ptr.Position;
					var length = ptr.Length;
					var valuePos = pos - length;

					// Some space have been free. Need to move the data.
					if (currentPos < valuePos)
					{
						var array = new byte[length];

						// Move the file to the data
						_file.Seek(valuePos, SeekOrigin.Begin);
						_file.Read(array, _arrayOffset, length);

						// Move it
						_file.Seek(currentPos, SeekOrigin.Begin);
						_file.Write(array, _arrayOffset, length);

						// Save new position
						ptr.Position = _file.Position;
						ptr.Length = length;

						// Update posion in each keys.
						foreach (var keypos in index)
						{
							keypos.Value.Position = ptr.Position;
							keypos.Value.Length = ptr.Length;
						}

						// Update current pos.
						currentPos = _file.Position;
					}
					else
					{
						// no space available. just update the current pos.
						currentPos = pos;
					}
				}

				// Resize the file with last pos.
				if (currentPos < _file.Length)
				{
					_file.SetLength(currentPos);
				}

				FlushFileAndSaveIndex();
			}

			ResetAutomaticDefragTrigger();
		}

		private byte[] SerializeValue(U value)
		{
			if (_serializationProvider != null && _serializationProvider.CanProcessType(typeof(U)))
			{
				return _serializationProvider.Serialize(value);
			}

			// Serialize value
			var stream = new MemoryStream();
			var formatter = new BinaryFormatter();
			formatter.Serialize(stream, value);
			return stream.ToArray();
		}


		private U DeserializeValue(byte[] array, string version)
		{
			if (_serializationProvider != null && _serializationProvider.CanProcessType(typeof(U)))
			{
				return _serializationProvider.Deserialize<U>(array, version);
			}

			// Deserialize value
			var stream = new MemoryStream(array);
			var formatter = new BinaryFormatter();
			return (U)Convert.ChangeType((formatter.Deserialize(stream)), typeof(U));
		}

		private byte[] SerializeKey(T value)
		{
			if (_serializationProvider != null && _serializationProvider.CanProcessType(typeof(T)))
			{
				return _serializationProvider.Serialize(value);
			}

			// Serialize value
			var stream = new MemoryStream();
			var formatter = new BinaryFormatter();
			formatter.Serialize(stream, value);
			return stream.ToArray();
		}

		#region Dictionary updates

		private void UpgradePersistentDictionaryFiles()
		{
			var currentVersion = GetFileVersion(_indexFile);
			if (currentVersion != VERSION)
			{
				BackupExistingDictionary(currentVersion);

				try
				{
					//upgrade from the old version now that the backup is done
					_lstIndexes = PersistentDictionaryReaderUtil.ReadIndex<T>(_indexFile, currentVersion, _serializationProvider);
					UpgradeDictionaryContent(currentVersion);
					DefragFile();
				}
				catch (NotSupportedDeIdentificationValueDictionaryVersionException exception)
				{
					string errorMessage = $"The persistent dictionary located at '{_completeFilename}' is using an older implementation version ({currentVersion}) which is not supported by this version of the software. A backup of the old persistent dictionary was done and a new dictionary will be created.";
					ErrorUtil.LogWarn(errorMessage);
					OnLoadDictionary_Error(new LoadPersistentDictionaryErrorEventArgs(errorMessage, exception));
					ResetExistingDictionary();
				}
			}
		}

		private void ResetExistingDictionary()
		{
			try
			{
				FlushFileAndSaveIndex();

				CloseAndDeleteFile();
				CreateFileStream(FileMode.Create);
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError("An error have occurred while resetting the persistent dictionary.", ex);
			}
		}

		private void BackupExistingDictionary(string currentVersion)
		{
			if (File.Exists(_indexFile))
			{
				File.Copy(_indexFile, $"{_indexFile}.bak_{currentVersion}");
			}

			if (File.Exists(_completeFilename))
			{
				File.Copy(_completeFilename, $"{_completeFilename}.bak_{currentVersion}");
			}
		}

		private void UpgradeDictionaryContent(string currentVersion)
		{
			//Recompute all the hash values with new algo and regenerate the dictionary file
			foreach (var indexesGroupByPosition in GetIndexesGroupByPositions())
			{
				var filePosition = indexesGroupByPosition.Key;
				var deIdentifiedValue = GetValue(filePosition, currentVersion);

				//get one of the duplicated values and update the file position
				var oldIndex = indexesGroupByPosition.First();
				UpdateEntry(oldIndex, deIdentifiedValue);
				ResetAutomaticDefragTrigger();

				foreach (var duplicatedIndex in indexesGroupByPosition)
				{
					duplicatedIndex.Value.Length = oldIndex.Value.Length;
					duplicatedIndex.Value.Position = oldIndex.Value.Position;
				}
			}

			FlushFileAndSaveIndex();
		}
		#endregion

		private static string GetFileVersion(string filename)
		{
			//Get the string start with Vx where x is a number
			const string VERSION_REGEX = @"^v\d+$";

			//Open the index file for reading and get the version in the first line, if not a valid version then assume v1
			using var file = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Read);
			if (file.Length > 0)
			{
				using var reader = new BinaryReader(file);
				var currentVersion = reader.ReadString();
				return Regex.IsMatch(currentVersion, VERSION_REGEX) ? currentVersion : "v1"; //If it's not a valid version, consider it old and assume it's v1
			}

			//This case happen when user have the persistent dictionary enabled recently and without an ID : PersistentDictionary<T, U>
			return VERSION;
		}
		#endregion

		#region Private Helpers

		private IEnumerable<IGrouping<FilePosition, KeyValuePair<T, FilePosition>>> GetIndexesGroupByPositions()
		{
			return _lstIndexes
				.GroupBy(index => index.Value)
				.OrderBy(indexesGroupByPosition => indexesGroupByPosition.Key.Position)
				.ToList();
		}

		private void ResetAutomaticDefragTrigger()
		{
			_moveNumber = 0;
		}

		private void CreateFileStream(FileMode fileMode)
		{
			_file = new FileStream(_completeFilename, fileMode, FileAccess.ReadWrite);
		}

		private void CloseFile()
		{
			try
			{
				_file?.Close();
			}
			catch
			{
			}
		}

		private void CloseAndDeleteFile()
		{
			CloseFile();
			DeletePersistentDictionary(_completeFilename);
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Releases unmanaged resources and performs other cleanup operations before the <see cref="PersistentDictionary"/> is reclaimed by garbage collection.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (PersistentDictionarySaveFrequencyUtil.PersistDeIdentificationContextEnabled(_saveFrequency))
				{
					FlushFileAndSaveIndex();
					CloseFile();
				}
				else
				{
					CloseAndDeleteFile();
				}

				_file = null;
				_lstIndexes?.Clear();
				_lstIndexes = null;
			}
			catch (Exception e)
			{
				ErrorUtil.LogError(e);
			}
		}
		#endregion
	}
}
