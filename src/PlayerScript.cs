/*
 * Runs the in-game player. Each frame it tests ground contact, turns touches on the tap box into
 * single or double jumps, sets the jump animation and moves the player toward xPositionToMoveTo.
 * Apples and mines are handled on trigger contact: a mine spins the player off, waits two seconds,
 * then starts MainGame's game-over coroutine. Awake looks up the camera, child, components, prefab
 * and scene objects by name, so the objects named there must exist.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerScript : MonoBehaviour
{
	public float jumpForce=5f;
	public bool grounded;
	public Transform groundCheck;
	public float groundedRadius=0.2f;
	public LayerMask whatIsGround;
	public Camera playerCamera;
	public virtual void Awake()
	{
	playerCamera = Camera.main;
	groundCheck = transform.Find("GroundCheck");
	anim = (Animator)(gameObject.GetComponent(typeof(Animator)));
	mainGameScript = (MainGame)(GameObject.Find("MainGame").GetComponent(typeof(MainGame)));
	particles_mine = (GameObject)(Resources.Load("Particles_mine"));
	sounds = (Sounds)(GameObject.Find("Sounds").GetComponent(typeof(Sounds)));
	}
	public bool doubleJump;
	public Animator anim;
	public float xPositionToMoveTo;
	public float xMoveSpeed;
	public float fromWhereMove;
	private Ray ray;
	private RaycastHit rayCastHit;
	public GameObject particles_mine;
	public Sounds sounds;
	public MainGame mainGameScript;
	public PlayerLivesScript playerLivesScript;
	public virtual void Update()
	{
	// groundCheck comes from a child named GroundCheck; if that child is absent the lookup in
	// Awake leaves it null and this line throws.
	grounded = Physics2D.OverlapCircle(groundCheck.position,groundedRadius,whatIsGround);
	for (int i=0; i < Input.touchCount; i++){
	ray = playerCamera.ScreenPointToRay(Input.GetTouch(i).position);
	if (Physics.Raycast(ray, out rayCastHit))
	{
	if(rayCastHit.transform.name=="TapDetectionBox")
	{
	if(Input.GetTouch(i).phase==TouchPhase.Began)
	{
	// A jump is allowed on the ground, or once in the air while doubleJump is still false; an
	// airborne jump sets the flag and landing clears it.
	if(grounded || doubleJump==false)
	{
	// Jumps only when exactly one finger is down, so simultaneous touches do nothing.
	if(Input.touchCount==1)
	{
	// Zeroing vertical speed first gives each jump the same height whether the player is rising or
	// falling.
	rigidbody2D.velocity=new Vector2(rigidbody2D.velocity.x,0f);
	rigidbody2D.AddForce(Vector2.up* jumpForce);
	sounds.PlayJumpSound();
	if(grounded==false)
	{doubleJump = true;}
	}
	}
	}
	}
	}
	}
	if(grounded==true)
	{
	doubleJump = false;
	anim.SetBool("Jump",false);
	}
	else if(grounded == false)
	{
	anim.SetBool("Jump",true);
	}
	// The step is xMoveSpeed times deltaTime, so a speed of 2 moves the player 2 units a second
	// until it reaches the target.
	if(transform.position.x<fromWhereMove || transform.position.x<=-2)
	{
	float position = Mathf.MoveTowards(transform.position.x,xPositionToMoveTo,xMoveSpeed*Time.deltaTime);
	transform.position = new Vector3(position,transform.position.y,transform.position.z);
	}
	else
	{
	return;
	}
	}
	/// <summary>
	/// Unity runs a trigger handler that returns IEnumerator as a coroutine, which lets the mine
	/// branch pause before game over.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter2D ( Collider2D  other  )
	{
	if (other.gameObject.tag=="Apple")
	{
	mainGameScript.UpdateScoreInGame(1);
	Destroy(other.gameObject);
	sounds.PlayCoinSound();
	}
	if(other.gameObject.tag == "Mine")
	{
	SpinAfterCollision();
	Instantiate(particles_mine,other.transform.position,Quaternion.identity);
	Destroy ( other.gameObject);
	// The spin and mine particles play for two seconds before GameOver starts.
	yield return new WaitForSeconds(2);
	StartCoroutine( mainGameScript.GameOver());
	}
	}
	public virtual void SpinAfterCollision()
	{
	// Unlocking rotation lets the torque below spin the body.
	rigidbody2D.fixedAngle=false;
	rigidbody2D.AddForce(new Vector2(0,800));
	rigidbody2D.AddTorque(-1000);
	// With the collider off, no further apples or mines register during the fall.
	gameObject.collider2D.enabled=false;
	}
	public virtual void Main()
	{
	}
}
