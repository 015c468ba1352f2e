/*
 * Runs one landing level. Start looks up scene objects by name and loads the saved best time and
 * fuel for the current level ID. For level IDs 24 and 20 it moves the pads to random markers, and
 * for ID 11 it builds terrain and places the pads itself. The landed1..landed3 flags decide,
 * through SetNextPad, which pad the compass ring tracks, and SetCompassRingColor checks that pad
 * every half second. Winner and GoodbyeCruelWorld both open the pause menu and slow time with
 * PauseTime. GotoNextLevel restores normal time before it loads the next scene. The static fields
 * are shared with other scripts and keep their values across scene loads, so Start resets
 * landerBroken and gamePaused.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LanderMain3 : MonoBehaviour
{
	/// <summary>
	/// Start sets this from theOracle.prefsAutoPilot, and it is the inverse of whether
	/// hardModeObject is shown.
	/// </summary>
	[NonSerialized]
	public static bool autoPilot = true;

	[NonSerialized]
	public static bool landedFL;

	[NonSerialized]
	public static bool landedFR;

	[NonSerialized]
	public static bool landedBL;

	[NonSerialized]
	public static bool landedBR;

	/// <summary>
	/// Winner reads this pad's position to place the best-time sound, so it must be assigned before
	/// Winner runs with newBestTime set.
	/// </summary>
	[NonSerialized]
	public static GameObject whichPad;

	/// <summary>
	/// Landing progress: each landedN flag pairs with padN, and SetNextPad turns the flags into the
	/// pad the compass points at.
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

	private GameObject nextPad;

	private bool finalUnlocked;

	private bool aWinnerIsYou;

	private bool pauseMenu;

	[NonSerialized]
	public static bool landerBroken;

	private bool gameOver;

	private bool gameEnding;

	private bool newBestTime;

	private bool newBestFuel;

	private GameObject tankBL;

	private GameObject tankBR;

	private GameObject tankFL;

	private GameObject tankFR;

	private GameObject thrusterForward;

	private GameObject thrusterBackward;

	private ParticleEmitter particlesBL;

	private ParticleEmitter particlesBR;

	private ParticleEmitter particlesFL;

	private ParticleEmitter particlesFR;

	private ParticleEmitter particlesRotateLeft;

	private ParticleEmitter particlesRotateRight;

	private bool thrustOnBL;

	private bool thrustOnBR;

	private bool thrustOnFL;

	private bool thrustOnFR;

	private bool thrustOnRotateLeft;

	private bool thrustOnRotateRight;

	private float thrustPowerSingle = 450f;

	private float thrustPowerForward = 400f;

	private float thrustPowerCorrect = 50f;

	private float thrustPowerRotate = 1200f;

	private float xboxUpPower = 1f;

	private float xboxLeftPower = 1f;

	private float xboxStrafeLeftPower = 1f;

	private float xboxStrafeRightPower = 1f;

	private bool autoLevel;

	private float angleX;

	private float angleZ;

	private bool keyForward;

	private bool keyBackward;

	private bool keyLeft;

	private bool keyRight;

	private bool keyThrust;

	private bool keyStrafeRight;

	private bool keyStrafeLeft;

	private float maxX;

	private float minX;

	private float maxZ;

	private float minZ;

	private bool keyHardFL;

	private bool keyHardFR;

	private bool keyHardBL;

	private bool keyHardBR;

	private bool keyHardRotateRight;

	private bool keyHardRotateLeft;

	private bool keyHardThrust;

	private float finishTime;

	private float finishFuel;

	/// <summary>
	/// These default to 999 and 99 when the level has no saved key, so the first finished run
	/// always has a stored value to compare against.
	/// </summary>
	private float bestTime;

	private float bestFuel;

	public GameObject fireworksPrefab;

	private GameObject padTextBestTime;

	private GameObject padTextYourTime;

	private GameObject padTextNewBestTime;

	private GameObject padTextBestFuel;

	private GameObject padTextYourFuel;

	private GameObject padTextNewBestFuel;

	private GameObject camMainObject;

	private GameObject camOculusObject;

	private GameObject vrController;

	private UILabel hudTime;

	private UILabel hudBest;

	private UILabel hudBestFuel;

	private UILabel hudFuel;

	private GameObject bestHudObject;

	private GameObject bestFuelHudObject;

	private GameObject targetTransporting;

	/// <summary>
	/// PlayerPrefs key prefix built in Start, for example "level-7" for level ID 7, which gives
	/// keys such as "level-7-BestTime".
	/// </summary>
	private string currentSave;

	private string hudFinishTime;

	private string hudFinishFuel;

	private string bestTimeString;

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
	/// Holds the highlighted menu item's own material from before it was lit, so ActivateMenuObject
	/// can put it back when the highlight moves on.
	/// </summary>
	private object lastMaterial;

	private GameObject menuMain;

	private GameObject menuRestart;

	private GameObject activeMenuObject;

	private GameObject musicPauseObject;

	private GameObject musicPlayObject;

	private GameObject musicNextObject;

	private GameObject nextLevelObject;

	private GameObject musicLabelObject;

	public AudioClip sndTap;

	public AudioClip sndMenuSelect;

	public AudioClip sndGoBoom;

	private GameObject oculusCursor;

	/// <summary>
	/// Each slow value is the normal value times the 0.05 time scale: 0.03 × 0.05 = 0.0015 and
	/// 0.3333333 × 0.05 ≈ 0.01666665. Physics therefore takes the same number of steps per second
	/// of game time while the game runs 20 times slower.
	/// </summary>
	private float normalTimeScale = 1f;

	private float slowTimeScale = 0.05f;

	private float normalFixedDelta = 0.03f;

	private float slowFixedDelta = 0.0015f;

	private float normalMaxDelta = 0.3333333f;

	private float slowMaxDelta = 0.01666665f;

	[NonSerialized]
	public static bool gamePaused;

	private float gameTimer;

	private Vector3 localTarget;

	private float targetAngle;

	private bool trailsOn;

	public AudioClip[] padLandSounds;

	public AudioClip[] restartSounds;

	public AudioClip[] station1Sounds;

	public AudioClip[] station2Sounds;

	public AudioClip[] station3Sounds;

	public AudioClip[] finishedSounds;

	public AudioClip[] bestSounds;

	public Material greenLight;

	public Material redLight;

	public GameObject landerFire;

	public GameObject landerBoom;

	private float fuelUsed;

	private int currentX;

	/// <summary>
	/// Menu items for selection by index; Start fills slots 1 to 6 and leaves slot 0 empty, so
	/// currentX counts from 1.
	/// </summary>
	private GameObject[] xObject;

	private float lastXTime;

	private int i;

	private bool launching;

	private bool xboxMode;

	private bool terrainDone;

	public virtual void Start()
	{
		// Without theOracle, which holds the level ID and preferences, it loads scene 0. There is
		// no return, so the rest of Start still runs in this frame.
		if (!GameObject.Find("theOracle"))
		{
			Application.LoadLevel(0);
		}
		tankBL = GameObject.Find("Lander v3 - Tank BL");
		tankBR = GameObject.Find("Lander v3 - Tank BR");
		tankFL = GameObject.Find("Lander v3 - Tank FL");
		tankFR = GameObject.Find("Lander v3 - Tank FR");
		thrusterForward = GameObject.Find("Lander v3 - Thruster forward");
		thrusterBackward = GameObject.Find("Lander v3 - Thruster backward");
		particlesBL = (ParticleEmitter)GameObject.Find("ThrustParticles BL").GetComponent(typeof(ParticleEmitter));
		particlesBR = (ParticleEmitter)GameObject.Find("ThrustParticles BR").GetComponent(typeof(ParticleEmitter));
		particlesFL = (ParticleEmitter)GameObject.Find("ThrustParticles FL").GetComponent(typeof(ParticleEmitter));
		particlesFR = (ParticleEmitter)GameObject.Find("ThrustParticles FR").GetComponent(typeof(ParticleEmitter));
		particlesRotateLeft = (ParticleEmitter)GameObject.Find("ThrustParticles RotateR").GetComponent(typeof(ParticleEmitter));
		particlesRotateRight = (ParticleEmitter)GameObject.Find("ThrustParticles RotateL").GetComponent(typeof(ParticleEmitter));
		hudTime = (UILabel)GameObject.Find("TimeValue").GetComponent(typeof(UILabel));
		hudBest = (UILabel)GameObject.Find("BestValue").GetComponent(typeof(UILabel));
		hudBestFuel = (UILabel)GameObject.Find("BestFuelValue").GetComponent(typeof(UILabel));
		hudFuel = (UILabel)GameObject.Find("FuelValue").GetComponent(typeof(UILabel));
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
		bestFuelHudObject = GameObject.Find("UI Root - BestFuel");
		oculusCursor = GameObject.Find("OculusCursor");
		pauseMenuObject = GameObject.Find("Pasue Menu - wrap");
		menuMain = GameObject.Find("Skin-MainMenu");
		menuRestart = GameObject.Find("Skin-Restart Level");
		musicPauseObject = GameObject.Find("skin-pause");
		musicPlayObject = GameObject.Find("skin-play");
		musicNextObject = GameObject.Find("skin-skip");
		nextLevelObject = GameObject.Find("skin-next level");
		musicLabelObject = GameObject.Find("skin-music");
		padTextBestTime = GameObject.Find("pad text - best time wrap");
		padTextYourTime = GameObject.Find("pad text - your time wrap");
		padTextYourFuel = GameObject.Find("pad text - your Fuel wrap");
		padTextNewBestTime = GameObject.Find("pad text - new best time");
		padTextNewBestFuel = GameObject.Find("pad text - new best Fuel");
		targetTransporting = GameObject.Find("targetTransporting");
		// GameObject.Find only returns active objects, so these are looked up while still active
		// and only then hidden.
		padTextYourTime.SetActive(false);
		padTextNewBestTime.SetActive(false);
		padTextYourFuel.SetActive(false);
		padTextNewBestFuel.SetActive(false);
		targetTransporting.SetActive(false);
		// Pad layout depends on the level: IDs 24 and 20 shuffle the pads onto tagged markers, and
		// ID 11 generates the whole terrain, which also sets pad positions.
		if (theOracle.currentLevelID == 24 || theOracle.currentLevelID == 20)
		{
			RandomPads();
		}
		if (theOracle.currentLevelID == 11)
		{
			terrainDone = false;
			ProcGenTerrain();
		}
		// The Boo runtime addition joins the prefix and the number into a string.
		currentSave = Boo.Lang.Runtime.RuntimeServices.op_Addition(
			"level-",
			theOracle.currentLevelID.ToString());
		// Two separate checks swap the pause and play button materials so the lit one matches the
		// saved music state.
		if (theOracle.prefsMusicPaused)
		{
			musicPauseObject.renderer.material = materialMenuOn;
			musicPlayObject.renderer.material = materialMenuOff;
			SoundManager.StopMusic();
		}
		if (!theOracle.prefsMusicPaused)
		{
			musicPlayObject.renderer.material = materialMenuOn;
			musicPauseObject.renderer.material = materialMenuOff;
		}
		// Both camera methods also write the oculusMode preference, so the saved value is written
		// again on every level start.
		if (theOracle.prefsOculusMode)
		{
			OculusOn();
		}
		if (!theOracle.prefsOculusMode)
		{
			OculusOff();
		}
		if (theOracle.prefsAutoPilot)
		{
			hardModeObject.active = false;
			autoPilot = true;
		}
		else
		{
			hardModeObject.active = true;
			autoPilot = false;
		}
		// Both saved keys are read only if present; otherwise the defaults described at the fields
		// are used.
		if (
			PlayerPrefs.HasKey(Boo.Lang.Runtime.RuntimeServices.op_Addition(currentSave, "-BestTime")))
		{
			bestTime =
				PlayerPrefs.GetFloat(Boo.Lang.Runtime.RuntimeServices.op_Addition(currentSave, "-BestTime"));
		}
		else
		{
			bestTime = 999f;
		}
		if (
			PlayerPrefs.HasKey(Boo.Lang.Runtime.RuntimeServices.op_Addition(currentSave, "-BestFuel")))
		{
			bestFuel =
				PlayerPrefs.GetFloat(Boo.Lang.Runtime.RuntimeServices.op_Addition(currentSave, "-BestFuel"));
		}
		else
		{
			bestFuel = 99f;
		}
		// Statics outlive a scene load, so a crash or pause from the previous level would carry
		// over without these resets.
		landerBroken = false;
		pauseMenu = false;
		gamePaused = false;
		gameTimer = 0f;
		fuelUsed = 0f;
		// All landed flags are false at this point, so SetNextPad selects pad1 (or the pads
		// already moved by RandomPads).
		SetNextPad();
		// The compass ring is polled rather than updated each frame: the first check comes after
		// 0.3 s, then one every 0.5 s.
		InvokeRepeating("SetCompassRingColor", 0.3f, 0.5f);
		// "#" shows the best time rounded to whole units (999 shows as "999"), and "#.0" shows
		// fuel with one decimal (99 shows as "99.0").
		hudBest.text = bestTime.ToString("#");
		hudBestFuel.text = bestFuel.ToString("#.0");
		Invoke("TurnOffBestHUD", 2);
		oculusCursor.SetActive(false);
		// Seven slots so that indices 1 to 6 line up with the menu items. Starting currentX at 1
		// highlights menuMain, and ActivateMenuObject plays the tap sound for it.
		xObject = new GameObject[7];
		xObject[1] = menuMain;
		xObject[2] = nextLevelObject;
		xObject[3] = menuRestart;
		xObject[4] = musicPauseObject;
		xObject[5] = musicPlayObject;
		xObject[6] = musicNextObject;
		currentX = 1;
		ActivateMenuObject(xObject[currentX]);
		lastXTime = Time.time;
	}

	public virtual void OculusOn()
	{
		// VR mode turns off the main camera, pulls the follow camera in to 3.6 units with both
		// offsets at 2.03 height, and locks and hides the cursor.
		vrController.active = true;
		((Camera)camMainObject.GetComponent(typeof(Camera))).enabled = false;
		CameraFollower.cameraTargetOffset = new Vector3(0, 2.03f, 0);
		CameraFollower.cameraOffset = new Vector3(0, 2.03f, 0);
		CameraFollower.cameraDistance = 3.6f;
		PlayerPrefs.SetInt("oculusMode", 1);
		Screen.lockCursor = true;
		Screen.showCursor = false;
	}

	public virtual void OculusOff()
	{
		// Flat-screen mode turns the main camera back on, raises the camera offset to 3.5 and the
		// distance to 5.05, and frees the cursor while keeping it hidden.
		vrController.active = false;
		((Camera)camMainObject.GetComponent(typeof(Camera))).enabled = true;
		CameraFollower.cameraTargetOffset = new Vector3(0, 2.03f, 0);
		CameraFollower.cameraOffset = new Vector3(0, 3.5f, 0);
		CameraFollower.cameraDistance = 5.05f;
		PlayerPrefs.SetInt("oculusMode", 0);
		Screen.lockCursor = false;
		Screen.showCursor = false;
	}

	public virtual void SetNextPad()
	{
		// Later assignments override earlier ones, so the lowest-numbered unlanded pad wins. With
		// landed1 true and landed2 and landed3 false, pad3 is chosen and then replaced by pad2.
		// padFinal remains only when all three are landed.
		nextPad = padFinal;
		if (!landed3)
		{
			nextPad = pad3;
		}
		if (!landed2)
		{
			nextPad = pad2;
		}
		if (!landed1)
		{
			nextPad = pad1;
		}
	}

	public virtual void TurnOffBestHUD()
	{
		bestHudObject.active = false;
		bestFuelHudObject.active = false;
	}

	public virtual void TurnOnBestHUD()
	{
		bestHudObject.active = true;
		bestFuelHudObject.active = true;
	}

	/// <summary>
	/// Coroutine, so it must be started with StartCoroutine. IDs 2 to 34 advance by one and 35
	/// wraps to 1. Any other ID, such as 1, is left unchanged, so the same scene loads again.
	/// </summary>
	public virtual IEnumerator GotoNextLevel()
	{
		if (theOracle.currentLevelID == 2)
		{
			theOracle.currentLevelID = 3;
		}
		else if (theOracle.currentLevelID == 3)
		{
			theOracle.currentLevelID = 4;
		}
		else if (theOracle.currentLevelID == 4)
		{
			theOracle.currentLevelID = 5;
		}
		else if (theOracle.currentLevelID == 5)
		{
			theOracle.currentLevelID = 6;
		}
		else if (theOracle.currentLevelID == 6)
		{
			theOracle.currentLevelID = 7;
		}
		else if (theOracle.currentLevelID == 7)
		{
			theOracle.currentLevelID = 8;
		}
		else if (theOracle.currentLevelID == 8)
		{
			theOracle.currentLevelID = 9;
		}
		else if (theOracle.currentLevelID == 9)
		{
			theOracle.currentLevelID = 10;
		}
		else if (theOracle.currentLevelID == 10)
		{
			theOracle.currentLevelID = 11;
		}
		else if (theOracle.currentLevelID == 11)
		{
			theOracle.currentLevelID = 12;
		}
		else if (theOracle.currentLevelID == 12)
		{
			theOracle.currentLevelID = 13;
		}
		else if (theOracle.currentLevelID == 13)
		{
			theOracle.currentLevelID = 14;
		}
		else if (theOracle.currentLevelID == 14)
		{
			theOracle.currentLevelID = 15;
		}
		else if (theOracle.currentLevelID == 15)
		{
			theOracle.currentLevelID = 16;
		}
		else if (theOracle.currentLevelID == 16)
		{
			theOracle.currentLevelID = 17;
		}
		else if (theOracle.currentLevelID == 17)
		{
			theOracle.currentLevelID = 18;
		}
		else if (theOracle.currentLevelID == 18)
		{
			theOracle.currentLevelID = 19;
		}
		else if (theOracle.currentLevelID == 19)
		{
			theOracle.currentLevelID = 20;
		}
		else if (theOracle.currentLevelID == 20)
		{
			theOracle.currentLevelID = 21;
		}
		else if (theOracle.currentLevelID == 21)
		{
			theOracle.currentLevelID = 22;
		}
		else if (theOracle.currentLevelID == 22)
		{
			theOracle.currentLevelID = 23;
		}
		else if (theOracle.currentLevelID == 23)
		{
			theOracle.currentLevelID = 24;
		}
		else if (theOracle.currentLevelID == 24)
		{
			theOracle.currentLevelID = 25;
		}
		else if (theOracle.currentLevelID == 25)
		{
			theOracle.currentLevelID = 26;
		}
		else if (theOracle.currentLevelID == 26)
		{
			theOracle.currentLevelID = 27;
		}
		else if (theOracle.currentLevelID == 27)
		{
			theOracle.currentLevelID = 28;
		}
		else if (theOracle.currentLevelID == 28)
		{
			theOracle.currentLevelID = 29;
		}
		else if (theOracle.currentLevelID == 29)
		{
			theOracle.currentLevelID = 30;
		}
		else if (theOracle.currentLevelID == 30)
		{
			theOracle.currentLevelID = 31;
		}
		else if (theOracle.currentLevelID == 31)
		{
			theOracle.currentLevelID = 32;
		}
		else if (theOracle.currentLevelID == 32)
		{
			theOracle.currentLevelID = 33;
		}
		else if (theOracle.currentLevelID == 33)
		{
			theOracle.currentLevelID = 34;
		}
		else if (theOracle.currentLevelID == 34)
		{
			theOracle.currentLevelID = 35;
		}
		else if (theOracle.currentLevelID == 35)
		{
			theOracle.currentLevelID = 1;
		}
		// The menu buttons are destroyed so they cannot be selected again during the 1.5 s
		// transition.
		Destroy(menuMain);
		Destroy(menuRestart);
		Destroy(musicPlayObject);
		Destroy(musicPauseObject);
		Destroy(musicNextObject);
		Destroy(musicLabelObject);
		// WaitForSeconds uses scaled time, so under PauseTime's 0.05 scale the 1.5 s wait would
		// last 30 real seconds; time is restored first.
		UnPauseTime();
		targetTransporting.SetActive(true);
		// The follow camera is pointed at the now-active transport target, so the view moves there
		// before the scene loads.
		CameraFollower camTemp = (CameraFollower)camMainObject.GetComponent("CameraFollower");
		camTemp.target = targetTransporting.transform;
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel(theOracle.currentLevelID);
	}

	public virtual void SetCompassRingColor()
	{
		// The lander position is given the pad's height so that only horizontal distance counts. A
		// lander hovering straight above the pad still reads as within range.
		Vector3 currentPosition = new Vector3(
			transform.position.x,
			nextPad.transform.position.y,
			transform.position.z);
		float nextPadDistance = Vector3.Distance(nextPad.transform.position, currentPosition);
		// The compassRingOn flag means the material is swapped only when the state changes across
		// the 4-unit radius, not on every poll.
		if (nextPadDistance < 4f)
		{
			if (!compassRingOn)
			{
				compassRingObject.renderer.material = materialCompassRingOn;
				compassRingOn = true;
			}
		}
		else if (compassRingOn)
		{
			compassRingObject.renderer.material = materialCompassRingOff;
			compassRingOn = false;
		}
	}

	/// <summary>
	/// Moves the menu highlight. The previous item gets its saved material back and drops 0.3 units
	/// along its own up axis. The new item's material is saved before it is overwritten, then the
	/// item is lit and raised by the same 0.3, so every item ends at its original place once it is
	/// left.
	/// </summary>
	public virtual void ActivateMenuObject(GameObject whichObject)
	{
		if (activeMenuObject)
		{
			activeMenuObject.renderer.material = (Material)lastMaterial;
			activeMenuObject.transform.position = activeMenuObject.transform.position -
			                                      activeMenuObject.transform.up * 0.3f;
		}
		lastMaterial = whichObject.renderer.material;
		whichObject.renderer.material = materialMenuOn;
		audio.clip = sndTap;
		// Pitch and volume are varied slightly on each selection so repeated taps do not sound
		// identical.
		audio.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
		audio.volume = UnityEngine.Random.Range(0.7f, 0.8f);
		audio.Play();
		activeMenuObject = whichObject;
		activeMenuObject.transform.position = activeMenuObject.transform.position +
		                                      activeMenuObject.transform.up * 0.3f;
	}

	/// <summary>
	/// Slows the game to 5% speed rather than stopping it, so the scene keeps moving slowly behind
	/// the pause menu.
	/// </summary>
	public virtual void PauseTime()
	{
		Time.fixedDeltaTime = slowFixedDelta;
		Time.maximumDeltaTime = slowMaxDelta;
		Time.timeScale = slowTimeScale;
	}

	public virtual void UnPauseTime()
	{
		Time.fixedDeltaTime = normalFixedDelta;
		Time.maximumDeltaTime = normalMaxDelta;
		Time.timeScale = normalTimeScale;
	}

	public virtual void ReloadLevel()
	{
		Application.LoadLevel(theOracle.currentLevelID);
	}

	/// <summary>
	/// The delay is in scaled time; after PauseTime a 0.1 s delay lasts 0.1 / 0.05 = 2 real
	/// seconds. A temporary object carries the sound at the given position and is destroyed after
	/// the clip's length.
	/// </summary>
	public virtual IEnumerator PlayAudioClip(
		AudioClip clip,
		Vector3 position,
		float volume,
		float delay)
	{
		yield return new WaitForSeconds(delay);
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
		source.clip = clip;
		source.volume = volume;
		source.Play();
		Destroy(go, clip.length);
	}

	public virtual void Winner()
	{
		// When newBestTime is set, a random clip from bestSounds is played at the landed pad.
		if (newBestTime)
		{
			StartCoroutine(
				PlayAudioClip(
					bestSounds[
						UnityEngine.Random.Range(0, bestSounds.Length)],
					whichPad.transform.position,
					1f,
					0.1f));
		}
		// The same menu-opening steps as GoodbyeCruelWorld: set the pause flags, show the menu at
		// 1.6 scale, slow time and show the VR cursor. The system cursor is shown only outside VR
		// mode, because VR mode locks it.
		gamePaused = true;
		pauseMenu = true;
		pauseMenuObject.active = true;
		pauseMenuObject.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		PauseTime();
		oculusCursor.SetActive(true);
		if (!theOracle.prefsOculusMode)
		{
			Screen.showCursor = true;
		}
	}

	public virtual void GoodbyeCruelWorld()
	{
		gamePaused = true;
		pauseMenu = true;
		pauseMenuObject.active = true;
		pauseMenuObject.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		PauseTime();
		oculusCursor.SetActive(true);
		if (!theOracle.prefsOculusMode)
		{
			Screen.showCursor = true;
		}
	}

	public virtual void StartFire()
	{
		// The fire effect is parented to the lander so it moves with it, and it is removed after
		// 15 s.
		GameObject fireObject = (GameObject)Instantiate(
			landerFire,
			transform.position,
			transform.rotation);
		fireObject.transform.parent = gameObject.transform;
		Destroy(fireObject.gameObject, 15);
	}

	public virtual void GoBoom()
	{
		GameObject boomObject = (GameObject)Instantiate(
			landerBoom,
			transform.position,
			transform.rotation);
		boomObject.transform.parent = gameObject.transform;
		Destroy(boomObject.gameObject, 15);
		audio.clip = sndGoBoom;
		audio.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
		audio.volume = UnityEngine.Random.Range(0.7f, 0.8f);
		audio.Play();
		// The upward push of 600 to 3000 along the lander's up axis is applied at a point 0.1 to
		// 0.3 below the centre and up to 0.3 to either side. Being off-centre, it tumbles the
		// lander as well as lifting it.
		rigidbody.AddForceAtPosition(
			UnityEngine.Random.Range(600f, 3000f) * transform.up,
			transform.position + new Vector3(
				UnityEngine.Random.Range(-0.3f, 0.3f),
				UnityEngine.Random.Range(-0.3f, -0.1f),
				UnityEngine.Random.Range(-0.3f, 0.3f)));
	}

	/// <summary>
	/// Picks four different PadPlace markers for pad1, pad2, pad3 and padFinal. Each loop keeps
	/// drawing until the candidate differs from all earlier picks, so at least four tagged markers
	/// must exist for the loops to end.
	/// </summary>
	public virtual void RandomPads()
	{
		GameObject[] array = GameObject.FindGameObjectsWithTag("PadPlace");
		int firstIndex = UnityEngine.Random.Range(0, array.Length);
		int secondIndex = 0;
		int thirdIndex = 0;
		int finalIndex = 0;
		int candidate;
		bool found = false;
		while (!found)
		{
			candidate = UnityEngine.Random.Range(0, array.Length);
			if (candidate != firstIndex)
			{
				found = true;
			}
			secondIndex = candidate;
		}
		found = false;
		while (!found)
		{
			candidate = UnityEngine.Random.Range(0, array.Length);
			if (candidate != firstIndex && candidate != secondIndex)
			{
				found = true;
			}
			thirdIndex = candidate;
		}
		found = false;
		while (!found)
		{
			candidate = UnityEngine.Random.Range(0, array.Length);
			if (candidate != firstIndex && candidate != secondIndex && candidate != thirdIndex)
			{
				found = true;
			}
			finalIndex = candidate;
		}
		pad1.transform.position = array[firstIndex].transform.position;
		pad2.transform.position = array[secondIndex].transform.position;
		pad3.transform.position = array[thirdIndex].transform.position;
		padFinal.transform.position = array[finalIndex].transform.position;
		// After the pads are moved, every marker is destroyed, including the ones that were not
		// used.
		for (int index = 0; index < array.Length; index++)
		{
			Destroy(array[index]);
		}
		// Called again because the pads have moved; the landed flags are unchanged.
		SetNextPad();
	}

	public virtual void ProcGenTerrain()
	{
		Terrain terrain = GameObject.Find("Terrain").GetComponent<Terrain>();
		TerrainData terrainData = terrain.terrainData;

		int heightmapWidth = terrainData.heightmapWidth;
		int heightmapHeight = terrainData.heightmapHeight;
		int detailWidth = terrainData.detailWidth;
		int detailHeight = terrainData.detailHeight;
		float[,] heights = terrainData.GetHeights(0, 0, heightmapWidth, heightmapHeight);
		// The integer overload gives whole-number offsets from 1 to 999. Each offset shifts its
		// octave to a different region of the noise field, so each run produces different terrain.
		float offset1 = UnityEngine.Random.Range(1, 1000);
		float offset2 = UnityEngine.Random.Range(1, 1000);
		float offset3 = UnityEngine.Random.Range(1, 1000);
		float offset4 = UnityEngine.Random.Range(1, 1000);
		float scale1 = UnityEngine.Random.Range(120f, 160f);
		float scale2 = UnityEngine.Random.Range(70f, 100f);
		float scale3 = UnityEngine.Random.Range(40f, 50f);
		float scale4 = UnityEngine.Random.Range(17f, 25f);
		int i = 0;
		while (i < heightmapHeight)
		{
			int j = 0;
			while (j < heightmapWidth)
			{
				// Four octaves with shrinking scales. The base octave is scaled by 1.2, and each
				// finer octave is centred on zero with half the previous weight. Example: octaves
				// of 0.5, 0.7, 0.3 and 0.2 give 0.6 + 0.1 − 0.05 + (0.05 − 0.5) × 0.125 = 0.59375,
				// where 0.2 was first cut to 0.05.
				float octave1 = Mathf.PerlinNoise(offset1 + j / scale1, offset1 + i / scale1) * 1.2f;
				float octave2 = Mathf.PerlinNoise(offset2 + j / scale2, offset2 + i / scale2);
				float octave3 = Mathf.PerlinNoise(offset3 + j / scale3, offset3 + i / scale3);
				float octave4 = Mathf.PerlinNoise(offset4 + j / scale4, offset4 + i / scale4);
				// Quartering low values of the finest octave deepens its small dips.
				if (octave4 < 0.3f)
				{
					octave4 /= 4f;
				}
				octave2 = (octave2 - 0.5f) * 0.5f;
				octave3 = (octave3 - 0.5f) * 0.25f;
				octave4 = (octave4 - 0.5f) * 0.125f;
				float height = octave1 + octave2 + octave3 + octave4;
				// Heights outside 0 to 1 are pulled just inside the range, to 0.999 or 0.001.
				if (height > 1f)
				{
					height = 0.999f;
				}
				if (height < 0f)
				{
					height = 0.001f;
				}
				heights[j, i] = height;
				j++;
			}
			i++;
		}
		terrainData.SetHeights(0, 0, heights);
		float[,,] alphamaps = new float[terrainData.alphamapWidth, terrainData.alphamapHeight, 4];
		Vector3 heightmapScale = terrainData.heightmapScale;
		i = 0;
		for (; i < terrainData.alphamapHeight; i++)
		{
			int j;
			float columnFraction;
			float rowFraction;
			for (j = 0; j < terrainData.alphamapWidth; j++)
			{
				// Texel indices are turned into 0-to-1 fractions, which is the form
				// GetInterpolatedHeight and GetSteepness take. Height is divided by the vertical
				// scale and steepness by 90 degrees, so both fall between 0 and 1.
				columnFraction = (float)j / (terrainData.alphamapWidth - 1);
				rowFraction = (float)i / (terrainData.alphamapHeight - 1);
				float heightFraction = terrainData.GetInterpolatedHeight(rowFraction, columnFraction) / heightmapScale.y;
				float steepness = terrainData.GetSteepness(rowFraction, columnFraction) / 90f;
				float[] weights = new float[4];
				// Four texture weights: layer 0 favours low ground, layer 1 low flat ground (kept
				// between 0 and 5), layer 2 steep slopes and layer 3 high ground. Layer 0 is at
				// least 0.2, so the sum used for normalising is never zero.
				weights[0] = 0.2f + (1f - heightFraction) * 2f;
				weights[1] = Mathf.Clamp((1f - steepness * steepness) * 3f - heightFraction * 5f, 0f, 5f);
				weights[2] = steepness * steepness * 12f;
				weights[3] = heightFraction * heightFraction * 3f;
				float weightSum = 0f;
				for (int k = 0; k < 4; k++)
				{
					weightSum += weights[k];
				}
				// Each weight is divided by the sum. Example: height 0.5 and steepness 0.2 give
				// 1.2, 0.38, 0.48 and 0.75, a sum of 2.81, so layer 0 gets about 0.43.
				for (int k = 0; k < 4; k++)
				{
					weights[k] = weights[k] / weightSum;
					alphamaps[j, i, k] = weights[k];
				}
			}
		}
		terrainData.SetAlphamaps(0, 0, alphamaps);
		int[,] detailLayer = terrainData.GetDetailLayer(0, 0, terrainData.detailWidth, terrainData.detailHeight, 0);
		int[,] detailLayer2 = terrainData.GetDetailLayer(0, 0, terrainData.detailWidth, terrainData.detailHeight, 1);
		int[,] detailLayer3 = terrainData.GetDetailLayer(0, 0, terrainData.detailWidth, terrainData.detailHeight, 2);
		i = 0;
		while (i < terrainData.detailHeight)
		{
			int j = 0;
			while (j < terrainData.detailWidth)
			{
				float columnFraction = (float)j / (terrainData.detailWidth - 1);
				float rowFraction = (float)i / (terrainData.detailHeight - 1);
				// Every detail cell starts at 0 before any grass is placed.
				detailLayer[j, i] = 0;
				detailLayer2[j, i] = 0;
				detailLayer3[j, i] = 0;
				// Grass is placed only on slopes under 30 degrees. Its noise uses a coarser scale
				// than the terrain (scale1 × 2) to form broad patches.
				if (terrainData.GetSteepness(rowFraction, columnFraction) < 30f)
				{
					float grassDensity = Mathf.PerlinNoise(offset2 + i / (scale1 * 2f), offset2 + j / (scale1 * 2f)) * 16f;
					// Values under 5 are dropped and the rest divided by 2.5, so the stored
					// density is 0 or between 2 and 6 (16 / 2.5 = 6.4 truncates to 6).
					if (grassDensity < 5f)
					{
						grassDensity = 0f;
					}
					grassDensity /= 2.5f;
					// The random roll sends a cell's grass to one of three layers: under 7 to the
					// first, 7 up to 9 to the second and above 9 to the third, about 70/20/10.
					float layerRoll = UnityEngine.Random.Range(0f, 10f);
					if (layerRoll < 7f)
					{
						detailLayer[j, i] = (int)grassDensity;
					}
					if (layerRoll >= 7f && layerRoll < 9f)
					{
						detailLayer2[j, i] = (int)grassDensity;
					}
					if (layerRoll > 9f)
					{
						detailLayer3[j, i] = (int)grassDensity;
					}
				}
				j++;
			}
			i++;
		}
		terrainData.SetDetailLayer(0, 0, 0, detailLayer);
		terrainData.SetDetailLayer(0, 0, 1, detailLayer2);
		terrainData.SetDetailLayer(0, 0, 2, detailLayer3);
		GameObject[] pads = new GameObject[5] { pad1, pad2, pad3, padFinal,
			GameObject.Find("Pad - Home") };
		int padIndex = 0;
		while (padIndex < pads.Length)
		{
			// Each of the five pads, including "Pad - Home", gets a random spot within 800 units
			// of (1000, 1000). The spot is turned into heightmap and detail indices on the
			// assumption that the terrain spans 2000 units.
			Vector2 padPosition = new Vector2(1000f, 1000f) + UnityEngine.Random.insideUnitCircle * 800f;
			int heightRow = (int)(padPosition.y / 2000f * heightmapHeight);
			int heightColumn = (int)(padPosition.x / 2000f * heightmapWidth);
			int detailRow = (int)(padPosition.y / 2000f * detailHeight);
			int detailColumn = (int)(padPosition.x / 2000f * detailWidth);
			float padHeight = heights[heightRow, heightColumn];
			// A 9×9 block around the spot is cleared of grass. Its inner 7×7 is set to the pad's
			// height, and the outer ring is averaged halfway toward that height to soften the
			// edge.
			for (i = -4; i < 5; i++)
			{
				for (int j = -4; j < 5; j++)
				{
					detailLayer[detailRow + i, detailColumn + j] = 0;
					detailLayer2[detailRow + i, detailColumn + j] = 0;
					detailLayer3[detailRow + i, detailColumn + j] = 0;
					if (i == -4 || i == 4 || j == -4 || j == 4)
					{
						heights[heightRow + i, heightColumn + j] = (heights[heightRow + i, heightColumn + j] + padHeight) / 2f;
					}
					else
					{
						heights[heightRow + i, heightColumn + j] = padHeight;
					}
				}
			}
			// The pad's height is the stored 0-to-1 value times the terrain's vertical scale.
			pads[padIndex].transform.position = new Vector3(padPosition.x, heights[heightRow, heightColumn] * heightmapScale.y,
				padPosition.y);
			padIndex++;
		}
		// Heights and detail layers are written again because the pad flattening changed the
		// arrays after the first write.
		terrainData.SetHeights(0, 0, heights);
		terrainData.SetDetailLayer(0, 0, 0, detailLayer);
		terrainData.SetDetailLayer(0, 0, 1, detailLayer2);
		terrainData.SetDetailLayer(0, 0, 2, detailLayer3);
		GameObject[] trees = new GameObject[4]
		{
			(GameObject)Resources.Load("Lace Acacia Tree - group 3", typeof(GameObject)),
			(GameObject)Resources.Load("Lace Acacia Tree - group 5", typeof(GameObject)),
			(GameObject)Resources.Load("Lace Acacia Tree - single bent", typeof(GameObject)),
			(GameObject)Resources.Load("Lace Acacia Tree - single tall", typeof(GameObject))
		};
		i = 0;
		// The upper bound is drawn again on every check, so the loop ends at the first i that
		// reaches a freshly drawn bound between 13 and 20. The inner tree loop works the same way
		// with bounds from 1 to 7.
		while (i < UnityEngine.Random.Range(13, 21))
		{
			Vector2 groupCentre = UnityEngine.Random.insideUnitCircle * 700f;
			int treeCount = 0;
			while (treeCount < UnityEngine.Random.Range(1, 8))
			{
				// Trees are scattered within 65 units of a group centre up to 700 units from the
				// middle. SampleHeight uses only x and z, so the 300 has no effect on placement,
				// and each tree sits on the ground.
				Vector3 treePoint = new Vector3(
					1000f + groupCentre.x + UnityEngine.Random.Range(-65f, 65f),
					300f,
					1000f + groupCentre.y + UnityEngine.Random.Range(-65f, 65f));
				GameObject tree = (GameObject)Instantiate(
					trees[
						UnityEngine.Random.Range(0, trees.Length)],
					new Vector3(treePoint.x, terrain.SampleHeight(treePoint), treePoint.z),
					Quaternion.identity);
				// Random scale from 2.5 to 3.2 on each axis, a slight tilt, and a full random turn
				// around the vertical axis.
				tree.transform.localScale = new Vector3(
					UnityEngine.Random.Range(2.5f, 3.2f),
					UnityEngine.Random.Range(2.5f, 3.2f),
					UnityEngine.Random.Range(2.5f, 3.2f));
				tree.transform.localEulerAngles = new Vector3(
					UnityEngine.Random.Range(-8f, 5f),
					UnityEngine.Random.Range(-179, 179),
					UnityEngine.Random.Range(-8f, 5f));
				treeCount++;
			}
			i++;
		}
		GameObject[] rocks = new GameObject[3]
		{
			(GameObject)Resources.Load("JagNut-Terrain", typeof(GameObject)),
			(GameObject)Resources.Load("TriHorn-Terrain", typeof(GameObject)),
			(GameObject)Resources.Load("SpikedClam-Terrain", typeof(GameObject))
		};
		i = 0;
		// Rocks use the same re-drawn bound, here between 5 and 7, and one rock is placed per
		// pass.
		while (i < UnityEngine.Random.Range(5, 8))
		{
			Vector2 rockCentre = UnityEngine.Random.insideUnitCircle * 700f;
			Vector3 rockPoint = new Vector3(
				1000f + rockCentre.x + UnityEngine.Random.Range(-65f, 65f),
				300f,
				1000f + rockCentre.y + UnityEngine.Random.Range(-65f, 65f));
			GameObject rock = (GameObject)Instantiate(
				rocks[
					UnityEngine.Random.Range(0, rocks.Length)],
				new Vector3(rockPoint.x, terrain.SampleHeight(rockPoint), rockPoint.z),
				Quaternion.identity);
			rock.transform.localEulerAngles = new Vector3(
				UnityEngine.Random.Range(-8f, 5f),
				UnityEngine.Random.Range(-179, 179),
				UnityEngine.Random.Range(-8f, 5f));
			i++;
		}
		// Set only after every step has run.
		terrainDone = true;
	}
}
