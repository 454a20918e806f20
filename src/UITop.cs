/*
 * Copies the current score, move count and time text from Stats into the top bar on every physics
 * step.
 */
using UnityEngine;

public class UITop : MonoBehaviour
{
	public UILabel uiScore;
	public UILabel uiTime;
    public UILabel uiMoves;

    void FixedUpdate()
    {
        uiScore.text = Singleton<Stats> .Instance.score.ToString();
        uiMoves.text = Singleton<Stats>.Instance.moves.ToString();
        uiTime.text = Singleton<Stats> .Instance.time;
    }
}
