using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Export
{
    /// <summary>Whether the clip buffer holds a copy or a cut; both spellings share a value.</summary>
    public enum CopyCutPasteType
    {
        Copy = 0,
        COPY = Copy,
        Cut = 1,
        CUT = Cut
    }

    /// <summary>What a paste takes: the items held in the clip buffer and how they got there.</summary>
    public class CopyCutPasteModel
    {
        public CopyCutPasteType EditType { get; set; }

        /// <summary>The kind the copy or cut command recorded.</summary>
        public EDataType DataType { get; set; }

        /// <summary>The account the items come from.</summary>
        public DBKey Key { get; set; }

        /// <summary>The UUIDs of the copied or cut items.</summary>
        public List<long> Uuids { get; set; }
    }

    /// <summary>
    /// The program's clip buffer: the last copy or cut (one at a time, the newest wins), read back
    /// by paste. Cleared by a paste of a cut.
    /// </summary>
    public static class CopyCutPasteHelper
    {
        private static readonly object _Lock = new object();
        private static CopyCutPasteModel _Data;

        public static void SetData(CopyCutPasteType aType, EDataType aDataType, DBKey aKey, List<long> aUuids)
        {
            var data = new CopyCutPasteModel { EditType = aType, DataType = aDataType, Key = aKey, Uuids = new List<long>(aUuids ?? new List<long>()) };
            lock (_Lock)
            {
                _Data = data;
            }
        }

        /// <summary>The buffer's content, or null when it is empty.</summary>
        public static CopyCutPasteModel GetData()
        {
            lock (_Lock)
            {
                return _Data;
            }
        }

        public static void Clear()
        {
            lock (_Lock)
            {
                _Data = null;
            }
        }
    }
}
