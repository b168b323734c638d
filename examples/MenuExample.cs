using System;
using System.Collections;
using System.Windows.Forms;
using MainData.Classes;

namespace Examples
{
    /// <summary>
    /// Sorts menu items by their text, ignoring case, and prints them in order.
    /// </summary>
    public static class MenuExample
    {
        public static void Run(string[] texts)
        {
            ToolStripItem[] items = new ToolStripItem[texts.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                items[i] = new ToolStripMenuItem(texts[i]);
            }
            Array.Sort(items, new ToolStripItemComparer());
            foreach (ToolStripItem item in items)
            {
                Console.WriteLine(item.Text);
            }
        }
    }
}
