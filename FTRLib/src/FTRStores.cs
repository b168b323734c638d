/*
 * Wraps a Redemption store collection and returns each store as an FTRStore registered in
 * ChildObjects. Disposing the collection therefore disposes those stores before it releases the
 * collection itself.
 */
using Redemption;
using RDOLeader;
using System;
using System.Runtime.InteropServices;

namespace FTRLib
{
    public class FTRStores : BaseFTRObj
    {
        private RDOStores _currentObj;

        public FTRStores(RDOStores stores)
        {
            _currentObj = stores;
        }

        public FTRStore this[Object Index]
        {
            get
            {
                // Always wraps the item as a plain FTRStore, even when it is an Exchange store,
                // and each read adds a new child.
                return (FTRStore)ChildObjects.AddReturn(new FTRStore(_currentObj[Index]));
            }
        }

        public int Count
        {
            get
            {
                return _currentObj.Count;
            }
        }

        public FTRStore UnwrapStore(FTRStore Store)
        {
            // Store._currentObj is cast to RDOStore, and a store object that does not support that
            // type throws InvalidCastException.
            return (FTRStore)ChildObjects.AddReturn(new FTRStore(_currentObj.UnwrapStore((RDOStore)Store._currentObj)));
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
