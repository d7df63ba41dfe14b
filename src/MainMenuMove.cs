/*
 * Toggles a menu: each click plays its position tween forward or back, and changeScale flips its
 * height between doubled and halved.
 */
using UnityEngine;

public class mainMenuMove : MonoBehaviour
{
    bool checkShow = false;

    void OnClick()
    {
        if (!checkShow)
            transform.GetComponent<TweenPosition>().PlayForward();
        else
            transform.GetComponent<TweenPosition>().PlayReverse();

        checkShow = !checkShow;
    }

    /// <summary>
    /// A scale of 1 or less doubles (1 to 2) and disables the parent's collider; a scale above 1
    /// halves (2 to 1) and re-enables it.
    /// </summary>
    void changeScale()
    {
        float scale = transform.localScale.y;
        
        if (scale <= 1)
        {
            scale *= 2;
            transform.parent.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            scale /= 2;
            transform.parent.GetComponent<BoxCollider>().enabled = true;
        }

        transform.localScale = new Vector3(transform.localScale.x, scale, transform.localScale.z);
    }
}
