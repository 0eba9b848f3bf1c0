/*
 * Drives a weapon preview from on-screen buttons that play named clips on the target's Animation
 * component and change this camera's field of view. Coroutines chain clips with WaitForSeconds
 * delays. The flags drawed, playerview and zoomIn record the current toggle states, and zoomStart
 * and unZoom make Update ramp the field of view one degree per frame. switchview swaps which named
 * scene objects render.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SG_preview : MonoBehaviour {
	
	public AnimationClip[] pumplist = null;
	public GameObject target=null;
	int pumpnumber;  
	/// <summary>
	/// True while the weapon is drawn; drawholster flips it.
	/// </summary>
	bool drawed = true;
	/// <summary>
	/// True while the first-person models show; both aim routines do nothing when it is false.
	/// </summary>
	bool playerview = true;
	/// <summary>
	/// True when the next aim action should zoom in.
	/// </summary>
	bool zoomIn = true;
	bool zoomStart;
	bool unZoom;
	
	public void Update(){
	
	   // From 50 the field of view steps down one degree per frame and stops at 30 after 20
	   // frames.
	   if(zoomStart) {
	   GetComponent<Camera>().fieldOfView -= 1;
	   if(GetComponent<Camera>().fieldOfView < 31)
	   zoomStart = false;
	   }
	   // From 30 it steps up one degree per frame and stops at 50, the first value above 49.1,
	   // after 20 frames.
	   if(unZoom) {
	   GetComponent<Camera>().fieldOfView += 1;
	   if(GetComponent<Camera>().fieldOfView > 49.1f)
	   unZoom = false;
	   }
	}
	
		/// <summary>
		/// Each button press starts its coroutine or calls its method once.
		/// </summary>
		public void OnGUI () {
        if (GUI.Button(new Rect(10,10,120,25), "random fire (3)")) StartCoroutine(fire());
        	if (GUI.Button(new Rect(140,10,70,25), "reload")) reload();
        	if (GUI.Button(new Rect(220,10,115,25), "draw/holster ")) StartCoroutine(drawholster());
       		if (GUI.Button(new Rect(345,10,30,25), "run ")) run();
       		if (GUI.Button(new Rect(385,10,110,25), "Aim in & out")) StartCoroutine(aimInOut());
       		if (GUI.Button(new Rect(505,10,80,25), "Aim shot")) StartCoroutine(aimshot());
       		if (GUI.Button(new Rect(595,10,130,25), "player/world model")) switchview();
   		 }
   
   
   public IEnumerator fire() {
   	
       // Sets the field of view straight to 50, the same value the unZoom ramp ends at.
       GetComponent<Camera>().fieldOfView = 50f;
       target.GetComponent<Animation>().Play("fire");
       // The fire clip plays for 0.4 seconds before idle takes over.
       yield return new WaitForSeconds(0.4f);
       target.GetComponent<Animation>().Play("idle");
  }

public void reload() {
       GetComponent<Camera>().fieldOfView = 50f;
       target.GetComponent<Animation>().Play("reloadStart");
       // Blends from reloadStart into the looping reloadCycle over 0.65 seconds.
       target.GetComponent<Animation>().CrossFade("reloadCycle",0.65f);
  }

public void run() {
       GetComponent<Camera>().fieldOfView = 50f;
       target.GetComponent<Animation>().Play("runStart");
       target.GetComponent<Animation>().CrossFade("running",0.5f);
  }
  
  public IEnumerator aimInOut() {
  	
       if(zoomIn && playerview) {
       target.GetComponent<Animation>().Play("aimIn");
       // zoomIn flips before the wait, so a second click during the 0.5 seconds takes the aim-out
       // branch.
       zoomIn = false;
       yield return new WaitForSeconds(0.5f);
       zoomStart = true; 
       GetComponent<Animation>().Play("camAimIn");
       
       }
       else if(zoomIn == false && playerview) {
	   target.GetComponent<Animation>().Play("aimOut");
       zoomIn = true;
       unZoom = true;
       GetComponent<Animation>().Play("camAimOut");
       }
  }
  
  
  
   public IEnumerator drawholster() {
       GetComponent<Camera>().fieldOfView = 50f;
       // Holster has no follow-up clip; draw returns to idle after 1.3 seconds.
       if(drawed) {
       target.GetComponent<Animation>().Play("holster");
       drawed = false;
       }
       else {
       target.GetComponent<Animation>().Play("draw");
       drawed = true;
       yield return new WaitForSeconds(1.3f);
       target.GetComponent<Animation>().Play("idle");
       }
  }

  public IEnumerator aimshot() {

	 // When already aimed it fires at once; otherwise it repeats the aim-in sequence and fires
	 // 1.25 seconds after the click.
	 if(zoomIn == false && playerview) {
	   target.GetComponent<Animation>().Play("aimFire");
	   target.GetComponent<Animation>().CrossFade("aimPump",0.2f);
       
       }
       
       else if(zoomIn && playerview) {
       target.GetComponent<Animation>().Play("aimIn");
       zoomIn = false;
       yield return new WaitForSeconds(0.5f);
       zoomStart = true; 
       GetComponent<Animation>().Play("camAimIn");
       yield return new WaitForSeconds(0.75f);
       target.GetComponent<Animation>().Play("aimFire");
	   target.GetComponent<Animation>().CrossFade("aimPump",0.2f);
       }
    }
 /// <summary>
 /// Looks the objects up by name on every call, so each of the four must exist in the scene.
 /// </summary>
 public void switchview() {
   if(playerview) {
   
   GameObject.Find("SG_HP").GetComponent<Renderer>().enabled = true;
   GameObject.Find("hands").GetComponent<Renderer>().enabled = false;
   GameObject.Find("shell").GetComponent<Renderer>().enabled = false;
   GameObject.Find("SGmesh").GetComponent<Renderer>().enabled = false;
   playerview = false;
   }
   
   else {
   
   GameObject.Find("SG_HP").GetComponent<Renderer>().enabled = false;
   GameObject.Find("hands").GetComponent<Renderer>().enabled = true;
   GameObject.Find("shell").GetComponent<Renderer>().enabled = true;
   GameObject.Find("SGmesh").GetComponent<Renderer>().enabled = true;
   playerview = true;
   }
   
   }
   
}
