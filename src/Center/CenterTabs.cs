using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;

namespace Editor.Application.Center
{
    /// <summary>The centre tab of the Plan rows.</summary>
    public class CenterPlan : CenterList
    {
        public CenterPlan() : base(EDataType.Plan, BPlan.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the Group rows.</summary>
    public class CenterGroup : CenterList
    {
        public CenterGroup() : base(EDataType.Group, BGroup.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the Keyword rows.</summary>
    public class CenterKeyword : CenterList
    {
        public CenterKeyword() : base(EDataType.Keyword, BKeyword.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the Idea rows.</summary>
    public class CenterIdea : CenterList
    {
        public CenterIdea() : base(EDataType.Idea, BIdea.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the Android rows.</summary>
    public class CenterAndroid : CenterList
    {
        public CenterAndroid() : base(EDataType.Android, BAndroid.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the Ios rows.</summary>
    public class CenterIos : CenterList
    {
        public CenterIos() : base(EDataType.Ios, BIos.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the Phone rows.</summary>
    public class CenterPhone : CenterList
    {
        public CenterPhone() : base(EDataType.Phone, BPhone.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the Sublink rows.</summary>
    public class CenterSublink : CenterList
    {
        public CenterSublink() : base(EDataType.Sublink, BSublink.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the Highlight rows.</summary>
    public class CenterHighlight : CenterList
    {
        public CenterHighlight() : base(EDataType.Highlight, BHighlight.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the SeniorCss rows.</summary>
    public class CenterSeniorCss : CenterList
    {
        public CenterSeniorCss() : base(EDataType.SeniorCss, BSeniorCss.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the SeniorAndroid rows.</summary>
    public class CenterSeniorAndroid : CenterList
    {
        public CenterSeniorAndroid() : base(EDataType.SeniorAndroid, BSeniorAndroid.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the SeniorImgLink rows.</summary>
    public class CenterSeniorImgLink : CenterList
    {
        public CenterSeniorImgLink() : base(EDataType.SeniorImgLink, BSeniorImgLink.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the SeniorGolden rows.</summary>
    public class CenterSeniorGolden : CenterList
    {
        public CenterSeniorGolden() : base(EDataType.SeniorGolden, BSeniorGolden.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the SeniorAndroidMulti rows.</summary>
    public class CenterSeniorAndroidMulti : CenterList
    {
        public CenterSeniorAndroidMulti() : base(EDataType.SeniorAndroidMulti, BSeniorAndroidMulti.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the SeniorBooth rows.</summary>
    public class CenterSeniorBooth : CenterList
    {
        public CenterSeniorBooth() : base(EDataType.SeniorBooth, BSeniorBooth.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the SeniorBanner rows.</summary>
    public class CenterSeniorBanner : CenterList
    {
        public CenterSeniorBanner() : base(EDataType.SeniorBanner, BSeniorBanner.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the SeniorBooking rows.</summary>
    public class CenterSeniorBooking : CenterList
    {
        public CenterSeniorBooking() : base(EDataType.SeniorBooking, BSeniorBooking.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the SeniorDetail rows.</summary>
    public class CenterSeniorDetail : CenterList
    {
        public CenterSeniorDetail() : base(EDataType.SeniorDetail, BSeniorDetail.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the SeniorHunter rows.</summary>
    public class CenterSeniorHunter : CenterList
    {
        public CenterSeniorHunter() : base(EDataType.SeniorHunter, BSeniorHunter.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the SeniorIos rows.</summary>
    public class CenterSeniorIos : CenterList
    {
        public CenterSeniorIos() : base(EDataType.SeniorIos, BSeniorIos.GetCenterTable)
        {
        }
    }

    /// <summary>The centre tab of the SeniorIosMulti rows.</summary>
    public class CenterSeniorIosMulti : CenterList
    {
        public CenterSeniorIosMulti() : base(EDataType.SeniorIosMulti, BSeniorIosMulti.GetCenterTable)
        {
        }
    }
}
