/*
 * Wraps a Redemption RDO session that is either taken from STATaskSheduler or passed in by the
 * caller, and forwards logon and state queries to it. Store collections read from it are wrapped
 * and registered as children. Disposing the session therefore disposes those wrappers first and
 * then makes the final COM release of the session.
 */
using Redemption;
using RDOLeader;
using System;
using System.Runtime.InteropServices;

namespace FTRLib
{
    public class FTRSession : BaseFTRObj
    {
        public IRDOSession _currentObj = null;

        /// <summary>
        /// Сеанс для вызывающего потока
        /// </summary>
        public FTRSession()
        {
            _currentObj = STATaskSheduler.GetNewSession;
        }

        /// <summary>
        /// Обертка вокруг созданного ранее объекта IRDOSession
        /// </summary>
        public FTRSession(IRDOSession session)
        {
            // The wrapper takes over this reference: its Dispose makes the final release, and
            // after that the RCW can no longer be used.
            _currentObj = session;
        }

        public void Logon(
            Object profileName,
            Object password,
            Object showDialog,
            Object newSession,
            Object parentWindowHandle,
            Object noMail)
        {
            _currentObj.Logon(profileName, password, showDialog, newSession, parentWindowHandle, noMail);
        }

        public void Logoff()
        {
        }

        public Boolean LoggedOn
        {
            get
            {
                return _currentObj.LoggedOn;
            }
        }

        public FTRStores Stores
        {
            get
            {
                // Each read creates a new FTRStores and adds it to ChildObjects. Because the
                // duplicate check sees a new instance every time, each access adds another child,
                // and it stays until Dispose.
                return (FTRStores)ChildObjects.AddReturn(new FTRStores(_currentObj.Stores));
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
                try
                {
                }
                finally
                {
                    // A thread abort waits for a finally block, so the release is not cut off halfway.
                    Marshal.FinalReleaseComObject(_currentObj);
                    _currentObj = null;
                }
            }
        }

        #endregion IDisposable Метод
    }
}
