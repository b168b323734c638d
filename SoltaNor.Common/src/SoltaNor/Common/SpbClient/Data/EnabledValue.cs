/*
 * Wraps an integer setting with an on/off flag, written to XML as element text plus an "enabled"
 * attribute; instances can be copied, and two compare equal when both flag and number match.
 */
using System;
using System.Xml.Serialization;

namespace SoltaNor.Common.SpbClient.Data
{
    [Serializable]
    public class EnabledValue
    {
        public EnabledValue() { }
        public EnabledValue(EnabledValue enabledValue)
        {
            Enabled = enabledValue.Enabled;
            Value = enabledValue.Value;
        }

        [XmlAttribute("enabled")]
        public bool Enabled { get; set; }

        [XmlText]
        public int Value { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (obj.GetType() != typeof(EnabledValue)) { return false; }
            return (((EnabledValue)obj).Enabled == this.Enabled) && (((EnabledValue)obj).Value == this.Value);
        }
        
        public override int GetHashCode()
        {
            // Computed as (flag hash × 397) XOR Value: Enabled true with Value 5 gives 397 ^ 5 =
            // 392.
            return this.Enabled.GetHashCode() * 397 ^ this.Value;
        }
    }
}
