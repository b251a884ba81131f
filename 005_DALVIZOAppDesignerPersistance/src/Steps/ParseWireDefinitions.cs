namespace DALVIZO.AppDesigner.Persistance.Steps {
	using DALVIZO.AppDesigner.Persistance.Common;
	using DALVIZO.AppDesigner.Contracts.DataTypes;
	using System;

	/// <summary>
	/// Parse wire definitions of app definition.
	/// </summary>
	public class ParseWireDefinitions {

		/// <summary>
		/// Default input pin
		/// </summary>
		public void DefaultInputPin() {
			var file = AppDefinition.Instance.File;
			AppWireDefinition wire;

			// parse wire definitions of flows
			foreach (var flow in AppDefinition.Instance.FlowDefinitions.Values) {
				for (var i = flow.IndexRange.StartIndex; i < flow.IndexRange.EndIndex; i++) {
					// Wires are single-line entries, so the loop does not skip ahead; a null
					// result is dropped without an error.
					if (file.ContainsWireDefinition(i)) {
						wire = file.ToWireDefinition(i);
						if (wire != null) {
							flow.WireDefinitions.Add(wire);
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
