using System;
using System.Collections;
using System.Threading;
using UnityEngine;
using Xunit;

public class ScoreTests : SceneTest
{
    /// <summary>Runs frames a little apart until the server's answer is in (5 s at most).</summary>
    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 250 && !done(); i++) { Frames(); Thread.Sleep(20); }
        Assert.True(done());
    }

    /// <summary>Runs one of HighScore's coroutines to its end.</summary>
    static void Run(IEnumerator request)
    {
        request.MoveNext();
        WWW www = (WWW)request.Current;
        Until(() => www.isDone);
        request.MoveNext();
    }

    // The menu's scores button opens the users' table, fetched from the server on opening,
    // in columns; OK closes it.
    [Fact]
    public void TheScoresButtonShowsTheUsersPostedToTheServer()
    {
        using (ScoreServer server = ScoreServer.Start())
        {
            HighScore.url = server.Url;
            GUIUserScores scores = Add<GUIUserScores>("MenuUserHighScore");
            scores.back = Tex(1024, 768);
            scores.skin = new GUISkin();
            StartHighScoreButton button = Add<StartHighScoreButton>();
            Until(() => HighScore.output != string.Empty);
            Assert.False(Shows("OK"));
            Run(HighScore.PostUser("Ann", 12, 3, 150));
            Run(HighScore.PostUser("Bob", 30, 9, 400));

            button.SendMessage("OnMouseDown");
            Until(() => Shows("Bob\nAnn"));
            Assert.True(Shows("1\n2"));
            Assert.True(Drawn("Bob\nAnn").rect.x < Drawn("30\n12").rect.x);
            Assert.True(Drawn("9\n3").rect.x < Drawn("400\n150").rect.x);
            ClickOn("OK");
            Frames();
            Assert.False(Shows("Bob\nAnn"));
        }
    }

    // The game's end posts the game's figures and the user's totals, and shows the level's
    // table as the server answers it, with the game just played, never the last table fetched.
    [Fact]
    public void TheLevelEndPostsTheGameAndShowsTheLevelsTable()
    {
        using (ScoreServer server = ScoreServer.Start())
        {
            HighScore.url = server.Url;
            Run(HighScore.PostScores("Bob", 20, 5, 300, 1));
            PlayerStats.instance.username = "Ann";
            PlayerStats.instance.totalKills = 40;
            PlayerStats.instance.totalHeadshots = 11;
            PlayerStats.instance.totalPoints = 500;
            ApplicationModel.CURRENT_LEVEL_GAME_ID = 1;
            ApplicationModel.PLAYER_KILLS_COUNT = 7;
            ApplicationModel.PLAYER_HEADSHOTS_COUNT = 2;
            ApplicationModel.PLAYER_POINTS = 90;
            GUILevelEnd end = Add<GUILevelEnd>();
            end.textureReward = end.textureScores = Tex(1024, 768);
            end.skin = new GUISkin();
            Frames();
            Assert.False(Shows(I18n.Get("btExitToMenu")));

            HighScore.output = "1|Zed|1|1|1";
            Notif.getInstance().Dispatch(this, ApplicationModel.ON_GAME_END, true);
            Frames();
            Assert.False(Shows("Zed"));
            Until(() => Shows("Bob\nAnn"));
            Assert.True(Shows("20\n7"));
            Assert.True(Shows("300\n90"));
            Assert.True(Shows(I18n.Get("btExitToMenu")));
            Run(HighScore.GetUsers());
            Assert.Equal("1|Ann|40|11|500", HighScore.output);
        }
    }

    // A level's table is fetched once the posts started before it are answered, so it holds them.
    [Fact]
    public void TheScoresFetchWaitsForThePostsStartedBeforeIt()
    {
        using (ScoreServer server = ScoreServer.Start())
        {
            HighScore.url = server.Url;
            IEnumerator fetch;
            // The server answers nothing while it is locked: the post is still on its way.
            lock (server)
            {
                HighScore.PostScores("Ann", 7, 2, 90, 1).MoveNext();
                fetch = HighScore.GetScores(1);
                fetch.MoveNext();
                Assert.NotEqual(server.Url + "scores?level=1", ((WWW)fetch.Current).url);
            }
            do Until(() => ((WWW)fetch.Current).isDone);
            while (fetch.MoveNext());
            Assert.Equal("1|Ann|7|2|90", HighScore.output);
        }
    }
}
