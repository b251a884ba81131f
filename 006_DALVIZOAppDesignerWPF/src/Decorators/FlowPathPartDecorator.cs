using System.Windows.Controls;
using System.Windows.Media;
using DALVIZO.AppDesigner.WPF.Helpers;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using ResX = DALVIZO.AppDesigner.WPF.Properties.Resources;

namespace DALVIZO.AppDesigner.WPF.Decorators
{
    /// <summary>
    /// This class represents one breadcrumb button for a flow in the current path. The tag is
    /// stored on the button, so a click handler can tell which flow it stands for.
    /// </summary>
    public class FlowPathPartDecorator
    {
        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <value>
        /// The view.
        /// </value>
        public Button View { get; private set; } = new Button
        {
            Background = Brushes.Gold,
            HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center,
            VerticalContentAlignment = System.Windows.VerticalAlignment.Center
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="FlowPathPartDecorator"/> class.
        /// </summary>
        /// <param name="flowMapItem">The flow map item.</param>
        /// <param name="tag">The tag.</param>
        public FlowPathPartDecorator(AppFlowMapItem flowMapItem, object tag)
        {
            // The button shows the flow's key name as its caption.
            View.Content = flowMapItem.KeyName;
            View.Tag = tag;
        }
    }
}
