// Stand-in for the licence and account service (Privonex.MainSDK) that the program signs in to.
// The service cannot be reached here, so the permission call always refuses: it returns no
// permission record, and every purchase, expiry and feature check that rests on it fails.
using System;

namespace Privonex.MainSDK
{
    using Privonex.MainSDK.Models;

    public static class MainSDKClient
    {
        /// <summary>The user's permission record for a product; always refused (null) here.</summary>
        public static ResPermission GetPermission(EProduct aProduct)
        {
            return null;
        }
    }
}

namespace Privonex.MainSDK.Models
{
    public enum EProduct
    {
        TuiGuang
    }

    public enum EUserType
    {
        TryV2,
        Purchased,
        Free
    }

    /// <summary>A permission record: user type, current date, the licence's begin and end dates, product details.</summary>
    public class ResPermission
    {
        public EUserType UT { get; set; }

        public DateTime CDate { get; set; }

        public DateTime BDate { get; set; }

        public DateTime EDate { get; set; }

        public object Details { get; set; }
    }
}

namespace Privonex.MainSDK.Models.DetailPermission
{
    /// <summary>The editor's feature limits: sizes and counts (-1 = no limit) and switches.</summary>
    public class PermissionShenmaEdit
    {
        public long IFZ { get; set; }

        public int CC { get; set; }

        public bool ITQH { get; set; }

        public bool ITBD { get; set; }

        public bool ITSG { get; set; }

        public bool ITSM { get; set; }

        public bool BT { get; set; }

        public bool DA { get; set; }

        public bool TB { get; set; }
    }
}

namespace Pro.Common
{
    /// <summary>The licence gate of the maker's runtime: no licence can be verified here.</summary>
    public static class EncryptProvider
    {
        public static bool IsLegal()
        {
            return false;
        }
    }
}
