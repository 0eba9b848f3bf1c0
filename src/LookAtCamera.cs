/// <summary>
/// Each frame, turns the object to face the camera about the vertical axis only.
/// </summary>
public class LookAtCamera :  UnityEngine.MonoBehaviour {
    public UnityEngine.Camera cameraToLookAt;

    public void Update () {
		UnityEngine.Vector3 v = cameraToLookAt.transform.position - transform.position;
		v.x = v.z = 0.0f;
		// The aim point is the camera position moved to this object's height.
		transform.LookAt( cameraToLookAt.transform.position - v );
    }

}
