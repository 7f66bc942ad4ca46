/*
 * Adds an add action to a centre tab only when the tab's kind has an add window. AddWindowOf picks
 * a window factory for the kind, and the action calls it with the tab's key and an optional group
 * list. The window is then shown modally over the main window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Editor.Application.Operate.TemplateControls.AddWindows;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.Application.Center
{
    /// <summary>
    /// The add on each template tab: opens the template's add window with the group the tab
    /// lists (when it lists one group's items) chosen in its tree.
    /// </summary>
    public static partial class CenterActions
    {
        static partial void AddAddActions(CenterList aList)
        {
            // Kinds outside the switch, such as plans, groups, keywords and ideas, get null here
            // and so get no add action at all.
            Func<DBKey, List<long>, Window> open = AddWindowOf(aList.Kind);
            if (open == null)
            {
                return;
            }
            aList.AddAction("添加", list =>
            {
                // Without a key there is nothing to add to, so the click does nothing.
                if (list.Key == null)
                {
                    return;
                }
                // A tab listing one group's items passes that group, e.g. a ParentUuid of 7 gives
                // [7]; a tab with any other parent passes null.
                List<long> groups = list.ParentType == EDataType.Group ? new List<long> { list.ParentUuid } : null;
                Window window = open(list.Key, groups);
                // The null-conditional leaves Owner null when there is no current application.
                window.Owner = System.Windows.Application.Current?.MainWindow;
                window.ShowDialog();
            });
        }

        private static Func<DBKey, List<long>, Window> AddWindowOf(EDataType aKind)
        {
            switch (aKind)
            {
                case EDataType.Android: return (k, g) => new AndroidAddWindow(k, g);
                case EDataType.Ios: return (k, g) => new IosAddWindow(k, g);
                case EDataType.Phone: return (k, g) => new PhoneAddWindow(k, g);
                case EDataType.Highlight: return (k, g) => new HighlightAddWindow(k, g);
                case EDataType.Sublink: return (k, g) => new SublinkAddWindow(k, g);
                case EDataType.SeniorAndroid: return (k, g) => new SeniorAndroidAddWindow(k, g);
                case EDataType.SeniorAndroidMulti: return (k, g) => new SeniorAndroidMultiAddWindow(k, g);
                case EDataType.SeniorBanner: return (k, g) => new SeniorBannerAddWindow(k, g);
                case EDataType.SeniorBooking: return (k, g) => new SeniorBookingAddWindow(k, g);
                case EDataType.SeniorBooth: return (k, g) => new SeniorBoothAddWindow(k, g);
                case EDataType.SeniorCss: return (k, g) => new SeniorCssAddWindow(k, g);
                case EDataType.SeniorDetail: return (k, g) => new SeniorDetailAddWindow(k, g);
                case EDataType.SeniorGolden: return (k, g) => new SeniorGoldenAddWindow(k, g);
                case EDataType.SeniorHunter: return (k, g) => new SeniorHunterAddWindow(k, g);
                case EDataType.SeniorImgLink: return (k, g) => new SeniorImgLinkAddWindow(k, g);
                case EDataType.SeniorIos: return (k, g) => new SeniorIosAddWindow(k, g);
                case EDataType.SeniorIosMulti: return (k, g) => new SeniorIosMultiAddWindow(k, g);
                default: return null;
            }
        }
    }
}
