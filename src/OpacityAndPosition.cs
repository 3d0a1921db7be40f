using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opacity and Position
/// 
/// This script is for the opacity of a sprite & flashlight and position of a flashlight
/// </summary>

public class OpacityAndPosition : MonoBehaviour
{
    // slider
    public Slider Slider;

    // flashlight
    public GameObject FlashLight;

    // opacity game object
    public GameObject OpacityGameObject;

    void Update()
    {
        SliderController();
    }

    private void SliderController()
    {
        // Move FlashLight object
        float x = Slider.value * 3.4f - 4.8f;
        FlashLight.transform.position = new Vector3(x, 1.6f, 0);

        // Opacity Sprite
        OpacityGameObject.GetComponent<SpriteRenderer>().color = new Color(.3f, .7f, 1, Slider.value);
    }
}
