/*
 * Runs the end of every level for the player vehicle. Entering the trigger named "intermediate"
 * picks a branch by the "levelConditions" PlayerPrefs value: the car is frozen, a screen fade may
 * start, and letStart, afterCollision or levelComplete is scheduled with Invoke. On two-stop
 * levels (4, 7, 8) the first stop runs letStart, startAnim and then changeControlles, which places
 * the car for a second leg and raises int_count so the next entry takes the second-stop branch.
 * levelComplete slides in a result screen whose tween end calls chartAdd and then stuck, freezing
 * time. Crashes go through gameOver instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CollisionScript : MonoBehaviour
{
    /// <summary>
    /// Guards levelComplete so its counter, screens and Level unlock happen once per scene load,
    /// even though both Update and Invoke timers call it; Start clears it.
    /// </summary>
    private bool once = false;
    public GameObject map;
    public GameObject car;
    public GameObject instant_car;
    public GameObject dumyLimo;
    public GameObject parkingPoint;
    public GameObject decoration;
    public GameObject whiteLimo, decorateLimo;
    public GameObject man;
    public GameObject fadeImg;

    public GameObject bridal;
    public GameObject p_anim;
    public GameObject anim;
    public GameObject anim2;
    public GameObject m_camera;
    /// <summary>
    /// Seconds elapsed in the three Update cut-scene timers. Only t3 has the 0f initializer; t and
    /// t2 start at 0 by default, and Start zeroes all three.
    /// </summary>
    public float t,t2,t3= 0f;
    /// <summary>
    /// Alpha reached by fadeOut, climbing 0.1 per step from 0; fadeIn resets it when the fade ends.
    /// </summary>
    public float tranparancy = 0f;
    /// <summary>
    /// Alpha used by fadeIn, falling 0.1 per step from 1; reset to 1 when the fade ends.
    /// </summary>
    public float tranparancy1 = 1f;
    public bool isAnimStarted = false;
    public bool isAnim2started = false;
    public bool isAnim3started = false;


    public bool firstt;
    public bool level_c;
    public bool first;
    public bool second;
    public bool third;
    public bool paus;
    public bool game_over;
    public bool five;
    /// <summary>
    /// Set by the level 1/6 branch and by afterCollision; while true, no branch in OnTriggerEnter
    /// acts.
    /// </summary>
    public bool collided = false;
    public bool intermediate_collided = false;
    /// <summary>
    /// Set at the finish together with collided; read by OnCollisionEnter.
    /// </summary>
    public bool level_completed = false;
    /// <summary>
    /// Stops finished on a two-stop level: 0 selects the first-stop branch in OnTriggerEnter, 1 the
    /// second. changeControlles and the t2 timeout in Update raise it.
    /// </summary>
    public int int_count = 0;
    /// <summary>
    /// Chooses which bridal tween startAnim plays; level 2 and the first-stop branches set it true,
    /// the second-stop branches false.
    /// </summary>
    public bool pickAnim = false;
    /// <summary>
    /// Makes the t3 step that hides Prison run once per cut-scene; each timer's end clears it.
    /// </summary>
    public bool climbed = false;

    /// <summary>
    /// Resets the per-level state. timeScale and AudioListener.pause are engine-wide and outlive a
    /// scene reload, so without the last two lines a reload after stuck would start frozen and
    /// silent.
    /// </summary>
    void Start()
    {
        t = 0;
        t2 = 0;
        t3 = 0;
        man.SetActive(false);
        anim.SetActive(false);
        anim2.SetActive(false);
        isAnimStarted = false;
        isAnim2started = false;
        isAnim3started = false;
        // GameManager is a static singleton that survives reloads, so pressed, set when the
        // rate-us screen appears, has to be cleared here.
        GameManager.Instance.pressed = false;
        once = false;

        collided = false;
        intermediate_collided = false;
        int_count = 0;
        climbed = false;

        game_over = false;
        pickAnim = false;
        Time.timeScale = 1;
        AudioListener.pause = false;
    }

    /// <summary>
    /// Every branch needs the entered collider to be named "intermediate" and collided, game_over
    /// and paus all false; the level number then decides what happens. Levels 1, 2, 4, 6 and 8 also
    /// require this object to be tagged Player; 3, 5, 7 and 100 do not.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Spot 200 units up where the car waits while a cut-scene plays; letStart and
        // afterCollision use the same point.
        Vector3 outof_screen = new Vector3(759, 200, 713.9f);
        // GetInt returns 0 when the key is missing, and 0 matches no branch here.
        int LevelPlaying = PlayerPrefs.GetInt("levelConditions");
        Debug.Log("Trigger entered" + this.gameObject.name);
        Debug.Log("Other" + other.gameObject.name);
        Debug.Log("level playing is " + LevelPlaying);
        //level 1,6
        if (other.transform.name == "intermediate" && this.gameObject.tag == "Player")
        {
            // Levels 1 and 6 finish with no cut-scene: the parking point is reset and
            // levelComplete runs 1 s later.
            if (LevelPlaying == 1 || LevelPlaying == 6)
            {

                if (!collided && !game_over && !paus)
                {
                    print("level 1 collision occured");
                    // Kinematic stops the physics engine from moving the car, so it halts until a
                    // later step moves or releases it.
                    car.GetComponent<Rigidbody>().isKinematic = true;
                    parkingPoint.transform.localPosition = new Vector3(0, 0, 0);
                    parkingPoint.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    level_completed = true;
                    // Set here directly because afterCollision, which sets it on other levels, is
                    // not scheduled for these two.
                    collided = true;
                    Invoke("levelComplete", 1f);
                }
            }
        }

        //level 2
        if (other.transform.name == "intermediate" && this.gameObject.tag == "Player")
        {
            if (LevelPlaying == 2)
            {
                if (!collided && !game_over && !paus)
                {
                    print("level 2 collision occured");
                    car.GetComponent<Rigidbody>().isKinematic = true;
                    pickAnim = true;
                    // fadeOut reaches full alpha after about ten 0.07 s steps and holds 0.3 s, so
                    // at the 1 s mark, when afterCollision swaps in the cut-scene, the screen is
                    // close to opaque; fadeIn then clears it.
                    start_fading();
                    Invoke("afterCollision", 1f);
                }
            }
        }

        //level 3
        if (other.transform.name == "intermediate" && LevelPlaying == 3)
        {
            if (!collided && !game_over && !paus)
            {
                car.GetComponent<Rigidbody>().isKinematic = true;
                start_fading();
                Invoke("afterCollision", 1f);
            }
        }

        //level 4
        if (other.transform.name == "intermediate" && this.gameObject.tag == "Player")
        {
            if (LevelPlaying == 4 || LevelPlaying == 8)
            {
                if (!collided && !game_over && !paus)
                {
                    // The man object is shown on entry at either stop.
                    man.SetActive(true);
                    if (int_count == 1)
                    {
                        print("level 4 2nd collision occured");
                        // The second-stop cut-scene is placed beside the parking point that the
                        // first stop moved.
                        parkingPoint.SetActive(false);
                        car.GetComponent<Rigidbody>().isKinematic = true;
                        anim.transform.position = new Vector3(760.33f, 1.34f, 390.69f);
                        anim.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                        // false picks the other bridal tween in startAnim: 6 s, from local x 0.127
                        // to 0.222, facing 90 degrees.
                        pickAnim = false;
                        Invoke("afterCollision", 1f);
                    }
                    if (int_count == 0)
                    {
                        print("level 4 1st collision occured");
                        // The parking point is hidden and moved to the second destination;
                        // changeControlles shows it again when the car is released.
                        parkingPoint.SetActive(false);
                        parkingPoint.transform.localPosition = new Vector3(759.9f, 1.87f, 395f);
                        parkingPoint.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                        car.GetComponent<Rigidbody>().isKinematic = true;
                        pickAnim = true;
                        start_fading();
                        // letStart runs after 1 s and changeControlles 4 s after that, so the
                        // first-stop cut-scene lasts about 4 s before driving resumes.
                        Invoke("letStart", 1f);
                    }
                }
            }
        }

        //level 5
        if (other.transform.name == "intermediate" && LevelPlaying == 5)
        {
            // Level 5 ends like level 3; startAnim shows anim2 for it, and afterCollision waits 11
            // s before levelComplete.
            if (!collided && !game_over && !paus)
            {
                car.GetComponent<Rigidbody>().isKinematic = true;
                start_fading();
                Invoke("afterCollision", 1f);
            }
        }

        // For level 100 this block and the one below only move and freeze the car; neither
        // schedules anything.
        if (other.transform.name == "intermediate" && LevelPlaying == 100)
        {
            if (!collided && !game_over && !paus)
            {
                print("level 6 collision occured");
                car.GetComponent<Rigidbody>().isKinematic = true;
                car.transform.position = outof_screen;
                car.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            }
        }

        //level 7
        if (other.transform.name == "intermediate" && LevelPlaying == 7)
        {
            if (!collided && !game_over && !paus)
            {
                print("level 7 collision occured");
                // Second stop of level 7: cut-scene placed near x 378, a fade, then afterCollision
                // after 1 s.
                if (int_count == 1)
                {
                    print("level 7 2nd collision occured");
                    parkingPoint.SetActive(false);
                    car.GetComponent<Rigidbody>().isKinematic = true;
                    anim.transform.position = new Vector3(378.32f, 1.27f, 219.8f);
                    anim.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
                    pickAnim = false;
                    start_fading();
                    Invoke("afterCollision", 1f);
                }
                if (int_count == 0)
                {
                    print("level 7 1st collision occured");
                    parkingPoint.SetActive(false);
                    // Level 7's second destination, set while the point is hidden.
                    parkingPoint.transform.localPosition = new Vector3(387.52f, 1.87f, 217.48f);
                    parkingPoint.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
                    car.GetComponent<Rigidbody>().isKinematic = true;
                    pickAnim = true;
                    start_fading();
                    Invoke("letStart", 1f);
                }
            }
        }

        // Runs on the same entry as the block above; with int_count 0 it also hides and moves the
        // parking point.
        if (other.transform.name == "intermediate" && LevelPlaying == 100)
        {
            if (!collided && !game_over && !paus)
            {
                print("level 8 collision occured");
                if (int_count == 1)
                {
                    car.GetComponent<Rigidbody>().isKinematic = true;
                    car.transform.position = outof_screen;
                    car.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
                    parkingPoint.SetActive(false);
                }
                if (int_count == 0)
                {
                    car.GetComponent<Rigidbody>().isKinematic = true;
                    car.transform.position = outof_screen;
                    car.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
                    parkingPoint.SetActive(false);
                    parkingPoint.transform.position = new Vector3(415.8f, 1.87f, 298.9f);
                    parkingPoint.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);

                }
            }
        }
    }


    /// <summary>
    /// First stop of a two-stop level: moves the car away, plays the cut-scene, and after 4 s gives
    /// control back through changeControlles.
    /// </summary>
    public void letStart()
    {
        Vector3 outof_screen = new Vector3(759, 200, 713.9f);
        car.transform.position = outof_screen;
        startAnim();
        Invoke("changeControlles", 4f);
    }

    /// <summary>
    /// Undoes startAnim and starts the second leg: map, HUD alpha, audio and camera come back, the
    /// parking point reappears and the car is placed and released.
    /// </summary>
    public void changeControlles()
    {
        map.SetActive(true);
        showCanvas();
        AudioListener.pause = false;
        m_camera.SetActive(true);
        // timer and pause_button return to local positions over 0.1 s; startAnim and levelComplete
        // moved them to world y 4.
        iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("x", -3.36f, "y", 2.57f, "z", 1.23f, "time", 0.1f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 1.81f, "time", 0.1f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
        anim.SetActive(false);
        parkingPoint.SetActive(true);
        // The car starts its second leg where it made its first stop: near x 765 on level 7, near
        // x 377 on levels 4 and 8.
        if (PlayerPrefs.GetInt("levelConditions") == 7)
        {
            car.transform.position = new Vector3(765.2f, 0.9f, 466.9f);
            car.transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        else
        {
            car.transform.position = new Vector3(377f, 0.9f, 217);
            car.transform.rotation = Quaternion.Euler(0, 90, 0);
        }
        // Physics is released only after the car has been placed, so it begins the second leg from
        // the new spot.
        car.GetComponent<Rigidbody>().isKinematic = false;
        // With int_count 1 the next entry into the trigger takes the second-stop branch.
        int_count++;
    }

    /// <summary>
    /// Final stop: moves the car away, resets the parking point, sets the end flags, starts the
    /// cut-scene and schedules levelComplete.
    /// </summary>
    public void afterCollision()
    {
        Vector3 outof_screen = new Vector3(759, 200, 713.9f);
        car.transform.position = outof_screen;
        car.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        parkingPoint.transform.localPosition = new Vector3(0, 0, 0);
        parkingPoint.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        level_completed = true;
        // collided blocks every later trigger branch; level_completed keeps OnCollisionEnter from
        // failing the level during the cut-scene.
        collided = true;
        startAnim();
        // The wait before the result screen depends on the level: 0.1 s on levels 4 and 8, 11 s on
        // level 5, 4 s otherwise.
        if (PlayerPrefs.GetInt("levelConditions") == 4 || PlayerPrefs.GetInt("levelConditions") == 8)
        {
            Invoke("levelComplete", 0.1f);
        }
        else if (PlayerPrefs.GetInt("levelConditions") == 5)
        {
            Invoke("levelComplete", 11f);
        }
        else
        {
            Invoke("levelComplete", 4f);
        }
    }

    /// <summary>
    /// Swaps the driving view for a cut-scene: map and main camera off, HUD transparent, audio
    /// paused, and timer and pause_button sent at once (time 0) to world y 4. Level 5 shows anim2,
    /// every other level anim with a bridal tween.
    /// </summary>
    public void startAnim()
    {
        map.SetActive(false);
        hideCanvas();
        AudioListener.pause = true;
        m_camera.SetActive(false);
        iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
        if (PlayerPrefs.GetInt("levelConditions") == 5)
        {
            anim2.SetActive(true);
        }
        else
        {
            anim.SetActive(true);
            // pickAnim true: bridal faces -90 degrees and slides local x from 0.275 to 0.214 over
            // 7 s; false: faces 90 and slides 0.127 to 0.222 over 6 s. Both are linear and keep y
            // and z.
            if (pickAnim)
            {
                bridal.transform.localPosition = new Vector3(0.275f, -0.022727f, 0.2558314f);
                bridal.transform.localRotation = Quaternion.Euler(0f, -90f, 0f);
                iTween.MoveTo(bridal, iTween.Hash("x", 0.214f, "time", 7f, "isLocal", true, "easetype", iTween.EaseType.linear));
            }
            else
            {
                bridal.transform.localPosition = new Vector3(0.127f, -0.022727f, 0.2558314f);
                bridal.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
                iTween.MoveTo(bridal, iTween.Hash("x", 0.222f, "time", 6f, "isLocal", true, "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// Makes the four touch buttons invisible by setting alpha 0 instead of deactivating them, so
    /// their Controller_bike_zee scripts keep running. Each name is looked up on every call, so the
    /// objects must exist, be active and carry an Image.
    /// </summary>
    public void hideCanvas()
    {
        GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        GameObject.Find("Right").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        GameObject.Find("Left").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
    }

    /// <summary>
    /// Restores full alpha on the same four buttons.
    /// </summary>
    public void showCanvas()
    {
        GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        GameObject.Find("Right").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        GameObject.Find("Left").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// Shows the result screen and unlocks the next level. It is reached from Invoke and from the
    /// Update timers, possibly more than once per level, which is why once guards the body.
    /// </summary>
    public void levelComplete()
    {
        if (!once)
        {
            once = true;

            // rateUsCounter lives in the GameManager singleton, so it counts completions across
            // scene reloads. Example: on the third completion the counter is 3; if RateUs is still
            // 0 the rate-us screen slides in, pressed is set and the counter goes back to 0.
            GameManager.Instance.rateUsCounter++;
            map.SetActive(false);
            hideCanvas();
            AudioListener.pause = true;
            iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
            if (GameManager.Instance.rateUsCounter >= 3 && PlayerPrefs.GetInt("RateUs") == 0)
            {
                iTween.MoveTo(GameObject.Find("RateUsScreen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.linear));
                GameManager.Instance.pressed = true;
                GameManager.Instance.rateUsCounter = 0;

            }

            // Level 8 gets game_complete_screen, every other level level_complete_screen; both
            // tweens call chartAdd on this object when they end, which leads to stuck.
            if (PlayerPrefs.GetInt("levelConditions") == 8)
            {
                iTween.MoveTo(GameObject.Find("game_complete_screen"), iTween.Hash("y", 0f, "time", 0.2f, "delay", 0f, "easetype", iTween.EaseType.linear, "oncomplete", "chartAdd", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 0.2f, "delay", 0f, "easetype", iTween.EaseType.linear, "oncomplete", "chartAdd", "oncompletetarget", this.gameObject));
            }
            // Level is raised by one only when the finished level equals it and is below 8.
            // Example: Level 3 with levelConditions 3 gives 4; replaying level 2 with Level 3
            // changes nothing; Level 8 stays 8.
            int level = PlayerPrefs.GetInt("Level");
            if (level == PlayerPrefs.GetInt("levelConditions") && level < 8)
            {
                level++;
                PlayerPrefs.SetInt("Level", level);
                print("level updated to " + level);
            }
        }
    }

    /// <summary>
    /// Runs when the game-over screen has slid in: shows an ad through TsAdsManager, then freezes
    /// the game 0.1 s later.
    /// </summary>
    void unityAdd()
    {
        TsAdsManager.ShowUnityAd();
        Invoke("stuck", 0.1f);
    }

    /// <summary>
    /// Runs when a result screen has slid in: shows an ad through TsAdsManager, then freezes the
    /// game 0.4 s later.
    /// </summary>
    void chartAdd()
    {
        TsAdsManager.ShowChartboost();
        Invoke("stuck", 0.4f);
    }

    /// <summary>
    /// Freezes the game. With timeScale 0, deltaTime is 0, physics stops and Invoke timers on
    /// scaled time no longer fire; Start restores both settings when the scene loads again.
    /// </summary>
    void stuck()
    {
        print("IN Stuck");
        Time.timeScale = 0;
        AudioListener.pause = true;
    }

    /// <summary>
    /// Three independent cut-scene timers, each driven by its isAnim flag. On a timer's first frame
    /// its value is still exactly 0, which is when the HUD is hidden; the exact compare works
    /// because each timer is only ever reset to 0.
    /// </summary>
    void Update()
    {
        if (isAnimStarted)
        {
            if (t == 0)
            {
                Debug.Log("hiding canvas");
                hideCanvas();
            }
            t += Time.deltaTime;
            // Timeouts for t by level: 4 s for levels 2, 4 and 7, 10 s for level 5, 5 s for levels
            // 1, 3 and 8. Each ends in levelComplete, whose once guard makes a repeat call
            // harmless.
            if (PlayerPrefs.GetInt("levelConditions") == 2 || PlayerPrefs.GetInt("levelConditions") == 4 || PlayerPrefs.GetInt("levelConditions") == 7)
            {

                if (t > 4)
                {
                    anim2.SetActive(false);
                    map.SetActive(true);
                    m_camera.SetActive(true);
                    AudioListener.pause = false;
                    t = 0;
                    isAnimStarted = false;
                    climbed = false;
                    levelComplete();
                }
            }
            if (PlayerPrefs.GetInt("levelConditions") == 5)
            {
                // Level 5 ends without restoring map, camera or audio.
                if (t > 10)
                {
                    anim.SetActive(false);
                    t = 0;
                    isAnimStarted = false;
                    climbed = false;
                    levelComplete();
                }
            }
            else if (PlayerPrefs.GetInt("levelConditions") == 1 || PlayerPrefs.GetInt("levelConditions") == 3 || PlayerPrefs.GetInt("levelConditions") == 8)
            {
                if (t > 5)
                {
                    anim.SetActive(false);
                    map.SetActive(true);
                    m_camera.SetActive(true);
                    AudioListener.pause = false;
                    t = 0;
                    isAnimStarted = false;
                    climbed = false;
                    levelComplete();
                }
            }
        }

        // After 5 s this timer does what changeControlles does for a scripted stop: p_anim off,
        // view, audio, HUD and pause button back, int_count raised and the car released.
        if (isAnim2started)
        {
            if (t2 == 0)
            {
                Debug.Log("hiding canvas");
                hideCanvas();
            }
            t2 += Time.deltaTime;
            if (t2 > 5)
            {
                p_anim.SetActive(false);
                map.SetActive(true);
                m_camera.SetActive(true);
                AudioListener.pause = false;
                t2 = 0;
                isAnim2started = false;
                climbed = false;
                five = false;
                int_count++;
                Debug.Log("showing canvas");
                showCanvas();
                iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 1.81f, "time", 0f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
                car.GetComponent<Rigidbody>().isKinematic = false;
            }
        }
        // On its first frame the prison cut-scene hides Prison2 to Prison4, places Prison and
        // tweens its local z to -160.62 over 3 s; at 2 s Prison is hidden, at 4 s the main camera
        // returns and, on level 5, the level-complete screen slides in.
        if (isAnim3started)
        {
            if (t3 == 0)
            {
                Debug.Log("hiding canvas");
                hideCanvas();
                Debug.Log("moving character");
                // GameObject.Find only returns active objects, so these four must be active when
                // this frame runs.
                GameObject.Find("Prison3").SetActive(false);
                GameObject.Find("Prison4").SetActive(false);
                GameObject.Find("Prison2").SetActive(false);
                GameObject.Find("Prison").transform.localPosition = new Vector3 (341.03f, -11.54f, -154.83f);
                GameObject.Find("Prison").transform.rotation = Quaternion.Euler(0, -180, 0);
                iTween.MoveTo(GameObject.Find("Prison"), iTween.Hash("z", -160.62f, "time", 3f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
            }
            t3 += Time.deltaTime;
            // climbed keeps this from running again: once Prison is inactive, Find would no longer
            // return it.
            if (t3 > 2 && !climbed)
            {
                GameObject.Find("Prison").SetActive(false);
                climbed = true;
                Debug.Log("hide prisoner");
            }
            if (t3 > 4)
            {
                anim.SetActive(false);
                m_camera.SetActive(true);
                t3 = 0;
                isAnim3started = false;
                climbed = false;
                int LevelPlaying = PlayerPrefs.GetInt("levelConditions");
                if (LevelPlaying == 5)
                {
                    // Like levelComplete's screens, this tween calls chartAdd, and so stuck, when
                    // it ends.
                    iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "chartAdd", "oncompletetarget", this.gameObject));
                }
            }
        }
    }

    /// <summary>
    /// Crashes count only before the level is completed or lost, so hitting traffic during or after
    /// the finish cut-scene, or again after a crash, does not end the game.
    /// </summary>
    void OnCollisionEnter(Collision c)
    {
        if (!level_completed && !game_over)
        {
            // Only objects tagged gameover or TrafficCar count as crashes.
            if (c.gameObject.tag == "gameover" || c.gameObject.tag == "TrafficCar")
            {
                gameOver();
            }
        }

    }

    /// <summary>
    /// Ends the level with the game-over screen, the Unity ad and the freeze: on a crash, and when
    /// tk2dcam's time runs out.
    /// </summary>
    public void gameOver()
    {
        Debug.Log("gameover");
        map.SetActive(false);
        iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
        Debug.Log("hiding canvas");
        hideCanvas();
        // When the game-over screen finishes sliding in, unityAdd runs, which leads to stuck.
        iTween.MoveTo(GameObject.Find("game_over_screen_1"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "unityAdd", "oncompletetarget", this.gameObject));
        car.GetComponent<Rigidbody>().isKinematic = true;
        // game_over blocks every trigger branch and further crash handling.
        game_over = true;
    }

    /// <summary>
    /// Starts the fade cycle; fadeOut and fadeIn carry on by themselves from here.
    /// </summary>
    public void start_fading()
    {
        StartCoroutine(fadeOut());
    }

    /// <summary>
    /// Each step waits 0.07 s, adds 0.1 to tranparancy and writes it to the image's alpha, then
    /// starts a fresh coroutine until alpha reaches 1. The value lives in a field, so each new
    /// coroutine continues from the last alpha. A full cycle takes about 0.7 s out, 0.3 s held, 1.5
    /// s back.
    /// </summary>
    public IEnumerator fadeOut()
    {
        fadeImg.SetActive(true);
        yield return new WaitForSeconds(0.07f);
        Color colr = fadeImg.GetComponent<Image>().color;
        tranparancy = tranparancy + 0.1f;
        colr.a = tranparancy;
        fadeImg.GetComponent<Image>().color = colr;
        if (fadeImg.GetComponent<Image>().color.a < 1)
        {
            StartCoroutine(fadeOut());
        }
        else
        {
            // Holds full alpha 0.3 s before fading back.
            yield return new WaitForSeconds(0.3f);
            StartCoroutine(fadeIn());
        }
    }

    /// <summary>
    /// Mirror of fadeOut: alpha falls 0.1 every 0.15 s from tranparancy1 until it reaches 0.
    /// </summary>
    private IEnumerator fadeIn()
    {
        yield return new WaitForSeconds(0.15f);
        Color colr = fadeImg.GetComponent<Image>().color;
        tranparancy1 = tranparancy1 - 0.1f;
        colr.a = tranparancy1;
        fadeImg.GetComponent<Image>().color = colr;
        if (fadeImg.GetComponent<Image>().color.a > 0)
        {
            StartCoroutine(fadeIn());
        }
        else
        {
            // FadeProcess is set in the shared GameManager, and both alpha fields go back to their
            // starting values so the next start_fading begins from clear.
            GameManager.Instance.FadeProcess = true;
            tranparancy = 0;
            tranparancy1 = 1;
            // Alpha is set to exactly 0 and the image stays off until the next fadeOut enables it.
            fadeImg.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            fadeImg.SetActive(false);
        }
    }
}
