/*
 * Groups the rows of one named table into created, read, updated and deleted lists so they can
 * travel together as one serializable unit.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SoltaNor.Common.Data
{
    [DataContract]
    public class DbTable
    {
        [DataMember]
        public DbTableName Name { get; private set; }
        [DataMember]
        public List<DbRow> CreatedRows { get; private set; }
        [DataMember]
        public List<DbRow> ReadRows { get; private set; }
        [DataMember]
        public List<DbRow> UpdatedRows { get; private set; }
        [DataMember]
        public List<DbRow> DeletedRows { get; private set; }
        
        /// <summary>
        /// All four lists start empty and their setters are private, so callers add rows to these
        /// lists rather than replace them.
        /// </summary>
        public DbTable(DbTableName name)
        {
            Name = name;
            CreatedRows = new List<DbRow>();
            ReadRows = new List<DbRow>();
            UpdatedRows = new List<DbRow>();
            DeletedRows = new List<DbRow>();
        }
    }
}
