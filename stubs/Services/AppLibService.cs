// Stand-in for the ad platform's app library API (the lookup of an iOS app by its App Store id)
// and for the library models that the platform's API gives and the creatives carry as relations.
// The platform cannot be reached here; the lookup serves the apps that the files in a local
// folder hold: <EditorConfig.PlatformFolder>/apps/ios/<app id>.json, one IosAppLibItem as JSON
// ({"appId":..,"appName":..,"appLogo":..,"downloadUrl":..}). An id with no file is not found.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Editor.Domain.Config;
using Jwsem.shenmaapi.Model;

namespace Privonex.shenmaapi.Model
{
    /// <summary>A creative's use of a library app: the app and its channel (Android) or App Store id (iOS), by slot.</summary>
    public class AppLibRelation
    {
        public long appId { get; set; }
        public long? appSourceId { get; set; }
        public long? iosSourceId { get; set; }
        public int index { get; set; }
    }

    /// <summary>A creative's use of a library image (libType 1: a logo).</summary>
    public class ImageLibRelation
    {
        public int indexInMaterial { get; set; }
        public long libId { get; set; }
        public int libType { get; set; }
    }

    /// <summary>A creative's use of a library phone number.</summary>
    public class PhoneLibRelation
    {
        public int index { get; set; }
        public long phoneId { get; set; }
    }

    public class LogoLibItem
    {
        public long logoId { get; set; }
        public string logoName { get; set; }
        public string logoUrl { get; set; }
    }

    public class PhoneLibItem
    {
        public long phoneId { get; set; }
        public string phone { get; set; }
    }

    public class AndroidAppLibItem
    {
        public long appId { get; set; }
        public string appName { get; set; }
        public string appLogo { get; set; }
        public List<ChannelPackage> channelPackages { get; set; }
    }

    /// <summary>One download channel of a library Android app.</summary>
    public class ChannelPackage
    {
        public long channelId { get; set; }
        public string channelName { get; set; }
        public string channelDownUrl { get; set; }
        public string channelDetail { get; set; }
    }
}

namespace Jwsem.shenmaapi.Model
{
    using Privonex.shenmaapi.Model;

    public class IosAppLibItem
    {
        public long appId { get; set; }
        public string appName { get; set; }
        public string appLogo { get; set; }
        public string downloadUrl { get; set; }
    }

    /// <summary>A library Android app with the channel chosen.</summary>
    public class TuiguangAppChannleInfo
    {
        public AndroidAppLibItem AppInfo { get; set; }
        public ChannelPackage AppChannelInfo { get; set; }
    }
}

namespace Jwsem.shenmaapi
{
    public enum ResultStatus
    {
        Success,
        Failure,
    }

    public class ApiFailure
    {
        public int code { get; set; }
        public string message { get; set; }
    }

    /// <summary>The header of an API answer: its status and, when it failed, why.</summary>
    public class ResHeader
    {
        public ResultStatus status { get; set; }
        public List<ApiFailure> failures { get; set; } = new List<ApiFailure>();
    }

    public class IosAppBody
    {
        public IosAppLibItem iosApp { get; set; }
    }

    public class GetIosAppResponse
    {
        public ResultStatus status { get; set; }
        public IosAppBody body { get; set; }
        public ResHeader header { get; set; }
    }

    public static class APIFailureHelper
    {
        /// <summary>The failures' messages, one a line; empty when the header gives none.</summary>
        public static string GetFailureMessage(ResHeader aHeader)
        {
            if (aHeader == null || aHeader.failures == null)
            {
                return string.Empty;
            }
            return string.Join("\n", aHeader.failures.Select(f => f.message).Where(m => !string.IsNullOrEmpty(m)));
        }
    }

    public static class AppLibService
    {
        /// <summary>The code of an answer that names an app the platform does not have.</summary>
        public const int AppNotFound = 404;

        /// <summary>The iOS app with the App Store id, as the platform's app library gives it.</summary>
        public static GetIosAppResponse GetIosApp(long aAppId)
        {
            string path = Path.Combine(EditorConfig.PlatformFolder, "apps", "ios", aAppId.ToString(CultureInfo.InvariantCulture) + ".json");
            if (!File.Exists(path))
            {
                var header = new ResHeader { status = ResultStatus.Failure };
                header.failures.Add(new ApiFailure { code = AppNotFound, message = "iOS app " + aAppId.ToString(CultureInfo.InvariantCulture) + " not found" });
                return new GetIosAppResponse { status = ResultStatus.Failure, header = header };
            }
            var app = JsonSerializer.Deserialize<IosAppLibItem>(File.ReadAllText(path), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            return new GetIosAppResponse
            {
                status = ResultStatus.Success,
                body = new IosAppBody { iosApp = app },
                header = new ResHeader { status = ResultStatus.Success },
            };
        }
    }
}
