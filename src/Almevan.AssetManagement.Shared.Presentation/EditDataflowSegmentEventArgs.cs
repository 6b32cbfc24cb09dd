using System;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Sent when the information of a dataflow segment has been edited.
    /// </summary>
    public class EditDataflowSegmentEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EditDataflowSegmentEventArgs"/> class.
        /// </summary>
        /// <param name="data">The edited dataflow segment information.</param>
        public EditDataflowSegmentEventArgs(DataflowSegmentInformationModel data)
        {
            DataflowSegmentInformation = data;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The edited dataflow segment information.
        /// </summary>
        public DataflowSegmentInformationModel DataflowSegmentInformation { get; private set; }

        #endregion
    }
}
