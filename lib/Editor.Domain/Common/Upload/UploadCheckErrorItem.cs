namespace Editor.Domain.Common.Upload
{
    /// <summary>An item that fails the check before an upload: its kind, its name and why.</summary>
    public class UploadCheckErrorItem
    {
        public string DataType { get; set; }

        public string Name { get; set; }

        public string Desc { get; set; }

        public override string ToString()
        {
            return DataType + "  " + Name + "  " + Desc;
        }
    }
}
