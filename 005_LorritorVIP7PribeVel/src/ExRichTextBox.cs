using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Lorritor.VIP7.PribeVel
{
    /// <summary>
    /// The colours AppendTextAsRtf writes in; each is the System.Drawing colour of the same name.
    /// </summary>
    public enum RtfColor
    {
        Black,
        Blue,
        Green,
        Red,
        Gray
    }

    /// <summary>
    /// A RichTextBox that appends text in a given font and colour, as RTF fragments inserted at
    /// the end of the box.
    /// </summary>
    public class ExRichTextBox : RichTextBox
    {
        public void AppendTextAsRtf(string text, Font font)
        {
            this.AppendTextAsRtf(text, font, RtfColor.Black);
        }

        public void AppendTextAsRtf(string text, Font font, RtfColor color)
        {
            // Text put in before the box has a window is laid out again when the window comes,
            // which Mono's RichTextBox fails at ("Item has already been added"); so the window
            // is made first (MyTableLayout fills a pane before adding it).
            if (!this.IsHandleCreated)
                this.CreateHandle();

            Color c = Color.FromName(color.ToString());
            string[] lines = text.Replace("\r", "").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                // Line breaks go in as plain text: Mono lays out a \par inside an inserted
                // fragment on the same line.
                if (i > 0)
                {
                    this.Select(this.TextLength, 0);
                    this.SelectedText = "\n";
                }
                if (lines[i].Length == 0)
                    continue;

                StringBuilder rtf = new StringBuilder();
                rtf.Append(@"{\rtf1\ansi\deff0{\fonttbl{\f0\fnil " + font.Name + ";}}");
                rtf.Append(@"{\colortbl ;\red" + c.R + @"\green" + c.G + @"\blue" + c.B + ";}");
                rtf.Append(@"\f0\cf1\fs" + (int)Math.Round(font.SizeInPoints * 2));
                if (font.Bold) rtf.Append(@"\b");
                if (font.Italic) rtf.Append(@"\i");
                if (font.Underline) rtf.Append(@"\ul");
                rtf.Append(" ");
                foreach (char ch in lines[i])
                {
                    if (ch == '\\' || ch == '{' || ch == '}')
                        rtf.Append('\\').Append(ch);
                    else if (ch > 127)
                        rtf.Append(@"\u" + (int)(short)ch + "?");
                    else
                        rtf.Append(ch);
                }
                rtf.Append("}");

                this.Select(this.TextLength, 0);
                this.SelectedRtf = rtf.ToString();
            }
        }
    }
}
