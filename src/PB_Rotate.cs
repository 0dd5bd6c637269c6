/*
 * Spins the object about its local up axis at 200 degrees per second.
 */
using UnityEngine;


/// <summary>
/// 旋转自身
/// </summary>
public class PB_Rotate : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(Vector3.up * 200 * Time.deltaTime);
    }
}
