/*
 * Plain data record for one entry in a custom detail view: sequence, group, control type, name,
 * value and read-only flag. The full constructor sets every property, and the empty one leaves
 * defaults.
 */
namespace Almevan.Shared.UI.Presentation
{
    public class CustomDetailEntryModel
    {
        public CustomDetailEntryModel()
        { }
        public CustomDetailEntryModel(int sequence, string group, CustomControlType type, string name, ICustomControlValue value, bool isReadOnly)
        {
            this.Sequence = sequence;
            this.Group = group;
            this.Type = type;
            this.Name = name;
            this.Value = value;
            this.IsReadOnly = isReadOnly;
        }

        public int Sequence { get; set; }
        public string Group { get; set; }
        public CustomControlType Type { get; set; }
        public string Name { get; set; }
        public ICustomControlValue Value { get; set; }

        /// <summary>
        /// This is false unless it is assigned, whether through the full constructor or directly.
        /// </summary>
        public bool IsReadOnly { get; set; }
    }
}
