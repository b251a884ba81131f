/*
 * Watches key presses on the main window and raises the static CtrlAOut event when A is pressed
 * while either Ctrl key is held. Initialize hooks the handler through MainWindow.Instance, so that
 * window has to be available when Initialize runs.
 */
using DALVIZO.AppDesigner.Core.Interfaces;
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleMainWindowKeyboardEvents : IInitialize
    {
        /// <summary>
        /// Static, so callers subscribe without holding a handler instance; it carries no
        /// arguments.
        /// </summary>
        public static event Action CtrlAOut;

        public void Initialize(object arg)
        {
            MainWindow.Instance.PreviewKeyDown += Instance_PreviewKeyDown;
        }

        private void Instance_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Debug.WriteLine("Bin in MainWindow.Instance.PreviewKeyDown");

            if (e.Key == Key.A)
            {
                Debug.WriteLine("Bin in MainWindow.Instance.PreviewKeyDown: A is down");
                // e.Key reports only the A key, so the Ctrl state is read from the keyboard
                // device.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    Debug.WriteLine("Bin in MainWindow.Instance.PreviewKeyDown: A + Ctrl is down");

                    // The event is not marked handled, so the key press still travels on to its
                    // normal target.
                    CtrlAOut?.Invoke();
                }
            }
        }
    }
}
