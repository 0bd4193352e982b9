// Stand-in for the ribbon classes of the add-in runtime that Excel hosts add-ins in, which this machine
// lacks. A ribbon is a plain tree of tabs, groups and buttons; the host shows the buttons, clicks them
// (PerformClick), raises Load (PerformLoad) and redraws when RibbonUI.Invalidate is called.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonUIEventArgs : EventArgs
    {
    }

    public class RibbonControlEventArgs : EventArgs
    {
        public RibbonControlEventArgs(RibbonControl control)
        {
            Control = control;
        }

        public RibbonControl Control { get; }
    }

    /// <summary>
    /// Creates the ribbon controls and knows the ribbons made with it.
    /// </summary>
    public class RibbonFactory
    {
        public List<RibbonBase> Ribbons { get; } = new List<RibbonBase>();

        public RibbonTab CreateRibbonTab()
        {
            return new RibbonTab();
        }

        public RibbonGroup CreateRibbonGroup()
        {
            return new RibbonGroup();
        }

        public RibbonButton CreateRibbonButton()
        {
            return new RibbonButton();
        }
    }

    public class RibbonUI
    {
        /// <summary>
        /// Raised when the ribbon asks to be redrawn.
        /// </summary>
        public event EventHandler Invalidated;

        public void Invalidate()
        {
            Invalidated?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RibbonBase : Component
    {
        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            factory.Ribbons.Add(this);
        }

        public event RibbonUIEventHandler Load;

        public RibbonFactory Factory { get; }

        public RibbonUI RibbonUI { get; } = new RibbonUI();

        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        public string Name { get; set; }

        /// <summary>
        /// What the runtime does once the ribbon is shown.
        /// </summary>
        public void PerformLoad()
        {
            Load?.Invoke(this, new RibbonUIEventArgs());
        }
    }

    public class RibbonControl : Component
    {
        public string Name { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Visible { get; set; } = true;
    }

    public class RibbonTab : RibbonControl
    {
        public string Label { get; set; }

        public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonGroup : RibbonControl
    {
        public string Label { get; set; }

        public List<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonButton : RibbonControl
    {
        public event RibbonControlEventHandler Click;

        public string Label { get; set; }

        /// <summary>
        /// A click on the button, as the host passes it on.
        /// </summary>
        public void PerformClick()
        {
            if (Enabled && Visible)
                Click?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }

    public abstract class RibbonCollectionBase
    {
        private readonly RibbonFactory m_factory;

        protected RibbonCollectionBase(RibbonFactory factory)
        {
            m_factory = factory;
        }

        protected T GetRibbon<T>() where T : RibbonBase
        {
            return m_factory.Ribbons.OfType<T>().FirstOrDefault();
        }
    }
}
