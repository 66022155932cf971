/*
 * Backs the rating dialog. Each of its three commands reports the clicked button to
 * AnalysisReportHelper under the same dialog name and closes the dialog through CloseAction, which
 * the dialog host supplies. The encourage path also opens the store review page through the
 * ms-windows-store protocol.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using HandyControl.Tools.Extension;
using TorlaVex.AnalysisReport;
using System;

namespace TorlaVex.AccountPay.ViewModel;

public class ScoreViewModel : ViewModelBase, IDialogResultable<bool>
{
    public ScoreViewModel()
    {
        CloseCommand = new RelayCommand(Close);
        GoEncourageCommand = new RelayCommand(GoEncourage);
        GoComplaintCommand = new RelayCommand(GoComplaint);
    }

    private void GoComplaint()
    {
        AnalysisReportHelper.ReportConvertWinodw_ButtonClick("评分弹窗", "去吐槽");
        CloseAction?.Invoke();
    }
    private void GoEncourage()
    {
        AnalysisReportHelper.ReportConvertWinodw_ButtonClick("评分弹窗", "去鼓励");
        // The dialog is closed before the store link is launched, so it is gone even if starting
        // the process throws.
        CloseAction?.Invoke();
        string url = "ms-windows-store://review/?productid=9NKV7TQ7HG5H";
        if (string.IsNullOrWhiteSpace(url)) return;
        using (var process = new System.Diagnostics.Process())
        {
            process.StartInfo = new System.Diagnostics.ProcessStartInfo(url);
            process.Start();
        }
    }
    private void Close()
    {
        // Here the dialog closes before the click is reported, the reverse of the other two
        // commands.
        CloseAction?.Invoke();
        AnalysisReportHelper.ReportConvertWinodw_ButtonClick("评分弹窗", "关闭");
    }
    #region IDialogUI
    public bool Result { get; set; }
    public Action CloseAction { get; set; }
    #endregion
    #region Command
    /// <summary>
    /// 关闭窗口
    /// </summary>
    public RelayCommand CloseCommand { get; set; }
    public RelayCommand GoEncourageCommand { get; set; }
    public RelayCommand GoComplaintCommand { get; set; }
    #endregion


}
