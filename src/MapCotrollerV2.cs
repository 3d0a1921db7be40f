/*
 * Draws the lesson map and animates it toward the selected lesson, Index. Start takes Index from
 * the saved MapIndex, sizes the progress path and shows a done mark for each finished lesson. It
 * then enables the buttons up to the next open lesson and hides the lock layer once the full
 * version is owned. Each frame, the path height, the circle sizes and the center colors ease
 * toward the current Index, which other scripts may change. After a fresh completion, the newest
 * mark plays its animation and Index steps forward one lesson.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MapCotrollerV2 : MonoBehaviour
{
    [Header("Control")]
    [Range(0, 24)]
    public int Index;

    [Header("Color")]
    public Color Dark, Blue;

    [Header("Refrence")]
    public RectTransform Path;
    public RectTransform[] ActiveCircle;
    public Image[] CenterCircle;
    public GameObject[] Done;
    public Button[] Btns;

    public GameObject LockLayer;

    private void Start()
    {
        Index = DataController.MapIndex;
        // Set star for fix a some thing
        Path.sizeDelta = new Vector2(6, Index * 100 + 50);
        DoneActive();
        ActiveBtns();
        if (DataController.BStep)
        {
            LockLayer.SetActive(false);
        }
    }

    void Update()
    {
        SelectedLesson();
    }
    private void SelectedLesson()
    {
        Path.sizeDelta = new Vector2(6, Mathf.Lerp(Path.sizeDelta.y, Index * 100 + 50, .05f));
        for (int i = 0; i < ActiveCircle.Length; i++)
        {
            // The selected circle eases toward a height of 36 and the others toward 10, moving 10%
            // of the gap each frame.
            ActiveCircle[i].sizeDelta = new Vector2(36,Mathf.Lerp(ActiveCircle[i].sizeDelta.y,i == Index ? 36 : 10, .1f));
        }

        for (int i = 0; i < CenterCircle.Length; i++)
        {
            CenterCircle[i].color = Color.Lerp(CenterCircle[i].color, i == Index ? Dark : Blue,.1f);
        }
    }

    private void DoneActive()
    {
        if (DataController.Level == 0)
            return;

        // With Level 3, marks 0 to 2 are shown and marks 0 and 1 go idle at once; mark 2 either
        // plays its animation or goes idle.
        for (int i = 0; i < DataController.Level; i++)
        {
            Done[i].SetActive(true);
        }
        for (int i = 0; i < DataController.Level - 1; i++)
        {
            Done[i].GetComponent<Animator>().SetBool("Idle", true);
        }

        if (DataController.Animation)
        {
            // Clearing the flag keeps the animation from replaying the next time the map loads.
            DataController.Animation = false;
            StartCoroutine(DoneAnimation());
        }
        else
        {
            Done[DataController.Level - 1].GetComponent<Animator>().SetBool("Idle", true);
        }
    }

    private IEnumerator DoneAnimation()
    {
        yield return new WaitForSeconds(0.4f);
        Done[DataController.Level - 1].GetComponent<Animator>().SetBool("Animation",true);

        yield return new WaitForSeconds(0.3f);
        // Index moves to the next lesson unless Level has reached 23.
        if (DataController.Level < 23)
        {
            Index++;
        }
    }

    private void ActiveBtns()
    {
        // With Level 5, buttons 0 to 5 become usable, including the next lesson; at Level 23 only
        // buttons 0 to 22 are enabled.
        if(DataController.Level == 23)
        {
            for (int i = 0; i < DataController.Level; i++)
            {
                Btns[i].interactable = true;
            }
        }
        else
        {
            for (int i = 0; i <= DataController.Level; i++)
            {
                Btns[i].interactable = true;
            }
        }
    }
}
