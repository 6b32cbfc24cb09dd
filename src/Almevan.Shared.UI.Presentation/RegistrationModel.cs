/*
 * Holds what a user enters to register, plus the received licence key and the machine id, and
 * raises DataChanged whenever a contact field or the key is assigned.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the registration dialog: who registers, the licence key received and the machine it is for.
    /// </summary>
    public class RegistrationModel
    {
        #region Variables

        private string _email;
        private string _firstName;
        private string _lastName;
        private string _organization;
        private string _registrationKey;

        #endregion

        #region Properties

        /// <summary>
        /// Description and LocalMachineId are plain auto-properties, so setting them raises no
        /// DataChanged.
        /// </summary>
        public string Description { get; set; }

        public string LocalMachineId { get; set; }

        /// <summary>
        /// The setter raises DataChanged on every assignment, even when the value is unchanged, so
        /// listeners run each time.
        /// </summary>
        public string Email
        {
            get { return _email; }
            set { _email = value; OnDataChanged(); }
        }

        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; OnDataChanged(); }
        }

        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; OnDataChanged(); }
        }

        public string Organization
        {
            get { return _organization; }
            set { _organization = value; OnDataChanged(); }
        }

        public string RegistrationKey
        {
            get { return _registrationKey; }
            set { _registrationKey = value; OnDataChanged(); }
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> DataChanged;

        #endregion

        #region Methods

        /// <summary>
        /// When nothing is subscribed, raising the event does nothing.
        /// </summary>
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
