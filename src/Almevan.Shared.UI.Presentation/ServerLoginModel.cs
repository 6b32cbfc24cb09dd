using System;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the server login dialog: the server, the account (and, to create one, the user's details)
    /// and the library chosen or created.
    /// </summary>
    public class ServerLoginModel
    {
        #region Constants

        public const string PROPERTY_REMEMBER_ME = "RememberMe";

        #endregion

        #region Variables

        private string _url;
        private string _username;
        private string _password;
        private string _confirmPassword;
        private string _firstName;
        private string _lastName;
        private string _organization;
        private string _library;
        private string _newLibraryName;

        #endregion

        #region Properties

        public string Url { get { return _url; } set { _url = value; OnDataChanged(); } }

        public string Username { get { return _username; } set { _username = value; OnDataChanged(); } }

        public string Password { get { return _password; } set { _password = value; OnDataChanged(); } }

        public string ConfirmPassword { get { return _confirmPassword; } set { _confirmPassword = value; OnDataChanged(); } }

        public string FirstName { get { return _firstName; } set { _firstName = value; OnDataChanged(); } }

        public string LastName { get { return _lastName; } set { _lastName = value; OnDataChanged(); } }

        public string Organization { get { return _organization; } set { _organization = value; OnDataChanged(); } }

        /// <summary>
        /// Gets or sets the path of the library chosen.
        /// </summary>
        public string Library { get { return _library; } set { _library = value; OnDataChanged(); } }

        public string NewLibraryName { get { return _newLibraryName; } set { _newLibraryName = value; OnDataChanged(); } }

        /// <summary>
        /// Gets or sets a value indicating whether the server, account and library are kept in the settings.
        /// </summary>
        public bool RememberMe { get; set; }

        #endregion

        #region Events

        public event EventHandler<EventArgs> DataChanged;

        #endregion

        #region Methods

        private void OnDataChanged()
        {
            if (DataChanged != null)
            {
                DataChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
