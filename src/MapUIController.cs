/*
 * Handles the map's UI buttons: next and previous change the map controller's Index, and Zoom
 * toggles between two camera sizes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MapUIController
/// 
/// This script controls all of Map Scene's btns and logos
/// </summary>

public class MapUIController : MonoBehaviour
{
    public Sprite Plus;
    public Sprite Minus;
    public Image BtnImage;

    public MapCotrollerV2 Map;

    #region Zoom Mechanic
    private bool _zoomIn;
    #endregion

    #region Next Lesson
    public void NextBtn()
    {
        // Index stays between 0 and 22 through these buttons.
        if (Map.Index != 22)
        {
            Map.Index++;
        }
    }
    #endregion

    #region Previous Lesson
    public void PreviousBtn()
    {
        if (Map.Index != 0)
        {
            Map.Index--;
        }
    }
    #endregion

    #region Zoom 
    public void Zoom()
    {
        // Set zoom
        _zoomIn = !_zoomIn;

        // Set image
        BtnImage.sprite = _zoomIn ? Plus : Minus;

        // Zoom Coroutine
        StartCoroutine(ZoomAnimation());
    }

    IEnumerator ZoomAnimation()
    {
        float timer = 0;
        // For about one second, the orthographic size moves 20% of the way toward 4.6 or 3 each
        // frame.
        while (timer < 1f)
        {
            timer += 1f * Time.deltaTime;
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, _zoomIn ? 4.6f : 3f, .2f);
            yield return null;
        }
    }
    #endregion
}
