// Stand-in for the console's schedule settings control (Selnevel.ManagementConsole.Framework.UI.ScheduleSet.ScheduleSet):
// the part of a task wizard where the user sets when a task runs: at once after registering, or
// once at a given time. The wizard's setting and confirmation steps are different controls, so
// the schedule being edited is kept in the session between them.
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model;

namespace Selnevel.ManagementConsole.Framework.UI.ScheduleSet
{
    public partial class ScheduleSet : WebControl, INamingContainer
    {
        public enum DisplayType
        {
            /// <summary>Read-only, as on a confirmation step.</summary>
            Confirm,
            /// <summary>Editable, as on a setting step.</summary>
            MAIL,
        }

        [Serializable]
        private class Schedule
        {
            public bool Immediate = true;
            public DateTime StartTime = DateTime.Now;
        }

        private const string SESSION_KEY = "Framework.UI.ScheduleSet";
        private const string TIME_FORMAT = "yyyy/MM/dd HH:mm";
        private RadioButton m_immediate;
        private RadioButton m_once;
        private TextBox m_startTime;
        private bool[] m_visible = { true, true, true, true, true, true, true, true };

        public ScheduleSet() : base(HtmlTextWriterTag.Div)
        {
        }

        private Schedule Current
        {
            get
            {
                Schedule schedule = Page.Session[SESSION_KEY] as Schedule;
                if (schedule == null)
                {
                    schedule = new Schedule();
                    Page.Session[SESSION_KEY] = schedule;
                }
                return schedule;
            }
        }

        protected override void CreateChildControls()
        {
            m_immediate = new RadioButton { ID = "rdbImmediate", GroupName = "schedule", Text = "Run immediately" };
            m_once = new RadioButton { ID = "rdbOnce", GroupName = "schedule", Text = "Run at" };
            m_startTime = new TextBox { ID = "txtStartTime" };
            Controls.Add(m_immediate);
            Controls.Add(m_once);
            Controls.Add(m_startTime);
        }

        /// <summary>Starts a new schedule: run at once.</summary>
        public void CreateInfo()
        {
            Page.Session[SESSION_KEY] = new Schedule();
        }

        /// <summary>Which of the schedule kinds the control offers (immediately, once, and the recurring kinds).</summary>
        public void DisplaySetting(bool i_immediate, bool i_once, bool i_date, bool i_hourly, bool i_daily, bool i_weekly, bool i_monthly, bool i_yearly)
        {
            m_visible = new[] { i_immediate, i_once, i_date, i_hourly, i_daily, i_weekly, i_monthly, i_yearly };
        }

        /// <summary>Takes the user's input into the schedule being edited.</summary>
        public void SaveInfo()
        {
            EnsureChildControls();
            Schedule schedule = Current;
            schedule.Immediate = !m_once.Checked;
            DateTime start;
            if (DateTime.TryParseExact(m_startTime.Text, TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
            {
                schedule.StartTime = start;
            }
        }

        /// <summary>Shows the schedule being edited, editable or read-only.</summary>
        public void LoadInfo(DisplayType i_type)
        {
            EnsureChildControls();
            Schedule schedule = Current;
            m_immediate.Checked = schedule.Immediate;
            m_once.Checked = !schedule.Immediate;
            m_startTime.Text = schedule.StartTime.ToString(TIME_FORMAT, CultureInfo.InvariantCulture);
            bool editable = i_type != DisplayType.Confirm;
            m_immediate.Enabled = editable;
            m_once.Enabled = editable;
            m_startTime.ReadOnly = !editable;
            m_immediate.Visible = m_visible[0];
            m_once.Visible = m_visible[1];
            m_startTime.Visible = m_visible[2];
        }

        /// <summary>Checks the input; false with a message when the start time is missing or past.</summary>
        public bool Comfirm(out string o_message)
        {
            EnsureChildControls();
            o_message = string.Empty;
            if (!m_once.Checked)
            {
                return true;
            }
            DateTime start;
            if (!DateTime.TryParseExact(m_startTime.Text, TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
            {
                o_message = "Enter the start time as " + TIME_FORMAT + ".";
                return false;
            }
            if (start <= DateTime.Now)
            {
                o_message = "The start time has already passed.";
                return false;
            }
            return true;
        }

        public bool IsImmidiateTask()
        {
            return Current.Immediate;
        }

        /// <summary>Registers the task with the edited schedule; returns its new task id.</summary>
        public int SaveInfoDb(RegisteredTaskInfo i_info)
        {
            Apply(i_info);
            return new RegisteredTask().Add(i_info);
        }

        /// <summary>Stores the edited schedule on an existing task.</summary>
        public void UpdateInfoDb(RegisteredTaskInfo i_info)
        {
            Apply(i_info);
            new RegisteredTask().Update(i_info);
        }

        /// <summary>Starts editing the schedule of a registered task.</summary>
        public void LoadInfoDb(int i_taskId)
        {
            RegisteredTaskInfo info = new RegisteredTask().Get(i_taskId);
            Schedule schedule = new Schedule();
            if (info != null)
            {
                schedule.Immediate = info.Immediate;
                schedule.StartTime = info.StartTime;
            }
            Page.Session[SESSION_KEY] = schedule;
        }

        /// <summary>Registers the client script that switches the time box with the kind of schedule.</summary>
        public void SetDisplayControl(ClientScriptManager i_script, Type i_type)
        {
            EnsureChildControls();
            i_script.RegisterStartupScript(i_type, ClientID + "_schedule",
                "(function(){var o=document.getElementById('" + m_once.ClientID + "'),t=document.getElementById('"
                + m_startTime.ClientID + "');if(o&&t){t.disabled=!o.checked;}})();", true);
        }

        private void Apply(RegisteredTaskInfo i_info)
        {
            Schedule schedule = Current;
            i_info.Immediate = schedule.Immediate;
            i_info.StartTime = schedule.Immediate ? DateTime.Now : schedule.StartTime;
        }
    }
}
