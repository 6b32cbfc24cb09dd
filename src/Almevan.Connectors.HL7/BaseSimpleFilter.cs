/*
 * The base for selectable filter entries; each subclass returns its own fixed filter kind.
 */
namespace Almevan.Connectors.HL7
{
    public abstract class BaseSimpleFilter
    {
        #region Properties
        public abstract BaseSpecificationFilterType FilterType { get; }
        #endregion

        public bool Selected { get; set; }
    }
}
