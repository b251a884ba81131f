/*
 * Maps a pin direction to its default step edge: In to LeftEdge and Out to RightEdge, with any
 * other value throwing ArgumentOutOfRangeException.
 */
using DALVIZO.AppDesigner.Contracts.Enumerators;
using System;

namespace DALVIZO.AppDesigner.WPF.Extensions
{
    internal static class DirectionExtensions
    {
        internal static PinEdges ToDefaultEdge(this Directions direction)
        {
            switch (direction)
            {
                case Directions.In:
                    return(PinEdges.LeftEdge);

                case Directions.Out:
                    return(PinEdges.RightEdge);

                default:
                    throw(new ArgumentOutOfRangeException("direction", "PinHelper: This kind of direction isn't supported!"));
            }
        }
    }
}
