/*
 * Enums for conditions and for the operator between them, where None is the zero default of
 * OperatorType.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    // Condition 
    public enum ConditionType
    {
        Exists,
        NotExist,
        Equals,
        NotEqual,
        Contains,
        NotContain
    }

    //Operator 
    public enum OperatorType
    {
        None,
        And,
        Or
    }
}
