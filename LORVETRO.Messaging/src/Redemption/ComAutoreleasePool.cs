/*
 * Holds COM objects and releases each one through Marshal.ReleaseComObject when the pool is
 * disposed. Add registers an object and returns it cast to the caller's type. A release failure is
 * logged as critical rather than thrown, so disposal goes on to the remaining objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CommonHelper = Logger.CommonHelper;
using MainData.Enums;

namespace LORVETRO.Messaging.Redemption
{
    public sealed class ComAutoreleasePool : IDisposable
    {
        private readonly Stack<object> comObjects = new Stack<object>();

        public static void ReleaseComObject(object comObject)
        {
            try
            {
                Marshal.ReleaseComObject(comObject);
            }
            catch (Exception ex)
            {
                CommonHelper.Logger.Log(string.Format("[RedemptionObjects][ReleaseComObject] {0}", ex), LogErrorTypes.Critical);
            }
        }

        public void Dispose()
        {
            // Stack enumeration runs newest first, so objects are released in reverse order of
            // registration.
            foreach (var comObject in comObjects)
            {
                ReleaseComObject(comObject);
            }
            comObjects.Clear();
        }

        public T Add<T>(object comObject) where T : class
        {
            // A null argument is returned as null and is never pushed.
            if (comObject == null) return null;

            comObjects.Push(comObject);
            // The object is pushed before the cast, so it is still released on disposal even if
            // the cast throws InvalidCastException.
            return ((T)comObject);
        }
    }
}
