namespace DALVIZO.AppDesigner.Persistance.Steps {
	using DALVIZO.AppDesigner.Persistance.Common;
	using DALVIZO.AppDesigner.Contracts.DataTypes;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Converts <see cref="AppDefinition.FlowDefinitions"/> to string file content.
	/// </summary>
	public class ConvertFlowDefinitionsToFileContent {

		/// <summary>
		/// Default input pin
		/// </summary>
		/// <param name="fileContent">App definition content. (-> The content gets modified in some way.)</param>
		public void DefaultInputPin(IList<string> fileContent) {
			// Sorting by type name keeps the saved order stable regardless of dictionary order, so
			// unchanged definitions produce identical files.
			foreach (var item in AppDefinition.Instance.FlowDefinitions.Values.OrderBy(i => i.TypeName)) {
				fileContent.Add($"$Flow {item.TypeName} " + " {");

				// Steps come before wires, and both before the design attribute region; the
				// parsers locate each by its own headline, but keeping this order keeps saved
				// files comparable.
				fileContent.AddStepsOfFlowDefinition(item);
				fileContent.AddWiresOfFlowDefinition(item);
				fileContent.AddDesignAttributesStartRegion();

				// The region parts are written in a fixed order: remarks, input pins, output pins,
				// steps, wires.
				fileContent.AddDesignAttributesOfFlowRemarks(item);
				fileContent.AddDesignAttributesOfInputPins(item);
				fileContent.AddDesignAttributesOfOutputPins(item);
				fileContent.AddDesignAttributesOfSteps(item);
				fileContent.AddDesignAttributesOfWires(item);

				fileContent.AddDesignAttributesEndRegion();

				fileContent.Add("}"); // close flow type definition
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
