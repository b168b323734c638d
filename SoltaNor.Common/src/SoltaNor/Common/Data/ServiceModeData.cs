/*
 * Describes the service's licensing mode with its expiry date and activation details. Only Mode,
 * ExpirationDate and ActivatedLicensesCount are data members, so the other two values are not
 * carried by the data contract serializer.
 */
using System;
using System.Runtime.Serialization;

namespace SoltaNor.Common.Data
{
    [DataContract]
    public class ServiceModeData
    {
        /// <summary>
        /// The default is an activated service with DateTime.MinValue as its expiry date.
        /// </summary>
        public ServiceModeData()
        {
            ExpirationDate = DateTime.MinValue;
            Mode = Enums.ServiceMode.Activated;
        }

        public ServiceModeData(Enums.ServiceMode mode, DateTime expirationDate)
        {
            ExpirationDate = expirationDate;
            Mode = mode;
        }

        public ServiceModeData(Enums.ServiceMode mode, DateTime expirationDate, int activatedLicensesCount, string activatedForMachine)
        {
            ExpirationDate = expirationDate;
            Mode = mode;
            ActivatedLicensesCount = activatedLicensesCount;
            ActivatedForMachine = activatedForMachine;
        }

        [DataMember]
        public Enums.ServiceMode Mode { get; private set; }

        [DataMember]
        public DateTime ExpirationDate { get; private set; }

        [DataMember]
        public int ActivatedLicensesCount { get; private set; }

        /// <summary>
        /// This property has no DataMember attribute, so it is empty after the object crosses a
        /// data contract boundary.
        /// </summary>
        public string ActivatedForMachine { get; private set; }

        /// <summary>
        /// The number of connection validations on in the queue
        /// </summary>
        public int PendingConnectionValidations { get; set; }

        /// <summary>
        /// Changes only the mode and keeps the expiry date and counts as they are.
        /// </summary>
        public void SetTrialIsOver()
        {
            this.Mode = Enums.ServiceMode.TrialOver;
        }
    }
}
