/*
 * A custom control's ordering sequence, group, kind and name, plus flags for visibility and
 * printing.
 */
namespace Almevan.Shared
{
    public interface ICustomControl
    {
        int Sequence { get; set; }
        string Group { get; set; }

        CustomControlType Type { get; }

        string Name { get; set; }

        bool Visible { get; set; }

        bool Printed { get; set; }
    }
}
