/*
 * Returns display text for a key from one of two in-memory tables, English or French, chosen by
 * currentLang on every call. The static constructor runs Load once, on first use; Load reads
 * langPref from PlayerStats.Grab() and passes it to SetLang. SetLang can change the language at
 * any later time. Text already fetched does not change, so callers must call Get again after a
 * switch.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts in English and French. currentLang is empty until the texts are loaded; they
/// load with the player's stats (PlayerStats.langPref, English when none is saved), on the first
/// use of either class. A key with no text comes back as it is.
/// </summary>
[System.Serializable]
public class I18n
{
    /// <summary>
    /// FR is the only value Get compares against; any other string, EN included, selects English.
    /// </summary>
    public const string FR = "fr";
    public const string EN = "en";

    /// <summary>
    /// Written only by SetLang; any value other than FR, including the initial one, makes Get use
    /// English.
    /// </summary>
    public static string currentLang = string.Empty;

    // friendA, canard and nounours stand for people's names, which are not given: they have no
    // text.
    private static Dictionary<string, string> english = new Dictionary<string, string>
    {
        { "btBack", "Back" },
        { "btBuy", "Buy" },
        { "btBuyCancel", "Cancel" },
        { "btBuyWithMoney", "Pay with money" },
        { "btBuyWithMoney2", "Buy with money" },
        { "btBuyWithPoints", "Use my points" },
        { "btEndTheGame", "End the game" },
        { "btExitTheGame", "Quit the game" },
        { "btExitToMenu", "Back to menu" },
        { "btHelp", "Help" },
        { "btNext", "Next" },
        { "btPlay", "Play" },
        { "btRestart", "Restart" },
        { "btResume", "Resume" },
        { "buy", "Buy" },
        { "buyItem", "Buy this item" },
        { "buyNotenoughpoints", "You do not have enough points. Buy it with money?" },
        { "buyThankyou", "Thank you, the item is yours!" },
        { "buyUsethem", " points. Use them to buy this item?" },
        { "buyYouHave", "You have " },
        { "currentGoal", "Goal: " },
        { "globalScores", "Global scores" },
        { "killsAnd", "kills and" },
        { "loading", "Loading..." },
        { "myPoints", "My points: " },
        { "nowGradded", "Your new grade:" },
        { "or", "or" },
        { "price", "Price" },
        { "rateBt", "Rate" },
        { "rateDesc", "Do you like the game? Please give it a rating." },
        { "rateTitle", "Rate the game" },
        { "tapjoyOffers", "Earn free points" },
        { "tipFindWeapon", "Look for better weapons!" },
        { "tipRun", "Keep moving, zombies are slow!" },
        { "with", "with" },
        { "youGotIt", "You own it" },
        { "youWon", "you won" },

        { "enterUsername", "Enter your username" },
        { "usernameEmpty", "Please enter a username." },
        { "options", "Options" },
        { "optSound", "Sound" },
        { "optMusic", "Music" },
        { "optSensitivity", "Joystick sensitivity" },
        { "optGyroscope", "Use the gyroscope" },
        { "optLanguage", "Language" },
        { "optUsername", "Username" },

        { "goal0", "kill 10 zombies in one game" },
        { "goal1", "kill 25 zombies in one game" },
        { "goal2", "kill 50 zombies in one game" },
        { "goal3", "kill 75 zombies in one game" },
        { "goal4", "kill 100 zombies in one game" },
        { "goalDone", "every goal is reached, keep hunting!" },
        { "goalReached", "Goal reached: " },
        { "goalFailed", "Goal missed: " },
        { "grade0", "Rookie" },
        { "grade1", "Survivor" },
        { "grade2", "Hunter" },
        { "grade3", "Slayer" },
        { "grade4", "Exterminator" },
        { "grade5", "Legend" },
        { "reward0", "You made it through your first fight. Now aim for the head." },
        { "reward1", "You know how to stay alive. The horde is growing." },
        { "reward2", "The zombies are starting to fear you." },
        { "reward3", "Few can clear a street like you do." },
        { "reward4", "The city owes you its last survivors." },
        { "reward5", "Nothing is left to prove." },

        { "level1Details", "The city centre at night. Zombies wait in every street." },

        { "weapon0Details", "Steady fire, a good all-round weapon." },
        { "weapon1Details", "Short range, big spread, heavy damage." },
        { "weapon2Details", "One rocket, one explosion, many zombies." },
        { "weapon3Details", "Small and very fast." },
        { "weapon4Details", "Precise and fast, for any distance." },
        { "weapon5Details", "Slow to fire, deadly at long range." },
        { "weapon6Details", "Two barrels, twice the damage." },
        { "weapon7Details", "Never stops firing." },
        { "weapon8Details", "Throws grenades over obstacles." },
        { "weapon9Details", "Burns everything close by." },
        { "weapon10Details", "Silent and deadly." },
        { "weapon11Details", "Goes through several zombies at once." },

        { "bonusAlcohol", "More alcohol" },
        { "bonusAlcoholDetails", "Start each game with more bottles." },
        { "bonusDrug", "More pills" },
        { "bonusDrugDetails", "Start each game with more pills." },
        { "bonusSlow", "More slow motion" },
        { "bonusSlowDetails", "Slow time down more often." },
        { "bonusHealth", "Tougher skin" },
        { "bonusHealthDetails", "Zombie hits hurt less." },
        { "bonusAmmo", "Bigger clips" },
        { "bonusAmmoDetails", "Reload less often." },
        { "bonusPoints", "Double points" },
        { "bonusPointsDetails", "Each kill gives twice the points." },
    };

    /// <summary>
    /// Has exactly the keys of english, so switching language never changes which keys resolve.
    /// Some texts keep a leading or trailing space or end in ': ' so that they read as one sentence
    /// when joined around a number: Get("buyYouHave") + 1200 + Get("buyUsethem") gives "You have
    /// 1200 points. Use them to buy this item?". BonusModel's BONUS_NAMES and BONUS_DETAILS entries
    /// are keys in both tables.
    /// </summary>
    private static Dictionary<string, string> french = new Dictionary<string, string>
    {
        { "btBack", "Retour" },
        { "btBuy", "Acheter" },
        { "btBuyCancel", "Annuler" },
        { "btBuyWithMoney", "Payer en argent" },
        { "btBuyWithMoney2", "Acheter en argent" },
        { "btBuyWithPoints", "Utiliser mes points" },
        { "btEndTheGame", "Finir la partie" },
        { "btExitTheGame", "Quitter le jeu" },
        { "btExitToMenu", "Retour au menu" },
        { "btHelp", "Aide" },
        { "btNext", "Suivant" },
        { "btPlay", "Jouer" },
        { "btRestart", "Recommencer" },
        { "btResume", "Reprendre" },
        { "buy", "Acheter" },
        { "buyItem", "Acheter cet objet" },
        { "buyNotenoughpoints", "Vous n'avez pas assez de points. L'acheter avec de l'argent ?" },
        { "buyThankyou", "Merci, l'objet est à vous !" },
        { "buyUsethem", " points. Les utiliser pour acheter cet objet ?" },
        { "buyYouHave", "Vous avez " },
        { "currentGoal", "Objectif : " },
        { "globalScores", "Scores mondiaux" },
        { "killsAnd", "zombies tués et" },
        { "loading", "Chargement..." },
        { "myPoints", "Mes points : " },
        { "nowGradded", "Votre nouveau grade :" },
        { "or", "ou" },
        { "price", "Prix" },
        { "rateBt", "Noter" },
        { "rateDesc", "Le jeu vous plaît ? Donnez-lui une note." },
        { "rateTitle", "Noter le jeu" },
        { "tapjoyOffers", "Gagner des points gratuits" },
        { "tipFindWeapon", "Cherchez de meilleures armes !" },
        { "tipRun", "Bougez, les zombies sont lents !" },
        { "with", "avec" },
        { "youGotIt", "Déjà à vous" },
        { "youWon", "vous gagnez" },

        { "enterUsername", "Entrez votre pseudo" },
        { "usernameEmpty", "Veuillez entrer un pseudo." },
        { "options", "Options" },
        { "optSound", "Sons" },
        { "optMusic", "Musique" },
        { "optSensitivity", "Sensibilité du joystick" },
        { "optGyroscope", "Utiliser le gyroscope" },
        { "optLanguage", "Langue" },
        { "optUsername", "Pseudo" },

        { "goal0", "tuer 10 zombies en une partie" },
        { "goal1", "tuer 25 zombies en une partie" },
        { "goal2", "tuer 50 zombies en une partie" },
        { "goal3", "tuer 75 zombies en une partie" },
        { "goal4", "tuer 100 zombies en une partie" },
        { "goalDone", "tous les objectifs sont atteints, continuez la chasse !" },
        { "goalReached", "Objectif atteint : " },
        { "goalFailed", "Objectif manqué : " },
        { "grade0", "Bleu" },
        { "grade1", "Survivant" },
        { "grade2", "Chasseur" },
        { "grade3", "Tueur" },
        { "grade4", "Exterminateur" },
        { "grade5", "Légende" },
        { "reward0", "Vous avez survécu à votre premier combat. Visez la tête maintenant." },
        { "reward1", "Vous savez rester en vie. La horde grandit." },
        { "reward2", "Les zombies commencent à vous craindre." },
        { "reward3", "Peu de gens nettoient une rue comme vous." },
        { "reward4", "La ville vous doit ses derniers survivants." },
        { "reward5", "Vous n'avez plus rien à prouver." },

        { "level1Details", "Le centre-ville la nuit. Des zombies attendent dans chaque rue." },

        { "weapon0Details", "Tir régulier, une bonne arme à tout faire." },
        { "weapon1Details", "Courte portée, large dispersion, gros dégâts." },
        { "weapon2Details", "Une roquette, une explosion, beaucoup de zombies." },
        { "weapon3Details", "Petite et très rapide." },
        { "weapon4Details", "Précise et rapide, à toute distance." },
        { "weapon5Details", "Lente à tirer, mortelle de loin." },
        { "weapon6Details", "Deux canons, deux fois plus de dégâts." },
        { "weapon7Details", "Ne s'arrête jamais de tirer." },
        { "weapon8Details", "Lance des grenades par-dessus les obstacles." },
        { "weapon9Details", "Brûle tout ce qui est proche." },
        { "weapon10Details", "Silencieuse et mortelle." },
        { "weapon11Details", "Traverse plusieurs zombies d'un coup." },

        { "bonusAlcohol", "Plus d'alcool" },
        { "bonusAlcoholDetails", "Commencez chaque partie avec plus de bouteilles." },
        { "bonusDrug", "Plus de pilules" },
        { "bonusDrugDetails", "Commencez chaque partie avec plus de pilules." },
        { "bonusSlow", "Plus de ralenti" },
        { "bonusSlowDetails", "Ralentissez le temps plus souvent." },
        { "bonusHealth", "Peau plus dure" },
        { "bonusHealthDetails", "Les coups des zombies font moins mal." },
        { "bonusAmmo", "Chargeurs plus grands" },
        { "bonusAmmoDetails", "Rechargez moins souvent." },
        { "bonusPoints", "Points doublés" },
        { "bonusPointsDetails", "Chaque zombie tué rapporte deux fois plus." },
    };

    /// <summary>
    /// Loading the texts goes with loading the player's stats, whichever class is used first.
    /// </summary>
    static I18n()
    {
        // Static field initializers run before this body, so the language Load sets replaces
        // currentLang's initial value and is not overwritten by it.
        Load();
    }

    /// <summary>
    /// Takes the language the player chose (PlayerStats.langPref).
    /// </summary>
    public static void Load()
    {
        // Reads langPref again on every call, so calling Load after the preference changes applies
        // the new language.
        SetLang(PlayerStats.Grab().langPref);
    }

    public static void SetLang(string lang)
    {
        // Stores any string without checking it; the comparison in Get is ordinal and
        // case-sensitive, so SetLang("FR") gives English texts.
        currentLang = lang;
    }

    /// <summary>
    /// The text of key in the current language (French for FR, English otherwise), or the key
    /// itself when it has none.
    /// </summary>
    public static string Get(string key)
    {
        // The table is chosen per call, so a language switch takes effect on the very next Get.
        Dictionary<string, string> texts = currentLang == FR ? french : english;
        string text;
        // Dictionary lookups throw ArgumentNullException for a null key, so Get needs a non-null
        // key.
        if (texts.TryGetValue(key, out text))
            return text;
        // A missing key comes back unchanged: an indexed key past the last entry, such as grade6
        // or weapon12Details, is shown as the raw key text.
        return key;
    }
}
