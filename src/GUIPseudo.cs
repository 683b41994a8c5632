/*
 * Username prompt that stays up until a name is known. Start polls once per frame until I18n has a
 * current language, then reads the saved username and deactivates the object if one exists.
 * OnEnable and OnDisable copy the object's active state into ApplicationModel.POPUP_MODE, so the
 * flag follows the prompt. A next-scene notification destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GUIPseudo : MonoBehaviour
{

    public Texture2D back;
    public GUIStyle textStyle;
    public GUIStyle textLeftStyle;
    public GUIStyle errorStyle;
    public GUISkin mySkin;

    private bool checkbox = true;

    private bool radiobuttonFRPrevious = true;

    private bool radiobuttonENPrevious = false;

    private bool radiobuttonFR = true;

    private bool radiobuttonEN = false;

    private float soundSlider = 1;
    private float musicSlider = 1;
    private float sensSlider = 0.5f;
    private float onOffSlider = 1.0f;


    private string login = string.Empty;

    private string error = string.Empty;

    private PlayerStats playerStats;

    public virtual void OnDisable()
    {
        ApplicationModel.POPUP_MODE = false;
    }

    public virtual void OnEnable()
    {
        ApplicationModel.POPUP_MODE = true;
    }

    public virtual IEnumerator Start()
    {
        while (true)
        {
            Debug.Log("I18n.currentLang  " + I18n.currentLang);
            yield return null;
            // The check comes after the yield, so at least one frame passes even when the language
            // is already set.
            if (!(I18n.currentLang == string.Empty))
            {
                break;
            }
        }
        this.playerStats = PlayerStats.Grab();
        this.login = this.playerStats.username;
        print("login" + this.login);
        // With no saved name the object stays active; POPUP_MODE is also set here, on top of what
        // OnEnable already did.
        if (this.login != string.Empty)
            this.show(false);
        else
            ApplicationModel.POPUP_MODE = true;
        print("ApplicationModel.POPUP_MODE"+ ApplicationModel.POPUP_MODE);
        Notif.getInstance().Add(this, ApplicationModel.ON_LOAD_NEXT_SCENE);
    }

    /// <summary>
    /// The username prompt. Nothing is drawn until Start has the language and the saved name.
    /// </summary>
    public virtual void OnGUI()
    {
        if (this.playerStats == null)
            return;
        GUI.skin = this.mySkin;
        GUI.BeginGroup(new Rect((Screen.width - this.back.width) * 0.5f, (Screen.height - this.back.height) * 0.5f, this.back.width, this.back.height));
        GUI.DrawTexture(new Rect(0, 0, this.back.width, this.back.height), this.back);
        GUI.BeginGroup(new Rect(180, 115, 950, 640));
        GUI.Label(new Rect(0, 10, 950, 30), I18n.Get("enterUsername"), this.textStyle);
        // TextField returns the edited text on each pass; assigning it back to login is what keeps
        // what the player typed.
        this.login = GUI.TextField(new Rect(200, 150, 400, 40), this.login);
        GUI.Label(new Rect(200, 200, 400, 30), this.error, this.errorStyle);
        if (GUI.Button(new Rect(400, 480, 140, 40), "OK"))
        {
            // An empty name keeps the prompt up with an error; a name is kept and frees the menu.
            if (this.login == string.Empty)
                this.error = I18n.Get("usernameEmpty");
            else
            {
                this.playerStats.username = this.login;
                // Saving after the assignment persists the new name, and show(false) then fires
                // OnDisable, which clears POPUP_MODE.
                PlayerStats.Save();
                this.show(false);
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
    }

    public virtual void OnLoadNextScene(Notification n)
    {
        print("OnLoadNextScene");
        // Destroys the whole GameObject, not just this component.
        UnityEngine.Object.Destroy(gameObject);
    }
    public virtual void show(bool value)
    {
        gameObject.SetActive(value);
    }
}
