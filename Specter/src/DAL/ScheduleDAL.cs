/*
 * Reads schedule rows through a lazily created shared table adapter and turns each row into a
 * Schedule entity. The DataObject attributes mark GetSchedules as the default select method for
 * data-source controls bound to this class.
 */
using System;
using System.Collections.Generic;
using Specter.Entities;
using SpecterDBTableAdapters;

namespace Specter.DAL
{
    [System.ComponentModel.DataObject]
    [CLSCompliant(false)]
    public class ScheduleDAL
    {
        static TAScheduleTableAdapter _tASchedule = null;
        protected static TAScheduleTableAdapter TASchedule
        {
            get
            {
                // The adapter is built on the first access and then reused by every later call.
                if (_tASchedule == null)
                {
                    _tASchedule = new TAScheduleTableAdapter();
                }
                return _tASchedule;
            }
        }

        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, true)]
        public static List<Schedule> GetSchedules()
        {
            return ConvertToList(TASchedule.GetSchedule());
        }

        private static List<Schedule> ConvertToList(SpecterDB.TAScheduleDataTable schedules)
        {
            List<Schedule> _schedules = new List<Schedule>();
            foreach (SpecterDB.TAScheduleRow taSchedRow in schedules.Rows)
            {
                // The szSchedule text fills both constructor arguments. ScheduleManager builds a
                // new Schedule with a different second argument when it rewrites week-spanning
                // names.
                _schedules.Add(new Schedule(taSchedRow.szSchedule, taSchedRow.szSchedule));
            }
            return _schedules;
        }

    }
}
