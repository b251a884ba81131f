using System;
using System.Collections.Generic;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Steps
{
    /// <summary>
    /// Sets the lines of the design file and records them as a new undo state, as LoadFile does for
    /// a loaded file. A new state makes the states that were undone before unreachable, so the redo
    /// states are dropped.
    /// </summary>
    public class SetAppDefinitionFileContent
    {
        public event Action DefaultOutputPin;

        private static readonly string[] _LineBreaks = new string[] { "\r\n", "\n" };

        /// <summary>
        /// Lines built from the definition, e.g. after an edit in the chart or the trees.
        /// </summary>
        public void ListOfStringInputPin(IList<string> fileContent)
        {
            SetFileContent(new List<string>(fileContent), FileContentStates.FlowDefinitionChange);
        }

        /// <summary>
        /// The text of the editor, split into lines.
        /// </summary>
        public void StringInputPin(string fileContent)
        {
            SetFileContent(new List<string>(fileContent.Split(_LineBreaks, StringSplitOptions.None)), FileContentStates.TextEditorChange);
        }

        private void SetFileContent(List<string> lines, FileContentStates fileContentState)
        {
            var file = AppDefinition.Instance.File;

            file.Content = lines;
            file.UndoContentStates.Add(new AppFileContentState(fileContentState, file.Content));
            file.RedoContentStates.Clear();

            DefaultOutputPin();
        }
    }
}
