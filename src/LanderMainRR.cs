/*
 * Runs a ring-course race for the lander. It times the run, lights the rings in order, and on
 * passing the last one records the finish time against a per-level best kept in PlayerPrefs, shows
 * finish effects and later opens the pause menu. Control runs from OnTriggerEnter to
 * IncrementRing, which calls LastRing after the final ring. LastRing schedules Winner seven
 * seconds later. Pausing slows time rather than stopping it, and GotoNextLevel restores normal
 * time before loading the next scene.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LanderMainRR : MonoBehaviour
{
	/// <summary>
	/// Tracks the ring that IncrementRing has just lit as the next target.
	/// </summary>
	private GameObject nextRing;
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
	private GameObject camMainObject;
	private GameObject camOculusObject;
	private GameObject vrController;
	private GameObject targetTransporting;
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
	/// <summary>
	/// Stays zero until LastRing first records it, and LastRing treats zero as not yet recorded.
	/// </summary>
	private float finishTime;
	private float finishFuel;
	private float bestTime;
	private float bestFuel;
	public GameObject fireworksPrefab;
	private GameObject padTextBestTime;
	private GameObject padTextYourTime;
	private GameObject padTextNewBestTime;
	private GameObject padTextBestFuel;
	private GameObject padTextYourFuel;
	private GameObject padTextNewBestFuel;
	private UILabel hudTime;
	private UILabel hudBest;
	private UILabel hudBestFuel;
	private UILabel hudFuel;
	private GameObject bestHudObject;
	private GameObject bestFuelHudObject;
	/// <summary>
	/// PlayerPrefs key prefix for this level, for example "level-5", with the best time stored
	/// under "level-5-BestTime".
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
	/// Holds the material the highlighted menu object had before it was lit, so the next
	/// ActivateMenuObject call can put it back.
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
	/// Each slow value is the normal value times 0.05: 0.03 × 0.05 = 0.0015 and 0.3333333 × 0.05 ≈
	/// 0.0167. Physics therefore still steps about every 0.03 real seconds while time runs at one
	/// twentieth speed.
	/// </summary>
	private float normalTimeScale = 1f;
	private float slowTimeScale = 0.05f;
	private float normalFixedDelta = 0.03f;
	private float slowFixedDelta = 0.0015f;
	private float normalMaxDelta = 0.3333333f;
	private float slowMaxDelta = 0.01666665f;
	[NonSerialized]
	public static bool gamePaused;
	/// <summary>
	/// Race clock in scaled seconds, read by LastRing as the finish time.
	/// </summary>
	private float gameTimer;
	private Vector3 localTarget;
	private float targetAngle;
	private bool trailsOn;
	[NonSerialized]
	public static bool autoPilot = true;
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
	private GameObject[] xObject;
	private float lastXTime;
	private int i;
	private bool launching;
	private bool xboxMode;
	private bool terrainDone = true;
	/// <summary>
	/// Array order is race order, so index 0 is the first ring and the last index is the finish.
	/// </summary>
	public GameObject[] rings;
	private int currentRing;
	private int finalRing;
	
	public virtual void Start()
	{
		// As in LanderMain3: without theOracle the boot level is loaded first.
		if (!GameObject.Find("theOracle"))
		{
			Application.LoadLevel(0);
		}
		// Each reference is found by its scene name. GameObject.Find only returns active objects,
		// so these lookups must happen before the SetActive(false) calls below hide them.
		hudBest = (UILabel) GameObject.Find("BestValue").GetComponent(typeof(UILabel));
		camMainObject = GameObject.Find("Main Camera");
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
		musicLabelObject = GameObject.Find("skin-music");
		padTextYourTime = GameObject.Find("pad text - your time wrap");
		padTextNewBestTime = GameObject.Find("pad text - new best time");
		targetTransporting = GameObject.Find("targetTransporting");
		padTextYourTime.SetActive(false);
		padTextNewBestTime.SetActive(false);
		targetTransporting.SetActive(false);
		// currentLevelID 5 gives the key "level-5".
		currentSave = "level-" + theOracle.currentLevelID;
		if (theOracle.prefsOculusMode) OculusOn();
		else OculusOff();
		// With no saved record, 999 s stands in, so any real finish sets a new best.
		if (PlayerPrefs.HasKey(currentSave + "-BestTime")) bestTime = PlayerPrefs.GetFloat(currentSave + "-BestTime");
		else bestTime = 999f;
		// The "#" format rounds to whole seconds, so 999 shows as "999" and 42.6 as "43".
		hudBest.text = bestTime.ToString("#");
		// Invoke uses scaled time, so the best-time HUD shows for two game seconds.
		Invoke("TurnOffBestHUD", 2);
		oculusCursor.SetActive(false);
		// The first ring is lit as IncrementRing lights the next one; the last index ends the race.
		finalRing = rings.Length - 1;
		((ParticleSystem) rings[currentRing].GetComponent(typeof(ParticleSystem))).Play();
		rings[currentRing].transform.Find("RingInner").gameObject.renderer.material = materialIndicatorRed;
	}
	
	public virtual void Update()
	{
		// Uses scaled delta time, so while PauseTime is in effect the clock advances at 0.05 of
		// real time.
		gameTimer += Time.deltaTime;
	}
	
	public virtual void OculusOn()
	{
		// Switches from the main camera to the VR rig, moves the CameraFollower statics to a
		// closer view and saves the choice under "oculusMode". OculusOff writes 0 and restores the
		// wider offsets.
		vrController.active = true;
		((Camera) camMainObject.GetComponent(typeof(Camera))).enabled = false;
		CameraFollower.cameraTargetOffset = new Vector3(0, 2.03f, 0);
		CameraFollower.cameraOffset = new Vector3(0, 2.03f, 0);
		CameraFollower.cameraDistance = 3.6f;
		PlayerPrefs.SetInt("oculusMode", 1);
		Screen.lockCursor = true;
		Screen.showCursor = false;
	}
	
	public virtual void OculusOff()
	{
		vrController.active = false;
		((Camera) camMainObject.GetComponent(typeof(Camera))).enabled = true;
		CameraFollower.cameraTargetOffset = new Vector3(0, 2.03f, 0);
		CameraFollower.cameraOffset = new Vector3(0, 3.5f, 0);
		CameraFollower.cameraDistance = 5.05f;
		PlayerPrefs.SetInt("oculusMode", 0);
		Screen.lockCursor = false;
		Screen.showCursor = false;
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
	
	public virtual IEnumerator GotoNextLevel()
	{
		// IDs 2 to 34 advance by one and 35 wraps to 1. Any other ID, such as 0 or 1, is left
		// unchanged, so the same level reloads.
		if (theOracle.currentLevelID >= 2 && theOracle.currentLevelID <= 34) theOracle.currentLevelID = theOracle.currentLevelID + 1;
		else if (theOracle.currentLevelID == 35) theOracle.currentLevelID = 1;
		Destroy(menuMain);
		Destroy(menuRestart);
		Destroy(musicPlayObject);
		Destroy(musicPauseObject);
		Destroy(musicNextObject);
		Destroy(musicLabelObject);
		// WaitForSeconds counts scaled time, so at the paused 0.05 scale the 1.5 s wait below
		// would last 30 real seconds.
		UnPauseTime();
		targetTransporting.SetActive(true);
		CameraFollower camTemp = (CameraFollower) camMainObject.GetComponent("CameraFollower");
		// During the wait the camera follows the transporter target instead of the lander.
		camTemp.target = targetTransporting.transform;
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel(theOracle.currentLevelID);
	}
	
	/// <summary>
	/// The previous highlight is restored and lowered 0.3 along its up axis before the new one is
	/// lit and raised by the same amount.
	/// </summary>
	public virtual void ActivateMenuObject(GameObject whichObject)
	{
		if (activeMenuObject)
		{
			activeMenuObject.renderer.material = (Material) lastMaterial;
			activeMenuObject.transform.position = activeMenuObject.transform.position - (activeMenuObject.transform.up * 0.3f);
		}
		// Captured before materialMenuOn is assigned; swapping these two lines would save the
		// highlight material instead of the original one.
		lastMaterial = whichObject.renderer.material;
		whichObject.renderer.material = materialMenuOn;
		audio.clip = sndTap;
		audio.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
		audio.volume = UnityEngine.Random.Range(0.7f, 0.8f);
		audio.Play();
		activeMenuObject = whichObject;
		activeMenuObject.transform.position = activeMenuObject.transform.position + (activeMenuObject.transform.up * 0.3f);
	}
	
	public virtual void PauseTime()
	{
		Time.timeScale = slowTimeScale;
		Time.fixedDeltaTime = slowFixedDelta;
		Time.maximumDeltaTime = slowMaxDelta;
	}
	
	public virtual void UnPauseTime()
	{
		Time.timeScale = normalTimeScale;
		Time.fixedDeltaTime = normalFixedDelta;
		Time.maximumDeltaTime = normalMaxDelta;
	}
	
	public virtual void ReloadLevel()
	{
		Application.LoadLevel(theOracle.currentLevelID);
	}
	
	/// <summary>
	/// Waits the given delay in scaled time, then plays the clip from a temporary object at the
	/// position and destroys that object after the clip's length.
	/// </summary>
	public virtual IEnumerator PlayAudioClip(AudioClip clip, Vector3 position, float volume, float delay)
	{
		yield return new WaitForSeconds(delay);
		GameObject go;
		go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source;
		source = (AudioSource) go.AddComponent(typeof(AudioSource));
		source.clip = clip;
		source.volume = volume;
		source.Play();
		Destroy(go, clip.length);
	}
	
	public virtual void Winner()
	{
		// Unlike GoodbyeCruelWorld, which runs the same pause-menu steps, this adds the best-time
		// voice when LastRing set newBestTime.
		if (newBestTime)
		{
			StartCoroutine_Auto(PlayAudioClip(bestSounds[UnityEngine.Random.Range(0, bestSounds.Length)], rings[currentRing].transform.position, 1f, 0.1f));
		}
		// Shows the pause menu at 1.6 scale and slows time. The system cursor is shown only
		// outside Oculus mode, where the in-world cursor is used instead.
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
		GameObject fireObject;
		fireObject = (GameObject) Instantiate(landerFire, transform.position, transform.rotation);
		// Parented to the lander so the fire moves with it, then removed after 15 seconds.
		fireObject.transform.parent = gameObject.transform;
		Destroy(fireObject.gameObject, 15);
	}
	
	public virtual void GoBoom()
	{
		GameObject boomObject = (GameObject) Instantiate(landerBoom, transform.position, transform.rotation);
		boomObject.transform.parent = gameObject.transform;
		Destroy(boomObject.gameObject, 15);
		audio.clip = sndGoBoom;
		audio.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
		audio.volume = UnityEngine.Random.Range(0.7f, 0.8f);
		audio.Play();
		// The push along the lander's up axis, between 600 and 3000, is applied slightly below and
		// beside its centre, so it also tips the lander.
		rigidbody.AddForceAtPosition(UnityEngine.Random.Range(600f, 3000f) * transform.up, transform.position + new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), UnityEngine.Random.Range(-0.3f, -0.1f), UnityEngine.Random.Range(-0.3f, 0.3f)));
	}
	
	public virtual void IncrementRing()
	{
		// Once LastRing has set aWinnerIsYou, further ring entries change nothing.
		if (aWinnerIsYou == false)
		{
			rings[currentRing].audio.pitch = UnityEngine.Random.Range(0.8f, 1.15f);
			rings[currentRing].audio.volume = UnityEngine.Random.Range(0.6f, 0.7f);
			rings[currentRing].audio.Play();
			((ParticleSystem) rings[currentRing].GetComponent(typeof(ParticleSystem))).Stop();
			((ParticleSystem) rings[currentRing].GetComponent(typeof(ParticleSystem))).Clear();
			rings[currentRing].transform.Find("RingInner").gameObject.renderer.material = materialIndicatorGreen;
			currentRing++;
			// With three rings, finalRing is 2. Passing ring 2 makes currentRing 3, which is
			// clamped back to 2 before LastRing runs, so the rings[currentRing] lookups below stay
			// in range.
			if (currentRing > finalRing)
			{
				currentRing = finalRing;
				LastRing();
			}
			nextRing = rings[currentRing];
			((ParticleSystem) rings[currentRing].GetComponent(typeof(ParticleSystem))).Play();
			rings[currentRing].transform.Find("RingInner").gameObject.renderer.material = materialIndicatorRed;
		}
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		// Only the current ring counts, so rings flown through out of order are ignored. The match
		// is on the parent of the entered collider.
		if (other.transform.parent.gameObject == rings[currentRing])
		{
			IncrementRing();
		}
	}
	
	public virtual void LastRing()
	{
		// Records time and fuel only once, even if LastRing runs again.
		if (finishTime == 0)
		{
			finishTime = gameTimer;
			finishFuel = fuelUsed;
			hudFinishTime = finishTime.ToString("#");
			hudFinishFuel = finishFuel.ToString("#.#");
		}
		if (aWinnerIsYou == false)
		{
			AudioSource.PlayClipAtPoint(padLandSounds[0], rings[currentRing].transform.position);
			StartCoroutine_Auto(PlayAudioClip(finishedSounds[UnityEngine.Random.Range(0, finishedSounds.Length)], rings[currentRing].transform.position, 1f, 2f));
			GameObject fwObject;
			fwObject = (GameObject) Instantiate(fireworksPrefab, transform.position + new Vector3(0, 3, 0), transform.rotation);
			Destroy(fwObject.gameObject, 15);
			padTextYourTime.SetActive(true);
			// A new best needs a time that is strictly lower and above zero. For example, with the
			// default 999 a finish of 42.6 is saved as the new best.
			if (!(finishTime >= bestTime) && !(finishTime <= 0))
			{
				newBestTime = true;
				bestTime = finishTime;
				PlayerPrefs.SetFloat(currentSave + "-BestTime", bestTime);
				TurnOnBestHUD();
				hudBest.text = bestTime.ToString("#.");
				Invoke("TurnOffBestHUD", 2);
				padTextNewBestTime.SetActive(true);
			}
			// Invoke runs on scaled time, so the menu opens seven game seconds after the finish.
			Invoke("Winner", 7);
		}
		// Set after the finish steps, so both the finish effects and ring advancing happen only
		// once.
		aWinnerIsYou = true;
	}
}
