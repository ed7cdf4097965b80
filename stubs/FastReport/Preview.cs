// Stand-in for FastReport .NET (commercial report engine, served by no registry): the plain WinForms
// preview (a toolbar and one text box per prepared page) and the print dialog.
using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.DevComponents.DotNetBar;
using FastReport.Export;
using FastReport.Export.OoXML;
using FastReport.Utils;

namespace FastReport.Preview
{
    /// <summary>
    /// Shows a report's prepared pages, each on a tab in a read-only text box, under a toolbar
    /// built from ToolBar (btnPrint, btnSave with Excel2007Document, btnClose as the settings allow).
    /// </summary>
    public class PreviewControl : UserControl
    {
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly Bar toolBar = new Bar();

        internal PreviewControl(Report report, Form form)
        {
            Report = report;
            Dock = DockStyle.Fill;
            PreviewSettings settings = Config.PreviewSettings;
            if ((settings.Buttons & PreviewButtons.Print) != 0) toolBar.Items.Add(new ButtonItem("btnPrint", "Print", report.Print));
            if ((settings.Buttons & PreviewButtons.Save) != 0)
            {
                ButtonItem save = new ButtonItem("btnSave", "Save", null);
                if ((settings.Exports & PreviewExports.Excel2007Export) != 0)
                    save.SubItems.Add(new ButtonItem("Excel2007Document", "Excel 2007...", delegate { SaveAs(new Excel2007Export(), "MS Excel (*.xlsx)|*.xlsx"); }));
                toolBar.Items.Add(save);
            }
            if ((settings.Buttons & PreviewButtons.Close) != 0) toolBar.Items.Add(new ButtonItem("btnClose", "Close", form.Close));

            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            for (int i = 0; i < report.PreparedPages.Count; i++)
            {
                TextBox text = new TextBox();
                text.Multiline = true;
                text.ReadOnly = true;
                text.WordWrap = false;
                text.ScrollBars = ScrollBars.Both;
                text.Dock = DockStyle.Fill;
                text.Font = new Font(FontFamily.GenericMonospace, 9);
                text.Text = report.PreparedPages[i].Replace("\r\n", "\n").Replace("\n", "\r\n");
                TabPage tab = new TabPage("Page " + (i + 1));
                tab.Controls.Add(text);
                tabs.TabPages.Add(tab);
            }
            Controls.Add(tabs);
            Controls.Add(toolStrip);
        }

        /// <summary>The report shown.</summary>
        public Report Report { get; private set; }
        /// <summary>Items of the toolbar; changes made in PreviewOpened show in the window.</summary>
        public Bar ToolBar { get { return toolBar; } }

        /// <summary>Fills the shown toolbar from the visible ToolBar items.</summary>
        internal void BuildToolStrip()
        {
            foreach (BaseItem item in toolBar.Items)
            {
                if (!item.Visible) continue;
                if (item.SubItems.Count == 0)
                {
                    toolStrip.Items.Add(new ToolStripButton(item.Text, null, delegate { item.Click(); }, item.Name));
                    continue;
                }
                ToolStripDropDownButton menu = new ToolStripDropDownButton(item.Text, null, null, item.Name);
                foreach (BaseItem subItem in item.SubItems)
                {
                    if (subItem.Visible) menu.DropDownItems.Add(new ToolStripMenuItem(subItem.Text, null, delegate { subItem.Click(); }, subItem.Name));
                }
                toolStrip.Items.Add(menu);
            }
        }

        private void SaveAs(ExportBase export, string filter)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = filter;
                if (dialog.ShowDialog() == DialogResult.OK) Report.Export(export, dialog.FileName);
            }
        }
    }

    /// <summary>The print dialog: printer name and copies.</summary>
    internal static class PrintJobDialog
    {
        /// <summary>Asks for printer and copies; true to print. Answers true at once when Config.Unattended is on.</summary>
        internal static bool Ask(PrintSettings settings)
        {
            if (Config.Unattended) return true;
            using (Form form = new Form())
            {
                TextBox printer = new TextBox();
                printer.Text = settings.Printer;
                NumericUpDown copies = new NumericUpDown();
                copies.Minimum = 1;
                copies.Maximum = 999;
                copies.Value = Math.Max(1, settings.Copies);
                Button ok = new Button();
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                Button cancel = new Button();
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;

                FlowLayoutPanel panel = new FlowLayoutPanel();
                panel.Dock = DockStyle.Fill;
                panel.Controls.AddRange(new Control[] { new Label { Text = "Printer" }, printer, new Label { Text = "Copies" }, copies, ok, cancel });
                form.Text = "Print";
                form.Size = new Size(260, 170);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.Controls.Add(panel);
                if (form.ShowDialog() != DialogResult.OK) return false;
                settings.Printer = printer.Text;
                settings.Copies = (int)copies.Value;
                return true;
            }
        }
    }
}
