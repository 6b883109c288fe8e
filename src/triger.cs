using UnityEngine;

public class triger : MonoBehaviour
{
    往复运动 platform1, platform2;
    // Start is called before the first frame update
    void Start()
    {
        // Both platforms are looked up by object name.
        platform1 = GameObject.Find("gm-1").GetComponent<往复运动>();
        platform2 = GameObject.Find("gm-2").GetComponent<往复运动>();
    }

    /// <summary>
    /// While anything stays in this trigger, both platforms step once per stay callback.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        platform1.moveing();
        platform2.moveing();
    }
}
