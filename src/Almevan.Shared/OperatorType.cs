/*
 * Logical operator choice: None as the zero default, And, or Or.
 */
namespace Almevan.Shared
{
    public enum OperatorType
    {
        None,
        And,
        Or
    }
}
