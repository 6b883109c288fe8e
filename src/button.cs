/*
 * Reports a press when any touch or held mouse point, converted to world space, lies within one
 * world unit of the button, or when the assigned key is held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class button : MonoBehaviour
{
    public KeyCode thekeyCode;
    public bool onClick()
    {
        var zero = (Vector2)transform.position;
        foreach (var point in Return_curr_locations())
        {
            // Both points are in world units, so the hit radius does not change with screen
            // resolution.
            if ((point - zero).magnitude < 1)
            {
                return true;
            }
        }
        if (Input.GetKey(thekeyCode))
        {
            return true;
        }
        return false;
    }

    private IEnumerable<Vector2> Return_curr_locations()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            yield return Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
        }
        if (Input.GetMouseButton(0))
        {
            yield return Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }
}
