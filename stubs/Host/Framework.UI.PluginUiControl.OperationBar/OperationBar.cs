// Stand-in for the console's operation bar controls (Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar):
// the bars above and below a plug-in page that carry its title, wizard step and action buttons.
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar
{
    /// <summary>The buttons the console predefines; each has a fixed caption.</summary>
    public enum PredefinedButtonName
    {
        Add,
        Back,
        Cancel,
        Close,
        Next,
        Register,
        Reload,
        ToMenuTop,
        Update,
    }

    /// <summary>A bar of buttons; the top and bottom bars derive from it.</summary>
    public partial class OperationBar : WebControl, INamingContainer
    {
        private readonly List<Button> m_buttons = new List<Button>();

        public OperationBar() : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>The help topic that the bar's help link opens.</summary>
        public string HelpId { get; set; }

        /// <summary>Adds a button that raises <paramref name="i_clicked"/> on post back.</summary>
        public Button AddButton(string i_text, EventHandler i_clicked, string i_onClientClick)
        {
            Button button = new Button();
            button.ID = "btn" + m_buttons.Count;
            button.Text = i_text;
            if (i_clicked != null)
            {
                button.Click += i_clicked;
            }
            if (!string.IsNullOrEmpty(i_onClientClick))
            {
                button.OnClientClick = i_onClientClick;
            }
            m_buttons.Add(button);
            Controls.Add(button);
            return button;
        }

        /// <summary>Removes every button from the bar.</summary>
        public void ClearButtons()
        {
            foreach (Button button in m_buttons)
            {
                Controls.Remove(button);
            }
            m_buttons.Clear();
        }

        /// <summary>Clears the bar's buttons (the top bar also its title and step).</summary>
        public virtual void Clear()
        {
            ClearButtons();
        }

        /// <summary>The caption the console shows for a predefined button.</summary>
        internal static string GetCaption(PredefinedButtonName i_name)
        {
            switch (i_name)
            {
                case PredefinedButtonName.ToMenuTop: return "Back to Menu";
                default: return i_name.ToString();
            }
        }
    }

    /// <summary>The bar at the top of a page: title, wizard step and buttons.</summary>
    public partial class TopOperationBar : OperationBar
    {
        public string Title { get; set; }
        public int TotalSteps { get; set; }
        public int CurrentStep { get; set; }

        /// <summary>Hides the step display and clears the title and buttons.</summary>
        public override void Clear()
        {
            Title = string.Empty;
            TotalSteps = 0;
            CurrentStep = 0;
            ClearButtons();
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.H2);
            writer.WriteEncodedText(Title ?? string.Empty);
            writer.RenderEndTag();
            if (TotalSteps > 0)
            {
                writer.WriteEncodedText(string.Format("Step {0} / {1}", CurrentStep, TotalSteps));
            }
            base.RenderContents(writer);
        }
    }

    /// <summary>The bar at the bottom of a page.</summary>
    public partial class BottomOperationBar : OperationBar
    {
    }

    /// <summary>The top and bottom bars of a page, handled as one.</summary>
    public partial class OperationBarCollection : List<OperationBar>
    {
        private string m_helpId;

        /// <summary>The help topic of every bar.</summary>
        public string HelpId
        {
            get { return m_helpId; }
            set
            {
                m_helpId = value;
                foreach (OperationBar bar in this)
                {
                    bar.HelpId = value;
                }
            }
        }

        public void AddButton(PredefinedButtonName i_name, EventHandler i_clicked)
        {
            AddButton(OperationBar.GetCaption(i_name), i_clicked, null);
        }

        public void AddButton(PredefinedButtonName i_name, EventHandler i_clicked, string i_onClientClick)
        {
            AddButton(OperationBar.GetCaption(i_name), i_clicked, i_onClientClick);
        }

        public void AddButton(string i_text, EventHandler i_clicked)
        {
            AddButton(i_text, i_clicked, null);
        }

        /// <summary>Adds the same button to every bar of the collection.</summary>
        public void AddButton(string i_text, EventHandler i_clicked, string i_onClientClick)
        {
            foreach (OperationBar bar in this)
            {
                bar.AddButton(i_text, i_clicked, i_onClientClick);
            }
        }

        public void ClearButtons()
        {
            foreach (OperationBar bar in this)
            {
                bar.ClearButtons();
            }
        }
    }
}
