using System.ComponentModel;
using Almevan.Shared;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// A row of the systems table: one diagram item of the group shown.
    /// </summary>
    public class TableViewSystemEntryModel : INotifyPropertyChanged
    {
        #region Fields

        private readonly DiagramItem _diagramItem;
        private bool _enabled = true;

        #endregion

        #region Constructors

        public TableViewSystemEntryModel(DiagramItem diagramItem)
        {
            _diagramItem = diagramItem;
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Whether the system is selected.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Enabled"));
                    }
                }
            }
        }

        public string Id
        {
            get { return _diagramItem.Id; }
        }

        public string Name
        {
            get { return _diagramItem.Name; }
        }

        public string DisplayName
        {
            get { return _diagramItem.DisplayName; }
        }

        public string Description
        {
            get { return _diagramItem.Description; }
        }

        public string IpAddress
        {
            get { return _diagramItem.IpAddress; }
        }

        public string Vendor
        {
            get { return _diagramItem.Vendor; }
        }

        /// <summary>
        /// "Yes" for a group, "No" for a single system.
        /// </summary>
        public string IsGroupDisplayValue
        {
            get { return _diagramItem.ContainsItem ? "Yes" : "No"; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A copy of the diagram item of the row.
        /// </summary>
        public DiagramItem GetObjectFromModel()
        {
            return new DiagramItem(_diagramItem);
        }

        #endregion
    }
}
