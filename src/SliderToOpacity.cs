/*
 * Every frame, sets this object's sprite to white with alpha equal to the slider value.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderToOpacity : MonoBehaviour
{
    public Slider OpacitySlider;

    void Update()
    {
        ChangeOpacity();
    }
    private void ChangeOpacity()
    {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, OpacitySlider.value);
    }
}
