/*
 * Sorts ToolStripItem objects alphabetically by their Text, ignoring case, for non-generic sorting
 * APIs that take an IComparer.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace MainData.Classes
{
    public class ToolStripItemComparer : IComparer
    {
        int IComparer.Compare(Object x, Object y)
        {
            // Any argument that is not a ToolStripItem makes these casts throw
            // InvalidCastException.
            ToolStripItem itemX = (ToolStripItem)x;
            ToolStripItem itemY = (ToolStripItem)y;
            // A null Text sorts before any non-null text.
            return string.Compare(itemX.Text, itemY.Text, true);
        }


    }
}
