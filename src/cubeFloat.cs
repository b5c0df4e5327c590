using UnityEngine;

/// <summary>
/// Writes 3D gravity every frame, overriding any other script that sets it.
/// </summary>
public class cubeFloat : MonoBehaviour {
	public bool floating;
	
	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
		if(floating){
			// Slightly upward gravity makes bodies drift up slowly.
			Physics.gravity = new Vector3(Physics.gravity.x, 0.1f, Physics.gravity.z);		
		}
		if(!floating){
			Physics.gravity = new Vector3(Physics.gravity.x, -10, Physics.gravity.z);
		}
	}
	
	public void changeGrav (){
		floating = !floating;	
	}
}
