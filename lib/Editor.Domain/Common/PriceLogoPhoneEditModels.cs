using System.ComponentModel;

namespace Editor.Domain.Common
{
    /// <summary>The bid that a bid change gives the selected groups or keywords.</summary>
    public class PriceEditModel
    {
        [DisplayName("出价")]
        public double Price { get; set; }
    }

    /// <summary>The brand logo (an item of the account's logo library) that a logo change gives the selected highlight creatives.</summary>
    public class LogoEditModel
    {
        [DisplayName("Logo ID")]
        public long LogoId { get; set; }

        [DisplayName("Logo URL")]
        public string LogoUrl { get; set; }
    }

    /// <summary>The phone number (an item of the account's phone library) that a phone change gives the selected phone creatives.</summary>
    public class PhoneEditModel
    {
        [DisplayName("电话 ID")]
        public long PhoneId { get; set; }

        [DisplayName("电话号码")]
        public string Phone { get; set; }
    }
}
