using Editor.Application.ViewModel;
using Editor.DalInterface;
using Pro.Common.NoticeEvent;
using System.Windows;
using System.Windows.Controls;
using Editor.BLL;
using System.Windows.Media.Effects;
using Editor.Domain;
using System.Windows.Threading;
using Pro.PlatformShenma;
using Pro.Common;
using Editor.Application.Operate.ChoseAccount;
using Editor.Application.Operate.PreVisitPage;
using Pro.ExControls;
using Editor.Application.Operate.ManageSubject;
using Pro.Common.FormatChange;
using Editor.Domain.DomainModel;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// 创意编辑区
    /// </summary>
    public partial class IdeaEdit : UserControl
    {
        /// <summary>
        /// 编辑区构造函数
        /// </summary>
        public IdeaEdit()
        {
            // Builds the named elements declared in IdeaEdit.xaml, so TextBox_VisitUrl,
            // ComboBox_Pause and the other named controls stay null until this call returns;
            // access them only afterwards.
            InitializeComponent();
            
        }
       
    }
}
