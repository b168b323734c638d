using Redemption;

namespace RDOLeader
{
    /// <summary>
    /// Hands out a new Redemption object to each wrapper that asks for one.
    /// </summary>
    public static class STATaskSheduler
    {
        public static RDOSession GetNewSession
        {
            get
            {
                return new RDOSession();
            }
        }

        public static MAPIUtils GetNewMapiUtils
        {
            get
            {
                return new MAPIUtils();
            }
        }
    }
}
