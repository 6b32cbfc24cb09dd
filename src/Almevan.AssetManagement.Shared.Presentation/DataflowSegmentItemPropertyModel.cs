using Almevan.Shared;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// One connection property of a dataflow segment item, as a row of the property grid; changes go straight to the item.
    /// </summary>
    public class DataflowSegmentItemPropertyModel
    {
        #region Fields

        private readonly DataflowSegmentItem _item;
        private DataflowSegmentItemPropertyType _key;

        #endregion

        #region Constructors

        /// <summary>
        /// The property of the item with the given key.
        /// </summary>
        public DataflowSegmentItemPropertyModel(DataflowSegmentItem item, DataflowSegmentItemPropertyType key)
        {
            _item = item;
            _key = key;
        }

        #endregion

        #region Properties

        public DataflowSegmentItemPropertyType Key
        {
            get { return _key; }
            set
            {
                if (_key != value)
                {
                    var currentValue = _item.GetProperty(_key);
                    _item.Properties.Remove(_key);
                    _key = value;
                    _item.Properties[_key] = currentValue;
                }
            }
        }

        public string Value
        {
            get { return _item.GetProperty<string>(_key); }
            set { _item.SetProperty(_key, value); }
        }

        #endregion
    }
}
