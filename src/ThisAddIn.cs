/*
 * Connects the add-in to its host: the constructor keeps the Word application and publishes the
 * instance in the static Globals, then CreateRibbonObjects builds one Import ribbon, stores it in
 * Globals.Ribbons and returns it to the host. Each new instance replaces the one held in Globals
 * before it.
 */
using Microsoft.Office.Tools.Ribbon;

namespace TalreNex
{
    /// <summary>
    /// The add-in's start: the host creates it for its Word application, then asks for its ribbons.
    /// </summary>
    public partial class ThisAddIn
    {
        internal Microsoft.Office.Interop.Word.Application Application;

        public ThisAddIn(Microsoft.Office.Interop.Word.Application application)
        {
            Application = application;
            Globals.ThisAddIn = this;
        }

        public RibbonBase[] CreateRibbonObjects()
        {
            RibbonBase[] ribbons = { new Import() };
            // Calling this again builds a new Import and replaces the stored collection.
            Globals.Ribbons = new ThisRibbonCollection(ribbons);
            return ribbons;
        }
    }

    internal sealed partial class Globals
    {
        internal static ThisAddIn ThisAddIn { get; set; }
        internal static ThisRibbonCollection Ribbons { get; set; }
        internal static Microsoft.Office.Tools.Word.ApplicationFactory Factory { get; } = new Microsoft.Office.Tools.Word.ApplicationFactory();
    }

    internal sealed partial class ThisRibbonCollection : RibbonCollectionBase
    {
        internal ThisRibbonCollection(RibbonBase[] ribbons)
            : base(ribbons)
        {
        }
    }
}
