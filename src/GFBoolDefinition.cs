/*
 * A component holding names for true and false, which default to "True" and "False".
 */
using UnityEngine;

public class GFBoolDefinition : MonoBehaviour
{
    public string trueName = "True";
    public string falseName = "False";
}
