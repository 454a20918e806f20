/*
 * Singleton with new-game, win and fail hooks and lifecycle methods whose bodies are all empty.
 */
using UnityEngine;

public class TalkingGameStats : Singleton<TalkingGameStats>
{
    void Start()
    {
    }

    public void NewGame()
    {
    }

    public void WinGame()
    {
    }

    public void FailGame()
    {
    }

    void OnDestroy()
    {
    }
}
