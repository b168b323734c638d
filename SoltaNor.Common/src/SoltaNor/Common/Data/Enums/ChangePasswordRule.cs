/*
 * Two rules for who may change a password: anyone, or the creator.
 */
namespace SoltaNor.Common.Data.Enums
{
    public enum ChangePasswordRule
    {
        EveryOneCanChange,
        OnlyCreatorCanChange
    }
}
