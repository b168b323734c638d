/*
 * WCF contract in which callers start a copy under their own ID without waiting, then poll its
 * result and release it.
 */
using System;
using System.ServiceModel;

namespace ValraTia.ShadowCopySvcLib.Contract
{
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IShadowCopySvc
    {
        [OperationContract(IsOneWay = true)]
        void MakeShadowCopy(string pstFilePath, Guid ID);

        [OperationContract]
        void ReleaseShadowCopy(Guid ID);

        [OperationContract]
        ShadowResult GetResult(Guid ID);
    }
}
