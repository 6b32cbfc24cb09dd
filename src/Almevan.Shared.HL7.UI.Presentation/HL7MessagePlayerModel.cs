using System;
using System.ComponentModel;
using System.Resources;
using System.Text;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model of the HL7 message player: the play list, what the player is doing, its progression and its options.
    /// </summary>
    public class HL7MessagePlayerModel
    {
        #region Constructors

        public HL7MessagePlayerModel()
        {
            Files = new BindingList<FileModel>();
            Options = new HL7MessagePlayerOptionModel();
            Type = HL7MessagePlayerType.MessagePlayer;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the files of the play list.
        /// </summary>
        public BindingList<FileModel> Files { get; set; }

        /// <summary>
        /// Gets or sets what the player is doing.
        /// </summary>
        public HL7MessagePlayerType Type { get; set; }

        public HL7MessagePlayerOptionModel Options { get; set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }

        public string MessageBeginningDelimiterRegex { get; set; }

        public string MessageEndingDelimiterRegex { get; set; }

        public string SegmentEndingDelimiterRegex { get; set; }

        public ResourceManager ResourceManager { get; set; }

        /// <summary>
        /// Gets or sets the number of messages of all the files of the play list.
        /// </summary>
        public int TotalMessagesCount { get; set; }

        /// <summary>
        /// Gets or sets the number of messages of the file being played.
        /// </summary>
        public int FileMessageCount { get; set; }

        public int CurrentMessageIndex { get; set; }

        /// <summary>
        /// Gets or sets the text naming the file being played or recorded.
        /// </summary>
        public string PlayerFilename { get; set; }

        public int PlayerProgressionMaximum { get; set; }

        public int PlayerProgressionValue { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Counts the messages of a file of the play list.
        /// </summary>
        /// <param name="fileModel">File.</param>
        public void SetFileTotalMessagesCount(FileModel fileModel)
        {
            fileModel.TotalMessageQuantityInFiles = HL7MessageReader.CountMessageInFile(fileModel.UsableFullName, GetCustomDefaultEncoding(), MessageBeginningDelimiterRegex);
        }

        /// <summary>
        /// Gets the encoding used to read and write messages without a byte order mark.
        /// </summary>
        /// <returns>Encoding.</returns>
        public Encoding GetCustomDefaultEncoding()
        {
            return ApplicationContext.Instance.GetHL7ReaderDefaultEncoding();
        }

        /// <summary>
        /// Empties the play list.
        /// </summary>
        public void ClearPlaylist()
        {
            Files.Clear();
            TotalMessagesCount = 0;
            ResetModel();
        }

        /// <summary>
        /// Resets the progression of the player.
        /// </summary>
        public void ResetModel()
        {
            CurrentMessageIndex = 0;
            FileMessageCount = 0;
            PlayerFilename = string.Empty;
            PlayerProgressionMaximum = 0;
            PlayerProgressionValue = 0;
        }

        #endregion
    }
}
