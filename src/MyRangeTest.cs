/*
 * Defines a property attribute that only stores a min/max pair and applies it to a float field;
 * the attribute itself neither clamps values nor changes how the field is displayed.
 */
using UnityEngine;

public class MyRangeAttribute : PropertyAttribute
{
    public float _min;
    public float _max;

    public MyRangeAttribute(float min, float max)
    {
        this._min = min;
        this._max = max;
    }
}

public class MyRangeTest : MonoBehaviour
{
    [MyRange(2, 4)]
    [Header("bla")]
    public float _damage;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
