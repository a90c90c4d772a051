/*
 * Streams ground pieces along the z axis. Each frame it scans currentPlanes, removes and destroys
 * pieces whose end lies 50 units behind cam, and adds a random prefab when no piece ends beyond
 * this object's z plus aheadLimitOffset. CreateJumper separately spawns one jumper ahead of this
 * object and destroys all earlier jumpers.
 */
using System.Collections.Generic;
using UnityEngine;

public class Script : MonoBehaviour
{
	public float aheadLimitOffset;

    public GameObject cam;
    float nextCenter, width, viewMinPoint;
    public GameObject jumper;
    public GameObject[] prefab;

    public List<GameObject>
        currentPlanes,
        currentJumpers;
    int prefabIndex;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
       void Update()
    {
        GenerateRoomIfRequired();

    }
    
    /// <summary>
    /// farthestRoomEndZ is not used for placement. The new room goes at the nextCenter left by the
    /// last loop pass.
    /// </summary>
    private void AddRoom(float farthestRoomEndZ, int prefabIndex)
    {
        GameObject room = (GameObject)Instantiate(prefab[prefabIndex]);
        room.transform.position = new Vector3(0.0f, 0.0f, nextCenter);
        currentPlanes.Add(room);

    }

    private void GenerateRoomIfRequired()
    {
        List<GameObject> roomsToRemove = new List<GameObject>();
        bool addRooms = true;
        float removeRoomZ = cam.transform.position.z - 50f;
        float addRoomZ = transform.position.z + aheadLimitOffset;
        float farthestRoomEndZ = 0f;
        foreach (var v in currentPlanes)
        {
            // A new prefab is drawn on each pass, so only the last pass's choice and width are
            // used for the added room.
            prefabIndex = Random.Range(0, prefab.Length);
            width = prefab[prefabIndex].transform.FindChild("GameObject").localScale.z;
            // After the loop this holds the last listed piece's z plus a width. For example, a
            // last piece at z 100 and a width of 30 place the new room at 130.
            nextCenter = v.transform.position.z + width;
            if (nextCenter > addRoomZ) addRooms = false;
            if (nextCenter < removeRoomZ) roomsToRemove.Add(v);

            farthestRoomEndZ = Mathf.Max(farthestRoomEndZ, nextCenter);
        }
        foreach (var room in roomsToRemove)
        {
            currentPlanes.Remove(room);
            Destroy(room);
        }
        // With an empty list, addRooms stays true and the first room is placed at the default
        // nextCenter of 0, using the default prefabIndex of 0.
        if (addRooms) AddRoom(nextCenter, prefabIndex);
    }
	
	public void CreateJumper()
	{
		// The jumpers are copied first, so the jumper added below survives while every older one
		// is removed and destroyed.
		List<GameObject> list = new List<GameObject>();
		foreach(GameObject r in currentJumpers)
		{
			list.Add(r);
		}
		
		GameObject jump = (GameObject)Instantiate(jumper);
		jump.transform.position = new Vector3(gameObject.transform.position.x - 1.7f, 2, gameObject.transform.position.z+10f);
		jump.transform.eulerAngles = new Vector3(0, 90, 0);
		currentJumpers.Add(jump);
		
		foreach(GameObject r in list)
		{
			currentJumpers.Remove(r);
			Destroy(r);
		}
	}
}
