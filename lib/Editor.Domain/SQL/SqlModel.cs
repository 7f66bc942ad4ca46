using System.Collections.Generic;
using Editor.Domain.SQL.Enum;

namespace Editor.Domain.SQL.Model
{
    /// <summary>A column to read, by its name in the table.</summary>
    public class SqlColumn
    {
        public string ColumnName { get; set; }
    }

    /// <summary>
    /// One condition of a query: column, operator and values. Sign joins it to the condition
    /// before it (NONE and AND both mean AND). The business layer turns it into SQL with the
    /// values as parameters.
    /// </summary>
    public class SqlWhere
    {
        public ESqlConnectionSign Sign { get; set; }

        public string ColumnName { get; set; }

        public ESqlOperator Operator { get; set; }

        public List<object> Values { get; set; } = new List<object>();
    }
}

namespace Editor.Domain.SQL.Enum
{
    /// <summary>How a condition joins the one before it.</summary>
    public enum ESqlConnectionSign
    {
        NONE,
        AND,
        OR,
    }

    /// <summary>Equal: the first value; Like: contains the first value as text; In: any of the values; NotIn: none of them.</summary>
    public enum ESqlOperator
    {
        Equal,
        Like,
        In,
        NotIn,
    }
}
