/*
 * Turns the Arrow transform every frame toward the next checkpoint of the current level. The only
 * link to ChkPoints is the shared index ChkPoints.count into the levelN array that matches
 * indexLevel. These arrays must therefore list the same checkpoints in the same order as
 * ChkPoints' arrays, or the arrow points at the wrong target.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {

    public Transform Arrow;
    public static int num = 0;
    int x;
    int indexLevel;

    /// <summary>
    /// levelN holds the targets for indexLevel n-1, in collection order.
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

	// Use this for initialization
	void Start () {
        // A missing key gives 0 and so indexLevel -1. Then no branch in Update matches and the
        // arrow never turns.
        indexLevel = PlayerPrefs.GetInt("CurrentLevel");
        indexLevel = indexLevel - 1;
	}
	
    
    
    
    // Update is called once per frame
	void Update () {


        // Once ChkPoints.count reaches the array length no checkpoint is left, and the arrow keeps
        // its last heading.
        if (indexLevel == 0 && ChkPoints.count < level1.Length)
        {
            // LookAt rotates the arrow so its forward axis points at the checkpoint's world
            // position. For example, with indexLevel 2 and ChkPoints.count 1 the arrow faces
            // level3[1].
            Arrow.transform.LookAt(level1[ChkPoints.count].transform.position);
        }

        else if (indexLevel == 1 && ChkPoints.count < level2.Length)
        {
            // Each branch needs both the level match and the bound check. If the bound fails for
            // the matching level, the other branches fail on indexLevel, so nothing moves.
            Arrow.transform.LookAt(level2[ChkPoints.count].transform.position);
        }

        else if (indexLevel == 2 && ChkPoints.count < level3.Length)
        {
            Arrow.transform.LookAt(level3[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 3 && ChkPoints.count < level4.Length)
        {
            Arrow.transform.LookAt(level4[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 4 && ChkPoints.count < level5.Length)
        {
            Arrow.transform.LookAt(level5[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 5 && ChkPoints.count < level6.Length)
        {
            Arrow.transform.LookAt(level6[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 6 && ChkPoints.count < level7.Length)
        {
            Arrow.transform.LookAt(level7[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 7 && ChkPoints.count < level8.Length)
        {
            Arrow.transform.LookAt(level8[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 8 && ChkPoints.count < level9.Length)
        {
            Arrow.transform.LookAt(level9[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 9 && ChkPoints.count < level10.Length)
        {
            Arrow.transform.LookAt(level10[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 10 && ChkPoints.count < level11.Length)
        {
            Arrow.transform.LookAt(level11[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 11 && ChkPoints.count < level12.Length)
        {
            Arrow.transform.LookAt(level12[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 12 && ChkPoints.count < level13.Length)
        {
            Arrow.transform.LookAt(level13[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 13 && ChkPoints.count < level14.Length)
        {
            Arrow.transform.LookAt(level14[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 14 && ChkPoints.count < level15.Length)
        {
            Arrow.transform.LookAt(level15[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 15 && ChkPoints.count < level16.Length)
        {
            Arrow.transform.LookAt(level16[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 16 && ChkPoints.count < level17.Length)
        {
            Arrow.transform.LookAt(level17[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 17 && ChkPoints.count < level18.Length)
        {
            Arrow.transform.LookAt(level18[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 18 && ChkPoints.count < level19.Length)
        {
            Arrow.transform.LookAt(level19[ChkPoints.count].transform.position);
        }
        else if (indexLevel == 19 && ChkPoints.count < level20.Length)
        {
            Arrow.transform.LookAt(level20[ChkPoints.count].transform.position);
        }


	}


}
