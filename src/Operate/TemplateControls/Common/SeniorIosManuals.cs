namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>The advanced iOS form's hand entry: the download link and the image, as for the advanced Android form.</summary>
    public class SeniorIosManual : SeniorAndroidManual
    {
    }

    /// <summary>One slot of the iOS showcase entered by hand: app name, image and download link, as IosManual.</summary>
    public class SeniorIosMultiManual : IosManual
    {
    }
}
