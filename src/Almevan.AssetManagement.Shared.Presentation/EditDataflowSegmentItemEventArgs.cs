using System;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Sent when the information of a dataflow segment item has been edited.
    /// </summary>
    public class EditDataflowSegmentItemEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EditDataflowSegmentItemEventArgs"/> class.
        /// </summary>
        /// <param name="data">The edited dataflow segment item information.</param>
        public EditDataflowSegmentItemEventArgs(DataflowSegmentItemInformationModel data)
        {
            DataflowSegmentItemInformation = data;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The edited dataflow segment item information.
        /// </summary>
        public DataflowSegmentItemInformationModel DataflowSegmentItemInformation { get; private set; }

        #endregion
    }
}
