/*
 * Controls the animated main character through the shared controller, with horizontal-only force,
 * facing and a delayed jump. Each frame it keeps the body upright and asks the controller to
 * follow it. It then turns joystick x into a ConstantForce2D push, passes the push size to the
 * animator, flips the body by velocity sign and handles the jump and thrust buttons. Contact is
 * checked on every physics step while touching: "ground" restores the jump and "dieGround"
 * respawns the body.
 */
using UnityEngine;

public class mainControler : MonoBehaviour
{
    private Rigidbody2D rb;
    public GameObject api;
    private controller controller;
    private Vector3 myjoyStick;
    float speed = 50;
    private int jump;
    float timer;
    ConstantForce2D force_on_head;
    Collider2D ground;
    float fspeed;

    private void OnCollisionStay2D(Collision2D Collision)
    {
        switch (Collision.gameObject.tag)
        {
            case "ground":
                // Because this runs on every stay step, standing on ground sets jump back to 1
                // even during the jump delay. The timer is what blocks a second press.
                jump = 1;
                break;
            case "dieGround":
                transform.position = new Vector3(-1, -2, 0);
                transform.eulerAngles = new Vector3(0, 0, 0);
                controller.SetDie();
                break;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        ground = GetComponent<Collider2D>();
        Application.targetFrameRate = 60;
        controller = api.GetComponent<controller>();
        force_on_head = gameObject.GetComponent<ConstantForce2D>();
        jump = 1;
        timer = 0;
    }

    public void mainPlayerJump()
    {
        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 350));
    }

    public Animator animator;

    // Update is called once per frame
    void Update()
    {
        // Forces the character upright every frame so collisions do not tip it, keeping its facing.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        controller.follow_Heaed(transform.position);
        myjoyStick = controller.GetUserInput();


        if (ground.IsTouchingLayers(LayerMask.GetMask(new string[] { "groundLay" })))
        {
            // Force depends on joystick x only. Vertical force stays 0 both on the ground and in
            // the air, where the push is a tenth.
            fspeed = myjoyStick.x * Time.deltaTime * myjoyStick.z * speed;
            force_on_head.force = new Vector2(fspeed, 0f);
        }
        else
        {
            fspeed = myjoyStick.x * Time.deltaTime * myjoyStick.z * speed * 0.1f;
            force_on_head.force = new Vector2(fspeed, 0f);
        }
        // The animator gets the push size, not the velocity, so sliding with no input reads as
        // speed 0.
        animator.SetFloat("speed",Mathf.Abs(fspeed));
        // A velocity of exactly 0 keeps the last facing.
        if (rb.velocity.x > 0)
        {
            transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
        if (rb.velocity.x < 0)
        {
            //翻转
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        else if (controller.Button2_down() && jump > 0)
        {
            // The animator flag is set now but the force comes 0.55 s later. The 0.55 s timer
            // blocks new presses meanwhile, and jump stays 0 until "ground" contact.
            timer = 0.55f;
            jump = 0;
            Invoke("mainPlayerJump", 0.55f);
            animator.SetBool("jump", true);
        }
        else
        {
            // While the timer runs, neither branch above fires, so the jump flag stays true for
            // the whole 0.55 s and clears on the first idle frame afterward.
            animator.SetBool("jump", false);
        }
        // Thrust is power-gated the same way: holding the button drains 50 per second, and every
        // frame restores 10 per second.
        if (controller.Button1_down() && controller.SetPower(-50 * Time.deltaTime))
        {
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 10));
        }
        controller.SetPower(10 * Time.deltaTime);
    }
}
