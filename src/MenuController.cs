/*
 * Drives a 3D main menu whose buttons are scene objects. Each frame it lets the mouse ray or VR
 * gaze pick the focused MenuItem, or lets gamepad stick axes move focus along hand-written index
 * maps, then acts on whatever is focused when a click or thrust button is pressed. Focus is held
 * in activeMenuObject and its slot in xObject in currentX, and ActivateMenuObject is the one place
 * that moves both, lights and lifts the button and swaps the level preview. Picking a level runs
 * GotoLevel, which removes the other time-grid buttons, enables the main camera's CameraFollower
 * and loads the scene whose index equals the level ID. Option buttons write both theOracle's
 * static preferences and PlayerPrefs, and a time/ring mode switch chooses which grid is shown and
 * which stick map runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuController : MonoBehaviour
{
    /// <summary>
    /// Named controls tested by reference in the press handling of Update; menuNext pages the help
    /// TV and menuBack closes it and returns to the level grid.
    /// </summary>
    public GameObject menuHelp;
    public GameObject menuQuit;
    public GameObject menuNext;
    public GameObject menuBack;
    /// <summary>
    /// Panels switched as groups: opening help hides the level box, the options and both grids and
    /// shows menuTVObject, while menuBack reverses that and shows only the grid that buttonModeTime
    /// selects.
    /// </summary>
    public GameObject menuLevelsObject;
    public GameObject menuTVObject;
    public GameObject menuBackObject;
    /// <summary>
    /// Surface whose material is swapped to the current help page.
    /// </summary>
    public GameObject menuScreenObject;
    public GameObject menuOptionsObject;
    public GameObject menuLevelsTimeObject;
    public GameObject menuLevelsRingObject;
    /// <summary>
    /// Toggle pairs: for each setting the object matching the current value wears materialMenuOn
    /// and its partner materialMenuOff, set in Start and again whenever one of them is pressed.
    /// </summary>
    public GameObject menuOculusOnObject;
    public GameObject menuOculusOffObject;
    public GameObject menuFlightHardObject;
    public GameObject menuFlightNormalObject;
    public GameObject menuMusicOnObject;
    public GameObject menuMusicOffObject;
	
    /// <summary>
    /// Help pages chosen by helpScreen: values 1 to 8 map to these materials one for one.
    /// </summary>
    public Material help1Material;
    public Material help2Material;
    public Material help3Material;
    public Material help4Material;
    public Material help5Material;
    public Material help6Material;
    public Material help7Material;
    public Material help8Material;

    private bool lookingAtMenuItem = false;
    /// <summary>
    /// Object that currently holds focus; ActivateMenuObject lights it and lifts it 0.3 units along
    /// its own up axis, and every press in Update acts on it.
    /// </summary>
    private GameObject activeMenuObject;
    private GameObject lastMovedObject;

    /// <summary>
    /// Used both for the focus highlight and to show which side of a toggle or mode pair is chosen.
    /// </summary>
    public Material materialMenuOn;
    public Material materialMenuOff;

    /// <summary>
    /// Material the focused object had before it was lit, put back when focus moves on; branches
    /// that set it to materialMenuOn keep the pressed button lit after focus leaves it.
    /// </summary>
    private Material lastMaterial;

    /// <summary>
    /// Marker placed where the hover or gaze ray hits, and parked far below the scene at y = -20000
    /// when nothing is hit or mouse hover is suspended.
    /// </summary>
    public GameObject oculusCursor;

    /// <summary>
    /// Both clips play on this GameObject's single AudioSource, so a later Play call replaces
    /// whatever was sounding.
    /// </summary>
    public AudioClip sndTap;
    public AudioClip sndMenuSelect;

    /// <summary>
    /// camMainObject carries the desktop Camera and the CameraFollower that GotoLevel enables;
    /// camOculusObject's forward direction is the gaze ray in Oculus mode.
    /// </summary>
    public GameObject camMainObject;
    public GameObject camOculusObject;

    /// <summary>
    /// Active only in Oculus mode; OculusOn and OculusOff switch it.
    /// </summary>
    public GameObject vrController;

    /// <summary>
    /// Help page from 1 to 8; menuNext advances it and wraps 8 back to 1.
    /// </summary>
    private int helpScreen;

    /// <summary>
    /// Slot in xObject of the focused button, kept in step by ActivateMenuObject and rewritten by
    /// the stick maps in MenuXboxTime and MenuXboxRings.
    /// </summary>
    private int currentX = 1;

    /// <summary>
    /// Focusable buttons addressed by slot; the code reads slots 0 to 50, so the array needs at
    /// least 51 entries. Slots 1 to 25 form the time grid, 41 to 50 the ring grid, and 26 to 37 are
    /// the other controls the stick maps reach.
    /// </summary>
    public GameObject[] xObject;
	
    /// <summary>
    /// Preview materials indexed like xObject; ActivateMenuObject reads slots 0 to 25 and 41 to 50,
    /// so this array also needs at least 51 entries.
    /// </summary>
    public Material[] levelScreen;
    public GameObject levelScreenObject;

    /// <summary>
    /// Time of the last stick move or focus reset; a new stick move needs more than 0.2 s since
    /// then.
    /// </summary>
    private float lastXTime;

    /// <summary>
    /// Loop counter for DeleteOtherButtons only; ActivateMenuObject declares its own local i.
    /// </summary>
    private int i;
    /// <summary>
    /// Set when a level launch starts and cleared only by Start, so every later press is ignored
    /// until the scene changes.
    /// </summary>
    private bool launching = false;
    /// <summary>
    /// True after any stick move; while true and not in Oculus mode the mouse ray is ignored, and
    /// the Thrust or Pause buttons set it back to false.
    /// </summary>
    private bool xboxMode;

    /// <summary>
    /// 0 in time mode and 40 in ring mode, so menuBack's 1 + buttonOffset lands on the first slot
    /// of the grid in use: 1 or 41.
    /// </summary>
    private int buttonOffset = 0;
    /// <summary>
    /// True selects the time grid and MenuXboxTime, false the ring grid and MenuXboxRings; it
    /// starts true, so the menu opens in time mode.
    /// </summary>
    private bool buttonModeTime = true;

    /// <summary>
    /// Level box tint: blue in time mode, green in ring mode.
    /// </summary>
    public Material tvBoxBlueMaterial;
    public Material tvBoxGreenMaterial;

    /// <summary>
    /// Sets up the menu from theOracle's stored preferences: camera mode, music, initial focus on
    /// the first time-grid slot and the lit side of each toggle pair.
    /// </summary>
    public virtual void  Start()
    {
        // A scene without a GameObject named theOracle sends the game to scene 0.
        if (!GameObject.Find("theOracle"))
            Application.LoadLevel(0);

        // Applies the stored camera mode first; each of these calls also sets the Oculus toggle
        // pair's materials.
        if (theOracle.prefsOculusMode)
            OculusOn();
        else
            OculusOff();

        // Overwritten before help is first shown, since both help openers set page 1 or 4.
        helpScreen = 3;

        SoundManager.SetIgnoreLevelLoad(true);

        // Honors the stored music setting before any menu interaction.
        if (theOracle.prefsMusicPaused)
            SoundManager.StopMusic();

        // Focus starts on slot 1; the call also saves that button's material in lastMaterial and
        // plays the tap sound.
        currentX = 1;
        ActivateMenuObject(xObject[currentX]);

        // Starts the 0.2 s stick gate from now.
        lastXTime = Time.time;

        launching = false;


        // OculusOn and OculusOff above already set this pair; the blocks after it light the
        // autopilot and music pairs from theOracle.
        if (theOracle.prefsOculusMode)
        {
            menuOculusOnObject.renderer.material = materialMenuOn;
            menuOculusOffObject.renderer.material = materialMenuOff;
        }
        if (!theOracle.prefsOculusMode)
        {
            menuOculusOnObject.renderer.material = materialMenuOff;
            menuOculusOffObject.renderer.material = materialMenuOn;
        }

        // Autopilot on lights the normal flight option, autopilot off lights the hard one.
        if (theOracle.prefsAutoPilot)
        {
            menuFlightHardObject.renderer.material = materialMenuOff;
            menuFlightNormalObject.renderer.material = materialMenuOn;
        }
        if (!theOracle.prefsAutoPilot)
        {
            menuFlightHardObject.renderer.material = materialMenuOn;
            menuFlightNormalObject.renderer.material = materialMenuOff;
        }

        // Music paused lights the off option, otherwise the on option.
        if (theOracle.prefsMusicPaused)
        {
            menuMusicOnObject.renderer.material = materialMenuOff;
            menuMusicOffObject.renderer.material = materialMenuOn;
        }
        if (!theOracle.prefsMusicPaused)
        {
            menuMusicOnObject.renderer.material = materialMenuOn;
            menuMusicOffObject.renderer.material = materialMenuOff;
        }
    }

    /// <summary>
    /// Runs in a fixed order each frame: hover or gaze sets focus, the stick map for the current
    /// mode may move it, a press acts on whatever is focused, and the Oculus and Pause buttons
    /// switch camera mode last.
    /// </summary>
    public virtual void Update()
    {
        RaycastHit hit = new RaycastHit();

        if (theOracle.prefsOculusMode)
        {
            // Gaze mode casts from the VR camera straight ahead; only colliders tagged MenuItem
            // take focus, and hitting the already focused one does nothing, so the tap sound fires
            // only when focus changes.
            if (Physics.Raycast(camOculusObject.transform.position, camOculusObject.transform.forward, out hit))
            {
                oculusCursor.transform.position = hit.point;
                if (hit.collider.tag == "MenuItem")
                {
                    if (activeMenuObject != hit.collider.gameObject)
                        ActivateMenuObject(hit.collider.gameObject);
                }

            }
            else
            {
                // Nothing in view: the cursor is moved out of sight rather than disabled.
                oculusCursor.transform.position = new Vector3(0, -20000, 0);
            }
        }

        if (!theOracle.prefsOculusMode)
        {
            // Desktop mode casts through the mouse position; once a stick has moved focus,
            // xboxMode makes this branch park the cursor so the mouse cannot pull focus back.
            Ray ray = camMainObject.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit) && !xboxMode)
            {
                oculusCursor.transform.position = hit.point;
                if (hit.collider.tag == "MenuItem")
                {
                    if (activeMenuObject != hit.collider.gameObject)
                        ActivateMenuObject(hit.collider.gameObject);
                }

            }
            else
            {
                oculusCursor.transform.position = new Vector3(0, -20000, 0);
            }

        }

        // Exactly one stick map runs per frame; a mode switch pressed later in this frame only
        // changes the map from the next frame on.
        if (buttonModeTime)
            MenuXboxTime();
        if (!buttonModeTime)
            MenuXboxRings();

        // Thrust hands hover back to the mouse; it also counts as a press just below.
        if (Input.GetButtonDown("Thrust"))
        {
            xboxMode = false;
        }

        // Mouse click, Thrust or xbox thrust all select; launching blocks every branch once a
        // level is on its way.
        if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("Thrust") || Input.GetButtonDown("xbox thrust"))
        {
            if (!launching)
            {
                if (activeMenuObject)
                {
                    // Select sound with a small random pitch and volume; branches that move focus
                    // then call ActivateMenuObject, which replays this same AudioSource with the
                    // tap clip.
                    audio.clip = sndMenuSelect;
                    audio.pitch = Random.Range(0.95f, 1.05f); // drift
                    audio.volume = Random.Range(0.7f, 0.8f); // drift
                    audio.Play();
                }



                // Slot 1, top-left of the time grid in MenuXboxTime's map, opens the help TV at
                // page 1 instead of launching a level.
                if (activeMenuObject == xObject[1])
                {
                    // Deactivating these panels also takes their buttons' colliders out of the
                    // hover ray while help is shown.
                    menuLevelsObject.SetActive(false);
                    menuOptionsObject.SetActive(false);
                    menuLevelsTimeObject.SetActive(false);
                    menuLevelsRingObject.SetActive(false);
                    helpScreen = 1;
                    menuScreenObject.renderer.material = help1Material;
                    menuTVObject.SetActive(true);

                    // Slot 37 takes focus, a control the stick maps pair with slot 36 by left and
                    // right; lastXTime is reset so the stick waits 0.2 s before moving again.
                    currentX = 37;
                    ActivateMenuObject(xObject[currentX]);
                    lastXTime = Time.time;
                    // This press is done: the checks below would act on the help control just lit.
                    return;
                }
                // Slots 2 to 25 launch the level whose ID equals the slot. Each branch needs a
                // particle system on the button, and StartCoroutine runs GotoLevel up to its first
                // wait at once, so launching is already true when the call returns.
                if (activeMenuObject == xObject[2])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 2;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[3])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 3;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[4])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 4;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[5])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 5;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[6])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 6;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[7])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 7;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[8])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 8;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[9])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 9;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[10])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 10;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[11])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 11;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[12])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 12;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[13])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 13;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[14])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 14;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[15])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 15;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }


                if (activeMenuObject == xObject[16])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 16;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[17])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 17;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[18])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 18;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[19])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 19;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[20])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 20;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[21])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 21;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }


                // Only this branch and slot 50 also set currentLevelName; other launches leave
                // theOracle's name as it was.
                if (activeMenuObject == xObject[22])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 22;
                    theOracle.currentLevelName = "Mobile";
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[23])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 23;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[24])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 24;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[25])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 25;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }

                // Ring grid: slots 41 to 50 map to level IDs 26 to 35 by ID = slot - 15, so slot
                // 41 loads ID 26 and slot 50 loads ID 35.
                if (activeMenuObject == xObject[41])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 26;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[42])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 27;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[43])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 28;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[44])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 29;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[45])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 30;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[46])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 31;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[47])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 32;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[48])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 33;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[49])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 34;
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }
                if (activeMenuObject == xObject[50])
                {
                    activeMenuObject.particleSystem.Play();

                    theOracle.currentLevelID = 35;
                    theOracle.currentLevelName = "Columns";
                    StartCoroutine(GotoLevel(theOracle.currentLevelID));
                }



                // Quits the application; Unity ignores this call in the editor.
                if (activeMenuObject == menuQuit)
                {
                    Application.Quit();
                }

                // Opens the same help TV as slot 1, but at page 4.
                if (activeMenuObject == menuHelp)
                {
                    menuLevelsObject.SetActive(false);
                    menuOptionsObject.SetActive(false);
                    menuLevelsTimeObject.SetActive(false);
                    menuLevelsRingObject.SetActive(false);
                    helpScreen = 4;
                    menuScreenObject.renderer.material = help4Material;
                    menuTVObject.SetActive(true);

                    currentX = 37;
                    ActivateMenuObject(xObject[currentX]);
                    lastXTime = Time.time;
                    // Skips the remaining checks for the same reason as the slot 1 branch.
                    return;
                }

                // Closes help and restores the level panels, showing only the grid for the current
                // mode, then refocuses its first slot: 1 + 0 = 1 in time mode, 1 + 40 = 41 in ring
                // mode.
                if (activeMenuObject == menuBack)
                {
                    menuTVObject.SetActive(false);
                    menuLevelsObject.SetActive(true);
                    menuOptionsObject.SetActive(true);
                    menuLevelsTimeObject.SetActive(buttonModeTime);
                    menuLevelsRingObject.SetActive(!buttonModeTime);

                    currentX = 1 + buttonOffset;
                    ActivateMenuObject(xObject[currentX]);
                    lastXTime = Time.time;
                }

                // Switches to time mode. lastMaterial is set to materialMenuOn before
                // ActivateMenuObject runs, because that call restores xObject[26], still focused
                // here, to lastMaterial; the chosen mode button therefore stays lit when focus
                // moves to slot 1.
                if (activeMenuObject == xObject[26])
                {
                    buttonOffset = 0;
                    buttonModeTime = true;
                    menuLevelsTimeObject.SetActive(buttonModeTime);
                    menuLevelsRingObject.SetActive(!buttonModeTime);

                    currentX = 1;
                    xObject[26].renderer.material = materialMenuOn;
                    xObject[27].renderer.material = materialMenuOff;
                    lastMaterial = materialMenuOn;
                    ActivateMenuObject(xObject[currentX]);

                    lastXTime = Time.time;

                    // Tints the level box to mark the active mode.
                    menuLevelsObject.renderer.material = tvBoxBlueMaterial;
                }

                // Ring-mode counterpart: offset 40 and focus on slot 41; xObject[26] is not
                // focused at this point, so it is dimmed directly.
                if (activeMenuObject == xObject[27])
                {
                    buttonOffset = 40;
                    buttonModeTime = false;
                    menuLevelsTimeObject.SetActive(buttonModeTime);
                    menuLevelsRingObject.SetActive(!buttonModeTime);

                    currentX = 41;
                    xObject[27].renderer.material = materialMenuOn;
                    xObject[26].renderer.material = materialMenuOff;
                    lastMaterial = materialMenuOn;
                    ActivateMenuObject(xObject[currentX]);

                    lastXTime = Time.time;

                    menuLevelsObject.renderer.material = tvBoxGreenMaterial;
                }

                // Advances the help page with wraparound: from page 8, 8 + 1 = 9 > 8 resets to 1,
                // which shows help1Material.
                if (activeMenuObject == menuNext)
                {
                    helpScreen++;
                    if (helpScreen > 8)
                        helpScreen = 1;

                    if (helpScreen == 1)
                        menuScreenObject.renderer.material = help1Material;
                    if (helpScreen == 2)
                        menuScreenObject.renderer.material = help2Material;
                    if (helpScreen == 3)
                        menuScreenObject.renderer.material = help3Material;
                    if (helpScreen == 4)
                        menuScreenObject.renderer.material = help4Material;
                    if (helpScreen == 5)
                        menuScreenObject.renderer.material = help5Material;
                    if (helpScreen == 6)
                        menuScreenObject.renderer.material = help6Material;
                    if (helpScreen == 7)
                        menuScreenObject.renderer.material = help7Material;
                    if (helpScreen == 8)
                        menuScreenObject.renderer.material = help8Material;
                }

                // OculusOn already lights this object and dims its partner; setting lastMaterial
                // keeps this one lit once focus moves away, and the same holds for each toggle
                // branch below.
                if (activeMenuObject == menuOculusOnObject)
                {
                    theOracle.prefsOculusMode = true;
                    lastMaterial = materialMenuOn;
                    OculusOn();

                    // Stored under oculusMode as 1 or 0 next to theOracle's in-memory flag; the
                    // flight and music branches store autoPilot and musicPaused the same way.
                    PlayerPrefs.SetInt("oculusMode", 1);
                }

                if (activeMenuObject == menuOculusOffObject)
                {
                    theOracle.prefsOculusMode = false;
                    lastMaterial = materialMenuOn;
                    OculusOff();

                    PlayerPrefs.SetInt("oculusMode", 0);
                }


                // The hard flight option turns autopilot off and the normal option turns it on.
                if (activeMenuObject == menuFlightHardObject)
                {
                    theOracle.prefsAutoPilot = false;
                    menuFlightHardObject.renderer.material = materialMenuOn;
                    menuFlightNormalObject.renderer.material = materialMenuOff;
                    lastMaterial = materialMenuOn;
                    PlayerPrefs.SetInt("autoPilot", 0);
                }

                if (activeMenuObject == menuFlightNormalObject)
                {
                    theOracle.prefsAutoPilot = true;
                    menuFlightHardObject.renderer.material = materialMenuOff;
                    menuFlightNormalObject.renderer.material = materialMenuOn;
                    lastMaterial = materialMenuOn;
                    PlayerPrefs.SetInt("autoPilot", 1);
                }



                if (activeMenuObject == menuMusicOnObject)
                {
                    theOracle.prefsMusicPaused = false;
                    menuMusicOnObject.renderer.material = materialMenuOn;
                    menuMusicOffObject.renderer.material = materialMenuOff;
                    lastMaterial = materialMenuOn;
                    PlayerPrefs.SetInt("musicPaused", 0);

                    // Music restarts through SoundManager with the main-menu connection name.
                    SoundManager.PlayConnection("level-mainmenu");
                }

                if (activeMenuObject == menuMusicOffObject)
                {
                    theOracle.prefsMusicPaused = true;
                    menuMusicOnObject.renderer.material = materialMenuOff;
                    menuMusicOffObject.renderer.material = materialMenuOn;
                    lastMaterial = materialMenuOn;
                    PlayerPrefs.SetInt("musicPaused", 1);

                    // Music stops at once through SoundManager.
                    SoundManager.StopMusic();
                }
            }
        }

        // Outside the launching guard, so the Oculus button flips camera mode even while a level
        // is loading; the new value is saved to PlayerPrefs.
        if (Input.GetButtonUp("Oculus"))
        {
            theOracle.prefsOculusMode = !theOracle.prefsOculusMode;

            if (theOracle.prefsOculusMode)
            {
                OculusOn();
                PlayerPrefs.SetInt("oculusMode", 1);
                theOracle.prefsOculusMode = true;
            }
            else
            {
                OculusOff();
                PlayerPrefs.SetInt("oculusMode", 0);
                theOracle.prefsOculusMode = false;
            }
        }

        // Pause always drops to desktop mode and returns hover to the mouse.
        if (Input.GetButtonUp("Pause"))
        {
            xboxMode = false;
            OculusOff();
            PlayerPrefs.SetInt("oculusMode", 0);
            theOracle.prefsOculusMode = false;
        }

    }

    /// <summary>
    /// Moves focus to whichObject: the old focus gets back its saved material and drops 0.3 units,
    /// the new one saves its own material, lights up, rises 0.3 units and plays the tap, then
    /// currentX and the level preview follow. Example: going from slot 3 to slot 4, slot 3 is
    /// restored and lowered, slot 4 is raised, the scan finds 4, and 4 &lt; 26 shows
    /// levelScreen[4].
    /// </summary>
    public virtual void ActivateMenuObject(GameObject whichObject)
    {
        // Skipped on the first call and after GotoLevel clears focus, so nothing is restored or
        // lowered then.
        if (activeMenuObject)
        {
            activeMenuObject.renderer.material = lastMaterial;
            // Undoes the 0.3-unit lift this object got when it took focus.
            activeMenuObject.transform.position -= activeMenuObject.transform.up * 0.3f;
        }

        // Read before the highlight is applied, or the later restore would put back
        // materialMenuOn.
        lastMaterial = whichObject.renderer.material;
        whichObject.renderer.material = materialMenuOn;

        // Pitch and volume are drawn afresh each time, within 0.95 to 1.05 and 0.7 to 0.8.
        audio.clip = sndTap;
        audio.pitch = Random.Range(0.95f, 1.05f); // drift
        audio.volume = Random.Range(0.7f, 0.8f); // drift
        audio.Play();

        activeMenuObject = whichObject;
        // Lift is along the object's own up axis, matching the drop above so a button returns to
        // its exact place.
        activeMenuObject.transform.position += activeMenuObject.transform.up * 0.3f;

        int i;
        // Linear scan keeps currentX in step when focus came from the mouse or gaze; there is no
        // break, so a duplicate entry resolves to its highest slot, and an object not in xObject
        // leaves currentX unchanged.
        for (i = 0; i < 51; i++)
        {
            if (xObject[i] == activeMenuObject)
                currentX = i;
        }

        // Slots 0 to 25 and 41 to 50 have level previews; slots 26 to 40 leave the preview screen
        // as it was.
        if (currentX < 26)
            levelScreenObject.renderer.material = levelScreen[currentX];
        if (currentX > 40)
            levelScreenObject.renderer.material = levelScreen[currentX];
    }


    /// <summary>
    /// Enters VR view: enables vrController, turns off the desktop camera, moves the object
    /// carrying this script to a fixed pose, locks and hides the mouse pointer and lights the
    /// Oculus-on toggle.
    /// </summary>
    public virtual void OculusOn()
    {
        vrController.active = true;

        // Only one camera renders the menu, so the desktop Camera stays off while vrController is
        // active.
        camMainObject.GetComponent<Camera>().enabled = false;

        this.transform.position = new Vector3(192.9205f, 19.20511f, 158.5f);
        this.transform.eulerAngles = new Vector3(0, 330.685f, 0);
        Screen.lockCursor = true;
        Screen.showCursor = false;
        menuOculusOnObject.renderer.material = materialMenuOn;
        menuOculusOffObject.renderer.material = materialMenuOff;
    }

    /// <summary>
    /// Reverse of OculusOn with its own fixed pose: vrController off, desktop camera on, pointer
    /// free and visible, Oculus-off toggle lit.
    /// </summary>
    public virtual void OculusOff()
    {

        vrController.active = false;

        camMainObject.GetComponent<Camera>().enabled = true;

        this.transform.position = new Vector3(203.252f, 29.502f, 149.012f);
        this.transform.eulerAngles = new Vector3(14.674f, 342.428f, 0.162f);
        Screen.lockCursor = false;
        Screen.showCursor = true;
        menuOculusOnObject.renderer.material = materialMenuOff;
        menuOculusOffObject.renderer.material = materialMenuOn;
    }

    /// <summary>
    /// Launch sequence for whichLevel, which is both the level ID and the scene build index: blocks
    /// presses, removes the other time-grid buttons, waits 1 s, enables the main camera's
    /// CameraFollower, clears focus and loads the scene after another 1.5 s, 2.5 s in all.
    /// </summary>
    public virtual IEnumerator GotoLevel(int whichLevel)
    {
        // Set first so presses in this frame and after are ignored.
        launching = true;

        // currentX still holds the launched button's slot here, so that button survives.
        DeleteOtherButtons(currentX);

        // Pause while the launched button's particle system plays.
        yield return new WaitForSeconds(1.0f);

        // CameraFollower is looked up by name on the main camera object and must be present there,
        // since the result is used without a null check.
        CameraFollower camTemp = (CameraFollower)camMainObject.GetComponent("CameraFollower");
        camTemp.enabled = true;

        // With focus cleared, a later hover no longer restores or lowers the launched button, so
        // it stays raised and lit until the load.
        activeMenuObject = null;
        yield return new WaitForSeconds(1.5f);
        // The level ID doubles as the scene build index: slot 41 set ID 26, so scene 26 is loaded.
        Application.LoadLevel(whichLevel);
    }

    /// <summary>
    /// Destroys xObject[0] to xObject[25] except slot saveButton. For a ring launch saveButton is
    /// 41 to 50, so all 26 are removed and the ring buttons remain.
    /// </summary>
    public virtual void DeleteOtherButtons(int saveButton)
    {
        for (i = 0; i < 26; i++)
        {
            if (i != saveButton)
                Object.Destroy(xObject[i]);
        }
    }


    /// <summary>
    /// Stick navigation for time mode: each focusable slot has a neighbor per direction, and the
    /// chosen one is focused. Axis values past 0.2 either way count as a push, with negative xbox
    /// up meaning up and negative xbox left meaning left.
    /// </summary>
    public virtual void MenuXboxTime()
    {
        //U
        if (Input.GetAxis("xbox up") < -0.2f)
        {
            // A move needs more than 0.2 s since lastXTime; as each move resets it, holding the
            // stick repeats at most five times per second, and the first direction handled in a
            // frame, in the order up, down, left, right, blocks the rest.
            if (Time.time > lastXTime + 0.2f)
            {
                xboxMode = true;
                // Up: grid rows of five, 1 to 5 on top through 21 to 25, step back five, as 8 goes
                // to 3; the top row goes to 27, 27 goes to 26 and 26 to 21, and the side column
                // climbs 35, 34, 32, 30, 28 with 28 and 29 leaving to 25.
                if (currentX == 1)
                    currentX = 27;
                else if (currentX == 2)
                    currentX = 27;
                else if (currentX == 3)
                    currentX = 27;
                else if (currentX == 4)
                    currentX = 27;
                else if (currentX == 5)
                    currentX = 27;
                else if (currentX == 6)
                    currentX = 1;
                else if (currentX == 7)
                    currentX = 2;
                else if (currentX == 8)
                    currentX = 3;
                else if (currentX == 9)
                    currentX = 4;
                else if (currentX == 10)
                    currentX = 5;
                else if (currentX == 11)
                    currentX = 6;
                else if (currentX == 12)
                    currentX = 7;
                else if (currentX == 13)
                    currentX = 8;
                else if (currentX == 14)
                    currentX = 9;
                else if (currentX == 15)
                    currentX = 10;
                else if (currentX == 16)
                    currentX = 11;
                else if (currentX == 17)
                    currentX = 12;
                else if (currentX == 18)
                    currentX = 13;
                else if (currentX == 19)
                    currentX = 14;
                else if (currentX == 20)
                    currentX = 15;
                else if (currentX == 21)
                    currentX = 16;
                else if (currentX == 22)
                    currentX = 17;
                else if (currentX == 23)
                    currentX = 18;
                else if (currentX == 24)
                    currentX = 19;
                else if (currentX == 25)
                    currentX = 20;
                else if (currentX == 26)
                    currentX = 21;
                else if (currentX == 27)
                    currentX = 26;
                else if (currentX == 28)
                    currentX = 25;
                else if (currentX == 29)
                    currentX = 25;
                else if (currentX == 30)
                    currentX = 28;
                else if (currentX == 31)
                    currentX = 29;
                else if (currentX == 32)
                    currentX = 30;
                else if (currentX == 33)
                    currentX = 31;
                else if (currentX == 34)
                    currentX = 32;
                else if (currentX == 35)
                    currentX = 34;

                // A slot with no entry, such as 36 or 37 for up and down, keeps currentX; the same
                // object is then refocused, which leaves it lit and raised and replays the tap.
                ActivateMenuObject(xObject[currentX]);
                lastXTime = Time.time;
            }
        }



        //D
        if (Input.GetAxis("xbox up") > 0.2f)
        {
            if (Time.time > lastXTime + 0.2f)
            {
                xboxMode = true;
                // Down: five forward per row, as 3 goes to 8; the bottom row 21 to 25 goes to 26,
                // then 26 to 27 and 27 back to 1 at the top, and the side column runs 28 or 29, 30
                // or 31, 32 or 33, then 34, 35 and back to 28.
                if (currentX == 1)
                    currentX = 6;
                else if (currentX == 2)
                    currentX = 7;
                else if (currentX == 3)
                    currentX = 8;
                else if (currentX == 4)
                    currentX = 9;
                else if (currentX == 5)
                    currentX = 10;
                else if (currentX == 6)
                    currentX = 11;
                else if (currentX == 7)
                    currentX = 12;
                else if (currentX == 8)
                    currentX = 13;
                else if (currentX == 9)
                    currentX = 14;
                else if (currentX == 10)
                    currentX = 15;
                else if (currentX == 11)
                    currentX = 16;
                else if (currentX == 12)
                    currentX = 17;
                else if (currentX == 13)
                    currentX = 18;
                else if (currentX == 14)
                    currentX = 19;
                else if (currentX == 15)
                    currentX = 20;
                else if (currentX == 16)
                    currentX = 21;
                else if (currentX == 17)
                    currentX = 22;
                else if (currentX == 18)
                    currentX = 23;
                else if (currentX == 19)
                    currentX = 24;
                else if (currentX == 20)
                    currentX = 25;
                else if (currentX == 21)
                    currentX = 26;
                else if (currentX == 22)
                    currentX = 26;
                else if (currentX == 23)
                    currentX = 26;
                else if (currentX == 24)
                    currentX = 26;
                else if (currentX == 25)
                    currentX = 26;
                else if (currentX == 26)
                    currentX = 27;
                else if (currentX == 27)
                    currentX = 1;
                else if (currentX == 28)
                    currentX = 30;
                else if (currentX == 29)
                    currentX = 31;
                else if (currentX == 30)
                    currentX = 32;
                else if (currentX == 31)
                    currentX = 33;
                else if (currentX == 32)
                    currentX = 34;
                else if (currentX == 33)
                    currentX = 34;
                else if (currentX == 34)
                    currentX = 35;
                else if (currentX == 35)
                    currentX = 28;

                ActivateMenuObject(xObject[currentX]);
                lastXTime = Time.time;
            }
        }


        //L
        if (Input.GetAxis("xbox left") < -0.2f)
        {
            if (Time.time > lastXTime + 0.2f)
            {
                xboxMode = true;
                // Left: one step back within a row; each row's first slot jumps to the side column
                // (1 to 29, 6 to 31, 11 to 33, 16 to 34, 21 to 35), the column's left-hand slots
                // return to a row's last slot (28 to 5, 30 to 10, 32 to 15, 34 to 20, 35 to 25),
                // and 36 and 37 swap.
                if (currentX == 1)
                    currentX = 29;
                else if (currentX == 2)
                    currentX = 1;
                else if (currentX == 3)
                    currentX = 2;
                else if (currentX == 4)
                    currentX = 3;
                else if (currentX == 5)
                    currentX = 4;
                else if (currentX == 6)
                    currentX = 31;
                else if (currentX == 7)
                    currentX = 6;
                else if (currentX == 8)
                    currentX = 7;
                else if (currentX == 9)
                    currentX = 8;
                else if (currentX == 10)
                    currentX = 9;
                else if (currentX == 11)
                    currentX = 33;
                else if (currentX == 12)
                    currentX = 11;
                else if (currentX == 13)
                    currentX = 12;
                else if (currentX == 14)
                    currentX = 13;
                else if (currentX == 15)
                    currentX = 14;
                else if (currentX == 16)
                    currentX = 34;
                else if (currentX == 17)
                    currentX = 16;
                else if (currentX == 18)
                    currentX = 17;
                else if (currentX == 19)
                    currentX = 18;
                else if (currentX == 20)
                    currentX = 19;
                else if (currentX == 21)
                    currentX = 35;
                else if (currentX == 22)
                    currentX = 21;
                else if (currentX == 23)
                    currentX = 22;
                else if (currentX == 24)
                    currentX = 23;
                else if (currentX == 25)
                    currentX = 24;
                else if (currentX == 26)
                    currentX = 35;
                else if (currentX == 27)
                    currentX = 35;
                else if (currentX == 28)
                    currentX = 5;
                else if (currentX == 29)
                    currentX = 28;
                else if (currentX == 30)
                    currentX = 10;
                else if (currentX == 31)
                    currentX = 30;
                else if (currentX == 32)
                    currentX = 15;
                else if (currentX == 33)
                    currentX = 32;
                else if (currentX == 34)
                    currentX = 20;
                else if (currentX == 35)
                    currentX = 25;
                else if (currentX == 36)
                    currentX = 37;
                else if (currentX == 37)
                    currentX = 36;
                ActivateMenuObject(xObject[currentX]);
                lastXTime = Time.time;
            }
        }


        //R
        if (Input.GetAxis("xbox left") > 0.2f)
        {
            if (Time.time > lastXTime + 0.2f)
            {
                xboxMode = true;
                // Right mirrors left, so each row loops through the side column: 1, 2, 3, 4, 5,
                // 28, 29 and back to 1. Single-slot rows go straight across, as 20 to 34 to 16,
                // and 26 and 27 both lead to 35.
                if (currentX == 1)
                    currentX = 2;
                else if (currentX == 2)
                    currentX = 3;
                else if (currentX == 3)
                    currentX = 4;
                else if (currentX == 4)
                    currentX = 5;
                else if (currentX == 5)
                    currentX = 28;
                else if (currentX == 6)
                    currentX = 7;
                else if (currentX == 7)
                    currentX = 8;
                else if (currentX == 8)
                    currentX = 9;
                else if (currentX == 9)
                    currentX = 10;
                else if (currentX == 10)
                    currentX = 30;
                else if (currentX == 11)
                    currentX = 12;
                else if (currentX == 12)
                    currentX = 13;
                else if (currentX == 13)
                    currentX = 14;
                else if (currentX == 14)
                    currentX = 15;
                else if (currentX == 15)
                    currentX = 32;
                else if (currentX == 16)
                    currentX = 17;
                else if (currentX == 17)
                    currentX = 18;
                else if (currentX == 18)
                    currentX = 19;
                else if (currentX == 19)
                    currentX = 20;
                else if (currentX == 20)
                    currentX = 34;
                else if (currentX == 21)
                    currentX = 22;
                else if (currentX == 22)
                    currentX = 23;
                else if (currentX == 23)
                    currentX = 24;
                else if (currentX == 24)
                    currentX = 25;
                else if (currentX == 25)
                    currentX = 35;
                else if (currentX == 26)
                    currentX = 35;
                else if (currentX == 27)
                    currentX = 35;
                else if (currentX == 28)
                    currentX = 29;
                else if (currentX == 29)
                    currentX = 1;
                else if (currentX == 30)
                    currentX = 31;
                else if (currentX == 31)
                    currentX = 6;
                else if (currentX == 32)
                    currentX = 33;
                else if (currentX == 33)
                    currentX = 11;
                else if (currentX == 34)
                    currentX = 16;
                else if (currentX == 35)
                    currentX = 21;
                else if (currentX == 36)
                    currentX = 37;
                else if (currentX == 37)
                    currentX = 36;

                ActivateMenuObject(xObject[currentX]);
                lastXTime = Time.time;
            }
        }
    }


    /// <summary>
    /// Stick navigation for ring mode, with the same thresholds, 0.2 s gate and direction order as
    /// MenuXboxTime; the ring grid of 41 to 45 above 46 to 50 replaces the time grid, and the mode
    /// buttons and side column join onto it.
    /// </summary>
    public virtual void MenuXboxRings()
    {
        //U
        if (Input.GetAxis("xbox up") < -0.2f)
        {
            if (Time.time > lastXTime + 0.2f)
            {
                xboxMode = true;
                // Up: the lower ring row steps to the upper, as 46 goes to 41, the upper row goes
                // to 27, 27 goes to 26 and 26 to 46 closes the loop; side column entries match the
                // time map.
                if (currentX == 26)
                    currentX = 46;
                else if (currentX == 27)
                    currentX = 26;
                else if (currentX == 28)
                    currentX = 25;
                else if (currentX == 29)
                    currentX = 25;
                else if (currentX == 30)
                    currentX = 28;
                else if (currentX == 31)
                    currentX = 29;
                else if (currentX == 32)
                    currentX = 30;
                else if (currentX == 33)
                    currentX = 31;
                else if (currentX == 34)
                    currentX = 32;
                else if (currentX == 35)
                    currentX = 34;
                else if (currentX == 41)
                    currentX = 27;
                else if (currentX == 42)
                    currentX = 27;
                else if (currentX == 43)
                    currentX = 27;
                else if (currentX == 44)
                    currentX = 27;
                else if (currentX == 45)
                    currentX = 27;
                else if (currentX == 46)
                    currentX = 41;
                else if (currentX == 47)
                    currentX = 42;
                else if (currentX == 48)
                    currentX = 43;
                else if (currentX == 49)
                    currentX = 44;
                else if (currentX == 50)
                    currentX = 45;
                ActivateMenuObject(xObject[currentX]);
                lastXTime = Time.time;
            }
        }



        //D
        if (Input.GetAxis("xbox up") > 0.2f)
        {
            if (Time.time > lastXTime + 0.2f)
            {
                xboxMode = true;
                // Down: 26, 27, the upper ring row, the lower ring row and back to 26 make a
                // vertical loop through each ring column, as 43 goes to 48 and then to 26.
                if (currentX == 26)
                    currentX = 27;
                else if (currentX == 27)
                    currentX = 41;
                else if (currentX == 28)
                    currentX = 30;
                else if (currentX == 29)
                    currentX = 31;
                else if (currentX == 30)
                    currentX = 32;
                else if (currentX == 31)
                    currentX = 33;
                else if (currentX == 32)
                    currentX = 34;
                else if (currentX == 33)
                    currentX = 34;
                else if (currentX == 34)
                    currentX = 35;
                else if (currentX == 35)
                    currentX = 28;
                else if (currentX == 41)
                    currentX = 46;
                else if (currentX == 42)
                    currentX = 47;
                else if (currentX == 43)
                    currentX = 48;
                else if (currentX == 44)
                    currentX = 49;
                else if (currentX == 45)
                    currentX = 50;
                else if (currentX == 46)
                    currentX = 26;
                else if (currentX == 47)
                    currentX = 26;
                else if (currentX == 48)
                    currentX = 26;
                else if (currentX == 49)
                    currentX = 26;
                else if (currentX == 50)
                    currentX = 26;
                ActivateMenuObject(xObject[currentX]);
                lastXTime = Time.time;
            }
        }


        //L
        if (Input.GetAxis("xbox left") < -0.2f)
        {
            if (Time.time > lastXTime + 0.2f)
            {
                xboxMode = true;
                // Left: row starts wrap into the side column, 41 to 29 and 46 to 31; the column's
                // left-hand slots return to a row's end, 28 to 45 and 30, 32, 34 and 35 to 50.
                if (currentX == 26)
                    currentX = 35;
                else if (currentX == 27)
                    currentX = 35;
                else if (currentX == 28)
                    currentX = 45;
                else if (currentX == 29)
                    currentX = 28;
                else if (currentX == 30)
                    currentX = 50;
                else if (currentX == 31)
                    currentX = 30;
                else if (currentX == 32)
                    currentX = 50;
                else if (currentX == 33)
                    currentX = 32;
                else if (currentX == 34)
                    currentX = 50;
                else if (currentX == 35)
                    currentX = 50;
                else if (currentX == 36)
                    currentX = 37;
                else if (currentX == 37)
                    currentX = 36;
                else if (currentX == 41)
                    currentX = 29;
                else if (currentX == 42)
                    currentX = 41;
                else if (currentX == 43)
                    currentX = 42;
                else if (currentX == 44)
                    currentX = 43;
                else if (currentX == 45)
                    currentX = 44;
                else if (currentX == 46)
                    currentX = 31;
                else if (currentX == 47)
                    currentX = 46;
                else if (currentX == 48)
                    currentX = 47;
                else if (currentX == 49)
                    currentX = 48;
                else if (currentX == 50)
                    currentX = 49;

                ActivateMenuObject(xObject[currentX]);
                lastXTime = Time.time;
            }
        }


        //R
        if (Input.GetAxis("xbox left") > 0.2f)
        {
            if (Time.time > lastXTime + 0.2f)
            {
                xboxMode = true;
                // Right: the upper row loops 41 through 45, then 28, 29 and back to 41, and the
                // lower row 46 through 50, then 30, 31 and back to 46; 33, 34 and 35 also lead to
                // 46.
                if (currentX == 26)
                    currentX = 35;
                else if (currentX == 27)
                    currentX = 35;
                else if (currentX == 28)
                    currentX = 29;
                else if (currentX == 29)
                    currentX = 41;
                else if (currentX == 30)
                    currentX = 31;
                else if (currentX == 31)
                    currentX = 46;
                else if (currentX == 32)
                    currentX = 33;
                else if (currentX == 33)
                    currentX = 46;
                else if (currentX == 34)
                    currentX = 46;
                else if (currentX == 35)
                    currentX = 46;
                else if (currentX == 36)
                    currentX = 37;
                else if (currentX == 37)
                    currentX = 36;
                else if (currentX == 41)
                    currentX = 42;
                else if (currentX == 42)
                    currentX = 43;
                else if (currentX == 43)
                    currentX = 44;
                else if (currentX == 44)
                    currentX = 45;
                else if (currentX == 45)
                    currentX = 28;
                else if (currentX == 46)
                    currentX = 47;
                else if (currentX == 47)
                    currentX = 48;
                else if (currentX == 48)
                    currentX = 49;
                else if (currentX == 49)
                    currentX = 50;
                else if (currentX == 50)
                    currentX = 30;
                ActivateMenuObject(xObject[currentX]);
                lastXTime = Time.time;
            }
        }
    }

}
