namespace SoltaNor.Common.Data.Enums
{
    /// <summary>
    /// Defines which email settings items GUI should maintain correctly
    /// </summary>
    public enum SettingsFields
    {
        /// <summary>
        /// Members name the fields of the email settings, including the stored password.
        /// </summary>
        Emails,
        SMTPServer,
        SMTPPort,
        ConnectionType,
        RequireAuth,
        UserName,
        EcryptedPassword,
        RememberPassword,
        RequireSPA
    }
}
