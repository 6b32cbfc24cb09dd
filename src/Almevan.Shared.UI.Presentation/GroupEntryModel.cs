namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of a group of the library.
    /// </summary>
    public class GroupEntryModel : LibraryEntryModel
    {
        #region Constants

        public const string PROPERTY_NAME = "Name";
        public const string PROPERTY_DESCRIPTION = "Description";

        #endregion

        #region Variables

        private readonly Group _group;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupEntryModel"/> class.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the group cannot be changed.</param>
        /// <param name="isSaved">if set to <c>true</c> the group is saved in the library (its name cannot change any more).</param>
        public GroupEntryModel(Group group, bool isReadOnly, bool isSaved)
            : base(isReadOnly)
        {
            _group = group ?? new Group();
            IsSaved = isSaved;
        }

        #endregion

        #region Properties

        public bool IsSaved { get; private set; }

        public string Name
        {
            get { return _group.Name; }
            set { SetValue(PROPERTY_NAME, _group.Name, value, v => _group.Name = v); }
        }

        public string Description
        {
            get { return _group.Description; }
            set { SetValue(PROPERTY_DESCRIPTION, _group.Description, value, v => _group.Description = v); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the group.
        /// </summary>
        public Group GetObjectFromModel()
        {
            return _group;
        }

        #endregion
    }
}
