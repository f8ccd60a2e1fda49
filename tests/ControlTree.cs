using System.Collections.Generic;
using System.Windows.Forms;

namespace LorvaVikWebServerConfig.Tests
{
    internal static class ControlTree
    {
        /// <summary>
        /// Every control of type T below the parent, depth first, in the order they were added.
        /// </summary>
        public static IEnumerable<T> Descendants<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T descendant in Descendants<T>(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
