namespace Almevan.Shared
{
    public enum FilterIsType
    {
        Is = 0,
        IsNot,
        AS_TEXT,
        All,
        AllValues,
        ByValue,
        Contained,
        Contains,
        Data,
        DisplayOnly,
        Empty,
        Equals,
        IncludesAnyOf,
        IsValue,
        None,
        NotCreated,
        PresenceOnly,
        Property,
        SomeValues,
        Standard,
        String,
        Valid,
        Value,
        Yes
    }
}
