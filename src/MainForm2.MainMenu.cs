internal sealed partial class MainForm2 : MainForm6
{
    /// <summary>
    /// Builds the whole main menu bar in one pass and returns it without attaching it to the form.
    /// Each leaf item gets its enabled state, icon set, caption, shortcut text and click handler,
    /// and is stored in a field. The leaves are then grouped into drop-down arrays, and seven
    /// top-level entries are placed on a new strip. Each array is built from fields, so every field
    /// must be assigned before the array that lists it is created; a field read too early puts its
    /// current value, possibly null, into the array.
    /// </summary>
    private System.Windows.Forms.MenuStrip BuildMenu()
    {
        // PopulateMenu runs before any item is built. Whatever it prepares is therefore in place
        // when later lines read fields this method never assigns itself, such as ToolsMenu,
        // SaveMenuItem, OpenMenuItem, HelpMenu, WindowTitle, rootMenu and the separator fields
        // used in the drop-down lists.
        this.PopulateMenu();
        // The item is configured through a local and only stored in ExportMenuItem once every
        // property is set, so the field never refers to a half-built item. Items assigned straight
        // into their field, such as RenameMenuItem next, end up the same once the method returns.
        AppMenuItem exportItem = new AppMenuItem();
        // Starts disabled. Nothing in this method sets Enabled back to true, so the item stays
        // greyed out until some later call changes it.
        exportItem.Enabled = false;
        exportItem.Images = ImageCatalog.ImageSet01;
        // The shortcut caption comes from a resource id. In WinForms menu items,
        // ShortcutKeyDisplayString is only the text shown beside the caption and binds no key.
        // Real key bindings in this method are set through ShortcutKeys, as on
        // ClearSelectionMenuItem.
        exportItem.ShortcutKeyDisplayString = ResourceStrings.GetString(47858);
        exportItem.Text = ResourceStrings.GetString(47634);
        // PredicateCache.Instance is read once, here, and the new delegate is bound to the object
        // it returns at this moment. If Instance later returns a different object, this item still
        // calls the one captured now. Handlers bound to this call methods of the form itself
        // instead.
        exportItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowAboutDialog);
        this.ExportMenuItem = exportItem;
        this.RenameMenuItem = new AppMenuItem();
        this.RenameMenuItem.Enabled = false;
        this.RenameMenuItem.Images = ImageCatalog.ImageSet02;
        this.RenameMenuItem.ShortcutKeyDisplayString = ResourceStrings.GetString(47657);
        this.RenameMenuItem.Text = ResourceStrings.GetString(47706);
        // Bound to a method of this form, so the click runs against this MainForm2 instance and
        // its state, not against the shared PredicateCache object.
        this.RenameMenuItem.ClickHandler = new System.EventHandler(this.OnFourthActionClick);
        AppMenuItem reloadItem = new AppMenuItem();
        // No Enabled line, so this item keeps the default state of a new AppMenuItem. It is one of
        // the few entries in the first drop-down that is not explicitly disabled.
        reloadItem.Images = ImageArrayCatalog.ImageArray25;
        reloadItem.ShortcutKeyDisplayString = ResourceStrings.GetString(47692);
        reloadItem.Text = ResourceStrings.GetString(47689);
        reloadItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnSaveSettings);
        this.ReloadMenuItem = reloadItem;
        AppMenuItem copyItem = new AppMenuItem();
        copyItem.Enabled = false;
        // The same icon set and the same shortcut text id (47716) are used again for shareItem
        // further down. Both items therefore show an identical icon and shortcut caption in
        // different drop-downs.
        copyItem.Images = ThemeImages.CursorIcons;
        copyItem.ShortcutKeyDisplayString = ResourceStrings.GetString(47716);
        copyItem.Text = ResourceStrings.GetString(47511);
        copyItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnApplyToAllDisabled);
        this.CopyMenuItem = copyItem;
        AppMenuItem pasteItem = new AppMenuItem();
        pasteItem.Enabled = false;
        pasteItem.Images = ThemeImages.ScrollIcons;
        pasteItem.ShortcutKeyDisplayString = ResourceStrings.GetString(47491);
        pasteItem.Text = ResourceStrings.GetString(47542);
        pasteItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnApplyToAllEnabled);
        this.PasteMenuItem = pasteItem;
        this.DeleteMenuItem = new AppMenuItem();
        this.DeleteMenuItem.Enabled = false;
        this.DeleteMenuItem.Images = ThemeImages.GripIcons;
        this.DeleteMenuItem.ShortcutKeyDisplayString = ResourceStrings.GetString(47522);
        this.DeleteMenuItem.Text = ResourceStrings.GetString(47573);
        this.DeleteMenuItem.ClickHandler = new System.EventHandler(this.OnHelpClick);
        this.FindMenuItem = new AppMenuItem();
        this.FindMenuItem.Enabled = false;
        this.FindMenuItem.Images = ImageArrayCatalog.ImageArray16;
        this.FindMenuItem.ShortcutKeyDisplayString = ResourceStrings.GetString(47388);
        this.FindMenuItem.Text = ResourceStrings.GetString(47447);
        this.FindMenuItem.ClickHandler = new System.EventHandler(this.OnBackupClick);
        this.PrintMenuItem = new AppMenuItem();
        this.PrintMenuItem.Enabled = false;
        this.PrintMenuItem.Images = ImageArrayCatalog.ImageArray08;
        this.PrintMenuItem.ShortcutKeyDisplayString = ResourceStrings.GetString(49024);
        this.PrintMenuItem.Text = ResourceStrings.GetString(49059);
        this.PrintMenuItem.ClickHandler = new System.EventHandler(this.OnPrimaryActionAltClick);
        this.ZoomInMenuItem = new AppMenuItem();
        this.ZoomInMenuItem.Enabled = false;
        this.ZoomInMenuItem.Images = ImageCatalog.ImageSet04;
        this.ZoomInMenuItem.ShortcutKeyDisplayString = ResourceStrings.GetString(49117);
        this.ZoomInMenuItem.Text = ResourceStrings.GetString(48949);
        this.ZoomInMenuItem.ClickHandler = new System.EventHandler(this.OnSearchClick);
        AppMenuItem zoomOutItem = new AppMenuItem();
        zoomOutItem.Enabled = false;
        zoomOutItem.Images = ImageCatalog.ImageSet05;
        zoomOutItem.ShortcutKeyDisplayString = ResourceStrings.GetString(41409);
        zoomOutItem.Text = ResourceStrings.GetString(41460);
        zoomOutItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowNamedView);
        this.ZoomOutMenuItem = zoomOutItem;
        this.ZoomResetMenuItem = new AppMenuItem();
        this.ZoomResetMenuItem.Enabled = false;
        this.ZoomResetMenuItem.Images = ButtonIconSets.FirstIcons;
        this.ZoomResetMenuItem.ShortcutKeyDisplayString = ResourceStrings.GetString(41217);
        this.ZoomResetMenuItem.Text = ResourceStrings.GetString(41226);
        this.ZoomResetMenuItem.ClickHandler = new System.EventHandler(this.OnCopyAltClick);
        AppMenuItem fitWidthItem = new AppMenuItem();
        fitWidthItem.Enabled = false;
        fitWidthItem.Images = ImageCatalog.ImageSet07;
        fitWidthItem.ShortcutKeyDisplayString = ResourceStrings.GetString(41248);
        fitWidthItem.Text = ResourceStrings.GetString(41117);
        fitWidthItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowBrowserForm);
        this.FitWidthMenuItem = fitWidthItem;
        AppMenuItem fitPageItem = new AppMenuItem();
        fitPageItem.Enabled = false;
        fitPageItem.Images = ImageCatalog.ImageSet09;
        fitPageItem.ShortcutKeyDisplayString = ResourceStrings.GetString(37032);
        fitPageItem.Text = ResourceStrings.GetString(37068);
        fitPageItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowFirstPathDialog);
        this.FitPageMenuItem = fitPageItem;
        AppMenuItem rotateLeftItem = new AppMenuItem();
        rotateLeftItem.Enabled = false;
        rotateLeftItem.Images = ImageCatalog.ImageSet12;
        rotateLeftItem.ShortcutKeyDisplayString = ResourceStrings.GetString(40911);
        rotateLeftItem.Text = ResourceStrings.GetString(40904);
        rotateLeftItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowSecondPathDialog);
        this.RotateLeftMenuItem = rotateLeftItem;
        AppMenuItem rotateRightItem = new AppMenuItem();
        rotateRightItem.Enabled = false;
        rotateRightItem.Images = ImageCatalog.ImageSet18;
        rotateRightItem.ShortcutKeyDisplayString = ResourceStrings.GetString(40939);
        rotateRightItem.Text = ResourceStrings.GetString(40734);
        rotateRightItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowThirdPathDialog);
        this.RotateRightMenuItem = rotateRightItem;
        AppMenuItem flipItem = new AppMenuItem();
        flipItem.Enabled = false;
        flipItem.Images = IconSets3.DefaultIconSet;
        flipItem.ShortcutKeyDisplayString = ResourceStrings.GetString(35731);
        flipItem.Text = ResourceStrings.GetString(35713);
        flipItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowProgressDialog);
        this.FlipMenuItem = flipItem;
        AppMenuItem bookmarkAddItem = new AppMenuItem();
        bookmarkAddItem.Enabled = false;
        bookmarkAddItem.Images = ImageCatalog.ImageSet24;
        bookmarkAddItem.ShortcutKeyDisplayString = ResourceStrings.GetString(35792);
        bookmarkAddItem.Text = ResourceStrings.GetString(35801);
        bookmarkAddItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowSettingsDialog);
        this.BookmarkAddMenuItem = bookmarkAddItem;
        AppMenuItem bookmarkRemoveItem = new AppMenuItem();
        bookmarkRemoveItem.Enabled = false;
        bookmarkRemoveItem.Images = ImageCatalog.ImageSet20;
        bookmarkRemoveItem.ShortcutKeyDisplayString = ResourceStrings.GetString(35593);
        bookmarkRemoveItem.Text = ResourceStrings.GetString(35468);
        bookmarkRemoveItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowOptionsForm);
        this.BookmarkRemoveMenuItem = bookmarkRemoveItem;
        // No new item is created here. BookmarkListMenuItem becomes a second field pointing at the
        // object already held in ToolsMenu, so a change made through either field shows through
        // the other.
        this.BookmarkListMenuItem = ToolsMenu;
        AppMenuItem previousPageItem = new AppMenuItem();
        previousPageItem.Enabled = false;
        previousPageItem.Images = ImageCatalog.ImageSet28;
        previousPageItem.ShortcutKeyDisplayString = ResourceStrings.GetString(35538);
        previousPageItem.Text = ResourceStrings.GetString(35572);
        previousPageItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowFourthPathDialog);
        this.PreviousPageMenuItem = previousPageItem;
        AppMenuItem nextPageItem = new AppMenuItem();
        nextPageItem.Enabled = false;
        nextPageItem.Images = ImageCatalog.ImageSet26;
        nextPageItem.ShortcutKeyDisplayString = ResourceStrings.GetString(35330);
        nextPageItem.Text = ResourceStrings.GetString(35381);
        nextPageItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowFifthPathDialog);
        this.NextPageMenuItem = nextPageItem;
        AppMenuItem firstPageItem = new AppMenuItem();
        firstPageItem.Enabled = false;
        firstPageItem.Images = ImageGroups.PrimaryImageSet;
        firstPageItem.ShortcutKeyDisplayString = ResourceStrings.GetString(35370);
        firstPageItem.Text = ResourceStrings.GetString(35411);
        firstPageItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowMainForm3);
        this.FirstPageMenuItem = firstPageItem;
        AppMenuItem lastPageItem = new AppMenuItem();
        lastPageItem.Enabled = false;
        lastPageItem.Images = ToolbarImages2.PrimaryImages;
        lastPageItem.ShortcutKeyDisplayString = ResourceStrings.GetString(35401);
        lastPageItem.Text = ResourceStrings.GetString(95703);
        lastPageItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowSettingsForm);
        this.LastPageMenuItem = lastPageItem;
        AppMenuItem goToPageItem = new AppMenuItem();
        goToPageItem.Enabled = false;
        goToPageItem.Images = ConditionalImageSets.FirstSwitchableImages;
        goToPageItem.ShortcutKeyDisplayString = ResourceStrings.GetString(95735);
        goToPageItem.Text = ResourceStrings.GetString(95551);
        goToPageItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowItemListForm);
        this.GoToPageMenuItem = goToPageItem;
        AppMenuItem searchNextItem = new AppMenuItem();
        searchNextItem.Enabled = false;
        searchNextItem.Images = ToolbarImages.MainImages;
        searchNextItem.ShortcutKeyDisplayString = ResourceStrings.GetString(90421);
        // The caption is the value WindowTitle holds at build time. Strings are immutable and only
        // the reference is copied, so a later change to WindowTitle does not change this caption.
        searchNextItem.Text = WindowTitle;
        searchNextItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowUrlBatchForAll);
        this.SearchNextMenuItem = searchNextItem;
        // Two more aliases of existing items. In the drop-down list, SearchPrevMenuItem
        // (OpenMenuItem) is placed before SearchAllMenuItem (SaveMenuItem), which is the reverse
        // of the order in which they are assigned here.
        this.SearchAllMenuItem = SaveMenuItem;
        this.SearchPrevMenuItem = OpenMenuItem;
        // The four items built next are the children of selectAllItem. They have no Enabled line,
        // so each keeps the AppMenuItem default, while their parent starts disabled.
        this.ConfirmMenuItem = new AppMenuItem();
        this.ConfirmMenuItem.Images = ImageSetCatalog.ImageSetTwo;
        this.ConfirmMenuItem.Text = ResourceStrings.GetString(90470);
        this.ConfirmMenuItem.ClickHandler = new System.EventHandler(this.OnConfirmClick);
        this.HighlightMenuItem = new AppMenuItem();
        this.HighlightMenuItem.Images = ImageSetCatalog.ImageSetThree;
        this.HighlightMenuItem.Text = ResourceStrings.GetString(91476);
        this.HighlightMenuItem.ClickHandler = new System.EventHandler(this.OnEditClick);
        this.menuEnableItem = new AppMenuItem();
        this.menuEnableItem.Images = ImageSetCatalog.ImageSetFour;
        this.menuEnableItem.Text = ResourceStrings.GetString(91455);
        this.menuEnableItem.ClickHandler = new System.EventHandler(this.OnDeleteClick);
        this.OpenFirstItemMenuItem = new AppMenuItem();
        this.OpenFirstItemMenuItem.Images = ImageSetCatalog.ImageSetSix;
        this.OpenFirstItemMenuItem.Text = ResourceStrings.GetString(90333);
        this.OpenFirstItemMenuItem.ClickHandler = new System.EventHandler(this.OnOpenFirstItemClick);
        AppMenuItem selectAllItem = new AppMenuItem();
        selectAllItem.Enabled = false;
        selectAllItem.Images = ImageSetCatalog.ImageSetOne;
        selectAllItem.Text = ResourceStrings.GetString(90293);
        // Six slots, with separators at index 2 and 4. This splits the children into three groups:
        // Confirm and Highlight, then menuEnableItem, then OpenFirstItemMenuItem. Each separator
        // is a fresh instance because a WinForms ToolStripItem can have only one owner. A single
        // shared separator object would therefore show in only one place.
        System.Windows.Forms.ToolStripItem[] selectAllSubItems = new System.Windows.Forms.ToolStripItem[6];
        selectAllSubItems[0] = this.ConfirmMenuItem;
        selectAllSubItems[1] = this.HighlightMenuItem;
        selectAllSubItems[2] = new System.Windows.Forms.ToolStripSeparator();
        selectAllSubItems[3] = this.menuEnableItem;
        selectAllSubItems[4] = new System.Windows.Forms.ToolStripSeparator();
        selectAllSubItems[5] = this.OpenFirstItemMenuItem;
        selectAllItem.SubItems = selectAllSubItems;
        // This handler is tied to the opening of the drop-down rather than to a click. It runs
        // when the submenu is about to show, not when the parent item is clicked.
        selectAllItem.DropDownOpeningHandler = new System.EventHandler(this.OnUpdateMenuClick);
        this.SelectAllMenuItem = selectAllItem;
        this.ClearSelectionMenuItem = new AppMenuItem();
        this.ClearSelectionMenuItem.Enabled = false;
        this.ClearSelectionMenuItem.Images = ImageArrayCatalog.ImageArray38;
        // This is a real key binding, not display text. Keys values combine with bitwise OR:
        // Keys.P is 0x50 and Keys.Control is 0x20000, so the stored value is 0x20050, meaning
        // Ctrl+P. HelpMenuItem later uses the same caption and icon but gets no ShortcutKeys, so
        // only this item carries Ctrl+P.
        this.ClearSelectionMenuItem.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
        this.ClearSelectionMenuItem.Text = ResourceStrings.GetString(92626);
        this.ClearSelectionMenuItem.ClickHandler = new System.EventHandler(this.OnMoveClick);
        AppMenuItem fileItem = new AppMenuItem();
        fileItem.Text = ResourceStrings.GetString(90341);
        // The array order is the display order, not the order in which the items were built. It
        // holds 40 entries: 29 items and 11 separators, each separator a new instance.
        // BookmarkListMenuItem, SearchPrevMenuItem and SearchAllMenuItem are aliases of objects
        // created elsewhere. If SubItems puts them into a WinForms drop-down, they are taken out
        // of any other strip that held them.
        fileItem.SubItems = new System.Windows.Forms.ToolStripItem[]
        {
            this.ExportMenuItem,
            this.RenameMenuItem,
            this.ReloadMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.CopyMenuItem,
            this.PasteMenuItem,
            this.DeleteMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.FindMenuItem,
            this.PrintMenuItem,
            this.ZoomInMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.ZoomOutMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.ZoomResetMenuItem,
            this.FitWidthMenuItem,
            this.FitPageMenuItem,
            this.RotateLeftMenuItem,
            this.RotateRightMenuItem,
            this.FlipMenuItem,
            this.BookmarkAddMenuItem,
            this.BookmarkRemoveMenuItem,
            this.BookmarkListMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.PreviousPageMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.NextPageMenuItem,
            this.FirstPageMenuItem,
            this.LastPageMenuItem,
            this.GoToPageMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.SearchNextMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.SearchPrevMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.SearchAllMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.SelectAllMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.ClearSelectionMenuItem
        };
        // The finished drop-down is kept in fileMenuEntry, which becomes the second entry of the
        // top-level strip.
        this.fileMenuEntry = fileItem;
        // Start of the items for the drop-down that ends up in UndoMenuItem. Like the first group,
        // most of these start disabled.
        this.ArchiveMenuItem = new AppMenuItem();
        this.ArchiveMenuItem.Enabled = false;
        this.ArchiveMenuItem.Images = ThemeImages.SharedDefaultIcons;
        this.ArchiveMenuItem.ShortcutKeyDisplayString = ResourceStrings.GetString(92433);
        this.ArchiveMenuItem.Text = ResourceStrings.GetString(92429);
        this.ArchiveMenuItem.ClickHandler = new System.EventHandler(this.OnRefreshItemsClick);
        this.MergeMenuItem = new AppMenuItem();
        this.MergeMenuItem.Enabled = false;
        this.MergeMenuItem.Images = ThemeImages.ListIconsOrShared;
        this.MergeMenuItem.ShortcutKeyDisplayString = ResourceStrings.GetString(92725);
        this.MergeMenuItem.Text = ResourceStrings.GetString(92708);
        this.MergeMenuItem.ClickHandler = new System.EventHandler(this.OnPrintClick);
        // SplitMenuItem is taken from a helper rather than built inline. Only the returned object
        // is used, and it is listed between MergeMenuItem and SortMenuItem.
        this.SplitMenuItem = this.CreateHiddenItem();
        AppMenuItem sortItem = new AppMenuItem();
        sortItem.Enabled = false;
        sortItem.Images = ThemeImages.SharedShadedIcons;
        // Uses the same shortcut text id (90421) as searchNextItem, so both items show the same
        // shortcut caption.
        sortItem.ShortcutKeyDisplayString = ResourceStrings.GetString(90421);
        sortItem.Text = ResourceStrings.GetString(92478);
        sortItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnRunOptionDisabled);
        this.SortMenuItem = sortItem;
        this.GroupMenuItem = new AppMenuItem();
        this.GroupMenuItem.Enabled = false;
        this.GroupMenuItem.Images = ThemeImages.StatusIcons;
        this.GroupMenuItem.ShortcutKeyDisplayString = ResourceStrings.GetString(92460);
        this.GroupMenuItem.Text = ResourceStrings.GetString(92511);
        this.GroupMenuItem.ClickHandler = new System.EventHandler(this.OnLockClick);
        // Both items come from the same helper and differ only in the argument, false here and
        // true for TagMenuItem. In the list, FilterMenuItem sits after SortMenuItem and
        // TagMenuItem after GroupMenuItem.
        this.FilterMenuItem = this.CreateToggleItem(false);
        this.TagMenuItem = this.CreateToggleItem(true);
        AppMenuItem commentItem = new AppMenuItem();
        commentItem.Enabled = false;
        commentItem.Images = ImageArrayCatalog.ImageArray20;
        commentItem.ShortcutKeyDisplayString = ResourceStrings.GetString(92480);
        commentItem.Text = ResourceStrings.GetString(92300);
        commentItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnStartRecording);
        this.CommentMenuItem = commentItem;
        AppMenuItem labelItem = new AppMenuItem();
        labelItem.Enabled = false;
        labelItem.Images = ImageArrayCatalog.ImageArray01;
        labelItem.ShortcutKeyDisplayString = ResourceStrings.GetString(92331);
        labelItem.Text = ResourceStrings.GetString(92364);
        labelItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnStopRecording);
        this.LabelMenuItem = labelItem;
        AppMenuItem refreshItem = new AppMenuItem();
        refreshItem.Enabled = false;
        refreshItem.Images = ImageArrayCatalog.ImageArray22;
        refreshItem.ShortcutKeyDisplayString = ResourceStrings.GetString(92223);
        refreshItem.Text = ResourceStrings.GetString(92252);
        refreshItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnCompareSnapshot);
        this.menuRefreshItem = refreshItem;
        // Unlike the separators created inline in the arrays, this one is kept in a field. Other
        // members of the class can therefore reach it after the menu is built. It is listed
        // directly before menuShiftItem.
        this.separatorShift = new System.Windows.Forms.ToolStripSeparator();
        AppMenuItem shiftItem = new AppMenuItem();
        // This parent and its three children are set to enabled explicitly, unlike most items in
        // this group. They are usable as soon as the menu is shown.
        shiftItem.Enabled = true;
        shiftItem.Images = ImageArrayCatalog.ImageArray04;
        shiftItem.Text = ResourceStrings.GetString(92230);
        // Three slots, filled in order 0, 1, 2 as each child is built. All three children share
        // ImageArray01, the icon set labelItem also uses, so they look alike and are told apart
        // only by caption and shortcut text.
        System.Windows.Forms.ToolStripItem[] shiftSubItems = new System.Windows.Forms.ToolStripItem[3];
        AppMenuItem shiftFirstItem = new AppMenuItem();
        shiftFirstItem.Enabled = true;
        shiftFirstItem.Images = ImageArrayCatalog.ImageArray01;
        shiftFirstItem.ShortcutKeyDisplayString = ResourceStrings.GetString(94146);
        shiftFirstItem.Text = ResourceStrings.GetString(94192);
        shiftFirstItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnCopyTitles);
        shiftSubItems[0] = shiftFirstItem;
        AppMenuItem shiftSecondItem = new AppMenuItem();
        shiftSecondItem.Enabled = true;
        shiftSecondItem.Images = ImageArrayCatalog.ImageArray01;
        shiftSecondItem.ShortcutKeyDisplayString = ResourceStrings.GetString(93970);
        shiftSecondItem.Text = ResourceStrings.GetString(93977);
        shiftSecondItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnCopyNames);
        shiftSubItems[1] = shiftSecondItem;
        AppMenuItem shiftThirdItem = new AppMenuItem();
        shiftThirdItem.Enabled = true;
        shiftThirdItem.Images = ImageArrayCatalog.ImageArray01;
        shiftThirdItem.ShortcutKeyDisplayString = ResourceStrings.GetString(94011);
        shiftThirdItem.Text = ResourceStrings.GetString(94037);
        shiftThirdItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnCopyPaths);
        shiftSubItems[2] = shiftThirdItem;
        shiftItem.SubItems = shiftSubItems;
        this.menuShiftItem = shiftItem;
        // Uses the same icon set and shortcut text id as copyItem in the first drop-down. Only the
        // caption and the handler differ.
        AppMenuItem shareItem = new AppMenuItem();
        shareItem.Enabled = false;
        shareItem.Images = ThemeImages.CursorIcons;
        shareItem.ShortcutKeyDisplayString = ResourceStrings.GetString(47716);
        shareItem.Text = ResourceStrings.GetString(94017);
        shareItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnApplyToSelectionDisabled);
        this.ShareMenuItem = shareItem;
        AppMenuItem emailItem = new AppMenuItem();
        emailItem.Enabled = false;
        emailItem.Images = ThemeImages.ScrollIcons;
        emailItem.ShortcutKeyDisplayString = ResourceStrings.GetString(94077);
        emailItem.Text = ResourceStrings.GetString(94048);
        emailItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnApplyToSelectionEnabled);
        this.EmailMenuItem = emailItem;
        AppMenuItem protectItem = new AppMenuItem();
        protectItem.Enabled = false;
        protectItem.Images = ImageArrayCatalog.ImageArray09;
        protectItem.ShortcutKeyDisplayString = ResourceStrings.GetString(93947);
        protectItem.Text = ResourceStrings.GetString(93764);
        protectItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnEditFirstItem);
        this.ProtectMenuItem = protectItem;
        // Uses the shortcut text id of RenameMenuItem (47657). unlockItem reuses the one of
        // exportItem (47858), and versionItem reuses both the shortcut text and the icon set of
        // reloadItem.
        AppMenuItem lockItem = new AppMenuItem();
        lockItem.Enabled = false;
        lockItem.Images = ImageArrayCatalog.ImageArray17;
        lockItem.ShortcutKeyDisplayString = ResourceStrings.GetString(47657);
        lockItem.Text = ResourceStrings.GetString(93812);
        lockItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnRemoveItems);
        this.LockMenuItem = lockItem;
        AppMenuItem unlockItem = new AppMenuItem();
        unlockItem.Enabled = false;
        unlockItem.Images = ThemeImages.SharedIcons;
        unlockItem.ShortcutKeyDisplayString = ResourceStrings.GetString(47858);
        unlockItem.Text = ResourceStrings.GetString(93821);
        unlockItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowProfileSettings);
        this.UnlockMenuItem = unlockItem;
        AppMenuItem versionItem = new AppMenuItem();
        versionItem.Enabled = false;
        versionItem.Images = ImageArrayCatalog.ImageArray25;
        versionItem.ShortcutKeyDisplayString = ResourceStrings.GetString(47692);
        versionItem.Text = ResourceStrings.GetString(93801);
        versionItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnRefresh);
        this.VersionMenuItem = versionItem;
        // Despite the field name it is assigned to, this is a clickable AppMenuItem with its own
        // caption and handler. It has no Enabled line, so it keeps the default state. It is listed
        // right before separatorMiddle.
        AppMenuItem lowerItem = new AppMenuItem();
        lowerItem.Images = AltImageSets.PrimaryIcons;
        lowerItem.Text = ResourceStrings.GetString(93585);
        lowerItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnEditBatch);
        this.separatorLower = lowerItem;
        this.HistoryMenuItem = new AppMenuItem();
        this.HistoryMenuItem.Enabled = false;
        // Same icon set and shortcut text id as FindMenuItem, so the two items look alike apart
        // from their captions.
        this.HistoryMenuItem.Images = ImageArrayCatalog.ImageArray16;
        this.HistoryMenuItem.ShortcutKeyDisplayString = ResourceStrings.GetString(47388);
        this.HistoryMenuItem.Text = ResourceStrings.GetString(93616);
        this.HistoryMenuItem.ClickHandler = new System.EventHandler(this.OnBackupMenuClick);
        this.RevertMenuItem = new AppMenuItem();
        this.RevertMenuItem.Enabled = false;
        this.RevertMenuItem.Images = ImageSets2.FirstImages;
        this.RevertMenuItem.ShortcutKeyDisplayString = ResourceStrings.GetString(93609);
        this.RevertMenuItem.Text = ResourceStrings.GetString(93650);
        this.RevertMenuItem.ClickHandler = new System.EventHandler(this.OnCopyMenuClick);
        this.CompareMenuItem = new AppMenuItem();
        this.CompareMenuItem.Enabled = false;
        // Same icon set and shortcut text id as ZoomResetMenuItem.
        this.CompareMenuItem.Images = ButtonIconSets.FirstIcons;
        this.CompareMenuItem.ShortcutKeyDisplayString = ResourceStrings.GetString(41217);
        this.CompareMenuItem.Text = ResourceStrings.GetString(93632);
        this.CompareMenuItem.ClickHandler = new System.EventHandler(this.OnExportMenuClick);
        // No Text is assigned to this item, so its caption is whatever a new AppMenuItem holds by
        // default. It shares the icon set of searchNextItem and the shortcut text id of
        // rotateLeftItem.
        AppMenuItem annotateItem = new AppMenuItem();
        annotateItem.Enabled = false;
        annotateItem.Images = ToolbarImages.MainImages;
        annotateItem.ShortcutKeyDisplayString = ResourceStrings.GetString(40911);
        annotateItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowUrlBatchForItems);
        this.AnnotateMenuItem = annotateItem;
        this.SummarizeMenuItem = new AppMenuItem();
        this.SummarizeMenuItem.Enabled = false;
        this.SummarizeMenuItem.Images = ImageArrayCatalog.ImageArray23;
        this.SummarizeMenuItem.ShortcutKeyDisplayString = ResourceStrings.GetString(93491);
        this.SummarizeMenuItem.Text = ResourceStrings.GetString(93500);
        this.SummarizeMenuItem.ClickHandler = new System.EventHandler(this.OnSelectAllClick);
        this.ExportPdfMenuItem = new AppMenuItem();
        this.ExportPdfMenuItem.Enabled = false;
        this.ExportPdfMenuItem.Images = ImageArrayCatalog.ImageArray24;
        // Uses the shortcut text id of firstPageItem (35370).
        this.ExportPdfMenuItem.ShortcutKeyDisplayString = ResourceStrings.GetString(35370);
        this.ExportPdfMenuItem.Text = ResourceStrings.GetString(93444);
        this.ExportPdfMenuItem.ClickHandler = new System.EventHandler(this.OnInvertSelectionClick);
        // Three more aliases, not new items. Each of these fields now refers to the same object as
        // the field on the right.
        this.ExportHtmlMenuItem = OpenMenuItemShared;
        this.ExportTextMenuItem = SaveMenuItemShared;
        this.ExportImageMenuItem = HelpMenu;
        // Uses the same caption id and icon set as selectAllItem. Its two children are locals, not
        // fields, so after this method they can only be reached through this item's SubItems.
        AppMenuItem printPreviewItem = new AppMenuItem();
        printPreviewItem.Enabled = false;
        printPreviewItem.Images = ImageSetCatalog.ImageSetOne;
        printPreviewItem.Text = ResourceStrings.GetString(90293);
        AppMenuItem deleteSelectedItem = new AppMenuItem();
        deleteSelectedItem.Images = ImageSetCatalog.ImageSetFour;
        deleteSelectedItem.Text = ResourceStrings.GetString(93695);
        deleteSelectedItem.ClickHandler = new System.EventHandler(this.OnDeleteSelectedClick);
        AppMenuItem openFirstItem = new AppMenuItem();
        openFirstItem.Images = ImageSetCatalog.ImageSetSix;
        // The third item built with caption id 90333, after OpenFirstItemMenuItem and before
        // ToolsOpenFirstItem. Each of the three is bound to a different handler.
        openFirstItem.Text = ResourceStrings.GetString(90333);
        openFirstItem.ClickHandler = new System.EventHandler(this.OnOpenFirstItemMenuClick);
        printPreviewItem.SubItems = new System.Windows.Forms.ToolStripItem[]
        {
            deleteSelectedItem,
            new System.Windows.Forms.ToolStripSeparator(),
            openFirstItem
        };
        // This handler runs when the drop-down opens, as with selectAllItem, but it is bound to a
        // different method of the form.
        printPreviewItem.DropDownOpeningHandler = new System.EventHandler(this.OnStatusUpdateClick);
        this.PrintPreviewMenuItem = printPreviewItem;
        // A disabled parent with exactly one child, built next. The child has no Enabled line of
        // its own.
        AppMenuItem settingsItem = new AppMenuItem();
        settingsItem.Enabled = false;
        settingsItem.Images = ImageArrayCatalog.ImageArray37;
        settingsItem.Text = ResourceStrings.GetString(93560);
        AppMenuItem copyListItem = new AppMenuItem();
        copyListItem.Images = ImageArrayCatalog.ImageArray40;
        copyListItem.Text = ResourceStrings.GetString(93319);
        copyListItem.ClickHandler = new System.EventHandler(this.OnCopyListClick);
        settingsItem.SubItems = new System.Windows.Forms.ToolStripItem[] { copyListItem };
        this.SettingsMenuItem = settingsItem;
        // Same caption id and icon set as ClearSelectionMenuItem. This item carries only shortcut
        // text, not a key binding, so the two never compete for Ctrl+P.
        this.HelpMenuItem = new AppMenuItem();
        this.HelpMenuItem.Enabled = false;
        this.HelpMenuItem.Images = ImageArrayCatalog.ImageArray38;
        this.HelpMenuItem.ShortcutKeyDisplayString = ResourceStrings.GetString(93509);
        this.HelpMenuItem.Text = ResourceStrings.GetString(92626);
        this.HelpMenuItem.ClickHandler = new System.EventHandler(this.OnMoveMenuClick);
        AppMenuItem undoMenu = new AppMenuItem();
        undoMenu.Text = ResourceStrings.GetString(93513);
        // Display order of the second drop-down: 46 entries. separatorMiddle, ExportDataMenuItem
        // and separatorTop are read here but never assigned in this method, so their values come
        // from earlier code. Fields like separatorShift and separatorLower are placed alongside
        // the inline separators.
        undoMenu.SubItems = new System.Windows.Forms.ToolStripItem[]
        {
            this.ArchiveMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.MergeMenuItem,
            this.SplitMenuItem,
            this.SortMenuItem,
            this.FilterMenuItem,
            this.GroupMenuItem,
            this.TagMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.CommentMenuItem,
            this.LabelMenuItem,
            this.menuRefreshItem,
            this.separatorShift,
            this.menuShiftItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.ShareMenuItem,
            this.EmailMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.ProtectMenuItem,
            this.LockMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.UnlockMenuItem,
            this.VersionMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.separatorLower,
            this.separatorMiddle,
            this.HistoryMenuItem,
            this.RevertMenuItem,
            this.CompareMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.AnnotateMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.SummarizeMenuItem,
            this.ExportPdfMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.ExportHtmlMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.ExportTextMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.ExportImageMenuItem,
            this.ExportDataMenuItem,
            this.PrintPreviewMenuItem,
            this.separatorTop,
            this.SettingsMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.HelpMenuItem
        };
        // Runs when this drop-down opens. It is the only hook attached to this top-level entry;
        // none of its items is refreshed by this method itself.
        undoMenu.DropDownOpeningHandler = new System.EventHandler(this.OnShiftMenuUpdate);
        this.UndoMenuItem = undoMenu;
        AppMenuItem saveMenu = new AppMenuItem();
        saveMenu.Text = ResourceStrings.GetString(93461);
        // The array is a ToolStripSeparator[] handed to SubItems, which C# accepts through array
        // covariance. The runtime type stays ToolStripSeparator[], so writing any other kind of
        // ToolStripItem into this same array object throws ArrayTypeMismatchException.
        System.Windows.Forms.ToolStripSeparator[] saveSubItems = new System.Windows.Forms.ToolStripSeparator[1]
            {new System.Windows.Forms.ToolStripSeparator()};
        saveMenu.SubItems = saveSubItems;
        // The drop-down starts with a single separator, and a handler is attached to its opening.
        saveMenu.DropDownOpeningHandler = new System.EventHandler(this.OnDropDownOpening);
        this.saveItem = saveMenu;
        // The items built from here to redoItem all go into aboutMenu. Most have no Enabled line,
        // so they keep the AppMenuItem default, which differs from the mostly disabled earlier
        // groups.
        AppMenuItem updateItem = new AppMenuItem();
        updateItem.Images = ImageSets2.FirstImages;
        updateItem.Text = ResourceStrings.GetString(93359);
        updateItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowItemEditor);
        this.UpdateMenuItem = updateItem;
        AppMenuItem checkUpdateItem = new AppMenuItem();
        checkUpdateItem.Images = ButtonIconSets.FirstIcons;
        checkUpdateItem.Text = ResourceStrings.GetString(93428);
        checkUpdateItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowItemPicker);
        this.CheckUpdateMenuItem = checkUpdateItem;
        AppMenuItem toolsThirdItem = new AppMenuItem();
        toolsThirdItem.Images = Icons.MainIcons;
        toolsThirdItem.Text = ResourceStrings.GetString(93422);
        toolsThirdItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowColumnListEditor);
        this.ToolsThirdItem = toolsThirdItem;
        AppMenuItem toolsFourthItem = new AppMenuItem();
        toolsFourthItem.Images = ImageSets.FirstImages;
        toolsFourthItem.Text = ResourceStrings.GetString(93188);
        toolsFourthItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowListForm);
        this.ToolsFourthItem = toolsFourthItem;
        AppMenuItem toolsFifthItem = new AppMenuItem();
        toolsFifthItem.Images = ResourceImageSets.ImageSetOne;
        toolsFifthItem.Text = ResourceStrings.GetString(93232);
        toolsFifthItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowListItemPicker);
        this.ToolsFifthItem = toolsFifthItem;
        AppMenuItem toolsSixthItem = new AppMenuItem();
        toolsSixthItem.Images = IconSets3.DefaultIconSet;
        toolsSixthItem.Text = ResourceStrings.GetString(93267);
        toolsSixthItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowItemListView);
        this.ToolsSixthItem = toolsSixthItem;
        AppMenuItem toolsSeventhItem = new AppMenuItem();
        toolsSeventhItem.Images = ResourceImages.NavigationIcons;
        toolsSeventhItem.Text = ResourceStrings.GetString(93258);
        toolsSeventhItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowImageListEditor);
        this.ToolsSeventhItem = toolsSeventhItem;
        AppMenuItem toolsEighthItem = new AppMenuItem();
        toolsEighthItem.Images = LazyImageSets.FirstImages;
        toolsEighthItem.Text = ResourceStrings.GetString(86933);
        toolsEighthItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowPreferences);
        this.ToolsEighthItem = toolsEighthItem;
        // Shares the caption id and icon set of zoomOutItem, but carries a real key binding.
        // Keys.B is 0x42, Keys.Shift is 0x10000 and Keys.Control is 0x20000, so the stored value
        // is 0x30042, meaning Ctrl+Shift+B.
        AppMenuItem propertiesItem = new AppMenuItem();
        propertiesItem.Enabled = false;
        propertiesItem.Images = ImageCatalog.ImageSet05;
        propertiesItem.ShortcutKeys = System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Shift |
                           System.Windows.Forms.Keys.Control;
        propertiesItem.Text = ResourceStrings.GetString(41460);
        propertiesItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowNamedViewForPath);
        this.PropertiesMenuItem = propertiesItem;
        this.ToolsOpenFirstItem = new AppMenuItem();
        this.ToolsOpenFirstItem.Images = ImageSetCatalog.ImageSetSix;
        this.ToolsOpenFirstItem.Text = ResourceStrings.GetString(90333);
        this.ToolsOpenFirstItem.ClickHandler = new System.EventHandler(this.OnOpenFirstItemToolClick);
        AppMenuItem toolsTenthItem = new AppMenuItem();
        toolsTenthItem.Images = Icons2.IconSet2;
        toolsTenthItem.Text = ResourceStrings.GetString(86959);
        toolsTenthItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowTabbedBrowser);
        this.ToolsTenthItem = toolsTenthItem;
        AppMenuItem toolsEleventhItem = new AppMenuItem();
        toolsEleventhItem.Images = IconSets4.IconSetFour;
        toolsEleventhItem.Text = ResourceStrings.GetString(87004);
        toolsEleventhItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowAuxiliaryForm);
        this.ToolsEleventhItem = toolsEleventhItem;
        AppMenuItem toolsTwelfthItem = new AppMenuItem();
        toolsTwelfthItem.Images = IconSets4.IconSetSix;
        toolsTwelfthItem.Text = ResourceStrings.GetString(87020);
        toolsTwelfthItem.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowServerBrowser);
        this.ToolsTwelfthItem = toolsTwelfthItem;
        // This item is stored in undoItem and listed near the end of aboutMenu, next to redoItem.
        // It is separate from UndoMenuItem, which holds the top-level drop-down built earlier.
        AppMenuItem undoEntry = new AppMenuItem();
        undoEntry.Images = IconSets4.IconSetOne;
        undoEntry.Text = ResourceStrings.GetString(86816);
        undoEntry.ClickHandler = new System.EventHandler(PredicateCache.Instance.OnShowMainForm4);
        this.undoItem = undoEntry;
        this.redoItem = new AppMenuItem();
        this.redoItem.Images = IconSets4.IconSetThree;
        // Keys.O is 0x4F and Keys.Alt is 0x40000, so the binding is 0x4004F, meaning Alt+O. On a
        // form, Alt with a letter can also select a menu mnemonic, and a key bound here is matched
        // as an item shortcut.
        this.redoItem.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Alt;
        this.redoItem.Text = ResourceStrings.GetString(86686);
        this.redoItem.ClickHandler = new System.EventHandler(this.OnSettingsClick);
        AppMenuItem aboutMenu = new AppMenuItem();
        aboutMenu.Text = ResourceStrings.GetString(86660);
        // Twenty entries: fifteen items and five separators, each separator a new instance.
        // undoItem and redoItem close the list.
        aboutMenu.SubItems = new System.Windows.Forms.ToolStripItem[]
        {
            this.UpdateMenuItem,
            this.CheckUpdateMenuItem,
            this.ToolsThirdItem,
            this.ToolsFourthItem,
            this.ToolsFifthItem,
            this.ToolsSixthItem,
            this.ToolsSeventhItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.ToolsEighthItem,
            this.PropertiesMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.ToolsOpenFirstItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.ToolsTenthItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.ToolsEleventhItem,
            this.ToolsTwelfthItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.undoItem,
            this.redoItem
        };
        this.AboutMenuItem = aboutMenu;
        this.HelpTopicMenuItem = new AppMenuItem();
        this.HelpTopicMenuItem.Images = ToolIconSets.FirstIcons;
        // A key binding with no modifier. Keys.F1 is 0x70, so pressing F1 alone triggers this
        // item.
        this.HelpTopicMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
        this.HelpTopicMenuItem.Text = ResourceStrings.GetString(86670);
        this.HelpTopicMenuItem.ClickHandler = new System.EventHandler(this.OnHelpTopicClick);
        this.HelpIndexMenuItem = new AppMenuItem();
        this.HelpIndexMenuItem.Images = ToolIconSets.SecondIcons;
        this.HelpIndexMenuItem.Text = ResourceStrings.GetString(86702);
        this.HelpIndexMenuItem.ClickHandler = new System.EventHandler(this.OnHelpIndexClick);
        this.HelpSearchMenuItem = new AppMenuItem();
        this.HelpSearchMenuItem.Images = ToolIconSets.ThirdIcons;
        this.HelpSearchMenuItem.Text = ResourceStrings.GetString(86748);
        this.HelpSearchMenuItem.ClickHandler = new System.EventHandler(this.OnHelpSearchClick);
        this.HelpOnlineMenuItem = new AppMenuItem();
        this.HelpOnlineMenuItem.Images = ToolIconSets.FourthIcons;
        this.HelpOnlineMenuItem.Text = ResourceStrings.GetString(86730);
        this.HelpOnlineMenuItem.ClickHandler = new System.EventHandler(this.OnHelpOnlineClick);
        this.WebSiteMenuItem = new AppMenuItem();
        this.WebSiteMenuItem.Images = ToolIconSets.FifthIcons;
        this.WebSiteMenuItem.Text = ResourceStrings.GetString(86778);
        this.WebSiteMenuItem.ClickHandler = new System.EventHandler(this.OnOptionsClick);
        this.AboutDialogMenuItem = new AppMenuItem();
        this.AboutDialogMenuItem.Images = ToolIconSets.SixthIcons;
        this.AboutDialogMenuItem.Text = ResourceStrings.GetString(86546);
        this.AboutDialogMenuItem.ClickHandler = new System.EventHandler(this.OnAboutClick);
        AppMenuItem helpTopMenu = new AppMenuItem();
        helpTopMenu.Text = ResourceStrings.GetString(86541);
        // Eight entries: six help items and two separators. AboutDialogMenuItem is last.
        helpTopMenu.SubItems = new System.Windows.Forms.ToolStripItem[]
        {
            this.HelpTopicMenuItem,
            this.HelpIndexMenuItem,
            this.HelpSearchMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.HelpOnlineMenuItem,
            this.WebSiteMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.AboutDialogMenuItem
        };
        this.HelpTopMenu = helpTopMenu;
        // This is settingsMenuItem with a lowercase s. C# is case-sensitive, so it is a different
        // field from SettingsMenuItem, which holds the disabled item with one child in the second
        // drop-down.
        this.settingsMenuItem = new AppMenuItem();
        this.settingsMenuItem.Text = ResourceStrings.GetString(86577);
        // Visibility is computed once, at build time, from AppState.IsLicensed. For example, if
        // IsLicensed is true, Visible is false and the item is hidden. A later change to
        // IsLicensed does not update this item, because nothing here re-evaluates it.
        this.settingsMenuItem.Visible = !AppState.IsLicensed;
        this.settingsMenuItem.ClickHandler = new System.EventHandler(this.OnHelpSupportClick);
        MainMenuStrip2 menuStrip = new MainMenuStrip2();
        // Order of the top-level entries on the strip, seven in all. rootMenu comes first and is
        // not assigned in this method. settingsMenuItem may be hidden, in which case the strip
        // shows six entries.
        System.Windows.Forms.ToolStripItem[] topItems = new System.Windows.Forms.ToolStripItem[7]
        {
            this.rootMenu,
            this.fileMenuEntry,
            this.UndoMenuItem,
            this.saveItem,
            this.AboutMenuItem,
            this.settingsMenuItem,
            this.HelpTopMenu
        };
        menuStrip.MenuItems = topItems;
        // Three pixels of padding on each side of the strip: left, top, right and bottom.
        menuStrip.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
        // The strip is returned unattached. Adding it to the form's controls and making it the
        // form's main menu is up to the caller.
        return menuStrip;
    }
}
