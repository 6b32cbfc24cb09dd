namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of a user of the library.
    /// </summary>
    public class UserEntryModel : LibraryEntryModel
    {
        #region Constants

        public const string PROPERTY_EMAIL = "Email";
        public const string PROPERTY_FIRST_NAME = "FirstName";
        public const string PROPERTY_LAST_NAME = "LastName";
        public const string PROPERTY_ORGANIZATION = "Organization";
        public const string PROPERTY_IS_ADMINISTRATOR = "IsAdministrator";

        #endregion

        #region Variables

        private readonly User _user;
        private bool _isAdministrator;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UserEntryModel"/> class.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="isAdministrator">if set to <c>true</c> the user manages the library.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the user cannot be changed.</param>
        /// <param name="isSaved">if set to <c>true</c> the user is saved in the library (its email cannot change any more).</param>
        public UserEntryModel(User user, bool isAdministrator, bool isReadOnly, bool isSaved)
            : base(isReadOnly)
        {
            _user = user ?? new User();
            _isAdministrator = isAdministrator;
            IsSaved = isSaved;
        }

        #endregion

        #region Properties

        public bool IsSaved { get; private set; }

        public string Email
        {
            get { return _user.Email; }
            set { SetValue(PROPERTY_EMAIL, _user.Email, value, v => { _user.Email = v; _user.UserId = v; }); }
        }

        public string FirstName
        {
            get { return _user.FirstName; }
            set { SetValue(PROPERTY_FIRST_NAME, _user.FirstName, value, v => _user.FirstName = v); }
        }

        public string LastName
        {
            get { return _user.LastName; }
            set { SetValue(PROPERTY_LAST_NAME, _user.LastName, value, v => _user.LastName = v); }
        }

        public string Organization
        {
            get { return _user.Organization; }
            set { SetValue(PROPERTY_ORGANIZATION, _user.Organization, value, v => _user.Organization = v); }
        }

        public bool IsAdministrator
        {
            get { return _isAdministrator; }
            set { SetValue(PROPERTY_IS_ADMINISTRATOR, _isAdministrator, value, v => _isAdministrator = v); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the user.
        /// </summary>
        public User GetObjectFromModel()
        {
            return _user;
        }

        #endregion
    }
}
