/*
 * Forwards the file-content editor's full text through DefaultOutputPin on each change, except
 * while MainWindow.PresentFileContentAtWork is true. Configure must run once to hook the editor.
 */
using System;

namespace DALVIZO.AppDesigner.WPF.EventHandler
{
    public class HandleTextChangedEvent : DALVIZO.AppDesigner.Core.Interfaces.IConfigure
    {
        public event Action<string> DefaultOutputPin;

        public void Configure(object arg)
        {
            MainWindow.Instance.FileContentTextEditor.TextChanged += new System.EventHandler(FileContentTextEditor_TextChanged);
		}

        private void FileContentTextEditor_TextChanged(object sender, EventArgs e)
        {
            // While the flag is true, edits are not reported. Each report carries the whole text,
            // not the change.
            if (!MainWindow.Instance.PresentFileContentAtWork)
            {
                DefaultOutputPin.Invoke(MainWindow.Instance.FileContentTextEditor.Text);
            }
        }
    }
}
