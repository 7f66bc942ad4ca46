/*
 * Adds a phone record from a popup window: the user picks target groups in a selection tree, fills
 * in a phone control, and Save validates the content and hands a newly built record to the add
 * command. The tree is loaded on the window's Loaded event from the key and parent list given to
 * the constructor. A search box, debounced by a dispatcher timer, and four radio buttons rebuild a
 * search task that refilters the tree. The window closes only when the add command calls back, and
 * every handler logs exceptions instead of propagating them, except GetMPhone, which rethrows.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.Application.Command;
using Editor.Application.MainWindow;
using Editor.Bll.Validate.Template;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Editor.Domain.Template.Model;
using Pro.Common;
using Pro.ExControls.Windows;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    public partial class PhoneAddWindow : PopupWindow
    {
        private DBKey mDBKey;
        /// <summary>
        /// Holds the constructor's parent list for the initial tree load, then is replaced on each
        /// Save click by the tree's current group selection.
        /// </summary>
        private List<long> mGroupIndexList;

        private EditorSelectTreeHelper mEditorSelectTreeHelper;

        /// <summary>
        /// One-shot debounce timer for the search box; it is created in InitControl, so the text
        /// handler depends on that setup having succeeded.
        /// </summary>
        private DispatcherTimer MyTimer = null;

        public PhoneAddWindow(DBKey aKey, List<long> aParents)
        {
            // Named controls exist only after InitializeComponent, and the fields are set before
            // InitControl because MyControl.InitControl receives mDBKey.
            InitializeComponent();
            mDBKey = aKey;
            mGroupIndexList = aParents;
            InitControl();
        }


        private void InitControl()
        {
            try
            {
                mEditorSelectTreeHelper = new EditorSelectTreeHelper(MySelectTree, new Editor.Domain.CommEnum.EDataType[]
                            {
                                 EDataType.Account,EDataType.Plan,EDataType.Group
                            });

                // Checked is set before the handlers are attached, so this initial state does not
                // trigger a tree search before the tree has been loaded.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += new RoutedEventHandler(RadioButton_CheckedChanged);
                radioButton_Empty.Checked += new RoutedEventHandler(RadioButton_CheckedChanged);
                radioButton_Effective.Checked += new RoutedEventHandler(RadioButton_CheckedChanged);
                radioButton_Pause.Checked += new RoutedEventHandler(RadioButton_CheckedChanged);
                Button_Save.Click += new RoutedEventHandler(Button_Save_Click);
                Button_Cancel.Click += new RoutedEventHandler(Button_Cancel_Click);
                this.Loaded += new RoutedEventHandler(PhoneAddWindow_Loaded);

                MyControl.InitControl(mDBKey, this);


                MyTimer = new DispatcherTimer();
                // The interval is EditorConfig.TextSearchDelay milliseconds; with a value of 500,
                // the search runs half a second after the last keystroke.
                MyTimer.Interval = new System.TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                MyTimer.Tick += new System.EventHandler(Timer_Tick);
                // Clearing the box raises TextChanged, so it restarts the debounce and reloads the
                // tree with empty search text.
                this.Button_SearchFolderClear.Click += (s, e) => this.textBox_Search.Clear();
                textBox_Search.TextChanged += new TextChangedEventHandler(FolderSearch_TextChanged);
            }
            catch (Exception ex)
            {
                Editor.Domain.Context.ContextServices.Instance.Print.Error(ex);
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                ReLoadSelectTree();
            }
            catch (Exception ex)
            {
                Editor.Domain.Context.ContextServices.Instance.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes the timer one-shot even if the reload throws; a
                // running DispatcherTimer would otherwise repeat the search every interval.
                MyTimer.Stop();
            }
        }

        private void FolderSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Stopping and starting resets the countdown, so typing three characters 100 ms
                // apart with a 500 ms delay yields one search about 500 ms after the third.
                if (MyTimer.IsEnabled)
                {
                    MyTimer.Stop();
                }
                MyTimer.Start();
            }
            catch (Exception ex)
            {
                Editor.Domain.Context.ContextServices.Instance.Print.Error(ex);
            }
        }

        private void ReLoadSelectTree()
        {
            try
            {
                TreeViewSearchTask aTreeViewSearch = new TreeViewSearchTask();
                aTreeViewSearch.Key = mDBKey;
                // Trimming makes whitespace-only input search as empty text.
                string searchText = textBox_Search.Text.Trim();
                aTreeViewSearch.Search[TreeViewSearchType.Text] = searchText;

                // The first checked button decides the extra filter; All adds nothing beyond the
                // text filter.
                if (radioButton_All.IsChecked == true)
                {
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // Empty maps to an existence filter with status Empty for the Phone data type.
                    aTreeViewSearch.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist
                    {
                        ExistStatus = ExistFilter.Empty,
                        Type = EDataType.Phone

                    };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    // Effective filters on online status, and Pause filters on paused items.
                    aTreeViewSearch.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Online;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    aTreeViewSearch.Search[TreeViewSearchType.Pause] = EPause.True;
                }

                // The box is disabled while ToSearch runs and re-enabled in the catch as well, so
                // a failed search does not leave it locked.
                textBox_Search.IsEnabled = false;
                mEditorSelectTreeHelper.ToSearch(aTreeViewSearch);
                textBox_Search.IsEnabled = true;
            }
            catch (Exception ex)
            {
                Editor.Domain.Context.ContextServices.Instance.Print.Error(ex);
                textBox_Search.IsEnabled = true;
            }
        }


        /// <summary>
        /// Checked fires only on the newly selected button, so each switch triggers one immediate
        /// reload that bypasses the timer.
        /// </summary>
        private void RadioButton_CheckedChanged(object sender, RoutedEventArgs e)
        {
            ReLoadSelectTree();
        }



        private void PhoneAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                mEditorSelectTreeHelper.ToLoad(mDBKey,mGroupIndexList);
                
            }
            catch (Exception ex)
            {
                Editor.Domain.Context.ContextServices.Instance.Print.Error(ex);
            }
        }
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                Editor.Domain.Context.ContextServices.Instance.Print.Error(ex);
            }
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The field is overwritten before validation, so the constructor's parent list is
                // gone after the first Save click even if saving stops below.
                mGroupIndexList = mEditorSelectTreeHelper.GetSelectGroupIndex();
                if (mGroupIndexList == null || mGroupIndexList.Count == 0)
                {
                    MessageDialog.Show("请选择归属文件夹", "保存", MessageBoxButton.OK);
                    return;
                }

                MPhone aPhone = MyControl.GetDataModel();
                // Validation works on the template deserialized from the control's content string,
                // not on the MPhone itself.
                Template_Phone aTemplate = MyJson.Deserialize<Template_Phone>(aPhone.Content);

                ValidResult aValidResult = PhoneValidate.Validate(mDBKey, aTemplate);

                // A null result counts as valid; an error without a message shows an empty dialog.
                if (aValidResult != null && aValidResult.IsError)
                {
                    string ErrorText = "";
                    if (!string.IsNullOrEmpty(aValidResult.Message))
                    {
                        ErrorText = aValidResult.Message;
                    }


                    MessageDialog.Show(ErrorText);
                    return;
                }

                // The add command gets a new record built from the control's model, not the model
                // itself.
                MPhone aMPhone = GetMPhone(mDBKey, aPhone);

                // The window stays open here; DoAddResult closes it when the add command calls
                // back.
                AddCommand.AddPhone(mDBKey, mGroupIndexList, aMPhone, DoAddResult);
            }
            catch (Exception ex)
            {
                Editor.Domain.Context.ContextServices.Instance.Print.Error(ex);
            }
        }

        private void DoAddResult(List<long> obj)
        {
            try
            {
                // Close is handed to InvokeHelper with this window and Normal dispatcher priority
                // instead of being called directly on the callback's thread.
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    Close();
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                Editor.Domain.Context.ContextServices.Instance.Print.Error(ex);
            }
        }

        /// <summary>
        /// This builds the new record from the control's record aModel. It copies only the content and
        /// the three library relation lists.
        /// </summary>
        private MPhone GetMPhone(Editor.Domain.Common.DBKey aKey, MPhone aModel)
        {
            MPhone aNewMPhone = new MPhone();


            try
            {
                // Defaults are applied first, so the copied content and relations take precedence,
                // and UpdateRepeat and UpdateBak run last to see the copied content.
                BPhone.SetAddDefault(aKey, aNewMPhone);

                aNewMPhone.Content = aModel.Content;



                // These relation values are assigned, not copied, so the new record shares them
                // with the control's model.
                aNewMPhone.AppLibRelations = aModel.AppLibRelations;
                aNewMPhone.ImageLibRelations = aModel.ImageLibRelations;
                aNewMPhone.PhoneLibRelations = aModel.PhoneLibRelations;

                BPhone.UpdateRepeat(aNewMPhone);
                BPhone.UpdateBak(aNewMPhone);
            }
            catch (Exception ex)
            {
                Editor.Domain.Context.ContextServices.Instance.Print.Error(ex);
                // Rethrowing makes Save's catch log the error again and skips the add command.
                throw;
            }

            return aNewMPhone;
        }




    }
}
