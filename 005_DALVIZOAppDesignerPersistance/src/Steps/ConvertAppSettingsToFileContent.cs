namespace DALVIZO.AppDesigner.Persistance.Steps {
	using DALVIZO.AppDesigner.Contracts.DataTypes;
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Converts <see cref="AppDefinition.Settings"/> to string file content.
	/// </summary>
	public class ConvertAppSettingsToFileContent {

		/// <summary>
		/// Default input pin
		/// </summary>
		/// <param name="fileContent">App definition content. (The content gets modified in some way.)</param>
		public void DefaultInputPin(IList<string> fileContent) {
			fileContent.Add("$App Settings {");
			fileContent.Add("\t$CodeGeneration {");
			fileContent.Add($"\t\tBinFolder = \"{AppDefinition.Instance.Settings.BinFolder}\"");
			fileContent.Add($"\t\tBinIncludeSubFolder = \"{AppDefinition.Instance.Settings.BinIncludeSubFolder}\"");
			fileContent.Add($"\t\tCodeFolder = \"{AppDefinition.Instance.Settings.CodeFolder}\"");
			// Namespace is written only when set, so an empty namespace leaves no line and the
			// parser keeps its default.
			if (!string.IsNullOrEmpty(AppDefinition.Instance.Settings.Namespace))
				fileContent.Add($"\t\tNamespace = \"{AppDefinition.Instance.Settings.Namespace}\"");
			fileContent.Add("\t}"); // close $CodeGeneration
			fileContent.Add("}"); // close $App Settings
			// A blank line separates this section from the next one appended by the following
			// step.
			fileContent.Add(string.Empty);
			// Raising the event with no subscriber throws, so this step must always be wired.
			DefaultOutputPin(fileContent);
		}

		/// <summary>
		/// Default output pin
		/// </summary>
		public event Action<IList<string>> DefaultOutputPin;
	}
}
