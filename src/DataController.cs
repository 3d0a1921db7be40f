using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;


/// <summary>
/// DataController_V2
/// This is a script that stores game's Data
/// </summary>
public class DataController : MonoBehaviour 
{
    /// <summary>
    /// Static state shared across scenes. Level is the count of finished lessons, MapIndex the
    /// lesson the map centres on, and Animation asks the map to play the newest done marker.
    /// </summary>
    public static int Level { get; set; }
    public static bool BStep { get; set; }
    public static int MapIndex { get; set; }
    public static bool Animation { get; set; }
    public static bool CopyrightAccepted { get; set; }

    private void Start()
	{
        // Reset before Load so BStep stays false unless the save file sets it.
        BStep = false;
        // Find and Load Save file
        Load();
        // Don't destroy this on LoadLevel
		DontDestroyOnLoad(gameObject);
        
        // load scene
        SceneManager.LoadScene("Logo");
    }

    public static void Save()
    {
        SaveManager saveData = new SaveManager()
        {
            // Save Data In this part
            Level = Level,
            Bs = BStep,
            Acpd = CopyrightAccepted
        };

        File.WriteAllText(Application.persistentDataPath + "/" + "SF" + ".time", JsonUtility.ToJson(saveData));
    }

    private void Load()
    {
        // Find file in folder
        if (!File.Exists(Application.persistentDataPath + "/" + "SF" + ".time"))
        {
            // If File is not find 
            return;
        }
        //Load save file in data controller
        SaveManager saveDataLoad;
        // Malformed JSON makes FromJson throw ArgumentException; the defaults are kept then.
        try
        {
            saveDataLoad = JsonUtility.FromJson<SaveManager>(File.ReadAllText(Application.persistentDataPath + "/" + "SF" + ".time"));
        }
        catch (System.ArgumentException)
        {
            return;
        }
        // A null result also leaves the defaults in place.
        if (saveDataLoad == null)
        {
            return;
        }
        
        // Load datas from "saveDataLoad" To This Script
        Level = saveDataLoad.Level;
        BStep = saveDataLoad.Bs;
        CopyrightAccepted = saveDataLoad.Acpd;
    }
}

/// <summary>
/// Field names are the JSON keys in the save file, so renaming one drops that value on the next
/// load.
/// </summary>
[System.Serializable]
class SaveManager
{
    public int Level;
    public bool Bs;
    public bool Acpd;
}
