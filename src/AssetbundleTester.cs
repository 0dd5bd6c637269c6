/*
 * An empty MonoBehaviour that adds no fields or behaviour when attached.
 */
using PelviRio;
using Garvora.Construct;
using UnityEngine;

public class AssetbundleTester : MonoBehaviour
{

}
