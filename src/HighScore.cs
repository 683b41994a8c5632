using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Talks to the score server. The tables it fetches go into output as the server sends them:
/// columns separated by '|' (rank, username, kills, headshots, points), each column's rows
/// separated by new lines. A fetch clears output when it starts.
/// </summary>
[System.Serializable]
public class HighScore
{
    public static string output = string.Empty;

    /// <summary>The score server's address, ending with '/'.</summary>
    public static string url = "http://localhost:8080/";

    /// <summary>The posts started, that a scores table waits for until they are answered.</summary>
    private static List<WWW> posts = new List<WWW>();

    /// <summary>
    /// Posts one game's figures for a level.
    /// </summary>
    public static IEnumerator PostScores(string username, int kills, int headshots, int points, int levelId)
    {
        WWWForm form = Figures(username, kills, headshots, points);
        form.AddField("level", levelId);
        WWW www = new WWW(url + "scores", form);
        posts.Add(www);
        yield return www;
        LogError(www);
    }

    /// <summary>
    /// Posts a player's lifetime totals.
    /// </summary>
    public static IEnumerator PostUser(string username, int totalKills, int totalHeadshots, int totalPoints)
    {
        WWWForm form = Figures(username, totalKills, totalHeadshots, totalPoints);
        WWW www = new WWW(url + "users", form);
        posts.Add(www);
        yield return www;
        LogError(www);
    }

    /// <summary>
    /// Fetches a level's scores table into output, once the posts started before it are answered.
    /// </summary>
    public static IEnumerator GetScores(int levelId)
    {
        output = string.Empty;
        posts.RemoveAll(post => post.isDone);
        foreach (WWW post in posts.ToArray())
            yield return post;
        WWW www = new WWW(url + "scores?level=" + levelId);
        yield return www;
        if (!LogError(www))
            output = www.text;
    }

    /// <summary>
    /// Fetches the players' table into output.
    /// </summary>
    public static IEnumerator GetUsers()
    {
        output = string.Empty;
        WWW www = new WWW(url + "users");
        yield return www;
        if (!LogError(www))
            output = www.text;
    }

    /// <summary>
    /// The form both posts share: a player's name and figures.
    /// </summary>
    private static WWWForm Figures(string username, int kills, int headshots, int points)
    {
        WWWForm form = new WWWForm();
        form.AddField("username", username);
        form.AddField("kills", kills);
        form.AddField("headshots", headshots);
        form.AddField("points", points);
        return form;
    }

    /// <summary>
    /// Logs the request's error, if any, and tells whether there was one.
    /// </summary>
    private static bool LogError(WWW www)
    {
        if (string.IsNullOrEmpty(www.error))
            return false;
        Debug.Log("HighScore error: " + www.error);
        return true;
    }
}
