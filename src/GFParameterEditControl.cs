/*
 * Edits one parameter value in a panel with three editors: a slider, a dropdown or an input field,
 * chosen by the parameter's valueSource. ShowWithParameterInfo keeps the ParameterInfo, shows the
 * panel and the matching editor, and loads the current value and the allowed range or choices from
 * components on valueRestriction. Apply writes the editor's value back into that same
 * ParameterInfo, after which the toggle list is refreshed and the panel closes; Cancel only
 * closes. The change callbacks cache editor values, but the apply methods read the editors
 * directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GFParameterEditControl : MonoBehaviour
{
    public GoldenFingerManager GFManager;
    public GameObject slider;
    public GameObject dropDown;
    public GameObject inputField;

    private GameObject currentEditor;
    private GoldenFingerManager.ParameterInfo paramInfo;
    /// <summary>
    /// Cached copies of the editor values; each apply method overwrites its copy from the editor
    /// before using it.
    /// </summary>
    private float sliderValue;
    private int dropDownIndex;
    private string inputFieldText;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Hides every editor and the panel and clears the parameter, so the next show starts with only
    /// one editor visible.
    /// </summary>
    void DoCloseEditPanel()
    {
        this.slider.gameObject.SetActive(false);
        this.dropDown.gameObject.SetActive(false);
        this.inputField.gameObject.SetActive(false);

        this.gameObject.SetActive(false);
        this.currentEditor = null;
        this.paramInfo = null;
    }

    public void ShowWithParameterInfo(GoldenFingerManager.ParameterInfo info)
    {
        this.paramInfo = info;
        // A valueSource other than these three shows nothing.
        switch (this.paramInfo.valueSource) {
            case GoldenFingerManager.ValueSource.Dropdown:
                this.currentEditor = this.dropDown;
                this.gameObject.SetActive(true);
                this.dropDown.SetActive(true);
                InitEditorDropdown();

                break;
            case GoldenFingerManager.ValueSource.InputField:
                this.currentEditor = this.inputField;
                this.gameObject.SetActive(true);
                this.inputField.SetActive(true);
                InitEditorInputField();

                break;
            case GoldenFingerManager.ValueSource.Slider:
                this.currentEditor = this.slider;
                this.gameObject.SetActive(true);
                this.slider.SetActive(true);
                InitEditorSlider();
                break;

        }

    }

    void InitEditorSlider()
    {
        GameObject range = this.paramInfo.valueRestriction;
        // Long ranges use whole-number steps. Bounds and value are cast to float, which holds
        // integers exactly only up to 16,777,216. Parameter types other than Long and Double leave
        // the slider unchanged.
        if (this.paramInfo.paramType == GoldenFingerManager.ParamType.Long)
        {
            GFLongRange lr = range.GetComponent<GFLongRange>();
            this.slider.GetComponent<Slider>().wholeNumbers = true;
            this.slider.GetComponent<Slider>().minValue = (float)lr.minValue;
            this.slider.GetComponent<Slider>().maxValue = (float)lr.maxValue;
            this.slider.GetComponent<Slider>().value = (float)this.paramInfo.valueLong;
            this.sliderValue = this.paramInfo.valueLong;
        }else if(this.paramInfo.paramType == GoldenFingerManager.ParamType.Double)
        {
            GFDoubleRange dr = range.GetComponent<GFDoubleRange>();
            this.slider.GetComponent<Slider>().wholeNumbers = false;
            this.slider.GetComponent<Slider>().minValue = (float)dr.minValue;
            this.slider.GetComponent<Slider>().maxValue = (float)dr.maxValue;
            this.slider.GetComponent<Slider>().value = (float)this.paramInfo.valueDouble;
            this.sliderValue = (float)this.paramInfo.valueDouble;
        }
    }
    void InitEditorInputField()
    {
        this.inputFieldText = this.paramInfo.valueString;
        this.inputField.GetComponent<InputField>().text = paramInfo.valueString;
    }

    void InitEditorDropdown()
    {
        GameObject range = this.paramInfo.valueRestriction;
        this.dropDown.GetComponent<Dropdown>().ClearOptions();
        List<string> options = new List<string>();
        // -1 means the current value matched no option. In that case dropDownIndex becomes 0 and
        // the Dropdown's own value is not set.
        int initDropdownIndex = -1;

        // Bool always gets two options, the false name at index 0 and the true name at index 1;
        // ApplyFromDropdown depends on this order.
        if (this.paramInfo.paramType == GoldenFingerManager.ParamType.Bool)
        {
            GFBoolDefinition bd = range.GetComponent<GFBoolDefinition>();
            options.Add(bd.falseName);
            options.Add(bd.trueName);
            initDropdownIndex = this.paramInfo.valueBool == false ? 0 : 1;
        }
        else if (this.paramInfo.paramType == GoldenFingerManager.ParamType.Long)
        {
            GFLongList ll = range.GetComponent<GFLongList>();
            for (int i = 0; i < ll.LongList.Length; i++)
            {
                options.Add(ll.LongList[i].name);
                // When several entries share the current value, the first is selected; for
                // example, values {5, 7, 5} with current 5 select index 0.
                if (initDropdownIndex == -1 && ll.LongList[i].value == this.paramInfo.valueLong)
                {
                    initDropdownIndex = i;
                }
            }
        } 
        else if(this.paramInfo.paramType == GoldenFingerManager.ParamType.Double)
        {
            GFDoubleList ll = range.GetComponent<GFDoubleList>();
            for (int i = 0; i < ll.DoubleList.Length; i++)
            {
                options.Add(ll.DoubleList[i].name);
                // Values are compared exactly, so only an entry with the identical double matches.
                if (initDropdownIndex == -1 && ll.DoubleList[i].value == this.paramInfo.valueDouble)
                {
                    initDropdownIndex = i;
                }
            }
        }
        else if (this.paramInfo.paramType == GoldenFingerManager.ParamType.String)
        {
            GFStringList sl = range.GetComponent<GFStringList>();
            for (int i = 0; i < sl.StringList.Length; i++)
            {
                options.Add(sl.StringList[i].name);
                if (initDropdownIndex == -1 && sl.StringList[i].value == this.paramInfo.valueString)
                {
                    initDropdownIndex = i;
                }
            }
        }
        this.dropDown.GetComponent<Dropdown>().AddOptions(options);
        this.dropDownIndex = 0;
        if (initDropdownIndex != -1)
        {
            this.dropDownIndex = initDropdownIndex;
            this.dropDown.GetComponent<Dropdown>().value = initDropdownIndex;
        }
    }

    /// <summary>
    /// Apply must run before ResetToggleList so the refreshed labels show the new value, and before
    /// DoCloseEditPanel, which clears paramInfo.
    /// </summary>
    public void OnApplyButtonClicked()
    {
        this.Apply();
        this.GFManager.ParamToggleGroup.ResetToggleList();
        this.DoCloseEditPanel();
    }

    public void OnCancelButtonClicked()
    {
        this.DoCloseEditPanel();
    }

    public void OnSliderValueChanged(float value)
    {
        this.sliderValue = value;
    }

    public void OnDropdownValueChanged(int value)
    {
        this.dropDownIndex = value;
    }

    public void OnInputFieldEditEnd(string value)
    {
        this.inputFieldText = value;
    }

    void ApplyFromSlider()
    {
        // The cast to long drops the fraction toward zero, for example 3.9 becomes 3. With
        // wholeNumbers set for Long, the slider value is already whole.
        sliderValue = this.slider.GetComponent<Slider>().value;
        if (this.paramInfo.paramType == GoldenFingerManager.ParamType.Long)
        {
            this.paramInfo.valueLong = (long)this.sliderValue;
        }else if(this.paramInfo.paramType == GoldenFingerManager.ParamType.Double)
        {
            this.paramInfo.valueDouble = (double)this.sliderValue;
        }
    }

    void ApplyFromDropdown()
    {
        // The selected index maps back through the same list order used when the options were
        // built. For Bool, index 0 is false and any other index is true.
        this.dropDownIndex = this.dropDown.GetComponent<Dropdown>().value;
        GameObject range = this.paramInfo.valueRestriction;
        if (this.paramInfo.paramType == GoldenFingerManager.ParamType.Bool)
        {
            GFBoolDefinition bd = range.GetComponent<GFBoolDefinition>();
            this.paramInfo.valueBool = (dropDownIndex == 0) ? false : true;
        }
        else if (this.paramInfo.paramType == GoldenFingerManager.ParamType.Long)
        {
            GFLongList ll = range.GetComponent<GFLongList>();
            this.paramInfo.valueLong = ll.LongList[dropDownIndex].value;
        }
        else if(this.paramInfo.paramType == GoldenFingerManager.ParamType.Double)
        {
            GFDoubleList dl = range.GetComponent<GFDoubleList>();
            this.paramInfo.valueDouble = dl.DoubleList[dropDownIndex].value;
        }
        else if (this.paramInfo.paramType == GoldenFingerManager.ParamType.String)
        {
            GFStringList sl = range.GetComponent<GFStringList>();
            this.paramInfo.valueString = sl.StringList[dropDownIndex].value;
        }

    }

    void ApplyFromInputField()
    {
        // The text is stored as typed with no conversion, so this path only ever sets valueString.
        this.inputFieldText = this.inputField.GetComponent<InputField>().text;
        this.paramInfo.valueString = this.inputFieldText;
    }

    void Apply()
    {
        // Uses the same valueSource branches as ShowWithParameterInfo, so it reads from the editor
        // that was shown.
        switch (this.paramInfo.valueSource)
        {
            case GoldenFingerManager.ValueSource.Dropdown:
                ApplyFromDropdown();
                break;
            case GoldenFingerManager.ValueSource.InputField:
                ApplyFromInputField();
                break;
            case GoldenFingerManager.ValueSource.Slider:
                ApplyFromSlider();
                break;

        }
    }
}
