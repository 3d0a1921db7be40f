/*
 * Each frame, shows the Text entry at the slider value truncated to an int, so the slider must
 * stay within the array.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextChange : MonoBehaviour {

	public string[] Text;
    public Slider Slider;
    public Text TextObj;

    void Update()
    {
        Change();
    }

    void Change()
    {
        TextObj.text = Text[(int)Slider.value];
    }
}
