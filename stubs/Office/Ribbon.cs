// Stand-in for the VSTO ribbon runtime (Microsoft.Office.Tools.Ribbon) and the add-in's factory
// (Microsoft.Office.Tools.Word), which need Word itself: only what TalreNex's ribbon calls,
// plus PerformLoad and PerformClick for the host that raises a ribbon's Load and a button's Click.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonUIEventArgs : EventArgs
    {
    }

    public class RibbonControlEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The VSTO enum also has Custom; with Office as the only member here, every new tab starts as
    /// Office, where in VSTO a tab starts as Custom.
    /// </summary>
    public enum RibbonControlIdType
    {
        Office
    }

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
    }

    public class RibbonComponent : Component
    {
        public string Label { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Empty in this stub, so layout is never held back or redone; in VSTO these calls defer
        /// and then apply the ribbon's layout changes.
        /// </summary>
        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }
    }

    public class RibbonTab : RibbonComponent
    {
        public RibbonControlId ControlId { get; } = new RibbonControlId();
        public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonGroup : RibbonComponent
    {
        public List<RibbonComponent> Items { get; } = new List<RibbonComponent>();
    }

    public class RibbonButton : RibbonComponent
    {
        public Image Image { get; set; }
        public string ScreenTip { get; set; }
        public bool ShowImage { get; set; }
        public event RibbonControlEventHandler Click;

        public void PerformClick()
        {
            Click?.Invoke(this, new RibbonControlEventArgs());
        }
    }

    public class RibbonFactory
    {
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

    public class RibbonBase : RibbonComponent
    {
        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
        }

        public RibbonFactory Factory { get; private set; }
        public string RibbonType { get; set; }
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public event RibbonUIEventHandler Load;

        public void PerformLoad()
        {
            Load?.Invoke(this, new RibbonUIEventArgs());
        }
    }

    public class RibbonCollectionBase
    {
        private readonly RibbonBase[] ribbons;

        protected RibbonCollectionBase(RibbonBase[] ribbons)
        {
            this.ribbons = ribbons;
        }

        public T GetRibbon<T>() where T : RibbonBase
        {
            return ribbons.OfType<T>().FirstOrDefault();
        }
    }
}

namespace Microsoft.Office.Tools.Word
{
    public class ApplicationFactory
    {
        public RibbonFactory GetRibbonFactory()
        {
            return new RibbonFactory();
        }
    }
}
