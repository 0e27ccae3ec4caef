/*
 * Sets up a scripted demo round. DemGameStart resets the shared MainGame state, places fifteen
 * tiles from MG.go on a fixed 4×4 layout with one empty cell, and plays the first scripted click.
 * BotStep passes the step list to MainGame.ClickBTN one index at a time. Start must run first,
 * because both components are taken from the main camera there.
 */
using UnityEngine;
using UnityEngine.UI;



public class DemoGame : MonoBehaviour {

	MenuScript MS;
	MainGame MG;
    /// <summary>
    /// Indexed [row, column]. shufl hands this same array object to MainGame, so later changes made
    /// by either side are shared.
    /// </summary>
    Button[,] Box = new Button[4, 4];
   /// <summary>
   /// Pixel offsets 150 apart. Column c sits at x = points[c] and row r at y = -points[r], so cell
   /// [1,2] is placed at (70, 80).
   /// </summary>
   int[] points = new int[] {-230,-80, 70, 220 };
    /// <summary>
    /// Scripted moves, passed in order to MainGame.ClickBTN. Each is two digits from 0 to 3 joined
    /// by a dash.
    /// </summary>
    string[] step = new string[] { "0-3", 
                                    "0-2"  ,
                                    "1-3",
                                    "1-0",
                                    "1-1",
                                    "2-0",
                                    "1-0",
                                    "1-1",
                                    "2-1",
                                    "3-1",
                                    "2-2",
                                    "3-2",
                                    "2-3",
                                    "1-3",
                                    "1-2",
                                    "2-2",
                                    "3-2" };       


	void Start () {
		MS = Camera.main.GetComponent<MenuScript>();
        MG = Camera.main.GetComponent<MainGame>();
	}
	
	public void DemGameStart() {
        MG.p = 0;
        MG.demoGame = true;
        foreach (Image im in MG.point) {
            im.gameObject.SetActive(true);
            im.sprite = MG.PointColor[1];
        }
        MG.getLvl.text = "1";
        MG.NickName1.text = "NOVICE";
        int[] c = { 1, 1 };
        MS.Mix(c);
        MG.SetGameState((int)GameState.Demo);
        shufl();
        BotStep(0);
    }

    void shufl() {
        Button[] temp = MG.go;

        // The layout is the same on every call, not random. MG.go needs at least fifteen buttons,
        // and cell [0,3] is left null as the gap.
        temp[0].transform.localPosition = new Vector2(points[0],-points[0]);
        Box[0, 0] = temp[0];
        temp[1].transform.localPosition = new Vector2(points[1], -points[0]);
        Box[0, 1] = temp[1];
        temp[2].transform.localPosition = new Vector2(points[2], -points[1]);
        Box[1, 2] = temp[2];
        temp[3].transform.localPosition = new Vector2(points[2], -points[0]);
        Box[0, 2] = temp[3];
        Box[0, 3] = null;
        temp[4].transform.localPosition = new Vector2(points[1], -points[2]);
        Box[2, 1] = temp[4];
        temp[5].transform.localPosition = new Vector2(points[0], -points[2]);
        Box[2, 0] = temp[5];
        temp[6].transform.localPosition = new Vector2(points[2], -points[2]);
        Box[2, 2] = temp[6];
        temp[7].transform.localPosition = new Vector2(points[1], -points[1]);
        Box[1, 1] = temp[7];
        temp[8].transform.localPosition = new Vector2(points[0], -points[1]);
        Box[1, 0] = temp[8];
        temp[9].transform.localPosition = new Vector2(points[1], -points[3]);
        Box[3, 1] = temp[9];
        temp[10].transform.localPosition = new Vector2(points[3], -points[3]);
        Box[3, 3] = temp[10];
        temp[11].transform.localPosition = new Vector2(points[3], -points[1]);
        Box[1, 3] = temp[11];
        temp[12].transform.localPosition = new Vector2(points[0], -points[3]);
        Box[3, 0] = temp[12];
        temp[13].transform.localPosition = new Vector2(points[2], -points[3]);
        Box[3, 2] = temp[13];
        temp[14].transform.localPosition = new Vector2(points[3], -points[2]);
        Box[2, 3] = temp[14];
        MG.Boxs = Box;
    }

    /// <summary>
    /// Plays only step i. Once i reaches 17, the length of step, nothing happens.
    /// </summary>
    public void BotStep(int i) {
        
        if (i < step.Length) {
            MG.ClickBTN(step[i]);
        }
    }
}
