/*
 * Holds one attribute as a name, an index and a string value, all freely settable.
 */
namespace DALVIZO.AppDesigner.Contracts.DataTypes {
	public class AppAttribute {
		public string Name {
			get;
			set;
		} = string.Empty;

		public int Index {
			get;
			set;
		} = default;

		public string Value {
			get;
			set;
		} = default;

		public AppAttribute() { }
	}
}
