/// <summary>
/// Destroys its own GameObject destroyTime seconds after Start, five by default.
/// </summary>
public class destroyThisTimed : UnityEngine.MonoBehaviour {
    public float destroyTime = 5;
    
    public void Start () {
        UnityEngine.Object.Destroy(this.gameObject,destroyTime);
    }

    public void Update () {
    }
}
