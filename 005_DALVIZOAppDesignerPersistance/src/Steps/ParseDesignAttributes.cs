namespace DALVIZO.AppDesigner.Persistance.Steps {
	using DALVIZO.AppDesigner.Persistance.Common;
	using DALVIZO.AppDesigner.Contracts.DataTypes;
	using System;

	/// <summary>
	/// Parse design attributes of app definition.
	/// </summary>
	public class ParseDesignAttributes {

		/// <summary>
		/// Default input pin
		/// </summary>
		public void DefaultInputPin() {
			var file = AppDefinition.Instance.File;

			// parse design attributes of flows
			foreach (var flow in AppDefinition.Instance.FlowDefinitions.Values) {
				// The closing line of the flow is excluded; attribute blocks must lie inside it.
				for (var i = flow.IndexRange.StartIndex; i < flow.IndexRange.EndIndex; i++) {
					if (file.ContainsDesignAttribute(i)) {
						var designAttribute = file.ToDesignAttribute(i);
						if (designAttribute.IndexRange.IsValid) {
							flow.DesignAttributes.Add(designAttribute);
							// Skipping to the attribute's end stops its inner lines from being
							// scanned again; invalid blocks are dropped without an error.
							i = designAttribute.IndexRange.EndIndex;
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
