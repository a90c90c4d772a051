using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float angleXPerSecond;
    public float angleYPerSecond;
    public float angleZPerSecond = 140;

	void Update()
	{
		// The Y and Z rates are divided by 7. For example, the default Z rate of 140 turns 20
		// degrees per second.
		transform.Rotate
		(
			angleXPerSecond * Time.deltaTime,
			angleYPerSecond * Time.deltaTime/7,
			angleZPerSecond * Time.deltaTime/7
		);
	}
}
