/*
 * Drives one networked player in a bunny-hop time-trial game, with each instance tied to a Photon
 * view. For the locally owned view, it turns touch buttons or a joystick into turning, speed gain
 * and automatic jumps, and moves either the CharacterController or, on surf ramps, the Rigidbody.
 * Awake and SStart hold time almost still and show a start prompt, and the first touch in
 * LateUpdate sets timeScale back to 1. Collisions tagged Deadly or Finish lead to Dead and Finish,
 * which stop time again, store best times in PlayerPrefs, grant points and post leaderboard
 * scores. Static Globals carries the death, finish, timer and mode flags shared with other
 * scripts, and raceController holds the "~"-separated nickname list that Start adds to and
 * OnDestroy removes from. Remote views receive skin and rank data by RPC and play their own
 * landing sounds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class BHopController : Photon.MonoBehaviour
{



    //=====================MapNames for LB=========================

    public string mapIdentificator;

    //=====================MapNames for LB=========================




    //=====================SKINS INIT=========================

    //=====================HANDS=========================
    public GameObject hands;
    /// <summary>
    /// Hand rigs chosen by skin id range, both in SStart and in setSkinsIDs: 1–11 knife, 12–14
    /// bayonet, 15–17 butterfly, 18–20 karambit.
    /// </summary>
    public GameObject handsKnife;
    public GameObject handsBayonet;
    public GameObject handsButterfly;
    public GameObject handsKarambit;

    /// <summary>
    /// Pistol rigs use ids 21–22 for the Glock and 23–24 for the USP.
    /// </summary>
    public GameObject handsGlock18;
    public GameObject handsUSP;

    /// <summary>
    /// Rifle rigs use ids 25–26 for the AK, 27–28 for the M4 and 29–30 for the AWP.
    /// </summary>
    public GameObject handsAK47;
    public GameObject handsM4A1;
    public GameObject handsAWP;
    //=====================HANDS=========================



    public GameObject countFPS; // FPS




    /// <summary>
    /// Start overwrites all five tuning values below from the mode flag, so inspector values are
    /// replaced: normal mode uses 4, 15, 3, 7 and 1, and speedrun uses 4, 12, 3, 1 and 1. The
    /// sliders can change gravity and sensitivity later.
    /// </summary>
    public float defSpeed = 4f; // Стандартная скорость
    public float gravity = 15f; // Гравитация
    public float sensitivity = 3f; // Чувствительность
    /// <summary>
    /// Speed gained per second while strafing in the air; it also scales surf gain and the surf
    /// lerp rate. In speedrun, FixedUpdate sets it to 0.3 while speed is above 10 and to 1
    /// otherwise.
    /// </summary>
    public float bonusSpeed = 7f; // Макс. возможный доп. скоростной лимит
    /// <summary>
    /// Multiplier on the button turn rate. In speedrun, outward swipes at the screen edges raise
    /// it, and resetGyro plus touch begin and end put it back to 1.
    /// </summary>
    public float rotQ = 1f; // Текущий лимит
    public ChatNewGui chatManager;
    public UnityEngine.UI.Text wrUI;

    /// <summary>
    /// Forward speed in units per second. LateUpdate multiplies the facing direction by it, and
    /// grounded frames reset it to defSpeed outside speedrun.
    /// </summary>
    public float speed = 6f; // Текущая скорость
    /// <summary>
    /// Camera pitch in degrees. Start reads it from the cameratilt pref, and vertical swipes move
    /// it within -90..90.
    /// </summary>
    private float baseAngle = 30f;



    /// <summary>
    /// Gates swipe handling in FixedUpdate. It defaults to true, and only the local branch of
    /// SStart reads the useSwipe pref into it.
    /// </summary>
    private bool useSlide = true; // Swipe control
    /// <summary>
    /// False until the first touch, or a mouse click in the editor. Until then LateUpdate resets
    /// the gyro each frame and time stays nearly stopped.
    /// </summary>
    private bool isStarted = false; // Is game begin?
    /// <summary>
    /// Latch so the landing footstep plays once per landing: it is cleared while airborne and on
    /// every controller hit, and set again after the sound.
    /// </summary>
    private bool landedSound = true;


    //CurrentSKIN
    private int curr_invID = 0;
    /// <summary>
    /// Gloves skin id. Like curr_invID it is 1-based, because material lookups use id - 1, so it
    /// must be at least 1 whenever a rig range is matched.
    /// </summary>
    private int curr_invIDGloves = 0;
    //CurrentSKIN

    //=====================
    public Camera main_cam;
    /// <summary>
    /// Moves the player outside surf. SurfEnable turns it off while the Rigidbody below takes over
    /// on SurfPlanka surfaces.
    /// </summary>
    public CharacterController player;
    /// <summary>
    /// Rigidbody used only while surfing; SurfEnable makes it non-kinematic with gravity on.
    /// </summary>
    public Rigidbody player2;
    public UnityEngine.UI.Text secondsText;
    public UnityEngine.UI.Text speedText;
    /// <summary>
    /// Velocity passed to CharacterController.Move. LateUpdate rebuilds x and z from speed each
    /// frame, while y keeps falling by gravity and is set to 5.2 on a jump.
    /// </summary>
    public Vector3 velocity;
    //=====================

    //=====================Knifes&Gloves=========================
    public SkinnedMeshRenderer knife_vis;
    public SkinnedMeshRenderer bayonet1_vis;
    public SkinnedMeshRenderer bayonet2_vis;
    public SkinnedMeshRenderer butterfly_vis;
    public SkinnedMeshRenderer karambit_vis;

    //              GLOCK

    public SkinnedMeshRenderer glock18_vis1;
    public SkinnedMeshRenderer glock18_vis2;

    //                     USP
    public SkinnedMeshRenderer usp_vis1;
    public SkinnedMeshRenderer usp_vis2;

    // AK                 ||
    public SkinnedMeshRenderer ak47_vis1;
    public SkinnedMeshRenderer ak47_vis2;

    // M4                 ||
    public SkinnedMeshRenderer m4a1_vis1;
    public SkinnedMeshRenderer m4a1_vis2;

    // AWP                ||
    public SkinnedMeshRenderer awp_vis1;
    public SkinnedMeshRenderer awp_vis2;

    /// <summary>
    /// Scratch array: Renderer.materials returns a copy, so each skin change edits this copy and
    /// assigns it back to the renderer.
    /// </summary>
    public Material[] mats;
    /// <summary>
    /// Indexed by skin id - 1. With ids up to 30, a skin in the last range needs 30 entries here;
    /// gloves_invset is indexed the same way by the gloves id.
    /// </summary>
    public Material[] knife_invset;
    public Material[] gloves_invset;
    //=====================Knifes&Glovess=========================


    //=====================Screens&Buttonss=========================

    public GameObject player_body;

    public GameObject startText;
    public GameObject blackScreen;
    public GameObject deadScreen;
    public GameObject pauseScreen;
    public GameObject finishScreen;

    /// <summary>
    /// Overlay that hitSplash shows for one second. SStart swaps in gameCanvas/hitSplash when that
    /// object exists and hides it.
    /// </summary>
    public GameObject hit_splash;
    /// <summary>
    /// autoR clicks this button through code to respawn without player input.
    /// </summary>
    public UnityEngine.UI.Button respButton;

    //=====================Screens&Buttons=========================




    //======================Basemovement==========================



    // For button control
    private int touches = 0;
    /// <summary>
    /// Which button was touched last, 1 for left and 2 for right. With two fingers down it decides
    /// the turn direction, and it is cleared when touches drops to 0.
    /// </summary>
    private int lastTouchId = 0;
    /// <summary>
    /// Held-button flags set by the strafe on and off handlers; LateUpdate reads them only when
    /// exactly one finger is down.
    /// </summary>
    private bool leftBtn = false;
    private bool rightBtn = false;
    /// <summary>
    /// Set by the joystick jump handlers. In joystick mode a grounded frame jumps only while this
    /// is true, whereas button mode jumps on every grounded frame.
    /// </summary>
    private bool isJumping = false;
    /// <summary>
    /// The teleport is deferred: a controller hit stores the target here, and the next LateUpdate
    /// applies it before that frame's move step.
    /// </summary>
    private bool isTeleport = false;
    private Vector3 tpPos;
    private Quaternion tpRot;
    //======================Basemovement==========================



    //==================Finished&Records=============================
    public UnityEngine.UI.Text yourtimeUI;
    public UnityEngine.UI.Text besttimeUI;
    public UnityEngine.UI.Text rewardUI;
    //==================Finished&Records=============================


    //==================Gyroscope=============================
    private Quaternion initQuat;
    /// <summary>
    /// Set from the useGyro pref in SStart; it enables camera pitch from device attitude in
    /// LateUpdate.
    /// </summary>
    private bool useGyro;
    //==================Gyroscope=============================


    //==================BhopButtons=============================
    private bool useButtons;
    public GameObject useButtons_panel;
    //==================BhopButtons==============================



    //==================BhopJoystick=============================
    private bool useJoystick;
    public GameObject useJoystick_panel;
    //==================BhopJoystick==============================


    //=====================AdMob=========================
    public AdMobManager admob_manager;
    //=====================AdMob=========================





    //=====================AUDIO=========================
    public Camera playa_cam;
    public Camera playa_cam2;
    public AudioListener playa_audio;
    public AudioSource audio_source;


    /// <summary>
    /// Seconds since the last joystick-mode footstep; steps repeat at most every 0.6 s while
    /// grounded.
    /// </summary>
    private float footstepTime = 0.0f;
    public AudioClip footsteps_def;
    /// <summary>
    /// Armed on each grounded frame. In speedrun, the first steep-surface hit after a landing cuts
    /// speed and disarms it.
    /// </summary>
    private bool toucheReset = false;
    //=====================AUDIO=========================



    //=====================/// Footsteps///=========================
    private bool playFootsteps = false;
    //=====================/// Footsteps///=========================






    //=====================Animator=========================
    public Animator pl_anim;
    //=====================Animator=========================




    public float local_time;
    /// <summary>
    /// The nickname shown above the player, which is also the key for this player's entries in
    /// raceController's lists.
    /// </summary>
    public TextMesh txt_nickname;




    //====================Server-Hosted==================
    public RPCHandler RPC_Handler;
    //====================Server-Hosted==================



    //====================SpeedRun==================
    public bool isSpeedrun;
    //====================SpeedRun==================

    public bool isVibro;






    //====================Rank System==================
    private float initPos;
    /// <summary>
    /// Rank badge of a remote player, set from the rank received through RPC_SyncRank.
    /// </summary>
    public SpriteRenderer _rankUI;
    /// <summary>
    /// Must hold 24 sprites, because rank_img returns indices 0 through 23.
    /// </summary>
    public Sprite[] ranks_img;
    //====================Rank System==================







    private float hackTimer = 0f;
    /// <summary>
    /// Speed sampled every 0.1 s in FixedUpdate. A rise of more than 10 between two samples resets
    /// speed to defSpeed.
    /// </summary>
    private float lastChSpeed = 0f;
    /// <summary>
    /// True while the latest contact is a SurfPlanka; it switches LateUpdate to Rigidbody movement.
    /// </summary>
    private bool issurfing = false;
    /// <summary>
    /// True after leaving a surf surface. In that state air strafing adds speed and gravity uses
    /// the gravity field.
    /// </summary>
    private bool flying = false;
    /// <summary>
    /// Previous surf contact point; OnCollisionStay compares its height with the new one to tell
    /// downhill from uphill.
    /// </summary>
    private Vector3 lastpoint;



    /// <summary>
    /// Accumulated surf gain or loss since the last contact began; OnCollisionEnter and
    /// OnCollisionExit reset it to 0.
    /// </summary>
    private float surfspeed = 0f;
    /// <summary>
    /// Speed at the moment of surf contact; the surf lerp targets this plus surfspeed.
    /// </summary>
    private float surfstartspeed = 0f;
    /// <summary>
    /// Downhill gain factor for surfing, set by a slider; uphill always subtracts 1.
    /// </summary>
    private float surfcoef = 1;

    /// <summary>
    /// Table reader used for JoySens, Bunny Points and Min time lookups.
    /// </summary>
    private ExcelParser excelpars;
    /// <summary>
    /// Read by onLeaderboardLoadComplete for its scores and id.
    /// </summary>
    private ILeaderboard highScoresBoard;

    /// <summary>
    /// Only the local view stops time and links chat. Chat is linked only when CanvasChat exists
    /// and the enableChat pref is 1.
    /// </summary>
    private void Awake()
    {
        if (photonView.isMine)
        {
            // With a near-zero timeScale, physics, coroutine waits and Globals.Time (which adds
            // Time.deltaTime) barely advance until LateUpdate sets the scale to 1.
            Time.timeScale = 0.0000001f;
            if (GameObject.Find("CanvasChat") != null && PlayerPrefs.GetInt("enableChat") == 1)
            {
                this.chatManager = GameObject.Find("CanvasChat").GetComponent<ChatNewGui>();
            }

        }
    }

    /// <summary>
    /// Runs for local and remote views alike: it registers the nickname with raceController, then
    /// applies mode tuning and saved camera settings.
    /// </summary>
    private void Start()
    {



        // The owner's Photon nickname, so each remote copy shows its own player's name.
        txt_nickname.text = photonView.owner.NickName;
        // curplayers is a "~"-separated list. The local player is prepended with " (you)", while
        // remote players are appended.
        if (this.gameObject.name == "playa_local")
            FindObjectOfType<raceController>().curplayers = txt_nickname.text + " (you)" + ((FindObjectOfType<raceController>().curplayers.Length > 0) ? "~" : "") + FindObjectOfType<raceController>().curplayers;
        else
            FindObjectOfType<raceController>().curplayers += ((FindObjectOfType<raceController>().curplayers.Length > 0) ? "~" : "") + txt_nickname.text;
        // Removes this nickname's entry from the spectator list.
        FindObjectOfType<raceController>().curspectators = raceController.RemoveName(FindObjectOfType<raceController>().curspectators, txt_nickname.text);





        // The two blocks below check opposite conditions, so exactly one of them runs.
        isSpeedrun = Globals.isSpeedrun;



        if (!isSpeedrun)
        {
            defSpeed = 4f;
            gravity = 15f;
            sensitivity = 3f;
            bonusSpeed = 7f;
            rotQ = 1f;
        }
        // Speedrun lowers gravity from 15 to 12 and bonusSpeed from 7 to 1; FixedUpdate then
        // switches bonusSpeed between 1 and 0.3.
        if (isSpeedrun)
        {
            defSpeed = 4f;
            gravity = 12f;
            sensitivity = 3f;
            bonusSpeed = 1f;
            rotQ = 1f;
        }



        // Saved settings override the tuning above. With no saved value, the value in place stays.
        sensitivity = PlayerPrefs.GetFloat("sensitivity", sensitivity);
        main_cam.fieldOfView = PlayerPrefs.GetFloat("fieldofview", main_cam.fieldOfView);
        baseAngle = PlayerPrefs.GetFloat("cameratilt", baseAngle);
        // Applies the pitch at once, so the camera matches the saved tilt before any swipe.
        main_cam.transform.localRotation = Quaternion.Euler(baseAngle, 0, 0);

        // Always resets rotQ to 1. The gyro part runs only when useGyro is on and swipe is off,
        // and useGyro stays false until SStart reads its pref.
        resetGyro();
    }

    /// <summary>
    /// Gathers component and HUD references, then for the local view reads every preference, sets
    /// up the skins and HUD toggles and shows the start prompt. The final speed, animation and gyro
    /// resets run for every view.
    /// </summary>
    public void SStart()
    {
        isSpeedrun = Globals.isSpeedrun;
        player = gameObject.GetComponent<CharacterController>();
        player2 = gameObject.GetComponent<Rigidbody>();
        // SecondsText must be active when this runs, because GameObject.Find returns null for
        // missing or inactive objects and GetComponent on that null throws.
        secondsText = GameObject.Find("SecondsText").GetComponent<UnityEngine.UI.Text>();
        // Find sees only active objects, and a respawn finds SpeedText hidden when the speed display is off.
        if (!speedText) speedText = GameObject.Find("SpeedText").GetComponent<UnityEngine.UI.Text>();

        if (photonView.isMine)
        {
            // The path lookup finds hitSplash under gameCanvas; it stays hidden until
            // RPC_TakeItBoy shows it.
            if (GameObject.Find("gameCanvas/hitSplash"))
            {
                hit_splash = GameObject.Find("gameCanvas/hitSplash");
                hit_splash.SetActive(false);
            }







            if (isSpeedrun == false)
            {
                // The leaderboard id comes from the scene name, and scenes not in the list fall
                // back to the tundra board.
                mapIdentificator = set_MapID(SceneManager.GetActiveScene().name, "");
            }
            else
            {
                mapIdentificator = set_MapIDSpeed(SceneManager.GetActiveScene().name, "");
            }


            // Finish and the joystick speed gain both use this reference, so an ExcelParser must
            // exist in the scene.
            excelpars = FindObjectOfType<ExcelParser>();





            // Dead runs only while this flag is false, so clearing it lets the next Deadly hit
            // count.
            Globals.Dead = false;

            // Clears finger and button state, so input held at death or finish does not steer the
            // new run.
            Input.multiTouchEnabled = true;
            touches = 0;
            lastTouchId = 0;
            leftBtn = false;
            rightBtn = false;
            isJumping = false;
            Globals.LastLevel = SceneManager.GetActiveScene().name;
            sensitivity = PlayerPrefs.GetFloat("sensitivity", sensitivity);
            main_cam.fieldOfView = PlayerPrefs.GetFloat("fieldofview", main_cam.fieldOfView);
            // GetInt returns 0 for a missing key, and an id of 0 matches no rig range below.
            curr_invID = PlayerPrefs.GetInt("curr_invID");
            curr_invIDGloves = PlayerPrefs.GetInt("curr_invIDGloves");


            // The base hands are shown and the four melee rigs hidden. The range checks then
            // enable at most one rig, and an id of 0 or above 30 enables none.
            if (PlayerPrefs.GetInt("showHands") == 1)
            {
                hands.SetActive(true);
                handsKnife.SetActive(false);
                handsBayonet.SetActive(false);
                handsButterfly.SetActive(false);
                handsKarambit.SetActive(false);


                // Example: knife id 5 with gloves id 3 enables the knife rig and puts
                // knife_invset[4] in slot 0 and gloves_invset[2] in slot 1 of the same renderer.
                if ((curr_invID > 0) && (curr_invID <= 11))
                {
                    handsKnife.SetActive(true);

                    mats = knife_vis.materials;
                    mats[0] = knife_invset[curr_invID - 1];
                    mats[1] = gloves_invset[curr_invIDGloves - 1];
                    knife_vis.materials = mats;
                }

                // Bayonet and gun rigs split knife and gloves across two renderers, so each of
                // those renderers takes its material in slot 0.
                if ((curr_invID > 11) && (curr_invID <= 14))
                {
                    handsBayonet.SetActive(true);

                    mats = bayonet1_vis.materials;
                    mats[0] = knife_invset[curr_invID - 1];


                    bayonet1_vis.materials = mats;

                    mats = bayonet2_vis.materials;
                    mats[0] = gloves_invset[curr_invIDGloves - 1];

                    bayonet2_vis.materials = mats;
                }

                if ((curr_invID > 14) && (curr_invID <= 17))
                {
                    handsButterfly.SetActive(true);

                    mats = butterfly_vis.materials;
                    mats[0] = knife_invset[curr_invID - 1];
                    mats[1] = gloves_invset[curr_invIDGloves - 1];
                    butterfly_vis.materials = mats;
                }

                if ((curr_invID > 17) && (curr_invID <= 20))
                {
                    handsKarambit.SetActive(true);

                    mats = karambit_vis.materials;
                    mats[0] = knife_invset[curr_invID - 1];
                    mats[1] = gloves_invset[curr_invIDGloves - 1];
                    karambit_vis.materials = mats;
                }

                // Glock ids 21–22 use knife_invset[20] and knife_invset[21].
                if ((curr_invID > 20) && (curr_invID <= 22))
                {
                    handsGlock18.SetActive(true);

                    mats = glock18_vis1.materials;
                    mats[0] = knife_invset[curr_invID - 1];
                    glock18_vis1.materials = mats;

                    mats = glock18_vis2.materials;
                    mats[0] = gloves_invset[curr_invIDGloves - 1];
                    glock18_vis2.materials = mats;
                }

                if ((curr_invID > 22) && (curr_invID <= 24))
                {
                    handsUSP.SetActive(true);

                    mats = usp_vis1.materials;
                    mats[0] = knife_invset[curr_invID - 1];
                    usp_vis1.materials = mats;

                    mats = usp_vis2.materials;
                    mats[0] = gloves_invset[curr_invIDGloves - 1];
                    usp_vis2.materials = mats;
                }

                if ((curr_invID > 24) && (curr_invID <= 26))
                {
                    handsAK47.SetActive(true);

                    mats = ak47_vis1.materials;
                    mats[0] = knife_invset[curr_invID - 1];
                    ak47_vis1.materials = mats;

                    mats = ak47_vis2.materials;
                    mats[0] = gloves_invset[curr_invIDGloves - 1];
                    ak47_vis2.materials = mats;
                }

                if ((curr_invID > 26) && (curr_invID <= 28))
                {
                    handsM4A1.SetActive(true);

                    mats = m4a1_vis1.materials;
                    mats[0] = knife_invset[curr_invID - 1];
                    m4a1_vis1.materials = mats;

                    mats = m4a1_vis2.materials;
                    mats[0] = gloves_invset[curr_invIDGloves - 1];
                    m4a1_vis2.materials = mats;
                }

                if ((curr_invID > 28) && (curr_invID <= 30))
                {
                    handsAWP.SetActive(true);

                    mats = awp_vis1.materials;
                    mats[0] = knife_invset[curr_invID - 1];
                    awp_vis1.materials = mats;

                    mats = awp_vis2.materials;
                    mats[0] = gloves_invset[curr_invIDGloves - 1];
                    awp_vis2.materials = mats;
                }





            }
            else hands.SetActive(false);




            countFPS.SetActive(PlayerPrefs.GetInt("showFPS") == 1);

            // Each pref toggle below counts as on only when the stored value is exactly 1; a
            // missing key reads as 0 and means off.
            if (PlayerPrefs.GetInt("enableSound") == 1)
            {
                playFootsteps = true;
            }
            else
            {
                playFootsteps = false;
            }

            if (PlayerPrefs.GetInt("enableSpeed") == 1)
            {
                speedText.gameObject.SetActive(true);
            }
            else
            {
                speedText.gameObject.SetActive(false);
            }


            if (PlayerPrefs.GetInt("enableVibro") == 1)
            {
                isVibro = true;
            }
            else
            {
                isVibro = false;
            }

            // Every SStart puts the run back behind the start prompt, and LateUpdate clears it on
            // the first touch.
            isStarted = false;
            startText.SetActive(true);

            if (PlayerPrefs.GetInt("useSwipe") == 1)
            {
                useSlide = true;
            }
            else
            {
                useSlide = false;
            }

            if (PlayerPrefs.GetInt("useGyro") == 1)
            {
                useGyro = true;
                Input.gyro.enabled = true;
                resetGyro();
            }
            else
            {
                useGyro = false;
                Input.gyro.enabled = false;
            }

            // Buttons are checked before the joystick, so when both prefs are 1 the joystick wins.
            // When neither is 1, both flags keep their previous values and LateUpdate reads no
            // steering input.
            if (PlayerPrefs.GetInt("useButtons") == 1)
            {
                useButtons = true;
                useButtons_panel.SetActive(true);

                useJoystick = false;
                useJoystick_panel.SetActive(false);
            }
            if (PlayerPrefs.GetInt("useJoystick") == 1)
            {
                useJoystick = true;
                useJoystick_panel.SetActive(true);

                useButtons = false;
                useButtons_panel.SetActive(false);
            }







            // Spectator status codes set in this class are 0 at setup, 1 at start, 3 on death and
            // 4 on finish.
            if (Globals.isMP_SpectatorHost)
            {
                Globals.status_last = 0;
            }












            // wrupdate sets wrUI.text, so it runs here on Unity's main thread.
            wrupdate();

        }

        // A zero target here only matters if isTeleport is set, which happens together with a new
        // tpPos.
        tpPos = Vector3.zero;
        speed = defSpeed; // Сброс
        // animOff only forwards to RPC_Handler.TimeStop with the current time.
        animOff();
        resetGyro();


    }



    /// <summary>
    /// Requests the single top all-time public score of this map's board. Finish reports times in
    /// milliseconds, so dividing by 1000 gives seconds: 15620 shows as "WR: 15.62".
    /// </summary>
    void wrupdate()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.LoadScores(mapIdentificator,
                                       LeaderboardStart.TopScores,
                                       1,
                                       LeaderboardCollection.Public,
                                       LeaderboardTimeSpan.AllTime,
                                       (data) =>
                                       {
                                           // The callback runs when the load completes; with no
                                           // scores, the label keeps whatever text it had.
                                           if (data.Scores.Length != 0)
                                               wrUI.text = "WR: " + (data.Scores[0].value / 1000f).ToString("F");

                                       });
        }
        else
        {

            wrUI.text = "WR: -.--";
        }

    }



    /// <summary>
    /// On success it shows the first score divided by 100 (1234 shows as 12.34), so success
    /// requires at least one loaded score.
    /// </summary>
    void onLeaderboardLoadComplete(bool success)
    {
        Debug.Log("onLeaderboardLoadComplete: " + success);
        if (success)
        {

            float wr = highScoresBoard.scores[0].value / 100f;
            wrUI.text = "WR: " + wr.ToString("F");
            print("Score: " + wr);
        }
        else
        {
            wrUI.text = "WR: -.--";
            print("Error with: " + highScoresBoard.id);
        }
    }


    /// <summary>
    /// Acts only for the local view: it marks the death, stops time, tells spectators, resets
    /// speed, then shows either the ad path or the dead screen.
    /// </summary>
    void Dead()
    {
        if (photonView.isMine)
        {
            // Set before anything else, so further Deadly contacts in this run do nothing.
            Globals.Dead = true;

            if (isVibro)
                Handheld.Vibrate();

            resetGyro();
            // Time nearly stops, and the death screen's coroutines wait in scaled time.
            Time.timeScale = 0.0000001f;

            if (Globals.isMP_SpectatorHost)
            {
                Globals.status_last = 3;
                RPC_Handler.TimeStop(Globals.Time);
            }





            speed = defSpeed; // Сброс
            animOff();


            // Deaths are counted across runs. At the ninth death, with ads allowed and internet
            // on, the ad path runs and the count restarts at 0. With noAds the count keeps rising
            // and the else branch always runs.
            Globals.adCount++;
            if (!Globals.noAds && Globals.adCount >= 9 && Globals.haveInternet)
            {

                admob_manager.GameOver();

                RPC_Handler.WantForShow();

                Globals.adCount = 0;

                // Starts the coroutine by its name string, so renaming blackScreen_Off breaks this
                // call without a compile error.
                StartCoroutine("blackScreen_Off");
            }
            else
            {
                deadScreen.SetActive(true);

                // Chat opens only when the pause screen is not showing. If it is showing, pause
                // closes instead and chat stays shut.
                if (!pauseScreen.activeInHierarchy)
                {
                    if (this.chatManager != null)
                    {
                        this.chatManager.openChat();
                    }
                }
                else
                {
                    pauseScreen.SetActive(false);
                }



                // With auto-respawn on, the dead screen is shown and then skipped by autoR.
                if (Globals.AutoR)
                    StartCoroutine(autoR());
            }
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled time. With timeScale near 1e-7, a 2e-9 s wait takes about 0.02
    /// s of real time, and at least one frame, before the respawn button is clicked.
    /// </summary>
    IEnumerator autoR()
    {
        if (photonView.isMine)
        {
            yield return new WaitForSeconds(0.000000002f);


            respButton.onClick.Invoke();
        }
    }

    /// <summary>
    /// Shows a black screen between the ad and the dead screen, and clears touch state so a finger
    /// down at death does not steer.
    /// </summary>
    IEnumerator blackScreen_Off()
    {
        if (photonView.isMine)
        {
            touches = 0;
            lastTouchId = 0;
            leftBtn = false;
            rightBtn = false;
            isJumping = false;
            blackScreen.SetActive(true);
            // In scaled time at about 1e-7, this 2e-7 s wait lasts roughly 2 s of real time.
            yield return new WaitForSeconds(0.0000002f);
            blackScreen.SetActive(false);
            deadScreen.SetActive(true);

            if (this.chatManager != null)
            {
                this.chatManager.openChat();
            }
        }
    }


    /// <summary>
    /// Waits one scaled second; time runs at full speed during a run, so that is one real second.
    /// </summary>
    IEnumerator hitSplash()
    {
        hit_splash.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        hit_splash.SetActive(false);
    }



    /// <summary>
    /// Handles reaching a Finish surface. The local view checks the run against the map's minimum
    /// time, saves best times, grants points and reports the score outside races, or reports a
    /// winner in races. Speed reset outside races runs for every view.
    /// </summary>
    void Finish()
    {
        if (photonView.isMine)
        {
            Globals.Finish = true;

            if (!Globals.isRace)
                finishScreen.SetActive(true);


            // Both halves of the OR test the same comparison, so this is true exactly when
            // Globals.Time exceeds the map's Min time entry. Example: min 20 and time 19.5 give
            // false, so nothing is saved and no points are granted.
            bool system_enabled = ((Globals.Time > get_MinRecords()) && isSpeedrun == false || (Globals.Time > get_MinRecords()) && isSpeedrun == true);

            if ((this.chatManager != null) && system_enabled && !Globals.isRace)
                this.chatManager.openChat();


            if (!Globals.isRace)
            {
                if (isSpeedrun == false)
                {
                    if (system_enabled)
                    {
                        // The best time is keyed by scene name, and speedrun adds "_sp". It is
                        // saved when the new time beats the stored one, rounded to two decimals
                        // (15.678 becomes 15.68).
                        if (PlayerPrefs.GetFloat(SceneManager.GetActiveScene().name) > Globals.Time)
                        { PlayerPrefs.SetFloat(SceneManager.GetActiveScene().name, (float)Math.Round(Globals.Time, 2));
                            print("fuck you boy1 " + Globals.Time.ToString());
                        }
                        // GetFloat returns 0 for a missing key, so a first finish on a map always
                        // stores its time.
                        if (PlayerPrefs.GetFloat(SceneManager.GetActiveScene().name) == 0)
                        {  PlayerPrefs.SetFloat(SceneManager.GetActiveScene().name, (float)Math.Round(Globals.Time, 2));
                            print("fuck you boy2 " + Globals.Time.ToString());
                        }
                        print(PlayerPrefs.GetFloat(SceneManager.GetActiveScene().name));
                    }
                    // The stored best is shown even when this run did not count.
                    besttimeUI.text = PlayerPrefs.GetFloat(SceneManager.GetActiveScene().name).ToString() + " s";
                }
                // Same rules as above under the "_sp" key, so speedrun bests are kept apart from
                // normal ones.
                if (isSpeedrun == true)
                {

                    if (system_enabled)
                    {
                        if (PlayerPrefs.GetFloat(SceneManager.GetActiveScene().name + "_sp") > Globals.Time)
                        {  PlayerPrefs.SetFloat(SceneManager.GetActiveScene().name + "_sp", (float)Math.Round(Globals.Time, 2));
                            print("fuck you boy3 " + Globals.Time.ToString());
                        }
                        if (PlayerPrefs.GetFloat(SceneManager.GetActiveScene().name + "_sp") == 0)
                        {  PlayerPrefs.SetFloat(SceneManager.GetActiveScene().name + "_sp", (float)Math.Round(Globals.Time, 2));
                            print("fuck you boy4 " + Globals.Time.ToString());
                        }
                        print(PlayerPrefs.GetFloat(SceneManager.GetActiveScene().name + "_sp"));
                    }

                    besttimeUI.text = PlayerPrefs.GetFloat(SceneManager.GetActiveScene().name + "_sp").ToString() + " s";
                }


            }



            if (system_enabled)
            {
                // In a race a valid finish reports the winner with double points. Outside races it
                // raises the rank pref by 1, which rank_img later maps to a badge.
                if (Globals.isRace)
                {
                    FindObjectOfType<raceController>().RaceWinnerSet(txt_nickname.text, secondsText.text, rewardCount(Globals.Time) * 2);
                }
                else
                    PlayerPrefs.SetInt("rank", PlayerPrefs.GetInt("rank") + 1);
            }


            // If the race is still flagged as running, CheaterInform(1) is sent. Otherwise a time
            // at or under the minimum sends CheaterInform(0).
            if (Globals.isRace)
            {
                if (FindObjectOfType<raceController>().racebegan)
                { FindObjectOfType<raceController>().CheaterInform(1); }

                else if (!system_enabled)
                { FindObjectOfType<raceController>().CheaterInform(0); }
            }
            if (!Globals.isRace)
            {
                // Copies the HUD timer text, which FixedUpdate formats to two decimals.
                yourtimeUI.text = secondsText.text;



                if (system_enabled)
                {
                    // Points come from the map's Bunny Points entry and do not depend on the time.
                    rewardUI.text = "You earned: " + (rewardCount(Globals.Time).ToString()) + " BP";
                    Globals.receivePoints(rewardCount(Globals.Time));
                    if (!Globals.isSpeedrun)
                    { Social.ReportScore((long)(Globals.Time * 1000), mapIdentificator, (success) => { }); }
                    if (Globals.isSpeedrun)
                    { Social.ReportScore((long)(Globals.Time * 1000), mapIdentificator, (success) => { }); }
                }
                else
                {
                    rewardUI.text = "You earned: 0 BP";
                    FindObjectOfType<obmanka>().cheatInforming();
                }

                // Time stops only outside races; a racing player keeps moving after the finish.
                Time.timeScale = 0.0000001f;

                if (Globals.isMP_SpectatorHost)
                {
                    Globals.status_last = 4;
                    RPC_Handler.TimeStop(Globals.Time);
                }



            }




            // Flushes the best time and rank written above to disk.
            PlayerPrefs.Save();

        }


        // Runs for every view, so remote copies also drop back to defSpeed on finish outside
        // races.
        if (!Globals.isRace)
        {
            speed = defSpeed; // Сброс
            animOff();
        }
    }



    /// <summary>
    /// Returns set_MapCoef(), the Bunny Points entry for this map and mode.
    /// </summary>
    int rewardCount(float time)
    {
        return set_MapCoef();
    }



    /// <summary>
    /// Opens the Play Games leaderboard UI for the id chosen in SStart, which already differs
    /// between normal and speedrun.
    /// </summary>
    public void openRecords()
    {
        if (photonView.isMine)
        {
            if (!isSpeedrun)
            {
                PlayGamesPlatform.Instance.ShowLeaderboardUI(mapIdentificator);
            }
            if (isSpeedrun)
            {
                PlayGamesPlatform.Instance.ShowLeaderboardUI(mapIdentificator);
            }
        }
    }


    /// <summary>
    /// Slider callback; the child label shows the value rounded to two decimals.
    /// </summary>
    public void SetSurfcoef(Slider val)
    {
        surfcoef = val.value;
        
        val.gameObject.GetComponentInChildren<Text>().text = "SurfCoef: " + Math.Round(val.value, 2).ToString();
    }

    public void SetGravity(Slider val)
    {
        gravity = val.value;
        val.gameObject.GetComponentInChildren<Text>().text = "Gravity: " + Math.Round(val.value, 1).ToString();
    }

    public void SetSensivity(Slider val)
    {
        sensitivity = val.value;
        val.gameObject.GetComponentInChildren<Text>().text = "Sensivity: " + Math.Round(val.value, 1).ToString();
    }

    /// <summary>
    /// True hands movement to the Rigidbody (non-kinematic, gravity on, rotation frozen) and turns
    /// the CharacterController off; false does the reverse.
    /// </summary>
    public void SurfEnable(bool val)
    {
        player2.isKinematic = !val;
        player2.useGravity = val;
        player2.freezeRotation = val;
        player.enabled = !val;
        // The capsule center y is the controller's center y, negated when val is false. Example: a
        // controller center of 1 puts the capsule at +1 while surfing and at -1 otherwise.
        player.GetComponent<CapsuleCollider>().center = new Vector3(0, player.GetComponent<CharacterController>().center.y * ((val == true) ? 1 : -1), 0);

        // Leaving surf clears both surf flags, and outside joystick mode it gives a 5.2 upward
        // push.
        if (!val)
        {
            if (!useJoystick)
                velocity.y = 5.2f;

            issurfing = false;
            flying = false;
        }
    }

    /// <summary>
    /// Rigidbody contacts arrive only while the Rigidbody is non-kinematic, that is while surfing.
    /// Any non-SurfPlanka contact switches back to the CharacterController.
    /// </summary>
    void OnCollisionEnter(Collision hit)
    {
        if (Globals.isSurfMode && photonView.isMine)
        {

            // SurfPlanka contacts keep surf on; any other tag turns it off.
            issurfing = hit.transform.gameObject.CompareTag("SurfPlanka");
            SurfEnable(hit.transform.gameObject.CompareTag("SurfPlanka"));
            surfspeed = 0f;
            // The current speed becomes the base that the surf lerp starts from.
            surfstartspeed = speed;


            // Deadly and Finish are also handled here, because the CharacterController hit
            // callback does not fire while it is disabled for surfing.
            if (hit.collider.CompareTag("Deadly"))
            {
                if (!Globals.Dead)
                {
                    Dead();
                }
            }

            if (hit.collider.CompareTag("Finish"))
            {
                if (!Globals.Finish)
                {
                    Finish();
                }
            }
        }


    }

    /// <summary>
    /// While a finger is down, a contact point lower than last frame adds surfcoef, and a higher
    /// one subtracts 1, each scaled by bonusSpeed per second. Example: surfcoef 1, bonusSpeed 7 and
    /// 60 fps downhill add about 0.117 per frame, around 7 per second.
    /// </summary>
    void OnCollisionStay(Collision col)
    {
        if (Globals.isSurfMode && photonView.isMine)
        {
            if (issurfing) flying = false;
            float l = 0;
            // With no finger down, l stays 0 and surfspeed holds its value.
            if (touches > 0)
            {
                if (lastpoint.y > col.contacts[0].point.y)
                    l = surfcoef;
                else if (lastpoint.y < col.contacts[0].point.y)
                    l = -1f;

            }
            // Stay events follow physics steps, and Time.deltaTime there is the fixed step.
            surfspeed += l * bonusSpeed * Time.deltaTime;


            lastpoint = col.contacts[0].point;
        }
    }

    /// <summary>
    /// Losing contact with a surf surface resets the gain and sets flying, which switches gravity
    /// to the gravity field and lets strafing add speed.
    /// </summary>
    void OnCollisionExit()
    {
        if (Globals.isSurfMode && photonView.isMine)
        {

            if (issurfing)
            {
                surfspeed = 0;
                flying = true;
            }

        }
    }

    /// <summary>
    /// Called by CharacterController.Move for each surface it touches. It handles surf switching,
    /// death, finish, teleport pads and speed loss on walls.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {

        // Cleared for every view before the ownership check, so the next grounded frame plays a
        // landing sound.
        landedSound = false;
        if (photonView.isMine)
        {


            if (Globals.isSurfMode)
            {
                issurfing = hit.transform.gameObject.CompareTag("SurfPlanka");
                SurfEnable(hit.transform.gameObject.CompareTag("SurfPlanka"));
                surfspeed = 0f;
                surfstartspeed = speed;
            }


            if (hit.collider.CompareTag("Deadly"))
            {
                if (!Globals.Dead)
                {
                    Dead();
                }
            }

            if (hit.collider.CompareTag("Finish"))
            {
                if (!Globals.Finish)
                {
                    Finish();
                }
            }

            // The destination is copied now and applied in the next LateUpdate; the pad needs a
            // tpHandler with a destination set.
            if (hit.collider.CompareTag("Teleport"))
            {
                tpHandler teleport = hit.collider.gameObject.GetComponent<tpHandler>();
                isTeleport = true;
                tpPos = teleport.dest_point.position;
                tpRot = teleport.dest_point.rotation;
            }
            // Outside speedrun any controller hit, floor included, resets speed to defSpeed.
            if (!isSpeedrun)
            {
                speed = defSpeed;
            }
            else
            {
                // In speedrun only steep hits (normal.y below 0.25) count, and only once per
                // landing. At speed 5 or more they cut speed to 80%, so 12 becomes 9.6. Below 5
                // they reset speed to defSpeed without disarming.
                if ((hit.normal.y < 0.25f) && (toucheReset == true))
                {
                    if (speed >= 5.0f)
                    {

                        print("yee");
                        print(speed);
                        speed = (speed / 100f) * 80f;
                        print(speed);
                        toucheReset = false;
                    }
                    else
                    {
                        speed = defSpeed;
                    }
                }
            }
        }
    }

    /// <summary>
    /// UI pointer-down counter; with buttons, LateUpdate branches on 0, 1 or 2.
    /// </summary>
    public void AddTouch()
    {
        touches++;
    }

    /// <summary>
    /// Never goes below 0, even if releases outnumber presses.
    /// </summary>
    public void DropTouch()
    {
        if (touches > 0)
        {
            touches--;
        }
    }







    /// <summary>
    /// LateUpdate reads 1 as left and 2 as right when two fingers are down.
    /// </summary>
    public void lastTouch(int i)
    {
        lastTouchId = i;
    }

    public void leftStrafeOn()
    {
        leftBtn = true;
    }

    public void rightStrafeOn()
    {
        rightBtn = true;
    }

    public void leftStrafeOff()
    {
        leftBtn = false;
    }

    public void rightStrafeOff()
    {
        rightBtn = false;
    }



    /// <summary>
    /// Casts 2 units along the player's forward axis. A Player-tagged hit must carry a PhotonView,
    /// because the RPC goes to that view's owner, whose copy moves up and flashes the hit splash.
    /// </summary>
    public void Slash()
    {
        print("here it");

        RaycastHit hit;
        Ray ray = new Ray(transform.position, transform.forward);

        if (Physics.Raycast(ray, out hit, 2f))
        {
            if (hit.collider.gameObject.tag == "Player")
            {

                // Sent only to the owner of the hit view, so just that player's client runs
                // RPC_TakeItBoy.
                hit.collider.GetComponent<PhotonView>().RPC("RPC_TakeItBoy", hit.collider.GetComponent<PhotonView>().owner);
                print(hit.collider.GetComponent<PhotonView>().owner.NickName);
            }

        }


    }


    /// <summary>
    /// Per-frame driver. The local view handles the start gate, button or joystick steering and
    /// jumping, teleport, movement, gyro pitch and the run timer. Remote views only update
    /// animation and landing sound.
    /// </summary>
    void LateUpdate()
    {
        if (photonView.isMine)
        {

            if (!isStarted) // Нажатие на игровом поле запускает игру
            {
                // The gyro reference is refreshed on every waiting frame, so the pose held when
                // the player taps counts as neutral.
                resetGyro();
                if (Input.touchCount > 0)
                {
                    isStarted = true;
                    startText.SetActive(false);
                    Time.timeScale = 1;

                    if (Globals.isMP_SpectatorHost)
                    {
                        Globals.status_last = 1;
                        RPC_Handler.TimeStart(Globals.Time);
                    }


                }
                else if ((Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.WindowsEditor))
                {
                    // Editor fallback: a left mouse click starts the run, since there is no touch
                    // input.
                    if (Input.GetMouseButtonDown(0))
                    {
                        isStarted = true;
                        startText.SetActive(false);
                        Time.timeScale = 1;

                        if (Globals.isMP_SpectatorHost)
                        {
                            Globals.status_last = 1;
                            RPC_Handler.TimeStart(Globals.Time);
                        }

                    }
                }
            }



            // Button mode: one finger turns by the held button flags, two fingers turn by the last
            // touched button, and either way strafing adds speed in the air.
            if (useButtons)
            {
                if (touches == 0) // Когда пальцы не касаются экрана, стираем ID...
                {
                    lastTouchId = 0;
                }

                if (touches == 1) // Если одно касание...
                {
                    if (leftBtn) // Нажата левая кнопка
                    {
                        // Turn rate is 60 × sensitivity × rotQ degrees per second: 3 and 1 give
                        // 180°/s, about 3° per frame at 60 fps.
                        player.transform.Rotate(0, -Time.deltaTime * (60 * sensitivity * rotQ), 0);
                    }
                    if (rightBtn) // Нажата правая кнопка
                    {
                        player.transform.Rotate(0, Time.deltaTime * (60 * sensitivity * rotQ), 0);
                    }


                    // Speed grows by bonusSpeed per second while a finger is down, whether or not
                    // a button is held. On a surf surface it grows only after leaving it.
                    if ((!issurfing) || flying)
                        speed += bonusSpeed * Time.deltaTime;
                }

                // With exactly two fingers, the most recently touched button sets the direction;
                // more than two fingers turns nothing.
                if (touches == 2) // Если два и больше касания, делаем по-разному
                {
                    if (lastTouchId == 1) // Нажата левая кнопка
                    {
                        player.transform.Rotate(0, -Time.deltaTime * (60 * sensitivity * rotQ), 0);
                    }
                    if (lastTouchId == 2) // Нажата правая кнопка
                    {
                        player.transform.Rotate(0, Time.deltaTime * (60 * sensitivity * rotQ), 0);
                    }
                    if ((!issurfing) || flying)
                        speed += bonusSpeed * Time.deltaTime;
                }

                // Button mode jumps automatically: every grounded frame sets an upward velocity of
                // 5.2 unless surfing.
                if (player.isGrounded) // Если игрок стоит.
                {
                    animOn();

                    if (!issurfing)
                        velocity.y = 5.2f;

                    if (!isSpeedrun) speed = defSpeed; // Сброс скорости, если это бхоп; иначе Бхоп круче!!
                    // The footstep plays once per landing, because landedSound stays true until
                    // the player is airborne.
                    if (landedSound == false)
                    {
                        if (playFootsteps == true)
                            audio_source.PlayOneShot(footsteps_def);

                        landedSound = true;
                    }

                    // Arms the speedrun wall-hit speed cut for the next airborne stretch.
                    toucheReset = true;


                }
                else
                {
                    landedSound = false;
                }

            }

            // Joystick mode turns by the horizontal axis without rotQ, and gains speed only while
            // that axis is non-zero.
            if (useJoystick)
            {
                player.transform.Rotate(0, CrossPlatformInputManager.GetAxis("Horizontal") * Time.deltaTime * (60 * (sensitivity)), 0);

                if (CrossPlatformInputManager.GetAxis("Horizontal") != 0)
                {
                    // The JoySens cell is parsed on every frame with input, and a non-numeric cell
                    // makes float.Parse throw.
                    if ((!issurfing) || flying)
                        speed += bonusSpeed * Time.deltaTime * float.Parse(excelpars.GetValueByKey("JoySens",0));

                }

                if (player.isGrounded) // Если игрок стоит.
                {
                    animOn();
                    // Jumps only while the jump button is held, so releasing it lets the player
                    // stay on the ground.
                    if (isJumping && !issurfing)
                    {
                        velocity.y = 5.2f;

                        footstepTime = 0.0f;

                    }

                    if (!isSpeedrun) speed = defSpeed; // Сброс скорости, если это бхоп; иначе Бхоп круче!!

                    landedSound = true;
                    toucheReset = true;

                }
                else landedSound = false;

                // landedSound stays true while grounded, so footsteps repeat every 0.6 s of ground
                // time.
                footstepTime = footstepTime + Time.deltaTime;

                if (landedSound == true && footstepTime > 0.6f)
                {
                    if (playFootsteps == true)
                        audio_source.PlayOneShot(footsteps_def);

                    footstepTime = 0.0f;
                }
            }

            // Applies a stored teleport before this frame's move, so the movement below starts
            // from the pad's destination.
            if (isTeleport)
            {
                isTeleport = false;
                transform.SetPositionAndRotation(tpPos, tpRot);
            }


            // Physics.gravity is global and applies to every Rigidbody in the scene: -gravity
            // while flying, -20 on the ramp.
            if (issurfing && Globals.isSurfMode)
            {
                if (flying)
                    Physics.gravity = new Vector3(0, -gravity, 0);
                else
                    Physics.gravity = new Vector3(0, -20, 0);
                if (!flying)
                {

                    // Eases speed toward the surf target at rate dt × bonusSpeed × 2. Example:
                    // speed 10, target 12, bonusSpeed 7 and dt 0.0167 give t ≈ 0.233, so speed
                    // becomes about 10.47.
                    speed = Mathf.Lerp(speed, surfstartspeed + surfspeed, Time.deltaTime * bonusSpeed * 2);
                }


                Vector3 forwardMove = transform.TransformDirection(Vector3.forward) * speed;
                // The vertical velocity is left to physics; only the horizontal part follows the
                // facing direction.
                player2.velocity = new Vector3(forwardMove.x, player2.velocity.y, forwardMove.z);

            }
            else
            {

                Vector3 forwardMove = transform.TransformDirection(Vector3.forward) * speed; // Преобразуем вектор взгляда в мировые координаты, умножаем на скорость.
                velocity.z = forwardMove.z;
                velocity.x = forwardMove.x;
                // Gravity builds up on y between jumps: a 5.2 jump with gravity 15 peaks after
                // about 0.35 s.
                velocity.y -= gravity * Time.deltaTime;
                player.Move(velocity * Time.deltaTime); // Применяем передвижение.
            }





            if (useGyro)
            {
                // The base tilt is combined with the attitude change since initQuat, taken as its
                // inverse.
                Quaternion newQuat = Quaternion.Euler(baseAngle, 0, 0) * this.initQuat * Quaternion.Inverse(Input.gyro.attitude);
                // Zeroing y and z keeps only the x and w parts, which drops yaw and roll from the
                // device.
                newQuat.y = 0;
                newQuat.z = 0;
                main_cam.transform.localRotation = newQuat;
            }

            // In a race the timer copies raceController's clock. Otherwise it adds the scaled
            // frame time, which is near zero while stopped.
            if (Globals.isRace)
                Globals.Time = FindObjectOfType<raceController>().racingtimemain;
            else

                Globals.Time += Time.deltaTime; // Таймер
        }
        else if (player.isGrounded)
        {
            // Remote views animate and play their landing sound from the grounded state of their
            // own CharacterController.
            animOn();
            if (landedSound == false)
            {
                if (playFootsteps == true)
                    audio_source.PlayOneShot(footsteps_def);

                landedSound = true;
            }
        }
        else landedSound = false;
    }


    /// <summary>
    /// Updates the HUD and syncs speed for the local view, then handles swipe tilt, the speedrun
    /// bonus step and the speed spike check.
    /// </summary>
    void FixedUpdate()
    {
        if ((photonView.isMine) && secondsText)
        {
            secondsText.text = Math.Round(Globals.Time, 2) + " s";
            speedText.text = "Speed: " + speed.ToString("F");
            RPC_Handler.SyncSpeed(speed);
        }
        // Runs without an ownership check, so it reads this device's touches in every view where
        // useSlide is true.
        if (useSlide)
        {
            if (Input.touchCount == 1)
            {
                Touch iTouch = Input.GetTouch(0);

                if (iTouch.phase == TouchPhase.Began)
                {
                    rotQ = 1f;
                }

                if (iTouch.phase == TouchPhase.Moved)
                {
                    // Tilt comes only from the middle strip of the screen, between 40% and 60% of
                    // its width, and needs a vertical move of more than 15 pixels per step.
                    if (useSlide)
                        if (iTouch.position.x > Screen.width * 0.4f && iTouch.position.x < Screen.width * 0.6f)
                            if (iTouch.deltaPosition.y > 15 || iTouch.deltaPosition.y < -15)
                            {
                                // Example: a 30-pixel move up changes pitch by -2°, and the result
                                // is clamped to ±90.
                                baseAngle -= iTouch.deltaPosition.y / 15f;
                                if (baseAngle > 90) baseAngle = 90;
                                if (baseAngle < -90) baseAngle = -90;
                            }

                    // Speedrun without the joystick: dragging left in the left 40% or right in the
                    // right 40% raises rotQ by 0.002 per pixel, so 100 pixels add 0.2.
                    if ((isSpeedrun) && (!useJoystick))
                    {
                        if (isSpeedrun)
                            if (iTouch.position.x < Screen.width * 0.4f)
                                if (iTouch.deltaPosition.x < 0)
                                    rotQ += -iTouch.deltaPosition.x * 0.002f;
                        if (isSpeedrun)
                            if (iTouch.position.x > Screen.width * 0.6f)
                                if (iTouch.deltaPosition.x > 0)
                                    rotQ += iTouch.deltaPosition.x * 0.002f;
                    }

                }

                if (iTouch.phase == TouchPhase.Ended)
                {
                    rotQ = 1f;
                }
            }
            else rotQ = 1f;

            main_cam.transform.localRotation = Quaternion.Euler(baseAngle, 0, 0);
        }


        // In speedrun the air gain drops to 0.3 per second above speed 10, which slows
        // acceleration at high speed.
        if (isSpeedrun)
        {
            if (speed > 10)
            {
                bonusSpeed = 0.3f;
            }
            else
            {
                bonusSpeed = 1f;
            }
        }


        // Samples speed every 0.1 s. A rise of more than 10 since the last sample, such as 6 to
        // 17, resets it to defSpeed.
        hackTimer += Time.deltaTime;
        if (hackTimer > 0.1f)
        {
            if (speed - lastChSpeed > 10)
            {
                speed = defSpeed;
            }
            lastChSpeed = speed;
            hackTimer = 0f;
        }
    }

    /// <summary>
    /// Resets rotQ every time; the gyro reference and the 30° base pitch are reset only when the
    /// gyro is used without swipe.
    /// </summary>
    public void resetGyro()
    {

        rotQ = 1f; // Сброс скорости

        if (useGyro && !useSlide)
        {
            baseAngle = 30f;

            // LateUpdate applies the inverse of this attitude, so the current device pose becomes
            // neutral.
            initQuat = Input.gyro.attitude;
            main_cam.transform.localRotation = Quaternion.Euler(baseAngle, 0, 0);
        }
    }

    public void joystickJump()
    {
        isJumping = true;
    }

    public void joystickNotJump()
    {
        isJumping = false;
    }


    /// <summary>
    /// Forwards to RPC_Handler.TimeStart with the current time; LateUpdate calls it on every
    /// grounded frame.
    /// </summary>
    public void animOn()
    {
        RPC_Handler.TimeStart(Globals.Time);
    }


    /// <summary>
    /// Forwards to RPC_Handler.TimeStop with the current time.
    /// </summary>
    public void animOff()
    {
        RPC_Handler.TimeStop(Globals.Time);

    }


    /// <summary>
    /// When someone joins and this client is the spectator host, the local view resends its skin
    /// ids and rank to the other clients.
    /// </summary>
    void OnPhotonPlayerConnected()
    {
        if (Globals.isMP_SpectatorHost)
        {
            if (photonView.isMine)
            {
                photonView.RPC("RPC_SyncSkins", PhotonTargets.Others, curr_invID, curr_invIDGloves);
                photonView.RPC("RPC_SyncRank", PhotonTargets.Others, PlayerPrefs.GetInt("rank"));
            }
        }
    }

    void OnDestroy() //remove from local list by destroy
    {

        // The suffix matches the " (you)" that Start adds for playa_local, so RemoveName gets the
        // same entry that was added.
        if (FindObjectOfType<raceController>() != null)
            FindObjectOfType<raceController>().curplayers = raceController.RemoveName(FindObjectOfType<raceController>().curplayers, txt_nickname.text + ((this.gameObject.name == "playa_local") ? " (you)" : ""));

    }


    /// <summary>
    /// Remote counterpart of SStart's skin block: it uses ids received by RPC, shows hands no
    /// matter what the showHands pref says, and has the same id ranges and id - 1 indexing.
    /// </summary>
    private void setSkinsIDs(int knifeID, int glovesID)
    {
        if (!photonView.isMine)
        {
            hands.SetActive(true);
            handsKnife.SetActive(false);
            handsBayonet.SetActive(false);
            handsButterfly.SetActive(false);
            handsKarambit.SetActive(false);


            if ((knifeID > 0) && (knifeID <= 11))
            {
                handsKnife.SetActive(true);

                mats = knife_vis.materials;
                mats[0] = knife_invset[knifeID - 1];
                mats[1] = gloves_invset[glovesID - 1];
                knife_vis.materials = mats;
            }

            if ((knifeID > 11) && (knifeID <= 14))
            {
                handsBayonet.SetActive(true);

                mats = bayonet1_vis.materials;
                mats[0] = knife_invset[knifeID - 1];


                bayonet1_vis.materials = mats;

                mats = bayonet2_vis.materials;
                mats[0] = gloves_invset[glovesID - 1];

                bayonet2_vis.materials = mats;
            }

            if ((knifeID > 14) && (knifeID <= 17))
            {
                handsButterfly.SetActive(true);

                mats = butterfly_vis.materials;
                mats[0] = knife_invset[knifeID - 1];
                mats[1] = gloves_invset[glovesID - 1];
                butterfly_vis.materials = mats;
            }

            if ((knifeID > 17) && (knifeID <= 20))
            {
                handsKarambit.SetActive(true);

                mats = karambit_vis.materials;
                mats[0] = knife_invset[knifeID - 1];
                mats[1] = gloves_invset[glovesID - 1];
                karambit_vis.materials = mats;
            }

            if ((knifeID > 20) && (knifeID <= 22))
            {
                handsGlock18.SetActive(true);

                mats = glock18_vis1.materials;
                mats[0] = knife_invset[knifeID - 1];
                glock18_vis1.materials = mats;

                mats = glock18_vis2.materials;
                mats[0] = gloves_invset[glovesID - 1];
                glock18_vis2.materials = mats;
            }

            if ((knifeID > 22) && (knifeID <= 24))
            {
                handsUSP.SetActive(true);

                mats = usp_vis1.materials;
                mats[0] = knife_invset[knifeID - 1];
                usp_vis1.materials = mats;

                mats = usp_vis2.materials;
                mats[0] = gloves_invset[glovesID - 1];
                usp_vis2.materials = mats;
            }

            if ((knifeID > 24) && (knifeID <= 26))
            {
                handsAK47.SetActive(true);

                mats = ak47_vis1.materials;
                mats[0] = knife_invset[knifeID - 1];
                ak47_vis1.materials = mats;

                mats = ak47_vis2.materials;
                mats[0] = gloves_invset[glovesID - 1];
                ak47_vis2.materials = mats;
            }

            if ((knifeID > 26) && (knifeID <= 28))
            {
                handsM4A1.SetActive(true);

                mats = m4a1_vis1.materials;
                mats[0] = knife_invset[knifeID - 1];
                m4a1_vis1.materials = mats;

                mats = m4a1_vis2.materials;
                mats[0] = gloves_invset[glovesID - 1];
                m4a1_vis2.materials = mats;
            }

            if ((knifeID > 28) && (knifeID <= 30))
            {
                handsAWP.SetActive(true);

                mats = awp_vis1.materials;
                mats[0] = knife_invset[knifeID - 1];
                awp_vis1.materials = mats;

                mats = awp_vis2.materials;
                mats[0] = gloves_invset[glovesID - 1];
                awp_vis2.materials = mats;
            }
        }
    }

    private void setRankIDs(int rankID)
    {
        if (!photonView.isMine)
        {
            // Maps the raw rank count to one of the badge sprites.
            _rankUI.sprite = rank_img(rankID);
        }
    }


    /// <summary>
    /// Maps the rank count to a badge index through fixed thresholds. Example: 60 gives index 3,
    /// 1100 gives 18, and anything above 2025 gives 23.
    /// </summary>
    public Sprite rank_img(int rank)
    {
        int ID_IMG = 0;

        // Zero and negative counts also fall here and get the first badge.
        if (rank <= 10)
        {
            ID_IMG = 0;
        }
        else if (rank > 10 && rank <= 25)
        {
            ID_IMG = 1;
        }
        else if (rank > 25 && rank <= 50)
        {
            ID_IMG = 2;
        }
        else if (rank > 50 && rank <= 75)
        {
            ID_IMG = 3;
        }
        else if (rank > 75 && rank <= 100)
        {
            ID_IMG = 4;
        }
        else if (rank > 100 && rank <= 125)
        {
            ID_IMG = 5;
        }
        else if (rank > 125 && rank <= 175)
        {
            ID_IMG = 6;
        }
        else if (rank > 175 && rank <= 225)
        {
            ID_IMG = 7;
        }
        else if (rank > 225 && rank <= 275)
        {
            ID_IMG = 8;
        }
        else if (rank > 275 && rank <= 325)
        {
            ID_IMG = 9;
        }
        else if (rank > 325 && rank <= 375)
        {
            ID_IMG = 10;
        }
        else if (rank > 375 && rank <= 425)
        {
            ID_IMG = 11;
        }
        else if (rank > 425 && rank <= 525)
        {
            ID_IMG = 12;
        }
        else if (rank > 525 && rank <= 625)
        {
            ID_IMG = 13;
        }
        else if (rank > 625 && rank <= 725)
        {
            ID_IMG = 14;
        }
        else if (rank > 725 && rank <= 825)
        {
            ID_IMG = 15;
        }
        else if (rank > 825 && rank <= 925)
        {
            ID_IMG = 16;
        }
        else if (rank > 925 && rank <= 1025)
        {
            ID_IMG = 17;
        }
        else if (rank > 1025 && rank <= 1225)
        {
            ID_IMG = 18;
        }
        else if (rank > 1225 && rank <= 1425)
        {
            ID_IMG = 19;
        }
        else if (rank > 1425 && rank <= 1625)
        {
            ID_IMG = 20;
        }
        else if (rank > 1625 && rank <= 1825)
        {
            ID_IMG = 21;
        }
        else if (rank > 1825 && rank <= 2025)
        {
            ID_IMG = 22;
        }
        else if (rank > 2025)
        {
            ID_IMG = 23;
        }
        // Needs ranks_img to hold at least 24 sprites, or the top tiers go out of range.
        return ranks_img[ID_IMG];
    }





    /// <summary>
    /// Sent by OnPhotonPlayerConnected; only non-owner copies apply the skins.
    /// </summary>
    [PunRPC]
    private void RPC_SyncSkins(int knifeID, int glovesID)
    {
        if (!photonView.isMine)
        {
            setSkinsIDs(knifeID, glovesID);
        }
    }

    /// <summary>
    /// Only non-owner copies apply the rank badge.
    /// </summary>
    [PunRPC]
    private void RPC_SyncRank(int rankID)
    {
        if (!photonView.isMine)
        {
            setRankIDs(rankID);
        }
    }


    /// <summary>
    /// Sent by Slash to the hit player's owner. Translate without a space argument moves one unit
    /// up in local space, and the hit splash then shows for a second.
    /// </summary>
    [PunRPC]
    void RPC_TakeItBoy()
    {
        if (photonView.isMine)
        {
            // Moves along the player's own up axis, which matches world up only while the player
            // stands upright.
            transform.Translate(Vector3.up);
            print("take it");
            StartCoroutine(hitSplash());
        }

    }


    /// <summary>
    /// Maps a scene name to its normal-mode leaderboard id. The map argument's incoming value is
    /// overwritten in every case.
    /// </summary>
    string set_MapID(string m, string map)
    {
        switch (m)
        {


            case "bhop_aeonflux":
                map = "LEADERBOARD_ID_BHOP_AEONFLUX";
                break;
            case "bhop_avantura":
                map = "LEADERBOARD_ID_BHOP_AVANTURA";
                break;
            case "bhop_blocks":
                map = "LEADERBOARD_ID_BHOP_BLOCKS";
                break;
            case "bhop_cave":
                map = "LEADERBOARD_ID_BHOP_CAVE";
                break;
            case "bhop_colorhop":
                map = "LEADERBOARD_ID_BHOP_COLORHOP";
                break;
            case "bhop_continuous":
                map = "LEADERBOARD_ID_BHOP_CONTINUOUS";
                break;
            case "bhop_csr":
                map = "LEADERBOARD_ID_BHOP_CSR";
                break;
            case "bhop_darkstars":
                map = "LEADERBOARD_ID_BHOP_DARKSTARS";
                break;
            case "bhop_desert":
                map = "LEADERBOARD_ID_BHOP_DESERT";
                break;
            case "bhop_easyaztec":
                map = "LEADERBOARD_ID_BHOP_EASYAZTEC";
                break;
            case "bhop_fabrit":
                map = "LEADERBOARD_ID_BHOP_FABRIT";
                break;
            case "bhop_flyblocks":
                map = "LEADERBOARD_ID_BHOP_FLYBLOCKS";
                break;
            case "bhop_gamebox":
                map = "LEADERBOARD_ID_BHOP_GAMEBOX";
                break;
            case "bhop_iceberg":
                map = "LEADERBOARD_ID_BHOP_ICEBERG";
                break;
            case "bhop_india":
                map = "LEADERBOARD_ID_BHOP_INDIA";
                break;
            case "bhop_terrainhop":
                map = "LEADERBOARD_ID_BHOP_TERRAINHOP";
                break;
            case "bhop_turm":
                map = "LEADERBOARD_ID_BHOP_TURM";
                break;
            case "bhop_walls":
                map = "LEADERBOARD_ID_BHOP_WALLS";
                break;
            case "bkz_bhopaztec":
                map = "LEADERBOARD_ID_BKZ_BHOPAZTEC";
                break;
            case "bkz_goldbhop":
                map = "LEADERBOARD_ID_BKZ_GOLDBHOP";
                break;
            case "bkz_noob":
                map = "LEADERBOARD_ID_BKZ_NOOB";
                break;
            case "bkz_volcanobhop":
                map = "LEADERBOARD_ID_BKZ_VOLCANOBHOP";
                break;
            case "cg_coldbhop":
                map = "LEADERBOARD_ID_CG_COLDBHOP";
                break;
            case "clintmo_bhopriver":
                map = "LEADERBOARD_ID_CLINTMO_BHOPRIVER";
                break;
            case "clintmo_bhoptoon":
                map = "LEADERBOARD_ID_CLINTMO_BHOPTOON";
                break;
            case "cnd_flasherhop":
                map = "LEADERBOARD_ID_CND_FLASHERHOP";
                break;
            case "fu_plainhop":
                map = "LEADERBOARD_ID_FU_PLAINHOP";
                break;
            case "infrahealth_bhop":
                map = "LEADERBOARD_ID_INFRAHEALTH_BHOP";
                break;
            case "kzarg_longbhop":
                map = "LEADERBOARD_ID_KZARG_LONGBHOP";
                break;
            case "kzeed_prohop":
                map = "LEADERBOARD_ID_KZEED_PROHOP";
                break;
            case "kzm_fatalisbhop":
                map = "LEADERBOARD_ID_KZM_FATALISBHOP";
                break;
            case "mtd_mazebhop":
                map = "LEADERBOARD_ID_MTD_MAZEBHOP";
                break;
            case "py_bunnz":
                map = "LEADERBOARD_ID_PY_BUNNZ";
                break;
            case "shtkz_bhoprun":
                map = "LEADERBOARD_ID_SHTKZ_BHOPRUN";
                break;
            case "tundra_bhop":
                map = "LEADERBOARD_ID_TUNDRA_BHOP";
                break;
            case "bhkz_bronzebhop":
                map = "LEADERBOARD_ID_BHKZ_BRONZEBHOP";
                break;
            case "bhop_adventure":
                map = "";
                break;
            case "bhop_bloody":
                map = "LEADERBOARD_ID_BHOP_BLOODY";
                break;
            case "bhop_brk":
                map = "LEADERBOARD_ID_BHOP_BRK";
                break;
            case "bhop_eazy":
                map = "";
                break;
            case "bhop_first":
                map = "LEADERBOARD_ID_BHOP_FIRST";
                break;
            case "bhop_max":
                map = "LEADERBOARD_ID_BHOP_MAX";
                break;
            case "bhop_molwiz":
                map = "LEADERBOARD_ID_BHOP_MOLWIZ";
                break;
            case "bhop_pedreiro":
                map = "LEADERBOARD_ID_BHOP_PEDREIRO";
                break;
            case "bhop_platinum":
                map = "LEADERBOARD_ID_BHOP_PLATINUM";
                break;
            case "bhop_poolday":
                map = "LEADERBOARD_ID_BHOP_POOLDAY";
                break;
            case "bhop_sand":
                map = "LEADERBOARD_ID_BHOP_SAND";
                break;
            case "bhop_tatueugen":
                map = "LEADERBOARD_ID_BHOP_TATUEUGEN";
                break;
            case "bhop_training":
                map = "LEADERBOARD_ID_BHOP_TRAINING";
                break;
            case "bhop_trainingfun":
                map = "";
                break;
            case "bkz_nightlife":
                map = "LEADERBOARD_ID_BKZ_NIGHTLIFE";
                break;
            case "jro_snowcrate":
                map = "LEADERBOARD_ID_JRO_SNOWCRATE";
                break;
            case "kzarg_grassland":
                map = "";
                break;
            case "kzbr_cartoonbhop":
                map = "LEADERBOARD_ID_KZBR_CARTOONBHOP";
                break;

            // Scenes not listed get the tundra board, so their scores go there.
            default:
                map = "LEADERBOARD_ID_TUNDRA_BHOP";
                break;
        }
        return map;
    }


    /// <summary>
    /// Speedrun counterpart of set_MapID with the same scene names and a speedrun tundra fallback.
    /// </summary>
    string set_MapIDSpeed(string m, string map)
    {
        switch (m)
        {


            case "bhop_aeonflux":
                map = "LEADERBOARD_ID_SPEED_BHOP_AEONFLUX";
                break;
            case "bhop_avantura":
                map = "LEADERBOARD_ID_SPEED_BHOP_AVANTURA";
                break;
            case "bhop_blocks":
                map = "LEADERBOARD_ID_SPEED_BHOP_BLOCKS";
                break;
            case "bhop_cave":
                map = "LEADERBOARD_ID_SPEED_BHOP_CAVE";
                break;
            case "bhop_colorhop":
                map = "LEADERBOARD_ID_SPEED_BHOP_COLORHOP";
                break;
            case "bhop_continuous":
                map = "LEADERBOARD_ID_SPEED_BHOP_CONTINUOUS";
                break;
            case "bhop_csr":
                map = "LEADERBOARD_ID_SPEED_BHOP_CSR";
                break;
            case "bhop_darkstars":
                map = "LEADERBOARD_ID_SPEED_BHOP_DARKSTARS";
                break;
            case "bhop_desert":
                map = "LEADERBOARD_ID_SPEED_BHOP_DESERT";
                break;
            case "bhop_easyaztec":
                map = "LEADERBOARD_ID_SPEED_BHOP_EASYAZTEC";
                break;
            case "bhop_fabrit":
                map = "LEADERBOARD_ID_SPEED_BHOP_FABRIT";
                break;
            case "bhop_flyblocks":
                map = "LEADERBOARD_ID_SPEED_BHOP_FLYBLOCKS";
                break;
            case "bhop_gamebox":
                map = "LEADERBOARD_ID_SPEED_BHOP_GAMEBOX";
                break;
            case "bhop_iceberg":
                map = "LEADERBOARD_ID_SPEED_BHOP_ICEBERG";
                break;
            case "bhop_india":
                map = "LEADERBOARD_ID_SPEED_BHOP_INDIA";
                break;
            case "bhop_terrainhop":
                map = "LEADERBOARD_ID_SPEED_BHOP_TERRAINHOP";
                break;
            case "bhop_turm":
                map = "LEADERBOARD_ID_SPEED_BHOP_TURM";
                break;
            case "bhop_walls":
                map = "LEADERBOARD_ID_SPEED_BHOP_WALLS";
                break;
            case "bkz_bhopaztec":
                map = "LEADERBOARD_ID_SPEED_BKZ_BHOPAZTEC";
                break;
            case "bkz_goldbhop":
                map = "LEADERBOARD_ID_SPEED_BKZ_GOLDBHOP";
                break;
            case "bkz_noob":
                map = "LEADERBOARD_ID_SPEED_BKZ_NOOB";
                break;
            case "bkz_volcanobhop":
                map = "LEADERBOARD_ID_SPEED_BKZ_VOLCANOBHOP";
                break;
            case "cg_coldbhop":
                map = "LEADERBOARD_ID_SPEED_CG_COLDBHOP";
                break;
            case "clintmo_bhopriver":
                map = "LEADERBOARD_ID_SPEED_CLINTMO_BHOPRIVER";
                break;
            case "clintmo_bhoptoon":
                map = "LEADERBOARD_ID_SPEED_CLINTMO_BHOPTOON";
                break;
            case "cnd_flasherhop":
                map = "LEADERBOARD_ID_SPEED_CND_FLASHERHOP";
                break;
            case "fu_plainhop":
                map = "LEADERBOARD_ID_SPEED_FU_PLAINHOP";
                break;
            case "infrahealth_bhop":
                map = "LEADERBOARD_ID_SPEED_INFRAHEALTH_BHOP";
                break;
            case "kzarg_longbhop":
                map = "LEADERBOARD_ID_SPEED_KZARG_LONGBHOP";
                break;
            case "kzeed_prohop":
                map = "LEADERBOARD_ID_SPEED_KZEED_PROHOP";
                break;
            case "kzm_fatalisbhop":
                map = "LEADERBOARD_ID_SPEED_KZM_FATALISBHOP";
                break;
            case "mtd_mazebhop":
                map = "LEADERBOARD_ID_SPEED_MTD_MAZEBHOP";
                break;
            case "py_bunnz":
                map = "LEADERBOARD_ID_SPEED_PY_BUNNZ";
                break;
            case "shtkz_bhoprun":
                map = "LEADERBOARD_ID_SPEED_SHTKZ_BHOPRUN";
                break;
            case "tundra_bhop":
                map = "LEADERBOARD_ID_SPEED_TUNDRA_BHOP";
                break;
            case "bhkz_bronzebhop":
                map = "LEADERBOARD_ID_SPEED_BHKZ_BRONZEBHOP";
                break;
            case "bhop_adventure":
                map = "";
                break;
            case "bhop_bloody":
                map = "LEADERBOARD_ID_SPEED_BHOP_BLOODY";
                break;
            case "bhop_brk":
                map = "LEADERBOARD_ID_SPEED_BHOP_BRK";
                break;
            case "bhop_eazy":
                map = "";
                break;
            case "bhop_first":
                map = "LEADERBOARD_ID_SPEED_BHOP_FIRST";
                break;
            case "bhop_max":
                map = "LEADERBOARD_ID_SPEED_BHOP_MAX";
                break;
            case "bhop_molwiz":
                map = "LEADERBOARD_ID_SPEED_BHOP_MOLWIZ";
                break;
            case "bhop_pedreiro":
                map = "LEADERBOARD_ID_SPEED_BHOP_PEDREIRO";
                break;
            case "bhop_platinum":
                map = "LEADERBOARD_ID_SPEED_BHOP_PLATINUM";
                break;
            case "bhop_poolday":
                map = "LEADERBOARD_ID_SPEED_BHOP_POOLDAY";
                break;
            case "bhop_sand":
                map = "LEADERBOARD_ID_SPEED_BHOP_SAND";
                break;
            case "bhop_tatueugen":
                map = "LEADERBOARD_ID_SPEED_BHOP_TATUEUGEN";
                break;
            case "bhop_training":
                map = "LEADERBOARD_ID_SPEED_BHOP_TRAINING";
                break;
            case "bhop_trainingfun":
                map = "";
                break;
            case "bkz_nightlife":
                map = "LEADERBOARD_ID_SPEED_BKZ_NIGHTLIFE";
                break;
            case "jro_snowcrate":
                map = "LEADERBOARD_ID_SPEED_JRO_SNOWCRATE";
                break;
            case "kzarg_grassland":
                map = "";
                break;
            case "kzbr_cartoonbhop":
                map = "LEADERBOARD_ID_SPEED_KZBR_CARTOONBHOP";
                break;

            default:
                map = "LEADERBOARD_ID_SPEED_TUNDRA_BHOP";
                break;
        }
        return map;
    }


    /// <summary>
    /// The row index is buildIndex - 3, plus 50 in speedrun: build index 5 reads row 2 in normal
    /// mode and row 52 in speedrun. int.Parse throws if the cell is not a whole number.
    /// </summary>
    int set_MapCoef()
    {
        return int.Parse(excelpars.GetValueByKey("Bunny Points",SceneManager.GetActiveScene().buildIndex - 3 + (Globals.isSpeedrun ? 50 : 0)));
    }

    /// <summary>
    /// Minimum valid run time for this map, read from the same row layout as set_MapCoef; Finish
    /// counts a run only when its time is above this value.
    /// </summary>
    int get_MinRecords()
    {

        return int.Parse(excelpars.GetValueByKey("Min time", SceneManager.GetActiveScene().buildIndex - 3 + (Globals.isSpeedrun ? 50 : 0)));
    }

    /// <summary>
    /// Maps a scene name to a short speed name. With no default case, unknown names return the map
    /// argument unchanged.
    /// </summary>
    string replace_MapID(string m, string map)
    {
        switch (m)
        {
            case "bhop_aeonflux":
                map = "speed_aeonflux";
                break;
            case "bhop_avantura":
                map = "speed_avantura";
                break;
            case "bhop_blocks":
                map = "speed_blocks";
                break;
            case "bhop_cave":
                map = "speed_cave";
                break;
            case "bhop_colorhop":
                map = "speed_colorhop";
                break;
            case "bhop_continuous":
                map = "speed_continuous";
                break;
            case "bhop_csr":
                map = "speed_csr";
                break;
            case "bhop_darkstars":
                map = "speed_darkstars";
                break;
            case "bhop_desert":
                map = "speed_desert";
                break;
            case "bhop_easyaztec":
                map = "speed_easyaztec";
                break;
            case "bhop_fabrit":
                map = "speed_fabrit";
                break;
            case "bhop_flyblocks":
                map = "speed_flyblocks";
                break;
            case "bhop_gamebox":
                map = "speed_gamebox";
                break;
            case "bhop_iceberg":
                map = "speed_iceberg";
                break;
            case "bhop_india":
                map = "speed_india";
                break;
            case "bhop_terrainhop":
                map = "speed_terrainhop";
                break;
            case "bhop_turm":
                map = "speed_turm";
                break;
            case "bhop_walls":
                map = "speed_walls";
                break;
            case "bkz_bhopaztec":
                map = "speed_bhopaztec";
                break;
            case "bkz_goldbhop":
                map = "speed_goldbhop";
                break;
            case "bkz_noob":
                map = "speed_noob";
                break;
            case "bkz_volcanobhop":
                map = "speed_volcanobhop";
                break;
            case "cg_coldbhop":
                map = "speed_coldbhop";
                break;
            case "clintmo_bhopriver":
                map = "speed_bhopriver";
                break;
            case "clintmo_bhoptoon":
                map = "speed_bhoptoon";
                break;
            case "cnd_flasherhop":
                map = "speed_flasherhop";
                break;
            case "fu_plainhop":
                map = "speed_plainhop";
                break;
            case "infrahealth_bhop":
                map = "speed_infrahealth";
                break;
            case "kzarg_longbhop":
                map = "speed_longbhop";
                break;
            case "kzeed_prohop":
                map = "speed_prohop";
                break;
            case "kzm_fatalisbhop":
                map = "speed_fatalisbhop";
                break;
            case "mtd_mazebhop":
                map = "speed_mazebhop";
                break;
            case "py_bunnz":
                map = "speed_bunnz";
                break;
            case "shtkz_bhoprun":
                map = "speed_bhoprun";
                break;
            case "tundra_bhop":
                map = "speed_tundra";
                break;
            case "bhkz_bronzebhop":
                map = "speed_bronzebhop";
                break;
            case "bhop_adventure":
                map = "speed_adventure";
                break;
            case "bhop_bloody":
                map = "speed_bloody";
                break;
            case "bhop_brk":
                map = "speed_brk";
                break;
            case "bhop_eazy":
                map = "speed_eazy";
                break;
            case "bhop_first":
                map = "speed_first";
                break;
            case "bhop_max":
                map = "speed_max";
                break;
            case "bhop_molwiz":
                map = "speed_molwiz";
                break;
            case "bhop_pedreiro":
                map = "speed_pedreiro";
                break;
            case "bhop_platinum":
                map = "speed_platinum";
                break;
            case "bhop_poolday":
                map = "speed_poolday";
                break;
            case "bhop_sand":
                map = "speed_sand";
                break;
            case "bhop_tatueugen":
                map = "speed_tatuegen";
                break;
            case "bhop_training":
                map = "speed_training";
                break;
            case "bhop_trainingfun":
                map = "speed_trainingfun";
                break;
            case "bkz_nightlife":
                map = "speed_nightlife";
                break;
            case "jro_snowcrate":
                map = "speed_snowcrate";
                break;
            case "kzarg_grassland":
                map = "speed_grassland";
                break;
            case "kzbr_cartoonbhop":
                map = "speed_cartoonbhop";
                break;
        }
        return map;
    }



}
