/*
 * Builds the main form's menus and title text. Static factories create the title string and the
 * Open, Save, Tools and Help menu items; the Open and Save factories take a delegate, so one
 * layout can be bound either to PredicateCache.Instance or to shared static handlers. PopulateMenu
 * rebuilds the root drop-down from EntryStore.Entries. Entries passing HasGov are nested under
 * submenus built from their Notes path by InsertNestedItem, and the remaining entries are appended
 * flat. Picking an entry runs OnThemeSelected, which makes that entry current, reloads the store
 * and calls PopulateMenu again, so the checked item follows EntryStore.Current.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal sealed partial class MainForm2 : MainForm6
{
	private static string WindowTitle
	{
		get
		{
			return MainForm2.BuildTitle(true);
		}
	}

	private static string CurrentTitle
	{
		get
		{
			// The middle resource string appears only when SessionState holds multiple items or
			// any item passes IsFolderItem; WindowTitle always includes it.
			return MainForm2.BuildTitle(SessionState.HasMultiple || SessionState.Items.Any(PredicateCache.Instance.IsFolderItem));
		}
	}

	private static string BuildTitle(bool a)
	{
		// Appending null adds nothing, so when a is false the result is just the first and last
		// resource strings joined.
		return ResourceStrings.GetString(85216) + (a ? ResourceStrings.GetString(85023) : null) + ResourceStrings.GetString(85027);
	}

	private static AppMenuItem OpenMenuItem
	{
		get
		{
			return MainForm2.CreateOpenItem(new OpenClickHandler(PredicateCache.Instance.StartPlugin));
		}
	}

	private static AppMenuItem OpenMenuItemShared
	{
		get
		{
			return MainForm2.CreateOpenItem(new OpenClickHandler(PluginHost.Run));
		}
	}

	/// <summary>
	/// The one empty ToolStripMenuItem gives the item a non-empty drop-down; the real content comes
	/// from the DropDownBuilder, which holds the handler a, when the drop-down opens.
	/// </summary>
	private static AppMenuItem CreateOpenItem(OpenClickHandler a)
	{
		DropDownBuilder builder = new DropDownBuilder();
		builder.handlers = a;
		return new AppMenuItem
		{
			Enabled = false,
			Images = Icons.Open,
			Text = ResourceStrings.GetString(85069),
			SubItems = new ToolStripItem[]
			{
				new ToolStripMenuItem()
			},
			DropDownOpeningHandler = new EventHandler(builder.OnDropDownOpening)
		};
	}

	private static AppMenuItem SaveMenuItem
	{
		get
		{
			return MainForm2.CreateSaveMenu(new PageSaver(PredicateCache.Instance.LoadPages));
		}
	}

	private static AppMenuItem SaveMenuItemShared
	{
		get
		{
			return MainForm2.CreateSaveMenu(new PageSaver(PageLoader.LoadPages));
		}
	}

	private static AppMenuItem CreateSaveMenu(PageSaver a)
	{
		// Both sub-items click into this same EnableToggleHandler, so Enable and Disable reach the
		// one PageSaver passed in as a.
		EnableToggleHandler toggle = new EnableToggleHandler();
		toggle.Callback = a;
		return new AppMenuItem
		{
			Enabled = false,
			Images = IconSets3.DefaultIconSet,
			Text = ResourceStrings.GetString(78772),
			SubItems = new ToolStripItem[]
			{
				new AppMenuItem
				{
					Text = ResourceStrings.GetString(78762),
					Images = ImageArrayCatalog.ImageArray18,
					ClickHandler = new EventHandler(toggle.OnEnable)
				},
				new AppMenuItem
				{
					Text = ResourceStrings.GetString(78529),
					Images = ImageArrayCatalog.ImageArray19,
					ClickHandler = new EventHandler(toggle.OnDisable)
				}
			}
		};
	}

	/// <summary>
	/// When a is false, b runs at once with a NullValue as options. When a is true, b runs only if
	/// the OptionsDialog returns OK, with that dialog's ViewModel; any other result returns without
	/// calling b.
	/// </summary>
	private static void InvokeOnUi(bool a, PageSaver b)
	{
		if (!a)
		{
			b(SessionState.Path, SessionState.Items, new NullValue());
			return;
		}
		OptionsDialog dialog = new OptionsDialog();
		if (DialogResult.OK != dialog.ShowDialog())
		{
			return;
		}
		b(SessionState.Path, SessionState.Items, dialog.ViewModel);
	}

	private static AppMenuItem ToolsMenu
	{
		get
		{
			// A new menu tree is built on each read of this property, and the top item starts
			// disabled.
			AppMenuItem item = new AppMenuItem();
			item.Enabled = false;
			item.Images = ResourceImages.NavigationIcons;
			item.Text = ResourceStrings.GetString(78583);
			item.SubItems = new ToolStripItem[]
			{
				new AppMenuItem
				{
					Images = ResourceImages.NavigationIcons,
					Text = ResourceStrings.GetString(78587),
					ClickHandler = new EventHandler(PredicateCache.Instance.OnShowProfileDialog)
				},
				new AppMenuItem
				{
					Images = ResourceImages.StatusIcons,
					Text = ResourceStrings.GetString(78366),
					ClickHandler = new EventHandler(PredicateCache.Instance.OnExportAll)
				},
				new AppMenuItem
				{
					Images = ResourceImages.FolderIcons,
					Text = ResourceStrings.GetString(79231),
					SubItems = new ToolStripItem[]
					{
						new AppMenuItem
						{
							Images = ResourceImages.FileIcons,
							Text = ResourceStrings.GetString(79005),
							ClickHandler = new EventHandler(PredicateCache.Instance.OnScheduleAllFirst)
						},
						new AppMenuItem
						{
							Images = ResourceImages.ActionIcons,
							Text = ResourceStrings.GetString(79002),
							ClickHandler = new EventHandler(PredicateCache.Instance.OnScheduleAllSecond)
						}
					}
				}
			};
			return item;
		}
	}

	private static AppMenuItem HelpMenu
	{
		get
		{
			// This has the same shape as ToolsMenu, but its export and schedule items are wired to
			// the Items handlers rather than the All handlers.
			AppMenuItem item = new AppMenuItem();
			item.Enabled = false;
			item.Images = ResourceImages.NavigationIcons;
			item.Text = ResourceStrings.GetString(78970);
			item.SubItems = new ToolStripItem[]
			{
				new AppMenuItem
				{
					Images = ResourceImages.StatusIcons,
					Text = ResourceStrings.GetString(78958),
					ClickHandler = new EventHandler(PredicateCache.Instance.OnExportItems)
				},
				new AppMenuItem
				{
					Images = ResourceImages.FolderIcons,
					Text = ResourceStrings.GetString(80774),
					SubItems = new ToolStripItem[]
					{
						new AppMenuItem
						{
							Images = ResourceImages.FileIcons,
							Text = ResourceStrings.GetString(80777),
							ClickHandler = new EventHandler(PredicateCache.Instance.OnScheduleItemsFirst)
						},
						new AppMenuItem
						{
							Images = ResourceImages.ActionIcons,
							Text = ResourceStrings.GetString(80822),
							ClickHandler = new EventHandler(PredicateCache.Instance.OnScheduleItemsSecond)
						}
					}
				}
			};
			return item;
		}
	}

	private AppMenuItem InsertNestedItem(AppMenuItem a, string b)
	{
		// An empty or null path ends the recursion and returns the deepest submenu reached, where
		// the caller adds the leaf item.
		if (string.IsNullOrEmpty(b))
		{
			return a;
		}
		string separator = ResourceStrings.GetString(80818);
		// The prefix is the first segment of b, with the separator's first character trimmed from
		// both ends.
		string prefix = UrlHelper.GetFirstSegment(b, separator).Trim(new char[]
		{
			separator[0]
		});
		// An existing submenu with the same text is reused, so entries that share a path prefix
		// end up under one submenu.
		ToolStripItem toolStripItem = a.SubItems.FirstOrDefault((ToolStripItem paz) => paz.Text == prefix);
		if (toolStripItem == null)
		{
			toolStripItem = new AppMenuItem();
			toolStripItem.Text = prefix;
			((AppMenuItem)toolStripItem).Images = ImageSets4.ThirdSet;
		}
		ToolStripItem toolStripItem2 = toolStripItem;
		a.DropDownItems.Insert(0, toolStripItem2);
		// The prefix and one separator character are cut from b. For b made of segments P and Q,
		// the remainder is Q and the call recurses into P's submenu. For b equal to P alone, the
		// remainder is empty and the next call returns P.
		string text = (b.Length > prefix.Length + 1) ? b.Remove(0, prefix.Length + 1) : string.Empty;
		return this.InsertNestedItem((AppMenuItem)toolStripItem2, text);
	}

	private AppMenuItem CreateThemeItem(ConfigItem3 a, int b)
	{
		return new AppMenuItem
		{
			Text = a.Label,
			Images = ImageSets4.SecondSet,
			Checked = (a.Title == EntryStore.Current.Title),
			ShortcutKeys = Keys.Control | Keys.Alt | ((b >= 9) ? (Keys.A + (b - 9)) : (Keys.D1 + b)),
			Tag = a,
			ClickHandler = new EventHandler(this.OnThemeSelected)
		};
	}

	private void PopulateMenu()
	{
		this.rootMenu.Text = ResourceStrings.GetString(80816);
		this.rootMenu.DropDownItems.Clear();
		// One counter runs across both loops, so nested entries take the first shortcuts and flat
		// entries continue the numbering.
		int x = 0;
		foreach (ConfigItem3 nq in EntryStore.Entries.Where(PredicateCache.Instance.HasGov))
		{
			this.InsertNestedItem(this.rootMenu, nq.Notes).DropDownItems.Add(this.CreateThemeItem(nq, x));
			x++;
		}
		foreach (ConfigItem3 nq2 in EntryStore.Entries.Where(PredicateCache.Instance.LacksGov))
		{
			this.rootMenu.DropDownItems.Add(this.CreateThemeItem(nq2, x));
			x++;
		}
		// The separator is added only when at least one entry item was placed above it.
		if (this.rootMenu.HasDropDownItems)
		{
			this.rootMenu.DropDownItems.Add(new ToolStripSeparator());
		}
		// The add-profile and child-window items are offered only while AutoMount is off; the exit
		// item is always added.
		if (!AppSettings.Instance.AutoMount.Value)
		{
			this.rootMenu.DropDownItems.AddRange(new ToolStripItem[]
			{
				new AppMenuItem
				{
					Images = ImageSets4.FourthSet,
					ShortcutKeys = (Keys.N | Keys.Control | Keys.Alt),
					Text = ResourceStrings.GetString(80877),
					ClickHandler = new EventHandler(PredicateCache.Instance.OnAddProfile)
				},
				new AppMenuItem
				{
					Images = ImageSets4.FifthSet,
					ShortcutKeys = (Keys.M | Keys.Control | Keys.Alt),
					Text = ResourceStrings.GetString(80646),
					ClickHandler = new EventHandler(this.OnOpenChildWindowClick)
				}
			});
		}
		this.rootMenu.DropDownItems.Add(new AppMenuItem
		{
			Images = ImageSets4.SixthSet,
			ShortcutKeys = (Keys.Q | Keys.Control),
			Text = ResourceStrings.GetString(80683),
			ClickHandler = new EventHandler(this.OnExitMenuClick)
		});
		// DPI scaling reads from the form, so it runs only once the window handle exists.
		if (base.IsHandleCreated)
		{
			DpiScaling.ScaleToolStripItems(this.rootMenu.DropDown, 16, ControlDpi.Of(this));
		}
		// Menu state is enabled according to whether a current entry exists.
		this.SetMenuState(EntryStore.HasCurrent);
	}

	private void OnThemeSelected(object a, EventArgs b)
	{
		// The upgrade prompt does not stop the switch; the code after it runs in every case.
		if (!AppState.IsLicensed && EntryStore.Entries.Length > 2)
		{
			UpgradePrompt.Show(ResourceStrings.GetString(80633), ResourceStrings.GetString(76477));
		}
		this.SetMenuState(false);
		// The Tag is the ConfigItem3 stored by CreateThemeItem. The menu is rebuilt after the
		// reload so that the Checked marks match the new current entry.
		EntryStore.Current = (ConfigItem3)((ToolStripMenuItem)a).Tag;
		EntryStore.Reload();
		this.PopulateMenu();
	}
}
