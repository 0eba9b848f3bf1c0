/// <summary>
/// Nudges the object along its local x and z each frame, and snaps each axis back to its start
/// value once it passes a small world offset, so it creeps and resets in place.
/// </summary>
public class KicsitMozgatoBasz : UnityEngine.MonoBehaviour {
    public float curX;
    public float curZ;

    public void Start () {
		this.curX = transform.position.x;
		this.curZ = transform.position.z;
    }

    public void Update () {
		// At 0.01 units per second, x reaches its 0.01 limit after about a second and z its 0.007
		// limit after about 0.7 seconds.
		transform.Translate(0.01f * UnityEngine.Time.deltaTime, 0, 0.01f * UnityEngine.Time.deltaTime);
		if (transform.position.x > this.curX + 0.01f) {
			UnityEngine.Vector3 position = transform.position;
			position.x = this.curX;
			transform.position = position;
		}
		if (transform.position.z > this.curZ + 0.007f) {
			UnityEngine.Vector3 position = transform.position;
			position.z = this.curZ;
			transform.position = position;
		}
    }
}
