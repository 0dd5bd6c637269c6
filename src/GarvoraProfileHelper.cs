/*
 * Holds four tool objects. Start destroys this object at once, and EnableProfiler activates all
 * four and keeps the object across scene loads.
 */
using UnityEngine;
using PelviRio;

public class GarvoraProfileHelper : MonoBehaviour
{
    public GameObject Reporter;
    public GameObject MemoryShow;
    public GameObject FPSShow;
    public GameObject GoldenFinger;


    void Start()
    {
        Destroy(gameObject);
    }

    void EnableProfiler() {
        // Each of the four fields must be assigned in the inspector, or SetActive throws here.
        Reporter.SetActive(true);
        MemoryShow.SetActive(true);
        FPSShow.SetActive(true);
        GoldenFinger.SetActive(true);
        DontDestroyOnLoad(gameObject);
    }
}
