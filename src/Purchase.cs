/*
 * Runs the vehicle shop and map choice. Next and back browse the players array with a wrapping
 * index, and the same index reads each price from heliPrice. Ownership is stored in PlayerPrefs
 * under each vehicle object's name, with 1 meaning bought, and index 0 always gets the play
 * button. Buying spends the saved "db_score". The map choice is handed to Loading through the
 * static SceneSelection before the "Loading" scene is loaded, and the second map's button is
 * disabled below a score of 5000.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Purchase : MonoBehaviour {
    #region Purchase Attributes
    public Sprite unLocked;
    public GameObject btnScene2;
    /// <summary>
    /// Static so its value survives the load of the "Loading" scene, where Loading reads it.
    /// </summary>
    public static int SceneSelection = 0;
    #endregion


    #region GameObject Attributes
    public GameObject Cnv_SceneChoice,Cnv_buy, Cnv_notEnough,btn_Scene2,
										btn_play,btn_buy, btn_next,btn_back, btn_home, btn_rateus;
	/// <summary>
	/// Static index of the vehicle on show. It indexes both players and heliPrice, so both arrays
	/// need the same length.
	/// </summary>
	public static int nextVal;
    #endregion



    #region UIText
    public Text txtPrice,_totalScore;
	#endregion 


	public int[] heliPrice;

	public GameObject[] players;
	public int BuyHeli;

    void Start()
    {
        
        int score = PlayerPrefs.GetInt("db_score");
        _totalScore.text = score.ToString();
        // For example, a saved score of 4800 swaps in the locked sprite and disables the second
        // map's button.
        if(score < 5000)
        {
            btnScene2.GetComponent<Image>().sprite = unLocked;
            btn_Scene2.GetComponent<Button>().enabled = false;
        }
        nextVal = 0;
		btn_next.SetActive (true);
		btn_back.SetActive (true);
		btn_home.SetActive (true);
		btn_rateus.SetActive (true);


		Cnv_buy.SetActive (false);
		Cnv_notEnough.SetActive (false);
        Cnv_SceneChoice.SetActive(true);
		btn_buy.SetActive (false);


		for(int i=0; i<players.Length;i++){
			players [i].SetActive (false);
		}
        players[0].SetActive(true);
        // GetInt gives 0 for a name that was never saved, which the later checks treat as not
        // bought.
        BuyHeli = PlayerPrefs.GetInt(players[nextVal].name);
        print(nextVal+"Start---buyheli:"+BuyHeli); 
    }



    public void Fun_PlayMadlevel()
    {

        Cnv_SceneChoice.SetActive(true);

    }
    
       
    void Update()
    {
        // The price text and the current vehicle's visibility are refreshed every frame from
        // nextVal.
        txtPrice.text = heliPrice [nextVal].ToString ();
        players[nextVal].SetActive(true);
    }
    public void Fun_Scene1()
    {

        SceneSelection = 0;
        Application.LoadLevel("Loading");
    }

    public void Fun_Scene2()
    {
        SceneSelection = 1;
        Application.LoadLevel("Loading");
    }

	public void Fun_Home()
	{
		Application.LoadLevel ("mainmenu");
	}

	public void rateUrl()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.highway.stunts");
	}

	void Fun_MainPanelbuttons_On()
	{
		btn_next.gameObject.GetComponent <Button>().enabled=true;
		btn_back.gameObject.GetComponent <Button>().enabled=true;
		btn_home.gameObject.GetComponent <Button>().enabled=true;
		btn_rateus.gameObject.GetComponent <Button>().enabled=true;
	}

	void Fun_MainPanelbuttons_Off()
	{
		btn_next.gameObject.GetComponent <Button>().enabled=false;
		btn_back.gameObject.GetComponent <Button>().enabled=false;
		btn_home.gameObject.GetComponent <Button>().enabled=false;
		btn_rateus.gameObject.GetComponent <Button>().enabled=false;
	}
	public void Fun_Next()
	{
		// The index wraps around: with 4 vehicles, moving next from 3 gives 0.
		players [nextVal].SetActive (false);
		nextVal++;
		if (nextVal > players.Length - 1) {
			nextVal = 0;
		}
		ButtonShowing ();
	}

	public void Fun_Back()
	{
		
		players [nextVal].SetActive (false);
		// Moving back from 0 wraps to the last index, for example 3 with 4 vehicles.
		nextVal--;
		if (nextVal < 0) {
			nextVal = players.Length-1;
		}
		ButtonShowing ();
	}
	void ButtonShowing()
	{
		BuyHeli = PlayerPrefs.GetInt(players[nextVal].name);
        print(nextVal+"Next---buyheli:" + BuyHeli);
		print(players[nextVal].name);
        // Index 0 always shows play. For other vehicles a stored 0 shows buy and a stored 1 shows
        // play, and any other stored value leaves both buttons as they were.
        if (nextVal > 0)
        {
            if (BuyHeli == 0)
            {
                btn_buy.SetActive(true);
                btn_play.SetActive(false);
            }
            if (BuyHeli == 1)
            {
                btn_buy.SetActive(false);
                btn_play.SetActive(true);
            }
        }
        else
        {
            btn_play.SetActive(true);
            btn_buy.SetActive(false);
        }

	}

	/// <summary>
	/// Opens either the buy confirmation or the not-enough panel and disables the main buttons.
	/// Fun_WatchLater, Fun_DontBuy and a successful Fun_Buy enable them again.
	/// </summary>
	public void Fun_show()
	{
		int score = PlayerPrefs.GetInt ("db_score");
		if (score >= heliPrice [nextVal]) {
			Cnv_buy.SetActive (true);
		} else {
			Cnv_notEnough.SetActive (true);
		}
		btn_buy.SetActive (false);
		Debug.Log ("Fun_show has executed itself.");
		Fun_MainPanelbuttons_Off ();
	}

	public void Fun_WatchLater()
	{

		Cnv_notEnough.SetActive (false);
		btn_buy.SetActive (true);
		btn_play.SetActive (false);
		btn_next.SetActive (true);
		Fun_MainPanelbuttons_On ();

	}

	public void Fun_DontBuy()
	{
		Cnv_buy.SetActive (false);
		btn_buy.SetActive (true);
		btn_play.SetActive (false);
		Fun_MainPanelbuttons_On ();
	}

	public void Fun_Buy()
	{
		int score = PlayerPrefs.GetInt ("db_score");
		// The price is checked again at purchase time, so the score cannot go below zero. For
		// example, a score of 3000 and a price of 2000 saves 1000.
		if (score >= heliPrice [nextVal]) {
			score -= heliPrice [nextVal];
			PlayerPrefs.SetInt ("db_score", score);
			// Marks this vehicle as owned under its object name, which ButtonShowing reads later.
			PlayerPrefs.SetInt (players [nextVal].name, 1);
            BuyHeli = PlayerPrefs.GetInt(players[nextVal].name);
            _totalScore.text = score.ToString();
			Debug.Log ("Bought S="+BuyHeli+"Scor: "+score);
			Cnv_buy.SetActive (false);
			btn_play.SetActive(true);
			Fun_MainPanelbuttons_On();
		} else {
			print ("Score is lesser");
			Cnv_notEnough.SetActive (true);
		}
	}

	public void Watchvi()
	{
		(FindObjectOfType(typeof(GoogleMobileAdsDemoScript)) as GoogleMobileAdsDemoScript).ShowUnityVideoWithAdmob();
	}
}
