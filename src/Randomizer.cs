/*
 * Hides every object in Part2, then shows one chosen at random, so one variant is active at start.
 */
using UnityEngine;

public class Randomizer : MonoBehaviour
{

    public GameObject[] Part2;
    void Start()
    {
        for (int i = 0; i < Part2.Length; i++)
        {
            Part2[i].SetActive(false);
        }
        int randomIndex = Random.Range(0, Part2.Length);
        Part2[randomIndex].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
