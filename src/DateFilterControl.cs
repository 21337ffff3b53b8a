using System;
using System.Windows.Forms;

public class DateFilterControl : FilterBase, DpiAwareFilterEditor
{
	/// <summary>
	/// Date editor whose changes and key releases are re-raised as this filter's events.
	/// </summary>
	private readonly ExpiryPicker picker;

	public event EventHandler FilterChanged;

	public event KeyEventHandler KeyUp;

	public bool Ready
	{
		get
		{
			return true;
		}
	}

	public string Name
	{
		get
		{
			return ResourceStrings.GetString(57481);
		}
	}

	public string Hint
	{
		get
		{
			return ResourceStrings.GetString(57369);
		}
	}

	public string Pattern
	{
		get
		{
			// Stores the date as its ToBinary value in decimal text, which keeps DateTimeKind and
			// round-trips through the setter.
			return this.picker.SelectedDate.ToBinary().ToString();
		}
		set
		{
			// long.Parse throws on empty or non-numeric text, leaving the picker's date unchanged.
			this.picker.SelectedDate = DateTime.FromBinary(long.Parse(value));
		}
	}

	public Control Control
	{
		get
		{
			return this.picker;
		}
	}

	public DateFilterControl()
	{
		// UpdateText is wired to OnPickerChanged, so each date change raises FilterChanged.
		this.picker = new ExpiryPicker
		{
			UpdateText = new EventHandler(this.OnPickerChanged)
		};
		this.picker.KeyUp += new KeyEventHandler(this.OnPickerKeyUp);
	}

	public void ScaleDpiDependentControls(int dpi)
	{
		this.picker.ScaleControl(dpi);
	}

	private void OnPickerChanged(object sender, EventArgs e)
	{
		EventHandler eventHandler = this.FilterChanged;
		bool flag = eventHandler == null;
		if (flag)
		{
		}
		else
		{
			// Raised with this control as sender and null event args.
			eventHandler(this, null);
		}
	}

	private void OnPickerKeyUp(object sender, KeyEventArgs e)
	{
		KeyEventHandler keyEventHandler = this.KeyUp;
		bool flag = keyEventHandler == null;
		if (flag)
		{
		}
		else
		{
			// Passes the picker on as sender, not this control, along with the original key args.
			keyEventHandler(sender, e);
		}
	}
}
