/*
 * Each frame, shows the Prism sprite at the slider value truncated to an int, so the slider's
 * range must stay within the array.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnime : MonoBehaviour
{
    public Sprite[] Prism;
    public Slider AnimationSlider;

	void Start () {
		
	}
	
	void Update () {
        gameObject.GetComponent<SpriteRenderer>().sprite = Prism[(int)AnimationSlider.value];
	}
}
