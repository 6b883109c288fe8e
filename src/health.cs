/*
 * Holds a health value and its maximum and draws them as two UI bar widths. Changes come in
 * through changeHealth and go into a pending amount. Each frame, Update moves a share of that
 * amount into the current value, so the bar slides instead of jumping.
 */
using UnityEngine;

public class health : MonoBehaviour
{
    private float health_num_max;
    private float health_num_curr;
    private float health_num_change;
    public GameObject background_gobj, cur_gobj;
    // Start is called before the first frame update
    void Start()
    {
        health_num_max = 100f;
        health_num_curr = health_num_max;
        update_state(health_num_max, health_num_curr);
    }

    // Update is called once per frame
    void Update()
    {
        if (Mathf.Abs(health_num_change) != 0 || health_num_curr > health_num_max)
        {
            // Each frame moves 2·dt of the pending amount. With 10 pending at 60 fps, 0.33 is
            // added and 9.67 remains, so most of the change lands within about a second.
            health_num_curr += health_num_change * Time.deltaTime * 2f;
            health_num_change -= health_num_change * Time.deltaTime * 2f;
            // Only the top is clamped, and this is also what shrinks the current value after the
            // maximum drops.
            if(health_num_curr > health_num_max)
            {
                health_num_curr = health_num_max;
            }
            update_state(health_num_max, health_num_curr);
        }
    }

    private void update_state(float health_max, float health_curr)
    {
        cur_gobj.GetComponent<RectTransform>().sizeDelta = new Vector2(health_curr, 19);
        background_gobj.GetComponent<RectTransform>().sizeDelta = new Vector2(health_max+2, 22);
    }
    public bool changeHealth(float changeMaxHealth, float changeCurrHealth)
    {
        if(health_num_curr + changeCurrHealth + health_num_change > 0)
        {
            // Raising or keeping the maximum also queues that amount plus 0.001 for the current
            // value, so changeHealth(50, 0) gives a max of 150 and 50.001 pending. Lowering the
            // maximum queues only the current change.
            health_num_change += changeMaxHealth<0 ? changeCurrHealth : changeCurrHealth + changeMaxHealth + 0.001f;
            health_num_max += changeMaxHealth;
            return true;
        }
        return false;
    }
    public float gethealth() => health_num_curr;
    public float gethealth_max() => health_num_max;
}
