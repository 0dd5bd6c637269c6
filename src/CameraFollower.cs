using UnityEngine;

public class CameraFollower : MonoBehaviour {
    public Camera TargetCamera;

    private Camera _camera;
    
	// Use this for initialization
	void Start () {
        _camera = GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void LateUpdate () {

        _camera.orthographicSize = TargetCamera.orthographicSize;
	}
}
