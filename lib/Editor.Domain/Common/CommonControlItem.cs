using System.Collections;
using System.Collections.Generic;
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common
{
    /// <summary>An item of a list control: the text shown, an id and the value it stands for.</summary>
    public class CommonControlItem
    {
        public string Text { get; set; }

        public long Id { get; set; }

        public object Value { get; set; }
    }

    /// <summary>The fixed item lists of the list controls.</summary>
    public static class CommonDataSource
    {
        /// <summary>The pause states; Value is the EPause.</summary>
        public static IEnumerable PauseSource
        {
            get
            {
                return new List<CommonControlItem>
                {
                    new CommonControlItem { Text = "启用", Value = EPause.Normal },
                    new CommonControlItem { Text = "暂停", Value = EPause.Pause },
                };
            }
        }

        /// <summary>The report ranges; Value is the EReportDateType.</summary>
        public static IEnumerable AccountReportDateSource
        {
            get
            {
                return new List<CommonControlItem>
                {
                    new CommonControlItem { Text = "今天", Value = EReportDateType.Today },
                    new CommonControlItem { Text = "昨天", Value = EReportDateType.Yesterday },
                    new CommonControlItem { Text = "过去7天", Value = EReportDateType.LastWeek },
                };
            }
        }
    }
}
