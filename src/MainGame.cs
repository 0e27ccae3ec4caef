/*
 * Runs a 4x4 sliding-tile puzzle in Unity. Update dispatches on gameState to wait for the first
 * tap, run the clock and read swipes, or glide one tile toward its target. Tiles are Buttons named
 * "row-col". BTNtoBox lays them into the Boxs grid, where a null entry is the gap. Shuffle and
 * Swap scramble the grid by sliding tiles into the gap, ClickBTN moves one tile, and
 * CheckIfAnimationEnded then scores the move and tests for a solved board. Victory either reports
 * to a networked peer through RPCs or saves totals to PlayerPrefs and FLsys, and ShowAd gates
 * interstitials on the "Inp" pref and a 60-second timer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class MainGame : MonoBehaviour {


    public Text LevelStat;
    public Text ScoreStat;
    public Text RangTitle;
    
    /// <summary>
    /// Move counter for demo play: CheckIfAnimationEnded increments it after each finished move and
    /// passes it to DG.BotStep.
    /// </summary>
    public int p;
    /// <summary>
    /// Level shown on the stats screen. LoadStat resets it to the saved level, and PlusMinus steps
    /// it within 1..16 without touching lvl.
    /// </summary>
    int Slvl;

    public GameObject CoinsIcon;
    public GameObject BTNHint;
    public GameObject InAppPanel;
    public GameObject SettingsPanel;
    private DemoGame DG;


    /// <summary>
    /// Speed in local units per second for MoveTowards. At 10, a 150-unit step between neighbouring
    /// cells takes 15 seconds.
    /// </summary>
    public float AnimSpeed = 10f;
    /// <summary>
    /// Tile buttons in row-major order: go[i*4+j] becomes Boxs[i,j], so a null element here becomes
    /// the gap.
    /// </summary>
    public Button[] go;
    Button MBTN;
    /// <summary>
    /// Indexed [row, column]. A cell's tile sits at localPosition (points[column], -points[row]).
    /// </summary>
    public Button[,] Boxs = new Button[4, 4];
    /// <summary>
    /// Target local position of MBTN. The animation ends only when the tile's x and y equal it.
    /// </summary>
    Vector2 TMBTN;
    GameState gameState;

    public GameObject GamePanel;

    public GameObject MainMenu;

    public Text timer_p;

    public Sprite[] PointColor;
    public Image[] point;

    public GameObject MainText;
    public GameObject FinishPanel;
    public Text NickName1;

    public Text MainCoins;
    public Text getLvl;

    public Text FinishText;
    public Text StatText;
    public Text ChangeNick;
    public Text BestTime;

    public bool demoGame;

    public Text coinsInGame;
    public AudioSource Chep;

    /// <summary>
    /// Number of interstitials shown. While it is 0, ShowAd ignores the 60-second wait, so the
    /// first ad can show at once.
    /// </summary>
    private int showes;

    public GameObject Net;

    public void SetGameState(int i){
		this.gameState =(GameState) i;
	}

	/// <summary>
	/// Toggles only between Playing and Pause and leaves any other state alone. Pausing also offers
	/// an ad.
	/// </summary>
	public void setUnsetPause(){
		if(gameState == GameState.Playing){
			gameState = GameState.Pause;
            ShowAd();
		}else if(gameState== GameState.Pause){
			gameState = GameState.Playing;

		}
	}
    /// <summary>
    /// Recomputed from the elapsed time by AddScore after each move rather than accumulated.
    /// </summary>
    float score;

    /// <summary>
    /// Level of the running game. Swap scrambles for 53*lvl rounds and AddScore multiplies by it.
    /// </summary>
    public int lvl;
    /// <summary>
    /// Leaves gameState at End, so Update does nothing until a game is started.
    /// </summary>
    void Start() {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DG = gameObject.GetComponent<DemoGame>();
        gameState = GameState.End;
        // Inp 4 or 5 (no ads) skips the banner.
        if (PlayerPrefs.GetInt("Inp") != 4 && PlayerPrefs.GetInt("Inp") != 5)
            RequestBanner();
        LoadStat();
    }

    /// <summary>
    /// Loads a smart banner at the bottom of the screen through the Google Mobile Ads API. The view
    /// lives only in this local variable.
    /// </summary>
    void RequestBanner()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        
        BannerView bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        
        AdRequest request = new AdRequest.Builder()
            .Build();
        bannerView.LoadAd(request);
    }
    /// <summary>
    /// Seconds since the last interstitial. It grows every frame in every state, including pause.
    /// </summary>
    private float TimerBanner;
	// Update is called once per frame
	void Update () {
        TimerBanner += Time.deltaTime;
		switch(gameState){
		case GameState.End:
			break;
		case GameState.Start:
			ClickMe();
			break;
		case GameState.Playing:
			timerTic();
			Muved();
			break;
		case GameState.Pause:
			break;
		// Moves the tile one step, then checks in the same frame whether it has arrived.
		case GameState.Animating:
			AnimateMovement(MBTN, Time.deltaTime, TMBTN);
			CheckIfAnimationEnded();
			break;

		case GameState.Demo:
			break;
		}
	}
    /// <summary>
    /// {0, -1} asks StartGame for the saved level, and -1 is the row value handed on to
    /// MenuScript.Mix.
    /// </summary>
    public void CLicNewGame()
    {
		int []levelAndRow = { 0,-1};
        StartGame(levelAndRow);
        Game2 = false;
        if (Network.isClient || Network.isServer)
        {
            if (FinishPanel.activeSelf)
            {
                FinishPanel.SetActive(false);
            }
            // StartGame already wrote lvl into levelAndRow[0]; index 1 carries MenuScript.Ran so the
            // peer can start the same game.
            levelAndRow[0] = lvl;
            levelAndRow[1] = gameObject.GetComponent<MenuScript>().Ran;
            Net.GetComponent<NetworkView>().RPC("SendStep", RPCMode.Others, new object[] { levelAndRow });
        }
    }
    /// <summary>
    /// Restarts only from pause. setUnsetPause first sets Playing, then the chosen start routine
    /// sets Start. The Game2 branch below runs whatever the state.
    /// </summary>
    public void Replay()
    {
        if (gameState == GameState.Pause)
        {
            int[] levelAndRow = { 0, -1 };
            setUnsetPause();
            if (!puz)
            {
                StartGame(levelAndRow);
                GamePanel.SetActive(true);
            }
            else
            {
                newGame15();
                GamePanel.SetActive(true);
            }
        }
        if (Game2)
        {
            gameObject.GetComponent<Game2>().StartGame2();
            gameObject.GetComponent<Game2>().Game2panel.SetActive(true);
        }

    }
    /// <summary>
    /// Acts only from pause. A networked game disconnects instead of swapping panels here.
    /// </summary>
    public void ToMainMenu()
    {
        if(gameState == GameState.Pause){
            gameState = GameState.End;
            if (Network.isClient || Network.isServer)
            {
                Network.Disconnect();
            }
            else
            {
                GamePanel.SetActive(false);
                MainMenu.SetActive(true);
            }
            ShowAd();
        }
    }
    void timerTic()
    {
        // Called only in the Playing state, so the clock stands still during Start, Pause and
        // animations.
        timer += Time.deltaTime;
        // For example, 3700 s shows 01:01:40.
        string HOUR = Mathf.Floor(timer / 60 / 60).ToString("00");
        string minutes = Mathf.Floor(timer / 60 % 60).ToString("00");
        string seconds = Mathf.Floor(timer % 60).ToString("00");
        timer_p.text = HOUR +":"+ minutes + ":" + seconds;
    }
    public void ChenhState(int state)
    {
        gameState = (GameState)state;
        LoadStat();
    }
    /// <summary>
    /// Rebuilds the grid in its solved order from go, discarding the previous game's moves before
    /// Shuffle repositions the tiles.
    /// </summary>
    public void BTNtoBox()
    {
        for (int i = 0; i < 4; i++)
            for (int j = 0; j < 4; j++)
                Boxs[i, j] = go[i * 4 + j];
    }

    /// <summary>
    /// In the Start state, the first mouse press or touch switches to Playing, which starts the
    /// clock. A mouse press notifies the peer in either role. A touch notifies it from a client,
    /// and from a server only while MainText is showing.
    /// </summary>
    public void ClickMe()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (Network.isServer || Network.isClient)
            {
                Net.GetComponent<NetworkView>().RPC("Starter", RPCMode.Others, new object[] { "adasdas" });
            }

            gameState = GameState.Playing;
        }

        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                if (Network.isClient || (Network.isServer && MainText.activeSelf))
                {
                    Net.GetComponent<NetworkView>().RPC("Starter", RPCMode.Others, new object[] { "adasdas" });
                }

                gameState = GameState.Playing;
            }
        }
    }
    /// <summary>
    /// Hides the start text and begins play without waiting for a tap.
    /// </summary>
    public void Stet()
    {
        MainText.SetActive(false);
        gameState = GameState.Playing;
    }

    /// <summary>
    /// Titles come from the saved Level, not lvl. Levels 12 to 15, 0 and any unlisted value fall to
    /// EXPERT: level 13 gives EXPERT and 16 gives GRAND MASTER.
    /// </summary>
    void Rang()
    {
        string Rang = null;
        switch (PlayerPrefs.GetInt("Level"))
        {
            case 1:case 2:
                Rang = "NOVICE";
                break;
            case 3:case 4:
                Rang = "ADVANCED BEGINNER";
                break;
            case 5: case 6: 
                Rang = "INTERMEDIATE";
                break;
            case 7: case 8: 
                Rang = "COMPETENT";
                break;
            case 9: case 10: case 11: 
                Rang = "PROFICIENT";
                break;
            case 16:
                Rang = "GRAND MASTER";
                break;
            default:
                Rang = "EXPERT";
                break;
        }
        RangTitle.text = Rang;
        NickName1.text = Rang;
    }
    public float minSwipeDistY;
	public bool Game2;
    public float minSwipeDistX;
    /// <summary>
    /// True after newGame15 and false after StartGame. Replay and nwGame use it to pick the restart
    /// routine.
    /// </summary>
    bool puz;
    Vector2 startPos;

    Vector2 fingerStartPos = Vector2.zero;
    float fingerStartTime;
    bool isSwipe;

    /// <summary>
    /// A touch counts as a swipe only if it ends within 0.5 seconds of beginning and travels more
    /// than 50 pixels.
    /// </summary>
    float minSwipeDist = 50.0f;
    float maxSwipeTime = 0.5f;
    public	Text InputNic;
    float timer;

    public Text Score_T;
    /// <summary>
    /// Turns a finished swipe into a ClickBTN on the tile next to the gap, on the side opposite the
    /// swipe, so that tile slides in the swipe's direction.
    /// </summary>
    void Muved()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        isSwipe = true;
                        fingerStartTime = Time.time;
                        fingerStartPos = touch.position;
                        break;

                    case TouchPhase.Canceled:
                        isSwipe = false;
                        break;

                    case TouchPhase.Ended:
                        float gestureTime = Time.time - fingerStartTime;
                        float gestureDist = (touch.position - fingerStartPos).magnitude;

                        if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
                        {
                            Vector2 direction = touch.position - fingerStartPos;
                            Vector2 swipeType = Vector2.zero;

                            // The larger component decides the axis, and a tie goes vertical: a
                            // direction of (60, -60) counts as a downward swipe.
                            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                            {
                                swipeType = Vector2.right * Mathf.Sign(direction.x);
                            }
                            else
                            {
                                swipeType = Vector2.up * Mathf.Sign(direction.y);
                            }

                            if (swipeType.x != 0.0f)
                            {
                                if (swipeType.x > 0.0f)
                                {
                                    
                                    // For a horizontal swipe, the code finds the gap and moves the
                                    // tile beside it in the swipe's direction, one tile a swipe.
                                    // With the gap at that edge there is no such tile.
                                    for (int i = 0; i < 4; i++)
                                        for (int j = 0; j < 4; j++)
                                        {
                                            if (Boxs[i,j] == null && j > 0)
                                            {
												 ClickBTN(Boxs[i,j-1].name);
                                            }
                                        }
                                }
                                else
                                {
                                    
									// Swipe left: the tile right of the gap (column j+1) moves
									// left into it.
									for (int i = 0; i < 4; i++)
										for (int j = 0; j < 4; j++) {
											if (Boxs[i,j] == null && j < 3)
											{
												ClickBTN(Boxs[i,j+1].name);
												return;
											}
										}
                                }
                            }

                            // Screen y grows upward while rows grow downward (y = -points[row]).
                            // An upward swipe therefore takes the tile from row i+1, and a
                            // downward one the tile from row i-1.
                            if (swipeType.y != 0.0f)
                            {
                                if (swipeType.y > 0.0f)
                                {
                                    for (int i = 0; i < 4; i++)
                                        for (int j = 0; j < 4; j++)
                                            if (Boxs[i, j] == null && i < 3)
                                            {
                                                ClickBTN(Boxs[i + 1, j].name);
                                                return;
                                            }
                                }
                                else
                                {
                                    for (int i = 0; i < 4; i++)
                                        for (int j = 0; j < 4; j++)
                                            if (Boxs[i, j] == null && i > 0)
                                            {
                                                ClickBTN(Boxs[i - 1, j].name);
                                            }

                                }
                            }

                        }



                        break;
                }
            }
        }


    }
    /// <summary>
    /// Order matters. lvl is settled first, then written into levelAndRow for Mix, then BTNtoBox
    /// resets the grid, Shuffle scrambles it for lvl rounds, and the state becomes Start.
    /// </summary>
    public void StartGame(int[] levelAndRow) {
        demoGame = false;
        puz = false;
        CoinsIcon.SetActive(true);
        BTNHint.SetActive(true);
        // With LightHelp at 0, saved Level 2 hides the dots for rows 2 and 3, and Level 3 or
        // higher hides all four.
        int light = PlayerPrefs.GetInt("LightHelp");
        coinsInGame.text = PlayerPrefs.GetInt("Coints").ToString();
        foreach (Text txt in gameObject.GetComponent<MenuScript>().PointNumber)
        {
            txt.gameObject.SetActive(true);
        }
        FLsys.LoadFile();
	// levelAndRow[0] == 0 means use the saved level; a non-zero value comes from a peer and
	// overrides it.
	if(levelAndRow[0] == 0){
		lvl = PlayerPrefs.GetInt("Level");
		}else{
		lvl = levelAndRow[0];
		}
        getLvl.text = lvl.ToString();
        // Every dot starts as PointColor[1], the colour ChecKVictory uses for a row not yet in
        // place.
        foreach (Image i in point)
        {
            i.sprite = PointColor[1];
            i.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Level") == 2 && light == 0)
        {
            point[2].gameObject.SetActive(false);
            point[3].gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Level") >= 3 && light == 0)
        {
            for (int i = 0; i < 4; i++)
            {
                point[i].gameObject.SetActive(false);
            }
        }
        Rang();
        score = 0;
        // Writes the resolved level back, so Mix receives the real level and never 0.
        levelAndRow[0] = lvl;
        gameObject.GetComponent<MenuScript>().Mix(levelAndRow);
        BTNtoBox();
        Shuffle();
        timer = 0;
        Score_T.text = "0";
        gameState = GameState.Start;
        gameObject.GetComponent<MenuScript>().SetSlova(lvl);
    }

    /// <summary>
    /// Plain fifteen-puzzle mode with no row dots, coins or hint button. After Shuffle, Swap2 adds
    /// 848 scramble rounds whatever the level.
    /// </summary>
    public void newGame15()
    {
        Game2 = false;
        CoinsIcon.SetActive(false);

        foreach (Image i in point)
        {
            i.gameObject.SetActive(false);
        }
        lvl = PlayerPrefs.GetInt("Level");
        getLvl.text = lvl.ToString();
        demoGame = false;
        BTNHint.SetActive(false);
        puz = true;
        Rang();
        BTNtoBox();
        Shuffle();
        Swap2();
        timer = 0;
        Score_T.text = "0";
        gameState = GameState.Start;
        gameObject.GetComponent<MenuScript>().Game15();
    }
    /// <summary>
    /// Restarts whichever mode was last played: Game2, the plain puzzle (puz) or the levelled game.
    /// </summary>
    public void nwGame()
    {
        if (!Game2)
        {
            if (!puz)
            {
                int[] levelAndRow = { 0, -1 };
                StartGame(levelAndRow);
                GamePanel.SetActive(true);
            }
            else
            {
                newGame15();
                GamePanel.SetActive(true);
            }
        }
        else
        {
            gameObject.GetComponent<Game2>().StartGame2();
        }

    }
    /// <summary>
    /// Tile names stay fixed while tiles move, so the grid is searched for the tile's current cell.
    /// The parsed name is used only if the tile is not in the grid. Neighbours are tried up, left,
    /// down, then right. With a single gap, at most one branch matches, and with none the tap
    /// changes nothing.
    /// </summary>
    public void ClickBTN(string tileName)
    {
        // A tap while a tile glides or while the game is paused moves nothing.
        if (gameState == GameState.Animating || gameState == GameState.Pause) return;
        bool found = false;
        string[] strindex = tileName.Split('-');
        int i=int.Parse(strindex[0]);
        int j=int.Parse(strindex[1]);
        int nwX = 3, nwY = 3;
        for (int y = 0; y < 4; y++)
            for (int k = 0; k < 4; k++)
            {
                if (Boxs[y, k] != null && Boxs[y, k].name == tileName)
                {
                    j = k;
                    i = y;

                }
            }

        if (i > 0 && Boxs[i - 1, j] == null)
        {
            found = true;
            nwX = i - 1;
            nwY = j;
            // Target uses the same mapping as Shuffle: moving into row 1, column 2 gives (70,
            // -(-80)) = (70, 80).
            TMBTN = new Vector2(points[(j)], -points[i - 1]);
        }
        else if (j > 0 && Boxs[i, j - 1] == null)
        {
            found = true;
            nwX = i;
            nwY = j - 1;
            TMBTN = new Vector2(points[j - 1], -points[i]);
        }
        else if (i < 3 && Boxs[i + 1, j] == null)
        {
            found = true;
            nwX = i + 1;
            nwY = j;
            TMBTN = new Vector2(points[j], -points[i + 1]);
        }
        else if (j < 3 && Boxs[i, j + 1] == null)
        {
            found = true;
            nwX = i;
            nwY = j + 1;
            TMBTN = new Vector2(points[j + 1], -points[i]);
        }
		
        if (found)
        {
            // The grid is updated before the animation runs; until the button reaches TMBTN,
            // ClickBTN moves nothing.
            Boxs[nwX, nwY] = Boxs[i, j];
            Boxs[i, j] = null;
            MBTN = Boxs[nwX, nwY];
            gameState = GameState.Animating;
        }
    }
    /// <summary>
    /// Cell offsets for both axes. Cell [0,0] sits at (-230, 230) and cell [3,3] at (220, -220),
    /// 150 units apart.
    /// </summary>
    int[] points = { -230, -80, 70, 220 };

    /// <summary>
    /// Snaps every tile to its cell's position before scrambling, so all tiles start at the spots
    /// ClickBTN targets.
    /// </summary>
    void Shuffle()
    {

        for (int j = 0; j < 4; j++)
            for (int i = 0; i < 4; i++)
                if (Boxs[j, i] != null)
                {
                    Boxs[j, i].transform.localPosition = new Vector2(points[i], -points[j]);
                }
        Swap();
    }

    /// <summary>
    /// If the gap is at the bottom-right, it first slides the tile from (3,2) into (3,3), placing
    /// it at (220, -220), so the gap starts at (3,2). Each round then scans from the bottom-right
    /// for the gap and moves a random neighbour into it, so every change is a legal slide.
    /// </summary>
    void Swap()
    {
        int nwX = 0, nwY = 0;
        if (Boxs[3, 3] == null)
        {
            Boxs[3, 2].transform.localPosition = new Vector3(points[3], -points[3]);
            Boxs[3, 3] = Boxs[3, 2];
            Boxs[3, 2] = null;
        }

        // Round count grows with level: 53 at level 1 and 848 at level 16. The gap can move more
        // than once per round, because the scan continues after it moves.
        for (int y = 0; y < 53*lvl; y++)
            for (int i = 3; i >= 0; i--)
                for (int j = 3; j >= 0; j--)
                    if (Boxs[i, j] == null)
                    {
                        // Random.Range with int arguments excludes the upper bound, so the offset
                        // is -1, 0 or 1. An offset of 0 points at the gap itself, which the !=
                        // test rejects. Example: gap at (3,2) and nwX 2 moves the tile at (2,2)
                        // down to (70, -220), leaving the gap at (2,2).
                        nwX = i - Random.Range(-1, 2);
                        nwY = j - Random.Range(-1, 2);

                        if (nwX >= 0 && nwX < 4 && Boxs[i, j] != Boxs[nwX, j])
                        {
                            Boxs[nwX, j].transform.localPosition = new Vector2(points[j], -points[i]);
                            Boxs[i, j] = Boxs[nwX, j];
                            Boxs[nwX, j] = null;
                        }
                        else if (nwY >= 0 && nwY < 4 && Boxs[i, j] != Boxs[i, nwY])
                        {
                            Boxs[i, nwY].transform.localPosition = new Vector2(points[j], -points[i]);
                            Boxs[i, j] = Boxs[i, nwY];
                            Boxs[i, nwY] = null;
                        }
                    }
    }
    /// <summary>
    /// Same scramble as Swap with the round count fixed at 53*16 = 848.
    /// </summary>
    void Swap2()
    {
        int nwX = 0, nwY = 0;
        if (Boxs[3, 3] == null)
        {
            Boxs[3, 2].transform.localPosition = new Vector3(points[3], -points[3]);
            Boxs[3, 3] = Boxs[3, 2];
            Boxs[3, 2] = null;
        }

        for (int y = 0; y < 53 * 16; y++)
            for (int i = 3; i >= 0; i--)
                for (int j = 3; j >= 0; j--)
                    if (Boxs[i, j] == null)
                    {
                        nwX = i - Random.Range(-1, 2);
                        nwY = j - Random.Range(-1, 2);

                        if (nwX >= 0 && nwX < 4 && Boxs[i, j] != Boxs[nwX, j])
                        {
                            Boxs[nwX, j].transform.localPosition = new Vector2(points[j], -points[i]);
                            Boxs[i, j] = Boxs[nwX, j];
                            Boxs[nwX, j] = null;
                        }
                        else if (nwY >= 0 && nwY < 4 && Boxs[i, j] != Boxs[i, nwY])
                        {

                            Boxs[i, nwY].transform.localPosition = new Vector2(points[j], -points[i]);
                            Boxs[i, j] = Boxs[i, nwY];
                            Boxs[i, nwY] = null;
                        }
                    }

    }

    /// <summary>
    /// MoveTowards returns the target exactly once it is within one step, so this equality is
    /// reached. Arrival plays the click sound, returns to Playing, scores, checks for a win, and in
    /// demo play asks DG for the next move.
    /// </summary>
    void CheckIfAnimationEnded()
    {
        if (new Vector2(MBTN.transform.localPosition.x, MBTN.transform.localPosition.y) == TMBTN)
        {
            Chep.Play();
            gameState = GameState.Playing;
            // The score is set before Victory uses it.
            AddScore();
            ChecKVictory();
            if (demoGame)
            {
                p++;
                DG.BotStep(p);
            }
            
            
        }
    }

    /// <summary>
    /// MoveTowards never overshoots the target, so the tile stops exactly on TMBTN.
    /// </summary>
    void AnimateMovement(Button toMove, float time, Vector2 target)
    {
        toMove.transform.localPosition = Vector2.MoveTowards(toMove.transform.localPosition, target, time * AnimSpeed);
    }
    /// <summary>
    /// Integer arithmetic on whole seconds (v at least 1). At 25.4 s and level 2, 60/25 = 2, giving
    /// 400. Under 1 s it gives 6000*lvl, and from 61 s on it gives 0.
    /// </summary>
    void AddScore()
    {
        int v = 1;
        if ((int)timer != 0)
            v = (int)timer;
        score = 100*(60/v) * lvl;
        Score_T.text = score.ToString();
    }
    /// <summary>
    /// Lights each row's dot while that row is in place. Row 3 checks only its first three cells.
    /// The final scan skips the null gap and returns at the first misplaced tile, so Victory runs
    /// only when every tile sits in its named cell.
    /// </summary>
    void ChecKVictory()
    {
        if (Boxs[0, 0] != null && Boxs[0, 0].name == "0-0" && Boxs[0, 1] != null && Boxs[0, 1].name == "0-1" && Boxs[0, 2] != null && Boxs[0, 2].name == "0-2" && Boxs[0, 3] != null && Boxs[0, 3].name == "0-3")
        {
            point[0].sprite = PointColor[0];
        }
        else
        {
            point[0].sprite = PointColor[1];
        }
        if (Boxs[1, 0] != null && Boxs[1, 0].name == "1-0" && Boxs[1, 1] != null && Boxs[1, 1].name == "1-1" && Boxs[1, 2] != null && Boxs[1, 2].name == "1-2" && Boxs[1, 3] != null && Boxs[1, 3].name == "1-3")
        {
            point[1].sprite = PointColor[0];
        }
        else
        {
            point[1].sprite = PointColor[1];
        }
        if (Boxs[2, 0] != null && Boxs[2, 0].name == "2-0" && Boxs[2, 1] != null && Boxs[2, 1].name == "2-1" && Boxs[2, 2] != null && Boxs[2, 2].name == "2-2" && Boxs[2, 3] != null && Boxs[2, 3].name == "2-3")
        {
            point[2].sprite = PointColor[0];
        }
        else
        {
            point[2].sprite = PointColor[1];
        }
        if (Boxs[3, 0] != null && Boxs[3, 1] != null && Boxs[3, 2] != null && Boxs[3, 0].name == "3-0" && Boxs[3, 1].name == "3-1" && Boxs[3, 2].name == "3-2")
        {
            point[3].sprite = PointColor[0];
        }
        else
        {
            point[3].sprite = PointColor[1];
        }
        for (int i = 0; i < 4; i++)
            for (int j = 0; j < 4; j++)
            {
                string nameOFObject = i + "-" + j;
                if (Boxs[i,j] != null && Boxs[i, j].name != nameOFObject)return;
			}
        Victory(string.Empty,string.Empty,string.Empty);
    }

    /// <summary>
    /// Networked or demo games report mm:ss with minutes unwrapped (3700 s gives 61:40) and send
    /// Finish to the peer unless in demo. Local games add the score to the Tscore total and store
    /// it in FLsys.StaticList[lvl]. If that total exceeds 300*lvl below level 16, the saved level
    /// rises: at level 2, a total of 650 beats 600 and gives level 3.
    /// </summary>
    public void Victory(string winner,string winnerScore, string winnerTime)
    {
        if (Network.isClient || Network.isServer || demoGame)
        {
            string minutes = Mathf.Floor(timer / 60).ToString("00");
            string seconds = Mathf.Floor(timer % 60).ToString("00");
            string Time1 = minutes + ":" + seconds;
            string nick = PlayerPrefs.GetString("Nick");
            string Sc = score.ToString();
            if(!demoGame)
            Net.GetComponent<NetworkView>().RPC("Finish", RPCMode.Others, new object[] { nick, Sc, Time1 });
            if (winner == string.Empty)
            {
                FinishText.text = "You Win!\n";
                FinishText.text += "Score: " + Sc + "\n";
                FinishText.text += "Time: " + Time1;
            }
            
        }
        else {


            int k = PlayerPrefs.GetInt("Tscore");
            k += (int)score;
            FLsys.StaticList[lvl] = "" + k;
            FLsys.SaveFile();


            FinishText.text = "Current Level " + lvl + "\n";

            PlayerPrefs.SetInt("Tscore", k);
            int tmp = 0;
            int.TryParse(FLsys.StaticList[lvl], out tmp);

            if (tmp > 300 * lvl && lvl < 16)
            {
                lvl += 1;
                FinishText.text = "New Level " + lvl + "\n";
                PlayerPrefs.SetInt("Level", lvl);
            }

            FinishText.text += "Current score: " + (int)score + "\n";
            FinishText.text += "Total score: " + k + "\n";
            // A stored best time of 0 means none yet, so the first finish always records, and
            // later ones only when faster.
            float oldTime = PlayerPrefs.GetFloat("bestTime");
            if (oldTime == 0)
            {
                PlayerPrefs.SetFloat("bestTime", timer);
            }
            if (oldTime > timer)
            {
                PlayerPrefs.SetFloat("bestTime", timer);
            }

        }
            // A non-empty winner means the opponent's Finish message arrived, and that overrides
            // the local result text.
            if (winner != string.Empty)
            {
                FinishText.text = "Win: " + winner + "\n";
                FinishText.text += "Score: " + winnerScore + "\n";
                FinishText.text += "Time: " + winnerTime;
            } 
        // End makes Update idle until the next start.
        gameState = GameState.End;
        GamePanel.SetActive(false);
        FinishPanel.SetActive(true);
        ShowAd();
    }
	/// <summary>
	/// Refreshes the stats screen from PlayerPrefs, formats the best time as hh:mm:ss, and resets
	/// Slvl so PlusMinus browses from the saved level.
	/// </summary>
	public void LoadStat(){

        InputNic.text = PlayerPrefs.GetString("Nick");
        Slvl = PlayerPrefs.GetInt("Level");
        FLsys.LoadFile();
		LevelStat.text = Slvl.ToString();
        ScoreStat.text = PlayerPrefs.GetInt("Tscore").ToString();
		StatText.text = "Current Level "+PlayerPrefs.GetInt("Level")+"\n";
		StatText.text += "Total score: "+PlayerPrefs.GetInt("Tscore");
        float oldTime = PlayerPrefs.GetFloat("bestTime");
        
        string hours = Mathf.Floor(oldTime / 60 / 60).ToString("00");
        string minutes = Mathf.Floor(oldTime / 60 % 60).ToString("00");
        string seconds = Mathf.Floor(oldTime % 60).ToString("00");

        BestTime.text = hours+":"+ minutes + ":" + seconds;
        MainCoins.text = PlayerPrefs.GetInt("Coints").ToString();
        Rang();
        ShowAd();
	}

	/// <summary>
	/// Steps the browsed level by l within 1..16 and shows that level's stored score from
	/// FLsys.LoadStaticsList. When the list has no entry at Slvl, it returns before updating the
	/// labels.
	/// </summary>
	public void PlusMinus(int l){
        if (Slvl + l >= 1 && Slvl + l <= 16)
        {
            Slvl += l;
            if (FLsys.LoadStaticsList.Length <= Slvl)
                return;
            LevelStat.text = Slvl.ToString();
            ScoreStat.text = FLsys.LoadStaticsList[Slvl];
            StatText.text = "Current Level " + PlayerPrefs.GetInt("Level") + "\n";
            StatText.text += "Total score: " + PlayerPrefs.GetInt("Tscore");
        }
    }

	public void changeNick(){
		PlayerPrefs.SetString("Nick",ChangeNick.text);
		InputNic.text = PlayerPrefs.GetString("Nick");
	}
	
    /// <summary>
    /// Plays a Unity Ads interstitial when one is ready and either none has shown yet or at least
    /// 60 seconds have passed, then restarts the timer.
    /// </summary>
    public void ShowAd()
    {
        // Inp values of 4 or more turn interstitials off. Start checks only 4 and 5, to skip the
        // banner.
        if (PlayerPrefs.GetInt("Inp") >= 4)
            return;
        if (Advertisement.IsReady())
        {
            if (TimerBanner >= 60 || showes == 0)
            {
                TimerBanner = 0;
                Advertisement.Show();
                showes++;
            }
        }
    }
    /// <summary>
    /// A hint costs 100 coins and reveals all four row dots: 250 coins leave 150. With fewer than
    /// 100 nothing is charged, and the label is still refreshed.
    /// </summary>
    public void Hints()
    {
        int moneys = PlayerPrefs.GetInt("Coints");
        if (moneys - 100 >= 0)
        {
            foreach (Image i in point)
            {
                i.gameObject.SetActive(true);
            }
            moneys -= 100;
            PlayerPrefs.SetInt("Coints", moneys);
        }
        coinsInGame.text = moneys.ToString();
    }
}
