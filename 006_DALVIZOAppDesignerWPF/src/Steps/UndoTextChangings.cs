using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Steps
{
    /// <summary>
    /// Steps back to the previous content state. The last undo state is the current content: it
    /// moves to the redo states, and the state before it becomes the content. The first state
    /// cannot be undone, so with one state nothing is sent.
    /// </summary>
    public class UndoTextChangings
    {
        public event Action DefaultOutputPin;

        private static readonly string[] _LineBreaks = new string[] { "\r\n", "\n" };

        public void DefaultInputPin()
        {
            var file = AppDefinition.Instance.File;

            if (file.UndoContentStates.Count > 1)
            {
                var currentState = file.UndoContentStates.Last();

                file.UndoContentStates.RemoveAt(file.UndoContentStates.Count - 1);
                file.RedoContentStates.Add(currentState);
                file.Content = new List<string>(file.UndoContentStates.Last().ContentString.Split(_LineBreaks, StringSplitOptions.None));

                DefaultOutputPin();
            }
        }
    }
}
