/*
 * Steps through a lesson's pages one at a time, keeping only the current page active. Moving past
 * the last page raises the saved level to Lesson + 1 if it is lower, flags the done animation and
 * saves. Moving back from page 0 only sets MapIndex and clears that flag. Both exits fade out for
 * one second and then load Map.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PageManager : MonoBehaviour {

	public GameObject[] Pages;
    private int _page;

    public int Lesson;

    public Animator Fader;

    void Awake()
    {
        // Set index of pages
        _page = 0;
    }


    // Go to next page
    public void NextPage()
    {
        if (_page == Pages.Length - 1)
        {
            // To Map
            if (DataController.Level < Lesson + 1)
            {
                // For example, finishing Lesson 0 with Level 0 stores 1, which shows the first
                // done mark on the map.
                DataController.Level = Lesson + 1;
                DataController.Animation = true;
                DataController.Save();
            }
            DataController.MapIndex = Lesson;
            StartCoroutine(FadeOut());
            return;
        }

        Pages[_page].SetActive(false);
        Pages[_page + 1].SetActive(true);
        _page++;
    }

    private IEnumerator FadeOut()
    {
        Fader.SetBool("FadeIn", false);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("Map");
    }

    // Back page
    public void BackPage()
    {
        if (_page == 0)
        {
            // To Map
            DataController.MapIndex = Lesson;
            // Clearing the flag stops the map from replaying a completion animation when nothing
            // new was finished.
            DataController.Animation = false;
            StartCoroutine(FadeOut());
            return;
        }

        Pages[_page].SetActive(false);
        Pages[_page - 1].SetActive(true);
        _page--;
    }
}
