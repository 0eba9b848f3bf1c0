/// <summary>
/// Each frame, rotates this object so its forward axis points at the target.
/// </summary>
[System.Serializable]
public class LookatTarget : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject lookatTarget;

    public void Update () {
		transform.LookAt(this.lookatTarget.transform);
    }
}
