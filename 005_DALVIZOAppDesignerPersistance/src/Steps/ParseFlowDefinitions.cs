/*
 * Scans every line for a "$Flow " headline and adds each well-formed flow to FlowDefinitions,
 * keyed by TypeName. The parsers for steps, wires and design attributes then rely on each flow's
 * IndexRange.
 */
namespace DALVIZO.AppDesigner.Persistance.Steps {
	using DALVIZO.AppDesigner.Persistance.Common;
	using DALVIZO.AppDesigner.Contracts.DataTypes;
	using System;

	/// <summary>
	/// Parse flow definitions of app definition.
	/// </summary>
	public class ParseFlowDefinitions {

		/// <summary>
		/// Default input pin
		/// </summary>
		public void DefaultInputPin() {
			var flowDefinitions = AppDefinition.Instance.FlowDefinitions;
			var file = AppDefinition.Instance.File;
			AppFlowDefinition flowDefinition;
			string errorMessage;

			for (var i = 0; i < file.Content.Count; i++) {
				if (file.ContainsFlowDefinition(i)) {
					flowDefinition = file.ToFlowDefinition(index: i);
					// The checks run in a fixed order: missing opening bracket, then missing
					// closing bracket, then duplicate name. Each flow gets at most one error.
					if (flowDefinition.IndexRange.StartIndex == -1) {
						errorMessage = $"Starting bracket '{{' of flow '{flowDefinition.TypeName}' is missing!";
						AppDefinition.Instance.Exceptions.Add(new AppException(index: i, AppExceptionLevels.Error, errorMessage));
					} else if (flowDefinition.IndexRange.EndIndex == -1) {
						errorMessage = $"Closing bracket '}}' of flow '{flowDefinition.TypeName}' is missing!";
						AppDefinition.Instance.Exceptions.Add(new AppException(index: i, AppExceptionLevels.Error, errorMessage));
					} else if (flowDefinitions.ContainsKey(flowDefinition.TypeName)) {
						errorMessage = $"Duplicate flow of type '{flowDefinition.TypeName}' detected!";
						AppDefinition.Instance.Exceptions.Add(new AppException(index: i, AppExceptionLevels.Error, errorMessage));
					} else {
						flowDefinitions.Add(flowDefinition.TypeName, flowDefinition);
						// Only a flow that was added jumps to its closing line. After an error,
						// the scan resumes at the next line, so a nested "$Flow " line can still
						// be found.
						i = flowDefinition.IndexRange.EndIndex;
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
