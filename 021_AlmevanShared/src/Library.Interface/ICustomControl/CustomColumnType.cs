namespace Almevan.Shared
{
    public enum CustomColumnType
    {
        Text,
        ComboBox,
        CheckBox,
        TableEntries,
        Date,
        Link,
        Boolean,
        Common,
        Format,
        HeaderLeft,
        LOV,
        List,
        Selection,
        Single,
        StaticList,
        Table,
        Url
    }
}
