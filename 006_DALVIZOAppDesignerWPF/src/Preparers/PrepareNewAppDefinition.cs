/*
 * Starts a new document by replacing AppDefinition.Instance with a fresh definition. When a
 * template file exists next to the executing assembly, its lines become the file content;
 * otherwise the content is left as the new definition sets it. The starting content is then
 * recorded as the Initial undo state, and DefaultOutputPin is raised.
 */
using System;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

namespace DALVIZO.AppDesigner.WPF.Preparers {
  public class PrepareNewAppDefinition {

    #region Methods

    public void DefaultInputPin() {
      AppDefinition.Instance = new AppDefinition();
      var dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      var path = Path.Combine(dir, "DALVIZO.NewFileTemplate.dalvizo");
      if(File.Exists(path)) {
        AppDefinition.Instance.File.Content = new List<string>(File.ReadAllLines(path));
      }
      // The first undo state records the content the new definition starts with.
      AppDefinition.Instance.File.UndoContentStates.Add(new AppFileContentState(FileContentStates.Initial, AppDefinition.Instance.File.Content));

      DefaultOutputPin.Invoke();
    }

    #endregion //Methodes
    #region Events

    public event Action DefaultOutputPin;

    #endregion //Events
  }
}
