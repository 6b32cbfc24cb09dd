/*
 * A Windows Forms binding that inverts a boolean both ways, so a control shows the opposite of the
 * data-source value and writes the opposite back.
 */
using System.Windows.Forms;

namespace Almevan.Shared
{
    public class NegateBinding : Binding
    {
        public NegateBinding(string propertyName, object dataSource, string dataMember, DataSourceUpdateMode dataSourceUpdateMode)
            : base(propertyName, dataSource, dataMember, true, dataSourceUpdateMode)
        {
        }

        protected override void OnFormat(ConvertEventArgs cevent)
        {
            base.OnFormat(cevent);

            // Runs after base formatting; the value must be a bool here or the cast throws.
            cevent.Value = !(bool)cevent.Value;
        }

        protected override void OnParse(ConvertEventArgs cevent)
        {
            base.OnParse(cevent);

            cevent.Value = !(bool)cevent.Value;
        }
    }
}
