using System;
using System.Collections.Generic;
using Specter.DAL;
using Specter.Entities;
namespace Specter.Core
{
    /// <summary>
    /// This class provides the methods corresponding to the Group fuctionality
    /// </summary>
    [CLSCompliant(false)]
    public class GroupManager
    {
        #region Constructors

        public GroupManager()
        {
        }
        #endregion
        #region UI Methods
        /// <summary>
        /// Provides a list of Group objects corrsponding to all the NameList 
        /// group names
        /// </summary>
        public static List<Group> GetGroupNames()
        {
            // Reads all groups directly from GroupDAL on every call.
            return GroupDAL.GetGroups();
        }
      
        #endregion     

    }
}
