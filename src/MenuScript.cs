/*
 * Stores player settings in PlayerPrefs and builds the four-word puzzle shown on the tile buttons.
 * Start fills any missing setting keys with defaults and takes the tile buttons from MainGame, so
 * it has to run before a board is built. Mix picks one row across four word lists into slova,
 * chang passes the chosen skin to SetMix, and SetMix writes the word labels through SetSlova and
 * then gives each tile a letter sprite from one of four 26-sprite blocks. The skin, level and hint
 * buttons act only when the stored Inp value allows them; otherwise they swap the settings panel
 * for MainGame's in-app panel.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Advertisements;

public class MenuScript : MonoBehaviour {

    /// <summary>
    /// Tile sprites that Game15 assigns in order; it reads indices 0 to 14.
    /// </summary>
    public Sprite[] PlasticBox;
    /// <summary>
    /// Letter sprites laid out as blocks of 26, one sprite per letter from A to Z, with each block
    /// starting at an offset in cveta; SetMix indexes it as block offset plus letter index.
    /// </summary>
    public Sprite[] PlasticLetters;
    public Image Ramka;
    public Text[] Worlds;
    public Sprite PlasticRamka;
    public Sprite PixelRamka;
    public Sprite StoneRamka;
    public Sprite WoodenRamka;
    public GameObject soundbox;
    /// <summary>
    /// Tile buttons taken from MainGame.go; indices 0 to 14 hold the board, in word order.
    /// </summary>
    Button[] gom;
    public Text[] PointNumber;
    StailState stailstate;
    /// <summary>
    /// Letters of slova[0] to slova[3], refilled by each SetMix call.
    /// </summary>
    char[] letters1;
    char[] letters2;
    char[] letters3;
    char[] letters4;
    public string Nick;
    public Text LvlChCur;
    /// <summary>
    /// Level shown in the level selector; LoadSettings loads it from the saved Level and
    /// PlusMinusLvl keeps it within 1 to 16.
    /// </summary>
    int MLvl;
    public Text BtnLight;
    public Text SoubdBtn;
    public Text BtnNumber;
    public GameObject Frame;
    /// <summary>
    /// Row chosen when Mix draws a random one; it is left unchanged when Mix is given a row.
    /// </summary>
    public int Ran;
    int sk;
    /// <summary>
    /// Entries at the same index in slova1 to slova4 form one puzzle of three four-letter words and
    /// one three-letter word, all written in upper-case A to Z, which SetMix relies on.
    /// </summary>
    string[] slova1 = new string[] { "GOOD", "GOES", "GULF", "GREY", "ACID", "TOWN", "TENT", "AGED", "PAID", "GRAB", "PALE", "SHOP", "POOR", "BABY", "BALD", "BANK", "BASS", "HERO", "GRAY", "GOOD", "TEEN", "BENT", "TEND", "UNDO", "USED", "TIED", "HOPE", "IDOL", "PARK", "POLE", "HAIL", "VIEW", "TIDE", "VOTE", "TINY", "PLAY", "PULL", "COCA", "HIGH", "FINE", "IDEA", "APPS", "QUIZ", "PING", "COOL", "PUMP", "RACE", "JUDO", "FOOT", "COOL", "BALL", "BARE", "POSE", "FLAT", "TUFF", "ARMS", "EXIT", "TREE", "ROME", "ONLY", "COLD", "GOOD", "BEEF", "BEAM", "HUGE", "HALF", "LOVE", "LOVE", "HAWK", "BLUE", "COOL", "NAVY", "HIDE", "NEXT", "ANTI", "ROAD", "ROCK", "KIDS", "WORM", "GOOD", "LAZY", "FISH", "DARK", "KING", "SALT", "CHEF", "JUNK", "YARD", "SAVE", "CODE", "SAND", "LOOK", "SLOW", "BIKE", "JAZZ", "SAME", "LAMP", "TREE", "LAST", "MASK"};
    string[] slova2 = new string[] { "DATE", "WELL", "JOBS", "EYES", "RAIN", "HALL", "POLE", "RARE", "LOAN", "THEM", "SKIN", "UGLY", "SIDE", "TOYS", "HEAD", "OPEN", "SHOP", "DUET", "HAIR", "HOME", "WOLF", "OVER", "SKIN", "LAST", "LAWN", "DOWN", "DIES", "VOTE", "CITY", "BEAR", "MARY", "FROM", "PODS", "LIST", "TINY", "GAME", "LAST", "COLA", "WAYS", "TUNE", "POST", "LOCK", "SHOW", "PONG", "MATH", "DUMP", "FACE", "HALL", "BALL", "BAND", "HITS", "WITH", "TOOL", "USER", "SHED", "RACE", "SIGN", "PIGS", "CITY", "TICK", "BATH", "PLAN", "STIR", "HOOK", "DOGS", "FULL", "THAT", "BIRD", "FLEW", "FLAG", "BOYS", "BLUE", "SEEK", "YEAR", "JOKE", "TRIP", "STAR", "CARE", "FARM", "SAFE", "TOWN", "TANK", "CITY", "KONG", "LAKE", "TAXI", "FOOD", "SALE", "FROM", "BLUE", "CREW", "WHOS", "WEST", "SHOP", "FEST", "SIDE", "SETS", "LIFE", "BACK", "SURF"};
    string[] slova3 = new string[] { "IDEA", "WITH", "BANK", "RARE", "DROP", "BASE", "SACK", "BEEF", "NEAR", "WITH", "DARK", "CARS", "TOWN", "SALE", "GIRL", "FULL", "SALE", "ROAD", "CURE", "LOAN", "CAST", "REAR", "BOOT", "PUSH", "SALE", "WITH", "LAST", "TEXT", "MALL", "BAND", "PASS", "YOUR", "COST", "NAME", "GREY", "FREE", "FANG", "OPEN", "TOLL", "AUTO", "PAID", "PLAY", "HOST", "GAME", "GAME", "STAY", "NEXT", "FAME", "TEAM", "AIDS", "WALL", "PAIN", "FREE", "ICON", "HOME", "COLD", "FONT", "WOLF", "PASS", "TACK", "ROAD", "HOME", "RICE", "LIFT", "THAT", "WINE", "VAIN", "CAGE", "OVER", "WITH", "HAIR", "SUIT", "GAME", "ZERO", "DUCK", "CAST", "SONG", "BUZY", "FOOD", "AUTO", "GOOD", "PUMP", "DELI", "RIDE", "CITY", "MENU", "LIST", "SITE", "BUZY", "TEAM", "NECK", "BACK", "FILM", "NEAR", "YORK", "KNEE", "SALE", "SPAN", "PAIN", "FREE"};
    string[] slova4 = new string[] { "FUN", "JOY", "UAE", "MAN", "MIX", "SIX", "BAG", "RIB", "YOU", "THE", "TIP", "BUY", "TAB", "NEW", "HAT", "DAY", "PRO", "MAP", "DYE", "APR", "AGE", "FLY", "BOY", "GIT", "DEP", "TAB", "OLD", "NUM", "MAP", "BRO", "LAW", "SEA", "NON", "JOB", "BUG", "NOW", "THE", "CAN", "PAY", "CUP", "JOB", "APK", "JOB", "ART", "BUY", "PUT", "CUP", "USA", "USA", "POP", "TAB", "THE", "APP", "SET", "DEP", "WAR", "LOW", "AND", "BUS", "TOE", "TOY", "FOR", "FRY", "HAY", "TIE", "JUG", "TAB", "ART", "SEA", "RED", "CUT", "TIE", "AND", "HOW", "BAR", "NOW", "HIT", "BEE", "KID", "PAY", "GUY", "OIL", "PIE", "POV", "ZIP", "BAR", "TOP", "FEW", "NET", "USA", "TEE", "JIZ", "DOC", "YOU", "NEW", "HIP", "FOR", "KEY", "DOC", "PRO"};
    /// <summary>
    /// Words of the current puzzle, filled by Mix in list order.
    /// </summary>
    public string[] slova = new string[4];
    /// <summary>
    /// Start offsets of the four 26-sprite blocks in the letter sprite array.
    /// </summary>
    int[] cveta = new int[] { 0, 26, 52, 78 };
    void Update()
    {

    }

    // Use this for initialization
    void Start () {
        // gom refers to MainGame's own array, so SetMix and Game15 change the sprites on
        // MainGame's buttons; MainGame.go must already be assigned when this runs.
        gom = gameObject.GetComponent<MainGame>().go;
        // Each default is written only when its key is missing, so values saved earlier survive
        // restarts.
        if (!PlayerPrefs.HasKey("Inp"))
        {
            PlayerPrefs.SetInt("Inp", 0);
        }
        if (!PlayerPrefs.HasKey("Number"))
        {
            PlayerPrefs.SetInt("Number", 0);
        }
        if (!PlayerPrefs.HasKey("LightHelp"))
        {
            PlayerPrefs.SetInt("LightHelp", 0);
        }
        if (!PlayerPrefs.HasKey("Nick"))
        {
             PlayerPrefs.SetString("Nick", "Player");
        }
        if (!PlayerPrefs.HasKey("Level"))
        {
            PlayerPrefs.SetInt("Level", 1);
        }
        if (!PlayerPrefs.HasKey("Tscore"))
        {
            PlayerPrefs.SetInt("Tscore", 0);
        }
        if (!PlayerPrefs.HasKey("bestTime"))
        {
            PlayerPrefs.SetFloat("bestTime", 0);
        }
        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        // Sound is stored as 0 for off; any other value turns the sound object on.
        int s = PlayerPrefs.GetInt("sound");
        if (s == 0)
        {
            soundbox.SetActive(false);
        }
        else
        {
             soundbox.SetActive(true);
        }
        if (!PlayerPrefs.HasKey("Coints"))
        {
            PlayerPrefs.SetInt("Coints", 0);
        }
    }
    /// <summary>
    /// Sets the settings labels from the stored flags and loads the saved level into MLvl, which
    /// PlusMinusLvl then steps from; it ends by calling MainGame.ShowAd.
    /// </summary>
    public void LoadSettings()
    {
        int number = PlayerPrefs.GetInt("Number");
        int light = PlayerPrefs.GetInt("LightHelp");
        int s = PlayerPrefs.GetInt("sound");
        if (number == 0)
        {
           BtnNumber.text = "HINT NUMBER OFF";
        }
        else
        {
           BtnNumber.text = "HINT NUMBER ON";
        }
        if (light == 0)
        {
            BtnLight.text = "HINT LIGHT OFF";
        }
        else
        {
           BtnLight.text = "HINT LIGHT ON";
        }
        if (s == 0)
        {
            SoubdBtn.text = "SOUND OFF";
        }
        else
        {
            SoubdBtn.text = "SOUND ON";
        }
        
        MLvl = PlayerPrefs.GetInt("Level");
        LvlChCur.text = MLvl.ToString();
        gameObject.GetComponent<MainGame>().ShowAd();
    }
    /// <summary>
    /// Only the Plastic skin builds tiles; other skins leave the tiles unchanged.
    /// </summary>
    public void chang(int skin, int lvl)
    {
        stailstate = (StailState)skin;
        switch (stailstate)
        {
            case (StailState.Plastic):
                SetMix(PlasticBox, PlasticLetters, lvl);
                break;
        }
    }
    public void pr()
    {
        print(PlayerPrefs.GetInt("Inp"));
    }
    /// <summary>
    /// Flips the stored sound flag and keeps the label and the sound object in step; any non-zero
    /// stored value counts as on and becomes 0.
    /// </summary>
    public void ClicSOund()
    {
        int snd = PlayerPrefs.GetInt("sound");
        if (snd != 0)
        {
            PlayerPrefs.SetInt("sound", 0);
            SoubdBtn.text = "SOUND OFF";
            soundbox.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("sound", 1);
            SoubdBtn.text = "SOUND ON";
            soundbox.SetActive(true);
        }
    }
    /// <summary>
    /// Stores the chosen skin only when Inp is 3 or 5, and LoadSettings then refreshes the labels;
    /// Mix reads Skin when the next board is built.
    /// </summary>
    public void chap(int skin)
    {
        if (PlayerPrefs.GetInt("Inp") == 3 || PlayerPrefs.GetInt("Inp") == 5 )
        {
            PlayerPrefs.SetInt("Skin", skin);
            LoadSettings();
        }
        else
        {
            gameObject.GetComponent<MainGame>().InAppPanel.SetActive(true);
            gameObject.GetComponent<MainGame>().SettingsPanel.SetActive(false);
        }
    }
    /// <summary>
    /// levelAndRow[0] is the level and levelAndRow[1] is the word row. A negative row picks a random
    /// one and stores it in Ran, so a host can send the same row to the guest.
    /// </summary>
    public void Mix(int[] levelAndRow)
    {
        int Level = levelAndRow[0];
        int r;

        if (levelAndRow[1] < 0)
        {
            // The integer form of Random.Range excludes its upper bound, so r runs from 0 to
            // slova1.Length - 1 and picks the same row in every list.
            r = UnityEngine.Random.Range(0, slova1.Length);
            Ran = r;
        }
        else
        {
            r = levelAndRow[1];
        }
         slova[0] = slova1[r];
         slova[1] = slova2[r];
         slova[2] = slova3[r];
         slova[3] = slova4[r];

        int skin;
        // Without a saved skin, skin 0 is used.
        if (PlayerPrefs.HasKey("Skin"))
        {
            skin = PlayerPrefs.GetInt("Skin");
        }
        else
        {
            skin = 0;
        }
        chang(skin, Level);
    }
    
    /// <summary>
    /// Chooses a sprite block offset for each word from the level, then sets each tile to that
    /// offset plus the letter's alphabet index. Levels above 16 match no branch and leave all four
    /// offsets at 0.
    /// </summary>
    void SetMix(Sprite[] box, Sprite[] lett, int lvl)
    {
        int let1 = 0;
        int let2 = 0;
        int let3 = 0;
        int let4 = 0;
        int rx = 0;
        int clo = 0;
        int cl = 0;

        // The word labels are written before the tiles, from the words Mix just stored.
        SetSlova(lvl);
        // Levels up to 3 give each word its own fixed block.
        if (lvl <= 3)
        {
            let1 = 0;
            let2 = 78;
            let3 = 26;
            let4 = 52;
            
        }
        else if (lvl >= 4 && lvl < 8)
        {
            // Words 1 and 3 keep the fixed offsets 52 and 78, while words 2 and 4 share a block
            // drawn from the first two offsets, 0 or 26.
            let1 = 52;
            let3 = 78;
            rx = UnityEngine.Random.Range(0, 2);
            let2 = cveta[rx];
            let4 = cveta[rx];

        }
        else if (lvl >= 8 && lvl < 12)
        {
            // cl and clo both start at 0, so the loop always runs and stops only once the two
            // block indices differ; words 1 and 2 then share one block and words 3 and 4 the
            // other. Example: clo 2 and cl 0 give offsets 52, 52, 0 and 0.
            while (cl == clo)
            {
                clo = UnityEngine.Random.Range(0, 4);
                cl = UnityEngine.Random.Range(0, 4);
            }
             
            let1 = cveta[clo];
            let2 = cveta[clo];
            let3 = cveta[cl];
            let4 = cveta[cl];
        }
        else if (lvl >= 12 && lvl < 16)
        {
            // Same draw of two different blocks, but here only word 2 differs from the other
            // three.
            while (cl == clo)
            {
                clo = UnityEngine.Random.Range(0, 4);
                cl = UnityEngine.Random.Range(0, 4);
            }

            let1 = cveta[cl];
            let2 = cveta[clo];
            let3 = cveta[cl];
            let4 = cveta[cl];
        }
        else if (lvl == 16)
        {
            // Level 16 puts all four words in one randomly chosen block.
            clo = UnityEngine.Random.Range(0, 4);

            let1 = cveta[clo];
            let2 = cveta[clo];
            let3 = cveta[clo];
            let4 = cveta[clo];
        }
        // Each word must have at least the number of letters requested; the fourth word supplies
        // only three, for tiles 12 to 14.
        letters1 = slova[0].ToCharArray(0, 4);
        letters2 = slova[1].ToCharArray(0, 4);
        letters3 = slova[2].ToCharArray(0, 4);
        letters4 = slova[3].ToCharArray(0, 3);
        for (int i = 0; i < 4; i++)
        {
            // Subtracting 65 maps 'A' to 0 through 'Z' to 25, so the words have to be upper-case A
            // to Z. Example: 'C' with offset 26 selects sprite 28.
            int letterIndex1 = letters1[i] - 65;
            gom[0 + i].image.sprite = lett[let1 + letterIndex1];
            int letterIndex2 = letters2[i] - 65;
            // Tiles are grouped by word: 0 to 3, 4 to 7, 8 to 11, then 12 to 14.
            gom[4 + i].image.sprite = lett[let2 + letterIndex2];
            int letterIndex3 = letters3[i] - 65;
            gom[8 + i].image.sprite = lett[let3 + letterIndex3];
            // Only the first three positions have a tile for the fourth word.
            if (i < 3)
            {
                int letterIndex4 = letters4[i] - 65;
                gom[12 + i].image.sprite = lett[let4 + letterIndex4];
            }
        }
    }
    /// <summary>
    /// Writes the four word labels as a clue number and a word. With the Number hint on, every
    /// label shows its own number and word at any level; otherwise the level decides which numbers
    /// or words are reordered, hidden or cleared.
    /// </summary>
    public void SetSlova(int lvl)
    {
        int number = PlayerPrefs.GetInt("Number");
        int rndm;
        if (number != 0)
        {
            for (int i = 0; i < 4; i++)
            {
               
                PointNumber[i].text = (i+1).ToString() + " " + slova[i];
               
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                PointNumber[i].gameObject.transform.parent.gameObject.SetActive(true);
            }
            // A level with no case here, such as 0 or anything above 16, leaves the label texts as
            // they were.
            switch (lvl)
            {
                case 1:
                    for (int i = 0; i < 4; i++)
                    {
                        PointNumber[i].text = (i + 1).ToString() + " " + slova[i];
                    }
                    break;
                case 2:
                    // The labels show words 1, 3, 4 and 2 in that order, each with its number.
                    PointNumber[0].text = "1 " + slova[0];
                    PointNumber[1].text = "3 " + slova[2];
                    PointNumber[2].text = "4 " + slova[3];
                    PointNumber[3].text = "2 " + slova[1];
                    break;
                case 3:
                    for (int i = 0; i < 3; i++)
                    {
                        PointNumber[i].text = (i+1).ToString() + " " + slova[i];
                    }
                    // Level 3 drops the number from the fourth word only.
                    PointNumber[3].text = "  " + slova[3];
                    break;
                case 4:
                    // The labels show word 4, word 1, word 3 and word 2 in that order, and the
                    // last one has no number.
                    PointNumber[0].text = "4 " + slova[3];
                    PointNumber[1].text = "1 " + slova[0];
                    PointNumber[2].text = "3 " + slova[2];
                    PointNumber[3].text = "  " + slova[1];
                    break;
                case 5:
                    for (int i = 0; i < 4; i++)
                    {
                        PointNumber[i].text = (i + 1).ToString() + " " + slova[i];
                    }
                    // One random label keeps its word but loses its number.
                    rndm = UnityEngine.Random.Range(0, 4);
                    PointNumber[rndm].text = "  " + slova[rndm];
                    break;
                case 6:
                    // Either layout shows two numbered words and two words without numbers, in a
                    // different order.
                    int r = UnityEngine.Random.Range(0, 2);
                    if (r == 0)
                    {
                        PointNumber[0].text = "2 " + slova[1];
                        PointNumber[1].text = "  " + slova[0];
                        PointNumber[2].text = "4 " + slova[3];
                        PointNumber[3].text = "  " + slova[2];
                    }
                    else
                    {
                        PointNumber[0].text = "1 " + slova[0];
                        PointNumber[1].text = "  " + slova[3];
                        PointNumber[2].text = "3 " + slova[2];
                        PointNumber[3].text = "  " + slova[1];
                    }
                    break;
                case 7:
                    // Word i goes to label 3 - i, so word 4 lands on label 0 and word 2 on label 1.
                    // Label 3 is then set to word 1 with its number.
                    for (int i = 3; i >= 0; i--)
                    {
                        PointNumber[Mathf.Abs(i - 3)].text = slova[i];
                    }
                    PointNumber[3].text = "1 " + slova[0];
                    break;
                case 8:
                    for (int i = 0; i < 4; i++)
                    {
                        PointNumber[i].text = (i + 1).ToString() + " " + slova[i];
                    }
                    rndm = UnityEngine.Random.Range(0, 4);
                    // One random label is overwritten with spaces, so it shows neither number nor
                    // word.
                    PointNumber[rndm].text = "  ";
                    break;
                case 9:
                    for (int i = 0; i < 4; i++)
                    {
                        PointNumber[i].text = (i + 1).ToString() + " " + slova[i];
                    }
                    int rm1 = 0;
                    int rm2 = 0;
                    // Both start at 0, so the loop keeps drawing until it has two different
                    // labels, and both are then cleared.
                    while (rm1 == rm2)
                    {
                        rm1 = UnityEngine.Random.Range(0, 4);
                        rm2 = UnityEngine.Random.Range(0, 4);
                    }
                    PointNumber[rm2].text =  "";
                    PointNumber[rm1].text =  "";
                    break;
                case 10:
                    for (int i = 0; i < 4; i++)
                    {
                        PointNumber[i].text = "";
                    }
                    // Only one random label keeps its number and word.
                    rndm = UnityEngine.Random.Range(0, 4);
                    PointNumber[rndm].text = (rndm+1).ToString() + " " + slova[rndm];
                    break;
                case 11:
                    for (int i = 0; i < 4; i++)
                    {
                        PointNumber[i].text = "";
                    }
                    break;
                case 12:
                    for (int i = 0; i < 4; i++)
                    {
                        PointNumber[i].text = (i + 1).ToString() + " " + slova[i];
                    }
                    // Range(0, 3) limits the choice to the first three labels, so the fourth word
                    // always stays visible.
                    rndm = UnityEngine.Random.Range(0, 3);
                    PointNumber[rndm].text = "";
                    break;
                case 13:
                    for (int i = 0; i < 4; i++)
                    {
                        PointNumber[i].text = (i + 1).ToString() + " " + slova[i];
                    }
                    int rm3 = 0;
                    int rm4 = 0;
                    while (rm3 == rm4)
                    {
                        // Two different labels among the first three are cleared; the fourth is
                        // always kept.
                        rm3 = UnityEngine.Random.Range(0, 3);
                        rm4 = UnityEngine.Random.Range(0, 3);
                    }
                    PointNumber[rm4].text =  "";
                    PointNumber[rm3].text =  "";
                    break;
                case 14:
                    for (int i = 0; i < 4; i++)
                    {
                        PointNumber[i].text = "" ;
                    }
                    // Only one of the first three labels is shown, and the fourth stays empty.
                    rndm = UnityEngine.Random.Range(0, 3);
                    PointNumber[rndm].text = (rndm + 1).ToString() + " " + slova[rndm];
                    break;
                case 15:
                    for (int i = 0; i < 4; i++)
                    {
                        PointNumber[i].text = "";
                    }
                    break;
                case 16:
                    for (int i = 0; i < 4; i++)
                    {
                        PointNumber[i].text = "";
                    }
                    break;
            }
        }

    }
    /// <summary>
    /// Shows the PlasticBox sprites on the tiles and the stored best time on the labels; it needs
    /// at least 15 tiles and 15 sprites.
    /// </summary>
    public void Game15()
    {
        for (int i = 0; i < 15; i++)
        {
            gom[i].image.sprite = PlasticBox[i];
        }
        for (int i = 0; i < 4; i++)
        {
            PointNumber[i].text = "";
        }
        PointNumber[0].text = "Best time:";
        float time = PlayerPrefs.GetFloat("bestTime");
        // The best time is stored in seconds; for example, 3725 gives hours 01, minutes 02 and
        // seconds 05, shown as 01:02:05.
        var hours = Mathf.Floor(time / 60 / 60).ToString("00");
        var minutes = Mathf.Floor(time / 60 % 60).ToString("00");
        var seconds = Mathf.Floor(time % 60).ToString("00");
        PointNumber[1].text =  hours + ":" + minutes + ":" + seconds;
    }
    /// <summary>
    /// Steps the level by l when Inp is 2 or 5 and the result stays within 1 to 16, saving it at
    /// once. Example: at 16, a step of +1 would give 17 and is ignored. Only LoadSettings loads
    /// MLvl, so steps taken before it start from 0.
    /// </summary>
    public void PlusMinusLvl(int l)
    {
        if (PlayerPrefs.GetInt("Inp") == 2 || PlayerPrefs.GetInt("Inp") == 5)
        {
            if (MLvl + l < 1 || MLvl + l > 16)
            {
                return;
            }
            else
            {
                MLvl += l;
                PlayerPrefs.SetInt("Level", MLvl);
                LvlChCur.text = MLvl.ToString();
            }
        }
        else
        {
            gameObject.GetComponent<MainGame>().InAppPanel.SetActive(true);
            gameObject.GetComponent<MainGame>().SettingsPanel.SetActive(false);
        }
    }
    /// <summary>
    /// Toggles the light hint flag and its label when Inp is 1 or 5; otherwise the in-app panel
    /// replaces the settings panel.
    /// </summary>
    public void BtnNintLight()
    {
        if (PlayerPrefs.GetInt("Inp") == 1 || PlayerPrefs.GetInt("Inp") == 5)
        {
            int lht = PlayerPrefs.GetInt("LightHelp");
            if (lht == 0)
            {
                PlayerPrefs.SetInt("LightHelp", 1);
                BtnLight.text = "HINT LIGHT ON";

            }
            else
            {
                PlayerPrefs.SetInt("LightHelp", 0);
                BtnLight.text = "HINT LIGHT OFF";
            }
        }
        else
        {
            gameObject.GetComponent<MainGame>().InAppPanel.SetActive(true);
            gameObject.GetComponent<MainGame>().SettingsPanel.SetActive(false);
        }
    }
    /// <summary>
    /// Uses the same gate as BtnNintLight; SetSlova reads the stored Number flag when the next
    /// board is built.
    /// </summary>
    public void BtnNumberKlick()
    {
        if (PlayerPrefs.GetInt("Inp") == 1 || PlayerPrefs.GetInt("Inp") == 5)
        {
            int num = PlayerPrefs.GetInt("Number");
            if (num == 0)
            {
                PlayerPrefs.SetInt("Number", 1);
                BtnNumber.text = "HINT NUMBER ON";
            }
            else
            {
                PlayerPrefs.SetInt("Number", 0);
                BtnNumber.text = "HINT NUMBER OFF";
            }
        }
        else
        {
            gameObject.GetComponent<MainGame>().InAppPanel.SetActive(true);
            gameObject.GetComponent<MainGame>().SettingsPanel.SetActive(false);
        }
    }
    /// <summary>
    /// Stores g as the Inp value that gates the skin, level and hint buttons.
    /// </summary>
    public void AdAIp(int g)
    {
        PlayerPrefs.SetInt("Inp", g);
    }
}
