/*
 * Serves as the single access point for player scripts. Start looks up the health bar, power bar,
 * joystick handle and two buttons under the Canvas once, and the other members forward reads and
 * changes to them. It also scrolls its own transform and a child background after the player's
 * head. Start has to run before the other calls, since they dereference the references it fills.
 */
using UnityEngine;

public class controller : MonoBehaviour
{
#region gameObjects
    private power p;
    private health h;
    private MyjoyStick joyStick;
    private bool p_state;
    private button b1;
    private button b2;
    private Transform background;
    private float width;
#endregion gameObjects

#region gmaeObjects init & update
    // Start is called before the first frame update
    void Start()
    {
        p_state = true;
        Application.targetFrameRate = 60;
        // These lookups rely on fixed names and paths, so a renamed object makes Find return null
        // and the chained call throw.
        p = GameObject.Find("Canvas").transform.Find("p").GetComponent<power>();
        h = GameObject.Find("Canvas").transform.Find("h").GetComponent<health>();
        
        joyStick = GameObject.Find("Canvas").transform.Find("joystick").Find("background").Find("handle").GetComponent<MyjoyStick>();

        b1 = GameObject.Find("Canvas").transform.Find("button1").GetComponent<button>();
        b2 = GameObject.Find("Canvas").transform.Find("button2").GetComponent<button>();

        // The world x of the right screen edge times 0.2 sets the dead-zone half-width used by
        // follow_Heaed. With a right edge at x = 10, the head may drift 2 units before the view
        // moves.
        width = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x * 0.2f;

        background = transform.Find("background");
    }
#endregion gameObjects init & update

#region Public APIs
    //interact with power and health bars' value!

    public bool SetHealth(float curr, float max=0f) => h.changeHealth(max, curr);
    /// <summary>
    /// max defaults to 0, so a single argument changes only the current value, which the bar then
    /// eases in over later frames.
    /// </summary>
    public bool SetPower(float curr, float max=0f) => p.changePower(max, curr);
    /// <summary>
    /// Passing 0.001 as the current change reduces the bar's check to current plus pending plus
    /// 0.001 above zero.
    /// </summary>
    public bool SetHealth_max(float max) => h.changeHealth(max,0.001f);
    public bool SetPower_max(float max) => p.changePower(max,0.001f);
    public float GetHealth() => h.gethealth();
    public float GetHealth_max() => h.gethealth_max();
    public float GetPower() => p.getPower();
    public Vector3 GetUserInput() => joyStick.input;
    public bool GetState()
    {
        // Alive means health above 0.001, the same margin the bars add when they adjust.
        p_state = h.gethealth() > 0.001f;
        return p_state;
    }
    public void SetDie()
    {
        // After a death, this object goes back to (0, 0, -10) and the background to (15, 3, 10).
        transform.position = new Vector3(0, 0, -10);
        background.position = new Vector3(15, 3, 10);
    }
    public bool Button1_down()
    {
        return b1.onClick();
    }
    public bool Button2_down()
    {
        return b2.onClick();
    }

    public void follow_Heaed(Vector3 headLocation)
    {
        float gap = 0f;
        // Inside the dead zone gap stays 0 and nothing moves. Outside it, speed is
        // deltaTime·|gap|·gap, so a gap of 2 moves 4 units/s. The background moves opposite at 0.3
        // of that for parallax.
        if(Mathf.Abs(transform.position.x - headLocation.x) > width)
        {
            gap = headLocation.x - transform.position.x;
        }
        transform.Translate(Time.deltaTime*Mathf.Abs(gap)*gap, 0f, 0f);
        background.Translate((-0.3f*Time.deltaTime)*Mathf.Abs(gap)*gap, 0f, 0f);
    }

#endregion Public APIs   

}
