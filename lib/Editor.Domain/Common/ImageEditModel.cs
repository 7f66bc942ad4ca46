namespace Editor.Domain.Common
{
    /// <summary>The size, in pixels, that an image edit fixes the selected items' images to.</summary>
    public class ImageEditModel
    {
        public int Width { get; set; }

        public int Height { get; set; }
    }
}
