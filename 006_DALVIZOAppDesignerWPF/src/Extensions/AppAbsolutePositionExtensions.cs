/*
 * Turns an absolute position into a margin Thickness with its Left and Top, leaving Right and
 * Bottom zero.
 */
namespace DALVIZO.AppDesigner.WPF.Extensions
{
	using System.Windows;
	using DALVIZO.AppDesigner.Contracts.DataTypes;

	public static class AppAbsolutePositionExtensions
	{
		public static Thickness ToAbsoluteMargin(this AppAbsolutePosition value)
		{
			Thickness thickness = new Thickness();
			thickness.Left = value.Left;
			thickness.Top = value.Top;
			return thickness;
		}
	}
}
