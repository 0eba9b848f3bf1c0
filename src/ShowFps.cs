/// <summary>
/// Counts frames over one-second spans of real time and shows milliseconds per frame and FPS in a
/// hidden GUIText. The component creates that text on the first elapsed interval, also runs in edit
/// mode, and destroys the text when disabled.
/// </summary>
[UnityEngine.ExecuteInEditMode()]
public class ShowFps : UnityEngine.MonoBehaviour {
    private UnityEngine.GUIText gui;        // GUIText that displays the FPS and ms

    private float updateInterval = 1.0f;    // How often should the number update

    private double lastInterval;            // Last interval end time
    private int frames = 0;                 // Frames over current interval


    public void Start() {
		this.lastInterval = UnityEngine.Time.realtimeSinceStartup;
		frames = 0;
    }


    public void OnDisable () {
		if (gui) {
			UnityEngine.Object.DestroyImmediate(gui.gameObject);
		}
    }


    public void Update () {
		++frames;
		float timeNow = UnityEngine.Time.realtimeSinceStartup;
		// realtimeSinceStartup ignores time scale, and nothing shows until the first interval has
		// passed.
		if (timeNow > lastInterval + updateInterval)
		{
			if (!gui)
			{
				UnityEngine.GameObject go = new UnityEngine.GameObject("FPS Display", new System.Type[] { typeof(UnityEngine.GUIText) } );
				// HideAndDontSave keeps the object out of the hierarchy and scene saves, so
				// OnDisable removes it with DestroyImmediate.
				go.hideFlags = UnityEngine.HideFlags.HideAndDontSave;
				go.transform.position = new UnityEngine.Vector3(0,0,0);
				gui = go.GetComponent<UnityEngine.GUIText>();
				gui.pixelOffset = new UnityEngine.Vector2( 5, 55 );
			}
			// For example, 120 frames over 2.0 seconds gives 60 FPS and 16.7 ms.
			float fps = (float) (frames / (timeNow - lastInterval));
			// Max keeps the division finite if fps is zero.
			float ms = 1000f / UnityEngine.Mathf.Max( fps, 0.00001f );
			gui.text = ms.ToString("f1") + "ms " + fps.ToString("f2") + "FPS";
			frames = 0;
			lastInterval = timeNow;
		}
    }
}
