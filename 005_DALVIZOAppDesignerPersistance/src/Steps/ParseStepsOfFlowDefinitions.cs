/*
 * Collects the "$Step " lines inside each parsed flow into that flow's StepDefinitions, keyed by
 * KeyName. FlowDefinitions must already be filled.
 */
namespace DALVIZO.AppDesigner.Persistance.Steps {
	using DALVIZO.AppDesigner.Persistance.Common;
	using DALVIZO.AppDesigner.Contracts.DataTypes;
	using System;

	/// <summary>
	/// Parse steps of flow definitions of app definition.
	/// </summary>
	public class ParseStepsOfFlowDefinitions {

		/// <summary>
		/// Default input pin
		/// </summary>
		public void DefaultInputPin() {
			var file = AppDefinition.Instance.File;
			AppStepDefinition stepDefinition;
			string errorMessage;

			// parse steps of flows
			foreach (var flowDefinition in AppDefinition.Instance.FlowDefinitions.Values) {
				// The strict < stops the scan before the flow's closing line.
				for (var i = flowDefinition.IndexRange.StartIndex; i < flowDefinition.IndexRange.EndIndex; i++) {
					if (file.ContainsStepDefinition(i)) {

						stepDefinition = file.ToStepDefinition(i);
						if (flowDefinition.StepDefinitions.ContainsKey(stepDefinition.KeyName)) {
							errorMessage = $"Duplicate step of type '{stepDefinition.TypeName}' in flow detected! (Use the custom name attribute to define a different instance ...)";
							AppDefinition.Instance.Exceptions.Add(new AppException(index: stepDefinition.Index, AppExceptionLevels.Error, errorMessage));
						} else
							flowDefinition.StepDefinitions.Add(stepDefinition.KeyName, stepDefinition);

						// The step's body is skipped whether or not the step was added, so a
						// duplicate's inner lines are not scanned either.
						if (stepDefinition.IndexRange.IsValid)
							i = stepDefinition.IndexRange.EndIndex;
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
