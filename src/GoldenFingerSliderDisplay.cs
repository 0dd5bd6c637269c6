/*
 * Shows a slider's minimum, maximum and current value in three Text labels, and rewrites the
 * current value label each time the slider moves.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldenFingerSliderDisplay : MonoBehaviour
{
    [SerializeField]
    private Slider slider;

    [SerializeField]
    private Text minValue;

    [SerializeField]
    private Text maxValue;

    [SerializeField]
    private Text curValue;

    /// <summary>
    /// Min and max are written only once here, so later range changes are not shown.
    /// </summary>
    private void Start()
    {
        this.minValue.text = this.slider.minValue.ToString();
        this.maxValue.text = this.slider.maxValue.ToString();
        this.curValue.text = this.slider.value.ToString();

        this.slider.onValueChanged.AddListener(this.OnSliderValueChanged);
    }

    /// <summary>
    /// Removes the listener added in Start.
    /// </summary>
    private void OnDestroy()
    {
        this.slider.onValueChanged.RemoveListener(this.OnSliderValueChanged);
    }

    private void OnSliderValueChanged(float value)
    {
        this.curValue.text = value.ToString();
    }
}
