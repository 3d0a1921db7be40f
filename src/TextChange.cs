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
        int index = (int)Slider.value;
        TextObj.text = Text[index];
    }
}
