/*
 * Lists the phone numbers linked to a DBKey in a combo box and converts the chosen number to and
 * from an MPhone model. InitControl stores the key, makes the combo show each item's Text and
 * select by its Value, wires the refresh button and fills the list. Refresh runs on a pool thread
 * and then refills the list. LoadDataModel reselects by phoneId, so it can only match once the
 * list is filled.
 */
using Editor.Application.Common;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.Template.Model;
using Privonex.shenmaapi.Model;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.TemplateControls
{
	/// <summary>
	/// Phone.xaml 的交互逻辑
	/// </summary>
	public partial class Phone : UserControl
	{
		/// <summary>
		/// Read by LoadPhone and the refresh worker, so InitControl must run before either.
		/// </summary>
		DBKey _key;
		Window _owner;

		public Phone()
		{
			InitializeComponent();
		}

		public void InitControl(DBKey aKey, Window aOwner)
		{
			this._key = aKey;
			this._owner = aOwner;

			this.ComboBox_Phone.SelectedValuePath = "Value";
			this.ComboBox_Phone.DisplayMemberPath = "Text";

			this.Button_Refresh.Click += new RoutedEventHandler(this.Button_Refresh_Click);

			this.LoadPhone();
		}

		void Button_Refresh_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// The combo and button stay disabled until the worker's finally block turns them
				// back on, whether the reload worked or threw, so a second refresh can't start
				// while one is running.
				this.ComboBox_Phone.IsEnabled = false;
				this.Button_Refresh.IsEnabled = false;
				this.Button_Refresh.Content = "刷新中";

				// Exceptions inside the worker are logged by its own catch; the outer catch covers
				// only the control updates and the queueing.
				ThreadPool.QueueUserWorkItem((a) =>
				{
					try
					{
						LibRelationFactory.Load(_key);
						this.LoadPhone();
					}
					catch (Exception ex)
					{
						SystemContext.Instance.Print.Error(ex);
					}
					finally
					{
						InvokeHelper.Invoke(this.Button_Refresh, () =>
						{
							this.ComboBox_Phone.IsEnabled = true;
							this.Button_Refresh.IsEnabled = true;
							this.Button_Refresh.Content = "刷新";
						});
					}
				});
			}
			catch (Exception ex)
			{
				SystemContext.Instance.Print.Error("刷新标签库时出错", ex);
			}
		}

		void LoadPhone()
		{
			InvokeHelper.Invoke(this.ComboBox_Phone, () =>
			{
				try
				{
					List<PhoneLibItem> phones = LibRelationFactory.GetPhoneRelation(_key);

					// Source and selection are cleared first, so a null result leaves an empty
					// combo with nothing selected.
					this.ComboBox_Phone.ItemsSource = null;
					this.ComboBox_Phone.SelectedIndex = -1;
					if (phones != null)
					{
						ObservableCollection<CommonControlItem> items = new ObservableCollection<CommonControlItem>();

						foreach (var libItem in phones)
						{
							CommonControlItem item = new CommonControlItem();
							item.Text = libItem.phone;
							// Value holds the whole PhoneLibItem, which GetDataModel and
							// LoadDataModel cast back to read phone and phoneId.
							item.Value = libItem;
							items.Add(item);
						}

						this.ComboBox_Phone.ItemsSource = items;
						this.ComboBox_Phone.SelectedIndex = 0;
					}
				}
				catch (Exception ex)
				{
					SystemContext.Instance.Print.Error("加载电话号码时出错", ex);
				}
			});
		}

		internal MPhone GetDataModel()
		{
			try
			{
				// With no selection the method returns null rather than an empty model.
				if (this.ComboBox_Phone.SelectedItem == null)
				{
					return null;
				}

				MPhone model = new MPhone();

				PhoneLibItem libItem = (this.ComboBox_Phone.SelectedItem as CommonControlItem).Value as Privonex.shenmaapi.Model.PhoneLibItem;

				Template_Phone template = new Template_Phone();
				template.tel_phone = libItem.phone;
				model.Content = MyJson.SerializeObject(template);

				PhoneLibRelation relation = new PhoneLibRelation();
				// The selection becomes a single relation at index 1; for example, a chosen item
				// with phoneId 7 gives a list holding one entry with index 1 and phoneId 7.
				relation.index = 1;
				relation.phoneId = libItem.phoneId;
				List<PhoneLibRelation> relations = new List<PhoneLibRelation>();
				relations.Add(relation);
				model.PhoneLibRelations = JsonHelper.SerializeObject(relations);

				return model;
			}
			catch (Exception ex)
			{
				SystemContext.Instance.Print.Error("获取可编辑模块数据时出错", ex);
				return null;
			}
		}

		internal void LoadDataModel(MPhone model)
		{
			try
			{
				if (model == null)
				{
					return;
				}

				List<PhoneLibRelation> relations = MyJson.Deserialize<List<PhoneLibRelation>>(model.PhoneLibRelations);
				if (relations != null && relations.Count > 0)
				{
					// Only the first relation is used; if no listed item has its phoneId, the
					// selection stays as it was.
					PhoneLibRelation relation = relations[0];

					if (this.ComboBox_Phone.ItemsSource != null)
					{
						foreach (CommonControlItem item in this.ComboBox_Phone.Items)
						{
							PhoneLibItem libItem = item.Value as PhoneLibItem;
							if (libItem.phoneId == relation.phoneId)
							{
								this.ComboBox_Phone.SelectedItem = item;
								break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				SystemContext.Instance.Print.Error("加载数据时出错", ex);
			}
		}
	}
}
