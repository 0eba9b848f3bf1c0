/*
 * Runs one zombie as a timer-driven random state machine over integer states. Start spawns a
 * random model from createThis as a child of this object. Each Update counts down stateChangerCD,
 * and when it expires it rolls the next state from odds that depend on the current one. Then,
 * every frame, the current state chooses the clip to cross-fade on the child and the speed along
 * local z. OnTriggerEnter sets the state directly on barrier or explosion contact, often with a
 * tiny cooldown so the next Update acts on it at once.
 */
using UnityEngine;

[System.Serializable]
public class ZombieBasicBehavior : MonoBehaviour {
    /// <summary>
    /// State codes: 0 idle, 1 shamble, 2 walk, 3 fall on face, 4 start crawl, 5 crawl, 6 stand up,
    /// 7 dying, 8 and 9 hit, 10 and 11 attack, 12 run.
    /// </summary>
    public int zombieState ;
    /// <summary>
    /// Holds the rolled state until it is copied into zombieState at the end of the timer block; a
    /// roll that matches no range leaves whatever value it last held.
    /// </summary>
    public int newZombieState ;
    /// <summary>
    /// Seconds until the next roll; the roll fires once it drops below zero.
    /// </summary>
    public float stateChangerCD ;
    /// <summary>
    /// Reused both as the prefab index in Start and as the 0 to 100 roll in Update.
    /// </summary>
    public float rndNr ;
    public BoxCollider myBoxCollider ;
    public GameObject blood ;
    public int HP ;
    /// <summary>
    /// Seconds left during which an explosion hit on a zombie with HP above 1 costs no HP.
    /// </summary>
    public float HPCD ;
    public GameObject Zombie ;
    /// <summary>
    /// Must hold at least one prefab: with an empty array the computed index is still 0 and the
    /// access throws.
    /// </summary>
    public GameObject[] createThis ;
    public ZombieBasicBehavior() {
        this.HP = 3;
    }
    public virtual void  Start (){
        this.stateChangerCD = 3;
        this.zombieState = 2;
        // Maps Random.value in [0,1] to an index 0..Length-1, e.g. Length 3, value 0.5: ceil(1.5)
        // = 2, minus 1 gives 1; value 0 is lifted to 1 by Max, so it gives 0.
        this.rndNr = Mathf.Max(1, Mathf.Ceil(UnityEngine.Random.value * this.createThis.Length));
        this.rndNr -= 1;
        this.Zombie = (UnityEngine.Object.Instantiate(this.createThis[(int)this.rndNr], this.transform.position, this.transform.rotation) as GameObject) ;
        // Parenting makes the Translate calls on this object carry the model along, while
        // animations are played on the child's Animation component.
        this.Zombie.transform.parent = this.transform;
    }
    public virtual void  Update (){
        // Counts down only while positive, so HPCD stops at or just below zero.
        if(this.HPCD > 0){
            this.HPCD -= Time.deltaTime;
        }
        this.stateChangerCD -= Time.deltaTime;
        if(this.stateChangerCD < 0){
            // Reset to 1.5 to 2.5 s before the branches run, so a branch that sets its own
            // cooldown overrides it.
            this.stateChangerCD = 1.5f + UnityEngine.Random.value;
            if(this.zombieState == 0 /*Zombie is idle*/) {
                //Randomize zombie state
                this.rndNr = UnityEngine.Random.value * 100;
                // From idle: below 20 idle, 20 to 30 shamble, above 30 to 60 walk, above 60 run,
                // about 20/10/30/40 percent.
                if(this.rndNr <  20 ){
                    this.newZombieState = 0; //Idle
                }
                if(this.rndNr >= 20  &&  this.rndNr <= 30 ){
                    this.newZombieState = 1; //Shamble
                }
                if(this.rndNr <= 60  &&  this.rndNr > 30 ){
                    this.newZombieState = 2; //Walk
                }
                if(this.rndNr <= 100  &&  this.rndNr > 60 ){
                    this.newZombieState = 12; //Run
                }
            }
            if(this.zombieState == 1 /*Zombie is shambling*/) {
                //Randomize zombie state
                this.rndNr = UnityEngine.Random.value * 100;
                // From shamble: below 20 idle, 20 to 75 shamble, above 75 to 80 run, above 80 to
                // 90 walk, above 90 fall to state 3.
                if(this.rndNr <  20 ){
                    this.newZombieState = 0; //Idle
                }
                if(this.rndNr >= 20  &&  this.rndNr <= 75 ){
                    this.newZombieState = 1; //Shamble
                }
                if(this.rndNr <= 90  &&  this.rndNr > 80 ){
                    this.newZombieState = 2; //walk
                }
                if(this.rndNr <= 100  &&  this.rndNr > 90 ){
                    this.newZombieState = 3; //start to crawl
                }
                if(this.rndNr <= 80  &&  this.rndNr > 75 ){
                    this.newZombieState = 12; //Run
                }
            }
            if(this.zombieState == 12 /*Zombie is running*/) {
                //Randomize zombie state
                this.rndNr = UnityEngine.Random.value * 100;
                // A roll of exactly 0 fails every range here, so newZombieState keeps its last
                // value.
                if(this.rndNr <= 20  &&  this.rndNr > 0 ){
                    this.newZombieState = 2; //Walk
                }
                if(this.rndNr <= 75  &&  this.rndNr > 20 ){
                    this.newZombieState = 12; //Run
                }
                if(this.rndNr <= 100  &&  this.rndNr > 75 ){
                    this.newZombieState = 3; //start to crawl
                    // A short 0.5 s cooldown makes the fall advance quickly to the crawl start.
                    this.stateChangerCD = 0.5f;
                }
            }
            if(this.zombieState == 2 /*Zombie is walking*/) {
                //Randomize zombie state
                this.rndNr = UnityEngine.Random.value * 100;
                // From walk: below 20 idle, 20 to 60 shamble, above 60 to 80 walk, above 80 to 90
                // run, above 90 fall.
                if(this.rndNr <  20 ){
                    this.newZombieState = 0; //Idle
                }
                if(this.rndNr >= 20  &&  this.rndNr <= 60 ){
                    this.newZombieState = 1; //Shamble
                }
                if(this.rndNr <= 80  &&  this.rndNr > 60 ){
                    this.newZombieState = 2; //Walk
                }
                if(this.rndNr <= 90  &&  this.rndNr > 80 ){
                    this.newZombieState = 12; //Run
                }
                if(this.rndNr <= 100  &&  this.rndNr > 90 ){
                    this.newZombieState = 3; //Start to crawl
                    this.stateChangerCD = 0.5f;
                }
            }
            if(this.zombieState == 3 /*Zombie is falling on his face*/) {
                // States 3 and 4 form a fixed chain: fall, then begin crawling, each held 0.5 s or
                // the new roll time.
                this.newZombieState = 4; //Start to crawl
                this.stateChangerCD = 0.5f;
            }
            if(this.zombieState == 4 /*Zombie is starting to crawl*/) {
                //Randomize zombie state
                this.rndNr = UnityEngine.Random.value * 100;
                // Even odds between crawling on and standing up; standing up is held 1 s and then
                // always returns to idle.
                if(this.rndNr <= 50  &&  this.rndNr >= 0 ){
                    this.newZombieState = 5; //Crawling
                }
                if(this.rndNr <= 100  &&  this.rndNr > 50 ){
                    this.newZombieState = 6; //Stand up
                    this.stateChangerCD = 1;
                }
            }
            if(this.zombieState == 5 /*Zombie is crawling*/) {
                //Randomize zombie state
                this.rndNr = UnityEngine.Random.value * 100;
                // A crawler keeps crawling 90 percent of the time, so crawling tends to last
                // several rolls.
                if(this.rndNr <= 90  &&  this.rndNr >= 0 ){
                    this.newZombieState = 5; //Crawling
                }
                if(this.rndNr <= 100  &&  this.rndNr > 90 ){
                    this.newZombieState = 6; //Stand up
                    this.stateChangerCD = 1;
                }
            }
            if(this.zombieState == 6 /*Zombie stands up*/) {
                this.newZombieState = 0; //Idle
            }
            if(this.zombieState == 7 /*Zombie is dying*/) {
                this.newZombieState = 7; //Just one dying state
                // Shrinking the collider to zero size stops the body from causing further trigger
                // contacts while the death clip plays.
                this.myBoxCollider.size = new Vector3(0, 0, 0);
                UnityEngine.Object.Destroy(this.gameObject, 1.3f);
                // A 10 s cooldown is longer than the 1.3 s delay before destruction, so this
                // branch runs once.
                this.stateChangerCD = 10;
            }
            if(this.zombieState == 8 /*hit1*/) {
                this.newZombieState = 0; //Idle
            }
            if(this.zombieState == 9 /*hit2*/) {
                this.newZombieState = 0; //Idle
            }
            if(this.zombieState == 10 /*attack1*/) {
                // ceil(value*2)+9 gives 10 for value up to 0.5 and 11 above, so attacks alternate
                // at random every 0.5 s; value exactly 0 gives 9, a hit state that returns to
                // idle.
                this.newZombieState = (int)(Mathf.Ceil(UnityEngine.Random.value * 2) + 9);
                this.stateChangerCD = 0.5f;
            }
            if(this.zombieState == 11 /*attack2*/) {
                this.newZombieState = (int)(Mathf.Ceil(UnityEngine.Random.value * 2) + 9);
                this.stateChangerCD = 0.5f;
            }
            // Commit point: states set only through newZombieState take effect here, once per
            // expired timer.
            this.zombieState = this.newZombieState;
        }
        // The IsPlaying check keeps the cross-fade from restarting the clip every frame while the
        // state holds.
        if(this.zombieState == 0 /*Zombie is idle*/ && !this.Zombie.GetComponent<Animation>().IsPlaying("idle")) {
            this.Zombie.GetComponent<Animation>().CrossFade("idle", 0.3f);
        }
        if(this.zombieState == 1 /*Zombie is shambling*/) {
            // Moves 1 unit per second along this object's local forward axis; walk and crawl use
            // the same speed.
            this.transform.Translate(0, 0, 1 * Time.deltaTime);
            if(!this.Zombie.GetComponent<Animation>().IsPlaying("shamble")) {
                this.Zombie.GetComponent<Animation>().CrossFade("shamble", 0.3f);
            }
        }
        if(this.zombieState == 2 /*Zombie is walking*/) {
            this.transform.Translate(0, 0, 1 * Time.deltaTime);
            if(!this.Zombie.GetComponent<Animation>().IsPlaying("walk")) {
                this.Zombie.GetComponent<Animation>().CrossFade("walk", 0.3f);
            }
        }
        if(this.zombieState == 3 /*Zombie is falling on his face*/ && !this.Zombie.GetComponent<Animation>().IsPlaying("fallToFace")) {
            this.Zombie.GetComponent<Animation>().CrossFade("fallToFace", 0.1f);
        }
        if(this.zombieState == 4 /*Zombie is starting to crawl*/ && !this.Zombie.GetComponent<Animation>().IsPlaying("beginToCrawl")) {
            this.Zombie.GetComponent<Animation>().CrossFade("beginToCrawl", 0.1f);
        }
        if(this.zombieState == 5) {
            this.transform.Translate(0, 0, 1 * Time.deltaTime);
            if(!this.Zombie.GetComponent<Animation>().IsPlaying("crawl")) {
                this.Zombie.GetComponent<Animation>().CrossFade("crawl", 0.1f);
            }
        }
        if(this.zombieState == 6 /*Zombie is standing up*/ && !this.Zombie.GetComponent<Animation>().IsPlaying("standUp")) {
            this.Zombie.GetComponent<Animation>().CrossFade("standUp", 0.1f);
        }
        if(this.zombieState == 7 /*Zombie is dying*/ && !this.Zombie.GetComponent<Animation>().IsPlaying("fallBack")) {
            this.Zombie.GetComponent<Animation>().CrossFade("fallBack", 0.1f);
        }
        if(this.zombieState == 8 /*hit1*/ && !this.Zombie.GetComponent<Animation>().IsPlaying("hit1")) {
            this.Zombie.GetComponent<Animation>().CrossFade("hit1", 0.1f);
        }
        if(this.zombieState == 9 /*hit2*/ && !this.Zombie.GetComponent<Animation>().IsPlaying("hit2")) {
            this.Zombie.GetComponent<Animation>().CrossFade("hit2", 0.1f);
        }
        if(this.zombieState == 10 /*attack1*/ && !this.Zombie.GetComponent<Animation>().IsPlaying("attack1")) {
            this.Zombie.GetComponent<Animation>().CrossFade("attack1", 0.1f);
        }
        if(this.zombieState == 11 /*attack2*/ && !this.Zombie.GetComponent<Animation>().IsPlaying("attack2")) {
            this.Zombie.GetComponent<Animation>().CrossFade("attack2", 0.1f);
        }
        if(this.zombieState == 12 /*Zombie is running*/) {
            // Running moves three times as fast as walking, 3 units per second.
            this.transform.Translate(0, 0, 3 * Time.deltaTime);
            if(!this.Zombie.GetComponent<Animation>().IsPlaying("run")) {
                this.Zombie.GetComponent<Animation>().CrossFade("run", 0.3f);
            }
        }
    }
    public virtual void  OnTriggerEnter ( Collider other  ){
        // Length of the no-damage window started by a counted hit.
        float cdHit = 0.7f;
        // Excluding state 10 stops repeated barrier contacts from resetting an ongoing attack;
        // from state 11 it does reset to 10.
        if(other.tag == "barrier" &&  this.zombieState != 10 /*attack1*/) {
            UnityEngine.Debug.Log("Barrier found");
            this.zombieState = 10; //attack1
            // A 0.01 s cooldown makes the next Update roll from the attack state almost at once,
            // starting the attack cycle.
            this.stateChangerCD = 0.01f;
        }
        if(other.tag == "explo") {
            // Blood spawns on every explosion contact, even when the hit costs no HP.
            UnityEngine.Object.Instantiate(this.blood, this.transform.position, this.transform.rotation);
            // The last hit point is not guarded by HPCD, so a hit at HP 1 starts dying even during
            // the cooldown.
            if(this.HP == 1) {
                this.zombieState = 7; //die
                this.stateChangerCD = 0.01f;
            }
            // 7 + ceil(value*2) gives 8 for value up to 0.5 and 9 above; value 0 gives 7. From HP
            // 3, two counted hits at least 0.7 s apart bring HP to 1, and the next hit kills.
            if(this.HP > 1 &&  this.HPCD <= 0) {
                // Holds the hit state 0.7 s before the roll sends it back to idle.
                this.stateChangerCD = 0.7f;
                // 7 or 8 or 9, chosen random
                this.zombieState = (int)(7 + Mathf.Ceil(UnityEngine.Random.value * 2));
                this.HPCD = cdHit;
                this.HP--;
            }
        }
    }
}
