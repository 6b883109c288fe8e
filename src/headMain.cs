/*
 * Drives a physics body through the shared controller. Each frame it asks the controller to follow
 * its position, reads the joystick vector and writes it into a ConstantForce2D. It then handles a
 * jump button with a cooldown and a thrust button that costs power. A collision tagged "ground"
 * restores the single jump, and "dieGround" respawns the body and calls SetDie.
 */
using UnityEngine;

public class headMain : MonoBehaviour
{
    public GameObject api;
    private controller controller;
    private Vector3 myjoyStick;

    private int jump;
    float speed = 50;
    float timer;

    ConstantForce2D force_on_head;
    Collider2D ground;

    private void OnCollisionEnter2D(Collision2D Collision)
    {
        if (Collision.gameObject.tag == "dieGround")
        {
            transform.position = new Vector3(-1, -2, 0);
            transform.eulerAngles = new Vector3(0, 0, 0);
            controller.SetDie();
        }
        switch (Collision.gameObject.tag)
        {
            case "ground":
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
        ground = GetComponent<Collider2D>();
        Application.targetFrameRate = 60;
        controller = api.GetComponent<controller>();
        force_on_head = gameObject.GetComponent<ConstantForce2D>();
        // Starting with one jump lets the first press work before any ground collision.
        jump = 1;
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        controller.follow_Heaed(transform.position);
        myjoyStick = controller.GetUserInput();
        
        
        if(ground.IsTouchingLayers(LayerMask.GetMask(new string[] { "groundLay" })))
        {
            // On the ground layer, horizontal force is full and vertical force is 0.3 of it.
            // Keyboard input (x 1, z 10) with speed 50 at 60 fps gives about 50 × 10 / 60 ≈ 8.3.
            force_on_head.force = new Vector2(myjoyStick.x*Time.deltaTime*myjoyStick.z*speed, myjoyStick.y*Time.deltaTime*myjoyStick.z*speed*0.3f);
        }
        else
        {
            // In the air only the horizontal part drops to a tenth, so steering is weak while
            // vertical force is unchanged.
            force_on_head.force = new Vector2(myjoyStick.x*Time.deltaTime*myjoyStick.z*speed*0.1f, myjoyStick.y*Time.deltaTime*myjoyStick.z*speed*0.3f);
        }


        if(timer > 0)
        {
            // The timer falls 10 per second, so the 11 set after a jump blocks the next one for
            // 1.1 s.
            timer -= Time.deltaTime * 10;
        }
        else if(controller.Button2_down() && jump > 0)
        {
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 300));
            timer = 11;
            jump--;
        }
        // SetPower acts as the gate: it refuses the cost when current plus pending minus 50·dt
        // would not stay positive, which ends thrust when power runs out. Every frame then regains
        // 10·dt, a net drain of about 40 per second while the button is held.
        if (controller.Button1_down() && controller.SetPower(-50 * Time.deltaTime))
        {
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 10));
        }
        controller.SetPower(10 * Time.deltaTime);        
    }


}
