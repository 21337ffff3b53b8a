/*
 * Holds one condition for filtering a listing of objects and tests entries against it, round-trips
 * it through JSON and renders it as readable text. The operation picks an operand kind (text,
 * date, time, size or category), and the constructor normalises the text, dates and flags for that
 * kind so that Matches, ToJson and Describe can rely on them. FromJson validates each JSON field
 * against the kind before it calls the constructor. A regular expression is built once, at
 * construction, for the two pattern operations.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using cylelin.lib;

internal sealed class ListingFilter
{
	private readonly cylelin.lib.ListingFilterOperation operation;
	private readonly string text;
	private readonly System.DateTime start;
	private readonly System.DateTime end;
	private readonly PatternRegex pattern;
	private readonly bool caseSensitive;
	private readonly bool useLocalTime;
	/// <summary>
	/// Operand kind: 0 is text matched against the name, 1 is date, 2 is category, 3 is size, 5 is
	/// time, and 4 and 6 are text matched against the object key and the virtual key.
	/// </summary>
	private readonly int kind;
	private readonly long sizeUpperBound;
	private readonly long sizeValue;


	public cylelin.lib.ListingFilterOperation Operation => operation;


	public string Text => text;


	public System.DateTime Start => start;


	public System.DateTime End => end;


	public bool IsDateRange => IsDateOperation(Operation);


	public bool IsTimeKind => Kind == 5;


	/// <summary>
	/// Only the text kinds 0, 4 and 6 have a free-text operand that case sensitivity applies to.
	/// </summary>
	public bool HasOperand => Kind == 0 || Kind == 4 || Kind == 6;


	public bool CaseSensitive => caseSensitive;


	public bool UseLocalTime => useLocalTime;


	public bool IsCategoryKind => (2 == Kind);


	public bool IsSizeKind => (3 == Kind);


	public long SizeValue => sizeValue;


	public long SizeUpperBound => sizeUpperBound;


	public int Kind => kind;


	/// <summary>
	/// An explicit kind overrides the one derived from the operation; FromJson uses this for kinds
	/// 4 and 6, which no operation implies.
	/// </summary>
	public ListingFilter(cylelin.lib.ListingFilterOperation operation, string text, System.DateTime start, System.DateTime end, int? kind = null, long sizeValue = 0L, long sizeUpperBound = 0L, bool caseSensitive = false, bool useLocalTime = false)
	{
		cylelin.lib.ListingFilterOperation op = (this.operation = operation);
		this.kind = kind ?? GetOperandKind(operation);
		// Category text is trimmed so that it compares equal to the trimmed category in Matches,
		// and a null text becomes empty.
		this.text = ((!IsCategoryKind) ? text : text?.Trim()) ?? string.Empty;
		// Date kinds keep only the calendar date, while time kinds keep the time to whole seconds,
		// matching how Matches reduces the entry's timestamp.
		this.start = ((!IsTimeKind) ? start.Date : TruncateToSeconds(start));
		this.end = ((!IsTimeKind) ? end.Date : TruncateToSeconds(end));
		// The flags are forced off when they do not apply to the kind, so ToJson never writes a
		// flag that FromJson would reject.
		this.caseSensitive = (HasOperand && caseSensitive);
		this.useLocalTime = (IsTimeKind && useLocalTime);
		this.sizeValue = sizeValue;
		this.sizeUpperBound = sizeUpperBound;
		// This must come after Text and caseSensitive are set, because the expression is built
		// from both.
		if (op == cylelin.lib.ListingFilterOperation.MatchesPattern || op == cylelin.lib.ListingFilterOperation.DoesNotMatchPattern)
		{
			this.pattern = new PatternRegex(Text, RegexOptions.CultureInvariant | ((!CaseSensitive) ? RegexOptions.IgnoreCase : RegexOptions.None));
		}
	}

	/// <summary>
	/// Drops everything below one second: 10,000,000 ticks make a second, so 12,345,678 ticks
	/// become 10,000,000. The new value has an unspecified DateTimeKind.
	/// </summary>
	private static System.DateTime TruncateToSeconds(System.DateTime value)
	{
		return new System.DateTime(value.Ticks - value.Ticks % 10000000);
	}

	public static bool IsDateOperation(cylelin.lib.ListingFilterOperation operation)
	{
		// The date operations occupy the enum's integer values 6 through 9.
		return (int)operation >= 6 && (int)operation <= 9;
	}

	/// <summary>
	/// The date range is tested first, then time (18 to 21), size (12 to 15) and category; every
	/// other operation is treated as text, kind 0.
	/// </summary>
	public static int GetOperandKind(cylelin.lib.ListingFilterOperation operation)
	{
		if (IsDateOperation(operation))
		{
			return 1;
		}
		if ((int)operation >= 18 && (int)operation <= 21)
		{
			return 5;
		}
		if ((int)operation >= 12 && (int)operation <= 15)
		{
			return 3;
		}
		if (operation == cylelin.lib.ListingFilterOperation.CategoryEquals || operation == cylelin.lib.ListingFilterOperation.CategoryDoesNotEqual)
		{
			return 2;
		}
		return 0;
	}

	/// <summary>
	/// Several operations share a label, such as "Is", so Describe adds a prefix for the subject to
	/// tell them apart.
	/// </summary>
	public static string GetDisplayName(cylelin.lib.ListingFilterOperation operation)
	{
		switch (operation)
		{
			case cylelin.lib.ListingFilterOperation.MatchesPattern:
				return "Matches";
			case cylelin.lib.ListingFilterOperation.DoesNotMatchPattern:
				return "Does not match";
			case cylelin.lib.ListingFilterOperation.Equals:
				return "Is";
			case cylelin.lib.ListingFilterOperation.DoesNotEqual:
				return "Is not";
			case cylelin.lib.ListingFilterOperation.Contains:
				return "Contains";
			case cylelin.lib.ListingFilterOperation.DoesNotContain:
				return "Does not contain";
			case cylelin.lib.ListingFilterOperation.StartsWith:
				return "Starts with";
			case cylelin.lib.ListingFilterOperation.EndsWith:
				return "Ends with";
			case cylelin.lib.ListingFilterOperation.OnDate:
				return "On";
			case cylelin.lib.ListingFilterOperation.OnOrBefore:
				return "On or before";
			case cylelin.lib.ListingFilterOperation.OnOrAfter:
				return "On or after";
			case cylelin.lib.ListingFilterOperation.Between:
				return "Between";
			case cylelin.lib.ListingFilterOperation.CategoryEquals:
				return "Is";
			case cylelin.lib.ListingFilterOperation.CategoryDoesNotEqual:
				return "Is not";
			case cylelin.lib.ListingFilterOperation.SizeEquals:
				return "Is";
			case cylelin.lib.ListingFilterOperation.SizeAtLeast:
				return "At least";
			case cylelin.lib.ListingFilterOperation.SizeAtMost:
				return "At most";
			case cylelin.lib.ListingFilterOperation.SizeBetween:
				return "Between";
			case cylelin.lib.ListingFilterOperation.TimeEquals:
				return "Is";
			case cylelin.lib.ListingFilterOperation.TimeOnOrBefore:
				return "On or before";
			case cylelin.lib.ListingFilterOperation.TimeOnOrAfter:
				return "On or after";
			case cylelin.lib.ListingFilterOperation.TimeBetween:
				return "Between";
			default:
				throw new ArgumentOutOfRangeException("a");
		}
	}

	/// <summary>
	/// Only the argument that fits the kind is consulted; the others are ignored.
	/// </summary>
	public bool Matches(string name, System.DateTime? lastModified, string category, long size = 0L, string objectKey = null, string virtualKey = null)
	{
		if (IsSizeKind)
		{
			switch (Operation)
			{
				case cylelin.lib.ListingFilterOperation.SizeEquals:
					return size == this.SizeValue;
				case cylelin.lib.ListingFilterOperation.SizeAtLeast:
					return size >= this.SizeValue;
				case cylelin.lib.ListingFilterOperation.SizeAtMost:
					return size <= this.SizeValue;
				case cylelin.lib.ListingFilterOperation.SizeBetween:
					// Both bounds are inclusive: with 100 and 200, a size of 200 matches and 201
					// does not.
					return size >= this.SizeValue && size <= this.SizeUpperBound;
			}
		}
		if (IsCategoryKind)
		{
			// A null category counts as empty, so it matches a filter whose text is empty.
			bool flag = string.Equals(category?.Trim() ?? string.Empty, this.Text, StringComparison.OrdinalIgnoreCase);
			// Every category operation other than CategoryEquals is treated as its negation.
			if (cylelin.lib.ListingFilterOperation.CategoryEquals != this.Operation)
			{
				return !flag;
			}
			return flag;
		}
		if (IsDateRange || IsTimeKind)
		{
			// A missing timestamp, or one equal to DateTime.MinValue, never matches any date or
			// time condition.
			if (lastModified.HasValue && lastModified.Value != System.DateTime.MinValue)
			{
				System.DateTime value = lastModified.Value;
				// The timestamp is brought to UTC first, so date and time comparisons do not
				// depend on the kind of the value passed in.
				System.DateTime date = value.ToUniversalTime();
				if (IsTimeKind)
				{
					// Truncation matches the stored Start and End: 10:15:30.9 is compared as
					// 10:15:30, so TimeEquals with 10:15:30 holds.
					date = TruncateToSeconds(UseLocalTime ? date.ToLocalTime() : date);
					switch (Operation)
					{
						case cylelin.lib.ListingFilterOperation.TimeEquals:
							return date == this.Start;
						case cylelin.lib.ListingFilterOperation.TimeOnOrBefore:
							return date <= this.Start;
						case cylelin.lib.ListingFilterOperation.TimeOnOrAfter:
							return date >= this.Start;
						case cylelin.lib.ListingFilterOperation.TimeBetween:
							if (date >= this.Start)
							{
								return date <= this.End;
							}
							return false;
					}
					return false;
				}
				// Only the UTC calendar date is compared, so 23:30 UTC on one day matches OnDate
				// for that day, whatever the local date.
				date = date.Date;
				switch (Operation)
				{
					case cylelin.lib.ListingFilterOperation.OnDate:
						return date == this.Start;
					case cylelin.lib.ListingFilterOperation.OnOrBefore:
						return date <= this.Start;
					case cylelin.lib.ListingFilterOperation.OnOrAfter:
						return date >= this.Start;
					case cylelin.lib.ListingFilterOperation.Between:
						if (date >= this.Start)
						{
							return date <= this.End;
						}
						return false;
				}
			}
			return false;
		}
		string candidate;
		// Kind 4 reads the object key alone, kind 6 falls back to the name when there is no
		// virtual key, and every other kind reads the name.
		if (Kind != 0)
		{
			switch (Kind)
			{
				case 4:
					candidate = objectKey;
					break;
				case 6:
					candidate = virtualKey ?? name;
					break;
				default:
					candidate = name;
					break;
			}
		}
		else
		{
			candidate = name;
		}
		// A null candidate becomes empty, so Equals with an empty Text would hold and Contains
		// always holds.
		string value2 = candidate ?? string.Empty;
		System.StringComparison value3 = CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
		switch (Operation)
		{
			case cylelin.lib.ListingFilterOperation.MatchesPattern:
				// The pattern's case handling comes from the options chosen in the constructor,
				// not from the comparison above.
				return pattern.IsMatch(value2);
			case cylelin.lib.ListingFilterOperation.DoesNotMatchPattern:
				return !pattern.IsMatch(value2);
			case cylelin.lib.ListingFilterOperation.Equals:
				return value2.Equals(this.Text, value3);
			case cylelin.lib.ListingFilterOperation.DoesNotEqual:
				return !value2.Equals(this.Text, value3);
			case cylelin.lib.ListingFilterOperation.Contains:
				return value2.IndexOf(this.Text, value3) >= 0;
			case cylelin.lib.ListingFilterOperation.DoesNotContain:
				return value2.IndexOf(this.Text, value3) < 0;
			case cylelin.lib.ListingFilterOperation.StartsWith:
				return value2.StartsWith(this.Text, value3);
			case cylelin.lib.ListingFilterOperation.EndsWith:
				return value2.EndsWith(this.Text, value3);
		}
		return false;
	}


	public JObject ToJson()
	{
		// The operation goes out as its integer value, which FromJson checks against the defined
		// enum values.
		JObject jObject = new JObject { ["operation"] = (int)Operation };
		int kind = this.Kind;
		// Only kinds 4 and 6 are written, because every other kind is derived again from the
		// operation when read.
		if (kind == 4 || kind == 6)
		{
			jObject["conditionType"] = kind;
		}
		if (CaseSensitive)
		{
			jObject["caseSensitive"] = true;
		}
		if (UseLocalTime)
		{
			// The local-time flag is stored under the key "anyTimeZone", which FromJson reads back
			// into UseLocalTime.
			jObject["anyTimeZone"] = true;
		}
		if (IsSizeKind)
		{
			// Both sizes are written for every size operation, and FromJson requires both even
			// when the upper bound is unused.
			jObject["minSize"] = SizeValue;
			jObject["maxSize"] = SizeUpperBound;
		}
		else if (!IsDateRange && !IsTimeKind)
		{
			jObject["pattern"] = Text;
		}
		else
		{
			// These formats must stay in step with the ones FromJson parses with, or saved filters
			// can no longer be read.
			string format = (IsTimeKind ? "yyyy-MM-dd HH:mm:ssK" : "yyyy-MM-dd");
			jObject["minValue"] = Start.ToString(format, CultureInfo.InvariantCulture);
			jObject["maxValue"] = End.ToString(format, CultureInfo.InvariantCulture);
		}
		return jObject;
	}


	/// <summary>
	/// Throws FormatException for any field that is missing, has the wrong JSON type or does not
	/// fit the operation's kind.
	/// </summary>
	public static ListingFilter FromJson(JToken token)
	{
		if (!(token is JObject) || token["operation"]?.Type != JTokenType.Integer)
		{
			throw new FormatException("Parsing filter: invalid operation");
		}
		cylelin.lib.ListingFilterOperation listingFilterOperation = (cylelin.lib.ListingFilterOperation)(int)token["operation"];
		if (!Enum.IsDefined(typeof(cylelin.lib.ListingFilterOperation), listingFilterOperation))
		{
			throw new FormatException("Parsing filter: undefined operation");
		}
		int kind = GetOperandKind(listingFilterOperation);
		if (token["conditionType"] != null)
		{
			// A condition type is accepted only as 4 or 6, and only for an operation whose own
			// kind is text.
			if (token["conditionType"].Type != JTokenType.Integer || ((int)token["conditionType"] != 4 && (int)token["conditionType"] != 6) || kind != 0)
			{
				throw new FormatException("Parsing filter: inconsistent condition type");
			}
			kind = (int)token["conditionType"];
		}
		// The check uses the operation's own kind, which is text for kinds 4 and 6 as well.
		if (token["caseSensitive"] != null && (token["caseSensitive"].Type != JTokenType.Boolean || GetOperandKind(listingFilterOperation) != 0))
		{
			throw new FormatException("Parsing filter: inconsistent case sensitivity");
		}
		if (token["anyTimeZone"] != null && (token["anyTimeZone"].Type != JTokenType.Boolean || kind != 5))
		{
			throw new FormatException("Parsing filter: inconsistent any time zone");
		}
		bool? flag = (bool?)token["caseSensitive"];
		bool caseSensitive = flag.GetValueOrDefault();
		bool? flag2 = (bool?)token["anyTimeZone"];
		bool anyTimeZone = flag2.GetValueOrDefault();
		if (kind == 3)
		{
			if (token["minSize"]?.Type != JTokenType.Integer || token["maxSize"]?.Type != JTokenType.Integer)
			{
				throw new FormatException("Parsing filter: invalid minSize or maxSize");
			}
			long minSize = (long)token["minSize"];
			long num = (long)token["maxSize"];
			// Negative sizes are rejected for every size operation, not only for SizeBetween.
			if ((minSize < 0) | (num < 0))
			{
				throw new FormatException("Parsing filter: invalid values for minSize or maxSize");
			}
			if (listingFilterOperation == cylelin.lib.ListingFilterOperation.SizeBetween && num < minSize)
			{
				throw new FormatException("Parsing filter: maxSize cannot be less than minSize");
			}
			// The upper bound is not checked against the lower one here except for SizeBetween.
			return new ListingFilter(listingFilterOperation, string.Empty, System.DateTime.MinValue, System.DateTime.MinValue, kind, minSize, num);
		}
		System.DateTime end;
		System.DateTime start;
		if (kind != 1 && kind != 5)
		{
			if (token["pattern"]?.Type != JTokenType.String)
			{
				throw new FormatException("Parsing filter: invalid pattern");
			}
			string text = (string)token["pattern"];
			// Category filters may have a blank pattern, which Describe shows as "None", while
			// every text kind needs visible text.
			if (2 != GetOperandKind(listingFilterOperation) && string.IsNullOrWhiteSpace(text))
			{
				throw new FormatException("Parsing filter: empty pattern");
			}
			return new ListingFilter(listingFilterOperation, text, System.DateTime.MinValue, System.DateTime.MinValue, kind, 0L, 0L, caseSensitive);
		}
		if (token["minValue"]?.Type != JTokenType.String || token["maxValue"]?.Type != JTokenType.String)
		{
			throw new FormatException("Parsing filter: invalid minValue or maxValue");
		}
		string format = ((kind == 5) ? "yyyy-MM-dd HH:mm:ssK" : "yyyy-MM-dd");
		// ParseExact throws FormatException when the text does not fit the format exactly, so a
		// date filter given a time string fails here.
		start = System.DateTime.ParseExact((string)token["minValue"], format, CultureInfo.InvariantCulture);
		end = System.DateTime.ParseExact((string)token["maxValue"], format, CultureInfo.InvariantCulture);
		if (listingFilterOperation == cylelin.lib.ListingFilterOperation.Between || listingFilterOperation == cylelin.lib.ListingFilterOperation.TimeBetween)
		{
			if (end < start)
			{
				throw new FormatException("Parsing filter: invalid values for minValue or maxValue");
			}
		}
		// The kind is left to the constructor to derive, and case sensitivity is not carried over
		// for date and time filters.
		return new ListingFilter(listingFilterOperation, string.Empty, start, end, default(int?), 0L, 0L, false, anyTimeZone);
	}


	/// <summary>
	/// Mode 0 uses the short labels "Category" and "Date", and any other mode uses "Condition" and
	/// "Last change date".
	/// </summary>
	public string Describe(int mode)
	{
		if (IsSizeKind)
		{
			string text = $"Size {GetDisplayName(Operation)} {this.SizeValue} bytes";
			if (Operation == cylelin.lib.ListingFilterOperation.SizeBetween)
			{
				return $"{text} and {this.SizeUpperBound} bytes";
			}
			return text;
		}
		if (IsCategoryKind)
		{
			// An empty category text is shown as "None" rather than as a trailing space.
			return ((mode == 0) ? "Category " : "Condition ") + GetDisplayName(Operation) + " " + (string.IsNullOrEmpty(Text) ? "None" : Text);
		}
		if (HasOperand)
		{
			string text;
			switch (Kind)
			{
				case 4:
					text = "Object key";
					break;
				case 6:
					text = "Virtual key";
					break;
				default:
					text = "Object name";
					break;
			}
			return text + " " + GetDisplayName(Operation) + " " + Text + (CaseSensitive ? " (Case-Sensitive)" : string.Empty);
		}
		if (IsTimeKind)
		{
			// Only the time of day is shown, followed by whether comparisons happen in local time
			// or in UTC.
			string text = "Time " + GetDisplayName(Operation) + " " + string.Format("{0:HH:mm:ss}", Start);
			if (Operation == cylelin.lib.ListingFilterOperation.TimeBetween)
			{
				text += $" and {End:HH:mm:ss}";
			}
			return text + (UseLocalTime ? " (Local)" : " (UTC)");
		}
		// Date filters reach this point because every other kind returned earlier.
		string text2 = ((mode == 0) ? "Date " : "Last change date ") + GetDisplayName(Operation) + " " + $"{Start:yyyy-MM-dd}";
		if (cylelin.lib.ListingFilterOperation.Between == Operation)
		{
			text2 = $"{text2} and {End:yyyy-MM-dd}";
		}
		return text2;
	}
}
