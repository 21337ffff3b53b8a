// Icon sets the code reads whose art exists nowhere: blank DPI variants sized as their users show them.
using System;
using System.Drawing;
using Resources = cylelin.ui.Properties.Resources;

// The URL dialog's images: the shortener services and their settings (24-pixel drop-down items), its logo, the window menu icon.
internal static class ToolbarImages
{
    private static readonly Lazy<Image[]> firstService = new Lazy<Image[]>(() => Resources.BlankSet(24));
    private static readonly Lazy<Image[]> secondService = new Lazy<Image[]>(() => Resources.BlankSet(24));
    private static readonly Lazy<Image[]> firstServiceSettings = new Lazy<Image[]>(() => Resources.BlankSet(24));
    private static readonly Lazy<Image[]> secondServiceSettings = new Lazy<Image[]>(() => Resources.BlankSet(24));
    private static readonly Lazy<Image[]> link = new Lazy<Image[]>(() => Resources.BlankSet(48));
    private static readonly Lazy<Image[]> mainImages = new Lazy<Image[]>(() => Resources.BlankSet(16));

    public static Image[] FirstService => firstService.Value;
    public static Image[] SecondService => secondService.Value;
    public static Image[] FirstServiceSettings => firstServiceSettings.Value;
    public static Image[] SecondServiceSettings => secondServiceSettings.Value;
    public static Image[] Link => link.Value;
    public static Image[] MainImages => mainImages.Value;
}

// A menu icon and a dialog logo.
internal static class ToolbarImages2
{
    private static readonly Lazy<Image[]> primaryImages = new Lazy<Image[]>(() => Resources.BlankSet(16));
    private static readonly Lazy<Image[]> secondaryImages = new Lazy<Image[]>(() => Resources.BlankSet(48));

    public static Image[] PrimaryImages => primaryImages.Value;
    public static Image[] SecondaryImages => secondaryImages.Value;
}

// The menu icons of the navigation/status/folder/file/action items, and the list editor's logo.
internal static class ResourceImages
{
    private static readonly Lazy<Image[]> navigationIcons = new Lazy<Image[]>(() => Resources.BlankSet(16));
    private static readonly Lazy<Image[]> statusIcons = new Lazy<Image[]>(() => Resources.BlankSet(16));
    private static readonly Lazy<Image[]> folderIcons = new Lazy<Image[]>(() => Resources.BlankSet(16));
    private static readonly Lazy<Image[]> fileIcons = new Lazy<Image[]>(() => Resources.BlankSet(16));
    private static readonly Lazy<Image[]> actionIcons = new Lazy<Image[]>(() => Resources.BlankSet(16));
    private static readonly Lazy<Image[]> toolbarIcons = new Lazy<Image[]>(() => Resources.BlankSet(48));

    public static Image[] NavigationIcons => navigationIcons.Value;
    public static Image[] StatusIcons => statusIcons.Value;
    public static Image[] FolderIcons => folderIcons.Value;
    public static Image[] FileIcons => fileIcons.Value;
    public static Image[] ActionIcons => actionIcons.Value;
    public static Image[] ToolbarIcons => toolbarIcons.Value;
}

// The buttons inside the host text box: normal and hover images.
internal static class MediaIcons
{
    private static readonly Lazy<Image[]> start = new Lazy<Image[]>(() => Resources.BlankSet(16));
    private static readonly Lazy<Image[]> stop = new Lazy<Image[]>(() => Resources.BlankSet(16));
    private static readonly Lazy<Image[]> pause = new Lazy<Image[]>(() => Resources.BlankSet(16));
    private static readonly Lazy<Image[]> resume = new Lazy<Image[]>(() => Resources.BlankSet(16));

    public static Image[] Start => start.Value;
    public static Image[] Stop => stop.Value;
    public static Image[] Pause => pause.Value;
    public static Image[] Resume => resume.Value;
}
