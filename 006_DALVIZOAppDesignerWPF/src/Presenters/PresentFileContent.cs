/*
 * Drives the editor that shows the file content. Configure must run once first: it loads the
 * syntax highlighting definition from an embedded resource string. DefaultInputPin then writes the
 * file's lines into the editor and signals DefaultOutputPin.
 */
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System;
using System.Linq;
using System.Text;
using ICSharpCode.AvalonEdit.Highlighting;
using System.IO;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using System.Xml;
using DALVIZO.AppDesigner.Core.Interfaces;

namespace DALVIZO.AppDesigner.WPF.Presenters
{
    public class PresentFileContent : IConfigure
    {
        public void Configure(object arg)
        {
            ASCIIEncoding tEnc = new System.Text.ASCIIEncoding();

            var tResourceContent = Properties.Resources.DALVIZO_SyntaxDefinition;

            // The resource text is encoded as ASCII, so any character outside that range becomes
            // '?' before the XML is parsed.
            byte[] tResourceData = tEnc.GetBytes(tResourceContent);
            using (Stream tResourceStream = new MemoryStream(tResourceData))
            {
                using (XmlReader tReader = new XmlTextReader(tResourceStream))
                {
                    IHighlightingDefinition tHighlightingDefinition = HighlightingLoader.Load(tReader, HighlightingManager.Instance);
                    MainWindow.Instance.FileContentTextEditor.SyntaxHighlighting = tHighlightingDefinition;
                }
            }
        }
        public void DefaultInputPin()
        {
            // PresentFileContentAtWork is true only while Text is assigned, so anything triggered
            // by that assignment sees the flag set. The lines are joined with Environment.NewLine.
            MainWindow.Instance.PresentFileContentAtWork = true;
            MainWindow.Instance.FileContentTextEditor.Text = string.Join(Environment.NewLine, AppDefinition.Instance.File.Content);
            MainWindow.Instance.PresentFileContentAtWork = false;

            DefaultOutputPin.Invoke();
        }

        #region Events

        public event Action DefaultOutputPin;
        #endregion Events
    }
}
