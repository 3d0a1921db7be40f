/*
 * Shows an aperture label for the slider on this object. Awake fills nine f-number strings from
 * f/1.4 to f/22. Each frame, the truncated slider value selects one of them for the Text object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text Slider
/// 
/// This script is for text
/// </summary>

public class TextSlider : MonoBehaviour
{
    // text
    public GameObject Text;

    // text array
    private string[] _fText;

    void Awake()
    {
        // Set Text
        _fText = new string[9];
        // Index order matches the slider steps, from the widest aperture at 0 to the narrowest at
        // 8.
        _fText[0] = "f/1.4";
        _fText[1] = "f/2";
        _fText[2] = "f/2.8";
        _fText[3] = "f/4";
        _fText[4] = "f/5.6";
        _fText[5] = "f/8";
        _fText[6] = "f/11";
        _fText[7] = "f/16";
        _fText[8] = "f/22";
    }

    void Update()
    {
        FNumber();
    }

    private void FNumber()
    {

        // Text change
        switch ((int)gameObject.GetComponent<Slider>().value)
        {
            case 0:
                Text.GetComponent<Text>().text = _fText[0];
                break;
            case 1:
                Text.GetComponent<Text>().text = _fText[1];
                break;
            case 2:
                Text.GetComponent<Text>().text = _fText[2];
                break;
            case 3:
                Text.GetComponent<Text>().text = _fText[3];
                break;
            case 4:
                Text.GetComponent<Text>().text = _fText[4];
                break;
            case 5:
                Text.GetComponent<Text>().text = _fText[5];
                break;
            case 6:
                Text.GetComponent<Text>().text = _fText[6];
                break;
            case 7:
                Text.GetComponent<Text>().text = _fText[7];
                break;
            case 8:
                Text.GetComponent<Text>().text = _fText[8];
                break;
            default:
                break;
        }
    }
}
