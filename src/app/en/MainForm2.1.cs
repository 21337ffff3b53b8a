internal sealed partial class MainForm2 : MainForm6 {
    private System.Windows.Forms.ContextMenuStrip CreateEditorMenu() {
        this.OptionsMenuItem = new AppMenuItem(){Enabled = false, e = ImageCatalog.ImageSet01, ShortcutKeys = System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(76488), c = new System.EventHandler(PredicateCache.exn.by)};
        this.TitleField = new AppMenuItem(){Enabled = false, e = ImageCatalog.ImageSet02, ShortcutKeys = System.Windows.Forms.Keys.Delete, Text = ResourceStrings.GetString(71376), c = new System.EventHandler(this.OnFooterActionClick)};
        this.ShowBarsMenuItem = new AppMenuItem(){e = ImageArrayCatalog.ImageArray25, ShortcutKeys = System.Windows.Forms.Keys.F5, Text = ResourceStrings.GetString(71362), c = new System.EventHandler(PredicateCache.exn.bz)};
        this.ToolbarMenuItem = new AppMenuItem(){Enabled = false, e = ThemeImages.CursorIcons, ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(71421), c = new System.EventHandler(PredicateCache.exn.ca)};
        this.StatusBarMenuItem = new AppMenuItem(){Enabled = false, e = ThemeImages.ScrollIcons, ShortcutKeys = System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(71401), c = new System.EventHandler(PredicateCache.exn.cb)};
        this.SideBarMenuItem = new AppMenuItem(){Enabled = false, e = ThemeImages.GripIcons, ShortcutKeys = System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(71076), c = new System.EventHandler(this.OnHandleClick)};
        this.RulerMenuItem = new AppMenuItem(){Enabled = false, e = ImageArrayCatalog.ImageArray16, ShortcutKeys = System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(71278), c = new System.EventHandler(this.OnBackupFooterClick)};
        this.GridMenuItem = new AppMenuItem(){Enabled = false, e = ImageArrayCatalog.ImageArray08, ShortcutKeys = System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(71132), c = new System.EventHandler(this.OnPrimaryFooterClick)};
        this.ThumbnailMenuItem = new AppMenuItem(){Enabled = false, e = ImageCatalog.ImageSet04, ShortcutKeys = System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(71053), c = new System.EventHandler(this.OnSecondaryFooterClick)};
        this.OutlineMenuItem = new AppMenuItem(){Enabled = false, e = ImageCatalog.ImageSet05, ShortcutKeys = System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(71158), c = new System.EventHandler(PredicateCache.exn.cc)};
        this.ScrollMenuItem = new AppMenuItem(){Enabled = false, e = ButtonIconSets.FirstIcons, ShortcutKeys = System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(70935), c = new System.EventHandler(this.OnExportFooterClick)};
        this.LayoutMenuItem = new AppMenuItem(){Enabled = false, e = ImageCatalog.ImageSet07, ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(70914), c = new System.EventHandler(PredicateCache.exn.cd)};
        this.ThemeMenuItem = new AppMenuItem(){Enabled = false, e = ImageCatalog.ImageSet09, ShortcutKeys = System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(72424), c = new System.EventHandler(PredicateCache.exn.ce)};
        this.LanguageMenuItem = new AppMenuItem(){Enabled = false, e = ImageCatalog.ImageSet12, ShortcutKeys = System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(72192), c = new System.EventHandler(PredicateCache.exn.cf)};
        this.FontMenuItem = new AppMenuItem(){Enabled = false, e = ImageCatalog.ImageSet18, ShortcutKeys = System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(72227), c = new System.EventHandler(PredicateCache.exn.cg)};
        this.ColorMenuItem = new AppMenuItem(){Enabled = false, e = IconSets3.DefaultIconSet, ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(72280), c = new System.EventHandler(PredicateCache.exn.ch)};
        this.SizeMenuItem = new AppMenuItem(){Enabled = false, e = ImageCatalog.ImageSet24, ShortcutKeys = System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(73545), c = new System.EventHandler(PredicateCache.exn.ci)};
        this.RecentMenuItem = new AppMenuItem(){Enabled = false, e = ImageCatalog.ImageSet20, ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(67421), c = new System.EventHandler(PredicateCache.exn.cj)};
        this.FavoritesMenuItem = ToolsMenu;
        this.PinnedMenuItem = new AppMenuItem(){Enabled = false, e = ImageCatalog.ImageSet28, ShortcutKeys = System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(66767), c = new System.EventHandler(PredicateCache.exn.ck)};
        this.WindowMenuItem = new AppMenuItem(){Enabled = false, e = ImageCatalog.ImageSet26, ShortcutKeys = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(66791), c = new System.EventHandler(PredicateCache.exn.cl)};
        this.TabMenuItem = new AppMenuItem(){Enabled = false, e = ImageGroups.PrimaryImageSet, ShortcutKeys = System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(66588), c = new System.EventHandler(PredicateCache.exn.cm)};
        this.NewWindowMenuItem = new AppMenuItem(){Enabled = false, e = ToolbarImages2.PrimaryImages, ShortcutKeys = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(66610), c = new System.EventHandler(PredicateCache.exn.cn)};
        this.CloseWindowMenuItem = new AppMenuItem(){Enabled = false, e = ConditionalImageSets.FirstSwitchableImages, ShortcutKeys = System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(66605), c = new System.EventHandler(PredicateCache.exn.co)};
        this.CloseAllMenuItem = new AppMenuItem(){Enabled = false, e = ToolbarImages.g, ShortcutKeys = System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control, Text = WindowTitle, c = new System.EventHandler(PredicateCache.exn.cp)};
        this.NotesMenuItem = OpenMenuItem;
        this.WatermarkMenuItem = SaveMenuItem;
        this.logItem = new AppMenuItem(){e = ImageSetCatalog.ImageSetThree, Text = ResourceStrings.GetString(66670), c = new System.EventHandler(this.OnEditFooterClick)};
        this.consoleItem = new AppMenuItem(){e = ImageSetCatalog.ImageSetFour, Text = ResourceStrings.GetString(66633), c = new System.EventHandler(this.OnDeleteFooterClick)};
        AppMenuItem item = new AppMenuItem();
        item.Text = ResourceStrings.GetString(68506);
        item.Enabled = false;
        item.e = ImageSetCatalog.ImageSetOne;
        item.g = new System.Windows.Forms.ToolStripItem[]{new AppMenuItem(){e = ImageSetCatalog.ImageSetTwo, Text = ResourceStrings.GetString(68495), c = new System.EventHandler(this.OnConfirmFooterClick)}, this.logItem, new System.Windows.Forms.ToolStripSeparator(), this.consoleItem, new System.Windows.Forms.ToolStripSeparator(), new AppMenuItem(){e = ImageSetCatalog.ImageSetSix, Text = ResourceStrings.GetString(68513), c = new System.EventHandler(this.OnOpenFooterClick)}};
        item.d = new System.EventHandler(this.OnUpdateFooterClick);
        this.ReviewMenuItem = item;
        this.AccountMenuItem = new AppMenuItem(){Enabled = false, e = ImageArrayCatalog.ImageArray38, ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(68572), c = new System.EventHandler(this.OnMoveFooterClick)};
        ContextMenu menu = new ContextMenu();
        menu.b = new System.ComponentModel.CancelEventHandler(this.OnClosingCheckClick);
        menu.d = new System.Windows.Forms.ToolStripItem[]{this.OptionsMenuItem, this.TitleField, this.ShowBarsMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.ToolbarMenuItem, this.StatusBarMenuItem, this.SideBarMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.RulerMenuItem, this.GridMenuItem, this.ThumbnailMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.OutlineMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.ScrollMenuItem, this.LayoutMenuItem, this.ThemeMenuItem, this.LanguageMenuItem, this.FontMenuItem, this.ColorMenuItem, this.SizeMenuItem, this.RecentMenuItem, this.FavoritesMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.PinnedMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.WindowMenuItem, this.TabMenuItem, this.NewWindowMenuItem, this.CloseWindowMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.CloseAllMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.NotesMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.WatermarkMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.ReviewMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.AccountMenuItem};
        return menu;
    }
    private System.Windows.Forms.ContextMenuStrip CreateTreeMenu() {
        this.SyncMenuItem = new AppMenuItem(){Enabled = false, e = ThemeImages.SharedDefaultIcons, Text = ResourceStrings.GetString(69275), c = new System.EventHandler(this.OnRefreshFooterClick)};
        this.CloudMenuItem = new AppMenuItem(){Enabled = false, e = ThemeImages.ListIconsOrShared, ShortcutKeys = System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(69254), c = new System.EventHandler(this.OnPrintFooterClick)};
        this.LocalMenuItem = this.CreateHiddenItem();
        this.ImportMenuItem = new AppMenuItem(){Enabled = false, e = ThemeImages.SharedShadedIcons, ShortcutKeys = System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(69261), c = new System.EventHandler(PredicateCache.exn.cq)};
        this.LogMenuItem = new AppMenuItem(){Enabled = false, e = ThemeImages.StatusIcons, ShortcutKeys = System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(69290), c = new System.EventHandler(this.OnLockFooterClick)};
        this.DiagnosticsMenuItem = this.CreateToggleItem(false);
        this.RefreshMenuItem = this.CreateToggleItem(true);
        this.ServerMenuItem = new AppMenuItem(){Enabled = false, e = ImageArrayCatalog.ImageArray20, ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(69361), c = new System.EventHandler(PredicateCache.exn.cr)};
        this.ConnectMenuItem = new AppMenuItem(){Enabled = false, e = ImageArrayCatalog.ImageArray01, ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(69373), c = new System.EventHandler(PredicateCache.exn.cs)};
        this.enabledItem = new AppMenuItem(){Enabled = false, e = ImageArrayCatalog.ImageArray22, ShortcutKeys = System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(69368), c = new System.EventHandler(PredicateCache.exn.ct)};
        this.firstSeparator = new System.Windows.Forms.ToolStripSeparator();
        AppMenuItem item = new AppMenuItem();
        item.Enabled = true;
        item.e = ImageArrayCatalog.ImageArray04;
        item.Text = ResourceStrings.GetString(69346);
        item.g = new System.Windows.Forms.ToolStripItem[]{
            new AppMenuItem(){Enabled = true, e = ImageArrayCatalog.ImageArray01, ShortcutKeys = System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Shift, Text = ResourceStrings.GetString(69038), c = new System.EventHandler(PredicateCache.exn.cu)},
            new AppMenuItem(){Enabled = true, e = ImageArrayCatalog.ImageArray01, ShortcutKeys = System.Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Shift, Text = ResourceStrings.GetString(69087), c = new System.EventHandler(PredicateCache.exn.cw)},
            new AppMenuItem(){Enabled = true, e = ImageArrayCatalog.ImageArray01, ShortcutKeys = System.Windows.Forms.Keys.F3 | System.Windows.Forms.Keys.Shift, Text = ResourceStrings.GetString(69065), c = new System.EventHandler(PredicateCache.exn.cy)}};
        this.helpMenu = item;
        this.DisconnectMenuItem = new AppMenuItem(){Enabled = false, e = ThemeImages.CursorIcons, ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(68887), c = new System.EventHandler(PredicateCache.exn.da)};
        this.ResumeMenuItem = new AppMenuItem(){Enabled = false, e = ThemeImages.ScrollIcons, ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(68873), c = new System.EventHandler(PredicateCache.exn.db)};
        this.PauseMenuItem = new AppMenuItem(){Enabled = false, e = ImageArrayCatalog.ImageArray09, ShortcutKeys = System.Windows.Forms.Keys.F2, Text = ResourceStrings.GetString(68981), c = new System.EventHandler(PredicateCache.exn.dc)};
        this.CancelMenuItem = new AppMenuItem(){Enabled = false, e = ImageArrayCatalog.ImageArray17, ShortcutKeys = System.Windows.Forms.Keys.Delete, Text = ResourceStrings.GetString(68988), c = new System.EventHandler(PredicateCache.exn.dd)};
        this.RetryMenuItem = new AppMenuItem(){Enabled = false, e = ThemeImages.SharedIcons, ShortcutKeys = System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(68965), c = new System.EventHandler(PredicateCache.exn.de)};
        this.StopMenuItem = new AppMenuItem(){Enabled = false, e = ImageArrayCatalog.ImageArray25, ShortcutKeys = System.Windows.Forms.Keys.F5, Text = ResourceStrings.GetString(128226), c = new System.EventHandler(PredicateCache.exn.df)};
        this.aboutItem = new AppMenuItem(){e = AltImageSets.PrimaryIcons, Text = ResourceStrings.GetString(128017), c = new System.EventHandler(PredicateCache.exn.dg)};
        this.StartMenuItem = new AppMenuItem(){Enabled = false, e = ImageArrayCatalog.ImageArray16, ShortcutKeys = System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(128061), c = new System.EventHandler(this.OnBackupMenuAltClick)};
        this.RestartMenuItem = new AppMenuItem(){Enabled = false, e = ImageSets2.e, ShortcutKeys = System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(128086), c = new System.EventHandler(this.OnCopyMenuAltClick)};
        this.QueueMenuItem = new AppMenuItem(){Enabled = false, e = ButtonIconSets.FirstIcons, ShortcutKeys = System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(128068), c = new System.EventHandler(this.OnExportMenuAltClick)};
        this.ScheduleMenuItem = new AppMenuItem(){Enabled = false, e = ToolbarImages.g, ShortcutKeys = System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Control, c = new System.EventHandler(PredicateCache.exn.dh)};
        this.UploadMenuItem = new AppMenuItem(){Enabled = false, e = ImageArrayCatalog.ImageArray23, ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(129186), c = new System.EventHandler(this.OnSelectAllMenuClick)};
        this.DownloadMenuItem = new AppMenuItem(){Enabled = false, e = ImageArrayCatalog.ImageArray24, ShortcutKeys = System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(128115), c = new System.EventHandler(this.OnInvertMenuClick)};
        this.SubscribeMenuItem = OpenMenuItemShared;
        this.UnsubscribeMenuItem = SaveMenuItemShared;
        this.FollowMenuItem = HelpMenu;
        item = new AppMenuItem();
        item.Enabled = false;
        item.e = ImageSetCatalog.ImageSetOne;
        item.Text = ResourceStrings.GetString(129388);
        item.g = new System.Windows.Forms.ToolStripItem[]{new AppMenuItem(){e = ImageSetCatalog.ImageSetFour, Text = ResourceStrings.GetString(129169), c = new System.EventHandler(this.OnDeleteMenuClick)}, new System.Windows.Forms.ToolStripSeparator(), new AppMenuItem(){e = ImageSetCatalog.ImageSetSix, Text = ResourceStrings.GetString(129207), c = new System.EventHandler(this.OnOpenMenuClick)}};
        this.MuteMenuItem = item;
        item = new AppMenuItem();
        item.Enabled = false;
        item.e = ImageArrayCatalog.ImageArray37;
        item.Text = ResourceStrings.GetString(129239);
        item.g = new System.Windows.Forms.ToolStripItem[]{new AppMenuItem(){e = ImageArrayCatalog.ImageArray40, Text = ResourceStrings.GetString(129216), c = new System.EventHandler(this.OnCopyListMenuClick)}};
        this.ApproveMenuItem = item;
        this.RejectMenuItem = new AppMenuItem(){Enabled = false, e = ImageArrayCatalog.ImageArray38, ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control, Text = ResourceStrings.GetString(129383), c = new System.EventHandler(this.OnMoveMenuAltClick)};
        ContextMenu menu = new ContextMenu();
        menu.b = new System.ComponentModel.CancelEventHandler(this.OnContextMenuOpening);
        menu.d = new System.Windows.Forms.ToolStripItem[]{this.SyncMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.CloudMenuItem, this.LocalMenuItem, this.ImportMenuItem, this.DiagnosticsMenuItem, this.LogMenuItem, this.RefreshMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.ServerMenuItem, this.ConnectMenuItem, this.enabledItem, this.firstSeparator, this.helpMenu, new System.Windows.Forms.ToolStripSeparator(), this.DisconnectMenuItem, this.ResumeMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.PauseMenuItem, this.CancelMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.RetryMenuItem, this.StopMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.aboutItem, this.secondSeparator, this.StartMenuItem, this.RestartMenuItem, this.QueueMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.ScheduleMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.UploadMenuItem, this.DownloadMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.SubscribeMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.UnsubscribeMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.FollowMenuItem, this.thirdSeparator, this.MuteMenuItem, this.fourthSeparator, this.ApproveMenuItem, new System.Windows.Forms.ToolStripSeparator(), this.RejectMenuItem};
        return menu;
    }
    private AppMenuItem CreateHiddenItem() {
        return new AppMenuItem(){Text = ResourceStrings.GetString(130869), e = ThemeImages.ShadedIcons, Enabled = false, Visible = false, c = new System.EventHandler(this.OnFormShown)};
    }
    private AppMenuItem CreateToggleItem(bool variant) {
        AppMenuItem item = new AppMenuItem(){Enabled = false, Visible = false};
        if (variant) {
            item.Text = ResourceStrings.GetString(125400);
            item.e = ThemeImages.BadgeIcons;
            item.c += new System.EventHandler(this.OnFormHidden);
            return item;
        }
        item.Text = ResourceStrings.GetString(125433);
        item.e = ThemeImages.OverlayIcons;
        item.c += new System.EventHandler(PredicateCache.exn.di);
        return item;
    }
    private void ShowNewDocumentDialog() {
        using (EntryFilterDialog dialog = new EntryFilterDialog(this.documentService.fs_.c, EntryFilterDialog.BuildDescriptors(this.documentService.ft_), 0, this.documentService.fs_.d)) {
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) {
                return;
            }
            ResourceFilter filter = new ResourceFilter(dialog.Result, dialog.IsOptionChecked);
            this.documentService.f(filter);
            this.footerPanel.d(filter);
        }
    }
}
