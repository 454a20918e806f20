/*
 * Shows or hides a crown panel; showing rewinds and replays its animation from the start.
 */
using UnityEngine;

public class UIGetCrown : MonoBehaviour
{
    public Animation ani;

    public void Show(bool show)
    {
        if(show)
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
