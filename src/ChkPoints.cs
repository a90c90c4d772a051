/*
 * Runs the checkpoint sequence for the level saved under the PlayerPrefs key "CurrentLevel". On
 * start it hides every checkpoint of the matching levelN array except the first, and each
 * checkpoint trigger then hides the current one and shows the next. The static count is the shared
 * progress index that LookAt reads to aim its arrow, and the static isCollected decides whether
 * the parking trigger ends the level. Results reach GameAntra only through its static completed
 * and isFail flags, which its Update polls. Start also turns the on-screen panels on and, half a
 * second later, freezes time until InstructionOk sets the time scale back to 1.
 */
using UnityEngine;
using System.Collections;

public class ChkPoints : MonoBehaviour
{

    /// <summary>
    /// Zero-based level index: a saved CurrentLevel of 3 gives 2, which selects the level3 array in
    /// every branch below.
    /// </summary>
    private int indexLevel;

    /// <summary>
    /// Both objects are shown in Start and again in InstructionOk.
    /// </summary>
    public GameObject Cnv_controls, pnl_onscreen;

	/// <summary>
	/// Each levelN array lists that level's checkpoints in collection order. The element at index
	/// count is the only one meant to be active.
	/// </summary>
	public GameObject[] level1;

	public GameObject[] level2;
    public GameObject[] level3;
    public GameObject[] level4;
    public GameObject[] level5;
    public GameObject[] level6;
    public GameObject[] level7;
    public GameObject[] level8;
    public GameObject[] level9;
    public GameObject[] level10;
    public GameObject[] level11;
    public GameObject[] level12;
    public GameObject[] level13;
    public GameObject[] level14;
    public GameObject[] level15;
    public GameObject[] level16;
    public GameObject[] level17;
    public GameObject[] level18;
    public GameObject[] level19;
    public GameObject[] level20;

    /// <summary>
    /// Length of the selected level's array. It stays 0 when indexLevel matches no branch, and then
    /// Update compares count with -1, which count never reaches, so isCollected stays false.
    /// </summary>
    int checkpointCount = 0;
   /// <summary>
   /// Static, so LookAt can read it without a reference. It is both the number of checkpoints
   /// collected and the index of the one now shown; for example, 2 means level[0] and level[1] are
   /// done and level[2] is active.
   /// </summary>
   public static int count = 0;
    /// <summary>
    /// Static flag that Update sets and the Parking branch reads. Only Start clears it.
    /// </summary>
    public static bool isCollected=false;
	/// <summary>
	/// Start reads the level, resets progress, shows only the first checkpoint, then starts the
	/// delayed freeze. The branch order matters only for indexLevel; each branch touches one array.
	/// </summary>
	void Start()
	{
        // GetInt returns 0 when the key is missing, which gives indexLevel -1. Then no branch
        // below runs and no checkpoint is shown.
        indexLevel = PlayerPrefs.GetInt("CurrentLevel");
        indexLevel = indexLevel - 1;
        print("Level Manager Argument: " + indexLevel);
        // Static fields keep their values across scene loads, so without these resets a replayed
        // level would start with the last run's count and flag.
        isCollected=false;
        checkpointCount = 0;
        count = 0;
        if (indexLevel == 0)
        {
            // Every checkpoint is hidden first and only element 0 is shown again. The array
            // therefore needs at least one entry, or the [0] access throws.
            for (int i = 0; i < level1.Length; i++)
            {
                level1[i].SetActive(false);
            }
            // Showing only one checkpoint at a time is what keeps the trigger handler's
            // level[count] index pointing at the object the player can actually touch.
            level1[0].SetActive(true);
            // For example, a level with 5 checkpoints sets checkpointCount to 5.
            checkpointCount = level1.Length;
        }
        else if (indexLevel == 1)
        {
            // Each later branch repeats the level1 steps for its own array: indexLevel n uses
            // level(n+1).
            for (int i = 0; i < level2.Length; i++)
            {
                level2[i].SetActive(false);
            }
            level2[0].SetActive(true);
            checkpointCount = level2.Length;
        }
        else if (indexLevel == 2)
        {
            for (int i = 0; i < level3.Length; i++)
            {
                level3[i].SetActive(false);
            }
            level3[0].SetActive(true);
            checkpointCount = level3.Length;
        }
        else if (indexLevel == 3)
        {
            for (int i = 0; i < level4.Length; i++)
            {
                level4[i].SetActive(false);
            }
            level4[0].SetActive(true);
            checkpointCount = level4.Length;
        }
        else if (indexLevel == 4)
        {
            for (int i = 0; i < level5.Length; i++)
            {
                level5[i].SetActive(false);
            }
            level5[0].SetActive(true);
            checkpointCount = level5.Length;
        }
        else if (indexLevel == 5)
        {
            for (int i = 0; i < level6.Length; i++)
            {
                level6[i].SetActive(false);
            }
            level6[0].SetActive(true);
            checkpointCount = level6.Length;
        }
        else if (indexLevel == 6)
        {
            for (int i = 0; i < level7.Length; i++)
            {
                level7[i].SetActive(false);
            }
            level7[0].SetActive(true);
            checkpointCount = level7.Length;
        }
        else if (indexLevel == 7)
        {
            for (int i = 0; i < level8.Length; i++)
            {
                level8[i].SetActive(false);
            }
            level8[0].SetActive(true);
            checkpointCount = level8.Length;
        }
        else if (indexLevel == 8)
        {
            for (int i = 0; i < level9.Length; i++)
            {
                level9[i].SetActive(false);
            }
            level9[0].SetActive(true);
            checkpointCount = level9.Length;
        }
        else if (indexLevel == 9)
        {
            for (int i = 0; i < level10.Length; i++)
            {
                level10[i].SetActive(false);
            }
            level10[0].SetActive(true);
            checkpointCount = level10.Length;
        }
        else if (indexLevel == 10)
        {
            for (int i = 0; i < level11.Length; i++)
            {
                level11[i].SetActive(false);
            }
            level11[0].SetActive(true);
            checkpointCount = level11.Length;
        }
        else if (indexLevel == 11)
        {
            for (int i = 0; i < level12.Length; i++)
            {
                level12[i].SetActive(false);
            }
            level12[0].SetActive(true);
            checkpointCount = level12.Length;
        }
        else if (indexLevel == 12)
        {
            for (int i = 0; i < level13.Length; i++)
            {
                level13[i].SetActive(false);
            }
            level13[0].SetActive(true);
            checkpointCount = level13.Length;
        }
        else if (indexLevel == 13)
        {
            for (int i = 0; i < level14.Length; i++)
            {
                level14[i].SetActive(false);
            }
            level14[0].SetActive(true);
            checkpointCount = level14.Length;
        }
        else if (indexLevel == 14)
        {
            for (int i = 0; i < level15.Length; i++)
            {
                level15[i].SetActive(false);
            }
            level15[0].SetActive(true);
            checkpointCount = level15.Length;
        }
        else if (indexLevel == 15)
        {
            for (int i = 0; i < level16.Length; i++)
            {
                level16[i].SetActive(false);
            }
            level16[0].SetActive(true);
            checkpointCount = level16.Length;
        }
        else if (indexLevel == 16)
        {
            for (int i = 0; i < level17.Length; i++)
            {
                level17[i].SetActive(false);
            }
            level17[0].SetActive(true);
            checkpointCount = level17.Length;
        }
        else if (indexLevel == 17)
        {
            for (int i = 0; i < level18.Length; i++)
            {
                level18[i].SetActive(false);
            }
            level18[0].SetActive(true);
            checkpointCount = level18.Length;
        }
        else if (indexLevel == 18)
        {
            for (int i = 0; i < level19.Length; i++)
            {
                level19[i].SetActive(false);
            }
            level19[0].SetActive(true);
            checkpointCount = level19.Length;
        }
        else if (indexLevel == 19)
        {
            for (int i = 0; i < level20.Length; i++)
            {
                level20[i].SetActive(false);
            }
            level20[0].SetActive(true);
            checkpointCount = level20.Length;
        }

        Debug.Log(checkpointCount + " Number of checkpoints in loaded level");
        // The panels are turned on before the freeze, so they are visible while time is stopped.
        pnl_onscreen.SetActive(true);
        Cnv_controls.SetActive(true);
        // Start returns at once; the coroutine continues on later frames.
        StartCoroutine(InitialWait());
    }

    IEnumerator InitialWait()
    {
        // WaitForSeconds uses scaled time, so this half second passes only while the time scale is
        // above 0.
        yield return new WaitForSeconds(0.5f);
        // A time scale of 0 stops physics and scaled timers, including GameAntra's countdown,
        // whose step is scaled by deltaTime. It lasts until an InstructionOk call sets it to 1.
        Time.timeScale = 0;
        print("Initial Wait is Over.");
    }

    /// <summary>
    /// Lifts the freeze from InitialWait and shows the controls again. GameAntra has a method with
    /// the same body apart from its panel fields.
    /// </summary>
    public void InstructionOk()
    {
        Time.timeScale = 1;
        pnl_onscreen.SetActive(true);
        Cnv_controls.SetActive(true);
    }

    /// <summary>
    /// The three tag checks are separate ifs. Each contact is tested against all of them, and only
    /// the matching tag's block runs.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Enemy")
        {
            // Only the flag is set here. GameAntra.Update sees it on its next frame, clears it and
            // calls Fail.
            GameAntra.isFail = true;
            Debug.Log("Don't you dare!!!");
        }

        // In each level branch the current checkpoint is hidden, count moves on, and the next one
        // is shown if any remain. For example, with 3 checkpoints the third pickup hides level[2],
        // sets count to 3 and shows nothing.
        if (col.gameObject.tag == "CheckPoint")
        {
            // The touched object is hidden directly. The array element at count is then hidden
            // too, and these are the same object when only the current checkpoint is active.
            col.gameObject.SetActive(false);
            Debug.Log("Collected from new Script...");
            if (indexLevel == 0)
            {
                // Indexing needs count below the array length. After the last checkpoint nothing
                // new is shown, so no array element is left active to trigger again.
                level1[count].SetActive(false);
                count += 1;
               // This guard keeps the last pickup from reading past the end of the array.
               if (count < level1.Length)
                {
                    level1[count].SetActive(true);
                }
            }

            // These are plain ifs rather than else-ifs, but indexLevel does not change during
            // play, so only one block runs per pickup.
            if (indexLevel == 1)
            {
                level2[count].SetActive(false);
                count += 1;
                if (count < level2.Length)
                {
                    level2[count].SetActive(true);
                }
            }

            if (indexLevel == 2)
            {
                level3[count].SetActive(false);
                count += 1;
                if (count < level3.Length)
                {
                    level3[count].SetActive(true);
                }
            }

            if (indexLevel == 3)
            {
                level4[count].SetActive(false);
                count += 1;
                if (count < level4.Length)
                {
                    level4[count].SetActive(true);
                }
            }

            if (indexLevel == 4)
            {
                level5[count].SetActive(false);
                count += 1;
                if (count < level5.Length)
                {
                    level5[count].SetActive(true);
                }
            }

            if (indexLevel == 5)
            {
                level6[count].SetActive(false);
                count += 1;
                if (count < level6.Length)
                {
                    level6[count].SetActive(true);
                }
            }

            if (indexLevel == 6)
            {
                level7[count].SetActive(false);
                count += 1;
                if (count < level7.Length)
                {
                    level7[count].SetActive(true);
                }
            }

            if (indexLevel == 7)
            {
                level8[count].SetActive(false);
                count += 1;
                if (count < level8.Length)
                {
                    level8[count].SetActive(true);
                }
            }

            if (indexLevel == 8)
            {
                level9[count].SetActive(false);
                count += 1;
                if (count < level9.Length)
                {
                    level9[count].SetActive(true);
                }
            }

            if (indexLevel == 9)
            {
                level10[count].SetActive(false);
                count += 1;
                if (count < level10.Length)
                {
                    level10[count].SetActive(true);
                }
            }

            if (indexLevel == 10)
            {
                level11[count].SetActive(false);
                count += 1;
                if (count < level11.Length)
                {
                    level11[count].SetActive(true);
                }
            }

            if (indexLevel == 11)
            {
                level12[count].SetActive(false);
                count += 1;
                if (count < level12.Length)
                {
                    level12[count].SetActive(true);
                }
            }

            if (indexLevel == 12)
            {
                level13[count].SetActive(false);
                count += 1;
                if (count < level13.Length)
                {
                    level13[count].SetActive(true);
                }
            }

            if (indexLevel == 13)
            {
                level14[count].SetActive(false);
                count += 1;
                if (count < level14.Length)
                {
                    level14[count].SetActive(true);
                }
            }

            if (indexLevel == 14)
            {
                level15[count].SetActive(false);
                count += 1;
                if (count < level15.Length)
                {
                    level15[count].SetActive(true);
                }
            }

            if (indexLevel == 15)
            {
                level16[count].SetActive(false);
                count += 1;
                if (count < level16.Length)
                {
                    level16[count].SetActive(true);
                }
            }

            if (indexLevel == 16)
            {
                level17[count].SetActive(false);
                count += 1;
                if (count < level17.Length)
                {
                    level17[count].SetActive(true);
                }
            }

            if (indexLevel == 17)
            {
                level18[count].SetActive(false);
                count += 1;
                if (count < level18.Length)
                {
                    level18[count].SetActive(true);
                }
            }

            if (indexLevel == 18)
            {
                level19[count].SetActive(false);
                count += 1;
                if (count < level19.Length)
                {
                    level19[count].SetActive(true);
                }
            }

            if (indexLevel == 19)
            {
                level20[count].SetActive(false);
                count += 1;
                if (count < level20.Length)
                {
                    level20[count].SetActive(true);
                }
            }

            // Logs the new count together with the current flag, which Update may already have set
            // in an earlier frame.
            Debug.Log(count + " Collection counter"+ isCollected); 
        }

        // Parking ends the level only when isCollected is already true. Otherwise the parking
        // object stays active and can be entered again later.
        if (col.gameObject.tag == "Parking")
        {
            print("Hitting Parking");
            if (isCollected)
            {
                // Hiding the parking object stops it from triggering again, so completed is raised
                // only once.
                col.gameObject.SetActive(false);

                // GameAntra.Update clears this flag and starts its delayed success routine.
                GameAntra.completed = true;
            }
            else
            {
                Debug.Log("****Collect All of them*******");
            }
        }

    }

    /// <summary>
    /// Polls the progress every frame instead of checking on each pickup. Once set, the flag stays
    /// true for the rest of the level.
    /// </summary>
    void Update()
    {
        // The flag is set when one checkpoint remains, not after all are taken. For example,
        // with checkpointCount = 5 it turns true once count is 4, while the fifth checkpoint is still shown.
        if (count ==checkpointCount-1)
        {
            isCollected = true;
        }
    }
    
}
