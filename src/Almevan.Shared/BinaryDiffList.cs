/*
 * Holds a byte sequence for comparison, taken either from text encoded with the Windows-1252 code
 * page or from a whole file's contents, and exposes its length and each byte, boxed as
 * IComparable, through the IDiffList members.
 */
using System;
using System.IO;
using System.Text;

namespace Almevan.Shared
{
    public class BinaryDiffList : IDiffList
    {
        /// <summary>
        /// Stays null when the text constructor is given null content.
        /// </summary>
        private byte[] _byteList;

        public BinaryDiffList(StringBuilder content)
        {
            if (content != null)
            {
                _byteList = Encoding.GetEncoding(1252).GetBytes(content.ToString());
            }
        }

        public BinaryDiffList(string fileName)
        {
            FileStream fileStream = null;
            BinaryReader binaryReader = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                int fileLength = (int)fileStream.Length;
                binaryReader = new BinaryReader(fileStream);
                _byteList = binaryReader.ReadBytes(fileLength);
            }
            catch
            {
                // Rethrows the original exception unchanged; the finally block still closes the
                // reader and then the stream.
                throw;
            }
            finally
            {
                if (binaryReader != null)
                {
                    binaryReader.Close();
                }

                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        public int Count()
        {
            return _byteList.Length;
        }

        public IComparable GetByIndex(int index)
        {
            return _byteList[index];
        }
    }
}
