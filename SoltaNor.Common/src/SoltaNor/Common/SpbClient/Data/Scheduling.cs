/*
 * Holds a backup schedule in a shape XmlSerializer reads and writes: a type, an interval, a list
 * of times, a comma-separated day list, a day of month and a retry flag for missed runs. The
 * ShouldSerialize methods drop nullable elements that have no value. The Get helpers clamp stored
 * values into fixed ranges and fall back to 1 or a default time, and the Set helpers write values
 * back in their serialized form. Equality compares every field and matches times regardless of
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using SoltaNor.Common.SpbClient.Data.Enums;

namespace SoltaNor.Common.SpbClient.Data
{
    [Serializable]
    public class Scheduling : IEquatable<Scheduling>
    {
        private int? _every;

        [XmlAttribute("type")]
        public ScheduleType Type { get; set; }

        [XmlElement("Every", Form = XmlSchemaForm.Unqualified)]
        public int? Every
        {
            get { return _every; }
            // Zero or negative values are stored as 240 and null stays null: setting -3 stores
            // 240, setting 5 stores 5.
            set { _every = value != null && value <= 0 ? 240 : value; }
        }

        public bool ShouldSerializeEvery()
        {
            return Every.HasValue;
        }

        [XmlElement("Time", Form = XmlSchemaForm.Unqualified)]
        public List<time> Times { get; set; }

        [XmlElement("Days", Form = XmlSchemaForm.Unqualified)]
        public string Days { get; set; }

        [XmlElement("MonthDay", Form = XmlSchemaForm.Unqualified)]
        public int? MonthDay { get; set; }

        public bool ShouldSerializeMonthDay()
        {
            return MonthDay.HasValue;
        }

        [XmlElement("AttemptBackupWhenMissed", Form = XmlSchemaForm.Unqualified)]
        public bool? AttemptBackupWhenMissed { get; set; }

        public bool ShouldSerializeAttemptBackupWhenMissed()
        {
            return AttemptBackupWhenMissed.HasValue;
        }

        public Scheduling()
        {
            Times = new List<time>();
        }

        public Scheduling(Scheduling scheduling)
        {
            Type = scheduling.Type;
            Every = scheduling.Every;
            Days = scheduling.Days;
            MonthDay = scheduling.MonthDay;
            AttemptBackupWhenMissed = scheduling.AttemptBackupWhenMissed;
            // The list and each of its entries are new objects built from the source entries, so
            // adding or removing entries on the copy leaves the source's list unchanged; a null
            // list stays null.
            Times = scheduling.Times == null ? null : new List<time>(scheduling.Times.Select(x => new time(x)));
        }

        public int GetMonthDay()
        {
            // Days outside 1..31 fall back to 1, so MonthDay 0, 35 or null all give 1.
            if (MonthDay != null && MonthDay > 0 && MonthDay < 32)
            {
                return (int)MonthDay;
            }
            return 1;
        }

        public int GetWeeklyEvery()
        {
            // The weekly interval is kept only within 1..9; a 0 set earlier was stored by the
            // Every setter as 240 and is read here as 1.
            if (Every != null && Every > 0 && Every < 10)
            {
                return (int)Every;
            }
            return 1;
        }

        public int GetDailyEvery()
        {
            // The daily interval is kept only within 1..99; anything else gives 1.
            if (Every != null && Every > 0 && Every < 100)
            {
                return (int)Every;
            }
            return 1;
        }

        public DateTime GetMonthlyTime(string def = "")
        {
            // With a null or empty list this returns default(DateTime); def is handed to the first
            // entry's GetTime.
            if (Times != null)
            {
                if (Times.Count > 0)
                {
                    return Times[0].GetTime(def);
                }
            }
            return default(DateTime);
        }

        public void SetMonthlyTime(DateTime dateTime)
        {
            if (Times == null) Times = new List<time>();
            time monthlyTime = new time();
            monthlyTime.Selected = true;
            monthlyTime.SetTime(dateTime);
            // Replaces earlier entries, since GetMonthlyTime reads only the first one.
            Times.Clear();
            Times.Add(monthlyTime);
        }

        public Days GetDays()
        {
            if (!string.IsNullOrEmpty(Days))
            {
                // The string is split on commas with empty pieces dropped, and each piece is
                // trimmed; IsDefined matches names case-sensitively, so unknown or differently
                // cased names are skipped rather than throwing.
                List<string> days = new List<string>(Days.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries));
                if (days.Count > 0)
                {
                    Days day = Enums.Days.None;
                    foreach (string d in days)
                    {
                        if (Enum.IsDefined(typeof(Days), d.Trim()))
                        {
                            day |= (Days)Enum.Parse(typeof(Days), d.Trim(), true);
                        }
                    }
                    return day & ~Enums.Days.None; //исключить значение None из ответа
                }
            }
            return Enums.Days.None;
        }

        public void SetDays(Days days)
        {
            List<string> list = new List<string>();
            // Lists each defined Days value except None whose bits are all set in days, joined
            // with ", " so that GetDays can split and trim them back.
            foreach (Days d in Enum.GetValues(typeof(Days)))
            {
                if (d == Enums.Days.None) continue;
                if ((days & d) == d)
                {
                    list.Add(d.ToString());
                }
            }
            Days = string.Join(", ", list.ToArray());
        }
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            return Equals((Scheduling) obj);
        }

        public override int GetHashCode()
        {
            // Equals always compares Type, so equal instances hash alike.
            return Type.GetHashCode();
        }

        public bool Equals(Scheduling other)
        {
            if (Days != other.Days) return false;
            if (Every != other.Every) return false;
            if (MonthDay != other.MonthDay) return false;
            if (Type != other.Type) return false;
            if (AttemptBackupWhenMissed != other.AttemptBackupWhenMissed) return false;
            // Times are compared as a set: the counts must match, and each entry needs one in
            // other with the same Selected flag and Time, so order does not matter.
            if (Times != null && other.Times != null)
            {
                if (Times.Count != other.Times.Count) return false;
                return Times.All(time => other.Times.Find(t => t.Selected == time.Selected && t.Time.Equals(time.Time)) != null);
            }
            else
            {
                // If exactly one list is null the two are unequal; if both are null they count as
                // equal.
                if (Times != null ^ other.Times != null)
                {
                    return false;
                }
            }
            return true;
        }

        public void SetDefaultTimes()
        {
            // Only Daily and Weekly schedules get the three selected default times 8:30, 13:00 and
            // 17:00, replacing any existing list; other types keep Times as it is. DateTime.Parse
            // places these times on today's date.
            if (Type == ScheduleType.Daily || Type == ScheduleType.Weekly)
            {
                Times = new List<time>() { new time(), new time(), new time() };
                Times[0].SetTime(DateTime.Parse("8:30:00"));
                Times[0].Selected = true;

                Times[1].SetTime(DateTime.Parse("13:00:00"));
                Times[1].Selected = true;

                Times[2].SetTime(DateTime.Parse("17:00:00"));
                Times[2].Selected = true;
            }
        }
    }
}
