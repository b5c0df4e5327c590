/*
 * Controls the player of a gravity-flip runner: a tap starts it sliding right, and later taps flip
 * global 2D gravity between -30 and +30, once per Ground contact. Leaving the ±7.5 vertical band
 * or touching a Border calls playerHit, which spends a life, hides the player and uses delayed
 * Invoke calls to restore position and input two seconds later.
 */
using UnityEngine;

public class PlayerLimits : MonoBehaviour {
	public bool gravIsUp = false;
	public bool started = false;
	public bool ended = false;
	public bool grounded = false;
	public bool jumping = false;
	public float speed = 1.0f;
	public bool canPlay = false;
	public float countDown = 1.0f;
	public int lifes = 3;
	public GameObject finishLine;
	public GameObject[] smacks;
	public SpriteRenderer playerSprite;
	public GameObject correrImg;
	public GameObject playerMort;
	public bool stillRunning = false;
	
	public Animator anim;
	
	public GameObject fireworks;
	
	public Vector3  startingPoint;
	
	// Use this for initialization
	public void Start () {
		grounded = false;
		ended = false;
		started = false;
		// Physics2D.gravity is global, so this also sets it for every other 2D body in the scene.
		Physics2D.gravity = new Vector2(Physics2D.gravity.x, -30);
		startingPoint = transform.position;
		
		canNowPlay();
	}
	
	
	public void Update () {
		if (started && !ended)
			transform.Translate (Vector2.right * speed * Time.deltaTime);
		
		// After a hit or a win, the body keeps sliding right for one second of countDown and then
		// turns kinematic; from then on stillRunning stops both the sliding and this branch.
		if(ended){
			countDown -= 1 * Time.deltaTime;
			
			if(!stillRunning)
				transform.Translate (Vector2.right * speed * Time.deltaTime);
			
			if (countDown <= 0 && !stillRunning){
				countDown = 1;
				stillRunning = true;
				rigidbody2D.isKinematic = true;
			}
		}
		
		if(!(countDown > 0)){
			countDown = 0;
		}
		
		// Only a release starts the run, and only while canPlay holds, which playerHit clears for
		// two seconds.
		if(!started && canPlay && (Input.GetMouseButtonUp (0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)){
			started = true;
			anim.SetTrigger("Start");
			rigidbody2D.isKinematic = false;
		}
		
		// && binds tighter than ||, so only the mouse path checks grounded; gravChange refuses the
		// flip anyway while grounded is true.
		if(Input.GetMouseButtonDown (0) && started && !ended && !grounded || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began && started && !ended ) {
			gravChange();
		}
		if (!(transform.position.y > -7.5f)){
			transform.position = new Vector3(transform.position.x, -7.5f, transform.position.z);
			playerHit();
		}
		if (!(transform.position.y < 7.5f)){
			transform.position = new Vector3(transform.position.x, 7.5f, transform.position.z);
			playerHit();
		}
	}
	
	public void OnTriggerEnter2D(Collider2D col){
		if(col.collider2D.tag == "Border")
			playerHit();
		
		if (col.collider2D.tag == "Ground")
			grounded = false;
		
		if(col.collider2D.tag == "Guard")
			col.SendMessage("Hit");
	}
	
	public void playerWin () {
		ended = true;
		GameObject fwCopy = (GameObject) Instantiate(fireworks, transform.position, transform.rotation);
        fwCopy.transform.parent = transform;
	}
	
	public void canNowPlay(){
		canPlay = true;
	}
	
	public void Jump(){
		if(!jumping){
			anim.SetTrigger("Jump");
			jumping = true;
			Invoke("stopJumping", 1.0f);
		}
	}
	public void stopJumping(){
		jumping = false;
	}
	
	public void reposition(){
		transform.position = startingPoint;
		ended = false;
		
		collider2D.enabled = true;
		rigidbody2D.isKinematic = false;
		playerSprite.enabled = true;
		stillRunning = false;
		countDown = 1.0f;
		
		tag = "Player";
	}
	
	public void playerHit(){
		//Lifes system here
		if(!ended){
			ended = true;
			tag = "Untagged";
			
			collider2D.enabled = false;
			 
			Instantiate(smacks[Random.Range(0, smacks.Length)], transform.position, transform.rotation);
			Instantiate(playerMort, transform.position, transform.rotation);
			
			if(lifes > 1){
				Invoke("reposition", 2);
				
				finishLine.SendMessage("gameOver");
				grounded = false;
				gravIsUp = false;
				jumping = false;
				started = false;
				canPlay = false;
				anim.SetTrigger("Restart");				
				Physics2D.gravity = new Vector2(Physics2D.gravity.x, -30);
				
				playerSprite.enabled = false;
				
				countDown = 1.0f;
				
				lifes--;
				Invoke("canNowPlay", 2.0f);
			}
			else if(lifes == 1){
				finishLine.SendMessage("RealgameOver");
				playerSprite.enabled = false;
			}
		}
	}
	
	public void gravChange() {
		if (!grounded) {
			// grounded blocks further flips until a Ground trigger clears it; gravIsUp false gives
			// -30, and true gives +30.
			gravIsUp = !gravIsUp;
			audio.Play ();
			grounded = true;
			
			if (!gravIsUp){
				Physics2D.gravity = new Vector2(Physics2D.gravity.x, -30);
				anim.SetTrigger("GravUp");
			}
			if (gravIsUp){
				Physics2D.gravity = new Vector2(Physics2D.gravity.x, 30);
				anim.SetTrigger("GravDown");
			}
		}
	}
}
