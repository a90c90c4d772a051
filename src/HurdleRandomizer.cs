using UnityEngine;

/// <summary>
/// Shows exactly one object, chosen at random from the array. The array must not be empty.
/// </summary>
public class HurdleRandomizer : MonoBehaviour
{

    public GameObject[] hurdleRandomizer;
    void Start()
    {
        for (int i = 0; i < hurdleRandomizer.Length; i++)
        {
            hurdleRandomizer[i].SetActive(false);
            
        }
        // The int overload of Random.Range excludes the upper bound, so randomIndex is always a
        // valid index.
        int randomIndex = Random.Range(0, hurdleRandomizer.Length);
        hurdleRandomizer[randomIndex].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
