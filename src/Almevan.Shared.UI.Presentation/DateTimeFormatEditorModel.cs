using System.ComponentModel;
using Almevan.Shared.Entity;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the date/time format editor: the custom date/time formats edited.
    /// </summary>
    public class DateTimeFormatEditorModel
    {
        #region Variables

        private readonly CustomDateTimeFormat _customDateTimeFormat;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeFormatEditorModel"/> class on a copy of the formats.
        /// </summary>
        /// <param name="customDateTimeFormat">The custom date/time formats.</param>
        public DateTimeFormatEditorModel(CustomDateTimeFormat customDateTimeFormat)
        {
            _customDateTimeFormat = customDateTimeFormat != null ? new CustomDateTimeFormat(customDateTimeFormat) : new CustomDateTimeFormat();
            Entries = new BindingList<CustomDateTimeFormatEntry>(_customDateTimeFormat.Entries);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether only the custom formats are used to read dates (else they come before the usual ones).
        /// </summary>
        public bool OnlyUseCustomEntries
        {
            get { return _customDateTimeFormat.OnlyUseCustomEntries; }
            set { _customDateTimeFormat.OnlyUseCustomEntries = value; }
        }

        /// <summary>
        /// Gets the custom formats (each one enabled or not); adding or removing one changes the formats edited.
        /// </summary>
        public BindingList<CustomDateTimeFormatEntry> Entries { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the custom date/time formats as edited.
        /// </summary>
        public CustomDateTimeFormat GetObjectFromModel()
        {
            return new CustomDateTimeFormat(_customDateTimeFormat);
        }

        #endregion
    }
}
