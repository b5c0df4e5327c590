/*
 * Steers two cars across three lanes each. A counter per car cycles through five states: 0 is the
 * leftmost lane, 1 moves right to the middle, 2 moves right to the rightmost, 3 moves left back to
 * the middle, and 4 is the leftmost again. Update moves each car toward its state's x and clamps
 * it there. Car1_MoveCounter and Car1_MoveCounter2 advance the counters and play an animation and
 * a random skid sound; the lane_ methods set the counters directly.
 */
using UnityEngine;



public class road : MonoBehaviour {

	public GameObject car1;
	public GameObject car2;
	public float carSpeed = 1.0f;
	public float coolDown = 0.3f;
	public int directionCounter = 0;
	public int directionCounter2 = 0;	
	public bool cooldownBool = false;
	public bool cooldownBool2 = false;
	public bool moveRight_C1 = false;
	public bool moveMiddle_C1 = false;
	public bool moveLeft_C1 = false;
	public bool switcher = false;
	public bool moveRight_C2 = false;
	public bool moveMiddle_C2 = false;
	public bool moveLeft_C2 = false;
	public Animator roadAnim;
	public Animator anim1;
	public Animator anim2;
	public AudioClip[] skids;
	
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
		// Car 1's lanes sit at x -2.8, -1.68 and -0.55. Each branch moves at carSpeed units per
		// second and clamps on arrival, so any overshoot within one frame is cut back to the lane.
		if (directionCounter == 0 || directionCounter == 4){
			car1.transform.position = new Vector3(car1.transform.position.x - carSpeed * Time.deltaTime, car1.transform.position.y, car1.transform.position.z);
			if(!(car1.transform.position.x > -2.8f)){
				car1.transform.position = new Vector3(-2.8f, car1.transform.position.y, car1.transform.position.z);
			}
		}
		if (directionCounter == 1){
			car1.transform.position = new Vector3(car1.transform.position.x + carSpeed * Time.deltaTime, car1.transform.position.y, car1.transform.position.z);
			if(!(car1.transform.position.x < -1.68f)){
				car1.transform.position = new Vector3(-1.68f, car1.transform.position.y, car1.transform.position.z);
			}
		}
		if (directionCounter == 2){
			car1.transform.position = new Vector3(car1.transform.position.x + carSpeed * Time.deltaTime, car1.transform.position.y, car1.transform.position.z);
			if(!(car1.transform.position.x < -0.55f)){
				car1.transform.position = new Vector3(-0.55f, car1.transform.position.y, car1.transform.position.z);
			}
		}
		
		if (directionCounter == 3){
			car1.transform.position = new Vector3(car1.transform.position.x - carSpeed * Time.deltaTime, car1.transform.position.y, car1.transform.position.z);
			if(!(car1.transform.position.x > -1.68f)){
				car1.transform.position = new Vector3(-1.68f, car1.transform.position.y, car1.transform.position.z);
			}
		}
		
		//CAR2
		if (directionCounter2 == 0 || directionCounter2 == 4){
			// Car 2 mirrors car 1, with lanes at 0.58, 1.63 and 2.78.
			car2.transform.position = new Vector3(car2.transform.position.x - carSpeed * Time.deltaTime, car2.transform.position.y, car2.transform.position.z);
			if(!(car2.transform.position.x > 0.58f)){
				car2.transform.position = new Vector3(0.58f, car2.transform.position.y, car2.transform.position.z);
			}
		}
		if (directionCounter2 == 1){
			car2.transform.position = new Vector3(car2.transform.position.x + carSpeed * Time.deltaTime, car2.transform.position.y, car2.transform.position.z);
			if(!(car2.transform.position.x < 1.63f)){
				car2.transform.position = new Vector3(1.63f, car2.transform.position.y, car2.transform.position.z);
			}
		}
		if (directionCounter2 == 2){
			car2.transform.position = new Vector3(car2.transform.position.x + carSpeed * Time.deltaTime, car2.transform.position.y, car2.transform.position.z);
			if(!(car2.transform.position.x < 2.78f)){
				car2.transform.position = new Vector3(2.78f, car2.transform.position.y, car2.transform.position.z);
			}
		}
		
		if (directionCounter2 == 3){
			car2.transform.position = new Vector3(car2.transform.position.x - carSpeed * Time.deltaTime, car2.transform.position.y, car2.transform.position.z);
			if(!(car2.transform.position.x > 1.63f)){
				car2.transform.position = new Vector3(1.63f, car2.transform.position.y, car2.transform.position.z);
			}
		}
	}
	
	/// <summary>
	/// The counter is raised before the check, so the first call from 0 gives 1 and plays Right;
	/// counts of 3 and up play Left. skids must be non-empty, because Random.Range(0, 0) gives 0
	/// and indexing an empty array throws. Counts above 4 match no Update branch, so the car holds
	/// still.
	/// </summary>
	public void Car1_MoveCounter(){
		directionCounter++;
		if (directionCounter >= 3){
			anim1.SetTrigger("Left");
			AudioSource.PlayClipAtPoint(skids[Random.Range(0, skids.Length)], transform.position);
		}
		if (directionCounter <= 2){
			anim1.SetTrigger("Right");
			AudioSource.PlayClipAtPoint(skids[Random.Range(0, skids.Length)], transform.position);
		}
	}
	
	public void Car1_MoveCounter2(){
		directionCounter2++;
		if (directionCounter2 >= 3){
			anim2.SetTrigger("Left");
			AudioSource.PlayClipAtPoint(skids[Random.Range(0, skids.Length)], transform.position);
		}
		if (directionCounter2 <= 2){
			anim2.SetTrigger("Right");
			AudioSource.PlayClipAtPoint(skids[Random.Range(0, skids.Length)], transform.position);
		}
	}
	
	/// <summary>
	/// Resets car 1 to state 0, which drives it back to the leftmost lane.
	/// </summary>
	public void lane_1(){
		directionCounter = 0;
	}
	
	/// <summary>
	/// Only 0 becomes 1, and only 2 becomes 3. The checks run in that order, so a 0 moved to 1 is
	/// not moved again. Values 1, 3 and 4 stay unchanged.
	/// </summary>
	public void lane_2(){
		if(directionCounter == 0)
			directionCounter = 1;
		if(directionCounter == 2)
			directionCounter = 3;
	}
	
	/// <summary>
	/// State 2 drives car 1 to the rightmost lane, -0.55.
	/// </summary>
	public void lane_3(){
		directionCounter = 2;
	}
	
	public void lane_4(){
		directionCounter2 = 0;
	}
	
	public void lane_5(){
		if(directionCounter2 == 0)
			directionCounter2 = 1;
		if(directionCounter2 == 2)
			directionCounter2 = 3;
	}
	
	public void lane_6(){
		directionCounter2 = 2;
	}
	
	public void cooledDown(){
		cooldownBool = false;
	}
	
	public void cooledDown2(){
		cooldownBool2 = false;
	}
	
	/// <summary>
	/// Stops the road's own animation by disabling its Animator.
	/// </summary>
	public void killRoad(){
		roadAnim.enabled = false;
	}
}
