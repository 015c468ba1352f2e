/*
 * Runs one lander level: Start finds pads, lights, cameras and HUD labels by scene name, reads
 * settings from theOracle, loads this level's best records from PlayerPrefs and resets the run
 * counters. Landing progress in the landed flags is turned into a target pad by SetNextPad, and
 * the compass ring polls that target every half second. Static fields share landing, pause,
 * autopilot, key and fuel state through the class rather than an instance. PauseTime and
 * UnPauseTime slow and restore game time, and GotoNextLevel steps theOracle through a fixed level
 * cycle before loading it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using Random = UnityEngine.Random;

[System.Serializable]
public partial class LanderMain : MonoBehaviour
{
	public float thrustPower = 1000;
	public float thrust;

	/// <summary>
	/// Static, so these flags are shared through the class and keep their values across scene
	/// loads.
	/// </summary>
	[NonSerialized]
	public static bool landedFL;
	[NonSerialized]
	public static bool landedFR;
	[NonSerialized]
	public static bool landedBL;
	[NonSerialized]
	public static bool landedBR;
	[NonSerialized]
	public static GameObject whichPad;
	
	/// <summary>
	/// Pads and their lights are found by scene name in Start; landed1 to landed3 drive SetNextPad.
	/// </summary>
	private GameObject pad1;
	private bool landed1;
	private GameObject pad2;
	private bool landed2;
	private GameObject pad3;
	private bool landed3;
	private GameObject padFinal;

	private GameObject landedLight1;
	private GameObject landedLight2;
	private GameObject landedLight3;
	private GameObject landedLightFinal;
	
	/// <summary>
	/// Target chosen by SetNextPad and read by SetCompassRingColor; null until Start runs.
	/// </summary>
	private GameObject nextPad;
	private bool finalUnlocked;
	private bool aWinnerIsYou;
 

	public ParticleEmitter thrusterLeft;
	public ParticleEmitter thrusterRight;
	public Material greenLight;
	public Material redLight;

	[NonSerialized]
	public static bool gamePaused;
	public bool trailsOn;
	public float gameTimer;//for each level
	public string gameTimerString;
	public float finishTime;
	public float bestTime;
	public string bestTimeString;
	public string velocityString;
	
	public string hudV = "V: ";
	public string hudT = "T: ";

	public string hudAuto = "x";
	
	[NonSerialized]
	public static bool autoPilot = true;
	[NonSerialized]
	public static int numKeysPressed;
	public float bestKeysPressed;
	public float finishKeysPressed;

	[NonSerialized]
	public static float currentFuel;
	public float bestFuel;
	public float finishFuel;
	public float slowFactor = 20;
	public float newTimeScale;
	public AudioClip[] padLandSounds;
	public AudioClip[] restartSounds;
	public AudioClip[] station1Sounds;
	public AudioClip[] station2Sounds;
	public AudioClip[] station3Sounds;
	public AudioClip[] finishedSounds;
	public AudioClip[] bestSounds;
	public RaycastHit altHit;
	public bool hideHud;
	public bool pauseMenu;
	private GameObject camMainObject;
	private GameObject camOculusObject;
	private GameObject vrController;
	public float deltaTime;
	public float fps;

	public string currentSave;
	public float aboveTerrain;
	public float lineOffset;
	public float lineOffsetHit;
	public GameObject guiBackground;
	public GameObject guiDirLED;
	public string hudFinishTime;
	public GameObject fireworksPrefab;
	private UILabel hudTime;
	private UILabel hudBest;
	private GameObject bestHudObject;
	public GameObject indicatorLight1;
	public GameObject indicatorLight2;
	public GameObject indicatorLight3;
	public GameObject indicatorLightFinal;
	public GameObject hardModeObject;
	public Material materialIndicatorRed;
	public Material materialIndicatorYellow;
	public Material materialIndicatorGreen;
	public GameObject compassObject;
	public GameObject compassRingObject;
	private bool compassRingOn;
	public Material materialCompassRingOn;
	public Material materialCompassRingOff;

	private GameObject pauseMenuObject;
	public Material materialMenuOn;
	public Material materialMenuOff;
	/// <summary>
	/// Material the active menu item had before it was highlighted, put back when another item is
	/// activated.
	/// </summary>
	private object lastMaterial;
	public GameObject menuMain;
	public GameObject menuRestart;
	private GameObject activeMenuObject;

	public GameObject musicPauseObject;
	public GameObject musicPlayObject;
	public GameObject musicNextObject;
	public GameObject nextLevelObject;
	public GameObject musicLabelObject;
	private GameObject oculusCursor;

	public AudioClip sndTap;
	public AudioClip sndMenuSelect;
	
	public virtual void Start (){

		// Without an object named theOracle the game loads scene index 0, but the rest of Start
		// still runs this frame.
		if(!GameObject.Find("theOracle"))
			Application.LoadLevel(0);
		
		hudTime = (UILabel)GameObject.Find("TimeValue").GetComponent(typeof(UILabel));
		hudBest = (UILabel)GameObject.Find("BestValue").GetComponent(typeof(UILabel));
		
		pad1 = GameObject.Find("Pad - Pad 1");
		pad2 = GameObject.Find("Pad - Pad 2");
		pad3 = GameObject.Find("Pad - Pad 3");
		padFinal = GameObject.Find("Pad - Pad Final");

		landedLight1 = GameObject.Find("pad-lights 1");
		landedLight2 = GameObject.Find("pad-lights 2");
		landedLight3 = GameObject.Find("pad-lights 3");
		landedLightFinal = GameObject.Find("pad-lights final");

		camMainObject = GameObject.Find("Main Camera");
		camOculusObject = GameObject.Find("CameraRight");
		vrController = GameObject.Find("OVRCameraController");
		
		bestHudObject = GameObject.Find("UI Root - Best");
		
		oculusCursor = GameObject.Find("OculusCursor");
		pauseMenuObject = GameObject.Find("Pasue Menu - wrap");
		
		// The two checks are complementary, so exactly one music button shows as selected; music
		// is stopped only when the saved preference says paused.
		if(theOracle.prefsMusicPaused){
			musicPauseObject.renderer.material = materialMenuOn;
			musicPlayObject.renderer.material = materialMenuOff;
			SoundManager.StopMusic();
		}
		if(!theOracle.prefsMusicPaused){
			musicPlayObject.renderer.material = materialMenuOn;
			musicPauseObject.renderer.material = materialMenuOff;
		}
		
		// Key prefix for this level's records, e.g. level ID 3 gives level-3 and the key
		// level-3-BestTime.
		currentSave = RuntimeServices.op_Addition("level-", theOracle.currentLevelID.ToString());
		
		if(theOracle.prefsOculusMode) OculusOn();
		else OculusOff();

		if(theOracle.prefsAutoPilot)
			hardModeObject.active = false;
		else
			hardModeObject.active = true;
		
		// Missing records fall back to 999, or 99 for fuel, instead of zero.
		if(PlayerPrefs.HasKey(RuntimeServices.op_Addition(currentSave, "-BestTime")))
			bestTime = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(currentSave, "-BestTime"));
		else
			bestTime = 999;

		if(PlayerPrefs.HasKey(RuntimeServices.op_Addition(currentSave, "-BestKeys")))
			bestKeysPressed = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(currentSave, "-BestKeys"));
		else
			bestKeysPressed = 999;
		
		if(PlayerPrefs.HasKey(RuntimeServices.op_Addition(currentSave, "-BestFuel")))
			bestFuel = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(currentSave, "-BestFuel"));
		else
			bestFuel = 99;
		
		slowFactor = 20f;
		
		// Taken from the time scale at Start, so with a scale of 1 the slowed scale is 1/20 =
		// 0.05.
		newTimeScale = Time.timeScale / slowFactor;
		
		pauseMenu = false;
		gamePaused = false;
		gameTimer = 0;
		numKeysPressed = 0;
		currentFuel = 0;

		// Must run before the compass polling starts, since SetCompassRingColor reads nextPad.
		SetNextPad();

		InvokeRepeating("SetCompassRingColor",0.3f,0.5f);
		
		if(GameObject.Find("theOracle"))
			autoPilot = theOracle.prefsAutoPilot;
		else
			autoPilot = true;
		
		// Autopilot gets less angular drag (20 against 24); linear drag is the same in both modes.
		if(autoPilot == true){
			rigidbody.angularDrag = 20;
			rigidbody.drag = 0.3f;
		}
		else{
			rigidbody.angularDrag = 24;
			rigidbody.drag = 0.3f;
		}
		
		// The # format rounds to a whole number, e.g. 41.6 shows 42, and 0 would show as an empty
		// string.
		hudBest.text = bestTime.ToString("#");
		
		//Hide the best time HUD after two seconds
		Invoke("TurnOffBestHUD",2);
		
		// Overrides both the field initializer and any Inspector value.
		thrustPower = 1200;

		oculusCursor.SetActive(false);
	}
	public virtual void reloadLevel (){
		Application.LoadLevel(theOracle.currentLevelID);
	}
	/// <summary>
	/// Must be started as a coroutine; the temporary object is destroyed once the clip's length has
	/// passed.
	/// </summary>
	public virtual System.Collections.IEnumerator PlayAudioClip (AudioClip clip, Vector3 position, float volume, float delay){
		yield return new WaitForSeconds(delay);
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
		source.clip = clip;
		source.volume = volume;
		
		source.Play();
		Destroy(go, clip.length);
	}

	public virtual void SetNextPad (){
		// Checks run from pad 3 down to pad 1 and the last match wins, so the lowest unlanded pad
		// is the target; e.g. pad 1 landed with pads 2 and 3 not gives pad 2. The final pad is
		// chosen only when all three are landed.
		nextPad = padFinal;
		
		if(!landed3)
			nextPad = pad3;
		
		if(!landed2)
			nextPad = pad2;
		
		if(!landed1)
			nextPad = pad1;
	}
	public virtual void SetCompassRingColor (){
		
		//horizontal distance to the next pad, ignoring height
		Vector3 currentPosition = new Vector3(transform.position.x,nextPad.transform.position.y,transform.position.z);
		float nextPadDistance = Vector3.Distance(nextPad.transform.position,currentPosition);
		
		// Within 4 units horizontally the ring turns on; the flag keeps the material from being
		// reassigned on every poll.
		if(nextPadDistance < 4){
			if(!compassRingOn){
				compassRingObject.renderer.material = materialCompassRingOn;
				compassRingOn = true;
			}
		}
		else {
			if(compassRingOn){
				compassRingObject.renderer.material = materialCompassRingOff;
				compassRingOn = false;
			}
		}
	}
	
	public virtual void ActivateMenuObject (GameObject whichObject){
		
		// Restores the previous item before saving the new one's material, so only one item shows
		// materialMenuOn at a time.
		if(activeMenuObject)
			activeMenuObject.renderer.material = (Material)lastMaterial;
		
		lastMaterial = whichObject.renderer.material;
		
		whichObject.renderer.material = materialMenuOn;
		
		audio.clip = sndTap;
		audio.pitch = Random.Range(0.95f,1.05f);
		audio.volume = Random.Range(0.7f,0.8f);
		audio.Play();
		
		activeMenuObject = whichObject;
		
	}
	public virtual void PauseTime (){
		// PauseTime and UnPauseTime must alternate: fixedDeltaTime 0.02 becomes 0.001 and back to
		// 0.02, while two PauseTime calls in a row would divide twice.
		Time.timeScale = newTimeScale;
		Time.fixedDeltaTime = Time.fixedDeltaTime/slowFactor;
		Time.maximumDeltaTime = Time.maximumDeltaTime/slowFactor;
	}	
	public virtual void UnPauseTime (){
		// Sets a scale of 1, not whatever scale held before PauseTime.
		Time.timeScale = 1;
		Time.fixedDeltaTime = Time.fixedDeltaTime*slowFactor;
		Time.maximumDeltaTime = Time.maximumDeltaTime*slowFactor;
	}
	public virtual void TurnOffBestHUD (){
		bestHudObject.active = false;
	}
	public virtual void TurnOnBestHUD (){
		bestHudObject.active = true;
	}
	public virtual void GotoNextLevel (){
		// Levels cycle 2, 5, 3, 4, 6, 7 and back to 2; any other ID is left unchanged, so the same
		// level reloads.
		if(theOracle.currentLevelID == 2){
			theOracle.currentLevelID = 5;
			theOracle.currentLevelName = "InstaWorld";
		}
		else if(theOracle.currentLevelID == 5){
			theOracle.currentLevelID = 3;
			theOracle.currentLevelName = "Fleuron";
		}
		else if(theOracle.currentLevelID == 3){
			theOracle.currentLevelID = 4;
			theOracle.currentLevelName = "LaMancha Ridge";
		}
		else if(theOracle.currentLevelID == 4){
			theOracle.currentLevelID = 6;
			theOracle.currentLevelName = "Rococo Arch";
		}
		else if(theOracle.currentLevelID == 6){
			theOracle.currentLevelID = 7;
			theOracle.currentLevelName = "DodecaVoid";
		}
		else if(theOracle.currentLevelID == 7){
			theOracle.currentLevelID = 2;
			theOracle.currentLevelName = "Baby Steps";
		}
		
		//destroy menus to remove isntances that no longer work when levels are switched
		Destroy(menuMain);
		Destroy(menuRestart);
		
		Destroy(musicPlayObject);
		Destroy(musicPauseObject);
		Destroy(musicNextObject);
		Destroy(musicLabelObject);
		
		// Multiplies the step sizes back up, so this expects PauseTime to have run first.
		UnPauseTime();
		
		Application.LoadLevel(theOracle.currentLevelID);
	}
}
