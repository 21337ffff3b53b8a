/*
 * Holds normal and hover images, either single or as arrays, with optional getters that produce
 * the arrays. It also holds a change handler, a name and a size that defaults to 16.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public class ImageSet
{
    public Image NormalImage;
    public Image HoverImage;
    public Image[] NormalImages;
    public Image[] HoverImages;
    public Func<Image[]> NormalImagesGetter;
    public Func<Image[]> HoverImagesGetter;
    public EventHandler ImagesChanged;
    public string ImageName;
    public int ImageSize = 16;
}
