/*
 * Builds, for one flow class, the list of wrapper containers that the wrapper steps later turn
 * into classes.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppBuilder.Generator.Helpers;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace DALVIZO.AppBuilder.Generator.WrapperClassParts
{
	public class AppWrapperClassContainers
	{
		/// <summary>
		/// The constructor does all the work. It looks up the flow class's map item and walks its
		/// direct children that are not flow steps and have no pattern. It adds a container for
		/// each child whose code class is known and marked IsWrapped, in the order of
		/// Children.Values.
		/// </summary>
		public AppWrapperClassContainers(string flowClassName)
		{
			this.FlowClassName = flowClassName;
			this.Collection = new List<AppWrapperClassContainer>();

			var appBuilderDefinition = DALVIZO.AppBuilder.Generator.DataTypes.AppBuilderDefinition.Instance;

			appBuilderDefinition.AddMessage(AppMessages.Debug, "Flow Class '{0}': Creating wrappers ...", this.FlowClassName);

			var fmiMasterFlow = AppFlowMapItemsCache.GetFlowMapItem(null, this.FlowClassName);
			foreach (AppFlowMapItem fmiStep in fmiMasterFlow.Children.Values.Where(w => !w.IsFlowStep && w.Pattern == Patterns.NoPattern))
			{
				// A child whose TypeName has no code class info only logs an error and is skipped,
				// and known but unwrapped classes are skipped silently. So the list can be shorter
				// than the number of children.
				if (appBuilderDefinition.CodeClassInfos.Collection.ContainsKey(fmiStep.TypeName))
				{
					var cci = appBuilderDefinition.CodeClassInfos.Collection[fmiStep.TypeName];

					if (cci.IsWrapped)
						this.Collection.Add(new AppWrapperClassContainer(this.FlowClassName, cci));
				}
				else
					appBuilderDefinition.AddMessage(AppMessages.Error, "Singly step '{0}': Can't find code class of step!", fmiStep.TypeName);
			}
		}

		public string FlowClassName { get; set; }
		public IList<AppWrapperClassContainer> Collection { get; private set; }
	}
}
