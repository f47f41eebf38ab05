/*
 * Moves the player each physics step from two virtual joysticks: one sets the velocity directly,
 * the other turns the player while it is being dragged. The resulting speed also sets
 * PlayerController.canChase.
 */
using UnityEngine;

public class PlayerMovment : MonoBehaviour {

    public VirtualJoystick rotJoystick;
    public VirtualJoystick moveJoystick;
  

    PlayerStats stats;
   
    Rigidbody2D rb;
    PlayerController con;

    private float speedMultipler = 1;


	void Awake () {
        rb = GetComponent<Rigidbody2D>();
        con = GetComponent<PlayerController>();
    }
	
	void Start () {
        stats = con.GetStats();
        con.canChase = false;

        // Only levels above 1 count: movementSpeed 3 gives a multiplier of 1.3 on both velocity
        // axes.
        if(PlayerPrefs.HasKey("movementSpeed") &&  PlayerPrefs.GetInt("movementSpeed") > 1)
        {
            speedMultipler = 1 + (PlayerPrefs.GetInt("movementSpeed") * .1f);
        }
    }
	

    void FixedUpdate()
    {

        float moveHorizontal = moveJoystick.Horizontal();
        float moveVertical = moveJoystick.Vertical();
        float rotHorizontal = rotJoystick.Horizontal();
        float rotVertical= rotJoystick.Vertical();

        if (rotJoystick.isDragging)
        {
            LookAt2D.LookAt(transform, transform.position.ToVector2() - new Vector2(rotHorizontal, rotVertical), 95);
        }
   

        // Velocity is replaced rather than added to, so speed follows the joystick each step with
        // no carried momentum.
        Vector2 velocity = new Vector2(stats.moveSpeed * moveHorizontal * speedMultipler, stats.moveSpeed * moveVertical * speedMultipler);

        rb.velocity = velocity;

       

        if (rb.velocity.magnitude > 1.2f)
        {
            con.canChase = true;
        }
        else
        {
            con.canChase = false;
        }
    }
}
