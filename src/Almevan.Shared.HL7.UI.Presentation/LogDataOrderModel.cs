using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model of the data order panel: the orders of the user and the messages they apply to.
    /// </summary>
    public class LogDataOrderModel
    {
        #region Events

        /// <summary>
        /// Occurs when a order is added, removed or changed.
        /// </summary>
        public event EventHandler<EventArgs> DataChanged;

        #endregion

        #region Members

        private BindingList<LogDataOrderEntryModel> _dataOrders;

        #endregion

        #region Constructors

        public LogDataOrderModel()
        {
            DataOrders = new BindingList<LogDataOrderEntryModel>();
        }

        #endregion

        #region Methods

        private void DataOrders_ListChanged(object sender, ListChangedEventArgs e)
        {
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the orders of the user.
        /// </summary>
        public BindingList<LogDataOrderEntryModel> DataOrders
        {
            get { return _dataOrders; }
            private set
            {
                if (_dataOrders != null)
                {
                    _dataOrders.ListChanged -= DataOrders_ListChanged;
                }
                _dataOrders = value;
                _dataOrders.ListChanged += DataOrders_ListChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether there is at least one order.
        /// </summary>
        public bool ContainsDataOrders
        {
            get { return DataOrders != null && DataOrders.Count > 0; }
        }

        /// <summary>
        /// Gets a value indicating whether there are messages to order.
        /// </summary>
        public bool ContainsMessages
        {
            get { return LowMemoryUsageModeEnabled ? MessagePointers != null && MessagePointers.Count > 0 : Messages != null && Messages.Count > 0; }
        }

        public SpecificationDefinition SpecificationDefinition { get; set; }

        public HashSet<string> SegmentNames { get; set; }

        public bool LowMemoryUsageModeEnabled { get; set; }

        public List<Message.Message> Messages { get; set; }

        public List<MessagePointer> MessagePointers { get; set; }

        public Dictionary<string, List<MessageSegmentPair>> Segments { get; set; }

        public Dictionary<string, List<MessageSegmentPointerPair>> SegmentPointers { get; set; }

        /// <summary>
        /// Gets or sets the messages kept by the orders.
        /// </summary>
        public List<Message.Message> SelectedMessages { get; set; }

        /// <summary>
        /// Gets or sets the message pointers kept by the orders (low memory usage mode).
        /// </summary>
        public List<MessagePointer> SelectedMessagePointers { get; set; }

        /// <summary>
        /// Gets or sets the elements found for each selected message.
        /// </summary>
        public List<List<object>> Elements { get; set; }

        /// <summary>
        /// Gets or sets the elements found for each message before this order.
        /// </summary>
        public List<List<object>> RefElements { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the orders with the given list.
        /// </summary>
        /// <param name="entries">New orders.</param>
        public void ResetDataOrders(List<LogDataOrderEntryModel> entries)
        {
            DataOrders = new BindingList<LogDataOrderEntryModel>(entries ?? new List<LogDataOrderEntryModel>());
        }

        #endregion
    }
}
