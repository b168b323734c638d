/*
 * When a password is requested: default, on every connection, or initial connection.
 */
namespace SoltaNor.Common.Data.Enums
{
    public enum PasswordRequestType
    {
        Default,
        OnEveryConnection,
        InitialConnection
    }
}
