namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Specifies the type of authentication
    /// </summary>
    public enum AuthenticationType
    {
        /// <summary>
        /// Authenticate by providing a username and password
        /// </summary>
        UsernamePassword,
        /// <summary>
        /// Valiidate the remote fingerprint against the specified public key file
        /// </summary>
        PrivatePublicKey,
    }
}
