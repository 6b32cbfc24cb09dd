/*
 * Reads one access control record from a comma-separated line: an object table name, an object
 * logical name, a role logical name, then a space-separated list of hex bytes copied into a
 * 16-byte privilege array.
 */
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryAccessControlList
	{
		private byte[] _privilegeBits;

		public RegistryAccessControlList()
		{

		}

		public RegistryAccessControlList(string line)
		{
			ParseLine(line);
		}

		public string ObjectTableName { get; set; }
		public string ObjectLogicalName { get; set; }
		public string RoleLogicalName { get; set; }

		public byte[] PrivilegeBits
		{
			get
			{
				// The first read allocates 16 zero bytes, which also makes ContainsPrivilegeBits
				// true from then on.
				if (_privilegeBits == null)
				{
					_privilegeBits = new byte[16];
				}
				return _privilegeBits;
			}
			set { _privilegeBits = value; }
		}

		public bool ContainsPrivilegeBits
		{
			get { return _privilegeBits != null && PrivilegeBits.Length > 0; }
		}

		private void ParseLine(string line)
		{
			if (!string.IsNullOrEmpty(line))
			{
				string[] assignments = line.Split(',');
				if (assignments.Length > 3)
				{
					ObjectTableName = assignments[0];
					ObjectLogicalName = assignments[1];
					RoleLogicalName = assignments[2];

					string[] privileges = assignments[3].Split(' ');
					// Only the first 16 tokens are read; "0F FF" sets bytes 0 and 1 to 15 and 255.
					// A token that is not valid hex, or is above FF, makes Convert.ToByte throw.
					for (int i = 0; i < privileges.Length && i < 16; i++)
					{
						PrivilegeBits[i] = Convert.ToByte(privileges[i], 16);
					}
				}
			}
		}
	}
}
