/*
 * Enables the text undo and redo buttons from the file's stored content states, then signals
 * DefaultOutputPin.
 */
using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Presenters
{
    public class PresentUndoRedoButtons
    {
        public void DefaultInputPin()
        {
            // Undo needs two or more stored states and redo needs one or more. Example: counts of
            // 1 and 0 disable both buttons.
            if (AppDefinition.Instance.File.UndoContentStates.Count > 1)
                MainWindow.Instance.TextUndoButton.IsEnabled = true;
            else
                MainWindow.Instance.TextUndoButton.IsEnabled = false;

            if (AppDefinition.Instance.File.RedoContentStates.Count > 0)
                MainWindow.Instance.TextRedoButton.IsEnabled = true;
            else
                MainWindow.Instance.TextRedoButton.IsEnabled = false;

            DefaultOutputPin.Invoke();
        }

        #region Events

        public event Action DefaultOutputPin;
        #endregion Events
    }
}
