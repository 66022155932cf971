/*
 * Opens a PDF file for the viewer. It copies the file into memory and tries to load it without a
 * password. If the load throws InvalidPasswordException, it shows PasswordWindow on the UI thread.
 * Each password entered goes to a handler that retries the load. A successful retry writes the
 * document into the local that the method returns.
 */
using PdfTabPlug.Windows;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using PelroDor.Pdf.Net;
using PelroDor.Pdf.Net.Exceptions;

namespace PdfTabPlug
{
    public class PdfOpenHelper
    {
        public PdfDocument OpenDocument(string filePath)
        {
            using (var fs = File.OpenRead(filePath))
            {
                var copyStream = new MemoryStream();
                fs.CopyTo(copyStream);
                return OpenDocumentProcessPassword(copyStream);
            }
        }

         /// <summary>
         /// When called off the UI thread, it re-invokes itself through the dispatcher so the
         /// window is always created on the UI thread. Returns true only if the dialog closed with
         /// DialogResult true.
         /// </summary>
         bool InputDocumentPassword(Func<string,bool> handler) {
            if (!Application.Current.Dispatcher.CheckAccess()) {
                return Application.Current.Dispatcher.Invoke(() => {
                    return InputDocumentPassword(handler);
                });
            } else {
                var passwordWin = new PasswordWindow();
                passwordWin.Owner = Application.Current.MainWindow;
                passwordWin.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                passwordWin.ProcessPasswordHandler = handler;
                return passwordWin.ShowDialog() == true;
            }
        }

        /// <summary>
        /// Any load failure, not only a wrong password, is swallowed and reported as false, leaving
        /// doc unchanged so the window can ask again.
        /// </summary>
        bool ProcessPasswordHandler(ref PdfDocument doc, Stream stream,string password) {
            try {
                doc = PdfDocument.Load(stream, new PdfForms(), password, true);
                return true;
            } catch  {
            }
            return false;
        }

        PdfDocument OpenDocumentProcessPassword(Stream stream) {
            PdfDocument doc = null;
            try {
                doc = PdfDocument.Load(stream, new PdfForms(), null, true);
                return doc;
            } catch (InvalidPasswordException) {
                // Other exceptions from the first Load propagate to the caller.
                var isPass = InputDocumentPassword(
                    (pwd) => {
                        // The lambda captures doc itself, so a successful retry assigns the same
                        // variable returned below.
                        return ProcessPasswordHandler(ref doc, stream, pwd);
                    });
                if (isPass) {
                    return doc;
                }
            }
            // Null means the user cancelled or closed the password window.
            return null;
        }
    }
}
