namespace Almevan.Shared
{
    public enum OperatorType
    {
        None,
        And,
        Or,
        AND,
        EMPTY,
        EmptyOperator,
        NA,
        NONE,
        Not,
        Nothing,
        OR,
        Undefined,
        Unknown
    }
}
