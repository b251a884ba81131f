namespace DALVIZO.AppDesigner.Contracts.Interfaces {
	/// <summary>
	/// Marks the items that travel through the flows as one value: flow, step, pin, wire and remark
	/// map items, and several flow chart items together.
	/// </summary>
	public interface IItem {
	}
}
