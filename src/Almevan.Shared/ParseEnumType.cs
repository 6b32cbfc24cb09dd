namespace Almevan.Shared
{
    /// <summary>
    /// Parsing choices for enums: by name, value, display name, description or ignoring case.
    /// </summary>
    public enum ParseEnumType
    {
        Enum,
        Value,
        DisplayName,
        Description,
        IgnoreCase
    }
}
