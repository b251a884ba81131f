namespace DALVIZO.AppDesigner.Persistance.Steps {
	using DALVIZO.AppDesigner.Contracts.DataTypes;
	using DALVIZO.AppDesigner.Core.Interfaces;
	using System;
	using System.IO;

	/// <summary>
	/// Open last file on initalizing.
	/// </summary>
	public class OpenLastFileHandler : IInitialize {

		/// <summary>
		/// <see cref="IInitialize.Initialize(object)"/>
		/// </summary>
		/// <param name="arg"></param>
		public void Initialize(object arg) {
			var lastFileName = AppDesignerConfig.Instance.GetValueAsString("LastFileName");
			// An empty or unset name fails File.Exists and leads to a new file instead.
			if (File.Exists(lastFileName))
				FileExistsOutputPin(lastFileName);
			else
				NewFileOutputPin();
		}

		/// <summary>
		/// Output pin in case file exists.
		/// </summary>
		public event Action<string> FileExistsOutputPin;

		/// <summary>
		/// Output pin in case file does not exist.
		/// </summary>
		public event Action NewFileOutputPin;
	}
}
