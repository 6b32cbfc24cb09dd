/*
 * Defines enumerations for connector kinds, connector orientation, file transfer methods and file
 * character encodings. No member is given an explicit value, so each one's number is its position
 * counting from zero.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public enum ConnectorType
    {
        /// <summary>
        /// Values 0 to 9 are the reader and listener kinds.
        /// </summary>
        ChannelReader,
        DICOMListener,
        DatabaseReader,
        FileReader,
        HTTPListener,        
        JMSReader,
        JavaScriptReader,
        LLPListener,
        TCPListener,
        WebServiceListener,
        
        /// <summary>
        /// From here on, values 10 to 20 are writer and sender kinds, so ChannelWriter is 10.
        /// Inserting or reordering a member shifts every later number.
        /// </summary>
        ChannelWriter,        
        DICOMSender,
        DatabaseWriter,
        DocumentWriter,
        FileWriter,
        HTTPSender,
        JMSWriter,
        JavaScriptWriter,
        LLPSender,        
        TCPSender,
        WebServiceSender
    }  


    public enum ConnectorOrientation
    {
        In,
        Out,
        Left,
        Right
    }

    public enum FileMethodType
    {
        File,
        Ftp,
        Sftp,
        Smb,
        Webdav
    }

    public enum FileEncodingType
    {
        /// <summary>
        /// Default is 0, so an unset FileEncodingType field reads as Default.
        /// </summary>
        Default,
        Windows1252,
        Big5HKSCS,
        Big5,
        EUCJP,
        GB18030,
        GB2312,
        GBK,
        ISO2022KR,
        ISO2022JP,
        ISO88591,
        ISO88592,
        ISO88593,
        ISO88594,
        ISO88595,
        ISO88596,
        ISO88597,
        ISO88598,
        ISO88599,
        ShiftJIS,
        UTF8
    }


}
