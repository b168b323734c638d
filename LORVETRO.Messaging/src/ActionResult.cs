/*
 * Lists the outcomes an action can report, including an unspecified one.
 */
namespace LORVETRO.Messaging
{
    public enum ActionResult
    {
        Success,
        NeedRepeat,
        Fail,
        Unspecified
    }
}
