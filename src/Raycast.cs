/// <summary>
/// Each frame, casts a ray from the main camera through the mouse and moves a marker object to the
/// hit point; while the left button is held it spawns a prefab and an explosion there.
/// </summary>
[System.Serializable]
public class Raycast : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject moveThis;
    public UnityEngine.RaycastHit hit;
    public UnityEngine.GameObject[] createThis;
    public UnityEngine.GameObject explosion;
    public float cooldown;
    public float changeCooldown;
    public int selected;

    public void Start () {
    }

    public void Update () {
		// Cooldowns only count down while positive, so they stop at or just below zero.
		if (this.cooldown > 0) {
			this.cooldown -= UnityEngine.Time.deltaTime;
		}
		if (this.changeCooldown > 0) {
			this.changeCooldown -= UnityEngine.Time.deltaTime;
		}
		UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
		if (UnityEngine.Physics.Raycast(ray, out this.hit)) {
			this.moveThis.transform.position = this.hit.point;
			// Holding the button keeps spawning, capped by the 0.1 second cooldown at about ten
			// spawns per second.
			if (UnityEngine.Input.GetMouseButton(0) && this.cooldown <= 0) {
				// Always uses the first prefab, at the marker's position and rotation.
				UnityEngine.Object.Instantiate(this.createThis[0], this.moveThis.transform.position, this.moveThis.transform.rotation);
				UnityEngine.Object.Instantiate(this.explosion, this.moveThis.transform.position, this.moveThis.transform.rotation);
				this.cooldown = 0.1f;
			}
		}
    }
}
