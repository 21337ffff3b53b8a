internal sealed partial class MainForm2 : MainForm6 {
    /// <summary>
    /// Builds the editor context menu in two stages. Each entry is first created and stored in a
    /// field of this form, and then one array lists those fields in display order. The final array
    /// reads the fields, so each field it names must be assigned earlier in this method. The
    /// returned menu holds the same objects as the fields, so later code can change an entry
    /// through its field. Most entries start with Enabled = false, and nothing in this method turns
    /// them on.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip CreateEditorMenu() {
        // A handler taken from PredicateCache.Instance is bound to whatever object Instance
        // returns when this line runs. The delegate keeps that target even if Instance later
        // returns a different object. Ctrl+N is also given to RetryMenuItem in CreateTreeMenu,
        // which is a separate menu.
        this.OptionsMenuItem = new AppMenuItem(){Enabled = false, Images = ImageCatalog.ImageSet01, ShortcutKeys = System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(76488), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowConnectionForm)};
        // Delete is also the shortcut of CancelMenuItem in CreateTreeMenu. This entry's click goes
        // to this form's OnFooterActionClick, not to the shared PredicateCache instance.
        this.TitleField = new AppMenuItem(){Enabled = false, Images = ImageCatalog.ImageSet02, ShortcutKeys = System.Windows.Forms.Keys.Delete, Text = ResourceStrings.GetString(71376), ClickHandler = new System.EventHandler(this.OnFooterActionClick)};
        // No Enabled value is set, so unlike its neighbours this entry keeps AppMenuItem's default
        // state. Its icon set and F5 key match StopMenuItem in CreateTreeMenu, but the handlers
        // differ.
        this.ShowBarsMenuItem = new AppMenuItem(){Images = ImageArrayCatalog.ImageArray25, ShortcutKeys = System.Windows.Forms.Keys.F5, Text = ResourceStrings.GetString(71362), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnSaveSettingsAlt)};
        // This entry and the next mirror DisconnectMenuItem and ResumeMenuItem in CreateTreeMenu.
        // They share the same icon sets and have handler names ending in Disabled or Enabled, with
        // All here where the tree menu uses Selection.
        this.ToolbarMenuItem = new AppMenuItem(){Enabled = false, Images = ThemeImages.CursorIcons, ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(71421), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnApplyToAllDisabledAlt)};
        this.StatusBarMenuItem = new AppMenuItem(){Enabled = false, Images = ThemeImages.ScrollIcons, ShortcutKeys = System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(71401), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnApplyToAllEnabledAlt)};
        // Ctrl+Shift+D here is a different Keys value from plain Ctrl+D, which CloudMenuItem uses
        // in the tree menu.
        this.SideBarMenuItem = new AppMenuItem(){Enabled = false, Images = ThemeImages.GripIcons, ShortcutKeys = System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(71076), ClickHandler = new System.EventHandler(this.OnHandleClick)};
        // RulerMenuItem, ScrollMenuItem and AccountMenuItem each have a tree-menu counterpart with
        // the same icon and shortcut: StartMenuItem, QueueMenuItem and RejectMenuItem. Those
        // counterparts call the Menu...Alt handlers instead of the Footer ones.
        this.RulerMenuItem = new AppMenuItem(){Enabled = false, Images = ImageArrayCatalog.ImageArray16, ShortcutKeys = System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(71278), ClickHandler = new System.EventHandler(this.OnBackupFooterClick)};
        this.GridMenuItem = new AppMenuItem(){Enabled = false, Images = ImageArrayCatalog.ImageArray08, ShortcutKeys = System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(71132), ClickHandler = new System.EventHandler(this.OnPrimaryFooterClick)};
        // Ctrl+M here and Ctrl+Shift+M on StatusBarMenuItem are different shortcuts. This menu
        // pairs several letters with and without Shift in the same way (B, O, T, R, I), so no
        // combination repeats within it.
        this.ThumbnailMenuItem = new AppMenuItem(){Enabled = false, Images = ImageCatalog.ImageSet04, ShortcutKeys = System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(71053), ClickHandler = new System.EventHandler(this.OnSecondaryFooterClick)};
        this.OutlineMenuItem = new AppMenuItem(){Enabled = false, Images = ImageCatalog.ImageSet05, ShortcutKeys = System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(71158), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowNamedViewAlt)};
        this.ScrollMenuItem = new AppMenuItem(){Enabled = false, Images = ButtonIconSets.FirstIcons, ShortcutKeys = System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(70935), ClickHandler = new System.EventHandler(this.OnExportFooterClick)};
        // From LayoutMenuItem through RecentMenuItem, every click handler lives on
        // PredicateCache.Instance. Each item starts disabled.
        this.LayoutMenuItem = new AppMenuItem(){Enabled = false, Images = ImageCatalog.ImageSet07, ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(70914), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowBrowserFormAlt)};
        this.ThemeMenuItem = new AppMenuItem(){Enabled = false, Images = ImageCatalog.ImageSet09, ShortcutKeys = System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(72424), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowFirstPathDialogAlt)};
        this.LanguageMenuItem = new AppMenuItem(){Enabled = false, Images = ImageCatalog.ImageSet12, ShortcutKeys = System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(72192), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowSecondPathDialogAlt)};
        this.FontMenuItem = new AppMenuItem(){Enabled = false, Images = ImageCatalog.ImageSet18, ShortcutKeys = System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(72227), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowThirdPathDialogAlt)};
        this.ColorMenuItem = new AppMenuItem(){Enabled = false, Images = IconSets3.DefaultIconSet, ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(72280), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowProgressDialogAlt)};
        this.SizeMenuItem = new AppMenuItem(){Enabled = false, Images = ImageCatalog.ImageSet24, ShortcutKeys = System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(73545), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowSettingsDialogAlt)};
        this.RecentMenuItem = new AppMenuItem(){Enabled = false, Images = ImageCatalog.ImageSet20, ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(67421), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowOptionsFormAlt)};
        // FavoritesMenuItem receives the existing ToolsMenu object itself, not a new item. Both
        // names refer to one entry, so a change made through either name shows in this menu.
        this.FavoritesMenuItem = ToolsMenu;
        // PinnedMenuItem and WindowMenuItem continue the numbered path-dialog handlers begun by
        // ThemeMenuItem, again on PredicateCache.Instance.
        this.PinnedMenuItem = new AppMenuItem(){Enabled = false, Images = ImageCatalog.ImageSet28, ShortcutKeys = System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(66767), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowFourthPathDialogAlt)};
        this.WindowMenuItem = new AppMenuItem(){Enabled = false, Images = ImageCatalog.ImageSet26, ShortcutKeys = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(66791), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowFifthPathDialogAlt)};
        this.TabMenuItem = new AppMenuItem(){Enabled = false, Images = ImageGroups.PrimaryImageSet, ShortcutKeys = System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(66588), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowMainForm3Alt)};
        this.NewWindowMenuItem = new AppMenuItem(){Enabled = false, Images = ToolbarImages2.PrimaryImages, ShortcutKeys = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(66610), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowSettingsFormAlt)};
        this.CloseWindowMenuItem = new AppMenuItem(){Enabled = false, Images = ConditionalImageSets.FirstSwitchableImages, ShortcutKeys = System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(66605), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowItemListFormAlt)};
        // The caption is copied from WindowTitle once, here. A later change to WindowTitle does
        // not reach this Text unless other code assigns it again. ScheduleMenuItem in the tree
        // menu shares this icon set and has a handler ending in ForItems instead of ForAll.
        this.CloseAllMenuItem = new AppMenuItem(){Enabled = false, Images = ToolbarImages.MainImages, ShortcutKeys = System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control, Text = WindowTitle, ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowUrlBatchForAllAlt)};
        // NotesMenuItem and WatermarkMenuItem reuse OpenMenuItem and SaveMenuItem, the same way
        // FavoritesMenuItem reuses ToolsMenu. The tree menu instead reuses OpenMenuItemShared and
        // SaveMenuItemShared.
        this.NotesMenuItem = OpenMenuItem;
        this.WatermarkMenuItem = SaveMenuItem;
        // logItem and consoleItem are stored in fields as well as placed in the submenu below, so
        // code outside this method can reach them directly. The first and last submenu entries are
        // created inline and are not stored in fields. Neither of these two sets Enabled.
        this.logItem = new AppMenuItem(){Images = ImageSetCatalog.ImageSetThree, Text = ResourceStrings.GetString(66670), ClickHandler = new System.EventHandler(this.OnEditFooterClick)};
        this.consoleItem = new AppMenuItem(){Images = ImageSetCatalog.ImageSetFour, Text = ResourceStrings.GetString(66633), ClickHandler = new System.EventHandler(this.OnDeleteFooterClick)};
        // The submenu parent is built with separate statements rather than an initializer. It
        // starts disabled and has no click handler of its own.
        AppMenuItem item = new AppMenuItem();
        item.Text = ResourceStrings.GetString(68506);
        item.Enabled = false;
        item.Images = ImageSetCatalog.ImageSetOne;
        // The submenu order is: an inline entry, logItem, a separator, consoleItem, a separator,
        // and a last inline entry. Each separator is a new object, because one ToolStripItem can
        // sit in only one place.
        item.SubItems = new System.Windows.Forms.ToolStripItem[]{new AppMenuItem(){Images = ImageSetCatalog.ImageSetTwo, Text = ResourceStrings.GetString(68495), ClickHandler = new System.EventHandler(this.OnConfirmFooterClick)}, this.logItem, new System.Windows.Forms.ToolStripSeparator(), this.consoleItem, new System.Windows.Forms.ToolStripSeparator(), new AppMenuItem(){Images = ImageSetCatalog.ImageSetSix, Text = ResourceStrings.GetString(68513), ClickHandler = new System.EventHandler(this.OnOpenFooterClick)}};
        // OnUpdateFooterClick is attached to the submenu's drop-down opening rather than to a
        // click, so it runs as the submenu is about to appear.
        item.DropDownOpeningHandler = new System.EventHandler(this.OnUpdateFooterClick);
        // The tree menu's MuteMenuItem is built the same way. It uses the same parent icon set and
        // matching Delete and Open handlers, but it has no drop-down opening handler.
        this.ReviewMenuItem = item;
        this.AccountMenuItem = new AppMenuItem(){Enabled = false, Images = ImageArrayCatalog.ImageArray38, ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(68572), ClickHandler = new System.EventHandler(this.OnMoveFooterClick)};
        ContextMenu menu = new ContextMenu();
        // The opening handler is a CancelEventHandler, so OnClosingCheckClick receives a
        // CancelEventArgs through which the opening can be cancelled.
        menu.OpeningHandler = new System.ComponentModel.CancelEventHandler(this.OnClosingCheckClick);
        // The array order is the display order. Each field appears once, and only the
        // ToolStripSeparator objects are created inline, one new separator per gap.
        menu.MenuItems = new System.Windows.Forms.ToolStripItem[]{this.OptionsMenuItem, this.TitleField, this.ShowBarsMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.ToolbarMenuItem, this.StatusBarMenuItem, this.SideBarMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.RulerMenuItem, this.GridMenuItem, this.ThumbnailMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.OutlineMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.ScrollMenuItem, this.LayoutMenuItem, this.ThemeMenuItem, this.LanguageMenuItem, this.FontMenuItem, this.ColorMenuItem, this.SizeMenuItem, this.RecentMenuItem, this.FavoritesMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.PinnedMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.WindowMenuItem, this.TabMenuItem, this.NewWindowMenuItem, this.CloseWindowMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.CloseAllMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.NotesMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.WatermarkMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.ReviewMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.AccountMenuItem};
        // The caller gets the menu. This method keeps no reference to the menu itself, only to its
        // entries through the fields.
        return menu;
    }
    /// <summary>
    /// Builds the tree context menu the same way as CreateEditorMenu: entries go into fields first,
    /// then one array fixes their order. Several entries mirror editor-menu entries, sharing icon
    /// sets and shortcuts but calling handlers with Alt or Menu in their names. The two menus are
    /// separate objects, so the same shortcut appears at most once in each.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip CreateTreeMenu() {
        this.SyncMenuItem = new AppMenuItem(){Enabled = false, Images = ThemeImages.SharedDefaultIcons, Text = ResourceStrings.GetString(69275), ClickHandler = new System.EventHandler(this.OnRefreshFooterClick)};
        this.CloudMenuItem = new AppMenuItem(){Enabled = false, Images = ThemeImages.ListIconsOrShared, ShortcutKeys = System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(69254), ClickHandler = new System.EventHandler(this.OnPrintFooterClick)};
        // LocalMenuItem and the two toggle items start hidden as well as disabled, so they take no
        // space in the menu until other code sets Visible.
        this.LocalMenuItem = this.CreateHiddenItem();
        this.ImportMenuItem = new AppMenuItem(){Enabled = false, Images = ThemeImages.SharedShadedIcons, ShortcutKeys = System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(69261), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnRunOptionDisabledAlt)};
        this.LogMenuItem = new AppMenuItem(){Enabled = false, Images = ThemeImages.StatusIcons, ShortcutKeys = System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(69290), ClickHandler = new System.EventHandler(this.OnLockFooterClick)};
        // false selects the entry whose handler is OnRunOptionEnabled on PredicateCache.Instance,
        // the counterpart of ImportMenuItem's OnRunOptionDisabledAlt. true selects the entry
        // handled by this form's OnFormHidden.
        this.DiagnosticsMenuItem = this.CreateToggleItem(false);
        this.RefreshMenuItem = this.CreateToggleItem(true);
        this.ServerMenuItem = new AppMenuItem(){Enabled = false, Images = ImageArrayCatalog.ImageArray20, ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(69361), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnStartRecordingAlt)};
        this.ConnectMenuItem = new AppMenuItem(){Enabled = false, Images = ImageArrayCatalog.ImageArray01, ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(69373), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnStopRecordingAlt)};
        this.enabledItem = new AppMenuItem(){Enabled = false, Images = ImageArrayCatalog.ImageArray22, ShortcutKeys = System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(69368), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnCompareSnapshotAlt)};
        // firstSeparator is kept in a field, unlike the inline separators, so code outside this
        // method can reach the separator that sits just before helpMenu.
        this.firstSeparator = new System.Windows.Forms.ToolStripSeparator();
        // Unlike most entries, helpMenu and its three sub-entries are created with Enabled = true.
        // The sub-entries share one icon set and use Shift+F1 to Shift+F3.
        AppMenuItem item = new AppMenuItem();
        item.Enabled = true;
        item.Images = ImageArrayCatalog.ImageArray04;
        item.Text = ResourceStrings.GetString(69346);
        item.SubItems = new System.Windows.Forms.ToolStripItem[]{
            new AppMenuItem(){Enabled = true, Images = ImageArrayCatalog.ImageArray01, ShortcutKeys = System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Shift, Text = ResourceStrings.GetString(69038), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnCopyTitlesAlt)},
            new AppMenuItem(){Enabled = true, Images = ImageArrayCatalog.ImageArray01, ShortcutKeys = System.Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Shift, Text = ResourceStrings.GetString(69087), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnCopyNamesAlt)},
            new AppMenuItem(){Enabled = true, Images = ImageArrayCatalog.ImageArray01, ShortcutKeys = System.Windows.Forms.Keys.F3 | System.Windows.Forms.Keys.Shift, Text = ResourceStrings.GetString(69065), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnCopyPathsAlt)}};
        this.helpMenu = item;
        this.DisconnectMenuItem = new AppMenuItem(){Enabled = false, Images = ThemeImages.CursorIcons, ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(68887), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnApplyToSelectionDisabledAlt)};
        this.ResumeMenuItem = new AppMenuItem(){Enabled = false, Images = ThemeImages.ScrollIcons, ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(68873), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnApplyToSelectionEnabledAlt)};
        // Plain F2 here does not clash with Shift+F2 on the second helpMenu sub-entry, because the
        // Shift modifier makes them different Keys values.
        this.PauseMenuItem = new AppMenuItem(){Enabled = false, Images = ImageArrayCatalog.ImageArray09, ShortcutKeys = System.Windows.Forms.Keys.F2, Text = ResourceStrings.GetString(68981), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnEditFirstItemAlt)};
        this.CancelMenuItem = new AppMenuItem(){Enabled = false, Images = ImageArrayCatalog.ImageArray17, ShortcutKeys = System.Windows.Forms.Keys.Delete, Text = ResourceStrings.GetString(68988), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnRemoveItemsAlt)};
        this.RetryMenuItem = new AppMenuItem(){Enabled = false, Images = ThemeImages.SharedIcons, ShortcutKeys = System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(68965), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowProfileSettingsAlt)};
        // StopMenuItem shares its icon set and F5 key with ShowBarsMenuItem in the editor menu.
        // Unlike that item, it starts disabled and calls OnRefreshAlt.
        this.StopMenuItem = new AppMenuItem(){Enabled = false, Images = ImageArrayCatalog.ImageArray25, ShortcutKeys = System.Windows.Forms.Keys.F5, Text = ResourceStrings.GetString(128226), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnRefreshAlt)};
        // aboutItem sets no Enabled value, so it keeps AppMenuItem's default instead of starting
        // disabled like the entries around it.
        this.aboutItem = new AppMenuItem(){Images = AltImageSets.PrimaryIcons, Text = ResourceStrings.GetString(128017), ClickHandler = new System.EventHandler(PredicateCache.Instance.OnEditBatchAlt)};
        this.StartMenuItem = new AppMenuItem(){Enabled = false, Images = ImageArrayCatalog.ImageArray16, ShortcutKeys = System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(128061), ClickHandler = new System.EventHandler(this.OnBackupMenuAltClick)};
        this.RestartMenuItem = new AppMenuItem(){Enabled = false, Images = ImageSets2.FirstImages, ShortcutKeys = System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(128086), ClickHandler = new System.EventHandler(this.OnCopyMenuAltClick)};
        this.QueueMenuItem = new AppMenuItem(){Enabled = false, Images = ButtonIconSets.FirstIcons, ShortcutKeys = System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(128068), ClickHandler = new System.EventHandler(this.OnExportMenuAltClick)};
        this.ScheduleMenuItem = new AppMenuItem(){Enabled = false, Images = ToolbarImages.MainImages, ShortcutKeys = System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Control, ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowUrlBatchForItemsAlt)};
        this.UploadMenuItem = new AppMenuItem(){Enabled = false, Images = ImageArrayCatalog.ImageArray23, ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(129186), ClickHandler = new System.EventHandler(this.OnSelectAllMenuClick)};
        this.DownloadMenuItem = new AppMenuItem(){Enabled = false, Images = ImageArrayCatalog.ImageArray24, ShortcutKeys = System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(128115), ClickHandler = new System.EventHandler(this.OnInvertMenuClick)};
        // These three fields receive existing objects rather than new items, so each entry is
        // shared with its source name. Changes made through either name show in this menu.
        this.SubscribeMenuItem = OpenMenuItemShared;
        this.UnsubscribeMenuItem = SaveMenuItemShared;
        this.FollowMenuItem = HelpMenu;
        // Reassigning the local variable creates a new object, while helpMenu keeps the earlier
        // one. The field took that reference when it was assigned.
        item = new AppMenuItem();
        item.Enabled = false;
        item.Images = ImageSetCatalog.ImageSetOne;
        item.Text = ResourceStrings.GetString(129388);
        // This submenu mirrors the last part of the editor menu's Review submenu: the same two
        // icon sets around one separator, with Delete and Open handlers named Menu instead of
        // Footer.
        item.SubItems = new System.Windows.Forms.ToolStripItem[]{new AppMenuItem(){Images = ImageSetCatalog.ImageSetFour, Text = ResourceStrings.GetString(129169), ClickHandler = new System.EventHandler(this.OnDeleteMenuClick)}, new System.Windows.Forms.ToolStripSeparator(), new AppMenuItem(){Images = ImageSetCatalog.ImageSetSix, Text = ResourceStrings.GetString(129207), ClickHandler = new System.EventHandler(this.OnOpenMenuClick)}};
        this.MuteMenuItem = item;
        // The local variable is reused again. MuteMenuItem already holds the previous object, so
        // building a new item here leaves that entry as it is.
        item = new AppMenuItem();
        item.Enabled = false;
        item.Images = ImageArrayCatalog.ImageArray37;
        item.Text = ResourceStrings.GetString(129239);
        // ApproveMenuItem's submenu has a single entry. The parent starts disabled, like most of
        // the entries around it.
        item.SubItems = new System.Windows.Forms.ToolStripItem[]{new AppMenuItem(){Images = ImageArrayCatalog.ImageArray40, Text = ResourceStrings.GetString(129216), ClickHandler = new System.EventHandler(this.OnCopyListMenuClick)}};
        this.ApproveMenuItem = item;
        this.RejectMenuItem = new AppMenuItem(){Enabled = false, Images = ImageArrayCatalog.ImageArray38, ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(129383), ClickHandler = new System.EventHandler(this.OnMoveMenuAltClick)};
        ContextMenu menu = new ContextMenu();
        // OnContextMenuOpening does for this menu what OnClosingCheckClick does for the editor
        // menu, and it also receives a CancelEventArgs.
        menu.OpeningHandler = new System.ComponentModel.CancelEventHandler(this.OnContextMenuOpening);
        // Besides inline separators, this array includes separators held in fields, firstSeparator
        // among them. Code outside this method can reach those separators through the fields.
        // Every other gap gets a new inline separator.
        menu.MenuItems = new System.Windows.Forms.ToolStripItem[]{this.SyncMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.CloudMenuItem, this.LocalMenuItem, this.ImportMenuItem, this.DiagnosticsMenuItem, this.LogMenuItem, this.RefreshMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.ServerMenuItem, this.ConnectMenuItem, this.enabledItem, this.firstSeparator, this.helpMenu, new System.Windows.Forms.ToolStripSeparator(), this.DisconnectMenuItem, this.ResumeMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.PauseMenuItem, this.CancelMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.RetryMenuItem, this.StopMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.aboutItem, this.secondSeparator, this.StartMenuItem, this.RestartMenuItem, this.QueueMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.ScheduleMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.UploadMenuItem, this.DownloadMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.SubscribeMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.UnsubscribeMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.FollowMenuItem, this.thirdSeparator, this.MuteMenuItem, this.fourthSeparator, this.ApproveMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.RejectMenuItem};
        return menu;
    }
    /// <summary>
    /// Each call returns a new entry that is both hidden and disabled. Once other code shows and
    /// enables it, a click runs this form's OnFormShown.
    /// </summary>
    private AppMenuItem CreateHiddenItem() {
        return new AppMenuItem(){Text = ResourceStrings.GetString(130869), Images = ThemeImages.ShadedIcons, Enabled = false, Visible = false, ClickHandler = new System.EventHandler(this.OnFormShown)};
    }
    /// <summary>
    /// Setup common to both variants comes first, so every result starts disabled and hidden. The
    /// flag then chooses one set of text, icon and handler. The true branch returns early, so the
    /// lines after the if run only for false. For example, CreateToggleItem(true) gives the text
    /// for resource 125400, the BadgeIcons set, and OnFormHidden.
    /// </summary>
    private AppMenuItem CreateToggleItem(bool variant) {
        AppMenuItem item = new AppMenuItem(){Enabled = false, Visible = false};
        if (variant) {
            item.Text = ResourceStrings.GetString(125400);
            item.Images = ThemeImages.BadgeIcons;
            // The handler is attached to a freshly built item. Each call builds a new item, so
            // handlers do not pile up across calls.
            item.ClickHandler += new System.EventHandler(this.OnFormHidden);
            return item;
        }
        item.Text = ResourceStrings.GetString(125433);
        item.Images = ThemeImages.OverlayIcons;
        item.ClickHandler += new System.EventHandler(PredicateCache.Instance.OnRunOptionEnabled);
        return item;
    }
    /// <summary>
    /// Shows the filter dialog modally. On OK, it turns the dialog's choices into one
    /// ResourceFilter, which is passed first to the document service and then to the footer panel.
    /// </summary>
    private void ShowNewDocumentDialog() {
        // The dialog receives values read from documentService at the moment it opens. The using
        // block disposes the dialog on every path, including the early return.
        using (EntryFilterDialog dialog = new EntryFilterDialog(this.documentService.fs_.c, EntryFilterDialog.BuildDescriptors(this.documentService.ft_), 0, this.documentService.fs_.d)) {
            // Any result other than OK, such as Cancel or closing the window, leaves both the
            // service and the footer unchanged.
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) {
                return;
            }
            // Result and IsOptionChecked are read inside the using block, before the dialog is
            // disposed.
            ResourceFilter filter = new ResourceFilter(dialog.Result, dialog.IsOptionChecked);
            // The same filter object goes to both calls, the service first and the footer second.
            // If the service call throws, the footer is not updated.
            this.documentService.f(filter);
            this.footerPanel.d(filter);
        }
    }
}
