/*
 * Wraps a single text box as a filter whose Pattern is the raw text, raising FilterChanged on text
 * changes and passing key releases on through KeyUp.
 */
using System;
using System.Windows.Forms;

public class TextPatternFilter : FilterBase
{
	private readonly TextBox textBox;

	public event EventHandler FilterChanged;
	public event KeyEventHandler KeyUp;

	public bool Ready
	{
		get { return !string.IsNullOrEmpty(textBox.Text); }
	}

	public string Name
	{
		get { return ResourceStrings.GetString(62448); }
	}

	public string Hint
	{
		get { return ResourceStrings.GetString(62441); }
	}

	public string Pattern
	{
		get { return textBox.Text; }
		set { textBox.Text = value; }
	}

	public Control Control
	{
		get { return textBox; }
	}

	public TextPatternFilter()
	{
		textBox = new TextBox();
		// Fires with null event args on each edit, including assignments through Pattern that
		// change the text.
		textBox.TextChanged += delegate { FilterChanged?.Invoke(this, null); };
		textBox.KeyUp += (sender, args) => KeyUp?.Invoke(sender, args);
	}
}
