/*
 * Moves a platform back and forth along x between start + 30 and stop + 30, one step per moveing
 * call. At each end it snaps just inside the range at y −5, reverses and pauses. While moving, it
 * also shifts the object named "1" when touching a Default-layer collider.
 */
using UnityEngine;

public class 往复运动 : MonoBehaviour
{
    public float start;//start pos
    public float stop;//stop pos
    private float t_speed;//curr speed
    private float rest; //not to move in 3 sec
    private Collider2D platform_collider;
    private Transform carried;


    // Start is called before the first frame update
    void Start()
    {        
        rest = 0;
        //init direction by pos
        if(transform.position.x > stop+29)
        {
            t_speed = -2;
        }
        else
        {
            t_speed = 2;
        }
        platform_collider = GetComponent<Collider2D>();
        carried = GameObject.Find("1").transform;
    }

    public void moveing()
    {
        if (transform.position.x > stop + 30)
        {
            t_speed = -1;
            transform.position = new Vector3(stop + 30 - 0.001f, -5, 0);
            // Rest falls 5 per second of calls, so 15 gives a 3 s pause. Rest starts at 0, so the
            // first call only pushes it below zero.
            rest = 15;
        }
        else if (transform.position.x < start + 30)
        {
            t_speed = 1;
            transform.position = new Vector3(start + 30 + 0.001f, -5, 0);
            rest = 15;
        }
        if(rest < 0)
        {
            if (platform_collider.IsTouchingLayers(LayerMask.GetMask(new string[] { "Default" })))
            {
                // Platform and rider both move t_speed·2.5 units per second: 5 before the first
                // end and 2.5 after it.
                carried.Translate(t_speed * 2.5f * Time.deltaTime, 0f, 0f, Space.World);
            }
            transform.Translate(t_speed * 2.5f * Time.deltaTime, 0f, 0f, Space.World);
            return;
        }
        rest-=Time.deltaTime*5;
        
    }
}
