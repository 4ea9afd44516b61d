// A plain stand-in for the third-party reporting engine DataDynamics.ActiveReports: reads a report
// layout (.rpx) in the plainest form, one tab-separated record a line, sizes in inches:
//   Page    <PaperKind> <width> <height> <left> <top> <right> <bottom> <print width> <Portrait|Landscape>
//   Style   <name> <font name> <size in points> <bold 0|1>
//   Section <PageHeader|Detail|PageFooter> <height>
//   Lb|Tb   <name> <left> <top> <width> <height> [<L|C|R> [<style> [<text> [<number format>
//           [<PageNumber|PageCount>]]]]]                                (label, text box)
//   Ln      <name> <x1> <y1> <x2> <y2>                                          (line)
// The controls of a section follow its Section record in the order the report takes them. A text
// box marked PageNumber or PageCount shows, on each page, the number of the page or the count of
// the pages of its run.
using System;
using System.Globalization;
using System.IO;
using DataDynamics.ActiveReports.Document;

namespace DataDynamics.ActiveReports
{
    internal static class Layout
    {
        internal static void Read(ActiveReport report, Stream stream)
        {
            Section section = null;
            string line;
            var reader = new StreamReader(stream, System.Text.Encoding.UTF8);
            while ((line = reader.ReadLine()) != null)
            {
                string[] f = line.Split('\t');
                switch (f[0])
                {
                    case "Page":
                        PageSettings ps = report.PageSettings;
                        ps.Orientation = (PageOrientation)Enum.Parse(typeof(PageOrientation), f[9]);
                        ps.PaperKind = (System.Drawing.Printing.PaperKind)Enum.Parse(typeof(System.Drawing.Printing.PaperKind), f[1]);
                        ps.PaperWidth = Number(f[2]);
                        ps.PaperHeight = Number(f[3]);
                        ps.Margins.Left = Number(f[4]);
                        ps.Margins.Top = Number(f[5]);
                        ps.Margins.Right = Number(f[6]);
                        ps.Margins.Bottom = Number(f[7]);
                        report.PrintWidth = Number(f[8]);
                        break;
                    case "Style":
                        var rule = new StyleRule(f[1]) { FontName = f[2], FontSize = Number(f[3]), FontBold = f[4] == "1" };
                        report.StyleSheet.Add(rule);
                        break;
                    case "Section":
                        section = f[1] == "PageHeader" ? new PageHeader() : f[1] == "Detail" ? (Section)new Detail() : new PageFooter();
                        section.Height = Number(f[2]);
                        report.Sections.Add(section);
                        break;
                    case "Ln":
                        section.Controls.Add(new Line { Name = f[1], Report = report, X1 = Number(f[2]), Y1 = Number(f[3]), X2 = Number(f[4]), Y2 = Number(f[5]) });
                        break;
                    case "Lb":
                    case "Tb":
                        TextControl c = f[0] == "Lb" ? (TextControl)new Label() : new TextBox();
                        c.Name = f[1];
                        c.Report = report;
                        c.Left = Number(f[2]);
                        c.Top = Number(f[3]);
                        c.Width = Number(f[4]);
                        c.Height = Number(f[5]);
                        c.Alignment = f.Length > 6 && f[6] == "C" ? TextAlignment.Center : f.Length > 6 && f[6] == "R" ? TextAlignment.Right : TextAlignment.Left;
                        c.Style = f.Length > 7 ? f[7] : null;
                        c.Text = f.Length > 8 ? f[8] : "";
                        if (f.Length > 9 && c is TextBox)
                            ((TextBox)c).OutputFormat = f[9];
                        if (f.Length > 10 && c is TextBox)
                            ((TextBox)c).PageSummary = f[10];
                        section.Controls.Add(c);
                        break;
                }
            }
        }

        private static float Number(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }
    }
}
