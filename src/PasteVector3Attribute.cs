/*
 * A PropertyAttribute that stores one name string for an editor property drawer.
 */
using UnityEngine;

public class PasteVector3Attribute : PropertyAttribute
{
    public string Name;

    public PasteVector3Attribute(string p_name)
    {
        Name = p_name;
    }
}
