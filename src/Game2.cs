/*
 * Runs a timed word-grid round. StartGame2 takes the first four letters of four random bank words,
 * deals them plus two random extras onto 18 shuffled tiles, and starts a countdown that Update
 * advances each frame. Each time the slots change, checker gets the grid as a string and scores
 * every full row against WordB. Once all four rows are valid or time runs out, it also scores
 * columns and diagonals, writes the finish screen and adds the coins to the stored total.
 * GameStart gates both the countdown and checker's early return.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


public class Game2 : MonoBehaviour {

    public GameObject bank;
    bank WB;

    MenuScript MS;
    MainGame MG;
    public Image[] boxic;
    public GameObject Game2panel;
    public Transform panelScroll;

    private char[] letters1;
    private char[] letters2;
    private char[] letters3;
    private char[] letters4;

    private float timer;
    System.Random random = new System.Random();
    private string diagonal = string.Empty;
    private string antiDiagonal = string.Empty;
    private string[] columns = new string[4];

    Vector3[] StartPos = new Vector3[18];

    string[] FourWords = new string[4];

    /// <summary>
    /// Offsets of the four 26-sprite blocks in MS.PlasticLetters. Only the two extra letters use
    /// this array, to pick a random block.
    /// </summary>
    int[] cveta = new int[] { 0, 26, 52, 78 }; 

    public Transform[] inputbox;

    char[] tmpChar1 = new char[4];
    char[] tmpChar2 = new char[4];
    char[] tmpChar3 = new char[4];
    char[] tmpChar4 = new char[4];

    int indexBankW;
    int coinsOnGame;

    public Image[] points;
    /// <summary>
    /// Words found by the last check. Slots 0–3 hold the rows, 4 and 5 the diagonal and
    /// anti-diagonal, and 6–9 columns one to four.
    /// </summary>
    string[] resultStr = new string[10];
    bool[] chekerFour = new bool[4];
    bool GameStart;

    string[] TMPstringArr;

    public Text lvl2game;
    /// <summary>
    /// The four grid rows as text, four characters each, with '_' for an empty slot. They are reset
    /// to blanks at the start of each round.
    /// </summary>
    string sl1, sl2, sl3, sl4;

    string[] WordB = new string[26];

    string[] result = new string[16];
    public Text Nick2game;

    public Text timerss;

    void Start() {
        WB = bank.GetComponent<bank>();
        MS = gameObject.GetComponent<MenuScript>();
        MG = gameObject.GetComponent<MainGame>();
    }

    public void StartGame2() {

        int l = PlayerPrefs.GetInt("Level");
        
        // Below level 6 the four row markers are shown in the unsolved colour. From level 6 on
        // they are hidden, though checker still sets their sprites.
        if (l < 6) {
            foreach (Image p in points)
            {
                p.gameObject.SetActive(true);
                p.sprite = MG.PointColor[1];
            }
        }else
        {
            foreach (Image p in points) {
                p.gameObject.SetActive(false);
            }
        }
        Nick2game.text = PlayerPrefs.GetString("Nick");
        Game2panel.SetActive(true);
        RestartGame2();
        MG.Game2 = true;
        lvl2game.text = l.ToString();
        sl1 = "____";
        sl2 = "____";
        sl3 = "____";
        sl4 = "____";
        MixWord();
        setWords();

        // Round length drops 60 seconds per level, with a floor of 60. Level 3 gives 660 - 180 =
        // 480 s, and level 10 or higher gives 60 s.
        float tmpSec = (60 * l);
        if ((660 - tmpSec) > 60) {
            timer = 660 - tmpSec;
        } else {
            timer = 60;
        }
        GameStart = true;
        // Validation uses wordbank2 at every level, while MixWord draws from wordbank below level
        // 4.
        WordB = WB.wordbank2;



    }

    public void RestartGame2()
    {
        for (int i = 0; i < 18; i++)
        {
            boxic[i].gameObject.transform.SetParent(panelScroll.GetChild(i));
        }
    }

    void Update()
    {
        if (GameStart){
            timer2();
        }
    }

    /// <summary>
    /// Fills FourWords with one random word from each of four randomly chosen bank entries (0–25).
    /// The same entry or word may come up twice.
    /// </summary>
    void MixWord()
    {
        int rand = 0;
        int entry = 0;
        string[] words;
        for (int i = 0; i < 4; i++)
        {
            entry = random.Next(0, 26);
            int l = PlayerPrefs.GetInt("Level");
            if (l < 4)
            {
                words = WB.wordbank[entry].Split(' ');
            }
            else
            {
                words = WB.wordbank2[entry].Split(' ');
            }
            rand = random.Next(0, words.Length);
            FourWords[i] = words[rand];
           
        }
       
    }

    void timer2()
    {
        timer -= Time.deltaTime;
        string t_Hours = Mathf.Floor((timer / 60) / 60).ToString("00");
        // At 125.4 s this gives hours 00, minutes floor(2.09) = 02 and seconds floor(5.4) = 05,
        // shown as 00:02:05.
        string t_minutes = Mathf.Floor(timer / 60).ToString("00");
        string t_seconds = Mathf.Floor(timer % 60).ToString("00");
        timerss.text = t_Hours + ":" + t_minutes + ":" + t_seconds;


        // Clearing GameStart first stops Update from calling this again. It also makes checker
        // finish the round with the rows as last reported, rather than returning early.
        if (timer <= 0 && GameStart)
        {
            GameStart = false;
            checker(string.Empty);
        }
    }

    void setWords()
    {
        // Only the first four characters of each word are used, and a word shorter than four
        // characters throws here.
        letters1 = FourWords[0].ToCharArray(0, 4);
        letters2 = FourWords[1].ToCharArray(0, 4);
        letters3 = FourWords[2].ToCharArray(0, 4);
        letters4 = FourWords[3].ToCharArray(0, 4);
        int min = 0;
        int max = 25;
        print("A " + min + "  Z " + max);


        int extraLetter = 0;
        // A random permutation of 0–17. Entries 0–3 get word one's letters, 4–7 word two's, 8–11
        // word three's, 12–15 word four's and 16–17 the extras.
        int[] mixblock = Enumerable.Range(0, 18).OrderBy(x => random.Next()).ToArray();
        for (int i = 0; i < 4; i++)
        {
            print(FourWords[i]);
            // Subtracting 'A' (0x41) maps an uppercase letter to 0–25. Word k uses sprite block
            // 26·k, so 'C' in word two is PlasticLetters[28]. The tile's name carries the letter,
            // which Inventory reads back.
            int x = (letters1[i] - 0x41);
            boxic[mixblock[i]].sprite = MS.PlasticLetters[x];
            boxic[mixblock[i]].gameObject.name = letters1[i].ToString();
            StartPos[mixblock[i]] = boxic[mixblock[i]].transform.localPosition;

            int y = (letters2[i] - 0x41);
            boxic[mixblock[4 + i]].sprite = MS.PlasticLetters[26 + y];
            boxic[mixblock[4 + i]].gameObject.name = letters2[i].ToString();
            StartPos[mixblock[4 + i]] = boxic[mixblock[4 + i]].transform.localPosition;

            int z = (letters3[i] - 0x41);
            boxic[mixblock[8 + i]].sprite = MS.PlasticLetters[52 + z];
            boxic[mixblock[8 + i]].gameObject.name = letters3[i].ToString();
            StartPos[mixblock[8 + i]] = boxic[mixblock[8 + i]].transform.localPosition;

            int q = (letters4[i] - 0x41);
            boxic[mixblock[12 + i]].sprite = MS.PlasticLetters[78 + q];
            boxic[mixblock[12 + i]].gameObject.name = letters4[i].ToString();
            StartPos[mixblock[12 + i]] = boxic[mixblock[12 + i]].transform.localPosition;

            chekerFour[i] = false;

            // The two extra tiles each get a random letter drawn from a random block.
            if (i < 2)
            {
                extraLetter = random.Next(0, 26);
                int color = random.Next(0, 4);
                boxic[mixblock[16 + i]].sprite = MS.PlasticLetters[extraLetter + cveta[color]];
                char ch = (char)(extraLetter + 0x41);
                boxic[mixblock[16 + i]].gameObject.name = ch.ToString();
                StartPos[mixblock[16 + i]] = boxic[mixblock[16 + i]].transform.localPosition;

            }

        }

    }

    /// <summary>
    /// Called with the slot string from Inventory, or with an empty string on timeout. In the empty
    /// case the rows keep their last values.
    /// </summary>
    public void checker(string words)
    {

        if (words != string.Empty)
        {
            // Characters 1–16 are the sixteen slots read row by row, four per row. Index 0 is
            // Inventory's leading space, so the string must be at least 17 characters long.
            sl1 = words.Substring(1, 4);
            sl2 = words.Substring(5, 4);
            sl3 = words.Substring(9, 4);
            sl4 = words.Substring(13, 4);
        }
        // The grid is scored as it stands, from nothing on each call.
        coinsOnGame = 0;
        resultStr = new string[10];
        chekerFour = new bool[4];
        // Every row marker goes back to the unsolved colour. Only the rows found below turn to
        // PointColor[0].
        foreach (Image p in points) p.sprite = MG.PointColor[1];



        // A row is looked up only when all four cells are filled; otherwise it counts as not
        // found.
        if (sl1.IndexOf("_") == -1) // если колекция не содержит элемент то вернетсся -1
        {
            tmpChar1 = sl1.ToCharArray(0, 4);
            indexBankW = tmpChar1[0];

            // The entry is chosen by the row's first letter minus 'A', so a row starting with 'D'
            // searches the space-separated list in WordB[3]. Each match adds 2 coins, so a word
            // listed twice adds twice.
            string stringWords = WordB[indexBankW - 0x41]; 
            TMPstringArr = stringWords.Split(' ');
            foreach (var item in TMPstringArr)
            {
                if (sl1 == item)
                {
                    chekerFour[0] = true;
                    points[0].sprite = MG.PointColor[0];
                    coinsOnGame += 2;
                    resultStr[0] = sl1;
                }

            }
        }

         if (sl2.IndexOf("_") == -1) // если колекция не содержит элемент то вернетсся -1
        {
            tmpChar2 = sl2.ToCharArray(0, 4);
            indexBankW = tmpChar2[0];

            string stringWords = WordB[indexBankW - 0x41];
            TMPstringArr = stringWords.Split(' ');
            foreach (var item in TMPstringArr)
            {
                if (sl2 == item)
                {
                    chekerFour[1] = true;
                    points[1].sprite = MG.PointColor[0];
                    coinsOnGame += 2;
                    resultStr[1] = sl2;
                }

            }
        }

         if (sl3.IndexOf("_") == -1) // если колекция не содержит элемент то вернетсся -1
        {
            tmpChar3 = sl3.ToCharArray(0, 4);
            indexBankW = tmpChar3[0];

            string stringWords = WordB[indexBankW - 0x41];
            TMPstringArr = stringWords.Split(' ');
            foreach (var item in TMPstringArr)
            {
                if (sl3 == item)
                {
                    chekerFour[2] = true;
                    points[2].sprite = MG.PointColor[0];
                    coinsOnGame += 2;
                    resultStr[2] = sl3;
                }

            }
        }

         if (sl4.IndexOf("_") == -1) // если колекция не содержит элемент то вернетсся -1
        {
            tmpChar4 = sl4.ToCharArray(0, 4);
            indexBankW = tmpChar4[0];

            string stringWords = WordB[indexBankW - 0x41];
            TMPstringArr = stringWords.Split(' ');
            foreach (var item in TMPstringArr)
            {
                if (sl4 == item)
                {
                    chekerFour[3] = true;
                    points[3].sprite = MG.PointColor[0];
                    coinsOnGame += 2;
                    resultStr[3] = sl4;
                }

            }
        }

        // While the timer runs, the finish screen needs all four rows to be valid; the bonus lines
        // always do.
        foreach (var item in chekerFour){ // проверка на наличае всех 4 слов.
            if (!item && GameStart){
                return;
            }
        }

        // Each of the six bonus lines found adds 32 coins, so a full grid scores at most 4 × 2 + 6
        // × 32 = 200.
        if (!chekerFour.Contains(false))
        {
        #region // Праверка длинных слов с 1-й по 4-ю букву
        // For rows ABCD, EFGH, IJKL and MNOP, the diagonal is AFKP and column one is AEIM. Both
        // start with the first row's first letter, so one bank entry serves both.
        diagonal = tmpChar1[0].ToString() + tmpChar2[1].ToString() + tmpChar3[2].ToString() + tmpChar4[3].ToString();
        columns[0] = tmpChar1[0].ToString() + tmpChar2[0].ToString() + tmpChar3[0].ToString() + tmpChar4[0].ToString();

            indexBankW = tmpChar1[0];
            string stringWordsTMP = WordB[indexBankW - 0x41];
            TMPstringArr = stringWordsTMP.Split(' ');
            foreach (var tk in TMPstringArr){
                
                if (diagonal == tk){
                    resultStr[4] = diagonal;
                    coinsOnGame += 32;
                }
                if (columns[0] == tk){
                    coinsOnGame += 32;
                    resultStr[6] = columns[0];
                }
            }
        #endregion

        #region // Праверка длинных слов с 4-й по 1-ю букву
        // In the same grid the anti-diagonal is DGJM and column four is DHLP, both looked up in
        // the entry for the first row's last letter.
        antiDiagonal = tmpChar1[3].ToString() + tmpChar2[2].ToString() + tmpChar3[1].ToString() + tmpChar4[0].ToString();
        columns[3] = tmpChar1[3].ToString() + tmpChar2[3].ToString() + tmpChar3[3].ToString() + tmpChar4[3].ToString();

            indexBankW = tmpChar1[3];
            stringWordsTMP = WordB[indexBankW - 0x41];
            TMPstringArr = stringWordsTMP.Split(' ');
            foreach (var tk in TMPstringArr){

                if (antiDiagonal == tk){
                    resultStr[5] = antiDiagonal;
                    coinsOnGame += 32;
                }
                if (columns[3] == tk){
                    resultStr[9] = columns[3];
                    coinsOnGame += 32;
                }
            }

        #endregion

        #region // Праверка длинных слов с 2-й букву
        columns[1] = tmpChar1[1].ToString() + tmpChar2[1].ToString() + tmpChar3[1].ToString() + tmpChar4[1].ToString();
            indexBankW = tmpChar1[1];
            stringWordsTMP = WordB[indexBankW - 0x41];
            TMPstringArr = stringWordsTMP.Split(' ');
            foreach (var tk in TMPstringArr){
               
                if (columns[1] == tk){
                    resultStr[7] = columns[1];
                    coinsOnGame += 32;
                }
            }

        #endregion

        #region // Праверка длинных слов с 3-й букву
        columns[2] = tmpChar1[2].ToString() + tmpChar2[2].ToString() + tmpChar3[2].ToString() + tmpChar4[2].ToString();

            indexBankW = tmpChar1[2];
            stringWordsTMP = WordB[indexBankW - 0x41];
            TMPstringArr = stringWordsTMP.Split(' ');
            foreach (var tk in TMPstringArr){           
               
                if (columns[2] == tk){
                    resultStr[8] = columns[2];
                    coinsOnGame += 32;       
                }

            }
        #endregion
        }



        // Lists each non-empty found word followed by two spaces, with a line break after every
        // second one, then the score. The header reads the same on timeout.
        int ii = 0;
        MG.FinishText.text = "You Win! \n Words: \n";
        foreach (string item in resultStr){
            if (item != null && item.Length > 0){
                MG.FinishText.text += item + "  ";
                ii++;
                if (ii % 2 == 0){
                  MG.FinishText.text += "\n";
                }
            }
        }

       
        MG.FinishText.text += "Score: " + coinsOnGame.ToString();

        // Adds the round's coins to the running total stored in PlayerPrefs, once: the round ends.
        GameStart = false;
        int t = PlayerPrefs.GetInt("Tscore");
        t += coinsOnGame;
        PlayerPrefs.SetInt("Tscore", t);
        Game2panel.SetActive(false);
        MG.FinishPanel.SetActive(true);
        MG.ShowAd();

        return;
    }
}
