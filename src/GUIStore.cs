/*
 * In-game store for bonuses and weapons. Start wires the native alert callback, initialises the
 * item models and hides the object. show toggles the GameObject, and OnEnable/OnDisable keep
 * POPUP_MODE in step. OnGUI draws a scroll view whose rows each have a Buy button that calls buy.
 * buy stores the pending item and raises an alert, and alertButtonClickedEvent reads that item
 * when a button is pressed. Update adds touch scrolling with a decaying flick.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GUIStore : MonoBehaviour
{

    public Texture2D back;

    public GUIStyle buttonStyle;

    public GUIStyle arrowStyle;

    public GUIStyle textStyle;

    public GUIStyle priceStyle;

    public GUIStyle sliderStyle;

    public GUIStyle sliderButtonStyle;

    public Font font;
    public GUISkin scollView;
    public FXInterface sound;
    private float sensibility;

    private float langPosX;

    private bool isLangEnglish = true;

    private PlayerStats playerStats;

    private Vector2 scrollPosition = Vector2.zero;

    /// <summary>
    /// Row index under the current touch, or -1 when no tap is in progress; a move or a touch count
    /// other than one clears it.
    /// </summary>
    private int selected = -1;

    private float scrollVelocity;

    private float timeTouchPhaseEnded;

    /// <summary>
    /// Seconds over which a flick's velocity decays to zero.
    /// </summary>
    private float inertiaDuration = 2.5f;

    /// <summary>
    /// Pending purchase: buy writes both fields and alertButtonClickedEvent reads them, so the
    /// latest buy call decides what a later alert button buys.
    /// </summary>
    private string TO_PURCHASE;
    private int TO_PURCHASE_PRICE;

    public virtual void OnDisable()
    {
        ApplicationModel.POPUP_MODE = false;
    }

    public virtual void OnEnable()
    {
        Debug.Log("GUI Store OnEnable");
        ApplicationModel.POPUP_MODE = true;
        IABAndroid.init(ApplicationModel.ANDROID_MARKET_KEY);
        IABAndroid.startCheckBillingAvailableRequest();
        this.playerStats = PlayerStats.Grab();
        this.sensibility = this.playerStats.joystickSensibility;
    }

    public virtual void Start()
    {
        Debug.Log("GUI Store Start");
        IABAndroid.init(ApplicationModel.ANDROID_MARKET_KEY);
        IABAndroid.startCheckBillingAvailableRequest();
        EtceteraAndroidManager.alertButtonClickedEvent += this.alertButtonClickedEvent;
        WeaponModel.init();
        LevelModel.init();
        BonusModel.init();
        // Hiding deactivates the GameObject, which runs OnDisable and clears POPUP_MODE.
        this.show(false);
        Notif.getInstance().Add(this, ApplicationModel.ON_LOAD_NEXT_SCENE);
    }

    public virtual void OnLoadNextScene(Notification n)
    {
        print("OnLoadNextScene");
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void OnDestroy()
    {
        // A removed store no longer answers the alerts, so a purchase is charged once.
        EtceteraAndroidManager.alertButtonClickedEvent -= this.alertButtonClickedEvent;
    }

    private int TouchToRowIndex(Vector2 touchPos)
    {
        // Touch positions count from the bottom of the screen, so subtracting from Screen.height
        // makes y count from the top before the scroll offset is added. Example: height 720, touch
        // y 620 and scroll 50 give (100 + 50) / 20 = row 7. Results are capped at 20.
        float py = Screen.height - touchPos.y;
        py += this.scrollPosition.y;
        int rowIndex = (int)(py / 20);
        rowIndex = Mathf.Min(rowIndex, 20);
        return rowIndex;
    }

    public virtual void Update()
    {
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
            this.show(false);
        if (UnityEngine.Input.touchCount != 1)
        {
            this.selected = -1;
            if (this.scrollVelocity != 0)
            {
                // Mathf.Lerp clamps t to 0..1, so a 400 px/s flick gives 200 px/s after 1.25 s and
                // nothing after 2.5 s. The stored velocity is zeroed only once t reaches
                // inertiaDuration, which is 6.25 s after release.
                float t = (Time.time - this.timeTouchPhaseEnded) / this.inertiaDuration;
                float frameVelocity = Mathf.Lerp(this.scrollVelocity, 0, t);
                this.scrollPosition.y += frameVelocity * Time.deltaTime; //Velocity is in pixel per second
                if (t >= this.inertiaDuration)
                {
                    this.scrollVelocity = 0;
                }
            }
            return;
        }
        Touch touch = UnityEngine.Input.touches[0];
        if (touch.phase == TouchPhase.Began)
        {
            this.selected = this.TouchToRowIndex(touch.position);
            this.scrollVelocity = 0;
        }
        else if (touch.phase == TouchPhase.Canceled)
            this.selected = -1;
        else if (touch.phase == TouchPhase.Moved)
        {
            this.selected = -1;
            // Dragging scrolls by ten times the finger's movement and turns the touch into a
            // scroll rather than a tap.
            this.scrollPosition.y += touch.deltaPosition.y * 10;
        }
        else if (touch.phase == TouchPhase.Ended)
        {
            // selected is still set only if the touch never moved, so this branch is a tap.
            if (this.selected > -1)
                Debug.Log("Player selected row " + this.selected);
            else
            {
                // Only a last-frame movement of at least 10 px starts inertia: 15 px over 0.016 s
                // gives 937.5 px/s. The end time is recorded either way and is the starting point
                // of the decay.
                if (Mathf.Abs(touch.deltaPosition.y) >= 10)
                    this.scrollVelocity = touch.deltaPosition.y / touch.deltaTime;
                this.timeTouchPhaseEnded = Time.time;
            }
        }
    }

    public virtual void OnGUI()
    {
        GUI.BeginGroup(new Rect((Screen.width - this.back.width) * 0.5f, (Screen.height - this.back.height) * 0.5f + 20, this.back.width, this.back.height));
        GUI.DrawTexture(new Rect(0, 0, this.back.width, this.back.height), this.back);

        GUI.BeginGroup(new Rect(185, 120, 1200, 780));

        GUI.Label(new Rect(440, 0, 80, 30), "ITEMS", this.priceStyle);
        GUI.Label(new Rect(0, 493, 250, 30), I18n.Get("myPoints") + PlayerStats.instance.getRealTotalPoints(), this.priceStyle);

        // The skin is switched after the two labels, so it styles the scroll view and the buttons
        // below it but not those labels.
        GUI.skin = this.scollView;

        int offsetBonus = 180;
        int nbBonus = 6;
        int offsetBonusIndex = 0;
        int nbWeapons = 10;
        int offsetWeaponIndex = 2;
        int offsetWeapon = 150;
        // The content height covers both lists: 10 * 150 + 6 * 180 = 2580 px.
        this.scrollPosition = GUI.BeginScrollView(new Rect(0, 25, 940, 450), this.scrollPosition, new Rect(0, 0, 900, offsetWeapon * nbWeapons + nbBonus * offsetBonus));

        for (int j = 0; j < nbBonus; j++)
            this.CreateBonusItem(j + offsetBonusIndex, 0, j * offsetBonus, offsetBonus - 5);

        // Weapon rows start below the bonus rows at 6 * 180 = 1080 and use weapon ids 2 to 11.
        // Each row is 5 px shorter than its slot to leave a gap.
        for (int j = 0; j < nbWeapons; j++)
            this.CreateItem(j + offsetWeaponIndex, 0, j * offsetWeapon + offsetBonus * nbBonus, offsetWeapon - 5);

        GUI.EndScrollView();


        if (GUI.Button(new Rect(500, 480, 390, 40), I18n.Get("tapjoyOffers")))
            TapjoyPlugin.ShowOffers();

        if (GUI.Button(new Rect(350, 480, 140, 40), "OK"))
        {
            this.sound.PlayButton1();
            this.show(false);
        }

        GUI.EndGroup();

        GUI.EndGroup();
    }

    public virtual void CreateBonusItem(int id, float posX, float posY, float height)
    {
        GUI.BeginGroup(new Rect(posX, posY, 920, height));
        GUI.Box(new Rect(0, 0, 920, height), I18n.Get(BonusModel.BONUS_NAMES[id]));
        // The thumbnail is loaded through Resources on every GUI pass, for every row.
        var texture = Resources.Load("bonus/" + BonusModel.BONUS_THUMBS[id]) as Texture;
        GUI.DrawTexture(new Rect(10, 30, texture.width, texture.height), texture);

        GUI.Label(new Rect(300, 30, 400, 110), I18n.Get(BonusModel.BONUS_DETAILS[id]), this.textStyle);

        // A locked item shows a money price and a points price, and its Buy button passes the
        // market id and the points cost to buy.
        if (!PlayerStats.instance.unlockedBonus[id])
        {
            GUI.Label(new Rect(715, 20, 180, 110), (I18n.Get("price") + " : " + BonusModel.BONUS_PRICE[id] + ".00$"), this.priceStyle);
            GUI.Label(new Rect(685, 40, 210, 110), I18n.Get("or") + " : " + BonusModel.BONUS_POINTS[id] + " POINTS", this.priceStyle);
            if (GUI.Button(new Rect(760, 60, 140, 40), I18n.Get("btBuy")))
            {
                this.buy(BonusModel.BONUS_MARKET_ID[id], BonusModel.BONUS_POINTS[id]);
            }
        }
        else
            GUI.Label(new Rect(715, 32, 180, 110), I18n.Get("youGotIt"), this.priceStyle);

        GUI.EndGroup();
    }

    public virtual void CreateLevelItem(int id, float posX, float posY, float height)
    {
        GUI.BeginGroup(new Rect(posX, posY, 920, height));
        GUI.Box(new Rect(0, 0, 920, height), I18n.Get(LevelModel.LEVELS_NAMES[id]));
        var texture = Resources.Load("levels/" + LevelModel.LEVELS_THUMBS[id]) as Texture;
        GUI.DrawTexture(new Rect(10, 30, texture.width, texture.height), texture);

        GUI.Label(new Rect(300, 30, 400, 110), I18n.Get(LevelModel.LEVELS_DETAILS[id]), this.textStyle);

        if (!PlayerStats.instance.unlockedLevels[id])
        {
            GUI.Label(new Rect(715, 20, 180, 110), (I18n.Get("price") + " : " + LevelModel.LEVELS_PRICE[id] + ".00$"), this.priceStyle);
            GUI.Label(new Rect(685, 40, 210, 110), I18n.Get("or") + " " + LevelModel.LEVELS_POINTS[id] + " POINTS", this.priceStyle);
            if (GUI.Button(new Rect(760, 60, 140, 40), I18n.Get("btBuy")))
            {
                this.buy(LevelModel.LEVELS_MARKET_ID[id], LevelModel.LEVELS_POINTS[id]);
            }
        }
        else
            GUI.Label(new Rect(715, 32, 180, 110), I18n.Get("youGotIt"), this.priceStyle);

        GUI.EndGroup();
    }

    public virtual void CreateItem(int id, float posX, float posY, float height)
    {
        GUI.BeginGroup(new Rect(posX, posY, 920, height));
        GUI.Box(new Rect(0, 0, 920, height), WeaponModel.WEAPONS_NAMES[id]);
        var texture = Resources.Load("weapons/" + WeaponModel.WEAPONS_THUMBS[id]) as Texture;
        // Weapon thumbnails are drawn at 70% size, 20 px to the left of the row.
        GUI.DrawTexture(new Rect(-20, 40, texture.width * 0.7f, texture.height * 0.7f), texture);

        GUI.Label(new Rect(300, 40, 400, 110), I18n.Get(WeaponModel.WEAPONS_DETAILS[id]), this.textStyle);

        if (!PlayerStats.instance.unlockedWeapons[id])
        {
            GUI.Label(new Rect(715, 20, 180, 110), (I18n.Get("price") + " : " + WeaponModel.WEAPONS_PRICE[id] + ".00$"), this.priceStyle);
            GUI.Label(new Rect(685, 40, 210, 110), I18n.Get("or") + " " + WeaponModel.WEAPONS_POINTS[id] + " POINTS", this.priceStyle);
            if (GUI.Button(new Rect(760, 60, 140, 40), I18n.Get("btBuy")))
            {
                this.buy(WeaponModel.WEAPONS_MARKET_ID[id], WeaponModel.WEAPONS_POINTS[id]);
            }
        }
        else
            GUI.Label(new Rect(715, 20, 180, 110), I18n.Get("youGotIt"), this.priceStyle);

        GUI.EndGroup();
    }

    public virtual void alertButtonClickedEvent(string positiveButton)
    {
        Debug.Log("alertButtonClickedEvent: " + positiveButton);
        // The branch is chosen by comparing the pressed button's text with the same localized
        // labels that buy put on the alert, so those labels must differ from one another. Both
        // money labels start a market purchase of the pending item.
        if (positiveButton == I18n.Get("btBuyWithMoney2") || positiveButton == I18n.Get("btBuyWithMoney"))
        {
            IABAndroid.purchaseProduct(this.TO_PURCHASE);
        }
        else if (positiveButton == I18n.Get("btBuyCancel"))
            EtceteraAndroid.showToast("Cancelled", true);
        else if (positiveButton == I18n.Get("btBuyWithPoints"))
        {
            var playerStats = PlayerStats.instance;
            playerStats.UnlockItemByStoreId(this.TO_PURCHASE);
            // The price is taken from totalPoints, and any shortfall is spent as Tapjoy points
            // with totalPoints set to 0. Example: 300 points and a 500 price give -200, so 200
            // Tapjoy points are spent.
            playerStats.totalPoints = playerStats.totalPoints - this.TO_PURCHASE_PRICE;
            if (playerStats.totalPoints < 0)
            {
                TapjoyPlugin.SpendTapPoints(-playerStats.totalPoints);

                playerStats.totalPoints = 0;
            }
            PlayerStats.Save();
            EtceteraAndroid.showToast(I18n.Get("buyThankyou"), true);
        }
    }

    public virtual void buy(string value, int price)
    {
        this.TO_PURCHASE = value;
        this.TO_PURCHASE_PRICE = price;
        // The points option is offered only when the real total covers the price; otherwise the
        // alert offers money or cancel.
        int currentTotalPoints = PlayerStats.instance.getRealTotalPoints();
        if (currentTotalPoints >= price)
        {
            EtceteraAndroid.showAlert(I18n.Get("buyItem"), I18n.Get("buyYouHave") + currentTotalPoints + I18n.Get("buyUsethem"), I18n.Get("btBuyWithPoints"), I18n.Get("btBuyWithMoney"));
        }
        else
            EtceteraAndroid.showAlert(I18n.Get("buyItem"), I18n.Get("buyNotenoughpoints"), I18n.Get("btBuyWithMoney2"), I18n.Get("btBuyCancel"));
        this.sound.PlayButton1();
    }

    public virtual void show(bool value)
    {
        // Activating or deactivating the GameObject triggers OnEnable or OnDisable, which set
        // POPUP_MODE.
        this.sound.PlayButton2();
        this.gameObject.SetActive(value);
        Debug.Log("GUI Store Show");
    }
}
