/*
 * Turns touches, a held left mouse button or W/A/S/D into a joystick vector that other scripts
 * read through the public input field. The script sits on the handle, and its parent is the
 * joystick base: the base is the centre the drag is measured from, and it is turned to face the
 * drag. Each frame Update scans pointer positions and uses the first one in the lower-left area.
 * When none qualifies, it falls back to the keys. input.x and input.y carry the direction and
 * input.z the strength.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyjoyStick : MonoBehaviour
{
    public Vector3 input = new Vector3(0f, 0f, 0f);
    private float width;
    private float height;
    private Transform parent;
    private bool no_touch;

    // Start is called before the first frame update
    void Start()
    {
        parent = transform.parent;
    }

    // Update is called once per frame
    void Update()
    {
        width = Screen.width * 0.5f;
        height = Screen.height * 0.6f;
        no_touch = true;
        var zero = (Vector2)parent.position;
        foreach (var point in Return_curr_locations())
        {
            // A point counts only in the left half and lower 60% of the screen, with both
            // coordinates above 0. The first one found wins, so touches take priority over the
            // mouse.
            if (point.x < width && point.y < height && point.x > 0 && point.y > 0)
            {
                Vector2 curr = Camera.main.ScreenToWorldPoint(point);
                transform.position = curr;
                curr -= zero;
                // Strength grows with distance from the base up to 1.16 world units. A distance of
                // 0.25 gives 1^1.5 = 1, and 1.16 or more gives 4.64^1.5, about 9.99, close to the
                // keyboard's 10.
                input.z = Mathf.Pow(Mathf.Min(1.16f, curr.magnitude) * 4, 1.5f);
                curr = curr.normalized;
                moveTward(curr);
                input.x = curr.x;
                input.y = curr.y;
                no_touch = false;
                break;
            }
        }
        if (no_touch)
        {
            input.x = 0;
            input.y = 0;
            input.z = 0;
            if (Input.GetKey(KeyCode.W))
            {
                input.y++;
                input.z = 10;
            }
            if (Input.GetKey(KeyCode.S))
            {
                input.y--;
                input.z = 10;
            }
            if (Input.GetKey(KeyCode.A))
            {
                input.x--;
                input.z = 10;
            }
            if (Input.GetKey(KeyCode.D))
            {
                input.x++;
                input.z = 10;
            }
            // Key directions are not normalized, so W+D puts the handle one unit up and one right.
            // W+S cancels y while z stays 10.
            transform.position = zero + new Vector2(input.x, input.y);
        }
    }

    private void moveTward(in Vector2 touchPosition)
    {
        // Atan2(x, y) measures the angle clockwise from the up axis, so negating it turns the
        // base's up side toward the drag.
        float angle = Mathf.Atan2(touchPosition.x, touchPosition.y);
        parent.localEulerAngles = new Vector3(0, 0, -angle * 180f / Mathf.PI);
    }

    private IEnumerable<Vector2> Return_curr_locations()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            yield return Input.GetTouch(i).position;
        }
        if (Input.GetMouseButton(0))
        {
            yield return Input.mousePosition;
        }
    }
}
