/*
 * Extends the Task model with a start-on-install flag and a list of distribution targets; the
 * constructor runs Task's constructor first, then sets the flag false and creates an empty list.
 */
using System;
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    [Serializable]
    public class InstallTask : Task
    {
        private bool m_StartOnInstall;

        private List<TargetDistributeInfo> m_TargetList;

        public InstallTask() : base()
        {
            m_StartOnInstall = false;
            m_TargetList = new List<TargetDistributeInfo>();
        }

        public bool StartOnInstall
        {
            get
            {
                return this.m_StartOnInstall;
            }
            set
            {
                this.m_StartOnInstall = value;
            }
        }

        public List<TargetDistributeInfo> TargetList
        {
            get
            {
                return this.m_TargetList;
            }
            set
            {
                // The setter keeps the caller's list reference, so null can be stored and later
                // changes to that list show up here.
                this.m_TargetList = value;
            }
        }

    }
}
