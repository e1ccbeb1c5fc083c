// Stand-in for the ad SDK's "more games" button: opening the publisher's list of games only logs.
using UnityEngine;

public class MoreGameButton
{
    public static void OpenMoreGames(bool flag, string source) { Debug.Log("SDK: more games " + flag + " " + source); }
}
