// Stand-in for Word, which can't run here: opens a plain-text letter as the active document of the Word
// stand-in Application, loads the TalreNex add-in for it, shows the add-in's ribbon above the document's text
// and passes on a button's click. When the window closes, the document's final text goes to standard output.
// Run: mono WordWindow.exe letter.txt
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;
using TalreNex;

namespace WordWindow
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            var document = new Document(File.ReadAllText(args[0]));
            RibbonBase[] ribbons = new ThisAddIn(new Microsoft.Office.Interop.Word.Application { ActiveDocument = document }).CreateRibbonObjects();

            var window = new Form { Text = Path.GetFileName(args[0]) + " - Word", Size = new Size(800, 700) };
            var ribbon = new TabControl { Dock = DockStyle.Top, Height = 120 };
            foreach (RibbonTab tab in ribbons.SelectMany(r => r.Tabs))
            {
                var page = new TabPage(tab.Label);
                foreach (RibbonGroup group in tab.Groups)
                {
                    var box = new GroupBox { Text = group.Label, Dock = DockStyle.Left, Width = 120 };
                    foreach (RibbonButton item in group.Items.OfType<RibbonButton>())
                    {
                        var button = new Button { Text = item.Label, Image = item.ShowImage ? item.Image : null, TextImageRelation = TextImageRelation.ImageAboveText, Dock = DockStyle.Left, Width = 80 };
                        button.Click += (sender, e) => item.PerformClick();
                        box.Controls.Add(button);
                    }
                    page.Controls.Add(box);
                }
                ribbon.TabPages.Add(page);
            }
            // Read-only, unlike a Word document: the text changes only through the add-in.
            var text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            window.Controls.Add(text);
            window.Controls.Add(ribbon);
            window.Shown += (sender, e) => Array.ForEach(ribbons, r => r.PerformLoad());

            // The add-in changes the document on this thread and on its Patients dialog's thread: follow it.
            var timer = new Timer { Interval = 200, Enabled = true };
            timer.Tick += (sender, e) =>
            {
                if (text.Text != document.Content.Text)
                {
                    text.Text = document.Content.Text;
                }
            };
            System.Windows.Forms.Application.Run(window);
            Console.Write(document.Content.Text);
        }
    }
}
