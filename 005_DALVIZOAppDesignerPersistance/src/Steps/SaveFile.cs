namespace DALVIZO.AppDesigner.Persistance.Steps {
	using DALVIZO.AppDesigner.Contracts.DataTypes;
	using System;
	using System.IO;

	/// <summary>
	/// Save file to disk.
	/// </summary>
	public class SaveFile {

		/// <summary>
		/// Default input pin
		/// </summary>
		public void DefaultInputPin() {
			// Empty content or no file name skips writing and does not raise the output pin.
			if ((AppDefinition.Instance.File.Content.Count != 0) && !string.IsNullOrEmpty(AppDefinition.Instance.File.Name)) {
				// WriteAllLines replaces the whole file.
				File.WriteAllLines(AppDefinition.Instance.File.Name, AppDefinition.Instance.File.Content);
				DefaultOutputPin();
			}
		}

		/// <summary>
		/// Default output pin
		/// </summary>
		public event Action DefaultOutputPin;
	}
}
