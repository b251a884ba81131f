namespace DALVIZO.AppDesigner.Persistance.Steps {
	using DALVIZO.AppDesigner.Contracts.DataTypes;
	using System;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Load file into app definition.
	/// </summary>
	public class LoadFile {

		/// <summary>
		/// Default input pin
		/// </summary>
		/// <param name="fileName">Name of file which be loaded.</param>
		public void DefaultInputPin(string fileName) {
			// A missing file is ignored silently and the output pin is not raised.
			if (File.Exists(fileName)) {
				// The name is remembered before loading so the next start reopens it.
				AppDesignerConfig.Instance.SetValue("LastFileName", fileName);

				// A fresh instance drops every earlier parse result and exception before the new
				// content is read.
				AppDefinition.Instance = new AppDefinition();

				AppDefinition.Instance.File.Name = fileName;
				AppDefinition.Instance.File.Content = new List<string>(File.ReadAllLines(fileName));
				// The original content is the first undo state, so undo can return to the file as
				// loaded.
				AppDefinition.Instance.File.UndoContentStates.Add(new AppFileContentState(FileContentStates.Initial, AppDefinition.Instance.File.Content));

				DefaultOutputPin();
			}
		}

		/// <summary>
		/// Default output pin
		/// </summary>
		public event Action DefaultOutputPin;
	}
}
