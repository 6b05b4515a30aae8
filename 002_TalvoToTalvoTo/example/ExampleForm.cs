using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalvoTo.TalvoTo.Example
{
	/// <summary>
	/// The four TalvoTo controls in use: a log that gets a line a second, a find box, a colour
	/// picker and a list of items that draw themselves.
	/// </summary>
	public class ExampleForm : Form
	{
		private AutoScrollTextBox autoScrollTextBox = new AutoScrollTextBox();
		private EnhancedRichTextBox enhancedRichTextBox = new EnhancedRichTextBox();
		private ColorSelectionComboBox colorSelectionComboBox = new ColorSelectionComboBox();
		private ListBoxEx listBoxEx = new ListBoxEx();
		private object[] extensions = { "203", "201", "202" };
		private Timer timer = new Timer();
		private int nLine = 0;

		public ExampleForm()
		{
			Text = "TalvoTo example";
			ClientSize = new Size(640, 480);
			TableLayoutPanel table = new TableLayoutPanel();
			table.Dock = DockStyle.Fill;
			table.ColumnCount = 2;
			table.RowCount = 2;
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
			table.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
			table.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
			Controls.Add(table);

			// Follows the end until the caret is put elsewhere; Bottom follows again.
			timer.Interval = 1000;
			timer.Tick += delegate { autoScrollTextBox.TextOutput("Line " + (++nLine)); };
			timer.Start();
			table.Controls.Add(Cell(autoScrollTextBox, Tool("Top", autoScrollTextBox.GotoTop), Tool("Stop", autoScrollTextBox.StopScroll),
				Tool("Bottom", autoScrollTextBox.GotoBottom), Tool("Wrap", autoScrollTextBox.ToggleWordWrap)), 0, 0);

			// Put the caret in a word or select text, then Next or Previous.
			enhancedRichTextBox.Text = "The cat sat on the mat.\nA Cat scatters the cats.\nThe cat came back.";
			CheckBox matchCase = new CheckBox();
			matchCase.Text = "Match case";
			matchCase.CheckedChanged += delegate { enhancedRichTextBox.FindMatchCase = matchCase.Checked; };
			CheckBox wholeWord = new CheckBox();
			wholeWord.Text = "Whole word";
			wholeWord.CheckedChanged += delegate { enhancedRichTextBox.FindWholeWord = wholeWord.Checked; };
			table.Controls.Add(Cell(enhancedRichTextBox, Tool("Next", delegate { enhancedRichTextBox.FindCurrentSelection(false); }),
				Tool("Previous", delegate { enhancedRichTextBox.FindCurrentSelection(true); }), matchCase, wholeWord), 1, 0);

			// The chosen colour becomes the list's background.
			colorSelectionComboBox.Width = 200;
			colorSelectionComboBox.SelectedIndexChanged += delegate { listBoxEx.BackColor = colorSelectionComboBox.SelectedColor; };
			colorSelectionComboBox.DefaultColor = Color.White;
			table.Controls.Add(Cell(new Panel(), colorSelectionComboBox), 1, 1);

			// Each item carries an extension as its user object.
			listBoxEx.DrawMode = DrawMode.OwnerDrawVariable;
			listBoxEx.Items.Add(new ListBoxExItem("Charlie 203", extensions[0]));
			listBoxEx.Items.Add(new ListBoxExItem("Alpha 201", extensions[1]));
			listBoxEx.Items.Add(new ListBoxExItem("Bravo 202", extensions[2]));
			table.Controls.Add(Cell(listBoxEx, Tool("Sort", listBoxEx.UpdateSort),
				Tool("Select 201", delegate { listBoxEx.SelectUserObject(extensions[1]); })), 0, 1);
		}

		private static Control Cell(Control main, params Control[] tools)
		{
			Panel cell = new Panel();
			FlowLayoutPanel bar = new FlowLayoutPanel();
			bar.Dock = DockStyle.Top;
			bar.AutoSize = true;
			bar.Controls.AddRange(tools);
			main.Dock = DockStyle.Fill;
			cell.Dock = DockStyle.Fill;
			cell.Controls.Add(main);
			cell.Controls.Add(bar);
			return cell;
		}

		private static Button Tool(string text, MethodInvoker click)
		{
			Button button = new Button();
			button.Text = text;
			button.AutoSize = true;
			button.Click += delegate { click(); };
			return button;
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new ExampleForm());
		}
	}
}
