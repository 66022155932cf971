/*
 * View model for the uninstall-reason dialog. It fills a fixed list of eight reasons, exposes them
 * as a collection view for binding, and closes through CloseAction with Result set to true (go on
 * uninstalling) or false. It implements HandyControl's IDialogResultable<bool>, so the awaiting
 * caller receives Result. CloseAction must be assigned before either command runs, because both
 * invoke it without a null check.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using HandyControl.Tools.Extension;
using Torlavex.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using Uninstall.Configs;
using Uninstall.Models;
using Uninstall.Pages;
using Uninstall.Utils;

namespace Uninstall.ViewModels
{
    public class UninstallInfomatVM : ViewModelBase, IDialogResultable<bool>
    {
        /// <summary>
        /// Created on first read of ToastViewData and reused afterwards.
        /// </summary>
        private ICollectionView toastViewData;
        private string mails;
        private InfomatModel seleItem;

        private List<InfomatModel> selectItemList;

        /// <summary>
        /// Starts false, so the dialog reports "don't proceed" unless the confirm command ran.
        /// </summary>
        public bool Result { get; set; } = false;
        public Action CloseAction { get; set; }
        public RelayCommand SendReportInstallCMD { get; set; }
        public RelayCommand SendReportCMD { get; set; }

        public ICollectionView ToastViewData
        {
            get
            {
                if (toastViewData is null)
                {
                    // GetDefaultView returns the shared default view of itemData, so sorting or
                    // filtering on it affects every binding to that collection.
                    toastViewData = CollectionViewSource.GetDefaultView(itemData);
                }

                return toastViewData;
            }
        }

        public string Mails
        {
            get { return mails; }
            // No change notification: bindings can write an address in, but changes made in code
            // won't show in the UI.
            set { mails = value; }
        }

        public InfomatModel SeleItem
        {
            get { return seleItem; }
            set
            {
                seleItem = value;
                // Unlike Mails, this raises PropertyChanged so the view follows changes made in
                // code.
                RaisePropertyChanged(nameof(SeleItem));
            }
        }

        public List<InfomatModel> SelectItemList
        {
            get { return selectItemList; }
            set { selectItemList = value; }
        }

        /// <summary>
        /// Initialized inline, so it exists before the constructor body calls GetListBoxSource.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<InfomatModel> itemData { get; set; } = new System.Collections.ObjectModel.ObservableCollection<InfomatModel>();

        public UninstallInfomatVM()
        {
            // Called only here; a second call would add all eight reasons again.
            GetListBoxSource();

            SendReportCMD = new RelayCommand(SendReportCMDAction);
            SendReportInstallCMD = new RelayCommand(SendReportInstallCMDAction);
        }
        private void SendReportCMDAction()
        {
            // The cancel path reports false before closing, so the caller doesn't start the
            // uninstall.
            Result = false;
            CloseAction();
        }

        private string GetSelectMsg()
        {
            string msg = "";
            // Names follow the list order, not the order in which they were ticked.
            foreach (var item in itemData)
            {
                if (item.IsSelect)
                {
                    // '#' goes only between names, so picking reasons A and C gives "A#C", and
                    // picking none gives an empty string.
                    if (!string.IsNullOrEmpty(msg))
                    {
                        msg += "#" + item.Name;
                    }
                    else
                    {
                        msg = item.Name;
                    }
                }
            }
            return msg;
        }
        private void SendReportInstallCMDAction()
        {
            string msg = GetSelectMsg();

            // With "A#C" and an address m the text becomes "A#C#m"; with nothing ticked it becomes
            // "#m".
            if (!string.IsNullOrEmpty(Mails))
            {
                msg = msg + "#" + Mails;
            }
            // Result is set before CloseAction so the caller reads true once the dialog closes.
            Result = true;
            CloseAction();
        }

        public void GetListBoxSource()
        {
            // Display order equals insertion order; IDs run 0 to 7 in the same sequence.
            itemData.Add(new InfomatModel() { Name = "使用的少，不需要继续使用", ID = 0 });
            itemData.Add(new InfomatModel() { Name = "不想开通会员", ID = 1 });
            itemData.Add(new InfomatModel() { Name = "使用时，崩溃卡顿", ID = 2 });
            itemData.Add(new InfomatModel() { Name = "会员太贵", ID = 3 });
            itemData.Add(new InfomatModel() { Name = "无法注册登录", ID = 4 });
            itemData.Add(new InfomatModel() { Name = "功能少，找不到想要的功能", ID = 5 });
            itemData.Add(new InfomatModel() { Name = "其他", ID = 6 });
            itemData.Add(new InfomatModel() { Name = "清理功能不好用", ID = 7 });
        }
    }



    /// <summary>
    /// Plain item model with no change notification; IsSelect is set by the view's bindings and
    /// read by GetSelectMsg.
    /// </summary>
    public class InfomatModel
    {
        /// <summary>
        /// 选项名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 选项ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// IsSelect
        /// </summary>
        public bool IsSelect { get; set; }
    }
}
