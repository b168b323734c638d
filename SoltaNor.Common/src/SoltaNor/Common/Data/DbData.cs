/*
 * Declares two data-contract enums, one for member kinds and one for table names, whose values
 * serialize by name through their EnumMember attributes.
 */
using System;
using System.Runtime.Serialization;

namespace SoltaNor.Common.Data {
    [DataContract]
    public enum MemberType {
        [EnumMember]
        Method,
        [EnumMember]
        Property,
        [EnumMember]
        Type,
        [EnumMember]
        ClassDeepCompare
    }

    [DataContract]
    public enum DbTableName {
        [EnumMember]
        MonitoringData,
        [EnumMember]
        ReportsData
    }
}
