using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;

namespace Editor.BLL.EditorDB
{
    /// <summary>
    /// Adding an item: the add windows start a new model from the kind's defaults, give it the
    /// content and library relations of the form, renew its marks, and add it under each chosen
    /// group (or plan, for groups).
    /// </summary>
    public abstract partial class EditorBusiness<TModel, TSelf>
    {
        /// <summary>
        /// Gives the model the values of a new row: every column empty or zero, so not paused,
        /// local (not on the platform), no id, no marks and no parent yet.
        /// </summary>
        public static void SetAddDefault(DBKey aKey, TModel aModel)
        {
            foreach (var column in ModelColumns)
            {
                Type type = column.Key.PropertyType;
                column.Key.SetValue(aModel, type.IsValueType ? Activator.CreateInstance(type) : null);
            }
        }

        /// <summary>The repeat mark belongs to the content it was given for: new content has none until it is checked again.</summary>
        public static void UpdateRepeat(TModel aModel)
        {
            SetIfPresent(aModel, nameof(MCreative.RepeatStatus), 0);
        }

        /// <summary>
        /// The marks kept from the last check and upload (conflicts, the local check's errors)
        /// belong to the content they were given for: new content has none until it is checked again.
        /// </summary>
        public static void UpdateBak(TModel aModel)
        {
            SetIfPresent(aModel, nameof(MCreative.ConflictsStatus), 0);
            SetIfPresent(aModel, nameof(MCreative.LocalStatus), null);
        }

        /// <summary>
        /// Adds a copy of the model under each of the parents (each once), in one transaction, and
        /// gives the new rows' UUIDs in the parents' order. A cancel stops the run and undoes it:
        /// null.
        /// </summary>
        public static List<long> Add(TaskCommand aTask, DBKey aKey, List<long> aParents, TModel aModel)
        {
            PropertyInfo parent = ModelColumns.Where(c => c.Value == Table.ParentColumn).Select(c => c.Key).FirstOrDefault();
            if (parent == null)
            {
                throw new NotSupportedException(Table.TableName + " has no parent to add under");
            }
            List<long> parents = (aParents ?? new List<long>()).Distinct().ToList();
            var uuids = new List<long>();
            using (var conn = Open(DalFactory.DBManager.DBConn.GetConn(aKey)))
            using (var tran = conn.BeginTransaction())
            {
                for (int i = 0; i < parents.Count; i++)
                {
                    if (aTask != null && aTask.IsCancel)
                    {
                        return null;
                    }
                    var row = new TModel();
                    foreach (var column in ModelColumns)
                    {
                        column.Key.SetValue(row, column.Key.GetValue(aModel));
                    }
                    ModelColumns[0].Key.SetValue(row, 0L);
                    parent.SetValue(row, parents[i]);
                    uuids.Add(Insert(conn, tran, row));
                    aTask?.ReportValue(i + 1, parents.Count);
                }
                tran.Commit();
            }
            return uuids;
        }

        private static void SetIfPresent(TModel aModel, string aProperty, object aValue)
        {
            PropertyInfo property = ModelColumns.Where(c => c.Key.Name == aProperty).Select(c => c.Key).FirstOrDefault();
            property?.SetValue(aModel, aValue);
        }
    }
}
