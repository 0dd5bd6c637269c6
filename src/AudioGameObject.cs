/*
 * Pins an audio object to the game camera's depth, optionally trails a target each frame, and
 * returns itself to the pool when a countdown runs out.
 */
using UnityEngine;


public class AudioGameObject : MonoBehaviour {

    public GameObject FollowTarget = null;

    public float AutoDespawnTime = 0;

    
    public void SetPosition(Vector3 position)
    {
        position.z = PelviRio.Singleton<Garvora.Construct.ConstructManager>.Instance.GameCamera.transform.position.z;
        transform.position = position;
    }


    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (FollowTarget != null)
        {
            SetPosition(FollowTarget.transform.position);
        }

        // A value of zero or less means no countdown; once it drops through zero the object
        // despawns.
        if (AutoDespawnTime > 0)
        {
            AutoDespawnTime -= Time.deltaTime;
            if (AutoDespawnTime <= 0)
            {
                PoolBoss.Despawn(transform);
            }
        }

    }
}
