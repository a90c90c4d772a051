using UnityEngine;

/// <summary>
/// Moves one of the two trains, chosen at random, along X: train 0 goes forward and train 1 goes
/// back.
/// </summary>
public class TrainMover : MonoBehaviour {

    public GameObject[] trains;
    public Transform train0, train1;
    int randomIndex;
    public float distPerSec = 0.1f;
    void Start () {
        train0 = trains[0].transform;
        train1 = trains[1].transform;
        // Only two trains are ever hidden, but the random index ranges over the whole array. An
        // element past index 1 would be shown and then never moved.
        trains[0].SetActive(false);
        trains[1].SetActive(false);
        randomIndex = Random.Range(0, trains.Length);
        trains[randomIndex].SetActive(true);
        float startX = trains[randomIndex].transform.position.x;
        print(startX + " = x & randomIndex =" + randomIndex);
    }

    // Update is called once per frame
    void Update () {
        if(randomIndex == 0)
        {
            // The step is per frame, not scaled by deltaTime, so the speed follows the frame rate.
            // For example, 0.1 at 60 frames per second is 6 units per second.
            trains[0].transform.position = new Vector3(distPerSec + trains[0].transform.position.x, trains[0].transform.position.y, trains[0].transform.position.z);
        }
        else if (randomIndex== 1)
        {
            trains[1].transform.position = new Vector3(-distPerSec + trains[1].transform.position.x,  trains[1].transform.position.y, trains[1].transform.position.z);
        }
	
	}
}
