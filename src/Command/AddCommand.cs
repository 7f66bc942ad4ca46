/*
 * Adds one kind of template item under the chosen groups through a single shared path. Each public
 * method wraps its type's BLL add in a lambda that captures the model, and passes it to Run along
 * with the dialog name. Run creates a background task and shows TaskProgressBar modally, which
 * runs Add_Excute on a worker thread with an argument array. Once the dialog returns, Run reads
 * the task's result and data. Add_Excute unpacks the arguments by position, runs the add,
 * refreshes the centre and the tree, and completes the task with the new UUIDs or with no result.
 */
using System;
using System.Collections.Generic;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Logging;

namespace Editor.Application.Command
{
    /// <summary>
    /// The adds of the template windows: each adds the window's new model under every chosen
    /// group behind a progress dialog, refreshes the centre and the tree, and on success hands
    /// the new rows' UUIDs to aDone. One worker serves them all.
    /// </summary>
    public static class AddCommand
    {
        /// <summary>
        /// The lambda captures aModel, so the worker gets the model without an extra argument.
        /// Every Add method below follows this pattern and differs only in its name text and BLL
        /// class.
        /// </summary>
        internal static void AddAndroid(DBKey aKey, List<long> aGroups, MAndroid aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加安卓应用", (t, k, g) => BAndroid.Add(t, k, g, aModel));
        }

        internal static void AddIos(DBKey aKey, List<long> aGroups, MIos aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加苹果应用", (t, k, g) => BIos.Add(t, k, g, aModel));
        }

        internal static void AddPhone(DBKey aKey, List<long> aGroups, MPhone aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加电话", (t, k, g) => BPhone.Add(t, k, g, aModel));
        }

        internal static void AddHighlight(DBKey aKey, List<long> aGroups, MHighlight aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加品牌", (t, k, g) => BHighlight.Add(t, k, g, aModel));
        }

        internal static void AddSeniorAndroid(DBKey aKey, List<long> aGroups, MSeniorAndroid aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加高级安卓", (t, k, g) => BSeniorAndroid.Add(t, k, g, aModel));
        }

        internal static void AddSeniorAndroidMulti(DBKey aKey, List<long> aGroups, MSeniorAndroidMulti aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加高级安卓多应用", (t, k, g) => BSeniorAndroidMulti.Add(t, k, g, aModel));
        }

        internal static void AddSeniorBanner(DBKey aKey, List<long> aGroups, MSeniorBanner aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加高级横幅", (t, k, g) => BSeniorBanner.Add(t, k, g, aModel));
        }

        internal static void AddSeniorBooking(DBKey aKey, List<long> aGroups, MSeniorBooking aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加高级预订", (t, k, g) => BSeniorBooking.Add(t, k, g, aModel));
        }

        internal static void AddSeniorBooth(DBKey aKey, List<long> aGroups, MSeniorBooth aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加高级橱窗", (t, k, g) => BSeniorBooth.Add(t, k, g, aModel));
        }

        internal static void AddSeniorCss(DBKey aKey, List<long> aGroups, MSeniorCss aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加高级样式", (t, k, g) => BSeniorCss.Add(t, k, g, aModel));
        }

        internal static void AddSeniorDetail(DBKey aKey, List<long> aGroups, MSeniorDetail aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加高级详情", (t, k, g) => BSeniorDetail.Add(t, k, g, aModel));
        }

        internal static void AddSeniorGolden(DBKey aKey, List<long> aGroups, MSeniorGolden aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加高级黄金", (t, k, g) => BSeniorGolden.Add(t, k, g, aModel));
        }

        internal static void AddSeniorHunter(DBKey aKey, List<long> aGroups, MSeniorHunter aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加高级猎手", (t, k, g) => BSeniorHunter.Add(t, k, g, aModel));
        }

        internal static void AddSeniorIos(DBKey aKey, List<long> aGroups, MSeniorIos aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加高级苹果", (t, k, g) => BSeniorIos.Add(t, k, g, aModel));
        }

        internal static void AddSeniorImgLink(DBKey aKey, List<long> aGroups, MSeniorImgLink aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加高级图文", (t, k, g) => BSeniorImgLink.Add(t, k, g, aModel));
        }

        internal static void AddSeniorIosMulti(DBKey aKey, List<long> aGroups, MSeniorIosMulti aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加高级苹果多应用", (t, k, g) => BSeniorIosMulti.Add(t, k, g, aModel));
        }

        internal static void AddSublink(DBKey aKey, List<long> aGroups, MSublink aModel, Action<List<long>> aDone)
        {
            Run(aKey, aGroups, aDone, "添加子链", (t, k, g) => BSublink.Add(t, k, g, aModel));
        }

        private static void Run(DBKey aKey, List<long> aGroups, Action<List<long>> aDone, string aName, Func<TaskCommand, DBKey, List<long>, List<long>> aAdd)
        {
            // When no command is created, nothing is shown and aDone is never called.
            TaskCommand task = CommandManager.CreateCommand(aKey, aName, Add_Excute, ETaskType.Background, true);
            if (task == null)
            {
                return;
            }
            // The worker reads its arguments in this order: key, groups, the add.
            new TaskProgressBar(task, true, false).ShowDialog(new object[] { aKey, aGroups, aAdd });
            // ShowDialog returns only after the worker has finished and the progress dialog has
            // closed, so the task's result is final here. A cancel or an error completes with
            // null, which keeps aDone from running.
            if (task.Result == true && aDone != null)
            {
                // Data is the UUID list the worker passed to Complate. If it is not a List<long>,
                // the as cast gives aDone a null.
                aDone(task.Data as List<long>);
            }
        }

        private static void Add_Excute(TaskCommand aTask, object[] args)
        {
            try
            {
                // This catches a cancel made before the worker starts adding, such as closing the
                // dialog early, so no add is attempted.
                if (aTask.IsCancel)
                {
                    aTask.Complate(null, null, "添加-操作取消");
                    return;
                }
                // These casts depend on the positions used by the array in Run. If that array is
                // reordered, these become null and the call below throws, which the catch then
                // reports.
                var key = args[0] as DBKey;
                var groups = args[1] as List<long>;
                var add = args[2] as Func<TaskCommand, DBKey, List<long>, List<long>>;
                // The add receives the task so it can report progress and see a cancel. It returns
                // null when it was cancelled.
                List<long> uuids = add(aTask, key, groups);

                // The views are refreshed in both outcomes, and before Complate, so they are
                // current by the time the dialog closes.
                MainManager.ToDisplayCenter(key);
                MainManager.ToDisplayTree(key);

                // A cancel during the add undoes it and gives no rows.
                if (uuids == null)
                {
                    aTask.Complate(null, null, "添加-操作取消");
                }
                else
                {
                    aTask.Complate(true, uuids, "添加-操作完成");
                }
            }
            catch (Exception ex)
            {
                // The error is logged, and the null result tells Run not to call aDone.
                EditorLog.Print.Error(ex);
                aTask.Complate(null, null, "添加-操作异常");
            }
        }
    }
}
