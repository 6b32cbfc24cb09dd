/*
 * Enumerates HL7 file reader kinds, including a NotSet value.
 */
namespace Almevan.Test.BusinessObject
{
	public enum HL7FileReaderType
	{
		File,
		Directory,
		FTP,
		SFTP,
		FTPS,
		SingleFile,
		NotSet,
		OldestMatching,
		Specific
	}
}
