/*
 * On-screen debug text. Start offsets it from its anchor by half the screen toward the top-left,
 * stopping 40 px short of each edge. Update blanks it every frame, so a SaySomething message lasts
 * only until this component's next Update.
 */
using System;
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(GUIText))]
public class GUITextDebug : MonoBehaviour
{
    private GUIText guiTexte = null;

    public virtual void Start()
    {
        this.guiTexte = (GUIText)this.GetComponent(typeof(GUIText));
        this.guiTexte.text = "GUI Text Debugger";
        Vector2 offset = this.guiTexte.pixelOffset;
        offset.x = -(Screen.width * 0.5f) + 40;
        this.guiTexte.pixelOffset = offset;
        offset = this.guiTexte.pixelOffset;
        offset.y = (Screen.height * 0.5f) - 40;
        this.guiTexte.pixelOffset = offset;
    }

    public virtual void Update()
    {
        this.guiTexte.text = string.Empty;
    }

    public virtual void SaySomething(string t)
    {
        this.guiTexte.text = string.Empty;
        // The message is followed directly by Time.time, with no separator.
        this.guiTexte.text += "\n " + t + Time.time;
    }
}
