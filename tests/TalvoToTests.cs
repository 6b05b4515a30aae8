/*
 * EnhancedRichTextBox find is tested on one fixed text in which "cat" occurs, ignoring case, at
 * offsets 4, 15 (Cat), 20 (inside scatters), 32 (cats) and 42. Forward and back searches wrap at
 * the ends, and ListBoxEx sorting and selection by user object are checked too.
 */
using TalvoTo.TalvoTo;
using Xunit;

namespace Lorritor.Tests
{
	public class TalvoToTests
	{
		private const string Document = "The cat sat. A Cat scatters the cats. The cat";

		private static EnhancedRichTextBox Box(bool bMatchCase, bool bWholeWord)
		{
			EnhancedRichTextBox box = new EnhancedRichTextBox();
			box.Text = Document;
			box.FindMatchCase = bMatchCase;
			box.FindWholeWord = bWholeWord;
			return box;
		}

		[Fact]
		public void FindForwardTakesTheWordUnderTheCaretAndWrapsAround()
		{
			EnhancedRichTextBox box = Box(false, false);
			// A caret inside the word at 4 makes "cat" the find text, and the next match is at 15.
			// Three more steps reach 42, and the fourth wraps to 4.
			box.Select(5, 0);
			box.FindCurrentSelection(false);
			Assert.Equal("cat", box.CurrentFindText);
			Assert.Equal(15, box.SelectionStart);
			box.FindCurrentFindText(false);
			box.FindCurrentFindText(false);
			box.FindCurrentFindText(false);
			Assert.Equal(42, box.SelectionStart);
			box.FindCurrentFindText(false);
			Assert.Equal(4, box.SelectionStart);
			Assert.Equal(3, box.SelectionLength);
		}

		[Fact]
		public void FindBackWrapsToTheLastMatch()
		{
			EnhancedRichTextBox box = Box(false, false);
			box.Select(15, 3);
			box.FindCurrentSelection(true);
			Assert.Equal(4, box.SelectionStart);
			box.FindCurrentFindText(true);
			Assert.Equal(42, box.SelectionStart);
		}

		[Fact]
		public void FindWholeWordSkipsPartsOfWords()
		{
			EnhancedRichTextBox box = Box(false, true);
			box.Select(4, 3);
			// Whole word skips 20 and 32, so from 15 the next stop is 42.
			box.FindCurrentSelection(false);
			Assert.Equal(15, box.SelectionStart);
			box.FindCurrentFindText(false);
			Assert.Equal(42, box.SelectionStart);
		}

		[Fact]
		public void FindMatchCaseSkipsOtherCase()
		{
			EnhancedRichTextBox box = Box(true, false);
			box.Select(15, 3);
			// With match case the only "Cat" is at 15, so searching from it wraps back to itself.
			// From "cat" at 4 the next match is 20, skipping 15.
			box.FindCurrentSelection(false);
			Assert.Equal(15, box.SelectionStart);
			box.Select(4, 3);
			box.FindCurrentSelection(false);
			Assert.Equal(20, box.SelectionStart);
		}

		[Fact]
		public void ListBoxExSortsByItemText()
		{
			ListBoxEx list = new ListBoxEx();
			list.Items.Add(new ListBoxExItem("Charlie", "203"));
			list.Items.Add(new ListBoxExItem("Alpha", "201"));
			list.Items.Add(new ListBoxExItem("Bravo", "202"));
			list.UpdateSort();
			Assert.Equal(new[] { "Alpha", "Bravo", "Charlie" },
				new[] { list.Items[0].ToString(), list.Items[1].ToString(), list.Items[2].ToString() });
		}

		[Fact]
		public void ListBoxExSelectsByUserObjectAndKeepsSelectionWhenNoneMatches()
		{
			// A plain object matches only itself, so a fresh object finds nothing and
			// SelectedIndex stays 1.
			object ext201 = new object();
			ListBoxEx list = new ListBoxEx();
			list.Items.Add(new ListBoxExItem("Charlie", new object()));
			list.Items.Add(new ListBoxExItem("Alpha", ext201));
			Assert.True(list.SelectUserObject(ext201));
			Assert.Equal(1, list.SelectedIndex);
			Assert.False(list.SelectUserObject(new object()));
			Assert.Equal(1, list.SelectedIndex);
		}
	}
}
