// Stand-in for the Redemption (RDO) library over Outlook's MAPI, which can't run here. It holds
// only the members that FTRLib calls. A MAPI profile is a folder: Logon's profile name is its
// path, each *.pst file in it is a store named by the file's name, and each *.ost file is an
// Exchange mailbox store whose first three lines give the server name, version and DN.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Redemption
{
    public interface IRDOSession
    {
        void Logon(Object ProfileName, Object Password, Object ShowDialog, Object NewSession, Object ParentWindowHandle, Object NoMail);

        Boolean LoggedOn { get; }

        RDOStores Stores { get; }
    }

    public class RDOSession : IRDOSession
    {
        private List<RDOStore> stores;

        /// <summary>
        /// A missing profile folder fails as MAPI fails a logon, with MAPI_E_LOGON_FAILED.
        /// </summary>
        public void Logon(Object ProfileName, Object Password, Object ShowDialog, Object NewSession, Object ParentWindowHandle, Object NoMail)
        {
            String folder = Convert.ToString(ProfileName);
            if (!Directory.Exists(folder))
            {
                throw new COMException("Logon to profile " + folder + " failed", unchecked((Int32)0x80040111));
            }

            stores = new List<RDOStore>();
            foreach (String file in Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal))
            {
                String extension = Path.GetExtension(file).ToLowerInvariant();
                if (extension == ".pst")
                {
                    stores.Add(new RDOStore(this, file));
                }
                else if (extension == ".ost")
                {
                    stores.Add(new RDOExchangeMailboxStore(this, file));
                }
            }
        }

        public Boolean LoggedOn
        {
            get { return stores != null; }
        }

        public RDOStores Stores
        {
            get { return new RDOStores(stores); }
        }
    }

    public class RDOStores
    {
        private readonly List<RDOStore> stores;

        internal RDOStores(List<RDOStore> stores)
        {
            this.stores = stores;
        }

        public Int32 Count
        {
            get { return stores.Count; }
        }

        /// <summary>
        /// Index is a 1-based number or a store's name; an unknown name fails with MAPI_E_NOT_FOUND.
        /// </summary>
        public RDOStore this[Object Index]
        {
            get
            {
                String name = Index as String;
                if (name == null)
                {
                    return stores[Convert.ToInt32(Index) - 1];
                }
                RDOStore store = stores.Find(s => String.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
                if (store == null)
                {
                    throw new COMException("Store " + name + " not found", MAPIUtils.MAPI_E_NOT_FOUND);
                }
                return store;
            }
        }

        /// <summary>
        /// No store here is wrapped by another provider, so the store itself is handed back.
        /// </summary>
        public RDOStore UnwrapStore(RDOStore Store)
        {
            return Store;
        }
    }

    public interface IRDOStore
    {
        String Name { get; set; }

        String EntryID { get; }

        RDOSession Session { get; }
    }

    public class RDOStore : IRDOStore
    {
        internal RDOStore(RDOSession session, String filePath)
        {
            Session = session;
            Name = Path.GetFileNameWithoutExtension(filePath);
            EntryIDBytes = Encoding.UTF8.GetBytes(Path.GetFullPath(filePath));
        }

        internal Byte[] EntryIDBytes { get; private set; }

        public String Name { get; set; }

        public String EntryID
        {
            get { return BitConverter.ToString(EntryIDBytes).Replace("-", String.Empty); }
        }

        public RDOSession Session { get; private set; }
    }

    public interface IRDOExchangeStore : IRDOStore
    {
        String ServerDN { get; }
    }

    public interface IRDOExchangeMailboxStore : IRDOExchangeStore
    {
        String OstPath { get; }

        String ServerName { get; }

        String ServerVersion { get; }
    }

    public class RDOExchangeMailboxStore : RDOStore, IRDOExchangeMailboxStore
    {
        private readonly String[] serverLines;

        internal RDOExchangeMailboxStore(RDOSession session, String filePath)
            : base(session, filePath)
        {
            OstPath = Path.GetFullPath(filePath);
            serverLines = File.ReadLines(filePath).Concat(new String[3]).Take(3).ToArray();
        }

        public String OstPath { get; private set; }

        public String ServerName
        {
            get { return serverLines[0]; }
        }

        public String ServerVersion
        {
            get { return serverLines[1]; }
        }

        public String ServerDN
        {
            get { return serverLines[2]; }
        }
    }

    public class MAPIUtils
    {
        public const Int32 MAPI_E_NOT_FOUND = unchecked((Int32)0x8004010F);
        private const Int32 PR_DISPLAY_NAME = 0x3001001F;
        private const Int32 PR_ENTRYID = 0x0FFF0102;

        /// <summary>
        /// Reads PR_DISPLAY_NAME or PR_ENTRYID of a store; any other tag fails with MAPI_E_NOT_FOUND.
        /// </summary>
        public Object HrGetOneProp(Object MAPIProp, Int32 PropTag)
        {
            RDOStore store = (RDOStore)MAPIProp;
            switch (PropTag)
            {
                case PR_DISPLAY_NAME:
                    return store.Name;
                case PR_ENTRYID:
                    return store.EntryIDBytes;
                default:
                    throw new COMException(String.Format("Property 0x{0:X8} not found", PropTag), MAPI_E_NOT_FOUND);
            }
        }

        /// <summary>
        /// Nothing is held between calls, so there is nothing to clean up.
        /// </summary>
        public void Cleanup()
        {
        }
    }

    public interface _IMAPITable
    {
        void Sort(Object Property, Object Descending);

        void GoToFirst();
    }

    /// <summary>
    /// Keeps the sort it is given and the row it stands on.
    /// </summary>
    public class MAPITable : _IMAPITable
    {
        public Object SortProperty { get; private set; }

        public Boolean SortDescending { get; private set; }

        public Int32 Position { get; set; }

        public void Sort(Object Property, Object Descending)
        {
            SortProperty = Property;
            SortDescending = Convert.ToBoolean(Descending);
        }

        public void GoToFirst()
        {
            Position = 0;
        }
    }
}
