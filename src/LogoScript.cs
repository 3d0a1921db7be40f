using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// Logo Script
/// 
/// This Script fade the logo
/// </summary>

public class LogoScript : MonoBehaviour
{
    public Color BgColor;

    public Camera SceneCamera;

    public GameObject Acception;

    void Start()
    {
        StartCoroutine(Fader());
    }

    IEnumerator Fader()
    {
        // The logo shows for 5 seconds. An earlier acceptance goes straight to the map; otherwise
        // the acceptance panel opens.
        yield return new WaitForSeconds(5);
        if (DataController.CopyrightAccepted)
            SceneManager.LoadScene("Map");
        else
            Acception.SetActive(true);
    }

    public void Accept()
    {
        DataController.CopyrightAccepted = true;
        // Saved before the 0.7 s fade, so the acceptance persists even if the app closes mid-fade.
        DataController.Save();
        StartCoroutine(FadeOut());
    }

    private IEnumerator FadeOut()
    {
        Acception.GetComponent<Animator>().SetTrigger("FadeOut");
        yield return new WaitForSeconds(0.7f);
        SceneManager.LoadScene("Map");
    }
}
