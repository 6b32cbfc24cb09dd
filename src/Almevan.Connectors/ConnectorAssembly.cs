namespace Almevan.Connectors
{
	using System;
	using System.IO;

	[Serializable]
	public class ConnectorAssembly
	{
		public ConnectorAssembly()
		{
		}

		public ConnectorAssembly(string name, string displayName, string fileName, string version)
		{
			this.Name = name;
			this.DisplayName = displayName;
			this.FileName = fileName;
			this.Version = version;
		}

		public string Name { get; set; }

		public string DisplayName { get; set; }

		public string FileName { get; set; }

		public string Version { get; set; }

		/// <summary>
		/// Get an assembly name. Assembly name is based on the file name.
		/// </summary>
		public string AssemblyName
		{
			get
			{
				// Try to find assembly name with the file name
				if (!string.IsNullOrEmpty(FileName))
				{
					try
					{
						FileInfo file = new FileInfo(FileName);
						string assemblyName = file.Name.Replace(file.Extension, string.Empty);
						if (assemblyName.StartsWith("Almevan.Connectors."))
						{
							string[] splitFileName = assemblyName.Split(new char[] {'.'});
							return string.Format("{0}.{1}.{2}", splitFileName[0], splitFileName[1], splitFileName[2]);
						}
						return assemblyName;                        
					}
					catch
					{
						// Return an empty string.
					}
				}
				return string.Empty;
			}
		}
	}
}
