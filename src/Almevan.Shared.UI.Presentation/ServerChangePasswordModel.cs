namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the server change password dialog: the old password, the new one and its confirmation.
    /// </summary>
    public class ServerChangePasswordModel
    {
        #region Properties

        public string OldPassword { get; set; }

        public string NewPassword { get; set; }

        public string ConfirmPassword { get; set; }

        #endregion
    }
}
