namespace Almevan.Shared.HL7.Message
{
    /// <summary>
    /// Class represents DataType instance of Field
    /// </summary>
    public class FieldDataTypeInstance : IDataTypeInstance
    {
        /// <summary>
        /// Creates an instance of FieldDataTypeInstance
        /// </summary>
        /// <param name="field">filed to use as data src.</param>
        public FieldDataTypeInstance(Field field)
        {
            Field = field;
        }

        /// <summary>
        /// Field reference to use as DT inst.
        /// </summary>
        public Field Field { get; }
    }

    /// <summary>
    /// Class represents DataType instance of Component
    /// </summary>
    public class ComponentDataTypeInstance : IDataTypeInstance
    { 
        /// <summary>
        /// Initializes an instance of ComponentDataTypeInstance
        /// </summary>
        /// <param name="component"></param>
        public ComponentDataTypeInstance(Component component)
        {
            Component = component;
        }

        /// <summary>
        /// Component to bse used as data src.
        /// </summary>
        public Component Component { get; }
    }

    /// <summary>
    /// Class represents DataType instance of SubComponent
    /// </summary>
    public class SubComponentDataTypeInstance : IDataTypeInstance
    {
        /// <summary>
        /// Creates an instance of SubComponentDataTypeInstance with the given SubComponent specified.
        /// </summary>
        /// <param name="subComponent"></param>
        public SubComponentDataTypeInstance(SubComponent subComponent)
        {
            SubComponent = subComponent;
        }

        /// <summary>
        /// SubComponent to be used as data src.
        /// </summary>
        public SubComponent SubComponent { get; }
    }
}
