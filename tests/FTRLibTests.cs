/*
 * Tests the FTR wrappers against the Redemption library. xUnit builds a fresh instance for each
 * test, so the constructor gives every test its own temp profile folder holding Archive.pst and
 * Mailbox.ost, and Dispose deletes it. The tests cover logon, store lookup by number and by name,
 * Exchange mailbox properties, unwrapping, property reads and table sorting. They also cover how
 * wrappers track their child wrappers and dispose them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FTRLib;
using Redemption;
using Xunit;

namespace Tests
{
    public class FTRLibTests : IDisposable
    {
        private const int PR_DISPLAY_NAME = 0x3001001F;
        /// <summary>
        /// A new Guid folder name for each instance keeps repeated or parallel tests apart.
        /// </summary>
        private readonly string profileFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public FTRLibTests()
        {
            Directory.CreateDirectory(profileFolder);
            // For a .pst file only the extension matters; its content is never read.
            File.WriteAllText(Path.Combine(profileFolder, "Archive.pst"), "pst");
            // The three lines become ServerName, ServerVersion and ServerDN, in that order.
            File.WriteAllLines(Path.Combine(profileFolder, "Mailbox.ost"), new[] { "exch01", "15.2", "/o=Corp/cn=EXCH01" });
        }

        public void Dispose()
        {
            Directory.Delete(profileFolder, true);
        }

        private FTRSession LogOn()
        {
            FTRSession session = new FTRSession();
            session.Logon(profileFolder, null, false, true, null, false);
            return session;
        }

        [Fact]
        public void SessionLogsOnToProfile()
        {
            FTRSession session = new FTRSession();
            // LoggedOn stays false until Logon has run.
            Assert.False(session.LoggedOn);
            session.Logon(profileFolder, null, false, true, null, false);
            Assert.True(session.LoggedOn);
        }

        [Fact]
        public void ListsStoresByNumberAndName()
        {
            FTRStores stores = LogOn().Stores;

            // Files are ordered ordinally, so Archive is store 1 and Mailbox is store 2.
            Assert.Equal(2, stores.Count);
            Assert.Equal("Archive", stores[1].Name);
            // A number and a name reach the same store; EntryIDs are built from full file paths,
            // so the two stores never share one.
            Assert.Equal(stores[2].EntryID, stores["Mailbox"].EntryID);
            Assert.NotEqual(stores[1].EntryID, stores[2].EntryID);
            Assert.True(stores[1].Session.LoggedOn);

            // The setter writes through to the wrapped store, so a new read of store 1 sees the
            // new name.
            stores[1].Name = "Renamed";
            Assert.Equal("Renamed", stores[1].Name);
        }

        [Fact]
        public void ReadsExchangeMailboxStore()
        {
            FTRStore store = LogOn().Stores["Mailbox"];
            // _currentObj is the wrapped RDO object; the cast works because the .ost file was
            // loaded as an Exchange mailbox store.
            FTRExchangeMailboxStore mailbox = new FTRExchangeMailboxStore((IRDOExchangeMailboxStore)store._currentObj);

            Assert.Equal("/o=Corp/cn=EXCH01", mailbox.ServerDN);
            // OstPath is a full path, and profileFolder is already absolute, so the two match.
            Assert.Equal(Path.Combine(profileFolder, "Mailbox.ost"), mailbox.OstPath);
            Assert.Equal("exch01", mailbox.ServerName);
            Assert.Equal("15.2", mailbox.ServerVersion);
            Assert.Equal("Mailbox", mailbox.Name);
        }

        [Fact]
        public void UnwrapsStoreAsTrackedChild()
        {
            FTRStores stores = LogOn().Stores;
            FTRStore store = stores[1];

            FTRStore unwrapped = stores.UnwrapStore(store);

            // Unwrapping gives a new wrapper around the same RDO store, and both wrappers are
            // tracked as children of stores in the order they were made.
            Assert.Same(store._currentObj, unwrapped._currentObj);
            Assert.Equal(new BaseFTRObj[] { store, unwrapped }, stores.ChildObjects);
        }

        [Fact]
        public void ReadsOnePropertyOfStore()
        {
            FTRStore store = LogOn().Stores[2];
            FTRMAPIUtils utils = new FTRMAPIUtils();

            // The raw RDO object is passed in, and store 2 is Mailbox.
            Assert.Equal("Mailbox", utils.HrGetOneProp(store._currentObj, PR_DISPLAY_NAME));
            utils.Cleanup();
        }

        [Fact]
        public void SortsTableAndGoesToFirstRow()
        {
            // Position starts at 3 so that GoToFirst visibly resets it to 0.
            MAPITable table = new MAPITable { Position = 3 };
            FTRMAPITable wrapper = new FTRMAPITable(table);

            wrapper.Sort(PR_DISPLAY_NAME, true);
            wrapper.GoToFirst();

            // The wrapper passes the tag through unchanged; Assert.Equal compares the boxed int by
            // value.
            Assert.Equal(PR_DISPLAY_NAME, table.SortProperty);
            Assert.True(table.SortDescending);
            Assert.Equal(0, table.Position);
        }

        [Fact]
        public void DisposesChildrenFirstInOrderAddedEachOnce()
        {
            List<string> disposed = new List<string>();
            // A null RDO object is enough here, because only the child list is used.
            FTRStores parent = new FTRStores(null);
            RecordingWrapper first = new RecordingWrapper("first", disposed);
            first.ChildObjects.AddReturn(new RecordingWrapper("grandchild", disposed));
            parent.ChildObjects.AddReturn(first);
            parent.ChildObjects.AddReturn(new RecordingWrapper("second", disposed));
            // first is added a second time, yet it must be disposed only once.
            parent.ChildObjects.AddReturn(first);

            parent.Dispose();

            // Children are disposed before their parent and in the order added, and the duplicate
            // is skipped: grandchild, then first, then second.
            Assert.Equal(new[] { "grandchild", "first", "second" }, disposed);
        }

        [Fact]
        public void AddReturnHandsBackNonWrapperWithoutTrackingIt()
        {
            List<BaseFTRObj> list = new List<BaseFTRObj>();

            // AddReturn hands back its argument; a string is not a BaseFTRObj, so the list stays
            // empty.
            Assert.Equal("text", list.AddReturn("text"));
            Assert.Empty(list);
        }

        [Fact]
        public void StoreReadTwiceGivesTwoTrackedWrappers()
        {
            FTRSession session = LogOn();
            FTRStores stores = session.Stores;

            // Each indexer read makes a new wrapper, and both are tracked under stores.
            FTRStore one = stores[1];
            FTRStore two = stores[1];

            Assert.NotSame(one, two);
            Assert.Equal(2, stores.ChildObjects.Count);
            // The session tracks only the stores wrapper from its single Stores read.
            Assert.Single(session.ChildObjects);
        }

        private class RecordingWrapper : BaseFTRObj
        {
            private readonly string name;
            private readonly List<string> disposed;

            public RecordingWrapper(string name, List<string> disposed)
            {
                this.name = name;
                this.disposed = disposed;
            }

            public override void Dispose()
            {
                // base.Dispose runs first, so children are recorded before this wrapper's own
                // name, which gives the expected order.
                base.Dispose();
                disposed.Add(name);
            }
        }
    }
}
