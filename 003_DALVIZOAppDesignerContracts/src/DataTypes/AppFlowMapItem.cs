/*
 * Describes one node of a flow tree: it links to a parent flow item, optionally to a step item,
 * keys child flow items by string, and carries a default position and size plus remark and wire
 * lists.
 */
namespace DALVIZO.AppDesigner.Contracts.DataTypes {
	using DALVIZO.AppDesigner.Contracts.Interfaces;
	using System.Collections.Generic;

	public class AppFlowMapItem : AppMapItemBase, IItem {
		public AppFlowMapItem ParentFlowMapItem {
			get;
			set;
		}

		public AppStepMapItem ParentStepMapItem {
			get;
			set;
		} = null;

		/// <summary>
		/// The constructors never add an item to its parent's Children, so callers must insert it
		/// here themselves to keep both links consistent.
		/// </summary>
		public Dictionary<string, AppFlowMapItem> Children {
			get;
			set;
		} = new Dictionary<string, AppFlowMapItem>();

		public AppAbsolutePosition Position {
			get;
			set;
		} = new AppAbsolutePosition() { Left = 20, Top = 20 };

		public AppSize Size {
			get;
			set;
		} = new AppSize() { Width = 80, Height = 40 };

		public IList<AppFlowRemarkItem> FlowRemarks {
			get;
			private set;
		} = new List<AppFlowRemarkItem>();

		public IList<AppWireMapItem> WireItems {
			get;
			private set;
		} = new List<AppWireMapItem>();

		public AppFlowMapItem(AppFlowMapItem parentFlowMapItem) : this(parentFlowMapItem, string.Empty, string.Empty) {
		}

		public AppFlowMapItem(AppFlowMapItem parentFlowMapItem, string typeName) : this(parentFlowMapItem, typeName, string.Empty) {
		}

		public AppFlowMapItem(AppFlowMapItem parentFlowMapItem, string typeName, string customName) {
			this.ParentFlowMapItem	= parentFlowMapItem;
			this.TypeName			= typeName;
			this.CustomName			= customName;
		}
	}
}
