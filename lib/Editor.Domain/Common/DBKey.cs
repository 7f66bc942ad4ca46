using Editor.Domain.CommEnum;

namespace Editor.Domain.Common
{
    /// <summary>
    /// Names one account's database: the kind of store and the account id as text.
    /// </summary>
    public class DBKey
    {
        public EDBType DBType { get; set; }

        public string Key { get; set; }

        public EDBType GetDBType()
        {
            return DBType;
        }

        public override string ToString()
        {
            return Key ?? string.Empty;
        }
    }
}
