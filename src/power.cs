/*
 * Keeps a power value and its maximum for a UI bar, finding the child rectangles "backGround_p"
 * and "pow" in Start. changePower accepts a change only if the value would stay positive, then
 * queues it. Update eases the queued amount in and redraws.
 */
using UnityEngine;

public class power : MonoBehaviour
{
    private RectTransform background_obj;
    private RectTransform cur_obj;
    private float power_num_max;
    private float power_num_curr;
    private float power_num_change;
    // Start is called before the first frame update
    void Start()
    {
        background_obj = transform.Find("backGround_p").GetComponent<RectTransform>();
        cur_obj = transform.Find("pow").GetComponent<RectTransform>();
        power_num_max = 100f;
        power_num_curr = power_num_max;
        update_state(power_num_max, power_num_curr);
    }

    // Update is called once per frame
    void Update()
    {
        // The second test keeps clamping and redrawing after the maximum has been lowered below
        // the current value, even with nothing pending.
        if(Mathf.Abs(power_num_change) != 0 || power_num_curr > power_num_max)
        {
            power_num_curr += power_num_change * Time.deltaTime * 2f;
            power_num_change -= power_num_change * Time.deltaTime * 2f;
            if(power_num_curr > power_num_max)
            {
                power_num_curr = power_num_max;
            }
            update_state(power_num_max, power_num_curr);
        }
    }

    private void update_state(float power_max, float power_curr)
    {
        cur_obj.sizeDelta = new Vector2(power_curr, 19);
        // The frame is 2 wider and 3 taller than the fill, so a full bar of 100 shows inside a
        // width of 102.
        background_obj.sizeDelta = new Vector2(power_max+2, 22);
    }
    public bool changePower(float changeMaxPower, float changeCurrPower)
    {
        // Pending costs count against the check, so queued costs cannot overdraw. With 1 current
        // and −0.8 pending, a −0.5 request is refused.
        if(power_num_curr + changeCurrPower + power_num_change > 0)
        {
            power_num_change += changeMaxPower<0 ? changeCurrPower : changeCurrPower + changeMaxPower + 0.001f;
            power_num_max += changeMaxPower;
            return true;
        }
        return false;
    }
    public float getPower() => power_num_curr;
    public float getPower_max() => power_num_max;
}
