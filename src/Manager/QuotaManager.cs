/*
 * Keeps one process-wide table of integer quotas keyed by a long index, shared by every caller
 * through static methods.
 */
using System.Collections.Concurrent;

namespace Editor.Application.Manager
{
    /// <summary>
    /// 配额管理
    /// </summary>
    public class QuotaManager
    {
        static ConcurrentDictionary<long, int> m_Quota;
        static QuotaManager()
        {
            m_Quota = new ConcurrentDictionary<long, int>();
        }
        /// <summary>
        /// 获取配额
        /// </summary>
        /// <param name="aIndex"></param>
        /// <returns></returns>
        public static int GetQuota(long aIndex)
        {
            // Any index that has never been set returns -1, so callers can tell a missing quota
            // from a stored 0.
            if (m_Quota.ContainsKey(aIndex))
            {
                return m_Quota[aIndex];
            }
            return -1;
        }
        /// <summary>
        /// 设置推广配额
        /// </summary>
        /// <param name="aIndex"></param>
        /// <param name="aQuota"></param>
        public static void SetQuota(long aIndex, int aQuota)
        {
            // The indexer adds a new key or overwrites an existing one, so the last write wins.
            m_Quota[aIndex] = aQuota;
        }
    }
}
