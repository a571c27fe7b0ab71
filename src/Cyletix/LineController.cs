/*
 * Declares enums for line style and for the choice of pivot axis.
 */
using Cyletix.Extensions;
using UnityEngine;

public enum LineStyle
    {
    Solid, Dotted
    }

namespace Cyletix
    {
    public enum PivotAxis
        {
        XY,
        Y,
        X,
        Z,
        XZ,
        YZ,
        Free
        }
    }
