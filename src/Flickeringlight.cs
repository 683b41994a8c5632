[System.Serializable]
public class Flickeringlight : UnityEngine.MonoBehaviour {
    public float scrollSpeed;
    public float flickerIntensity;
    private UnityEngine.Color initialColor;
    private float flicker;
    public Flickeringlight() {
        scrollSpeed = (float)0.1;
        flickerIntensity = (float)0.2;
    }
    public virtual void Start() {
        // The starting tint is kept so each flicker scales from it instead of compounding.
        initialColor = ((UnityEngine.Component)this).renderer.material.GetColor("_TintColor");
    }
    public virtual void Update() {
        float offset;
        float scale;
        // The interlace texture scrolls vertically at scrollSpeed units per second.
        offset = UnityEngine.Time.time * scrollSpeed;
        ((UnityEngine.Component)this).renderer.material.SetTextureOffset("_Interlace", new UnityEngine.Vector2(0, offset));
        // Vertical tiling oscillates between 1.4 and 1.8, with one cycle about every 6.28 s.
        scale = UnityEngine.Mathf.Sin(UnityEngine.Time.time) * (float)0.2;
        ((UnityEngine.Component)this).renderer.material.SetTextureScale("_Interlace", new UnityEngine.Vector2((float)2, scale + (float)1.6));
        // Flicker happens on roughly 30% of frames. Otherwise the previous intensity and tint
        // remain.
        if (!(UnityEngine.Random.value < (float)0.7)) {
            // The multiplier ranges from flickerIntensity to 1 + flickerIntensity, which is 0.2 to
            // 1.2 by default.
            flicker = UnityEngine.Random.value + flickerIntensity;
            ((UnityEngine.Component)this).light.intensity = flicker;
            ((UnityEngine.Component)this).renderer.material.SetColor("_TintColor", new UnityEngine.Color(initialColor.r * flicker, initialColor.g * flicker, initialColor.b * flicker));
        }
    }
    public virtual void Main() {
    }
}
