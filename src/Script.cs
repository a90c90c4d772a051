using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns random prefabs ahead along Z and destroys those that fall more than 50 units behind the
/// camera.
/// </summary>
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
    int temp;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
       void Update()
    {
        GenerateRoomIfRequired();

    }
    
    private void AddRoom(float farthestRoomEndX, int temp)
    {
        GameObject Roomie = (GameObject)Instantiate(prefab[temp]);
        Roomie.transform.position = new Vector3(0.0f, 0.0f, nextCenter);
        currentPlanes.Add(Roomie);

    }

    private void GenerateRoomIfRequired()
    {
        List<GameObject> roomsInRange = new List<GameObject>();
        bool addRooms = true;
        float playerX = transform.position.z;
        float removeRoomX = cam.transform.position.z - 50f;
        float addRoomX = transform.position.z + aheadLimitOffset;
        float farthestRoomEndX = 0f;
        foreach (var v in currentPlanes)
        {
            temp = Random.Range(0, prefab.Length);
            // Each prefab needs a child named "GameObject"; its Z scale is used as the prefab's
            // length.
            float height = v.transform.FindChild("GameObject").localScale.z;
            width = prefab[temp].transform.FindChild("GameObject").localScale.z;
            // nextCenter keeps the value from the last plane in the list, so the list order
            // decides where the new plane goes.
            nextCenter = v.transform.position.z + width;
            if (nextCenter > addRoomX) addRooms = false;
            if (nextCenter < removeRoomX) roomsInRange.Add(v);

            farthestRoomEndX = Mathf.Max(farthestRoomEndX, nextCenter);
        }
        foreach (var room in roomsInRange)
        {
            currentPlanes.Remove(room);
            Destroy(room);
        }
        // With an empty list, addRooms stays true and the first room is placed at the default
        // nextCenter of 0, using the default temp of 0.
        if (addRooms) AddRoom(nextCenter, temp);
    }
	
	public void CreateJumper()
	{
		// The old jumpers are copied first so that only they are destroyed after the new one is
		// added.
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
