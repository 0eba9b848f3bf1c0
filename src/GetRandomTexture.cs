/// <summary>
/// On wake, puts one texture picked at random from the array onto this object's renderer material.
/// </summary>
public class GetRandomTexture : UnityEngine.MonoBehaviour {
    public UnityEngine.Texture[] textures;
    public float rndNr;

    public void Awake () {
		// Ceil of value times length gives 1 to Length, with Max lifting a zero roll to 1; for 4
		// textures, 0.3 gives 2, then index 1.
		this.rndNr = UnityEngine.Mathf.Max(1, UnityEngine.Mathf.Ceil(UnityEngine.Random.value * textures.Length));
		this.rndNr -= 1;
		GetComponent<UnityEngine.Renderer>().material.mainTexture = textures[(int)this.rndNr];
    }

    public void Update () {
    }
}
