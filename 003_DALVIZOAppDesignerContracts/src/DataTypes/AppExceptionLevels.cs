namespace DALVIZO.AppDesigner.Contracts.DataTypes {
	/// <summary>
	/// Levels of an AppException; an error (2) keeps the source code from being generated.
	/// </summary>
	public static class AppExceptionLevels {
		public const int Error = 2;
	}
}
