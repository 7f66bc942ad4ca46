using System;
using System.Collections.Generic;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;

namespace Editor.BLL.EditorDB
{
    /// <summary>
    /// Word replace, insert and delete in the texts of the selected items. The texts of a kind:
    /// plans and groups their name, keywords the word, ideas title and description; a creative
    /// (attached or advanced template) the string values of its Content JSON, leaving out its
    /// links, pictures and phone numbers (values whose key names url, img or phone).
    /// </summary>
    public abstract partial class EditorBusiness<TModel, TSelf>
    {
        private static readonly string[] WordTextProperties =
            typeof(MCreative).IsAssignableFrom(typeof(TModel)) ? new[] { nameof(MCreative.Content) }
            : typeof(TModel) == typeof(MIdea) ? new[] { nameof(MIdea.Title), nameof(MIdea.Description1) }
            : typeof(TModel) == typeof(MKeyword) ? new[] { nameof(MKeyword.Word) }
            : new[] { "Name" };

        /// <summary>Replaces every FindWord in the texts with ReplaceWord.</summary>
        public static AdvEditResult WordReplace(TaskCommand aTask, DBKey aKey, List<long> aUuids, WordReplaceEditModel aModel)
        {
            string find = aModel.FindWord;
            string replace = aModel.ReplaceWord ?? string.Empty;
            return EditWords(aTask, aKey, aUuids, t => string.IsNullOrEmpty(find) ? t : t.Replace(find, replace, StringComparison.Ordinal));
        }

        /// <summary>Puts InsertWord before (or, AtEnd, after) each text that is not empty.</summary>
        public static AdvEditResult WordInsert(TaskCommand aTask, DBKey aKey, List<long> aUuids, WordInsertEditModel aModel)
        {
            string insert = aModel.InsertWord ?? string.Empty;
            return EditWords(aTask, aKey, aUuids, t => t.Length == 0 ? t : aModel.AtEnd ? t + insert : insert + t);
        }

        /// <summary>Takes every DeleteWord out of the texts.</summary>
        public static AdvEditResult WordDelete(TaskCommand aTask, DBKey aKey, List<long> aUuids, WordDeleteEditModel aModel)
        {
            string word = aModel.DeleteWord;
            return EditWords(aTask, aKey, aUuids, t => string.IsNullOrEmpty(word) ? t : t.Replace(word, string.Empty, StringComparison.Ordinal));
        }

        /// <summary>
        /// Applies aEdit to the texts of the items; empty (NULL) texts and, in Content, links,
        /// pictures and phone numbers are left alone.
        /// </summary>
        private static AdvEditResult EditWords(TaskCommand aTask, DBKey aKey, List<long> aUuids, Func<string, string> aEdit)
        {
            return EditNamedTexts(aTask, aKey, aUuids, WordTextProperties, (name, text) =>
            {
                string lower = name.ToLowerInvariant();
                return text == null || lower.Contains("url") || lower.Contains("img") || lower.Contains("phone") ? text : aEdit(text);
            });
        }
    }
}
