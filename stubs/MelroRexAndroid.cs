// Plain stand-in for the Google Play games bridge (a sign-in and leaderboard service, not rebuilt
// here): signIn signs in at once, and a submitted score is printed.
using UnityEngine;

public class MelroRexAndroid : Singleton<MelroRexAndroid>
{
    public string scoreLeaderBoard = "score";
    public string movesLeaderBoard = "moves";
    public string timeLeaderBoard = "time";
    private int signedIn;

    public void signIn()
    {
        signedIn = 1;
        Debug.Log("MelroRexAndroid signIn");
    }

    public int socialSignedIn()
    {
        return signedIn;
    }

    public void submitScore(string leaderBoard, long score)
    {
        Debug.Log("MelroRexAndroid submitScore " + leaderBoard + " = " + score);
    }
}
