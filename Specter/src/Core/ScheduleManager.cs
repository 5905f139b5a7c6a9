using System;
using System.Collections.Generic;
using Specter.DAL;
using Specter.Entities;

namespace Specter.Core
{
    [CLSCompliant(false)]
    public class ScheduleManager
    {
        public ScheduleManager()
        {
        }

        public static List<Schedule> GetSchedules()
        {
            return ScheduleDAL.GetSchedules();
        }

        public static List<Schedule> GetMorphedSchedules()
        {
            return MorphSchedules(ScheduleDAL.GetSchedules());
        }

        private static List<Schedule> MorphSchedules(List<Schedule> schedules)
        {
            //CQ:5422835 Munge the Schedule
            List<Schedule> alteredSchedule = new List<Schedule>();
            foreach (Schedule schedule in schedules)
            {
                // Multi-week schedules are stored as one row per week; only week 1 is kept and
                // renamed to stand for the whole span.
                if (schedule.ScheduleID.Contains("(week 1 of"))
                {
                    string[] tokens = schedule.ScheduleID.Split('(');
                    // For "Night (week 1 of 3)" the split on space and ')' ends with "3" and an
                    // empty string, so the second-to-last part is the week count, giving "Night
                    // (spans 3 weeks)".
                    string[] parts = schedule.ScheduleID.Split(' ', ')');
                    string modifiedSchedID = tokens[0].Trim() + " (spans " + parts[parts.Length - 2] + " weeks)";
                    // The original id is kept so callers can still map back to the stored row.
                    alteredSchedule.Add(new Schedule(schedule.ScheduleID, modifiedSchedID));
                }
                else if (schedule.ScheduleID.Contains("(week") == false)
                {
                    alteredSchedule.Add(schedule);
                }
            }

            return alteredSchedule;
        }
    }
}
