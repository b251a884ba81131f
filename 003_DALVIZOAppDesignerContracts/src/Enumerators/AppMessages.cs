namespace DALVIZO.AppDesigner.Contracts.Enumerators {
	/// <summary>
	/// Levels of an AppProgressMessage, as the code generation tab filters them.
	/// </summary>
	public static class AppMessages {
		public const int Debug = 0;

		public const int Warning = 1;

		public const int Error = 2;
	}
}
