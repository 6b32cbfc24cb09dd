namespace Almevan.Shared.Comparison
{
    /// <summary>
    /// Base of the enum-like classes: a value known by its name (EnumValue); two values with the same name are equal.
    /// </summary>
    public abstract class BaseEnumType
    {
        #region Constructors

        protected BaseEnumType(string enumValue)
        {
            EnumValue = enumValue;
        }

        #endregion

        #region Properties

        public string EnumValue { get; private set; }

        #endregion

        #region Methods

        public override bool Equals(object obj)
        {
            BaseEnumType other = obj as BaseEnumType;
            return other != null && other.GetType() == GetType() && other.EnumValue == EnumValue;
        }

        public override int GetHashCode()
        {
            return EnumValue != null ? EnumValue.GetHashCode() : 0;
        }

        public override string ToString()
        {
            return EnumValue;
        }

        #endregion
    }
}
