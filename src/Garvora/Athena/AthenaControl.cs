using UnityEngine;
namespace Garvora.Athena
{
    public class AthenaControl : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
