using Microsoft.Office.Tools.Ribbon;

namespace BelraRio
{
    /// <summary>
    /// What the add-in's parts share: the add-in, the runtime's ribbon factory and the ribbons
    /// </summary>
    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        internal static ThisAddIn ThisAddIn { get; set; }

        internal static RibbonFactory Factory { get; set; }

        internal static ThisRibbonCollection Ribbons { get; set; }
    }
}
