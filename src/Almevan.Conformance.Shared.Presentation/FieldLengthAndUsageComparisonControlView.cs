/*
 * Extends IBaseView with one read-write property that holds a FieldLengthAndUsageComparisonModel
 * as the view's comparison data.
 */
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    public interface IFieldLengthAndUsageComparisonControlView : IBaseView
    {        
        FieldLengthAndUsageComparisonModel FieldLengthAndUsageComparisonData { get; set; }
    }
}
