// Stand-in for the maker's common library (Pro.Common): small helpers the program calls.
using System;
using System.Globalization;
using System.Threading;

namespace Pro.Common
{
    public static class EnumExtensions
    {
        /// <summary>The text bound to an enum member: here, the member's name.</summary>
        public static string GetAttachBinderData(this Enum aValue)
        {
            return aValue == null ? string.Empty : aValue.ToString();
        }
    }

    public static class ObjectExtensions
    {
        /// <summary>A number read from a value (a reader column, a text); 0 when empty or not a number.</summary>
        public static long ToLong(this object aValue)
        {
            if (aValue == null || aValue is DBNull)
            {
                return 0;
            }
            if (aValue is IConvertible && !(aValue is string))
            {
                try
                {
                    return Convert.ToInt64(aValue, CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            long result;
            return long.TryParse(aValue.ToString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        public static int ToInt(this object aValue)
        {
            long value = aValue.ToLong();
            return value > int.MaxValue || value < int.MinValue ? 0 : (int)value;
        }
    }

    public static class MyConvert
    {
        public static long ToLong(string aValue)
        {
            return aValue.ToLong();
        }
    }

    public static class MyTools
    {
        /// <summary>A new unique object (used as a lock).</summary>
        public static object NewGuid()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>Adds one to a counter that several threads share.</summary>
        public static void CountIncrement(ref int aCount)
        {
            Interlocked.Increment(ref aCount);
        }
    }
}

namespace Pro.Common
{
    using Editor.Domain.Common;

    /// <summary>The maker's JSON helper: the same reading and writing as the program's JsonHelper.</summary>
    public static class MyJson
    {
        public static string SerializeObject(object aValue)
        {
            return JsonHelper.SerializeObject(aValue);
        }

        public static T Deserialize<T>(string aJson)
        {
            return JsonHelper.Deserialize<T>(aJson);
        }
    }
}
