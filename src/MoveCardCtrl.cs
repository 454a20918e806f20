/*
 * Drives a group of cards while they move. The state decides what OnUpdate, which must be called
 * every frame, does: normal_move applies the drag offset built up by Move, smart_move and
 * reverse_move wait until each card reaches its target position, and hint_move moves the cards
 * itself. When a move finishes, finCallback is invoked and Clear resets the list, the positions,
 * the hint speed, the state and the callback. Card i always pairs with movePosition[i], so there
 * must be at least as many cards as positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveCardCtrl 
{
    /// <summary>
    /// none makes OnUpdate do nothing. Each other value selects one per-frame handler.
    /// </summary>
    public enum State
    {
        none,
        normal_move,
        smart_move,
        reverse_move,
        hint_move,
    }

    /// <summary>
    /// Speed in units per second for hint_move. It is computed from the first card's distance on
    /// the first hint frame, then reset to 0 by Clear.
    /// </summary>
    public float hintSpeed;
    public float speedRate = 1.0f;

    public List<CardBase> cardList = new List<CardBase>();
    public List<Vector3> movePosition = new List<Vector3>();
    private Vector3 moveDelta;

    public State state;
    public CardSlot sourceSlot;
    /// <summary>
    /// Base depth for the held cards. Set gives them 1000, 1001, ... in list order.
    /// </summary>
    public int depth = 1000;

    public Callback<State> finCallback;

    public GameObject hintGo;
    public Vector3 hintMovePosition;

    // it is constructor
    public MoveCardCtrl(CardSlot slot){
        sourceSlot = slot;
        moveDelta = Vector3.zero;
        state = State.none;
    }

    public int Count(){
        return cardList != null ? cardList.Count : 0;
    }

    /// <summary>
    /// Clears first, so an earlier group and its callback are dropped before the new cards are
    /// taken.
    /// </summary>
    public void Set(List<CardBase> cards){
        Clear ();
        for (int i = 0; i < cards.Count; i++) {
            cards [i].SetDepth (depth + i);
            cardList.Add (cards [i]);
        }
    }

    public void Clear(){
        cardList.Clear ();
        movePosition.Clear ();
        hintSpeed = 0f;
        state = State.none;
        finCallback = null;
    }

    public void SetState(State state){
        this.state = state;
    }

    /// <summary>
    /// Offsets add up until OnNormalMove applies them and resets them to zero, so several calls
    /// within one frame combine.
    /// </summary>
    public void Move(Vector3 move){
        // check
        if (cardList.Count == 0)
            return;
        moveDelta += move;
    }

    /// <summary>
    /// Uses the caller's positions list directly, not a copy. CardBase.MoveTo animates the cards,
    /// and OnSmartMove only checks whether they have arrived.
    /// </summary>
    public void HorizontalMove (List<CardBase> cards, List<Vector3> positions, Callback<State> callback = null)
    {
        Clear ();
        finCallback = callback;
        for (int i = 0; i < cards.Count; i++) {
            cardList.Add (cards [i]);
        }
        movePosition = positions;

        for (int i = 0; i < cards.Count; i++) {
            cards [i].MoveTo (movePosition [i], speedRate);
        }
        SetState (State.smart_move);
    }

    public void HintMove (List<CardBase> cards, GameObject hint, Callback<State> callback = null)
    {
        Set (cards);
        finCallback = callback;
        hintGo = hint;
        // Target positions come from sourceSlot, with one empty position per held card.
        movePosition = sourceSlot.GetEmptyPosition (cardList.Count);
        if (movePosition.Count > 0) {
            // The hint marker goes to the first position's x, with y raised by half the vertical
            // span. Example: first y 100, last y 40 gives dy 60 and a marker y of 130. z becomes
            // 0.
            hintMovePosition = new Vector3(movePosition[0].x, movePosition[0].y);
            float dy = Mathf.Abs(movePosition [movePosition.Count - 1].y - movePosition [0].y);
            hintMovePosition.y += (dy / 2.0f);
        }

        SetState (State.hint_move);
    }

    public void SmartMove (List<CardBase> cards, Callback<State> callback = null)
    {
        Set (cards);
        finCallback = callback;
        movePosition = sourceSlot.GetEmptyPosition (cardList.Count);
        for (int i = 0; i < cards.Count; i++) {
            cards [i].MoveTo (movePosition [i], speedRate);
        }
        SetState (State.smart_move);
    }

    /// <summary>
    /// Pops that many cards from sourceSlot before asking it for empty positions, then adds the
    /// same cards back. The positions are therefore read while the cards are out of the slot.
    /// </summary>
    public void ReverseMove (Callback<State> callback = null){
        finCallback = callback;
        sourceSlot.PopCards (cardList.Count);
        movePosition = sourceSlot.GetEmptyPosition (cardList.Count);
        for (int i = 0; i < cardList.Count; i++) {
            cardList [i].MoveTo (movePosition [i], speedRate);
        }
        sourceSlot.AddCards (cardList);
        SetState (State.reverse_move);
    }

    public void OnUpdate(){
        switch (state) {
        case State.none:
            break;
        case State.normal_move:
            OnNormalMove ();
            break;
        case State.smart_move:
            OnSmartMove ();
            break;
        case State.reverse_move:
            OnReverseMove ();
            break;
        case State.hint_move:
            OnHintMove ();
            break;
        }
    }

    /// <summary>
    /// The drag offset moves every card's local position by the same amount, so their spacing is
    /// kept.
    /// </summary>
    private void OnNormalMove(){
        if (moveDelta != Vector3.zero) {
            foreach (CardBase card in cardList) {
                card.transform.localPosition += moveDelta;
            }
            moveDelta = Vector3.zero;
        }
    }



    private void OnHintMove(){
        Debug.Log ("MoveCardCtrl OnUpdate cardList.Count = " + cardList.Count + ", movePosition.Count = " + movePosition.Count);
        if (cardList.Count > 0 && movePosition.Count > 0) {
            bool fin = true;
            for (int i = 0; i < movePosition.Count; i++) {
                Vector3 p = movePosition [i];
                CardBase card = cardList [i];
                Vector3 cardPosition = card.GetPosition ();
                // The speed is fixed from the first card's distance: 100 × distance / 128. Travel
                // therefore takes about 1.28 s for any distance; for example, 256 units gives 200
                // units/s.
                if (hintSpeed == 0f) {
                    float distance = Vector3.Distance(cardPosition, p);
                    Debug.Log("distance = " + distance.ToString());
                    hintSpeed = 100f * distance / 128f;
                }

                float s = hintSpeed * Time.deltaTime;
                card.SetPosition( Vector3.MoveTowards (cardPosition, p, s) );
                // The move finishes only when every card sits exactly on its target. MoveTowards
                // lands exactly on the target once the step covers the remaining distance.
                if (card.GetPosition () != p) {
                    fin = false;
                }
            }

            // The hint marker moves at the same speed, but its arrival is not part of the finish
            // check.
            if (hintGo != null) {
                float s = hintSpeed * Time.deltaTime;
                hintGo.transform.localPosition = Vector3.MoveTowards (hintGo.transform.localPosition, hintMovePosition, s);
            }

            if (fin) {
                if (finCallback != null) {
                    finCallback (State.smart_move);
                }
                Clear ();
            }
        }
    }

    /// <summary>
    /// Only polls positions. The movement itself was started by MoveTo in SmartMove or
    /// HorizontalMove.
    /// </summary>
    private void OnSmartMove(){
        if (cardList.Count > 0 && movePosition.Count > 0) {
            Debug.Log ("MoveCardCtrl OnSmartMove card = " + cardList [0] + ", cardList[0].GetPosition () = " + cardList[0].GetPosition() + ", movePosition [i] = " + movePosition [0] );
            bool fin = true;
            for (int i = 0; i < movePosition.Count; i++) {
                Vector3 p = movePosition [i];
                CardBase card = cardList [i];
                if (card.GetPosition () != p) {
                    fin = false;
                }
            }

            if (fin) {
                Debug.Log ("MoveCardCtrl OnUpdate");
                if (finCallback != null) {
                    finCallback (State.smart_move);
                }
                Clear ();
            }
        }
    }

    /// <summary>
    /// Unlike the other handlers, this does not check whether cardList is empty; it relies on
    /// movePosition having no more entries than there are cards.
    /// </summary>
    private void OnReverseMove(){
        if (movePosition.Count > 0) {
            bool fin = true;
            for (int i = 0; i < movePosition.Count; i++) {
                Vector3 p = movePosition [i];
                CardBase card = cardList [i];
                Vector3 cardPosition = card.GetPosition ();
                Debug.Log ("OnReverseMove card = " + card + ", cardPosition = " + cardPosition);
                if (card.GetPosition () != p) {
                    fin = false;
                }
            }

            if (fin) {
                Debug.Log ("MoveCardCtrl OnReverseMove");
                if (finCallback != null) {
                    finCallback (State.reverse_move);
                }
                Clear ();
            }
        }
    }

}
