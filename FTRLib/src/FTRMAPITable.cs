/*
 * Wraps a Redemption MAPITable, forwarding sort and positioning calls to it, and on Dispose makes
 * the final COM release after any child wrappers are disposed.
 */
using Redemption;
using RDOLeader;
using System;
using System.Runtime.InteropServices;

namespace FTRLib
{
    public class FTRMAPITable : BaseFTRObj
    {
        private MAPITable _currentObj;

        public FTRMAPITable(Redemption.MAPITable mapiTable)
        {
            _currentObj = mapiTable;
        }

        public void Sort(Object Property, Object Descending)
        {
            _currentObj.Sort(Property, Descending);
        }

        public void GoToFirst()
        {
            _currentObj.GoToFirst();
        }

        public override void Dispose()
        {
            base.Dispose();
            // Dispose sets the field to null, so a second call skips the release, and later calls
            // have no table to forward to.
            if (_currentObj != null)
            {
                Marshal.FinalReleaseComObject(_currentObj);
                _currentObj = null;
            }
        }
    }
}
