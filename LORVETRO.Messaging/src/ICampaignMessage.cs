/*
 * Describes a message's campaign identifier and an optional, nullable priority.
 */
namespace LORVETRO.Messaging
{
    public interface ICampaignMessage
    {
        string CampaignID { get; set; }
        int? Priority { get; set; }
    }
}
