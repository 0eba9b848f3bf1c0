/*
 * Spawns zombie prefabs picked at random from createThis near this object's position. A countdown
 * in Update spawns one prefab each time it expires, and pressing space spawns a burst of nine
 * copies of one randomly chosen prefab spread over an area ahead of the spawner.
 */
using UnityEngine;

[System.Serializable]
public class ZombieCreator : MonoBehaviour {
    /// <summary>
    /// Seconds until the next timed spawn; starts at 1 from the constructor, so the first spawn
    /// comes after about one second.
    /// </summary>
    public float CD ;
    /// <summary>
    /// Must hold at least one prefab: an empty array still yields index 0 and the access throws.
    /// </summary>
    public GameObject[] createThis ;
    public float rndNr ;
    public ZombieCreator() {
        this.CD = 1;
    }
    public virtual void  Update (){
        this.CD -= Time.deltaTime;
        if(this.CD < 0){
            // Same mapping of Random.value to an index 0..Length-1; e.g. Length 4, value 0.3:
            // ceil(1.2) = 2, minus 1 gives index 1.
            this.rndNr = Mathf.Max(1, Mathf.Ceil(UnityEngine.Random.value * this.createThis.Length));
            this.rndNr -= 1;
            // Offsets are added to world x, so spawns land 5 units either side of the spawner
            // regardless of its rotation, at unchanged y and z.
            UnityEngine.Object.Instantiate(this.createThis[(int)this.rndNr], new Vector3(this.transform.position.x - 5 + UnityEngine.Random.value * 10, this.transform.position.y, this.transform.position.z), this.transform.rotation) ;
            // After the first spawn the timer repeats every 0.2 s, giving about five spawns per
            // second.
            this.CD = 0.2f;
        }
        if(Input.GetKeyDown("space")) {
            // One index is rolled for the whole burst, so all nine spawns use the same prefab.
            this.rndNr = Mathf.Max(1, Mathf.Ceil(UnityEngine.Random.value * this.createThis.Length));
            this.rndNr -= 1;
            // Each copy gets its own x in [-5, 5] and a world z offset in [0, 13], so the burst
            // spreads over a 10 by 13 area.
            UnityEngine.Object.Instantiate(this.createThis[(int)this.rndNr], new Vector3(this.transform.position.x - 5 + UnityEngine.Random.value * 10, this.transform.position.y, this.transform.position.z + UnityEngine.Random.value * 13), this.transform.rotation) ;
            UnityEngine.Object.Instantiate(this.createThis[(int)this.rndNr], new Vector3(this.transform.position.x - 5 + UnityEngine.Random.value * 10, this.transform.position.y, this.transform.position.z + UnityEngine.Random.value * 13), this.transform.rotation) ;
            UnityEngine.Object.Instantiate(this.createThis[(int)this.rndNr], new Vector3(this.transform.position.x - 5 + UnityEngine.Random.value * 10, this.transform.position.y, this.transform.position.z + UnityEngine.Random.value * 13), this.transform.rotation) ;
            UnityEngine.Object.Instantiate(this.createThis[(int)this.rndNr], new Vector3(this.transform.position.x - 5 + UnityEngine.Random.value * 10, this.transform.position.y, this.transform.position.z + UnityEngine.Random.value * 13), this.transform.rotation) ;
            UnityEngine.Object.Instantiate(this.createThis[(int)this.rndNr], new Vector3(this.transform.position.x - 5 + UnityEngine.Random.value * 10, this.transform.position.y, this.transform.position.z + UnityEngine.Random.value * 13), this.transform.rotation) ;
            UnityEngine.Object.Instantiate(this.createThis[(int)this.rndNr], new Vector3(this.transform.position.x - 5 + UnityEngine.Random.value * 10, this.transform.position.y, this.transform.position.z + UnityEngine.Random.value * 13), this.transform.rotation) ;
            UnityEngine.Object.Instantiate(this.createThis[(int)this.rndNr], new Vector3(this.transform.position.x - 5 + UnityEngine.Random.value * 10, this.transform.position.y, this.transform.position.z + UnityEngine.Random.value * 13), this.transform.rotation) ;
            UnityEngine.Object.Instantiate(this.createThis[(int)this.rndNr], new Vector3(this.transform.position.x - 5 + UnityEngine.Random.value * 10, this.transform.position.y, this.transform.position.z + UnityEngine.Random.value * 13), this.transform.rotation) ;
            UnityEngine.Object.Instantiate(this.createThis[(int)this.rndNr], new Vector3(this.transform.position.x - 5 + UnityEngine.Random.value * 10, this.transform.position.y, this.transform.position.z + UnityEngine.Random.value * 13), this.transform.rotation) ;
        }
    }
}
