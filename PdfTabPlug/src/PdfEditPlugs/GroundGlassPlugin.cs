/*
 * Draws an almost opaque light-grey rectangle over every visible page except the first two, but
 * only while the current user is not VIP and the stored IsOpenCajTime setting equals "1".
 * Initialize reads that setting once, adds the plugin's own draw layer to the editor and hooks the
 * layer's Rendering event, and Reset removes both. RenderPage invalidates the layer after each
 * page render so the mask is redrawn along with the pages.
 */
using HandyControl.Tools.Extension;
using Torlavex.AppBase;
using TorlaVex.Config.ConfigRelated;
using PelroDor.Pdf.Net;
using PelroDor.Pdf.Wpf.Controls;
using PelroDor.Pdf.Wpf.Plugins;
using System;
using System.Windows;
using System.Windows.Media;

namespace PdfTabPlug.PdfEditPlugs
{
    /// <summary>
    /// 模糊处理
    /// </summary>
    internal class GroundGlassPlugin : PdfEditorPlugin
    {
        /// <summary>
        /// One layer per plugin instance; the Contains checks in Initialize and Reset stop it from
        /// being added twice or having its handler hooked twice.
        /// </summary>
        private readonly CustomDrawLayer _maskLayer = new CustomDrawLayer { Name = "AnnotationTipLayer" };

        private string IsOpenCajTime;
        private PdfEditor _pdfEditor;
        public override void Initialize(PdfEditorPluginInitializeContext initializeContext)
        {
            // Read only here, so a changed setting is seen at the next Initialize.
            IsOpenCajTime = ConfigManager.GetDataHelper().GetOrDefault<string>("IsOpenCajTime");
            _pdfEditor = initializeContext.PdfEditor as PdfEditor;
            if (_pdfEditor is not null)
            {
                if (!_pdfEditor.Children.Contains(_maskLayer))
                {
                    _pdfEditor.Children.Add(_maskLayer);
                    _maskLayer.Rendering += _maskLayer_Rendering;
                }
            }
        }
        public override void Reset()
        {
            if (_pdfEditor is not null)
            {
                if (_pdfEditor.Children.Contains(_maskLayer))
                {
                    _pdfEditor.Children.Remove(_maskLayer);
                    _maskLayer.Rendering -= _maskLayer_Rendering;
                }
            }

            _pdfEditor = null;
        }

        public override void RenderPage(RenderPageContext renderContext)
        {
            base.RenderPage(renderContext);
            _maskLayer.InvalidateVisual();
        }

        private void _maskLayer_Rendering(object sender, DrawingContext e)
        {
            // The VIP flag is read on every render, so the mask is no longer drawn on the next
            // redraw once the account becomes VIP.
            if (!AppManager.Current.Account.User.IsVip
                       && IsOpenCajTime == "1")
            {
                foreach (var index in _pdfEditor.VisiblePageIndexList)
                {
                    // Indices 0 and 1, the first two pages, are always left uncovered.
                    if (index is 0 or 1)
                        continue;

                    PdfPage pdfPage = _pdfEditor.Document.Pages[index];
                    var actualRect = _pdfEditor.CalcActualRect(index);
                    // The frosted glass over the page, which keeps it unreadable until the user is VIP.
                    e.DrawRectangle(new SolidColorBrush(Color.FromArgb(235, 245, 245, 245)), null, actualRect);

                }
            }
        }
    }
}
