namespace Almevan.Shared.Comparison
{
    /// <summary>
    /// A difference found on one attribute between the reference element and the compared element.
    /// </summary>
    public class Difference
    {
        #region Constructors

        public Difference(DifferenceAttributeType attribute, string referenceValue, string comparedValue)
        {
            Attribute = attribute;
            Value1 = referenceValue;
            Value2 = comparedValue;
        }

        #endregion

        #region Properties

        public DifferenceAttributeType Attribute { get; private set; }

        public string Value1 { get; private set; }

        public string Value2 { get; private set; }

        #endregion
    }
}
