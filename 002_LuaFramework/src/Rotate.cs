using UnityEngine;

public class Rotate : MonoBehaviour
{
	private Vector3 angle;
	
	void Start () 
	{
		angle = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Adds 100 degrees per second about Y, so the speed does not depend on frame rate.
		angle.y +=  Time.deltaTime*100;
		transform.eulerAngles = angle;
	}
}
