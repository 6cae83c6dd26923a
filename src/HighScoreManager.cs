/*
 * Keeps named leaderboards in PlayerPrefs under keys built from a prefix, the leaderboard name and
 * a 1-based rank, plus a TotalPlayer key holding the stored count. Saving reads every stored
 * entry, puts the new one with them, sorts highest score first and rewrites the top MaxRecords.
 * Displaying reads the same keys, sorts them the same way and returns names and scores as two
 * newline-joined strings. All state is static and shared by every call, including the loop index
 * and the result strings, so each call overwrites what the last one left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HighScoreManager : MonoBehaviour {
	public static string stringToShow1 ;
    public static string stringToShow2;
    /// <summary>
    /// Loop index used by every method here instead of a local variable.
    /// </summary>
    public static int i = 0;

    public static List<int> myInts;
    public static List<string> myStrs;

     public static List<PlayerData> playerData = new List<PlayerData>();
    /// <summary>
    /// Cap on entries kept per leaderboard by saveHighScore; displayHighScore applies no cap and
    /// reads however many the count key says.
    /// </summary>
    public static int MaxRecords =5;
    public static int cnt =0;
    public static SubmitScore score;

    public static void setMaxNoOfRecords(int maxNoOfRecords)
    {
        MaxRecords = maxNoOfRecords;
    }
    public static void resetHighScore(string leaderboardName)
    {
        // Both a missing count key and an empty name only print and return, leaving the stored
        // data and playerData untouched.
        if(!PlayerPrefs.HasKey("TotalPlayer"+leaderboardName)||leaderboardName == string.Empty)
        {
            print("leaderboard not found");
            return;
        }
        int totalRecords = PlayerPrefs.GetInt("TotalPlayer" + leaderboardName);
        if (totalRecords != 0)
        {
            // Keys are 1-based: a board named "Easy" with two entries uses PlayerNameEasy1,
            // PlayerScoreEasy1, PlayerNameEasy2 and PlayerScoreEasy2.
            for (i = 0; i < totalRecords; i++)
            {
                PlayerPrefs.DeleteKey("PlayerName" + leaderboardName + (i + 1).ToString());
                PlayerPrefs.DeleteKey("PlayerScore" + leaderboardName + (i + 1).ToString());
            }
            PlayerPrefs.DeleteKey("TotalPlayer" + leaderboardName);
        }
        playerData.Clear();
    }
    /// <summary>
    /// Used for save high score in PlayerPrefs.
    /// </summary>
    /// <param name="scoreToSubmit">Integer Parameter to save </param>
    /// <param name="leaderboardName">String Parameter to create LeaderBoard name in which Score saved</param>
    public static void saveHighScore(int scoreToSubmit, string leaderboardName)
    {
        print(scoreToSubmit+" dfsfsdf");
        // Stores the score with an empty player name.
        saveHighScore(scoreToSubmit, string.Empty, leaderboardName);
    }

    /// <summary>
    /// Used for save high score in PlayerPrefs.
    /// </summary>
    /// <param name="scoreToSubmit">Integer Parameter to save </param>
    /// <param name="playerNameToSubmit">String Paramter : To save Players name</param>
    /// <param name="leaderboardName">String Parameter to create LeaderBoard name in which Score saved</param>
    public static void saveHighScore(int scoreToSubmit, string playerNameToSubmit, string leaderboardName)
    {
        if (leaderboardName == string.Empty)
        {
            print("Enter LeaderBoard Name.");
            return;
        }
        // A missing board is not an error: GetInt then returns 0, so the list holds only the new
        // entry and the board is created when it is written back.
        if(!PlayerPrefs.HasKey("TotalPlayer"+leaderboardName))
        {
            print("leaderboard not found\nnew leaderboard created with name : " + leaderboardName);
        }
        myInts = new List<int>();
        myStrs = new List<string>();
        myInts.Clear();
        myStrs.Clear();

        // The new entry goes in at index 0, and the stored entries follow it in rank order.
        myInts.Add(scoreToSubmit);
        myStrs.Add(playerNameToSubmit);

       

        score = new SubmitScore();
        int totalRecords = PlayerPrefs.GetInt("TotalPlayer" + leaderboardName);
        if (totalRecords != 0)
        {
            for (i = 0; i < totalRecords; i++)
            {
                myStrs.Add(PlayerPrefs.GetString("PlayerName" + leaderboardName + (i + 1).ToString()));
                myInts.Add(PlayerPrefs.GetInt("PlayerScore" + leaderboardName + (i + 1).ToString()));
            }
        }
        for (i = 0; i < myInts.Count; i++)
        {
            score.SetData(myStrs[i], myInts[i]);
        }
        stringToShow1 = string.Empty;
        stringToShow2 = string.Empty;
        playerData = score.GetEventsList();
        // The comparer orders ascending, so Reverse is needed for highest first; scores 40, 90 and
        // 10 sort to 10, 40, 90 and end as 90, 40, 10.
        var comparer = new PlayerData.PlayerComparerByScore();
        playerData.Sort(comparer);
        playerData.Reverse();
        // cnt is the smaller of the entry count and MaxRecords; five stored plus one new with
        // MaxRecords 5 gives 5, so the lowest of the six is not written back.
        if (playerData.Count < MaxRecords)
        {
            cnt = playerData.Count;
        }
        else
        {
            cnt = MaxRecords;
        }


        for (i = 0; i < cnt; i++)
        {
            // The names string carries a rank prefix such as "1.  ", while the scores string holds
            // bare numbers in the same order.
            stringToShow1 = stringToShow1 + (i + 1) + ".  " + playerData[i].Name + "\n";
            stringToShow2 = stringToShow2 + playerData[i].Score + "\n";


            PlayerPrefs.SetString("PlayerName" + leaderboardName + (i + 1).ToString(), playerData[i].Name);
            PlayerPrefs.SetInt("PlayerScore" + leaderboardName + (i + 1).ToString(), playerData[i].Score);
           
            // The count and Save are written on every pass; the loop runs at least once, since the
            // new entry is always present, unless MaxRecords is zero or less.
            PlayerPrefs.SetInt("TotalPlayer" + leaderboardName, cnt);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Displays HighScore and playername.
    /// </summary>
    /// <param name="leaderboardName">Name of LeaderBoard</param>
    /// <returns>Returns String Array {Players name,Players Score}</returns>
    public static string[] displayHighScore(string leaderboardName)
    {
        if (leaderboardName == string.Empty)
        {
            print("Enter LeaderBoard Name.");
            // Null is returned on an empty name or a missing board, so callers must check before
            // indexing the result.
            return null;
        }
        if(!PlayerPrefs.HasKey("TotalPlayer"+leaderboardName))
        {
            print("leaderboard not found");
            return null;
        }
        myInts = new List<int>();
        myStrs = new List<string>();
        myInts.Clear();
        myStrs.Clear();
        stringToShow1 = string.Empty;
        stringToShow2 = string.Empty;
        int totalRecords = PlayerPrefs.GetInt("TotalPlayer" + leaderboardName);
        if (totalRecords != 0)
        {
            score = new SubmitScore();
            for (i = 0; i < totalRecords; i++)
            {
                myStrs.Add(PlayerPrefs.GetString("PlayerName" + leaderboardName + (i + 1).ToString()));
                myInts.Add(PlayerPrefs.GetInt("PlayerScore" + leaderboardName + (i + 1).ToString()));
                score.SetData(myStrs[i], myInts[i]);
            }

            playerData = score.GetEventsList();
            var comparer = new PlayerData.PlayerComparerByScore();
            playerData.Sort(comparer);
            playerData.Reverse();

            // Unlike saveHighScore, these strings have no rank prefix; myInts.Count equals the
            // number of sorted entries.
            for (i = 0; i < myInts.Count; i++)
            {
                 stringToShow1 = stringToShow1 + playerData[i].Name + "\n";
                 stringToShow2 = stringToShow2 + playerData[i].Score + "\n";
            }
        }
        // Index 0 holds names and index 1 scores, both empty when the stored count is 0.
        string[] scoreString = new string[2];
        scoreString[0] = stringToShow1;
        scoreString[1] = stringToShow2;
        print("score on leaderboard :"+leaderboardName);
        return scoreString;
    }
}

public struct PlayerData
{
    public int Score;
    public string Name;

    public class PlayerComparerByScore : IComparer<PlayerData>
    {
        public int Compare(PlayerData x, PlayerData y)
        {
            // Negative, zero or positive by score difference, giving ascending order: 30 against
            // 50 returns -20.
            return x.Score - y.Score;
        }
    }
}
/// <summary>
/// Collects name and score pairs in insertion order for sorting by HighScoreManager.
/// </summary>
public class SubmitScore
{
    PlayerData playerData;
    List<PlayerData> submitScore = new List<PlayerData>();
    public SubmitScore() { }
    public void SetData(string PlayerName, int PlayerScore)
    {
        // PlayerData is a struct, so Add stores a copy and overwriting this field on the next call
        // does not change earlier entries.
        playerData = new PlayerData();
        playerData.Name = PlayerName;
        playerData.Score = PlayerScore;
        submitScore.Add(playerData);
    }

    /// <summary>
    /// Returns the internal list itself, so the Sort and Reverse calls in HighScoreManager reorder
    /// this object's list.
    /// </summary>
    public List<PlayerData> GetEventsList()
    {
        return submitScore;
    }

}
