/*
 * Moves an object back and forth by step units per physics tick, between its start position and
 * maxAmount beyond it: vertically when Vert is set, horizontally when Horz is set.
 */
using UnityEngine;

public class simpleEnemy : MonoBehaviour {
	private float Xpos, Ypos;
	private bool max;
	public bool Vert = false;
	public bool Horz = false;
	public float maxAmount = 0;
	public float step = 0;
	public GameObject enemy;

	// Use this for initialization
	public void Start () {
		Xpos = transform.position.x;
		Ypos = transform.position.y;
		}
	
	// Update is called once per frame
	public void FixedUpdate () {
	// max turns true on reaching Ypos + maxAmount and false on returning to Ypos, so movement
	// reverses at each end; in between, it keeps its last value. If both Vert and Horz are set,
	// both axes share max.
	if(Vert == true)
		
		if(transform.position.y >= Ypos + maxAmount) {
			max = true;}
		else if(transform.position.y <= Ypos){
			max = false;
		}
	
	if(Horz == true)
		
		if(transform.position.x >= Xpos + maxAmount) {
			max = true;}
		else if(transform.position.x <= Xpos){
			max = false;
		}
		
		if(Vert == true)
		 if(max == false)
			transform.position = new Vector3(transform.position.x, transform.position.y + step, transform.position.z);
		else transform.position = new Vector3(transform.position.x, transform.position.y - step, transform.position.z);
		
		if(Horz == true)
		 if(max == false)
			transform.position = new Vector3(transform.position.x + step, transform.position.y, transform.position.z);
		else transform.position = new Vector3(transform.position.x - step, transform.position.y, transform.position.z);
	}
}
