/*
 * Picks one of its textures at random on start and sets it as the renderer's main texture, then
 * reapplies that same pick whenever the player access level notification arrives.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureSwitcher : MonoBehaviour
{
    public Texture2D[] textures;

    private int textureSelected;

    public virtual void Start()
    {
        // With no textures the index stays 0 and SetTexture does nothing.
        if (textures.Length > 0) textureSelected = UnityEngine.Random.Range(0, textures.Length);
        SetTexture();
        Notif.getInstance().Add(this, ApplicationModel.ON_PLAYER_ACCESS_LEVEL);
    }

    public virtual void OnPlayerAccessLevel(Notification n)
    {
        SetTexture();
    }

    public virtual void SetTexture()
    {
        print("SWITCH TEXTURE " + textureSelected);
        if (textures.Length > 0) this.transform.renderer.material.SetTexture("_MainTex", textures[textureSelected]);
    }
}
