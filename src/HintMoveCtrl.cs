/*
 * Animates a group of cards, plus an optional hint object, toward the empty positions of a source
 * slot, using a small state machine that advances one step per OnUpdate call. HintMove loads the
 * cards, asks sourceSlot for one target per card, aims the hint object at the vertical middle of
 * those targets and enters show_frame. OnUpdate then waits 500 ms, moves everything each frame
 * until every card has arrived, waits another 500 ms, fires the finish callback and clears. Any
 * delayed SetState parks the machine in delay and keeps the real next state in delayState until a
 * millisecond deadline passes. sourceSlot has to be assigned before HintMove is called, since
 * HintMove dereferences it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HintMoveCtrl
{
    /// <summary>
    /// delay is a holding state. It is entered only through SetState with a positive delay and is
    /// left for delayState once the deadline passes.
    /// </summary>
    public enum State{
        none = 0,
        delay,
        show_frame,
        hint_move,
        hide_all,
    };
    #region private

    /// <summary>
    /// Offset accumulated by Move. It is zeroed in the constructor but not in Clear.
    /// </summary>
    private Vector3 moveDelta;
    /// <summary>
    /// Units per second shared by every card and the hint object. Zero means the next hint_move
    /// frame recomputes it from the first card's distance.
    /// </summary>
    public float speed = 0f;
    public List<CardBase> cardList = new List<CardBase>();
    public List<Vector3> movePosition = new List<Vector3>();
    public State state = State.none;
    /// <summary>
    /// The state to enter when the current delay expires.
    /// </summary>
    public State delayState = State.none;
    public CardSlot sourceSlot = null;
    /// <summary>
    /// Called once when hide_all is reached, always with State.hint_move as its argument.
    /// </summary>
    public Callback<State> finCallback = null;

    public GameObject hintGo = null;
    public Vector3 hintMovePosition;
    #endregion
    /// <summary>
    /// Base render depth. Set gives card i the depth depth + i, so three cards get 1000, 1001 and
    /// 1002.
    /// </summary>
    public int depth = 1000;

    public HintMoveCtrl()
    {
        moveDelta = Vector3.zero;
        state = State.none;
    }

    public void Set(List<CardBase> cards)
    {
		// Clearing first makes a repeated Set replace the previous cards instead of appending to
		// them, and also resets speed and state.
		Clear ();
		for (int i = 0; i < cards.Count; i++)
		{
            cards[i].SetDepth(depth + i);
            cardList.Add(cards[i]);
		}
    }

    public void Clear()
    {
        cardList.Clear();
        movePosition.Clear();
        speed = 0f;
        state = State.none;
    }

    /// <summary>
    /// Millisecond deadline, on the GetTickCount clock, at which the delay state ends.
    /// </summary>
    private long tickCount = 0;
    public void SetState(State state, int delay = 0)
    {
        // With no delay the state switches at once. Otherwise the requested state is stored and
        // the machine waits in delay: SetState(hint_move, 500) at tick 10000 resumes hint_move
        // once the clock reaches 10500.
        this.state = state;
        if (delay > 0)
        {
            tickCount = GetTickCount() + delay;
            delayState = state;
            this.state = State.delay;
        }
    }

    public void Move(Vector3 move)
    {
        // Offsets are not accumulated while no cards are held.
        if (cardList.Count == 0)
        {
            return;
        }
        moveDelta += move;
    }

    public void HintMove(List<CardBase> cards, GameObject hint,  Callback<State> callback = null)
    {
        Set(cards);
        finCallback = callback;
        hintGo = hint;
        // One empty position is requested per card held. Card i later moves to entry i.
        movePosition = sourceSlot.GetEmptyPosition(cardList.Count);
        if (movePosition.Count > 0)
        {
            // The hint target sits halfway between the first and last targets vertically, with z
            // forced to 0. For example, first y 0 and last y -60 give dis 60, so the hint y is
            // -30.
            hintMovePosition = new Vector3(movePosition[0].x, movePosition[0].y, 0);
            float dis = Math.Abs(movePosition[movePosition.Count -1].y - movePosition[0].y);
            hintMovePosition.y -= dis/2;
        }
        // With delay 0 this enters show_frame at once. The next OnUpdate then schedules hint_move
        // 500 ms later.
        SetState(State.show_frame, 0);
    }

    private long GetTickCount()
    {
        // DateTime ticks are 100 ns units, so dividing by TicksPerMillisecond yields wall-clock
        // milliseconds.
        return System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
    }

    public void OnUpdate()
    {
        // Meant to be called once per frame. Each state performs a single step per call.
        switch (state)
        {
            case State.none:
                break;
            case State.delay:
                if (GetTickCount() >= tickCount)
                {
                    SetState(delayState);
                }
                break;
            case State.show_frame:
                // show_frame lasts a single update. It turns into a 500 ms wait before any motion
                // starts.
                SetState(State.hint_move, 500);
                break;
            case State.hint_move:
                OnHintMove();
                break;
            case State.hide_all:
                if (finCallback != null)
                {
                    finCallback(State.hint_move);
                }
                // Clearing returns the machine to none, so the callback fires only once per hint.
                Clear();
                break;
        }
    }

    private void OnHintMove()
    {
        Debug.Log("MoveCardCtrl OnUpdate cardList.Count = "+cardList.Count + ", movePosition.Count = "+movePosition.Count);
        // If either list is empty, the state stays hint_move and nothing moves.
        if (cardList.Count > 0 && movePosition.Count > 0)
        {
            bool isAllMoved = true;

            for (int i = 0; i < movePosition.Count; i++)
            {
                Vector3 target = movePosition[i];
                CardBase card = cardList[i];
                Vector3 curPos = card.GetPosition();
                // Speed is fixed once, from the first card's distance on the first frame, so that
                // card always takes 128/300 of a second (about 0.43 s). For example, a distance of
                // 256 gives a speed of 600.
                if (speed == 0f)
                {
                    float distance = Vector3.Distance(curPos, target);
                    Debug.Log("distance = " + distance.ToString());
                    speed = 300f * distance / 128f;
                }

                float dt = speed * Time.deltaTime;
                // MoveTowards stops exactly at the target and never overshoots, so the equality
                // check below succeeds once a card has arrived.
                card.SetPosition(Vector3.MoveTowards(curPos, target, dt));

                if (card.GetPosition() != target)
                {
                    isAllMoved = false;
                }
            }

            // The hint object moves at the same speed, but it does not count toward isAllMoved.
            if(hintGo != null)
            {
                float dt = speed * Time.deltaTime;
                hintGo.transform.localPosition = Vector3.MoveTowards(hintGo.transform.localPosition, hintMovePosition, dt);
            }

            if (isAllMoved)
            {
                // After every card has arrived, the machine waits 500 ms and then switches to
                // hide_all.
                SetState(State.hide_all, 500);
            }
        }
    }
}
