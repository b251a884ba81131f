using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Steps
{
    /// <summary>
    /// Takes back the last undo: the last redo state becomes the content and the last undo state
    /// again. With no redo state nothing is sent.
    /// </summary>
    public class RedoTextChangings
    {
        public event Action DefaultOutputPin;

        private static readonly string[] _LineBreaks = new string[] { "\r\n", "\n" };

        public void DefaultInputPin()
        {
            var file = AppDefinition.Instance.File;

            if (file.RedoContentStates.Count > 0)
            {
                var nextState = file.RedoContentStates.Last();

                file.RedoContentStates.RemoveAt(file.RedoContentStates.Count - 1);
                file.UndoContentStates.Add(nextState);
                file.Content = new List<string>(nextState.ContentString.Split(_LineBreaks, StringSplitOptions.None));

                DefaultOutputPin();
            }
        }
    }
}
