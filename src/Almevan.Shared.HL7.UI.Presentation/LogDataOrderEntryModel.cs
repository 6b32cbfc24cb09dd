using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// One row of the data order grid: a sort on an HL7 element, as edited by the user.
    /// </summary>
    public class LogDataOrderEntryModel
    {
        #region Constructors

        public LogDataOrderEntryModel()
        {
            Enabled = true;
        }

        /// <summary>
        /// Creates the row of a saved order.
        /// </summary>
        /// <param name="dataOrder">Saved order.</param>
        public LogDataOrderEntryModel(DataOrder dataOrder)
            : this()
        {
            if (dataOrder != null)
            {
                Enabled = dataOrder.Enabled;
                Segment = dataOrder.Segment;
                Field = dataOrder.Field > 0 ? dataOrder.Field.ToString() : string.Empty;
                Component = dataOrder.Component > 0 ? dataOrder.Component.ToString() : string.Empty;
                SubComponent = dataOrder.SubComponent > 0 ? dataOrder.SubComponent.ToString() : string.Empty;
                OrderType = dataOrder.OrderType;
                Position = dataOrder.Position;
                CreationHandled = true;
            }
        }

        #endregion

        #region Properties

        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the order was disabled because its segment is not in the log.
        /// </summary>
        public bool EnabledDisabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the new row was already handled by the presenter.
        /// </summary>
        public bool CreationHandled { get; set; }

        public string Segment { get; set; }

        public string Field { get; set; }

        public string Component { get; set; }

        public string SubComponent { get; set; }

        public LogDataOrderType OrderType { get; set; }

        public int Position { get; set; }

        public string SegmentValue
        {
            get { return Segment; }
        }

        public int FieldValue
        {
            get { return ToPosition(Field); }
        }

        public int ComponentValue
        {
            get { return ToPosition(Component); }
        }

        public int SubComponentValue
        {
            get { return ToPosition(SubComponent); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the order this row stands for.
        /// </summary>
        /// <returns>Data order.</returns>
        public DataOrder GetObjectFromModel()
        {
            return new DataOrder
            {
                Enabled = Enabled,
                Segment = Segment,
                Field = FieldValue,
                Component = ComponentValue,
                SubComponent = SubComponentValue,
                OrderType = OrderType,
                Position = Position
            };
        }

        private static int ToPosition(string value)
        {
            int position;
            return int.TryParse(value, out position) ? position : 0;
        }

        #endregion
    }
}
