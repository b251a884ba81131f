namespace DALVIZO.AppDesigner.Persistance.Common {
	using DALVIZO.AppDesigner.Contracts.DataTypes;
	using System;
	using System.Linq;

	/// <summary>
	/// This class offers extension methods for <see cref="AppFile"/>.
	/// </summary>
	static internal class AppFileContainsEx {

		/// <summary>
		/// Contains app definition in file content of index line number?
		/// </summary>
		/// <param name="appFile"></param>
		/// <param name="index">Index of line number.</param>
		/// <returns>Returns true if file content does contain a app definition.</returns>
		internal static bool ContainsAppSettings(this AppFile appFile, int index) {
			// Unlike the other checks this is a substring test anywhere in the trimmed line, so a
			// line merely containing the text also matches.
			if (appFile.Content[index].Trim().Contains("$App Settings"))
				return true;
			return false;
		}

		/// <summary>
		/// Contains app global step definitions in file content of index line number?
		/// </summary>
		/// <param name="appFile"></param>
		/// <param name="index">Index of line number.</param>
		/// <returns>Returns true if file content does contain a app global step definitions.</returns>
		internal static bool ContainsGlobalStepDefinitions(this AppFile appFile, int index) {
			// Substring test like the settings check; it can also match inside other text on the
			// line.
			if (appFile.Content[index].Trim().Contains("$App GlobalStepDefinitions"))
				return true;
			return false;
		}

		/// <summary>
		/// Does content of index line number contain headline of a code generation properties definition node?
		/// </summary>
		/// <param name="appFile"></param>
		/// <param name="index">Index of line number.</param>
		/// <returns>Returns true if file content in index line number contains a code generation properties definition.</returns>
		internal static bool ContainsCodeGenerationProperties(this AppFile appFile, int index) {
			// Without a trailing space this also matches names that only start with
			// "$CodeGeneration"; ordinal comparison keeps the match case sensitive.
			if (appFile.Content[index].TrimStart().StartsWith("$CodeGeneration", StringComparison.Ordinal))
				return true;
			return false;
		}

		/// <summary>
		/// Does content of index line number contain headline of a design attribute configuration node?
		/// </summary>
		/// <param name="appFile"></param>
		/// <param name="index">Index of line number.</param>
		/// <returns>Returns true if file content in index line number contains a design attribute configuration node.</returns>
		internal static bool ContainsDesignAttribute(this AppFile appFile, int index) {
			// The trailing space requires a name after the keyword, so a bare "$DesignAttribute"
			// line does not match.
			if (appFile.Content[index].TrimStart().StartsWith("$DesignAttribute ", StringComparison.Ordinal))
				return true;
			return false;
		}

		/// <summary>
		/// Does content of index line number contain headline of a step definition node?
		/// </summary>
		/// <param name="appFile"></param>
		/// <param name="index">Index of line number.</param>
		/// <returns>Returns true if file content in index line number contains a step definition node.</returns>
		internal static bool ContainsStepDefinition(this AppFile appFile, int index) {
			// The trailing space separates "$Step" from longer keywords that share the prefix.
			if (appFile.Content[index].TrimStart().StartsWith("$Step ", StringComparison.Ordinal))
				return true;
			return false;
		}

		/// <summary>
		/// Does content of index line number contain headline of a flow definition node?
		/// </summary>
		/// <param name="appFile"></param>
		/// <param name="index">Index of line number.</param>
		/// <returns>Returns true if file content in index line number contains a flow definition node.</returns>
		internal static bool ContainsFlowDefinition(this AppFile appFile, int index) {
			// Leading whitespace is ignored, so indented flow headlines still match.
			if (appFile.Content[index].TrimStart().StartsWith("$Flow ", StringComparison.Ordinal))
				return true;
			return false;
		}

		/// <summary>
		/// Does content of index line number contain a headline of a wire node?
		/// </summary>
		/// <param name="appFile"></param>
		/// <param name="index">Index of line number.</param>
		/// <returns>Returns true if file content in index line number contains a wire node.</returns>
		internal static bool ContainsWireDefinition(this AppFile appFile, int index) {
			// An index outside the content throws; callers must stay within the content range.
			if (appFile.Content[index].TrimStart().StartsWith("$Wire ", StringComparison.Ordinal))
				return true;
			return false;
		}



	}
}
