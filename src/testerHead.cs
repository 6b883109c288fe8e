/*
 * A test driver for the controller. It moves its object by the joystick vector, logs both buttons,
 * and maps Q, W, E, R, A, S, D and F to health and power changes. Each key is checked as held, so
 * its change repeats every frame. Left shift picks the larger step only on the frame shift is
 * first pressed.
 */
using UnityEngine;

public class testerHead : MonoBehaviour
{
    public GameObject api;
    private controller controller;
    private Vector3 myjoyStick;
    float speed = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = 60;
        controller = api.GetComponent<controller>();
    }

    // Update is called once per frame
    void Update()
    {
        controller.follow_Heaed(transform.position);
        myjoyStick = controller.GetUserInput();
        // Speed 0.5 times z means full keyboard input of 10 moves 5 units per second along the
        // object's own axes.
        transform.Translate(new Vector3(myjoyStick.x, myjoyStick.y, 0) * Time.deltaTime * speed * myjoyStick.z, Space.Self);
        if (controller.Button1_down())
        {
            Debug.Log("b1 down");
        }
        if (controller.Button2_down())
        {
            Debug.Log("b2 down");
        }
        if (Input.GetKey("q"))
        {
            if(Input.GetKeyDown(KeyCode.LeftShift))
                controller.SetHealth_max(-5);
            else
                controller.SetHealth_max(-0.5f);
        }        
        if (Input.GetKey("w"))
        {
            // SetHealth takes the current change first, so this queues −50 to the current value
            // and leaves the maximum alone.
            if (Input.GetKeyDown(KeyCode.LeftShift))
                controller.SetHealth(-50f, 0f);
            else
                controller.SetHealth(-0.5f, 0f);
        }
        if (Input.GetKey("e"))
        {
            if (Input.GetKeyDown(KeyCode.LeftShift))
                controller.SetHealth(50f, 0f);
            else
                controller.SetHealth(0.5f, 0f);
        }
        // Here the maximum rises by 50 or 0.5. Because the maximum is not lowered, the current
        // value gets the same amount plus 0.001 queued.
        if (Input.GetKey("r"))
        {
            if (Input.GetKeyDown(KeyCode.LeftShift))
                controller.SetHealth(0, 50f);
            else
                controller.SetHealth(0f, 0.5f);
        }
        if (Input.GetKey(KeyCode.A))
        {
            // A maximum change of −10 per frame lowers only the cap, and the current value follows
            // through the bar's clamp.
            controller.SetPower(0, -10);
        }
        if (Input.GetKey(KeyCode.S))
        {
            controller.SetPower(-10, 0);
        }
        if (Input.GetKey(KeyCode.D))
        {
            controller.SetPower(10, 0);
        }
        if (Input.GetKey(KeyCode.F))
        {
            // SetPower(0, 10) raises the cap by 10 and queues 10.001 for the current value.
            controller.SetPower(0, 10);
        }
    }
}
