using System;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The XML de-identification settings (fields and data types) shown by the settings control.
    /// </summary>
    public class DeIdentificationSettingsModel
    {
        #region Events

        /// <summary>
        /// Raised when a field or a data type is added, removed or edited.
        /// </summary>
        public event EventHandler<ListChangedEventArgs> Entries_Changed;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeIdentificationSettingsModel"/> class.
        /// </summary>
        public DeIdentificationSettingsModel(DeIdentificationSettings settings)
        {
            Settings = settings ?? new DeIdentificationSettings();
            Fields = new BindingList<DeIdentificationFieldModel>(Settings.Fields.Select(entry => new DeIdentificationFieldModel(entry)).ToList());
            DataTypes = new BindingList<DeIdentificationDataTypeModel>(Settings.DataTypes.Select(entry => new DeIdentificationDataTypeModel(entry)).ToList());
            Fields.ListChanged += Entries_ListChanged;
            DataTypes.ListChanged += Entries_ListChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The settings, kept in step with the rows.
        /// </summary>
        public DeIdentificationSettings Settings { get; private set; }

        public BindingList<DeIdentificationFieldModel> Fields { get; private set; }

        public BindingList<DeIdentificationDataTypeModel> DataTypes { get; private set; }

        #endregion

        #region Private methods

        private void Entries_ListChanged(object sender, ListChangedEventArgs e)
        {
            Settings.Fields.Clear();
            Settings.Fields.AddRange(Fields.Select(entry => entry.Field));
            Settings.DataTypes.Clear();
            Settings.DataTypes.AddRange(DataTypes.Select(entry => entry.Entry));
            Entries_Changed?.Invoke(this, e);
        }

        #endregion
    }
}
