/*
 * Lets the user build a filter from a list of FilterEntryControl rows, joins them with a match-all
 * or match-any choice and an invert flag, and hands the outcome back in Result. The constructor
 * picks a FilterHistory from the filter's level and the mode, builds the controls, sets texts for
 * that case, loads the incoming rules as rows and fills the history drop-down. The rows live in
 * flpChildControls. UpdateEntryLayout resizes, spaces and numbers them after each add, removal,
 * resize or layout pass, and GrowToFitEntries makes the window taller when they overflow. OK
 * validates the rows, stores the result and adds it to the history, while history menu items load
 * a saved filter back into the rows.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using cylelin.lib;
using cylelin.ui.Properties;

#nullable enable

sealed partial class EntryFilterDialog : MainForm6 {
	/// <summary>
	/// Base size passed to the base constructor. Only the default level (level 1, mode 0) keeps its
	/// 700 width as the minimum; other cases use 600.
	/// </summary>
	private static readonly Size StandardSize = new Size (700, 440);

	/// <summary>
	/// Passed unchanged to every FilterEntryControl the dialog creates.
	/// </summary>
	private readonly SelectionOption[] options;

	private readonly int level;

	/// <summary>
	/// Chosen once in the constructor and used for suggestions, the drop-down menu and saving the
	/// applied result.
	/// </summary>
	private readonly FilterHistory history;

	private readonly int mode;

	private RuleSet3 result;
	private System.ComponentModel.IContainer? components = null;
	private TableLayoutPanel tlpMain;
	private Panel pnlHeader;
	private PictureBox picLogo;
	private TextLabel lblName;
	private TextLabel lblSubtitle;
	private HelpLinkLabel lnkHelp;
	private SeparatorLine lnLine;
	private Panel pnlGap;
	private FlowLayoutPanel flpMode;
	private TextLabel lblMode;
	private ChoiceBox cmbMatch;
	private TextLabel lblMatch;
	private FlowLayoutPanel flpChildControls;
	private DpiAwareToolStrip tsBottom;
	private ToolStripButton btnAdd;
	private ToolStripSeparator sepLeft;
	private CheckBoxHost chkInvert;
	private CheckBoxHost chkOption;
	private ToolStripSeparator sepRight;
	private ToolStripButton btnClear;
	private ToolStripDropDownButton btnMenu;
	private ToolStripButton btnCancel;
	private ToolStripButton btnOk;

	/// <summary>
	/// True only for level 1 with mode 0. That case gets its own texts, the wider minimum width and
	/// the visible chkOption box.
	/// </summary>
	private bool IsDefaultLevel => 1 == this.level && 0 == this.mode;

	/// <summary>
	/// In any nonzero mode, Clear closes the dialog with an empty rule set instead of resetting the
	/// rows.
	/// </summary>
	private bool AppliesOnClear => 0 != this.mode;

	protected override PictureBox LogoBox => picLogo;

	protected override Image[] ButtonImages => ImageSets.SecondImages;

	/// <summary>
	/// For example, the default level gives 700 x 440 and every other case gives 600 x 440.
	/// </summary>
	protected override Size BaseMinimumSize => new Size(IsDefaultLevel ? EntryFilterDialog.StandardSize.Width : 600, EntryFilterDialog.StandardSize.Height);

	public RuleSet3 Result {
		get => this.result;
		private set => this.result = value;
	}

	/// <summary>
	/// Callers read this together with Result. The box is shown only at the default level, so
	/// elsewhere it keeps the constructor's optionChecked value.
	/// </summary>
	public bool IsOptionChecked => this.chkOption.Checked;

	/// <summary>
	/// Builds a fresh array on each read in panel order. It assumes every child of the panel is a
	/// FilterEntryControl, since Cast throws on any other type.
	/// </summary>
	private FilterEntryControl[] Entries => this.flpChildControls.Controls.Cast<FilterEntryControl>().ToArray();

	/// <summary>
	/// The order matters: InitializeTexts needs the controls from InitializeComponent, and
	/// LoadFilter runs before RefreshHistoryMenu so the new rows receive the history suggestions.
	/// HookEvents runs last, so the panel's Layout and SizeChanged handlers are not attached while
	/// the first rows are built.
	/// </summary>
	public EntryFilterDialog(RuleSet3 filter, SelectionOption[] options, int mode = 0, bool optionChecked = false): base(EntryFilterDialog.StandardSize) {
		this.options = options;
		this.level = filter.Level;
		this.mode = mode;

		// Level 0 wins over mode. For example, level 0 with mode 2 still gets LevelZero, and any
		// mode other than 0 or 2 shares OtherModes.
		this.history = 0 == this.level ? FilterHistory.LevelZero :
			this.mode == 0 ? FilterHistory.ModeZero :
			2 == this.mode ? FilterHistory.ModeTwo :
			FilterHistory.OtherModes;

		this.SuspendLayout ();
		this.InitializeComponent ();
		this.InitializeTexts ();
		this.ResumeLayout (true);

		this.chkOption.Checked = optionChecked;
		this.LoadFilter (filter);
		this.RefreshHistoryMenu ();
		this.HookEvents ();
	}

	/// <summary>
	/// Each branch sets the same six properties, following the same precedence as the history
	/// choice: level 0 first, then the default level, then mode 2, then everything else.
	/// </summary>
	private void InitializeTexts () {
		if ( 0 == this.level ) {
			this.Name = ResourceStrings.GetString(94936);
			this.Text = ResourceStrings.GetString(94634);
			this.lblSubtitle.Text = ResourceStrings.GetString(94961);
			this.lnkHelp.HelpTopic = Endpoints.UserLinks.Me;
			this.chkInvert.ToolTipText = ResourceStrings.GetString(94790);
			this.btnOk.Text = ResourceStrings.GetString(94604);
		} else if ( this.IsDefaultLevel ) {
			this.Name = ResourceStrings.GetString(94684);
			this.Text = ResourceStrings.GetString(94358);
			this.lblSubtitle.Text = ResourceStrings.GetString(94553);
			this.lnkHelp.HelpTopic = Endpoints.ReportLinks.Export;
			this.chkInvert.ToolTipText = ResourceStrings.GetString(94710);
			this.btnOk.Text = ResourceStrings.GetString(94604);
		} else if (2 == this.mode) {
			this.Name = ResourceStrings.GetString(94343);
			this.Text = ResourceStrings.GetString(94386);
			this.lblSubtitle.Text = ResourceStrings.GetString(94382);
			this.lnkHelp.HelpTopic = Endpoints.ReportLinks.Yearly;
			this.chkInvert.ToolTipText = ResourceStrings.GetString(94228);
			this.btnOk.Text = ResourceStrings.GetString(95792);
		} else {
			this.Name = ResourceStrings.GetString(87803);
			this.Text = ResourceStrings.GetString(87566);
			this.lblSubtitle.Text = ResourceStrings.GetString(87608);
			this.lnkHelp.HelpTopic = Endpoints.ReportLinks.Monthly;
			this.chkInvert.ToolTipText = ResourceStrings.GetString(87673);
			this.btnOk.Text = ResourceStrings.GetString(87436);
		}

		// This runs after InitializeComponent and overrides the minimum and client sizes set
		// there. At the default level the client size becomes 684 x 405, which is 700 minus two
		// 8-pixel margins.
		this.MinimumSize = this.BaseMinimumSize;
		this.lblName.Text = this.Text;
		this.ClientSize = new Size (
			this.MinimumSize.Width - (2 * 8),
			405
		);

		// Rounded edges are switched off for the bottom toolbar.
		this.tsBottom.Renderer = new BorderlessToolStripRenderer {
			RoundedEdges = false
		};

		this.chkOption.Visible = this.IsDefaultLevel;

		// The tooltip depends on whether Clear closes the dialog or only resets the rows.
		this.btnClear.ToolTipText = this.AppliesOnClear ? ResourceStrings.GetString(87517) : ResourceStrings.GetString(87475);
	}

	private void HookEvents () {
		this.Shown				+= new EventHandler					(this.HandleShown);
		this.flpChildControls.Layout			+= new LayoutEventHandler			(this.HandleEntriesLayout);
		this.flpChildControls.Parent.SizeChanged	+= new EventHandler					(this.HandleEntriesParentSizeChanged);
		this.btnAdd.Click			+= new EventHandler					(this.HandleAddClick);
		this.btnCancel.Click			+= new EventHandler					(this.HandleCancelClick);
		this.btnMenu.DropDownOpening	+= new EventHandler					(this.HandleMenuOpening);
		this.btnClear.Click			+= new EventHandler					(this.HandleClearClick);
		this.btnOk.Click			+= new EventHandler					(this.HandleOkClick);
	}

	private RuleSet3[] GetHistory () => this.history.GetRecent(30);

	/// <summary>
	/// Only history entries with exactly one rule, of kind 0 and using MatchesPattern, supply
	/// suggestions. Their texts are de-duplicated, so two saved filters with the same pattern
	/// produce one suggestion.
	/// </summary>
	private string[] GetPatternSuggestions () => this.GetHistory().Where(filter => 1 == filter.Rules.Length && filter.Rules[0].Kind == 0 && ListingFilterOperation.MatchesPattern == filter.Rules[0].Operation).Select(filter => filter.Rules[0].Text).Distinct().ToArray();
	
	/// <summary>
	/// Rebuilds all rows from a rule set and is used for the initial filter, history items and the
	/// mode-0 Clear. Layout is suspended so the removals and additions reflow once.
	/// </summary>
	private void LoadFilter (RuleSet3 filter) {
		this.flpChildControls.SuspendLayout();

		// Disposing a control removes it from its parent's Controls, so this always disposes the
		// current first row until none are left.
		for (; 0 < this.Entries.Length; this.Entries[0].Dispose()) ;

		// Index 0 of cmbMatch stands for match-all, and ApplyFilter reads it back the same way.
		this.cmbMatch.SelectedIndex = filter.MatchAll ? 0 : 1;
		this.chkInvert.Checked = filter.Inverted;

		// A rule set without rules still gets one blank MatchesPattern row dated today, so the
		// panel is never empty and Entries[0] and First() stay valid.
		if (filter.HasRules) {
			foreach (ListingFilter rule in filter.Rules) {
				this.AddEntry (rule);
			}
		} else {
			this.AddEntry (
				new ListingFilter (
					ListingFilterOperation.MatchesPattern,
					string.Empty,
					DateTime.Today,
					DateTime.Today,
					null,
					0L,
					0L,
					false,
					false
				)
			);
		}

		this.flpChildControls.ResumeLayout (true);
		this.UpdateEntryLayout ();
	}

	/// <summary>
	/// Each row gets the current suggestions, the shared options and the dialog's level and mode.
	/// It is wired so that removing, resizing or changing its layout re-runs UpdateEntryLayout.
	/// </summary>
	private void AddEntry (ListingFilter filter) {
		FilterEntryControl entry = new (filter, this.GetPatternSuggestions(), this.options, this.level, this.mode) {
			Font = this.Font
		};

		this.flpChildControls.Controls.Add (entry);
		// A row asks for its removal but does not dispose itself. The dialog disposes it and then
		// renumbers the rows that remain.
		entry.RemoveRequested += (_, _) => { entry.Dispose (); this.UpdateEntryLayout (); };
		// The window only grows while it is visible. Before it is shown, HandleShown does the
		// first growth.
		entry.SizeChanged += (_, _) => { this.UpdateEntryLayout (); if ( this.Visible ) this.GrowToFitEntries (); };
		entry.LayoutChanged += (_, _) => this.UpdateEntryLayout ();
		this.UpdateEntryLayout ();

		// Rows created before the handle exists, such as those added from the constructor, skip
		// text-box and key hooking and window growth here.
		if (this.IsHandleCreated) {
			base.HookTextBoxes (entry);
			this.HookKeyDown (entry);
			this.GrowToFitEntries ();
		}
	}

	/// <summary>
	/// Grows the window by the height the rows need beyond the panel's client height, including
	/// margins. It never shrinks the window.
	/// </summary>
	private void GrowToFitEntries () {
		int delta = this.Entries.Sum(entry => entry.Height + entry.Margin.Vertical) - this.flpChildControls.ClientSize.Height;
		if (delta <= 0)
			return;

		// Capped at three quarters of the screen's working area. For example, with a 1040-pixel
		// working area the window stops at 780, and the panel scrolls beyond that.
		this.Height = Math.Min(
			this.Height + delta,
			Screen.FromControl(this).WorkingArea.Height * 3 / 4
		);
	}

	/// <summary>
	/// Stacks the rows at the panel's width with a DPI-scaled gap between them, numbers them, and
	/// shows the match-mode strip only when more than one row exists.
	/// </summary>
	private void UpdateEntryLayout () {
		FilterEntryControl[] entries = this.Entries;
		if (entries.Length == 0)
			return;

		int gap = DpiScaling.ScaleValue (18, ControlDpi.Of(this));
		// Despite its name, this holds the total stacked height of the rows plus the gaps. When it
		// exceeds the panel height a vertical scrollbar appears, so its width is taken off each
		// row.
		int neededWidth = entries.Sum (p => p.Height) + (gap * (entries.Length-1));
		int availableWidth = this.flpChildControls.Width - (neededWidth > this.flpChildControls.Height ? SystemInformation.VerticalScrollBarWidth : 0);

		for (int index = 0; index < entries.Length; ++index) {
			entries[index].Width = Math.Max (0, availableWidth);
			// Only rows before the last get a bottom gap, so the last row does not add trailing
			// space.
			entries[index].Margin = new (0, 0, 0, index < entries.Length-1 ? gap : 0);
			// The position is one-based, and the flag tells the row whether it is one of several.
			entries[index].SetPosition (index + 1, entries.Length > 1);
			entries[index].PerformLayout ();
		}

		this.flpMode.Visible = entries.Length > 1;
		TableLayoutPanel table = (TableLayoutPanel) this.flpChildControls.Parent;
		Control host = this.flpMode.Parent;
		int modeHeight = entries.Length > 1 ? this.flpMode.PreferredSize.Height + DpiScaling.ScaleValue (6, ControlDpi.Of(this)) : 0;
		// The gap row's height is recomputed on each pass. With a single row it collapses to
		// host.Margin.Top, which is 14 from InitializeComponent. With two or more it also makes
		// room for the mode strip plus 6 scaled pixels.
		table.RowStyles [table.GetRow (host)].Height = host.Margin.Top + modeHeight;
		// chkOption is usable only while every row reports IsActive.
		this.chkOption.Enabled = entries.All (p => p.IsActive);
	}

	/// <summary>
	/// Merges categories, the current allowed channel kinds and the SameSite values of the given
	/// cookies. De-duplication compares the kind values themselves, before they are projected to
	/// their Text.
	/// </summary>
	public static SelectionOption[] BuildDescriptors (Cookie[] cookies) => Category.AllValues.Concat (ChannelKindCatalog.Current.AllowedKinds).Concat (cookies.Select (p => p.SameSite)).Distinct ().Select (kind => new SelectionOption (kind.Text, null)).ToArray ();

	/// <summary>
	/// If every row is blank, the dialog closes with an empty rule set for the level and nothing is
	/// added to the history.
	/// </summary>
	private void ApplyFilter () {
		FilterEntryControl[] entries = this.Entries;
		if (entries.All (entry => entry.IsBlank)) {
			this.Result = new (this.level);
			this.CloseWithResult (DialogResult.OK);
			return;
		}
		// Stops at the first row with a validation error, shows its message and focuses that row,
		// leaving the dialog open.
		for (int i = 0; i < entries.Length; ++i) {
			FilterEntryControl entry = entries[i];
			if (null != entry.ValidationError) {
				MessageBox.Show (this, entry.ValidationError, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				entry.FocusInput ();
				return;
			}
		}

		// Rows keep their panel order. The match-all flag comes from cmbMatch index 0 and the
		// invert flag from chkInvert.
		this.Result = new (entries.Select (entry => entry.Filter).ToArray (), this.cmbMatch.SelectedIndex == 0, this.chkInvert.Checked, this.level);
		this.history.Add (this.Result);
		this.CloseWithResult (DialogResult.OK);
	}

	/// <summary>
	/// Runs before each drop-down opens, so the history is reloaded from its store and the menu is
	/// rebuilt from scratch every time. It also pushes fresh pattern suggestions into the rows that
	/// already exist.
	/// </summary>
	private void RefreshHistoryMenu () {
		this.history.Reload ();

		string[] suggestions = this.GetPatternSuggestions ();
		foreach (FilterEntryControl entry in this.Entries) {
			entry.SetSuggestions (suggestions);
		}
		// Disposing the first item removes it from the drop-down, so the loop empties the menu
		// whatever item types it holds.
		for (; 0 < this.btnMenu.DropDownItems.Count; this.btnMenu.DropDownItems[0].Dispose());

		foreach (RuleSet3 filter in this.GetHistory ()) {
			ToolStripMenuItem item = new ToolStripMenuItem (filter.ToString ());
			// Each item captures its own filter, and clicking it replaces all rows with that
			// filter's rules.
			item.Click += (_, _) => { this.LoadFilter (filter); this.Entries [0].FocusInput (); };
			this.btnMenu.DropDownItems.Add (item);
		}

		// When there is no history, a disabled placeholder item appears above the commands.
		if (0 == this.btnMenu.DropDownItems.Count)
			this.btnMenu.DropDownItems.Add (new ToolStripMenuItem (ResourceStrings.GetString (87376)) { Enabled = false });

		this.btnMenu.DropDownItems.AddRange (
			new ToolStripItem [] {
				new ToolStripSeparator (),
				new AppMenuItem {
					Text = ResourceStrings.GetString (87405),
					Images = ImageArrayCatalog.ImageArray09,
					ClickHandler = this.HandleManageFiltersClick
				},
				new AppMenuItem {
					Text = ResourceStrings.GetString (87400),
					Images = ImageArrayCatalog.ImageArray17,
					Enabled = this.history.HasEntries (),
					ClickHandler = this.HandleClearHistoryClick
				}
			}
		);

		// The items were just recreated, so the scaling and theme have to be applied again on
		// every rebuild.
		DpiScaling.ScaleToolStripItems (this.btnMenu.DropDown, 16, ControlDpi.Of(this));
		MainForm6.ApplyThemeToForm (this.btnMenu.DropDown);
	}

	/// <summary>
	/// Re-scales the toolbar icons and each button's image for the new DPI.
	/// </summary>
	protected override void ApplyDpiScaling (int dpi) {
		base.ApplyDpiScaling (dpi);

		DpiScaling.ScaleToolStripIconSize (this.tsBottom, 16, dpi);
		DpiScaling.ScaleToolStripItems (this.btnMenu.DropDown, 16, dpi);
		DpiScaling.ScaleToolStripItemImage (this.btnAdd, 16, dpi, ImageArrayCatalog.ImageArray06);
		DpiScaling.ScaleToolStripItemImage (this.btnClear, 16, dpi, ImageArrayCatalog.ImageArray17);
		DpiScaling.ScaleToolStripItemImage (this.btnMenu, 16, dpi, ImageArrayCatalog.ImageArray21);
		DpiScaling.ScaleToolStripItemImage (this.btnOk, 16, dpi, ImageArrayCatalog.ImageArray44);
		DpiScaling.ScaleToolStripItemImage (this.btnCancel, 16, dpi, ImageArrayCatalog.ImageArray45);

		// Toolbar buttons get 2 scaled pixels of horizontal padding and 4 of vertical padding.
		int horizontal = DpiScaling.ScaleValue (2, dpi),
		vertical = DpiScaling.ScaleValue (4, dpi);

		foreach (ToolStripItem item in new ToolStripItem [] { this.btnAdd, this.btnClear, this.btnMenu, this.btnOk, this.btnCancel }) {
			item.Padding = new Padding (horizontal, vertical, horizontal, vertical);
		}

		// The vertical value is reused as the checkboxes' left and right margin.
		this.chkOption.Margin = this.chkInvert.Margin = new Padding (vertical, 0, vertical, 0);
	}

	protected override void ClickDefaultButton () => this.btnOk.PerformClick ();

	/// <summary>
	/// Enter goes through ClickDefaultButton and Escape through the Cancel button. Returning true
	/// consumes the key so the base does not handle it as well.
	/// </summary>
	protected override bool ProcessDialogKey (Keys keyData) {
		if (Keys.Return == keyData) {
			this.ClickDefaultButton ();
			return true;
		} else if (Keys.Escape == keyData) {
			this.btnCancel.PerformClick ();
			return true;
		}

		return base.ProcessDialogKey (keyData);
	}

	/// <summary>
	/// Disposes the components container when there is one, then lets the base form dispose the
	/// rest.
	/// </summary>
	protected override void Dispose (bool disposing) {
		if (disposing) {
			System.ComponentModel.IContainer? container = components;
			container?.Dispose ();
		}
		base.Dispose (disposing);
	}

	private void InitializeComponent () {
		this.tlpMain = new TableLayoutPanel ();
		this.pnlHeader = new Panel ();
		this.picLogo = new PictureBox ();
		this.lblName = new TextLabel ();
		this.lblSubtitle = new TextLabel ();
		this.lnkHelp = new HelpLinkLabel ();
		this.lnLine = new SeparatorLine ();
		this.pnlGap = new Panel ();
		this.flpMode = new FlowLayoutPanel ();
		this.lblMode = new TextLabel ();
		this.cmbMatch = new ChoiceBox ();
		this.lblMatch = new TextLabel ();
		this.flpChildControls = new FlowLayoutPanel ();
		this.tsBottom = new DpiAwareToolStrip ();
		this.btnAdd = new ToolStripButton ();
		this.sepLeft = new ToolStripSeparator ();
		this.chkInvert = new CheckBoxHost ();
		this.chkOption = new CheckBoxHost ();
		this.sepRight = new ToolStripSeparator ();
		this.btnClear = new ToolStripButton ();
		this.btnMenu = new ToolStripDropDownButton ();
		this.btnCancel = new ToolStripButton ();
		this.btnOk = new ToolStripButton ();
		((System.ComponentModel.ISupportInitialize) (this.picLogo)).BeginInit ();
		this.SuspendLayout ();
		//
		// tlpMain
		//
		this.tlpMain.Dock = DockStyle.Fill;
		// The padding is 16 on the left, 12 at the top, 13 on the right and 13 at the bottom.
		this.tlpMain.Padding = new Padding (2 * 8, 3 * 4, (2 * 8) - 3, 3 * 4 + 1);
		this.tlpMain.ColumnCount = 1;
		this.tlpMain.ColumnStyles.Add (new ColumnStyle (SizeType.Percent, 100F));
		this.tlpMain.RowCount = 4;
		// Rows from top to bottom: a 71-pixel header, a 14-pixel gap row that UpdateEntryLayout
		// later resizes, the filling row list, and a 42-pixel toolbar.
		this.tlpMain.RowStyles.Add (new RowStyle (SizeType.Absolute, 71F));
		this.tlpMain.RowStyles.Add (new RowStyle (SizeType.Absolute, 14F));
		this.tlpMain.RowStyles.Add (new RowStyle (SizeType.Percent, 100F));
		this.tlpMain.RowStyles.Add (new RowStyle (SizeType.Absolute, 42F));
		this.tlpMain.Name = ResourceStrings.GetString (90026);
		this.tlpMain.Controls.Add (this.pnlHeader, 0, 0);
		this.tlpMain.Controls.Add (this.pnlGap, 0, 1);
		this.tlpMain.Controls.Add (this.flpChildControls, 0, 2);
		this.tlpMain.Controls.Add (this.tsBottom, 0, 3);
		this.Font = new Font(ResourceStrings.GetString (88739), 9.75F);
		//
		// pnlHeader
		//
		this.pnlHeader.Size = new Size (605, 71);
		this.pnlHeader.Dock = DockStyle.Fill;
		this.pnlHeader.Margin = Padding.Empty;
		this.pnlHeader.Name = ResourceStrings.GetString (90078);
		this.pnlHeader.Controls.Add (this.picLogo);
		this.pnlHeader.Controls.Add (this.lblName);
		this.pnlHeader.Controls.Add (this.lblSubtitle);
		this.pnlHeader.Controls.Add (this.lnkHelp);
		this.pnlHeader.Controls.Add (this.lnLine);
		//
		// picLogo
		//
		this.picLogo.Image = Resources.Image082;
		this.picLogo.Size = new Size (3 * 16, 3 * 16);
		this.picLogo.Location = new Point (1 * 0, 1 * 3);
		//
		// lblName
		//
		this.lblName.Text = ResourceStrings.GetString (88089);
		this.lblName.AutoSize = true;
		this.lblName.Font = new Font(ResourceStrings.GetString (88739), 10.75F, FontStyle.Bold);
		this.lblName.Location = new Point (1 * 63, 1 * 3);
		this.lblName.Name = ResourceStrings.GetString (88511);
		//
		// lblSubtitle
		//
		this.lblSubtitle.Text = ResourceStrings.GetString (88484);
		this.lblSubtitle.AutoSize = true;
		this.lblSubtitle.Location = new Point (63, 35);
		this.lblSubtitle.Name = ResourceStrings.GetString (88567);
		this.lnkHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.lnkHelp.Text = ResourceStrings.GetString (88217);
		this.lnkHelp.AutoSize = true;
		this.lnkHelp.Location = new Point (532, 0);
		this.lnkHelp.Name = ResourceStrings.GetString (89992);
		//
		// lnLine
		//
		this.lnLine.Dock = DockStyle.Bottom;
		this.lnLine.Height = 2;
		this.lnLine.Name = ResourceStrings.GetString (88254);
		//
		// pnlGap
		//
		this.pnlGap.Size = new Size (605, 22);
		this.pnlGap.Dock = DockStyle.Fill;
		// This top margin is the base height UpdateEntryLayout gives the gap row.
		this.pnlGap.Margin = new Padding (0, 14, 0, 0);
		this.pnlGap.Name = ResourceStrings.GetString (88257);
		this.pnlGap.Controls.Add (this.flpMode);
		//
		// flpMode
		//
		this.flpMode.AutoSize = true;
		this.flpMode.WrapContents = false;
		this.flpMode.Margin = Padding.Empty;
		this.flpMode.Controls.Add (this.lblMode);
		this.flpMode.Controls.Add (this.cmbMatch);
		this.flpMode.Controls.Add (this.lblMatch);
		//
		// lblMode
		//
		this.lblMode.Text = ResourceStrings.GetString (89998);
		this.lblMode.AutoSize = true;
		this.lblMode.Margin = new Padding (0, 6, 4, 0);
		this.lblMode.Name = ResourceStrings.GetString (88075);
		//
		// cmbMatch
		//
		this.cmbMatch.DropDownStyle = ComboBoxStyle.DropDownList;
		// The order matters: index 0 means match-all and index 1 means match-any, as LoadFilter
		// and ApplyFilter expect.
		this.cmbMatch.Items.AddRange (new object [] { ResourceStrings.GetString (88104), ResourceStrings.GetString (88135) });
		this.cmbMatch.Width = 64;
		//
		// lblMatch
		//
		this.lblMatch.Text = ResourceStrings.GetString (88131);
		this.lblMatch.AutoSize = true;
		this.lblMatch.Margin = new Padding (4, 6, 0, 0);
		this.lblMatch.Name = ResourceStrings.GetString (88450);
		//
		// flpChildControls
		//
		this.flpChildControls.Dock = DockStyle.Fill;
		this.flpChildControls.Margin = Padding.Empty;
		this.flpChildControls.FlowDirection = FlowDirection.TopDown;
		this.flpChildControls.WrapContents = false;
		// With TopDown flow, no wrapping and AutoScroll, the rows stack vertically and scroll once
		// they exceed the panel height.
		this.flpChildControls.AutoScroll = true;
		//
		// tsBottom
		//
		this.tsBottom.CanOverflow = false;
		this.tsBottom.Items.AddRange (new ToolStripItem [] { this.btnAdd, this.sepLeft, this.chkInvert, this.chkOption, this.sepRight, this.btnClear, this.btnMenu, this.btnCancel, this.btnOk });
		this.tsBottom.Font = this.Font;
		this.tsBottom.Dock = DockStyle.Fill;
		this.tsBottom.GripStyle = ToolStripGripStyle.Hidden;
		this.tsBottom.AutoSize = false;
		this.tsBottom.BackColor = SystemColors.Control;
		this.tsBottom.Margin = new Padding (0, 10, 0, 0);
		this.tsBottom.TabStop = true;
		//
		// btnAdd
		//
		this.btnAdd.Image = Resources.BitmapResource094;
		this.btnAdd.Text = ResourceStrings.GetString (90040);
		this.btnAdd.ToolTipText = ResourceStrings.GetString (88183);
		//
		// chkInvert
		//
		this.chkInvert.Text = ResourceStrings.GetString (88170);
		this.chkInvert.Control.AutoSize = true;
		//
		// chkOption
		//
		this.chkOption.Text = ResourceStrings.GetString (90002);
		this.chkOption.Control.AutoSize = true;
		this.chkOption.ToolTipText = ResourceStrings.GetString (88597);
		//
		// btnClear
		//
		this.btnClear.Text = ResourceStrings.GetString (88686);
		this.btnClear.Image = Resources.BitmapResource190;
		//
		// btnMenu
		//
		this.btnMenu.Text = ResourceStrings.GetString (88680);
		this.btnMenu.Image = Resources.BitmapResource1012;
		this.btnMenu.ToolTipText = ResourceStrings.GetString (88465);
		// The menu opens upward because its button sits on the bottom toolbar.
		this.btnMenu.DropDownDirection = ToolStripDropDownDirection.AboveRight;

		this.btnCancel.Text = ResourceStrings.GetString (88840);
		this.btnCancel.Name = ResourceStrings.GetString (88881);
		this.btnCancel.Image = Resources.CancelButtonImage;
		this.btnCancel.Alignment = ToolStripItemAlignment.Right;

		this.btnOk.Text = ResourceStrings.GetString (88855);
		this.btnOk.Image = Resources.OkButtonImage;
		this.btnOk.Alignment = ToolStripItemAlignment.Right;
		//
		// EntryFilterDialog
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF (96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.Name = ResourceStrings.GetString (88302);
		this.Text = ResourceStrings.GetString (88089);
		// These sizes are replaced in InitializeTexts by BaseMinimumSize and the client size
		// derived from it.
		this.MinimumSize = new Size (75 * 8, 55 * 8);
		this.ClientSize = new Size (73 * 8, 405);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Controls.Add (this.tlpMain);
		((System.ComponentModel.ISupportInitialize) (this.picLogo)).EndInit ();
		this.ResumeLayout (true);
	}

	/// <summary>
	/// The first full layout and growth happen here, once the window is visible. At least one row
	/// always exists, so First() does not throw.
	/// </summary>
	private void HandleShown (object sender, System.EventArgs e) {
		this.UpdateEntryLayout ();
		this.GrowToFitEntries ();
		this.Entries.First ().FocusInput ();
	}

	private void HandleEntriesLayout(object sender, System.Windows.Forms.LayoutEventArgs e) => this.UpdateEntryLayout ();

	private void HandleEntriesParentSizeChanged (object sender, System.EventArgs e) => this.UpdateEntryLayout ();

	/// <summary>
	/// New rows start as an empty Contains rule dated today, and focus moves to the new last row.
	/// </summary>
	private void HandleAddClick (object sender, System.EventArgs e) {
		this.AddEntry (new ListingFilter (ListingFilterOperation.Contains, string.Empty, DateTime.Today, DateTime.Today, null, 0, 0, false, false));
		this.Entries.Last ().FocusInput ();
	}

	private void HandleOkClick (object sender, System.EventArgs e) => this.ApplyFilter ();

	/// <summary>
	/// In a nonzero mode this closes with an empty rule set at once. In mode 0 it resets to the
	/// single blank row and keeps the dialog open.
	/// </summary>
	private void HandleClearClick (object sender, System.EventArgs e) {
		if (this.AppliesOnClear) {
			Result = new (this.level);
			this.CloseWithResult (DialogResult.OK);
		} else {
			this.LoadFilter (new RuleSet3 (this.level));
			this.Entries [0].FocusInput ();
		}
	}

	private void HandleCancelClick (object sender, System.EventArgs e) => this.CloseWithResult (DialogResult.Cancel);

	private void HandleMenuOpening (object sender, System.EventArgs e) => this.RefreshHistoryMenu ();

	private void HandleManageFiltersClick (object sender, System.EventArgs e) => this.ManageFilters ();

	private void HandleClearHistoryClick (object sender, System.EventArgs e) => this.ClearHistory ();
}
