/*
 * Hides every vehicle in three groups, then activates one random vehicle in each group. The loop
 * and all three draws use vehicles1.Length, so vehicles2 and vehicles3 need at least that many
 * entries.
 */
using UnityEngine;

public class TrafficSystem : MonoBehaviour
{

    public GameObject[] vehicles1, vehicles2, vehicles3;

    void Start()
    {


        for (int i = 0; i < vehicles1.Length; i++)
        {

            vehicles1[i].SetActive(false);
            vehicles2[i].SetActive(false);
            vehicles3[i].SetActive(false);
        }
        int randomIndex = Random.Range(0, vehicles1.Length);
        vehicles1[randomIndex].SetActive(true);
        randomIndex = Random.Range(0, vehicles1.Length);
        vehicles2[randomIndex].SetActive(true);
        randomIndex = Random.Range(0, vehicles1.Length);
        vehicles3[randomIndex].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
