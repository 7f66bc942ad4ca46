using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;

namespace Editor.BLL.EditorDB
{
    /// <summary>
    /// Bid, logo and phone-number changes of the selected items. The bid is the kind's Price
    /// column (groups, keywords); the logo and the phone number sit in a creative's Content JSON
    /// ("logo_img", "tel_phone") and in its library relations, written as the highlight and phone
    /// templates write them.
    /// </summary>
    public abstract partial class EditorBusiness<TModel, TSelf>
    {
        /// <summary>Gives the selected items the model's bid.</summary>
        public static AdvEditResult PriceEdit(TaskCommand aTask, DBKey aKey, List<long> aUuids, PriceEditModel aModel)
        {
            string column = ColumnOf("Price");
            if (column == null)
            {
                throw new NotSupportedException(Table.TableName + " has no bid");
            }
            return EditSelected(aTask, aKey, aUuids, new[] { column }, v => new object[] { aModel.Price });
        }

        /// <summary>Gives the selected creatives the model's logo: the Content's logo_img and the one logo relation.</summary>
        public static AdvEditResult LogoEdit(TaskCommand aTask, DBKey aKey, List<long> aUuids, LogoEditModel aModel)
        {
            string relations = JsonHelper.SerializeObject(new[] { new { indexInMaterial = 1, libId = aModel.LogoId, libType = 1 } });
            return EditSelected(aTask, aKey, aUuids, new[] { ColumnOf(nameof(MCreative.Content)), ColumnOf(nameof(MCreative.ImageLibRelations)) },
                v => new object[] { WithContentValue(v[0], "logo_img", aModel.LogoUrl), relations });
        }

        /// <summary>Gives the selected creatives the model's phone number: the Content's tel_phone and the one phone relation.</summary>
        public static AdvEditResult PhoneEdit(TaskCommand aTask, DBKey aKey, List<long> aUuids, PhoneEditModel aModel)
        {
            string relations = JsonHelper.SerializeObject(new[] { new { index = 1, phoneId = aModel.PhoneId } });
            return EditSelected(aTask, aKey, aUuids, new[] { ColumnOf(nameof(MCreative.Content)), ColumnOf(nameof(MCreative.PhoneLibRelations)) },
                v => new object[] { WithContentValue(v[0], "tel_phone", aModel.Phone), relations });
        }

        /// <summary>The Content JSON with aName set to aValue, its other values kept.</summary>
        private static string WithContentValue(object aContent, string aName, string aValue)
        {
            string content = aContent as string;
            JsonObject json = (string.IsNullOrWhiteSpace(content) ? null : JsonNode.Parse(content) as JsonObject) ?? new JsonObject();
            json[aName] = aValue;
            return JsonHelper.SerializeObject(json);
        }
    }
}
