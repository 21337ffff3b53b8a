/*
 * Edits a byte-size filter as a number plus a unit picked from a five-entry list, and converts
 * between that pair and the byte-count string held in Pattern. The two controls sit side by side
 * in a panel exposed as Control. Their edits raise FilterChanged, and their key releases are
 * passed on through KeyUp. ScaleDpiDependentControls lays them out again for a given DPI.
 */
using System;
using System.Windows.Forms;

public class NumericSizeFilter : FilterBase, DpiAwareFilterEditor
{
	private readonly NumericUpDown valueInput;
	private readonly ChoiceBox unitList;
	private readonly Panel container;

	public event EventHandler FilterChanged;
	public event KeyEventHandler KeyUp;

	public bool Ready
	{
		// Readiness depends on the text, not Value, so clearing the field makes the filter not
		// ready even though Value still holds a number.
		get { return !string.IsNullOrEmpty(valueInput.Text); }
	}

	public string Name
	{
		get { return ResourceStrings.GetString(61739); }
	}

	public string Hint
	{
		get { return ResourceStrings.GetString(64788); }
	}

	public string Pattern
	{
		get
		{
			// Index n multiplies the truncated value by 1024 to the power n; for example, 5 with
			// index 2 gives 5 * 1048576 = 5242880.
			if (0 == unitList.SelectedIndex)
				return ((long)valueInput.Value).ToString();
			if (1 == unitList.SelectedIndex)
				return ((long)valueInput.Value * 1024L).ToString();
			if (2 == unitList.SelectedIndex)
				return ((long)valueInput.Value * 1048576L).ToString();
			if (3 == unitList.SelectedIndex)
				return ((long)valueInput.Value * 1073741824L).ToString();
			if (4 == unitList.SelectedIndex)
				return ((long)valueInput.Value * 1099511627776L).ToString();
			// Reached only when no unit is selected or the index is outside 0 to 4.
			Logger.LogError(ResourceStrings.GetString(64808));
			return ResourceStrings.GetString(64878);
		}
		set
		{
			long size = long.Parse(value);
			// Picks the largest unit that divides the size exactly, stepping up while the size is
			// at least the next power of 1024 and a multiple of it; 3145728 passes the 1024 and
			// 1048576 tests and stops at index 2 with value 3, while 1536 stays at index 0 with
			// value 1536.
			if (size < 1024L || size % 1024L != 0)
			{
				valueInput.Value = size;
				unitList.SelectedIndex = 0;
			}
			else if (size < 1048576L || size % 1048576L != 0)
			{
				valueInput.Value = size / 1024L;
				unitList.SelectedIndex = 1;
			}
			else if (size < 1073741824L || size % 1073741824L != 0)
			{
				valueInput.Value = size / 1048576L;
				unitList.SelectedIndex = 2;
			}
			else if (size < 1099511627776L || size % 1099511627776L != 0)
			{
				valueInput.Value = size / 1073741824L;
				unitList.SelectedIndex = 3;
			}
			else
			{
				valueInput.Value = size / 1099511627776L;
				unitList.SelectedIndex = 4;
			}
		}
	}

	public Control Control
	{
		get { return container; }
	}

	public NumericSizeFilter()
	{
		valueInput = new NumericUpDown {Location = new System.Drawing.Point(0, 0), Width = 140, Minimum = decimal.Zero, Maximum = new decimal(8388607)};
		unitList = new ChoiceBox {DropDownStyle = ComboBoxStyle.DropDownList, Width = 120, Left = valueInput.Right + 20};
		unitList.Items.AddRange(new object[] { ResourceStrings.GetString(64876), ResourceStrings.GetString(64695), ResourceStrings.GetString(64701), ResourceStrings.GetString(64675), ResourceStrings.GetString(64681) });
		unitList.SelectedIndex = 0;
		// The panel takes the taller control's height so neither control is clipped.
		container = new Panel { Margin = new Padding(0), Padding = new Padding(0), Height = Math.Max(valueInput.Height, unitList.Height) };
		container.Controls.AddRange(new Control[] { valueInput, unitList });

		// Both handlers pass null event args, so subscribers cannot rely on them.
		valueInput.TextChanged += delegate { FilterChanged?.Invoke(this, null); };
		unitList.SelectedIndexChanged += delegate { FilterChanged?.Invoke(this, null); };
		// KeyUp is passed on with the inner control as sender, not this filter.
		foreach (Control control in container.Controls)
			control.KeyUp += (sender, args) => KeyUp?.Invoke(sender, args);
	}

	public void ScaleDpiDependentControls(int dpi)
	{
		valueInput.Left = 0;
		valueInput.Width = DpiScaling.ScaleValue(140, dpi);
		unitList.Width = DpiScaling.ScaleValue(120, dpi);
		container.Height = Math.Max(valueInput.Height, unitList.Height);
		// Set last because Right depends on the width scaled above.
		unitList.Left = valueInput.Right + DpiScaling.ScaleValue(20, dpi);
	}
}
