/// <summary>
/// Animates a glowing surface each frame. The _Interlace texture scrolls vertically with time while
/// its vertical scale swings between 1.4 and 1.8 on a sine wave. On roughly three frames in ten,
/// the light intensity and the material tint jump to a random level.
/// </summary>
[System.Serializable]
public class Flickeringlight : UnityEngine.MonoBehaviour {
    public float scrollSpeed;
    public float flickerIntensity;
    private UnityEngine.Color initialColor;
    private float flicker;
    public Flickeringlight() {
        scrollSpeed = 0.1f;
        flickerIntensity = 0.2f;
    }
    public virtual void Start() {
        // The tint read once here is the base that every flicker multiplies, so flickers never
        // compound.
        initialColor = this.renderer.material.GetColor("_TintColor");
    }
    public virtual void Update() {
        float offset;
        float scale;
        offset = UnityEngine.Time.time * scrollSpeed;
        this.renderer.material.SetTextureOffset("_Interlace", new UnityEngine.Vector2(0, offset));
        scale = UnityEngine.Mathf.Sin(UnityEngine.Time.time) * 0.2f;
        this.renderer.material.SetTextureScale("_Interlace", new UnityEngine.Vector2(2f, scale + 1.6f));
        if (!(UnityEngine.Random.value < 0.7f)) {
            // This lies between flickerIntensity and flickerIntensity + 1, so 0.2 to 1.2 by
            // default.
            flicker = UnityEngine.Random.value + flickerIntensity;
            this.light.intensity = flicker;
            this.renderer.material.SetColor("_TintColor", new UnityEngine.Color(initialColor.r * flicker, initialColor.g * flicker, initialColor.b * flicker));
        }
    }
}
