using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using SoltaNor.Common.SpbClient.Data.Enums;
using System.Xml;

namespace SoltaNor.Common.SpbClient.Data
{
	/// <summary>
	///		A generic connection class to hold all the connection information extracted from the profile
	/// </summary>
	/// <remarks> 
	///		Used for deserializing an array of connectiosn from profile file
	/// </remarks>
	[Serializable]
	public class Connection : IEquatable<Connection>
	{

		#region XML Properties

										/// <summary>
										/// Written as the "type" attribute of the Connection
										/// element; it is compared in Equals and decides whether
										/// IPRange is compared at all.
										/// </summary>
										[XmlAttribute("type")]
										public ConnectionType Type { get; set; }

										[XmlElement("IPRange")]
										public List<string> IPRange { get; set; }
										/// <summary>
										/// XmlSerializer calls ShouldSerializeX by name, so a null
										/// or empty list writes no IPRange elements at all.
										/// </summary>
										public bool ShouldSerializeIPRange() { return (IPRange != null && IPRange.Count > 0); }
		  
										[XmlElement("RunConnectionTest")]
										public bool? RunConnectionTest { get; set; }
										/// <summary>
										/// The nullable options below write an element only when
										/// they hold a value, so an unset option stays absent from
										/// the file.
										/// </summary>
										public bool ShouldSerializeRunConnectionTest() { return (RunConnectionTest.HasValue); }
									  
										[XmlElement("UsagePercentMaxValue")]
										public int? UsagePercentMaxValue { get; set; }
										public bool ShouldSerializeUsagePercentMaxValue() { return (UsagePercentMaxValue.HasValue); }

										[XmlElement("PingMaxValue")]
										public int? PingMaxValue { get; set; }
										public bool ShouldSerializePingMaxValue() { return (PingMaxValue.HasValue); }
		 
										[XmlElement("BackupSizeThreshold")]
										public int? BackupSizeThreshold { get; set; }
										public bool ShouldSerializeBackupSizeThreshold() { return (BackupSizeThreshold.HasValue); }
		 
										[XmlElement("EstTimeMaxValueBelowThreshold")]
										public int? EstTimeMaxValueBelowThreshold { get; set; }
										public bool ShouldSerializeEstTimeMaxValueBelowThreshold() { return (EstTimeMaxValueBelowThreshold.HasValue); }
		 
										[XmlElement("EstTimeMaxValueOverThreshold")]
										public int? EstTimeMaxValueOverThreshold { get; set; }
										public bool ShouldSerializeEstTimeMaxValueOverThreshold() { return (EstTimeMaxValueOverThreshold.HasValue); }
		 
										[XmlElement("SkipBackup")]
										public SkipBackup? SkipBackup { get; set; }
										public bool ShouldSerializeSkipBackup() { return (SkipBackup.HasValue); }

										[XmlElement("RetryTimes")]
										public int? RetryTimes { get; set; }
										public bool ShouldSerializeRetryTimes() { return (RetryTimes.HasValue); }
  
										[XmlElement("RetryInterval")]
										public int? RetryInterval { get; set; }
										public bool ShouldSerializeRetryInterval() { return (RetryInterval.HasValue); }
		#endregion

		/// <summary>
		///		Does a deep clone of a connection object
		/// </summary>
		/// <returns>the cdeep clone of a connection object</returns>
		public Connection DeepClone() 
		{
			// MemberwiseClone copies the value-type and nullable options; only the list is shared
			// and needs copying.
			Connection clone = (Connection)this.MemberwiseClone();

			// A null IPRange stays null in the clone, which keeps Equals seeing the same null
			// state on both objects.
			if (this.IPRange != null)
				clone.IPRange = new List<string>(this.IPRange);

			return clone;
		}

		/// <summary>
		///		Checks whether the connection object itself should be serialzed
		/// </summary>
		/// <returns>true if the connection object should be serialized, false otherwise</returns>
        public bool ShouldSerialize()
        {
            // Type is not checked here, so a connection that only sets its type reports nothing to
            // serialize.
            if (this.RunConnectionTest.HasValue) return true;
            if (this.UsagePercentMaxValue.HasValue) return true;
            if (this.PingMaxValue.HasValue) return true;
            if (this.BackupSizeThreshold.HasValue) return true;
            if (this.EstTimeMaxValueBelowThreshold.HasValue) return true;
            if (this.EstTimeMaxValueOverThreshold.HasValue) return true;
            if (this.SkipBackup.HasValue) return true;
            if (this.RetryTimes.HasValue) return true;
			if (this.RetryInterval.HasValue) return true;
            // An empty IPRange list counts the same as no list.
            if (this.IPRange != null && this.IPRange.Count > 0) return true;

            return false;
        }

		/// <summary>
		///		Function to override the equals method of the base class
		/// </summary>
		/// <param name="obj">object to be compared with the connection object</param>
		/// <returns>true if the two objects are equal, false otherwise</returns>
		public override bool Equals(object obj)
		{
			// An exact type match is required, so a subclass instance never equals a Connection
			// here.
			if (obj == null || GetType() != obj.GetType()) 
			{
				return false;
			}

			return Equals((Connection)obj);
		}

		/// <summary>
		///		Function to override the hash code function
		/// </summary>
		/// <returns>the hash code of the connection's type</returns>
		public override int GetHashCode()
		{
			// Equals always compares Type, so equal connections hash alike.
			return Type.GetHashCode();
		}

		/// <summary>
		///		Functon that compares two connection objects
		/// </summary>
		/// <param name="other">the connection object to be compared to</param>
		/// <returns>true if the two connection objects are identical, false otherwise</returns>
		public bool Equals(Connection other)
		{
			// Other is dereferenced without a null check, so a null argument throws.
			if (Type != other.Type)
				return false;
			if(BackupSizeThreshold != other.BackupSizeThreshold)
				return false;
			if( EstTimeMaxValueBelowThreshold != other.EstTimeMaxValueBelowThreshold)
				return false;
			if(EstTimeMaxValueOverThreshold != other.EstTimeMaxValueOverThreshold)
				return false;
			if(PingMaxValue != other.PingMaxValue)
				return false;
			if(RetryTimes != other.RetryTimes)
				return false;
			if(RetryInterval != other.RetryInterval)
				return false;
			if(RunConnectionTest != other.RunConnectionTest)
				return false;
			if (SkipBackup != other.SkipBackup)
				return false;
			if(UsagePercentMaxValue != other.UsagePercentMaxValue)
				return false;

			// IP ranges are compared only for IPRANGE connections; for other types the lists are
			// ignored.
			if (Type == ConnectionType.IPRANGE)
			{
				if (IPRange != null && other.IPRange != null)
				{
					// Lists of equal length with every entry found in the other count as equal, in
					// any order. Example: [a, a, b] and [a, b, b] also match because duplicates
					// are not counted.
					if (IPRange.Count != other.IPRange.Count)
						return false;

					// Find returns null for a missing string, so a null entry in this list never
					// matches.
					return (IPRange.All(ip => other.IPRange.Find(i => i == ip) != null));
				}
				else if (IPRange == null ^ other.IPRange == null)
					return false;
			}
			return true;
		}


	}
}
