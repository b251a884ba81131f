/*
 * Finds the first line containing "$App Settings" and stores its bracketed range in
 * Settings.TextRange, which the code generation parser reads later. Only the first match is used.
 * A missing bracket or a missing section is recorded as an error.
 */
namespace DALVIZO.AppDesigner.Persistance.Steps {
	using DALVIZO.AppDesigner.Persistance.Common;
	using DALVIZO.AppDesigner.Contracts.DataTypes;
	using System;
	using System.IO;

	/// <summary>
	/// Parse settings of app definition.
	/// </summary>
	public class ParseAppSettings {

		/// <summary>
		/// Default input pin
		/// </summary>
		public void DefaultInputPin() {
			var appDefinition = AppDefinition.Instance;
			var file = appDefinition.File;
			var foundAppSettings = false;

			// parse app settings
			for (var i = 0; i < file.Content.Count; i++) {
				if (file.ContainsAppSettings(i)) {
					appDefinition.Settings.TextRange = file.ByAppSettings(i);
					if (appDefinition.Settings.TextRange.StartIndex == -1)
						appDefinition.Exceptions.Add(new AppException(i, AppExceptionLevels.Error, $"Staring bracket '{{' of app definition ($App Settings) is missing!"));
					else if (appDefinition.Settings.TextRange.EndIndex == -1)
						appDefinition.Exceptions.Add(new AppException(i, AppExceptionLevels.Error, $"Closing bracket '}}' of app definition ($App Settings) is missing!"));
					else
						foundAppSettings = true;
					i = file.Content.Count;
				}
			}
			// The flag is set only when both brackets are found. A header without its opening
			// bracket therefore produces two errors: the bracket error at its own line and this
			// error at index 0.
			if (!foundAppSettings) {
				appDefinition.Exceptions.Add(new AppException(0, AppExceptionLevels.Error, $"App definition ($App Settings) of your application is missing!"));
			}

			DefaultOutputPin();
		}

		/// <summary>
		/// Default output pin
		/// </summary>
		public event Action DefaultOutputPin;
	}
}
