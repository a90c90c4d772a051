/*
 * Runs one bike ride. The bike's forward distance along z becomes the score, collisions trigger
 * either failure or a bike reset, and UI panels together with Time.timeScale switch between the
 * instruction, playing, pause and failure states. Start freezes time and shows the instructions
 * until InstructionOk resumes play. Hitting an Enemy sets the static isFail flag, which Update
 * picks up to start the wait coroutine. Two seconds later the score is saved to PlayerPrefs, time
 * freezes and the failure panel opens. The static count survives scene reloads and decides when
 * ads are requested on start and restart.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using AudienceNetwork;
using UnityEngine.Advertisements;

public class BikeSystems : MonoBehaviour
{
    public Text scoreText;
    public BikeCamera bikeCam;
	
    

    private float bikeStartingPosZ;
    private float lastPosZ;
    /// <summary>
    /// Start resets this flag. Update clears it as soon as it sees it, so each time it is set, wait
    /// starts once.
    /// </summary>
    public static bool isFail = false;
    float _time;
    /// <summary>
    /// Update recomputes this every frame while isFail is false, including during the two-second
    /// delay before the failure screen.
    /// </summary>
    private int runScore;
    public GameObject Pnl_Instructions;
    public GameObject Pnl_Failure;
    public GameObject Pnl_Pause;
    public GameObject Pnl_OnScreen;
    public GameObject Cnv_controls;
    public Text failureTotalScoreText;
    public Text _timetext;
    public Text highScore;
    public Text _scorScreen;
    public float[]  TimeDuration;
    int tym=0;
    int indexLevel = 0;
    public SampleAd AdObj;
    public GoogleMobileAdsDemoScript AdsObjScript;
   

    /// <summary>
    /// Fun_Restart cycles this 0→1→2→3→0, and ads are requested only when it is 0.
    /// </summary>
    public static int count = 0;

    void Start()
    {
        AdObj = FindObjectOfType(typeof(SampleAd)) as SampleAd;
        AdsObjScript = FindObjectOfType(typeof(GoogleMobileAdsDemoScript)) as GoogleMobileAdsDemoScript;
        isFail = false;
        AudioListener.volume = 0.75f;
        int bestScore = PlayerPrefs.GetInt("db_highScore");
        _timetext.text = bestScore.ToString();
        Pnl_Failure.SetActive(false);
        Pnl_Pause.SetActive(false) ;
        Pnl_OnScreen.SetActive(false);
        Pnl_Instructions.SetActive(true);
        // The score counts only movement along z from this starting point.
        bikeStartingPosZ = gameObject.transform.position.z;
        // This holds physics and scaled-time coroutines until InstructionOk sets the scale back to
        // 1.
        Time.timeScale = 0;
        Cnv_controls.SetActive(false);
    
    }

    public void InstructionOk()  // instruction btn
    { Time.timeScale = 1;
     Cnv_controls.SetActive(true);
    Pnl_Instructions.SetActive(false);
    Pnl_OnScreen.SetActive(true);
    // This is true on the first play, and again after the fourth restart returns count to 0.
    if (count == 0)
    {
        AdObj.chartboostAdsInter();
    }
     }
    void Update()
    {
        if (gameObject.transform.position.z == lastPosZ)
        {
			
        }
        if (isFail == true)
        {
            isFail = false;
            StartCoroutine(wait());
        }
        else
        {
            ScoreCalculator();
        }
    }

    void FixedUpdate()
    {
        lastPosZ = gameObject.transform.position.z;
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            isFail = true;
        }
        if (col.gameObject.tag == "Wall")
        {
            // eulerAngles.y lies in [0, 360), so these two tests ignore wall hits whose heading is
            // within 60° of straight ahead. A heading of, say, 90° has the camera reset the bike.
            if (gameObject.transform.eulerAngles.y >= 0f && gameObject.transform.eulerAngles.y <= 60f)
            {
                return;
            }
            if (gameObject.transform.eulerAngles.y >= 300f && gameObject.transform.eulerAngles.y <= 360f)
            {
                return;
            }
            bikeCam.RestBike();
        }
    }

    void OnCollisionStay(Collision col)
    {
        // This repeats the heading test every physics step of contact, so a bike that turns
        // sideways while touching the wall is also reset.
        if (col.gameObject.tag == "Wall")
        {
            if (gameObject.transform.eulerAngles.y >= 0f && gameObject.transform.eulerAngles.y <= 60f)
            {
                return;
            }
            if (gameObject.transform.eulerAngles.y >= 300f && gameObject.transform.eulerAngles.y <= 360f)
            {
                return;
            }
            bikeCam.RestBike();
        }
    }

    void ScoreCalculator()
    {
        float distance = gameObject.transform.position.z - bikeStartingPosZ;
        // The cast applies before the division, so 7.9 units becomes 7, then 3 by integer
        // division.
        runScore = (int)distance / 2;
        scoreText.text = runScore.ToString();
        _scorScreen.text = runScore.ToString();
	}

    public void ScoreSuccesss()
    {
        AudioListener.volume = 0f;  //sound off
        // GetInt returns 0 for a missing key, so the first run adds to zero.
        int totalScore = PlayerPrefs.GetInt("db_score");
        totalScore = totalScore + runScore;

        int bestScore = PlayerPrefs.GetInt("db_highScore");
        // An equal score keeps the stored best.
        if (runScore > bestScore)
        {
            PlayerPrefs.SetInt("db_highScore", runScore);
            highScore.text = runScore.ToString();
        }
        else
        {
            highScore.text = bestScore.ToString();
        }

        PlayerPrefs.SetInt("db_score", totalScore); //saving score in PlayerPrefs

        print(totalScore.ToString());
        failureTotalScoreText.text = totalScore.ToString();
        Pnl_OnScreen.SetActive(false);
        Cnv_controls.SetActive(false);
    }
    public IEnumerator wait()
    {
        // WaitForSeconds uses scaled time, so pausing during this delay postpones the failure
        // screen.
        yield return new WaitForSeconds(2f);
        
        ScoreSuccesss();
        Time.timeScale = 0;
        Pnl_Failure.SetActive(true);

    }
    public void PauseButton()
    {
        AudioListener.volume = 0f;
        Pnl_Pause.SetActive(true);
        Cnv_controls.SetActive(false);
        Pnl_OnScreen.SetActive(false);
        // Setting the scale to 0 also stops physics, so the bike cannot move or collide while
        // paused.
        Time.timeScale = 0;
    }
    public void Play_Button() 
    {
        AudioListener.volume = 0.75f;
        Pnl_Pause.SetActive(false) ;
        Time.timeScale = 1;
        Pnl_OnScreen.SetActive(true);
        Cnv_controls.SetActive(true);
    }
    public void Mainmenu()
    {
        Application.LoadLevel("Mainmenu");
    }
    public void Fun_Restart()
    {
        // The first restart of a cycle shows the video. The next three only advance the counter,
        // and the fourth wraps it back to 0.
        if (count == 0)
        {
            AdsObjScript.ShowUnityVideoWithAdmob();
            count = 1;
        }
        else
        {
            count++;
            if (count > 3)
            {
                count = 0;
            }
        }
        // Time.timeScale is global and carries into the reloaded scene, whose Start sets it to 0
        // again.
        Time.timeScale = 1;
        // This reloads the current scene. Instance fields start over, while the static isFail and
        // count keep their values.
        Application.LoadLevel(Application.loadedLevel );
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.highway.stunts");
    }

}
