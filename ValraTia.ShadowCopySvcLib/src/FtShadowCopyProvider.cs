/*
 * Runs shadow copies of files for WCF callers and tracks each one by the caller's ID in a shared
 * result table. MakeShadowCopy records an incomplete result, copies through one lazily created
 * library object, and then completes the result with a path or an error. Callers poll GetResult
 * and finish with ReleaseShadowCopy. The single service instance takes concurrent calls, so
 * resultLock guards both the table and the lazy creation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ValraTia.ShadowCopySvcLib.Contract;
using SoltaNor.Common.Interfaces;

namespace ValraTia.ShadowCopySvcLib
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class FtShadowCopyProvider : IShadowCopySvc
    {
        private ILogger logger;
        /// <summary>
        /// Although the field is static, the constructor replaces it with an empty table, which
        /// discards any entries held so far.
        /// </summary>
        private static Dictionary<Guid, ShadowResult> resultDictionary;
        private static readonly object resultLock = new object();
        private ForTeam.ShadowCopyLib.ShadowCopy shadowCopy;
        public FtShadowCopyProvider(ILogger logger)
        {
            this.logger = logger;
            resultDictionary = new Dictionary<Guid, ShadowResult>();                                
        }

        public void MakeShadowCopy(string pstFilePath, Guid ID)
        {
            lock (resultLock)
            {
                // Created before copying so that GetResult returns IsComplete false, not null,
                // while the copy runs; a reused ID resets its entry.
                resultDictionary[ID] = new ShadowResult();
            }
            try
            {
                lock (resultLock)
                {
                    if (this.shadowCopy == null)
                    {
                        this.shadowCopy = new ForTeam.ShadowCopyLib.ShadowCopy();
                    }
                }
                // Runs outside the lock so that a long copy does not block polls or other
                // requests.
                string shadowPath = shadowCopy.DoShadowCopy(pstFilePath, ref logger, ID);
                lock (resultLock)
                {
                    resultDictionary[ID].CopiedFilePath = shadowPath;
                    resultDictionary[ID].IsComplete = true;
                }
            }
            catch (Exception ex)
            {
                logger.LogEvent(ex.ToString(), SoltaNor.Common.Data.LogErrorTypes.Error);
                lock (resultLock)
                {
                    // A plain Exception, as the data contract declares: a derived type would fail
                    // to serialize.
                    resultDictionary[ID].Error = new Exception(ex.Message);
                    // A failure still sets IsComplete, so a poller stops waiting and reads Error
                    // instead.
                    resultDictionary[ID].IsComplete = true;
                }
            }
        }

        public void ReleaseShadowCopy(Guid ID)
        {
            if (shadowCopy != null) { this.shadowCopy.ReleaseShadowCopy(ID); }
            lock (resultLock)
            {
                // Afterwards GetResult returns null for this ID; removing an unknown ID does
                // nothing.
                resultDictionary.Remove(ID);
            }
        }

        public ShadowResult GetResult(Guid ID)
        {
            ShadowResult result = null;
            lock (resultLock)
            {
                // Null means no copy was started under this ID, or it was already released.
                if (resultDictionary.ContainsKey(ID)) { result = resultDictionary[ID]; }
            }

            return result;
        }

    }

    [System.Runtime.Serialization.DataContract]
    public class ShadowResult
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsComplete { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CopiedFilePath { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Exception Error { get; set; }
    }
}
