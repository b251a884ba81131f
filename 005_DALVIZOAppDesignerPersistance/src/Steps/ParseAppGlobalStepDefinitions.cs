/*
 * Finds the $App GlobalStepDefinitions section and collects each $Step inside it into
 * GlobalStepDefinitions.Collection, with every step marked as globally defined. Bracket problems
 * and duplicate steps are added as errors to AppDefinition.Instance.Exceptions. When the section
 * is absent or its range is invalid, the collection is left as it is.
 */
namespace DALVIZO.AppDesigner.Persistance.Steps {
	using DALVIZO.AppDesigner.Persistance.Common;
	using DALVIZO.AppDesigner.Contracts.DataTypes;
	using System;

	/// <summary>
	/// Parse global step definitions of app definition.
	/// </summary>
	public class ParseAppGlobalStepDefinitions {

		/// <summary>
		/// Default input pin
		/// </summary>
		public void DefaultInputPin() {
			var appDefinition = AppDefinition.Instance;
			var file = appDefinition.File;
			var globalStepDefinitions = appDefinition.GlobalStepDefinitions;

			// parse app global step definitions
			for (var i = 0; i < file.Content.Count; i++) {
				// The header check uses Contains on the trimmed line, so the header text can
				// appear anywhere in the line.
				if (file.ContainsGlobalStepDefinitions(i)) {
					globalStepDefinitions.TextRange = file.ByAppGlobalStepDefinitions(i);
					if (globalStepDefinitions.TextRange.StartIndex == -1)
						appDefinition.Exceptions.Add(new AppException(i, AppExceptionLevels.Error, $"Starting bracket '{{' of app global step definitions section ($App GlobalStepDefinitions) is missing!"));
					else if (globalStepDefinitions.TextRange.EndIndex == -1)
						appDefinition.Exceptions.Add(new AppException(i, AppExceptionLevels.Error, $"Closing bracket '}}' of app global step definitions section ($App GlobalStepDefinitions) is missing!"));
					// Setting i to Content.Count ends the search, so only the first header is used
					// even if its brackets are missing.
					i = file.Content.Count;
				}
			}

			// parse global step definitions (by range of app global step definitions)
			if (globalStepDefinitions.TextRange.IsValid) {
				for (var i = globalStepDefinitions.TextRange.StartIndex; i <= globalStepDefinitions.TextRange.EndIndex; i++) {
					if (file.ContainsStepDefinition(i)) {

						var step = file.ToStepDefinition(i);
						step.IsGlobalDefined = true;
						// A valid step range lets the scan jump past the step's body, so lines
						// inside the body are not read as new steps.
						if (step.IndexRange.IsValid)
							i = step.IndexRange.EndIndex;

						// Steps are keyed by KeyName. On a duplicate, the first step is kept and
						// the error points at the later step's line.
						if (globalStepDefinitions.Collection.ContainsKey(step.KeyName)) {
							var message = $"Duplicate global step definition of type '{step.TypeName}' detected!";
							appDefinition.Exceptions.Add(new AppException(step.Index, AppExceptionLevels.Error, message));
						} else {
							globalStepDefinitions.Collection.Add(step.KeyName, step);
						}
					}
				}
			}

			DefaultOutputPin();
		}

		/// <summary>
		/// Default output pin
		/// </summary>
		public event Action DefaultOutputPin;
	}
}
