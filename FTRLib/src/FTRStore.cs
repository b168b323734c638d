/*
 * Wraps Redemption stores in three levels that match the generic, Exchange and Exchange mailbox
 * store interfaces. Each level keeps its own typed field, which hides the field above it, and
 * reads its extra properties through that field. Dispose chains up through base.Dispose, so
 * children are disposed first. Each level then releases its own field, starting at FTRStore and
 * ending at the most derived class.
 */
using Redemption;
using RDOLeader;
using System;
using System.Runtime.InteropServices;

namespace FTRLib
{
    public class FTRStore : BaseFTRObj
    {
        public IRDOStore _currentObj;

        public FTRStore(IRDOStore store)
        {
            _currentObj = store;
        }

        public FTRSession Session
        {
            get
            {
                // The new FTRSession is not added to ChildObjects, so the caller owns it and must
                // dispose it.
                return new FTRSession((IRDOSession)_currentObj.Session);
            }
        }

        public String Name
        {
            get
            {
                return _currentObj.Name;
            }
            set
            {
                _currentObj.Name = value;
            }
        }

        public String EntryID
        {
            get
            {
                return _currentObj.EntryID;
            }
        }

        #region IDisposable Метод

        /// <summary>
        /// Освобождает неуправляемые ресурсы
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (_currentObj != null)
            {
                Marshal.FinalReleaseComObject(_currentObj);
                _currentObj = null;
            }
        }

        #endregion IDisposable Метод
    }


    public class FTRExchangeStore : FTRStore
    {
        /// <summary>
        /// Hides the base _currentObj. Code that holds an FTRStore-typed reference still reaches
        /// the base field, and that is the field FTRStores.UnwrapStore reads.
        /// </summary>
        private IRDOExchangeStore _currentObj;

        public FTRExchangeStore(IRDOExchangeStore store)
            : base(store)
        {
            _currentObj = store;
        }


        public String ServerDN
        {
            get
            {
                return _currentObj.ServerDN;
            }
        }

        #region IDisposable Метод

        /// <summary>
        /// Освобождает неуправляемые ресурсы
        /// </summary>
        public override void Dispose()
        {
            // base.Dispose releases the IRDOStore field first; this level then releases its
            // IRDOExchangeStore field.
            base.Dispose();
            if (_currentObj != null)
            {
                Marshal.FinalReleaseComObject(_currentObj);
                _currentObj = null;
            }
        }

        #endregion IDisposable Метод
    }


    public class FTRExchangeMailboxStore : FTRExchangeStore
    {
        /// <summary>
        /// Hides both inherited _currentObj fields, so the mailbox properties are read without a
        /// cast.
        /// </summary>
        private IRDOExchangeMailboxStore _currentObj;

        public FTRExchangeMailboxStore(IRDOExchangeMailboxStore store)
            : base(store)
        {
            _currentObj = store;
        }

        public String OstPath
        {
            get
            {
                return _currentObj.OstPath;
            }
        }

        public String ServerName
        {
            get
            {
                return _currentObj.ServerName;
            }
        }

        public String ServerVersion
        {
            get
            {
                return _currentObj.ServerVersion;
            }
        }

        #region IDisposable Метод

        /// <summary>
        /// Освобождает неуправляемые ресурсы
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (_currentObj != null)
            {
                Marshal.FinalReleaseComObject(_currentObj);
                _currentObj = null;
            }
        }

        #endregion IDisposable Метод
    }
}
