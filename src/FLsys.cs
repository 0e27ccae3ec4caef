using UnityEngine;
using System.IO;
using System.Security.Cryptography;

public class FLsys : MonoBehaviour
{

    public static string[] StaticList = new string[20];
    public static string[] LoadStaticsList = new string[20];
    static string FilePath = Application.persistentDataPath + "/Static.dat";

    void Start()
    {

    }

    void Update()
    {
      
    }

    public static void LoadFile()
    {
        // When the file is missing, the arrays keep their 20 null entries. Otherwise both are the
        // file's lines, so the list that SaveFile writes keeps the other levels' scores.
        if (File.Exists(FilePath))
        {
            
            StaticList = LoadStaticsList = File.ReadAllLines(FilePath);
        }
        
    }

    public static void SaveFile()
    {
        StreamWriter FL = new StreamWriter(FilePath);

        // A null entry is written as an empty line, so the file always gets one line per entry.
        foreach (string line in StaticList)
        {
            FL.WriteLine(line);
        }
        FL.Close();
    }
}
