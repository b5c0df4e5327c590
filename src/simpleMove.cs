/*
 * Slides the object at speed units per second in each direction whose flag is set, until the
 * shared stop flag is raised.
 */
using UnityEngine;

public class simpleMove : MonoBehaviour {
	public bool up = false;
	public bool down = false;
	public bool left = false;
	public bool right = false;
	public float speed = 1.0f;
	/// <summary>
	/// Static, so stopper on any instance, or stopIT.stpp, halts every simpleMove, and enabling or
	/// starting any instance resumes them all.
	/// </summary>
	static public bool stoped = false;
	public Animator ring;
	
	public void OnEnable(){
		stoped = false;
	}

	// Use this for initialization
	public void Start () {
		stoped = false;
	}
	
	// Update is called once per frame
	public void Update () {
	
		if(!stoped){
			if (up){
				transform.position = new Vector3(transform.position.x, transform.position.y + speed * Time.deltaTime, transform.position.z);
			}
			
			if (down){
				transform.position = new Vector3(transform.position.x, transform.position.y - speed * Time.deltaTime, transform.position.z);
			}
			
			if (right){
				transform.position = new Vector3(transform.position.x + speed * Time.deltaTime, transform.position.y, transform.position.z);
			}
			
			if (left){
				transform.position = new Vector3(transform.position.x - speed * Time.deltaTime, transform.position.y, transform.position.z);
			}
		}
		
		if(stoped)
			stoped = true;
		
	}
	
	public void stopper(){
		stoped = true;
		if(ring != null)
			ring.SetTrigger("End");
	}
	
	public void speedMix(){
		// Random.Range with floats includes both ends, so speed lands anywhere from 1 to 2.
		speed = Random.Range(1.0f,2.0f);
	}
}
