/*
 * View model behind the converter ribbon. It keeps the editor page view model it was built with
 * and exposes a command that opens a converter window preset to a ConvertType.
 */
using TorlaVex.Tool.Enums;
using System.Windows.Input;

namespace PdfTabPlug.Controls
{
    public class ConverterRibbonControlVm : CamoryUI.UIVm
    {
        public ConverterRibbonControlVm(PdfEditorPageVm pageVm)
        {
            this.PageVm = pageVm;
        }

        public PdfEditorPageVm PageVm { get; }

        public bool IsOpen { get; set; } = false;

        /// <summary>
        /// Each call creates and shows a new window. IsOpen becomes true on the first call and is
        /// not changed by later calls.
        /// </summary>
        public void OpenConverterApp(ConvertType type)
        {
            try
            {
                CamoryPDF.Extensions.View.ConverterMainWindow window = new() { ConvertType = type };
                if (!IsOpen)
                {
                    IsOpen = true;
                }
                window.Show();
            }
            catch
            {
            }
        }

        public void SendConvertTypeToTorlaVex(ConvertType type)
        {

        }

        public ICommand OpenConverterAppCommand => EnsureCommand<ConvertType>(OpenConverterApp);
    }
}
