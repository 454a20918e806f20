/*
 * Shows the crown overlay and replays its animation from the start, or hides it.
 */
using UnityEngine;

public class UIDaily30GetCrown : MonoBehaviour
{
    public Animation ani;

    public void Show(bool show)
    {
        if (show)
        {
            gameObject.SetActive(true);
            ani.Rewind();
            ani.Play();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
