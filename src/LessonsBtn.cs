/*
 * Handles the map's lesson buttons: it fades out and loads the scene listed for the pressed id, or
 * opens the payment panel for locked lessons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LessonsBtn : MonoBehaviour
{
    public string[] LessonsScene;

    public GameObject Payment;
    public GameObject PaymentAnimation;

    public Animator Fader;

    public GameObject LockLayer;

    public void OnClickBtn(int id)
    {
        // Ids 7 and above load only once BStep is true; otherwise the payment panel appears and
        // its animation object follows 0.8 seconds later.
        if (id >= 7 && !DataController.BStep)
        {
            // Payment window
            StartCoroutine(PayAnimation());
            return;
        }
        
        StartCoroutine(Cliked(id));
    }

    private IEnumerator Cliked(int id)
    {
        Fader.SetBool("FadeIn", false);
        yield return new WaitForSeconds(.8f);
        // The id indexes LessonsScene directly, so every button id needs a scene name at that
        // position.
        SceneManager.LoadScene(LessonsScene[id]);
    }

    public void PaymentBackBtn()
    {
        Payment.SetActive(false);
        PaymentAnimation.SetActive(false);
        // After a purchase has set BStep, closing the panel also removes the lock layer without
        // reloading the map.
        if (DataController.BStep)
        {
            LockLayer.SetActive(false);
        }
    }

    private IEnumerator PayAnimation()
    {
        Payment.SetActive(true);
        yield return new WaitForSeconds(.8f);
        PaymentAnimation.SetActive(true);
    }
}
