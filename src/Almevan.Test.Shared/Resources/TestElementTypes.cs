namespace Almevan.Test.Shared.Resources
{
    /// <summary>
    /// Index of the icon of a scenario suite element in the image list of the element types (<c>TestElementTypeUtil.GetIcons</c>).
    /// </summary>
    public enum TestElementTypes
    {
        Suite = 0,
        Scenario = 1,
        Action = 2
    }
}
