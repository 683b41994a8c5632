/*
 * Shows a centered global high-score popup whose visibility is the component's own enabled flag.
 * Enabling it sets the shared POPUP_MODE flag and starts the HighScore.GetUsers coroutine, and
 * disabling it clears the flag. Each frame OnGUI reads HighScore.output, splits it on '|' and lays
 * the pieces out as columns in a scroll view. The OK button and the Escape key both hide it
 * through show(false). Start registers for the next-scene notification, and when that arrives the
 * popup destroys its game object.
 */
using UnityEngine;

[System.Serializable]
public class GUIUserScores : MonoBehaviour
{
  public Texture2D back;
  public GUISkin skin;
  private bool paused;
  private Vector2 scrollPosition;

  public virtual void  OnDisable()
  {
    ApplicationModel.POPUP_MODE = false;
  }

  public virtual void  OnEnable()
  {
    ApplicationModel.POPUP_MODE = true;
    StartCoroutine(HighScore.GetUsers());
  }

  public virtual void  Start()
  {
    // Hiding here disables the component, which runs OnDisable and clears the POPUP_MODE flag that
    // OnEnable set when the component first became enabled.
    show(false);
    Notif.getInstance().Add(this, ApplicationModel.ON_LOAD_NEXT_SCENE);
  }

  public virtual void  OnLoadNextScene(Notification n)
{
    print("OnLoadNextScene");
    Destroy(gameObject);
  }

  public virtual void  OnGUI()
  {
    GUI.skin = skin;
    GUI.BeginGroup(new Rect((Screen.width - back.width) * 0.5f, (Screen.height - back.height) * 0.5f, back.width, back.height));

    // The background.
    GUI.DrawTexture(new Rect(0, 0, back.width, back.height), back);

    GUI.BeginGroup(new Rect(180, 115, 950, 640));

    GUI.Label(new Rect(0, 0, 950, 25), I18n.Get("globalScores"));
    GUI.Label(new Rect(15, 40, 950, 25), "P    username                             \t               kills     headshots     points", skin.GetStyle("TextLeft"));

    string whole_text = HighScore.output;
    // Each '|'-separated piece becomes one column; "|"[0] picks the char overload of Split.
    string[] lines = whole_text.Split("|"[0]);
    int i_sum = 0;
    int n = 0;
    // Column n starts at the sum of the first n widths, so the third column begins at 45 + 350 =
    // 395.
    int[] width = {45, 350, 130, 130, 130, 70, 70, 50};

    this.scrollPosition = GUI.BeginScrollView(new Rect(15, 65, 930, 430), this.scrollPosition, new Rect(0, 0, 900, 760));
    GUIStyle customAlignStyle = null;
    foreach (string s in lines)
    {
      // The first two columns (rank and username) are left-aligned and the numeric columns are
      // right-aligned.
      if (n < 2) customAlignStyle = skin.GetStyle("TextLeft"); else customAlignStyle = skin.GetStyle("TextRight");
      GUI.Label(new Rect(i_sum, 0, 200, 760), s, customAlignStyle);
      i_sum += width[ n ];
      n++;
    }
    GUI.EndScrollView();

    if (GUI.Button(new Rect(400, 480, 140, 40), "OK"))
    {
      show(false);
    }
    GUI.EndGroup();
  
    GUI.EndGroup();
   
  }

  public virtual void  Update()
  {
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      show(false);
    }
  }

  public virtual void  show(bool value)
  {
    paused = value;
    // Changing enabled triggers OnEnable or OnDisable, which toggle POPUP_MODE and, on show,
    // refetch the scores.
    enabled = value;
  }
}
