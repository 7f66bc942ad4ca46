/*
 * Editing panel that exposes its list tabs as one sequence, so callers can loop over every list
 * without naming each panel.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.Center;

namespace Editor.Application.MainWindow
{
    /// <summary>
    /// 创意编辑面板
    /// </summary>
    public partial class CenterGrid : UserControl
    {
        public CenterGrid()
        {
            InitializeComponent();
        }

        /// <summary>The list tabs, one per kind of item.</summary>
        public IEnumerable<CenterList> Lists
        {
            get
            {
                // A new array is built on each read, holding the 21 panels in this fixed order, so
                // callers should not expect the same instance twice.
                return new CenterList[] { PlanPanel, GroupPanel, KeywordPanel, IdeaPanel, AndroidPanel, IosPanel, PhonePanel, SublinkPanel, HighlightPanel,
                    SeniorCssPanel, SeniorAndroidPanel, SeniorImgLinkPanel, SeniorGoldenPanel, SeniorAndroidMultiPanel, SeniorBoothPanel,
                    SeniorBannerPanel, SeniorBookingPanel, SeniorDetailPanel, SeniorHunterPanel, SeniorIosPanel, SeniorIosMultiPanel };
            }
        }

    }
}
