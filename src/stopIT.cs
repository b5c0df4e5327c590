using UnityEngine;

public class stopIT : MonoBehaviour {
	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	/// <summary>
	/// Stops all simpleMove objects through the shared static flag.
	/// </summary>
	public void stpp(){
		simpleMove.stoped = true;		
	}
}
