/*
 * Runs the level's countdown, score and result panels. Update counts down this level's entry in
 * TimeDuration and shows failure when it reaches zero. It also reacts to the static flags
 * completed and isFail, which ChkPoints and this object's own enemy collision set. Success goes
 * through a 0.75 second coroutine that adds to the saved "db_score" and shows the success panel,
 * while failure shows its panel, mutes the audio and freezes time. The pause and play buttons
 * switch the time scale between 0 and 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameAntra : MonoBehaviour
{
	public AudioSource gaimplay;
	public GameObject Pnl_Success,Pnl_Failure,Pnl_Pause,Pnl_OnScreen,Cnv_controls;
	public Text totalscoreText;
	public Text failureTotalScoreText;
    public Text _time;
    public Text _scor;
    /// <summary>
    /// Seconds allowed per level, indexed by indexLevel. The entry is decremented in place as the
    /// level is played.
    /// </summary>
    public float[] TimeDuration;
    /// <summary>
    /// Rounded-up seconds left. It is what triggers the timeout.
    /// </summary>
    int secondsLeft;
    int indexLevel;
    public static bool isFail = false;

	// Use this for initialization
	void Start ()
	{
        indexLevel = PlayerPrefs.GetInt("CurrentLevel");
        indexLevel = indexLevel -1;
        int score = PlayerPrefs.GetInt("db_score");
		_scor.text = score.ToString ();
		Pnl_Success.SetActive (false);
		Pnl_Failure.SetActive (false);
        Pnl_Pause.SetActive(false);
        Pnl_OnScreen.SetActive(true);
		Time.timeScale = 1;

       
	}

	public void InstructionOk()
	{
        Time.timeScale = 1;
        print("hello");
        Pnl_OnScreen.SetActive(true);
		Cnv_controls.SetActive (true);
	}


	// Update is called once per frame
	void Update ()
	{
        // The countdown stops as soon as either result panel is active, so a finished level keeps
        // its shown time.
        if (!Pnl_Success.gameObject.activeSelf&& !Pnl_Failure.gameObject.activeSelf)
        {

            TimeDuration[indexLevel] -= Time.deltaTime;
            // Rounding up keeps the shown time above zero until the countdown fully runs out.
            // For example, 0.2 seconds left shows as 1.
            secondsLeft=(int)Mathf.Ceil(TimeDuration[indexLevel]);
            _time.text = secondsLeft.ToString();
        }
        // This check sits outside the guard above, so once time has run out the failure panel is
        // reasserted and time is frozen every frame.
        if (secondsLeft <= 0)
        {
            _time.text = "0"; 
			Pnl_Failure.SetActive (true);
            Cnv_controls.SetActive(false);
            Time.timeScale = 0;
        }

        // The flag is cleared before the coroutine starts, so one completion starts only one
        // success sequence.
        if (completed)
        {
            completed = false;
           
            StartCoroutine(wait());
        }
        if (isFail)
        {
            isFail = false;
            Fail();
        }
	}
    /// <summary>
    /// A physical collision with an enemy shows the failure panel at once. It also raises isFail,
    /// so the next Update runs Fail to mute the audio and freeze time.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            Pnl_Failure.SetActive(true);
            isFail = true;
            Debug.Log("Don't you dare!!!");
        }
    }
	void OnTriggerEnter(Collider col)
	{
	}

	public void PauseButton()
	{
		Pnl_Pause.SetActive (true);
		Cnv_controls.SetActive (false);
		Pnl_OnScreen.SetActive (false);
		Time.timeScale = 0;
	}
	public void Play_Button()
	{
		Pnl_Pause.SetActive (false);
		Time.timeScale = 1;
		Pnl_OnScreen.SetActive (true);
		Cnv_controls.SetActive (true);
	}

	public void RateUsURL()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.highway.stunts");
	}
    public static bool completed = false;

    public void ScoreSuccesss()
    {
        int  score = PlayerPrefs.GetInt("db_score");
        // Each success adds 400 to the saved score. For example, 4800 becomes 5200, which passes
        // the 5000 needed for the second map in Purchase.
        score +=400;
        PlayerPrefs.SetInt("db_score", score);
        print(score.ToString());
        totalscoreText.text = score.ToString();
        Pnl_OnScreen.SetActive(false);
        Cnv_controls.SetActive(false);
        Debug.Log("success AnimDelayed ScoreSuccess()");
    }
    /// <summary>
    /// The success panel and score appear 0.75 scaled seconds after completion, then the gameplay
    /// audio is muted.
    /// </summary>
    public IEnumerator wait()
    {
        yield return new WaitForSeconds(0.75f);
        ScoreSuccesss();
        Pnl_Success.SetActive(true);
        gaimplay.mute = true;
    }
    public void Fail()
    {
        Pnl_Failure.SetActive(true);
        Pnl_OnScreen.SetActive(false);

        Time.timeScale = 0;
        gaimplay.mute = true;

    }
}
