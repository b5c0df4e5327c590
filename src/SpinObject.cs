/*
 * Rotates the assigned object about its own axes every frame, at speed degrees per second for each
 * flag that is set. The flags add together, so up with down, or left with right, cancel out.
 */
using UnityEngine;

public class SpinObject : MonoBehaviour {
	
	public GameObject gameobject;
	public int speed = 25;
	public bool up = true;
	public bool down = false;
	public bool left = false;
	public bool right = false;
	public bool fwd = false;
	public bool back = false;

	// Update is called once per frame
	public void Update () {
		if (up)
			gameobject.transform.Rotate(Vector3.up * speed * Time.deltaTime);
		
		if (down)
			gameobject.transform.Rotate(-Vector3.up * speed * Time.deltaTime);
		
		if (right)
			gameobject.transform.Rotate(Vector3.forward * speed * Time.deltaTime);
		
		if (left)
			gameobject.transform.Rotate(-Vector3.forward * speed * Time.deltaTime);
		
		if (fwd)
			gameobject.transform.Rotate(Vector3.left * speed * Time.deltaTime);
		
		if (back)
			gameobject.transform.Rotate(-Vector3.left * speed * Time.deltaTime);
	}
}
