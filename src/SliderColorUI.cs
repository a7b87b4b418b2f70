/*
 * Holds a gradient, a slider and a background image as inspector references and has no behaviour
 * of its own.
 */
using UnityEngine;
using UnityEngine.UI;
public class SliderColorUI : MonoBehaviour {

    public Gradient gradient;
    public Slider slider;
    public Image backgroundImage;
}
