using System;
using System.Collections.Generic;
using Editor.Application.Center.Dialogs;
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.Application.Center
{
    /// <summary>The bid change on the group and keyword tabs, the logo change on the highlight tab, the phone change on the phone tab.</summary>
    public static partial class CenterActions
    {
        static partial void AddPriceLogoPhoneActions(CenterList aList)
        {
            // Group and keyword share the caption "修改出价" but not the command. Group rows go to
            // PriceEdit, keyword rows to KeywordPriceEdit.
            switch (aList.Kind)
            {
                case EDataType.Group:
                    aList.AddAction("修改出价", list => RunOnSelected<PriceEditModel>(list, "修改出价", PriceEditCommand.PriceEdit));
                    break;
                case EDataType.Keyword:
                    aList.AddAction("修改出价", list => RunOnSelected<PriceEditModel>(list, "修改出价", PriceEditCommand.KeywordPriceEdit));
                    break;
                case EDataType.Highlight:
                    // Highlight rows are the only ones with a logo change, and phone rows the only
                    // ones with a phone change.
                    aList.AddAction("修改Logo", list => RunOnSelected<LogoEditModel>(list, "修改Logo", LogoEditCommand.LogoEdit));
                    break;
                case EDataType.Phone:
                    aList.AddAction("修改电话", list => RunOnSelected<PhoneEditModel>(list, "修改电话", PhoneEditCommand.PhoneEdit));
                    break;
            }
        }
    }
}
