/*
 * Loads "scene1" or "scene2" according to the static Purchase.SceneSelection set on the menu; any
 * other value loads nothing.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (Purchase.SceneSelection == 0)
		{
            Application.LoadLevel ("scene1");
		}
        else if (Purchase.SceneSelection == 1)
        {
            Application.LoadLevel("scene2");
        }
	}
}
