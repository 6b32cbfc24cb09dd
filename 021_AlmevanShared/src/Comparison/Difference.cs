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
            ReferenceValue = referenceValue;
            ComparedValue = comparedValue;
        }

        #endregion

        #region Properties

        public DifferenceAttributeType Attribute { get; private set; }

        public string ReferenceValue { get; private set; }

        public string ComparedValue { get; private set; }

        #endregion
    }
}
