using System;
using FTRLib;
using Redemption;

namespace Examples
{
    /// <summary>
    /// Logs on to a profile and lists its stores. Dispose is left out: it releases COM objects,
    /// and the Redemption stand-in's objects are not COM objects.
    /// </summary>
    public static class FtrLibExample
    {
        private const int PR_DISPLAY_NAME = 0x3001001F;

        public static void Run(string profileFolder)
        {
            FTRSession session = new FTRSession();
            session.Logon(profileFolder, null, false, true, null, false);
            Console.WriteLine("Logged on: {0}", session.LoggedOn);

            FTRStores stores = session.Stores;
            FTRMAPIUtils utils = new FTRMAPIUtils();
            for (int i = 1; i <= stores.Count; i++)
            {
                FTRStore store = stores[i];
                Console.WriteLine("{0}: {1} [{2}] PR_DISPLAY_NAME={3}", i, store.Name, store.EntryID, utils.HrGetOneProp(store._currentObj, PR_DISPLAY_NAME));
                IRDOExchangeMailboxStore mailbox = store._currentObj as IRDOExchangeMailboxStore;
                if (mailbox != null)
                {
                    FTRExchangeMailboxStore exchange = new FTRExchangeMailboxStore(mailbox);
                    Console.WriteLine("   Exchange: server {0}, version {1}, DN {2}, OST {3}", exchange.ServerName, exchange.ServerVersion, exchange.ServerDN, exchange.OstPath);
                }
            }
            utils.Cleanup();
        }
    }
}
