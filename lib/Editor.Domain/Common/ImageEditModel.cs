using System.ComponentModel;

namespace Editor.Domain.Common
{
    /// <summary>The size, in pixels, that an image edit fixes the selected items' images to.</summary>
    public class ImageEditModel
    {
        [DisplayName("宽")]
        public int Width { get; set; }

        [DisplayName("高")]

        public int Height { get; set; }
    }
}
