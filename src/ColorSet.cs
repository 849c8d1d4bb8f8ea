/*
 * Holds one colour set: the list given to the constructor, stored as is.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorSet
{
    #region Variables
    public List<Color> Colors;
    #endregion

    #region Methods
    public ColorSet(List<Color> Colors)
    {
        this.Colors = Colors;
    }
    #endregion
}
