/*
 * Tests that ToolStripItemComparer, used through the non-generic IComparer by ArrayList.Sort,
 * orders menu items by Text ignoring case.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using MainData.Classes;
using Xunit;

namespace Tests
{
    public class ToolStripItemComparerTests
    {
        [Fact]
        public void SortsMenuItemsByTextIgnoringCase()
        {
            ArrayList items = new ArrayList();
            foreach (string text in new[] { "zeta", "Beta", "alpha", "ALPHA2", "gamma" })
            {
                items.Add(new ToolStripMenuItem(text));
            }

            items.Sort(new ToolStripItemComparer());

            Assert.Equal(new[] { "alpha", "ALPHA2", "Beta", "gamma", "zeta" }, items.Cast<ToolStripItem>().Select(i => i.Text));
            // "Open" and "OPEN" compare as 0, so items whose text differs only in case tie.
            Assert.Equal(0, ((IComparer)new ToolStripItemComparer()).Compare(new ToolStripMenuItem("Open"), new ToolStripMenuItem("OPEN")));
        }
    }
}
