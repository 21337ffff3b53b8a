/*
 * Supplies a grid's row model, cell icon painting and icon images for file-tree entries. RowItem
 * wraps a TreeNode2 and answers a sort group and per-column sort values from it and its
 * Counterpart. IconCellPainter draws a centred, DPI-scaled kind icon over one column after the
 * base painting, choosing the images by NodeKind. Icons2 holds twelve lazily built eight-frame
 * image arrays; the painter's kind switch draws from four of them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class RowItem : TreeNode3
{
    /// <summary>
    /// Public and writable; the sort methods check it for null and fall back to the base behaviour.
    /// </summary>
    public TreeNode2 Item;

    public RowItem(TreeNode2 info) : base(info.Name)
    {
        this.Item = info;
    }

    public override int GetSortGroup()
    {
        // Folders go into group 0 and everything else, including a row without an item, into group
        // 1, so folders and files sort apart.
        return (this.Item != null && this.Item.IsFolder) ? 0 : 1;
    }

    public override object GetSortValue(int index)
    {
        if (this.Item == null)
        {
            return base.GetSortValue(index);
        }

        // Index 0 is the name, 1 to 3 the entry's size, time and detail name, 4 its kind, 5 to 7
        // the same three for the counterpart, and 8 the note; other indexes use the base value.
        switch (index)
        {
            case 0: return this.Item.Name;
            // Each value is boxed to object so the conditional can return null, which it does for
            // folders.
            case 1: return !this.Item.IsFolder ? (object)this.Item.Size : null;
            case 2: return !this.Item.IsFolder ? (object)this.Item.LastModified : null;
            case 3: return !this.Item.IsFolder ? (object)this.Item.Details.DisplayName : null;
            case 4: return this.Item.Kind;
            // Counterpart columns are null when there is no counterpart, whether or not the entry
            // is a folder.
            case 5: return this.Item.Counterpart != null ? (object)this.Item.Counterpart.Size : null;
            case 6: return this.Item.Counterpart != null ? (object)this.Item.Counterpart.LastModified : null;
            case 7: return this.Item.Counterpart != null ? (object)this.Item.Counterpart.Details.DisplayName : null;
            case 8: return this.Item.Note;
            default: return base.GetSortValue(index);
        }
    }
}

internal sealed class IconCellPainter : CellPainter
{
    /// <summary>
    /// Construction only passes the grid to the base painter.
    /// </summary>
    public IconCellPainter(GridView owner) : base(owner)
    {
    }

    public override void PaintCell(Graphics g, Rectangle bounds, TreeNode3 item, ColumnItem headerRainfo, CellCollection state, object subvalue)
    {
        // Base painting runs first so the icon is drawn over the cell's background and text.
        base.PaintCell(g, bounds, item, headerRainfo, state, subvalue);

        // Only the column whose DisplayRow is 4 gets an icon.
        if (4 == headerRainfo.DisplayRow)
        {
            RowItem obj_p = item as RowItem;

            // Files get an icon; folders get one only when they carry a non-empty Note.
            if (obj_p != null && (!obj_p.Item.IsFolder || !string.IsNullOrEmpty(obj_p.Item.Note)))
            {
                // Base size is scaled by the grid's DPI, and FindClosestImage picks a frame from
                // the kind's set for the scaled height.
                Size image_size = this.GetTypeImageSize(obj_p.Item.Kind);
                int image_with = DpiScaling.ScaleValue(image_size.Width, ControlDpi.Of(grid));
                int image_height = DpiScaling.ScaleValue(image_size.Height, ControlDpi.Of(grid));
                Image obj_img = DpiScaling.FindClosestImage(this.GetTypeImages(obj_p.Item.Kind), image_height);

                // Centres the icon, or pins it to the cell edge and squeezes it when the cell is
                // smaller. Example: a 40x20 cell at (100,50) with a 16x16 icon draws at (112,52)
                // at 16x16; a 10-wide cell draws at x 100 with width 10.
                int image_left = bounds.Left + (bounds.Width <= image_with ? 0 : (bounds.Width - image_with) / 2);
                int draw_width = bounds.Width <= image_with ? bounds.Width : image_with;
                int image_top = bounds.Top + (bounds.Height <= image_height ? 0 : (bounds.Height - image_height) / 2);
                int draw_height = bounds.Height <= image_height ? bounds.Height : image_height;
                g.DrawImage(obj_img, image_left, image_top, draw_width, draw_height);
            }
        }
    }

    private Image[] GetTypeImages(NodeKind type)
    {
        switch (type)
        {
            case NodeKind.obj_Up_Acc:
            // Both spellings of the up-account kind share IconSet7; obj_shome uses
            // ImageSets.FirstImages, and kinds not listed fall to IconSet10.
            case NodeKind.obj_up_acc: return Icons2.IconSet7;
            case NodeKind.obj_user: return Icons2.IconSet8;
            case NodeKind.obj_group: return Icons2.IconSet9;
            case NodeKind.obj_shome: return ImageSets.FirstImages;
            default: return Icons2.IconSet10;
        }
    }

    private Size GetTypeImageSize(NodeKind type)
    {
        // obj_user icons are wider than tall; the painter scales this size before drawing.
        return (type == NodeKind.obj_user) ? new Size(24, 16) : new Size(16, 16);
    }
}

/// <summary>
/// Twelve image arrays of eight resource bitmaps each, built on first read of their property and
/// then shared.
/// </summary>
internal static class Icons2
{
    /// <summary>
    /// Lazy&lt;T&gt; in its default thread-safe mode runs each factory once, so concurrent first
    /// reads get the same array.
    /// </summary>
    private static readonly Lazy<Image[]> icon_set1_frames;
    private static readonly Lazy<Image[]> icon_set2_frames;
    private static readonly Lazy<Image[]> icon_set3_frames;
    private static readonly Lazy<Image[]> icon_set4_frames;
    private static readonly Lazy<Image[]> icon_set5_frames;
    private static readonly Lazy<Image[]> icon_set6_frames;
    private static readonly Lazy<Image[]> icon_set7_frames;
    private static readonly Lazy<Image[]> icon_set8_frames;
    private static readonly Lazy<Image[]> icon_set9_frames;
    private static readonly Lazy<Image[]> icon_set10_frames;
    private static readonly Lazy<Image[]> icon_set11_frames;
    private static readonly Lazy<Image[]> icon_set12_frames;

    /// <summary>
    /// Each getter returns the same array instance every time; modifying its elements or disposing
    /// its images affects every other user.
    /// </summary>
    public static Image[] IconSet1 { get { return icon_set1_frames.Value; } }
    public static Image[] IconSet2 { get { return icon_set2_frames.Value; } }
    public static Image[] IconSet3 { get { return icon_set3_frames.Value; } }
    public static Image[] IconSet4 { get { return icon_set4_frames.Value; } }
    public static Image[] IconSet5 { get { return icon_set5_frames.Value; } }
    public static Image[] IconSet6 { get { return icon_set6_frames.Value; } }
    public static Image[] IconSet7 { get { return icon_set7_frames.Value; } }
    public static Image[] IconSet8 { get { return icon_set8_frames.Value; } }
    public static Image[] IconSet9 { get { return icon_set9_frames.Value; } }
    public static Image[] IconSet10 { get { return icon_set10_frames.Value; } }
    public static Image[] IconSet11 { get { return icon_set11_frames.Value; } }
    public static Image[] IconSet12 { get { return icon_set12_frames.Value; } }

    /// <summary>
    /// The static constructor only builds the Lazy wrappers; no resource image is loaded until a
    /// property is read.
    /// </summary>
    static Icons2()
    {
        // The arrays are Bitmap[] exposed as Image[] through array covariance, so storing a
        // non-Bitmap Image into one throws ArrayTypeMismatchException.
        icon_set1_frames = new Lazy<Image[]>(() => { return new Bitmap[]
            {
                cylelin.ui.Properties.Resources.Image156,
                cylelin.ui.Properties.Resources.Image157,
                cylelin.ui.Properties.Resources.Image158,
                cylelin.ui.Properties.Resources.Image159,
                cylelin.ui.Properties.Resources.Image160,
                cylelin.ui.Properties.Resources.Image153,
                cylelin.ui.Properties.Resources.Image154,
                cylelin.ui.Properties.Resources.Image155
            };});
        icon_set2_frames = new Lazy<Image[]>(() => { return new Bitmap[]
            {
                cylelin.ui.Properties.Resources.Image161,
                cylelin.ui.Properties.Resources.Image162,
                cylelin.ui.Properties.Resources.Image163,
                cylelin.ui.Properties.Resources.Image164,
                cylelin.ui.Properties.Resources.Image165,
                cylelin.ui.Properties.Resources.Image166,
                cylelin.ui.Properties.Resources.Image167,
                cylelin.ui.Properties.Resources.Image168
            };});
        // As in set 1, this set and set 4 list their frames starting partway through the resource
        // numbering and then wrap to the lower numbers; callers receive them in that listed order.
        icon_set3_frames = new Lazy<Image[]>(() => { return new Bitmap[]
            {
                cylelin.ui.Properties.Resources.ResourceImage060,
                cylelin.ui.Properties.Resources.ResourceImage061,
                cylelin.ui.Properties.Resources.ResourceImage062,
                cylelin.ui.Properties.Resources.ResourceImage063,
                cylelin.ui.Properties.Resources.ResourceImage064,
                cylelin.ui.Properties.Resources.ResourceImage057,
                cylelin.ui.Properties.Resources.ResourceImage058,
                cylelin.ui.Properties.Resources.ResourceImage059
            };});
        icon_set4_frames = new Lazy<Image[]>(() => { return new Bitmap[]
            {
                cylelin.ui.Properties.Resources.ResourceImage020,
                cylelin.ui.Properties.Resources.ResourceImage021,
                cylelin.ui.Properties.Resources.ResourceImage022,
                cylelin.ui.Properties.Resources.ResourceImage023,
                cylelin.ui.Properties.Resources.ResourceImage024,
                cylelin.ui.Properties.Resources.ResourceImage017,
                cylelin.ui.Properties.Resources.ResourceImage018,
                cylelin.ui.Properties.Resources.ResourceImage019
            };});
        icon_set5_frames = new Lazy<Image[]>(() => { return new Bitmap[]
            {
                cylelin.ui.Properties.Resources.ResourceImage001,
                cylelin.ui.Properties.Resources.ResourceImage002,
                cylelin.ui.Properties.Resources.ResourceImage003,
                cylelin.ui.Properties.Resources.ResourceImage004,
                cylelin.ui.Properties.Resources.ResourceImage005,
                cylelin.ui.Properties.Resources.ResourceImage006,
                cylelin.ui.Properties.Resources.ResourceImage007,
                cylelin.ui.Properties.Resources.ResourceImage008
            };});
        icon_set6_frames = new Lazy<Image[]>(() => { return new Bitmap[]
            {
                cylelin.ui.Properties.Resources.ResourceImage009,
                cylelin.ui.Properties.Resources.ResourceImage010,
                cylelin.ui.Properties.Resources.ResourceImage011,
                cylelin.ui.Properties.Resources.ResourceImage012,
                cylelin.ui.Properties.Resources.ResourceImage013,
                cylelin.ui.Properties.Resources.ResourceImage014,
                cylelin.ui.Properties.Resources.ResourceImage015,
                cylelin.ui.Properties.Resources.ResourceImage016
            };});
        // IconSet7 through IconSet10 are the sets GetTypeImages hands to the cell painter.
        icon_set7_frames = new Lazy<Image[]>(() => { return new Bitmap[]
            {
                cylelin.ui.Properties.Resources.ResourceImage025,
                cylelin.ui.Properties.Resources.ResourceImage026,
                cylelin.ui.Properties.Resources.ResourceImage027,
                cylelin.ui.Properties.Resources.ResourceImage028,
                cylelin.ui.Properties.Resources.ResourceImage029,
                cylelin.ui.Properties.Resources.ResourceImage030,
                cylelin.ui.Properties.Resources.ResourceImage031,
                cylelin.ui.Properties.Resources.ResourceImage032
            };});
        icon_set8_frames = new Lazy<Image[]>(() => { return new Bitmap[]
            {
                cylelin.ui.Properties.Resources.ResourceImage033,
                cylelin.ui.Properties.Resources.ResourceImage034,
                cylelin.ui.Properties.Resources.ResourceImage035,
                cylelin.ui.Properties.Resources.ResourceImage036,
                cylelin.ui.Properties.Resources.ResourceImage037,
                cylelin.ui.Properties.Resources.ResourceImage038,
                cylelin.ui.Properties.Resources.ResourceImage039,
                cylelin.ui.Properties.Resources.ResourceImage040
            };});
        icon_set9_frames = new Lazy<Image[]>(() => { return new Bitmap[]
            {
                cylelin.ui.Properties.Resources.ResourceImage049,
                cylelin.ui.Properties.Resources.ResourceImage050,
                cylelin.ui.Properties.Resources.ResourceImage051,
                cylelin.ui.Properties.Resources.ResourceImage052,
                cylelin.ui.Properties.Resources.ResourceImage053,
                cylelin.ui.Properties.Resources.ResourceImage054,
                cylelin.ui.Properties.Resources.ResourceImage055,
                cylelin.ui.Properties.Resources.ResourceImage056
            };});
        icon_set10_frames = new Lazy<Image[]>(() => { return new Bitmap[]
            {
                cylelin.ui.Properties.Resources.ResourceImage041,
                cylelin.ui.Properties.Resources.ResourceImage042,
                cylelin.ui.Properties.Resources.ResourceImage043,
                cylelin.ui.Properties.Resources.ResourceImage044,
                cylelin.ui.Properties.Resources.ResourceImage045,
                cylelin.ui.Properties.Resources.ResourceImage046,
                cylelin.ui.Properties.Resources.ResourceImage047,
                cylelin.ui.Properties.Resources.ResourceImage048
            };});
        icon_set11_frames = new Lazy<Image[]>(() => { return new Bitmap[]
            {
                cylelin.ui.Properties.Resources.ResourceImage065,
                cylelin.ui.Properties.Resources.ResourceImage066,
                cylelin.ui.Properties.Resources.ResourceImage067,
                cylelin.ui.Properties.Resources.ResourceImage068,
                cylelin.ui.Properties.Resources.ResourceImage069,
                cylelin.ui.Properties.Resources.ResourceImage070,
                cylelin.ui.Properties.Resources.ResourceImage071,
                cylelin.ui.Properties.Resources.ResourceImage072
            };});
        // A set's frames are what FindClosestImage searches when the painter asks for an icon
        // height.
        icon_set12_frames = new Lazy<Image[]>(() => { return new Bitmap[]
            {
                cylelin.ui.Properties.Resources.ResourceImage073,
                cylelin.ui.Properties.Resources.ResourceImage074,
                cylelin.ui.Properties.Resources.ResourceImage075,
                cylelin.ui.Properties.Resources.ResourceImage076,
                cylelin.ui.Properties.Resources.ResourceImage077,
                cylelin.ui.Properties.Resources.ResourceImage078,
                cylelin.ui.Properties.Resources.ResourceImage079,
                cylelin.ui.Properties.Resources.ResourceImage080
            };});
    }
}
