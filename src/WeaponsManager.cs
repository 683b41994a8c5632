/// <summary>
/// Routes input to the weapons under this object. Held Fire1, or a Notif click-fire event,
/// broadcasts Fire to this object and its children, and releasing Fire1 broadcasts FireStop. Keys 1
/// to 3 call SelectWeapon, which activates the child at that index and deactivates all others.
/// </summary>
[System.Serializable]
public class WeaponsManager : UnityEngine.MonoBehaviour {
    public virtual void Start() {
        SelectWeapon(0);
        Notif.getInstance().Add(this, ApplicationModel.ON_CLICK_FIRE);
    }
    public virtual void OnClickFire(Notification n) {
        this.BroadcastMessage("Fire");
    }
    public virtual void Update() {
        if (UnityEngine.Input.GetButton("Fire1")) {
            this.BroadcastMessage("Fire");
        }
        if (UnityEngine.Input.GetButtonUp("Fire1")) {
            this.BroadcastMessage("FireStop");
        }
        if (UnityEngine.Input.GetKeyDown("1")) {
            SelectWeapon(0);
        } else {
            if (UnityEngine.Input.GetKeyDown("2")) {
                SelectWeapon(1);
            } else {
                if (UnityEngine.Input.GetKeyDown("3")) {
                    SelectWeapon(2);
                }
            }
        }
    }
    /// <summary>
    /// An index at or beyond childCount leaves every weapon deactivated; Start selects index 0.
    /// </summary>
    public virtual void SelectWeapon(int index) {
        int i;
        i = 0;
        while (i < this.transform.childCount) {
            if (i == index) {
                this.transform.GetChild(i).gameObject.SetActive(true);
            } else {
                this.transform.GetChild(i).gameObject.SetActive(false);
            }
            i++;
        }
    }
}
