/*
 * Holds optional web client settings for XML serialization; every value may be absent. Each
 * property has a matching ShouldSerialize method, which XmlSerializer calls to leave out unset
 * values. As a result, a written file holds only the settings that were actually given, and a
 * missing element reads back as null.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SoltaNor.Common.SpbClient.Data
{
    /// <summary>
    /// This object is used to configure web client settings
    /// </summary>
    [Serializable]
    public class WebClientSettings
    {
        /// <summary>
        /// Only this element is written namespace-qualified; the others use the unqualified form.
        /// </summary>
        [XmlElement("WebServerHost", Form = XmlSchemaForm.Qualified)]
        public string WebServerHost { get; set; }

        /// <summary>
        /// An empty string counts as unset, just like null.
        /// </summary>
        public bool ShouldSerializeWebServerHost() { return !String.IsNullOrEmpty(WebServerHost); }

        [XmlElement("InitialRequestDelayInMinutes", Form = XmlSchemaForm.Unqualified)]
        public int? InitialRequestDelayInMinutes { get; set; }

        public bool ShouldSerializeInitialRequestDelayInMinutes() { return InitialRequestDelayInMinutes.HasValue; }

        [XmlElement("RetryCountOnFail", Form = XmlSchemaForm.Unqualified)]
        public int? RetryCountOnFail { get; set; }

        public bool ShouldSerializeRetryCountOnFail() { return RetryCountOnFail.HasValue; }

        [XmlElement("RetryIntervalInMinutes", Form = XmlSchemaForm.Unqualified)]
        public int? RetryIntervalInMinutes { get; set; }

        public bool ShouldSerializeRetryIntervalInMinutes() { return RetryIntervalInMinutes.HasValue; }

        [XmlElement("TotalAllowedRequestCountPerRunetime", Form = XmlSchemaForm.Unqualified)]
        public int? TotalAllowedRequestCountPerRunetime { get; set; }

        public bool ShouldSerializeTotalAllowedRequestCountPerRunetime() { return TotalAllowedRequestCountPerRunetime.HasValue; }

        /// <summary>
        /// Like the other counters, it is written only when it has a value.
        /// </summary>
        [XmlElement("RestoreDefaultsAfterMinutes", Form = XmlSchemaForm.Unqualified)]
        public int? RestoreDefaultsAfterMinutes { get; set; }

        public bool ShouldSerializeRestoreDefaultsAfterMinutes() { return RestoreDefaultsAfterMinutes.HasValue; }

        [XmlElement("AppendRequestsIntoQueue", Form = XmlSchemaForm.Unqualified)]
        public bool? AppendRequestsIntoQueue { get; set; }

        public bool ShouldSerializeAppendRequestsIntoQueue() { return AppendRequestsIntoQueue.HasValue; }

        [XmlElement("MaxQueueLength", Form = XmlSchemaForm.Unqualified)]
        public int? MaxQueueLength { get; set; }

        public bool ShouldSerializeMaxQueueLength() { return MaxQueueLength.HasValue; }

        [XmlElement("AlwaysGenerateUniqueReport", Form = XmlSchemaForm.Unqualified)]
        public bool? AlwaysGenerateUniqueReport { get; set; }

        public bool ShouldSerializeAlwaysGenerateUniqueReport() { return AlwaysGenerateUniqueReport.HasValue; }
    }
}
