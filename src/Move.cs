/// <summary>
/// Records one move between slot indices: the source, the target, the card count, whether a card
/// was flipped, the score earned and a reverse flag. CreateMove fills every field in one call.
/// </summary>
public class Move
{
	public int from;
	public int to;
	public int count;
	public bool flip;
    public int score;
    public bool reverse;
	public Move ()
	{
	}

    public static Move CreateMove(int from, int to, int count, bool flip, int score, bool reverse = false)
	{
		Move move = new Move ();
		move.from = from;
		move.to = to;
		move.count = count;
		move.flip = flip;
        move.score = score;
        move.reverse = reverse;
		return move;
	}

	override public string ToString ()
	{
		return "Move from = " + from + ", to = " + to + ", flip = " + flip;
	}
}
