/*
 * Reads the $CodeGeneration block inside the $App Settings range and copies its attributes into
 * AppDefinition.Instance.Settings. Problems are added to AppDefinition.Instance.Exceptions as
 * errors instead of being thrown. A prior step must have set Settings.TextRange, and when that
 * range is not valid nothing is parsed. DefaultOutputPin is raised in every case.
 */
namespace DALVIZO.AppDesigner.Persistance.Steps {
	using DALVIZO.AppDesigner.Persistance.Common;
	using DALVIZO.AppDesigner.Contracts.DataTypes;
	using System;
	using System.IO;

	/// <summary>
	/// Parse code generation settings of app definition.
	/// </summary>
	public class ParseAppCodeGenerationSettings {

		/// <summary>
		/// Default input pin
		/// </summary>
		public void DefaultInputPin() {
			var appDefinition = AppDefinition.Instance;
			var file = appDefinition.File;
			var appSettings = appDefinition.Settings;

			// parse app code generation settings (by range of app settings)
			if (appDefinition.Settings.TextRange.IsValid) {
				// The upper bound is read again on each pass, and the scan includes the closing
				// line of the settings range.
				for (var i = appDefinition.Settings.TextRange.StartIndex; i <= appDefinition.Settings.TextRange.EndIndex; i++) {
					if (file.ContainsCodeGenerationProperties(i)) {
						appSettings.TextRange.StartIndex = file.ByCodeGeneration(i).StartIndex;
						if (appSettings.TextRange.StartIndex != -1) {
							appSettings.TextRange.EndIndex = file.GetIndexRangeEnd(appSettings.TextRange.StartIndex);
							if (appSettings.TextRange.EndIndex != -1) {
								// Setting i to the loop bound ends the scan after this block, so
								// only the first $CodeGeneration block in the section is read.
								i = appDefinition.Settings.TextRange.EndIndex;
								var attributes = file.ToAttributesbyRange(appSettings.TextRange);
								foreach (var attribute in attributes) {
									// Names are matched exactly and with case, so "binfolder"
									// falls to the default branch and is reported as unknown.
									switch (attribute.Name) {
										case "BinFolder":
											appDefinition.Settings.BinFolder = attribute.Value;
											break;
										case "CodeFolder":
											appDefinition.Settings.CodeFolder = attribute.Value;
											break;
										case "BinIncludeSubFolder":
											// bool.TryParse accepts "True" or "false" in any case.
											// A value such as "yes" adds an error, and
											// BinIncludeSubFolder keeps its previous value.
											if (bool.TryParse(attribute.Value, out var boolean))
												appDefinition.Settings.BinIncludeSubFolder = boolean;
											else
												appDefinition.Exceptions.Add(new AppException(attribute.Index, AppExceptionLevels.Error, $"Parameter BinIncludeSubFolder is not valid! (Given value = '{attribute.Value}'. Possible values: 'True', 'False')"));
											break;
										case "Namespace":
											appDefinition.Settings.Namespace = attribute.Value;
											break;
										default:
											var message = $"Unknown code generation attribute '{attribute.Name}' detected!";
											appDefinition.Exceptions.Add(new AppException(attribute.Index, AppExceptionLevels.Error, message));
											break;
									}
								}
							} else
								appDefinition.Exceptions.Add(new AppException(appSettings.TextRange.StartIndex, AppExceptionLevels.Error, "Closing brackets of section $CodeGeneration is missing!"));
						} else {
							// When the opening bracket is missing, the loop bound is assigned to i
							// on the next line, which also stops the scan.
							appDefinition.Exceptions.Add(new AppException(i, AppExceptionLevels.Error, "Starting bracket '{' of section $CodeGeneration is missing!"));
							i = appDefinition.Settings.TextRange.EndIndex;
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
