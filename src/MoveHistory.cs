/*
 * Keeps the ordered list of moves as a stack: Add pushes, Pop removes the newest, and the list
 * converts to and from JSON. Add also adds scores from Stats to the move and counts it; Pop counts
 * again.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

public class MoveHistory : Singleton<MoveHistory>
{
    protected List<Move> moveList = new List<Move>();

    public string saveDataName {
        get {
            return "MoveHistory";
        }
    }


    public string ToJsonString(){
        return JsonConvert.SerializeObject(moveList);
    }

    public void FromJsonString(string data){
        moveList.Clear ();
        moveList = JsonConvert.DeserializeObject<List<Move>> (data);
    }

    public List<Move> Get(){
        return moveList;
    }
        
    /// <summary>
    /// Slots 0–3 as a target add Move2Site, and as a source add MoveOutSite; a flip adds FlipCard;
    /// source slot 5 adds DrawCard. A move to slot 2 that flips a card gets both bonuses.
    /// </summary>
    public void Add(Move move){
        //add socre
        if (move.to == 0 || move.to == 1 || move.to == 2 || move.to == 3 ) {
            move.score += Singleton<Stats>.Instance.Move2Site ();
        }
        
        if (move.from == 0 || move.from == 1 || move.from == 2 || move.from == 3) {
            move.score += Singleton<Stats>.Instance.MoveOutSite();
        }

        if (move.flip) {
            move.score += Singleton<Stats>.Instance.FlipCard();
        }

        if (move.from == 5) {
            move.score += Singleton<Stats>.Instance.DrawCard();
        }

        Singleton<Stats>.Instance.AddMoves ();
        
        moveList.Add (move);
    }

    /// <summary>
    /// Returns null when the list is empty, without counting. Otherwise it calls AddMoves, so
    /// undoing a move also raises the move count.
    /// </summary>
    public Move Pop(){
        if (moveList.Count == 0) {
            return null;
        }
        Singleton<Stats>.Instance.AddMoves ();
        Move result = moveList [moveList.Count - 1];
        moveList.RemoveAt (moveList.Count - 1);
        return result;
    }

    public int Count(){
        return moveList.Count;
    }

    public void Clear(){
        moveList.Clear ();
    }
}
