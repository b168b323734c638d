/*
 * Wraps a Redemption MAPIUtils object taken from STATaskSheduler and passes property reads and
 * cleanup through to it. Dispose works in a fixed order: children first, then Cleanup, then the
 * final COM release.
 */
using Redemption;
using RDOLeader;
using System;
using System.Runtime.InteropServices;

namespace FTRLib
{
    /// <summary>
    /// Класс-оболочка для объектов Redemption.MAPIUtils
    /// </summary>
    public class FTRMAPIUtils : BaseFTRObj
    {
        /// <summary>
        /// обертываемый объект Redemption.MAPIUtils
        /// </summary>
        private MAPIUtils _currentObj;

        public FTRMAPIUtils()
        {
            _currentObj = STATaskSheduler.GetNewMapiUtils;
        }

        public Object HrGetOneProp(Object MAPIProp, Int32 PropTag)
        {
            return _currentObj.HrGetOneProp(MAPIProp, PropTag);
        }

        public void Cleanup()
        {
            _currentObj.Cleanup();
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
                // Cleanup must run while the COM object is still alive, because after
                // FinalReleaseComObject the reference can no longer be used.
                this._currentObj.Cleanup();
                Marshal.FinalReleaseComObject(_currentObj);
                _currentObj = null;
            }
        }


        #endregion IDisposable Метод
    }
}
