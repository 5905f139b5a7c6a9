using System;
using System.Collections.Generic;
using System.ComponentModel;
using Specter.Entities;
using SpecterDBTableAdapters;
using SpecterDB;

namespace Specter.DAL
{
    /// <summary>
    /// DAL Interface for Group functionality
    /// </summary>
    [CLSCompliant(false)]
    [DataObject]
    public class GroupDAL
    {
        private static TAGroupTableAdapter _taGroup;
        /// <summary>
        /// Gets the TableAdapter for Group
        /// </summary>
        protected static TAGroupTableAdapter TAGroup
        {
            get
            {
                if (_taGroup == null)
                {
                    // Created on first use and then shared by every static call in this class.
                    _taGroup = new TAGroupTableAdapter();
                }
                return _taGroup;
            }
        }
        /// <summary>
        /// Gets the list of Group objects corresponding to all the records
        /// </summary>
        /// <returns>A List of Group object</returns>  
        public static List<Group> GetGroups()
        {
            return ConvertToList(TAGroup.GetGroupData());
        }
        /// <summary>
        /// Converts the GroupDataTable into a List of Group objects
        /// </summary>
        /// <param name="table">Typed data set to be converted</param>
        /// <returns>List of Group objects corresponding to the data in the
        /// passed data table</returns>
        private static List<Group> ConvertToList(TAGroupDataTable table)
        {
            List<Group> groups = new List<Group>();
            foreach (TAGroupRow row in  table.Rows)
            {
                // Convert turns the stored flag values into bool and the popup style into int. For
                // example, a numeric 0 gives false and 1 gives true. Argument order follows the
                // Group constructor: name, disk logging, history, printer, sound, popup style.
                groups.Add(new Group(row.szGroupName, Convert.ToBoolean(row.bEnableDiskLogging), Convert.ToBoolean(row.bEnableHistory), Convert.ToBoolean(row.bEnablePrinter), 
                    Convert.ToBoolean(row.bEnableSound), Convert.ToInt32(row.sPopUpStyle)));
            }
            return groups;
        }        
    }
}
