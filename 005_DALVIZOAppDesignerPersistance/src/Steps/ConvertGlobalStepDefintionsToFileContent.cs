namespace DALVIZO.AppDesigner.Persistance.Steps {
	using DALVIZO.AppDesigner.Contracts.Enumerators;
	using DALVIZO.AppDesigner.Contracts.DataTypes;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Converts <see cref="AppDefinition.GlobalStepDefinitions"/> to string file content.
	/// </summary>
	public class ConvertGlobalStepDefintionsToFileContent {

		/// <summary>
		/// Default input pin
		/// </summary>
		/// <param name="fileContent">App definition content. (The content gets modified in some way.)</param>
		public void DefaultInputPin(IList<string> fileContent) {
			// With no global steps the whole section is omitted, so an empty app writes no empty
			// block.
			if (AppDefinition.Instance.GlobalStepDefinitions.Collection.Values.Count != 0) {
				fileContent.Add("$App GlobalStepDefinitions {");

				foreach (var step in AppDefinition.Instance.GlobalStepDefinitions.Collection.Values.OrderBy(i => i.TypeName)) {
					var line = $"\t$Step {step.TypeName}";
					var attributes = string.Empty;
					if (!string.IsNullOrEmpty(step.CustomName))
						attributes += $" CustomName = \"{step.CustomName}\"";
					if (step.IsPreparedInstance)
						attributes += $" PreparedInstance = \"True\"";
					if (step.IsSingleInstance)
						attributes += $" SingleInstance = \"True\"";
					// NoPattern is the default and is not written, so a step with only default
					// values saves as a bare "$Step Name" line.
					if (step.Pattern != Patterns.NoPattern)
						attributes += $" Pattern = \"{step.Pattern}\"";
					if (!string.IsNullOrEmpty(step.PatternParameters))
						attributes += $" PatternParameters = \"{step.PatternParameters}\"";

					// Attributes go in braces on one line, e.g. "\t$Step Foo { CustomName = "Bar"
					// SingleInstance = "True" }".
					if (string.IsNullOrEmpty(attributes))
						fileContent.Add(line);
					else
						fileContent.Add(line + " {" + attributes + " }");
				}

				fileContent.Add("}"); // close global step definitions
				fileContent.Add(string.Empty);
			}
			DefaultOutputPin(fileContent);
		}

		/// <summary>
		/// Default output pin
		/// </summary>
		public event Action<IList<string>> DefaultOutputPin;
	}
}
