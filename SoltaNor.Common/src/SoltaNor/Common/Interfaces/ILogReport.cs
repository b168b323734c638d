/*
 * Declares one backup log report: its time, status, size and item counts, each marked as a data
 * contract member.
 */
using System;
using SoltaNor.Common.Data;
using SoltaNor.Common.Data.Enums;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SoltaNor.Common.Interfaces
{
    /// <summary>
    /// Defines Log Report properies
    /// </summary>
    public interface ILogReport
    {
        [DataMember] DateTime ReportTime { get; set; }
        [DataMember] ClientStatus BackupStatus { get; set; }
        [DataMember] Int64 BackupSize { get; set; }
        [DataMember] Int32 FilesTotal { get; set; }
        [DataMember] Int32 NewItems { get; set; }
        [DataMember] Int32 ModifiedItems { get; set; }
        [DataMember] Int32 DeletedItems { get; set; }
        /// <summary>
        /// XmlIgnore leaves Duration out of XML serialization, while it stays a data contract
        /// member.
        /// </summary>
        [DataMember] [XmlIgnore] TimeSpan Duration { get; set; }
    }
}
